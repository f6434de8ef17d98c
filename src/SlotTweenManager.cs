using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The animation curves of the slot screen, kept as data in code.
/// </summary>
public static class SlotTweenManager
{
	private static readonly Dictionary<ETweenType, AnimationCurve> curves = new Dictionary<ETweenType, AnimationCurve>
	{
		// grows from nothing with an overshoot; also drives the wheel's slide
		{ ETweenType.window_show, new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.1f), new Keyframe(1, 1)) },
		{ ETweenType.window_hide, new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.3f, 0)) },
		// two pulses above 1.19 (where TweenMark and TweenMarkShine act); the last key is the length of a win animation
		{ ETweenType.elemet_win, new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.25f, 1.3f), new Keyframe(0.5f, 1), new Keyframe(0.75f, 1.3f), new Keyframe(1, 1)) },
	};

	public static AnimationCurve get_curve(ETweenType type)
	{
		return curves[type];
	}
}
