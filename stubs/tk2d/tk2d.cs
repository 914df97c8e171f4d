// Stand-in for 2D Toolkit (tk2d): sprites keep the sprite they show, text meshes the text they commit, and
// an animator the clip it plays. The clip assets are not here, so a clip's frame event reaches the game
// only when the player fires it (Engine.Event).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	internal string spriteName;

	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);

	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}

	// The collection's sprites are not here, so each name gets its id when it is first asked for.
	static readonly List<string> spriteNames = new List<string>();

	public int spriteId
	{
		get
		{
			if (!spriteNames.Contains(spriteName))
				spriteNames.Add(spriteName);
			return spriteNames.IndexOf(spriteName);
		}
	}

	public bool SetSprite(int id)
	{
		return SetSprite(spriteNames[id]);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect { get; set; }
}

public class tk2dTextMesh : MonoBehaviour
{
	internal string shown;

	public string text { get; set; }
	public Vector3 scale { get; set; }

	public void Commit()
	{
		shown = text;
	}
}

public class tk2dSpriteAnimationFrame
{
	public string eventInfo;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	readonly List<tk2dSpriteAnimationFrame> frames = new List<tk2dSpriteAnimationFrame>();

	public tk2dSpriteAnimationFrame GetFrame(int frame)
	{
		return frames[frame];
	}

	internal int AddFrame(string eventInfo)
	{
		frames.Add(new tk2dSpriteAnimationFrame { eventInfo = eventInfo });
		return frames.Count - 1;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	internal tk2dSpriteAnimationClip playing;

	public void Play(string name)
	{
		playing = new tk2dSpriteAnimationClip { name = name };
	}

	public void Stop()
	{
		playing = null;
	}

	// The playing clip reaches a frame with this event.
	internal void Fire(string eventInfo)
	{
		if (playing != null && AnimationEventTriggered != null)
			AnimationEventTriggered(this, playing, playing.AddFrame(eventInfo));
	}
}
