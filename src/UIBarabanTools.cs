using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the reels of the slot screen.
/// </summary>
public static class UIBarabanTools
{
	/// <summary>
	/// Reel info.id under the controller, one sprite per mark given (the last one is the spare).
	/// </summary>
	public static UIBaraban GenerateBaraban(BarabanInfo info, UISlotController controller, List<MarkInfo> marks)
	{
		GameObject go = new GameObject("reel_" + info.id);
		go.transform.parent = controller.transform;
		go.transform.localPosition = new Vector3((info.id - 1) * 200, 0);
		UIBaraban baraban = go.AddComponent<UIBaraban>();
		baraban.id = info.id;
		baraban.sprite_count = marks.Count;
		for (int j = 0; j < marks.Count; j++)
		{
			GameObject mark = new GameObject("mark_" + j);
			mark.transform.parent = go.transform;
			// sprite 0 is the top row; the spare waits above it
			mark.transform.localPosition = new Vector3(0, (j == marks.Count - 1 ? 3 : 2 - j) * 130);
			UIBarabanSprite sprite = mark.AddComponent<UIBarabanSprite>();
			sprite.depth = 5;
			sprite.markInfo = marks[j];
		}
		return baraban;
	}
}
