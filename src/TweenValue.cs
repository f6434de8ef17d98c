using UnityEngine;

/// <summary>
/// Tweens a number: sends it to customFunction on target each frame, or writes it to a label.
/// </summary>
public class TweenValue : UITweener
{
	public float from;
	public float to;
	public float value;
	public Transform target;
	public string customFunction;
	public UILabel label;
	public string format;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.LerpUnclamped(from, to, factor);
		if (label != null)
			label.text = string.Format(format, value);
		else if (target != null && !string.IsNullOrEmpty(customFunction))
			target.gameObject.SendMessage(customFunction, value);
	}

	/// <summary>
	/// Tweens from the last value to `to`.
	/// </summary>
	public static TweenValue Begin(GameObject go, float duration, float to)
	{
		TweenValue tween = UITweener.Begin<TweenValue>(go, duration);
		tween.from = tween.value;
		tween.to = to;
		return tween;
	}

	/// <summary>
	/// Counts the label's text from `from` to `to`, written with `format`.
	/// </summary>
	public static TweenValue BeginUILabel(GameObject go, Transform label, float duration, float from, float to, string format)
	{
		TweenValue tween = Begin(go, duration, to);
		tween.from = from;
		tween.label = label.GetComponent<UILabel>();
		tween.format = format;
		return tween;
	}
}
