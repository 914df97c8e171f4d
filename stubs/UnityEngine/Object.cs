// Stand-in for Unity 4's object model (UnityEngine.dll): Object, GameObject, Component, Transform and the
// components the game reaches through the renderer, collider, audio and rigidbody shortcuts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Clone(position, rotation);
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}

		/// <summary>
		/// Destruction happens at once here; Unity delays it until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
				go.DestroyObject();
			else
				((Component)obj).DestroyComponent();
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null))
				return b.destroyed;
			if (ReferenceEquals(b, null))
				return a.destroyed;
			return false;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && destroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal string tag = "Untagged";
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return Shortcut<Renderer>(); } }
		public Collider collider { get { return Shortcut<Collider>(); } }
		public AudioSource audio { get { return Shortcut<AudioSource>(); } }
		public Rigidbody rigidbody { get { return Shortcut<Rigidbody>(); } }

		// The scene that would hold these components is not here: a missing one is added on first use.
		T Shortcut<T>() where T : Component, new()
		{
			return GetComponent<T>() ?? AddComponent<T>();
		}

		// The newest active object of that name.
		public static GameObject Find(string name)
		{
			return Engine.scene.FindLast(go => go.active && go.name == name);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (Engine.started && component is MonoBehaviour)
				Engine.Awake((MonoBehaviour)component);
		}

		public void SetActive(bool value)
		{
			active = value;
			if (!value)
				Engine.Stop(this);
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true);
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.components.Clear();
			foreach (Component c in components)
				copy.Attach(c.Copy());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal void DestroyObject()
		{
			destroyed = true;
			Engine.Stop(this);
			Engine.scene.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (GameObject child in Engine.scene.FindAll(go => ReferenceEquals(go.transform.parent, transform)))
				child.DestroyObject();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}

		internal void DestroyComponent()
		{
			destroyed = true;
			gameObject.components.Remove(this);
			Engine.Stop(this);
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Vector3 scale = new Vector3(1, 1, 1);
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 position
		{
			// Only the parent's position and scale count here; Unity also applies the parent's
			// rotation.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(local, parentTransform.lossyScale); }
			set { local = parentTransform == null ? value : Unscale(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		/// <summary>
		/// This is the local rotation, whatever the parent; Unity's rotation is the world rotation.
		/// </summary>
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 forward
		{
			get { return Quaternion.Rotate(localRotation, Vector3.forward); }
			set
			{
				double length = Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
				float pitch = (float)(-Math.Asin(value.y / length) * 180 / Math.PI);
				float yaw = (float)(Math.Atan2(value.x, value.z) * 180 / Math.PI);
				localRotation = Quaternion.Euler(pitch, yaw, 0);
			}
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? scale : Vector3.Scale(scale, parentTransform.lossyScale); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform = value; }
		}

		static Vector3 Unscale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}

	public class Material
	{
		public Color color { get; set; }
		public int renderQueue { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		// Centred on the position, sized by the scale.
		public Bounds bounds
		{
			get
			{
				Vector3 half = transform.lossyScale * 0.5f;
				return new Bounds { min = transform.position - half, max = transform.position + half };
			}
		}

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color, renderQueue = material.renderQueue };
			return copy;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class Collision
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		internal bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				// Found here by object name; Unity's Camera.main is the first enabled camera
				// tagged MainCamera.
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// One world unit is one pixel of the 640 x 960 screen, centred on the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = position - transform.position;
			return new Vector3(p.x + Screen.width / 2, p.y + Screen.height / 2, p.z);
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here; Unity adds the required component when this one is added.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 x 960 here; Unity reports the actual screen size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}
}
