// Stand-in for GoKit: tweens of a Transform's position, local position, scale and rotation, moved linearly
// in the engine's frames by the scaled time; at the end they set the end values and call onComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Go
{
	static readonly List<GoTween> running = new List<GoTween>();

	static Go()
	{
		Engine.frameHook += Update;
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		// Only a Transform target works here; any other throws InvalidCastException, unlike GoKit,
		// which tweens the named properties of any object.
		GoTween tween = new GoTween((Transform)target, duration, config);
		Run(tween);
		return tween;
	}

	internal static void Run(GoTween tween)
	{
		tween.Begin();
		running.Add(tween);
	}

	internal static void Hold(GoTween tween)
	{
		running.Remove(tween);
	}

	static void Update()
	{
		foreach (GoTween tween in running.ToList())
			if (tween.Advance(Time.deltaTime)) {
				running.Remove(tween);
				tween.Complete();
			}
	}
}

public class GoTweenConfig
{
	internal Vector3? endPosition, endLocalPosition, endScale, endEuler;
	internal Quaternion? endRotation;
	internal bool positionRelative, localPositionRelative, scaleRelative, rotationRelative;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenConfig position(Vector3 end, bool isRelative = false)
	{
		endPosition = end;
		positionRelative = isRelative;
		return this;
	}

	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false)
	{
		endLocalPosition = end;
		localPositionRelative = isRelative;
		return this;
	}

	public GoTweenConfig scale(float end, bool isRelative = false)
	{
		return scale(new Vector3(end, end, end), isRelative);
	}

	public GoTweenConfig scale(Vector3 end, bool isRelative = false)
	{
		endScale = end;
		scaleRelative = isRelative;
		return this;
	}

	public GoTweenConfig rotation(Vector3 endEuler, bool isRelative = false)
	{
		this.endEuler = endEuler;
		rotationRelative = isRelative;
		return this;
	}

	public GoTweenConfig rotation(Quaternion end, bool isRelative = false)
	{
		endRotation = end;
		rotationRelative = isRelative;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}

public abstract class AbstractGoTween
{
	internal Action<AbstractGoTween> onCompleteHandler;

	public abstract void play();

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
	}

	internal virtual void Complete()
	{
		if (onCompleteHandler != null)
			onCompleteHandler(this);
	}
}

public class GoTween : AbstractGoTween
{
	readonly Transform target;
	readonly float duration;
	readonly GoTweenConfig config;
	float elapsed;
	Vector3 startPosition, startLocal, startScale, endPosition, endLocal, endScale;
	Quaternion startRotation, endRotation;
	internal GoTweenChain chain;

	internal GoTween(Transform target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		onCompleteHandler = config.onCompleteHandler;
	}

	public override void play()
	{
		Go.Run(this);
	}

	// Takes the start values; relative ends add to them.
	internal void Begin()
	{
		elapsed = 0;
		if (target == null)
			return;
		startPosition = target.position;
		startLocal = target.localPosition;
		startScale = target.localScale;
		startRotation = target.rotation;
		endPosition = config.positionRelative ? startPosition + config.endPosition.GetValueOrDefault() : config.endPosition.GetValueOrDefault();
		endLocal = config.localPositionRelative ? startLocal + config.endLocalPosition.GetValueOrDefault() : config.endLocalPosition.GetValueOrDefault();
		endScale = config.scaleRelative ? startScale + config.endScale.GetValueOrDefault() : config.endScale.GetValueOrDefault();
		Quaternion end = config.endEuler.HasValue ? Quaternion.Euler(config.endEuler.Value) : config.endRotation.GetValueOrDefault();
		endRotation = config.rotationRelative ? Quaternion.Multiply(startRotation, end) : end;
	}

	// Moves on by dt; true once the tween has ended. A destroyed target ends it without onComplete.
	internal bool Advance(float dt)
	{
		if (target == null) {
			onCompleteHandler = null;
			chain = null;
			return true;
		}
		elapsed += dt;
		float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		if (config.endPosition.HasValue)
			target.position = Vector3.Lerp(startPosition, endPosition, t);
		if (config.endLocalPosition.HasValue)
			target.localPosition = Vector3.Lerp(startLocal, endLocal, t);
		if (config.endScale.HasValue)
			target.localScale = Vector3.Lerp(startScale, endScale, t);
		if (config.endRotation.HasValue || config.endEuler.HasValue)
			target.rotation = Quaternion.Lerp(startRotation, endRotation, t);
		return t >= 1;
	}

	internal override void Complete()
	{
		base.Complete();
		if (chain != null)
			chain.Next();
	}
}

public class GoTweenChain : AbstractGoTween
{
	readonly Queue<GoTween> tweens = new Queue<GoTween>();

	// The appended tween waits for the chain to play it.
	public GoTweenChain append(AbstractGoTween tween)
	{
		// Only a GoTween can be appended here; a chain or flow throws InvalidCastException, though
		// GoKit takes it as a nested step.
		GoTween goTween = (GoTween)tween;
		Go.Hold(goTween);
		goTween.chain = this;
		tweens.Enqueue(goTween);
		return this;
	}

	public override void play()
	{
		Next();
	}

	internal void Next()
	{
		if (tweens.Count > 0)
			Go.Run(tweens.Dequeue());
		else
			Complete();
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}

	public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}
}
