// Stand-in for Unity 4's MonoBehaviour, coroutines, Time, Application, Debug and Random (UnityEngine.dll).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool wired, awoken, started;

		// A copy is a new behaviour: it gets its own Awake and Start.
		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return (Coroutine)Engine.Call(this, methodName, null, false);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		internal const float frameTime = 1f / 60f;
		static float scale = 1f;

		/// <summary>
		/// Every frame lasts exactly a sixtieth of a second here; Unity's deltaTime follows the
		/// real time of the last frame.
		/// </summary>
		public static float deltaTime { get { return frameTime * scale; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Engine.Print("open: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log: " + message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}

	public static class Handheld
	{
		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}
}
