// Stand-in for Unity 4's touch input (UnityEngine.dll): a one-finger swipe fed by the player, over three
// frames: Began at the centre, Moved 60 pixels in the swipe's direction, Ended.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		static readonly Queue<Touch> swipe = new Queue<Touch>();
		static Touch? current;

		internal static void Swipe(string direction)
		{
			Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 end = start;
			if (direction == "left")
				end.x -= 60;
			else if (direction == "right")
				end.x += 60;
			else if (direction == "up")
				end.y += 60;
			else
				throw new System.ArgumentException("no swipe " + direction);
			swipe.Enqueue(new Touch { phase = TouchPhase.Began, position = start });
			swipe.Enqueue(new Touch { phase = TouchPhase.Moved, position = end });
			swipe.Enqueue(new Touch { phase = TouchPhase.Ended, position = end });
		}

		// The swipe moves on one step a frame.
		internal static void NextFrame()
		{
			current = swipe.Count > 0 ? swipe.Dequeue() : (Touch?)null;
		}

		public static int touchCount { get { return current.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			return current.Value;
		}
	}
}
