// Stand-in for Unity 4's immediate-mode GUI (UnityEngine.dll): a text field fed by the player's typing,
// buttons pressed by texture name, windows and labels; what a frame draws is kept for `show`.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		MiddleLeft,
		MiddleCenter
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static string typed;
		internal static string pressed;
		internal static List<string> drawn = new List<string>();
		static readonly GUISkin sharedSkin = new GUISkin();

		public static bool enabled { get; set; }
		public static GUISkin skin { get { return sharedSkin; } }

		internal static void BeginFrame()
		{
			drawn.Clear();
			enabled = true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label: " + text);
		}

		// Returns what the player typed since the last frame, cut to maxLength, else the text given.
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed != null) {
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
			}
			drawn.Add("field: " + text);
			return text;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			if (!enabled || image == null || pressed != image.name)
				return false;
			pressed = null;
			return true;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style)
		{
			func(id);
			return clientRect;
		}
	}
}
