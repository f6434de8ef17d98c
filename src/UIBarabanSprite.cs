using UnityEngine;
using System.Collections;

/// <summary>
/// A mark on a reel; a sub-mark, when the mark has one, is its only child sprite.
/// </summary>
public class UIBarabanSprite : UISprite
{
	private MarkInfo m_markInfo;
	private Quaternion m_rotation = Quaternion.identity;

	public MarkInfo markInfo
	{
		get { return m_markInfo; }
		set
		{
			m_markInfo = value;
			spriteName = value.spriteName;
			atlas = value.atlas;
			m_rotation = transform.localRotation;

			// keep the sub-mark child when one is needed, drop any other child (a leftover shine panel)
			UISprite sub = null;
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				GameObject child = transform.GetChild(i).gameObject;
				if (value.subMarkInfo != null && sub == null && child.name == "submark")
					sub = child.GetComponent<UISprite>();
				else
					DestroyImmediate(child);
			}
			if (value.subMarkInfo == null)
				return;
			if (sub == null)
			{
				sub = NGUITools.AddSprite(gameObject, value.subMarkInfo.atlas, value.subMarkInfo.spriteName, 6);
				sub.name = "submark";
			}
			sub.atlas = value.subMarkInfo.atlas;
			sub.spriteName = value.subMarkInfo.spriteName;
		}
	}

	/// <summary>
	/// Puts back the sprite's own rotation (TweenMark straightens it).
	/// </summary>
	public void SetRotation()
	{
		transform.localRotation = m_rotation;
	}

	/// <summary>
	/// Plays the mark's win animation (the shine sweep or the scale pulse), showing the wild's
	/// multiplier while it runs when wildMultiple is given.
	/// </summary>
	public IEnumerator AnimateExtra(EExtraMarkType type, int wildMultiple, bool isSubMark, bool fourth = false)
	{
		// `fourth` is part of the callers' form and not used.
		if (wildMultiple > 0)
			spriteName = markInfo.spriteName + "_x" + (wildMultiple == 2 ? markInfo.multiple2 : markInfo.multiple);
		// a sub-mark gets the parent's pulse: TweenMark flashes the child with it
		if (GetComponent<TweenMark>() == null && GetComponent<TweenMarkShine>() == null)
		{
			if (!isSubMark && markInfo.animationInfo != null && markInfo.animationInfo.shine)
				TweenMarkShine.Begin(gameObject, Vector3.one);
			else
				TweenMark.Begin(gameObject, Vector3.one);
		}
		AnimationCurve curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
		yield return new WaitForSeconds(curve.keys[curve.length - 1].time);
		spriteName = markInfo.spriteName;
		UIPanel shine = GetComponentInChildren<UIPanel>();
		if (shine != null)
			DestroyImmediate(shine.gameObject);
	}
}
