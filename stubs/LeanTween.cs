// Stand-in for the LeanTween tweening library: move, rotateZ and delayedCall, run by the engine
// stand-in's frame loop; tweens of destroyed objects are dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Only these two easing types exist here, applied in Run; LeanTween's own LeanTweenType offers
/// many more, such as easeOutQuad.
/// </summary>
public enum LeanTweenType
{
	linear,
	easeInCubic
}

public class LTDescr
{
	internal GameObject target;
	internal Action<float> apply;
	internal float start;
	internal float time;
	internal LeanTweenType ease;
	internal Action<object> onComplete;

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		var from = gameObject.transform.position;
		return Add(gameObject, time, p => gameObject.transform.position = Vector3.Lerp(from, to, p));
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		var from = gameObject.transform.localEulerAngles;
		return Add(gameObject, time, p => gameObject.transform.localEulerAngles = new Vector3(from.x, from.y, from.z + (to - from.z) * p));
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime, null).setOnComplete(o => callback());
	}

	private static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		var tween = new LTDescr { target = target, apply = apply, start = Time.time, time = time };
		tweens.Add(tween);
		return tween;
	}

	internal static void Run()
	{
		foreach (var tween in tweens.ToList())
		{
			if (tween.target is object && tween.target == null)
			{
				tweens.Remove(tween);
				continue;
			}
			float progress = Math.Min(1f, (Time.time - tween.start + 1e-4f) / tween.time);
			if (tween.apply != null)
				tween.apply(tween.ease == LeanTweenType.easeInCubic ? progress * progress * progress : progress);
			if (progress >= 1f)
			{
				tweens.Remove(tween);
				if (tween.onComplete != null)
					Engine.Guard(() => tween.onComplete(null));
			}
		}
	}
}
