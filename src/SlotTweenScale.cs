/*
 * Scales an object by a SlotTweenManager curve, multiplying the base scale Begin was given; Begin
 * reuses or adds the component and restarts it from time 0.
 */
using UnityEngine;

/// <summary>
/// Scales an object by one of SlotTweenManager's curves, then sends functionName to eventReciever.
/// </summary>
public class SlotTweenScale : MonoBehaviour
{
	public GameObject eventReciever;
	public string functionName;

	private AnimationCurve curve;
	private Vector3 scale;
	private float time;

	void Update()
	{
		time += Time.deltaTime;
		Keyframe last = curve.keys[curve.length - 1];
		if (time < last.time)
		{
			transform.localScale = scale * curve.Evaluate(time);
			return;
		}
		// Past the last key the scale snaps to that key's value (elemet_win: 1 after 1 s), the
		// tween disables itself and the message goes out once.
		transform.localScale = scale * last.value;
		enabled = false;
		if (eventReciever != null && !string.IsNullOrEmpty(functionName))
			eventReciever.SendMessage(functionName);
	}

	public static SlotTweenScale Begin(GameObject go, ETweenType type, Vector3 scale)
	{
		SlotTweenScale tween = go.GetComponent<SlotTweenScale>();
		if (tween == null)
			tween = go.AddComponent<SlotTweenScale>();
		tween.curve = SlotTweenManager.get_curve(type);
		tween.time = 0;
		tween.scale = scale;
		tween.enabled = true;
		return tween;
	}
}
