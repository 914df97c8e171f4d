// Stand-in for Unity 4's AndroidJavaClass and AndroidJavaObject (UnityEngine.dll). They reach the ad
// services (DoMob, GameFeat) through the Android activity; here each call is printed and does nothing else.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string javaName;

		internal AndroidJavaObject(string javaName)
		{
			this.javaName = javaName;
		}

		public void Call(string methodName, params object[] args)
		{
			Engine.Print("android: " + javaName + "." + methodName + "(" + string.Join(", ", args.Select(a => a.ToString()).ToArray()) + ")");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Call(methodName, args);
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(javaName + "." + fieldName);
		}

		public override string ToString()
		{
			return javaName;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
