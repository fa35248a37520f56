// Stand-ins for NGUI's UITweener and its TweenPosition, TweenScale, TweenRotation, TweenAlpha and TweenTransform.
using System.Collections.Generic;
using UnityEngine;

// Runs from 0 to 1 over `duration` on the engine clock after `delay`, then stops and runs onFinished.
public abstract class UITweener : MonoBehaviour
{
	public float delay, duration = 1f;
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor, mWaited;
	int mDir = 1;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		if (mWaited < delay) { mWaited += Time.deltaTime; return; }
		// Time.deltaTime follows Time.timeScale here, while NGUI, with ignoreTimeScale true by
		// default, uses real time. The factor also stays linear: NGUI evaluates animationCurve on
		// it, but this stub never reads it.
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDir * Time.deltaTime / duration) : (mDir > 0 ? 1f : 0f);
		OnUpdate(mFactor);
		if (mFactor == (mDir > 0 ? 1f : 0f)) { enabled = false; EventDelegate.Execute(onFinished); }
	}

	public void Play(bool forward = true) { mDir = forward ? 1 : -1; enabled = true; }

	public void ResetToBeginning()
	{
		mWaited = 0f;
		mFactor = mDir > 0 ? 0f : 1f;
		OnUpdate(mFactor);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mDir = 1;
		tw.mFactor = tw.mWaited = 0f;
		tw.enabled = true;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f) { transform.localEulerAngles = from + (to - from) * f; }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tw = Begin<TweenRotation>(go, duration);
		tw.from = go.transform.localEulerAngles;
		tw.to = rot.eulerAngles;
		return tw;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	/// <summary>
	/// Only a UIWidget fades here; NGUI's TweenAlpha also fades a UIPanel.
	/// </summary>
	protected override void OnUpdate(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = from + (to - from) * f; }
}

// Its from/to transforms would come from the prefab; none are set here, so it only keeps time.
public class TweenTransform : UITweener
{
	protected override void OnUpdate(float f) { }
}
