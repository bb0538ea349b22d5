// Small working replacement for LeanTween, the tweening library (not served by any registry): only
// the colour tween that the game calls, run on the stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Action<Color> callback;
	internal Color from, to;
	internal float time, elapsed;
	internal bool ignoreTimeScale, pingPong;
	internal int loops;

	public LTDescr setIgnoreTimeScale (bool ignore)
	{
		ignoreTimeScale = ignore;
		return this;
	}

	// -1 loops for ever; otherwise the number of trips there and back.
	public LTDescr setLoopPingPong (int count)
	{
		pingPong = true;
		loops = count;
		return this;
	}

	// Moves the tween on by one frame; false once it has ended.
	internal bool Update ()
	{
		if (target == null)
			return false;
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float phase = elapsed / time;
		bool ended = pingPong ? loops >= 0 && phase >= 2f * loops : phase >= 1f;
		if (ended)
			phase = pingPong ? 0f : 1f;
		float t = phase % 2f > 1f ? 2f - phase % 2f : phase % 2f;
		callback (new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t));
		return !ended;
	}
}

public class LeanTween : MonoBehaviour
{
	static List<LTDescr> tweens = new List<LTDescr> ();
	static LeanTween runner;

	public static LTDescr value (GameObject target, Action<Color> callback, Color from, Color to, float time)
	{
		if (runner == null)
			runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
		LTDescr tween = new LTDescr { target = target, callback = callback, from = from, to = to, time = time };
		tweens.Add (tween);
		return tween;
	}

	public static void cancel (GameObject target)
	{
		tweens.RemoveAll (tween => tween.target == target);
	}

	void Update ()
	{
		tweens.RemoveAll (tween => !tween.Update ());
	}
}
