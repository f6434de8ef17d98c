/*
 * Builds one inactive line sprite for each pay line id in the model and switches them on and off.
 * ShowCurrentLines lights the lines up to a count and hides them a second later. ShowWonLines
 * resets everything, then AnimateNextWonLine steps `index` through the spin's won lines, lighting
 * one line at a time and pulsing its marks, with a coroutine waiting one win-curve length before
 * each next step. Init must run before any other call, because every other method reads slotModel,
 * controller or lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the pay lines: the current ones for a moment, and the won ones one after another with
/// their marks animated.
/// </summary>
public class UILinesManager : MonoBehaviour
{
	/// <summary>
	/// When set, it plays after the last won line and calls AnimateNextWonLine back.
	/// </summary>
	public static UIExtraAnimation extraAnimation;

	private SlotModel slotModel;
	private UISlotController controller;
	private Dictionary<int, GameObject> lines = new Dictionary<int, GameObject>();
	private int index = -1;
	/// <summary>
	/// Counts ShowCurrentLines calls, so a delayed hide can tell whether a newer call has come in
	/// since it started.
	/// </summary>
	private int showCount;

	public void Init(SlotModel slotModel, UISlotController controller)
	{
		this.slotModel = slotModel;
		this.controller = controller;
		foreach (int id in slotModel.lines_info.Keys)
		{
			GameObject line = new GameObject("line_" + id);
			line.transform.parent = transform;
			line.AddComponent<UISprite>().spriteName = "line_" + id;
			line.SetActive(false);
			lines.Add(id, line);
		}
	}

	public void ShowCurrentLines(int count)
	{
		foreach (KeyValuePair<int, GameObject> line in lines)
			line.Value.SetActive(line.Key <= count);
		StartCoroutine(HideCurrentLines(++showCount));
	}

	private IEnumerator HideCurrentLines(int call)
	{
		yield return new WaitForSeconds(1f);
		// only the last call hides them
		if (call == showCount)
			HideLines();
	}

	public void ShowAllLines()
	{
		foreach (SpinResult.WonLineInfo won in slotModel.GetSpinResult().GetWonLines())
			lines[won.line_id].SetActive(true);
	}

	public void ShowWonLines()
	{
		ResetAnimation();
		AnimateNextWonLine();
	}

	public void AnimateNextWonLine()
	{
		List<SpinResult.WonLineInfo> won = slotModel.GetSpinResult().GetWonLines();
		// Hides the previous line; the range check skips this on the first step, when index is -1.
		if (index >= 0 && index < won.Count)
			lines[won[index].line_id].SetActive(false);
		index++;
		if (index < won.Count)
		{
			lines[won[index].line_id].SetActive(true);
			int[] pivots = slotModel.lines_info[won[index].line_id].pivots;
			for (int reel = 0; reel <= won[index].line_deep; reel++)
			{
				// Row r of a reel is sprite 4 - r, so a pivot of 1 picks sprite 3.
				UIBarabanSprite sprite = controller.barabans[reel].GetSpriteById(4 - pivots[reel]);
				// A mark already pulsing because an earlier line covers it is not begun again.
				if (sprite.GetComponent<TweenMark>() == null && sprite.GetComponent<TweenMarkShine>() == null)
					TweenMark.Begin(sprite.gameObject, Vector3.one);
			}
			StartCoroutine(NextWonLine());
		}
		else if (extraAnimation != null)
		{
			index = -1;
			extraAnimation.AnimateExtra(this);
		}
		else if (won.Count > 0)
		{
			// the won lines cycle until ResetAnimation
			index = -1;
			// This recursion goes one level deep: index becomes 0, which is below won.Count, so
			// the call shows the first line and returns. With no won lines and no extraAnimation,
			// the cycle ends.
			AnimateNextWonLine();
		}
	}

	private IEnumerator NextWonLine()
	{
		AnimationCurve curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
		yield return new WaitForSeconds(curve.keys[curve.length - 1].time);
		AnimateNextWonLine();
	}

	public void ResetAnimation()
	{
		// Stops the pending hide and NextWonLine waits, so no later step lights a line again after
		// the reset.
		StopAllCoroutines();
		HideLines();
		index = -1;
		foreach (UIBaraban baraban in controller.barabans)
		{
			foreach (TweenMark tween in baraban.GetComponentsInChildren<TweenMark>())
			{
				UIBarabanSprite sprite = tween.GetComponent<UIBarabanSprite>();
				DestroyImmediate(tween);
				// Destroying TweenMark leaves the sprite mid-pulse, so its scale, rotation and
				// depth are put back by hand.
				sprite.transform.localScale = Vector3.one;
				sprite.SetRotation();
				sprite.depth = 5;
			}
			// the gray flash a stopped TweenMark leaves running
			foreach (TweenColor flash in baraban.GetComponentsInChildren<TweenColor>())
			{
				flash.GetComponent<UIWidget>().color = Color.white;
				DestroyImmediate(flash);
			}
		}
	}

	private void HideLines()
	{
		foreach (GameObject line in lines.Values)
			line.SetActive(false);
	}
}
