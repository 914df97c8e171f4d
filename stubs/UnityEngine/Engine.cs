// Stand-in for the Unity 4 player loop: the scene, its frames, messages, coroutines and invokes, and the
// few entry points through which the start (Player/) and the tests compose a scene and feed it input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static bool started;
		internal static double clock;
		internal static int frameCount;
		internal static event Action frameHook;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Coroutine> invokes = new List<Coroutine>();
		static string pendingLevel;
		static bool inFrame;

		static Engine()
		{
			NewScene();
		}

		internal static void Print(string line)
		{
			Console.WriteLine(line);
		}

		// ---- the scene ----

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
			if (!inFrame)
				LoadPending();
		}

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in scene.ToList())
				go.DestroyObject();
			coroutines.Clear();
			invokes.Clear();
			Application.loadedLevelName = name;
			Print("level: " + name);
			NewScene();
		}

		static void NewScene()
		{
			scene.Clear();
			started = false;
			new GameObject("Main Camera").AddComponent<Camera>();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.Where(go => go.active).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		// What a scene's saved references would hold: each public field still null gets the scene's
		// object, component or asset of the field's name.
		static void Wire()
		{
			List<MonoBehaviour> unwired;
			while ((unwired = scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => !b.wired).ToList()).Count > 0) {
				foreach (MonoBehaviour b in unwired) {
					b.wired = true;
					foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (ReferenceEquals(f.GetValue(b), null))
							f.SetValue(b, WireValue(f.FieldType, f.Name));
				}
			}
		}

		static object WireValue(Type type, string name)
		{
			if (type == typeof(string))
				return "";
			if (type == typeof(GameObject))
				return SceneObject(name);
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
				GameObject go = SceneObject(name);
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (type.IsArray) {
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, 40);
				if (!element.IsValueType)
					for (int i = 0; i < 40; i++)
						array.SetValue(WireValue(element, name + "[" + i + "]"), i);
				return array;
			}
			if (type == typeof(GUIStyle))
				return new GUIStyle();
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) {
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			return null;
		}

		static GameObject SceneObject(string name)
		{
			return scene.Find(go => go.name == name) ?? new GameObject(name);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken)
				return;
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		// ---- frames ----

		static void Frame()
		{
			inFrame = true;
			frameCount++;
			clock += Time.deltaTime;
			Input.NextFrame();
			if (!started) {
				Wire();
				started = true;
				// Awake runs here, in the scene's first frame, for all behaviours at once; Unity
				// calls it as each object loads, before any frame.
				foreach (MonoBehaviour b in Behaviours())
					Awake(b);
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start", null, false);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed)
					Call(b, "Update", null, false);
			if (frameHook != null)
				frameHook();
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && Ready(c))
					Step(c);
			foreach (Coroutine i in invokes.ToList())
				if (!i.done && Ready(i)) {
					i.done = true;
					Call(i.owner, (string)i.waitFor, null, false);
				}
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.done);
			GUI.BeginFrame();
			// OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout and
			// repaint, and again for each input event.
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed)
					Call(b, "OnGUI", null, false);
			inFrame = false;
			if (pendingLevel != null)
				LoadPending();
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			invokes.Add(new Coroutine { owner = owner, waitFor = methodName, resumeAt = clock + delay - 1e-6, resumeFrame = frameCount + 1 });
		}

		// Nothing resumes in the frame it yielded in; then a WWW waits for its request, a coroutine for
		// its end, and anything else (WaitForSeconds, an invoke's delay) for its time.
		static bool Ready(Coroutine c)
		{
			WWW www = c.waitFor as WWW;
			Coroutine other = c.waitFor as Coroutine;
			if (frameCount < c.resumeFrame)
				return false;
			if (www != null)
				return www.isDone;
			if (other != null)
				return other.done;
			return clock >= c.resumeAt;
		}

		static void Step(Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				LogException(e);
				return;
			}
			c.waitFor = c.routine.Current;
			WaitForSeconds wait = c.waitFor as WaitForSeconds;
			c.resumeFrame = frameCount + 1;
			c.resumeAt = wait == null ? 0 : clock + wait.seconds - 1e-6;
		}

		// Ends the coroutines and invokes of an object, or of one behaviour.
		internal static void Stop(Object owner)
		{
			foreach (Coroutine c in coroutines.Concat(invokes))
				if (c.owner == owner || c.owner.gameObject == owner)
					c.done = true;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string name, bool hasArg)
		{
			string key = type.FullName + "." + name + hasArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[key] = found;
		}

		// Calls the method of that name on the behaviour; one that returns IEnumerator runs as a coroutine.
		// An exception is logged and ends this call only.
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Method(b.GetType(), name, hasArg);
			if (m == null)
				return null;
			try {
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : new object[0]);
				IEnumerator routine = result as IEnumerator;
				return routine == null ? result : StartCoroutine(b, routine);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return null;
		}

		static void LogException(Exception e)
		{
			Print("log: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n').FirstOrDefault());
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			if (!go.active || go.destroyed)
				return;
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (Method(b.GetType(), name, hasArg) != null) {
					received = true;
					Call(b, name, arg, hasArg);
				}
			if (!received)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		static void Broadcast(GameObject go, string name, object arg, bool hasArg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				Call(b, name, arg, hasArg);
		}

		// ---- entry points for the start and the tests ----

		static GameObject Named(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
				throw new ArgumentException("no object " + objectName);
			return go;
		}

		// A game script (Assembly-CSharp, as Unity names it) or a stand-in's component.
		static System.Type ComponentType(string typeName)
		{
			Assembly stubs = typeof(Engine).Assembly;
			System.Type type = System.Type.GetType(typeName + ", Assembly-CSharp") ?? stubs.GetType("UnityEngine." + typeName) ?? stubs.GetType(typeName);
			if (type == null || !typeof(Component).IsAssignableFrom(type))
				throw new ArgumentException("no component type " + typeName);
			return type;
		}

		public static void Load(string level)
		{
			Application.LoadLevel(level);
		}

		// The scene's object gets these components; in a running scene they are wired, then woken.
		public static void Add(string objectName, params string[] typeNames)
		{
			Type[] types = typeNames.Select(ComponentType).ToArray();
			GameObject go = SceneObject(objectName);
			bool running = started;
			started = false;
			List<Component> added = types.Select(t => go.AddComponent(t)).ToList();
			if (running) {
				Wire();
				started = true;
				foreach (MonoBehaviour b in added.OfType<MonoBehaviour>())
					Awake(b);
			}
		}

		// An inspector value of the first component of the object that has a public field of that name: for
		// an object or component field, the value names the scene's object. "position" places the object.
		public static void Set(string objectName, string field, string value)
		{
			GameObject go = SceneObject(objectName);
			if (field == "position") {
				float[] xyz = value.Split(' ').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				go.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
				return;
			}
			foreach (Component c in go.components) {
				FieldInfo f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
				if (f != null) {
					f.SetValue(c, typeof(Object).IsAssignableFrom(f.FieldType) ? WireValue(f.FieldType, value)
						: Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
					return;
				}
			}
			throw new ArgumentException("no field " + field + " on " + objectName);
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.frameTime); i > 0; i--)
				Frame();
		}

		// A tap, a trigger or a collision reaches an object only while its collider, if it has one, is enabled.
		static GameObject Reachable(string objectName)
		{
			GameObject go = Named(objectName);
			Collider collider = go.GetComponent<Collider>();
			return collider != null && !collider.enabled ? null : go;
		}

		public static void Click(string objectName)
		{
			GameObject go = Reachable(objectName);
			if (go == null)
				return;
			foreach (string message in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" })
				Broadcast(go, message, null, false);
		}

		public static void Send(string objectName, string message, string arg)
		{
			int i;
			float f;
			GameObject go = Named(objectName);
			if (arg == null)
				go.SendMessage(message);
			else if (int.TryParse(arg, out i))
				go.SendMessage(message, i);
			else if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
				go.SendMessage(message, f);
			else
				go.SendMessage(message, arg);
		}

		public static void Type(string text)
		{
			GUI.typed = text;
		}

		public static void Press(string texture)
		{
			GUI.pressed = texture;
		}

		public static void Event(string objectName, string eventInfo)
		{
			tk2dSpriteAnimator animator = Named(objectName).GetComponent<tk2dSpriteAnimator>();
			if (animator == null)
				throw new ArgumentException("no tk2dSpriteAnimator on " + objectName);
			animator.Fire(eventInfo);
		}

		public static void Trigger(string objectName, string tag)
		{
			GameObject go = Reachable(objectName);
			if (go == null)
				return;
			GameObject other = new GameObject(tag);
			other.tag = tag;
			Broadcast(go, "OnTriggerEnter", other.AddComponent<Collider>(), true);
			other.DestroyObject();
		}

		public static void Collide(string objectName)
		{
			GameObject go = Reachable(objectName);
			if (go != null)
				Broadcast(go, "OnCollisionEnter", new Collision(), true);
		}

		public static void Swipe(string direction)
		{
			Input.Swipe(direction);
		}

		public static void Pause(bool paused)
		{
			foreach (GameObject go in scene.Where(go => go.active).ToList())
				Broadcast(go, "OnApplicationPause", paused, true);
		}

		public static string Show()
		{
			StringBuilder text = new StringBuilder("level: " + Application.loadedLevelName + "\n");
			foreach (GameObject go in scene.Where(go => go.active)) {
				Renderer r = go.GetComponent<Renderer>();
				tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
				tk2dTextMesh tk2dText = go.GetComponent<tk2dTextMesh>();
				TextMesh textMesh = go.GetComponent<TextMesh>();
				tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
				string line = (sprite != null && sprite.spriteName != null ? " sprite=" + sprite.spriteName : "")
					+ (tk2dText != null && tk2dText.shown != null ? " text=" + tk2dText.shown : "")
					+ (textMesh != null && textMesh.text != null ? " text=" + textMesh.text : "")
					+ (animator != null && animator.playing != null ? " clip=" + animator.playing.name : "");
				if (line != "" || (r != null && r.enabled))
					text.AppendLine("  " + go.name + line + (r != null ? " renderer=" + (r.enabled ? "on" : "off") : "") + " " + go.transform.position);
			}
			foreach (string gui in GUI.drawn)
				text.AppendLine("  " + gui);
			return text.ToString();
		}
	}
}
