// NGUI replacement: small working stand-in written from its callers (not NGUI's code). UITweener: base of the tweens, driven by the engine's Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, PingPong }

	public Method method;
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public float tweenFactor;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mDirection = 1f;

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	// Subclass Begin methods set from/to afterwards and, when duration <= 0, sample the end at once.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.tweenFactor = 0f;
		comp.mDirection = 1f;
		comp.style = Style.Once;
		comp.duration = duration;
		comp.enabled = duration > 0f;
		return comp;
	}

	void Update()
	{
		tweenFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;

		if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f))
		{
			tweenFactor = Mathf.Clamp01(tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor);
			mDirection = -mDirection;
		}
		else if (style == Style.Once && tweenFactor >= 1f)
		{
			tweenFactor = 1f;
			Sample(1f, true);
			// Disabled before the callbacks so a callback can Begin this tween again.
			enabled = false;
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this);
			return;
		}
		Sample(tweenFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn: t = t * t; break;
			case Method.EaseOut: t = 1f - (1f - t) * (1f - t); break;
			case Method.EaseInOut: t = t * t * (3f - 2f * t); break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(t) : t, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
