/*
 * Looks for a chosen symbol type, or sub-mark type, in each spin's result. When enough are found,
 * the later reels spin longer for suspense, and after the stop the symbols animate either along a
 * fully matching line or everywhere they appear. OnSpinEvent scans the results when the spin
 * starts and fills marksCount, marksOnBarabans and minBarabanId, which OnBarababanStop and
 * OnStopEvent read later. When the end animation plays, the component registers itself in
 * UILinesManager.extraAnimation. Through that reference AnimateExtra replays the animation and,
 * after one win-curve length, calls AnimateNextWonLine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Компонент для ынициализации анимации знаков
/// </summary>
public class UIExtraAnimation : MonoBehaviour {
	/// <summary>
	/// ссылка на slotController
	/// </summary>
	public UISlotController slotController;
	
	/// <summary>
	/// Symbol type to watch. It is compared with markType, or with subMarkInfo.markType when
	/// isSubMark is set.
	/// </summary>
	public EExtraMarkType mark_for_action = EExtraMarkType.bonus;
	private bool canAnimate;
	private int marksCount = 0;
	private int minBarabanId = 0;

	/// <summary>
	/// если это спецэлемент - true
	/// </summary>
	public bool isSubMark = false;
	/// <summary>
	/// если нужна имитация "выйигрышной" линии - true
	/// </summary>
	public bool isInLine = false;

	/// <summary>
	/// When false, no reel is extended, but the end animation can still play.
	/// </summary>
	public bool isExtraSpin = true;

	/// <summary>
	/// Each entry is a reel index paired with the row index of a matching symbol in the current
	/// result.
	/// </summary>
	private List<KeyValuePair<int, int>> marksOnBarabans = new List<KeyValuePair<int, int>>();

	private void Start()
	{
		UIBaraban.OnBarababanStop += OnBarababanStop;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
		
	}
	
	private void OnSpinEvent()
	{
		// Cleared so a previous spin's animation is not replayed for this spin.
		UILinesManager.extraAnimation = null;
		
		canAnimate = false;
		marksCount = 0;
		
		marksOnBarabans = new List<KeyValuePair<int, int>>();
		for(int i = 0; i < slotController.barabans.Length; i++)
		{
			UIBaraban baraban = slotController.barabans[i];
			List<MarkInfo> markInfo = baraban.GetMarksResult();
			
			int startPos = 0;
			int endPos = markInfo.Count;
			// With five or more rows, the first and last rows are left out; five rows scans rows 1
			// to 3.
			if(markInfo.Count >= 5)
			{
				startPos = 1; 
				endPos = markInfo.Count -1;
			}

			for(int j = startPos; j < endPos; j++)
			{
				if(isSubMark)
				{
					if(markInfo[j].subMarkInfo != null && markInfo[j].subMarkInfo.markType == mark_for_action)
					{
						// In line mode, a sub-mark on reel 1 counts only if a match is already
						// recorded and the sub-mark is in the middle row or in the last recorded
						// match's row. With 5 rows the middle row is 2. Matches on other reels
						// always count.
						if(isInLine && i == 1)
						{
							if(marksOnBarabans.Count > 0)
							{
								if(j == (markInfo.Count - 1)/2 || marksOnBarabans[marksOnBarabans.Count -1].Value == j)
								{
									marksCount++;
									marksOnBarabans.Add(new KeyValuePair<int, int>(i, j));
								}
							}
						}
						else
						{
							marksCount++;
							marksOnBarabans.Add(new KeyValuePair<int, int>(i, j));
						}
						continue;
					}
				}
				else if(markInfo[j].markType == mark_for_action)
				{
					marksCount++;
					marksOnBarabans.Add(new KeyValuePair<int, int>(i, j));
				}
			}
		}
		// At least two matches are needed to extend reels.
		canAnimate = marksCount >= 2 && isExtraSpin;
		
		if(canAnimate)
		{
			// Sorting by reel index makes the positional picks below refer to reel order.
			marksOnBarabans.Sort(
				delegate(KeyValuePair<int, int> x, KeyValuePair<int, int> y)
			    {
			        return x.Key.CompareTo(y.Key);
     				});
			
			// Reels from minBarabanId onward are extended. With exactly two matches this is the
			// reel after the later match; with three or more it is the third match's own reel.
			// Matches on reels 0 and 2 give 3, and matches on reels 0, 1 and 3 also give 3.
			minBarabanId = marksOnBarabans[marksOnBarabans.Count -1].Key;
			if(marksOnBarabans.Count >= 3)
			{
				minBarabanId = marksOnBarabans[2].Key;
			}
			
			minBarabanId = minBarabanId + ((marksCount == 2) ? 1 : 0);
			
			// Example: with five reels and the later of two matches on reel 4, the result is 5,
			// past the last reel, so nothing is extended.
			if(slotController.barabans.Length - 1 < minBarabanId) {
				canAnimate = false;
				return;
			}
			
			for(int i = 0; i < slotController.barabans.Length; i++)
			{
				if(i >= minBarabanId)
					slotController.barabans[i].PrologRotation(2.20f);
			}
		}
	}


	private void OnBarababanStop(UIBaraban baraban)
	{
		if(canAnimate)
		{
			// The sound starts when the reel just before the first extended reel stops.
			if(baraban.id == minBarabanId - 1)
			{
				SoundManager.PlayFX("bonus_rotation", true, 1, 0.6f);
			}
		}
	}

	private void OnStopEvent()
	{
		// Uses the count taken at spin start; BonusCountToWin decides whether any end animation
		// plays.
		if(marksCount >= slotController.BonusCountToWin)
		{

			if(isInLine)//тогда проиграемся по линии
			{
				//ищем линию
				foreach(KeyValuePair<int, LineInfo> line in slotController.LinesInfo)
				{
					bool allCorrect = true;
					// Pivot i is read as the row on reel i, and a line matches only if every pivot
					// holds the watched type.
					for(int i = 0; i < line.Value.pivots.Length && allCorrect; i++)
					{
						if(isSubMark)
						{
							if(slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].subMarkInfo == null ||
							   slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].subMarkInfo.markType != mark_for_action)
								allCorrect = false;
						}
						else
						{
							if(slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].markType != mark_for_action)
								allCorrect = false;
						}
					}
					
					if(allCorrect)
					{
						for(int j = 0; j < slotController.barabans.Length; j++)
						{
							UIBarabanSprite sprite = slotController.barabans[j].GetSpriteById(4 - slotController.LinesInfo[line.Key].pivots[j]);

							sprite.StartCoroutine(sprite.AnimateExtra(mark_for_action, 0, true));
							
							UILinesManager.extraAnimation = this;
						}
					}
				}
			}
			else//тотальная анимация всех знаков
			{
				// Registers before any symbol is checked, while line mode registers only once a
				// matching line is found.
				UILinesManager.extraAnimation = this;
				for(int i = 0; i < slotController.barabans.Length; i++)
				{
					List<UIBarabanSprite> spr = slotController.barabans[i].GetSpritesResult();
					foreach(UIBarabanSprite s in spr)
					{
						if(isSubMark)
						{
							if(s.markInfo.subMarkInfo != null && s.markInfo.subMarkInfo.markType == mark_for_action)
							{
								s.StartCoroutine(s.AnimateExtra(mark_for_action, 0, true));
							}
						}
						else
						{
							if(s.markInfo.markType == mark_for_action)
							{
								s.StartCoroutine(s.AnimateExtra(mark_for_action, 0, false));
							}
						}
						
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Replays the end animation with the same matching as OnStopEvent but without registering. In
	/// both modes it schedules AnimateNextWonLine, even when no line matched.
	/// </summary>
	public void AnimateExtra(UILinesManager lines_m)
	{

		if(isInLine)//тогда проиграемся по линии
		{
			//ищем линию
			foreach(KeyValuePair<int, LineInfo> line in slotController.LinesInfo)
			{
				bool allCorrect = true;
				for(int i = 0; i < line.Value.pivots.Length && allCorrect; i++)
				{
					if(isSubMark)
					{
						if(slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].subMarkInfo == null ||
						   slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].subMarkInfo.markType != mark_for_action)
							allCorrect = false;
					}
					else
					{
						if(slotController.barabans[i].GetMarksResult()[line.Value.pivots[i]].markType != mark_for_action)
							allCorrect = false;
					}
				}
				
				if(allCorrect)
				{
					for(int j = 0; j < slotController.barabans.Length; j++)
					{
						UIBarabanSprite sprite = slotController.barabans[j].GetSpriteById(4 - slotController.LinesInfo[line.Key].pivots[j]);
						
						sprite.StartCoroutine(sprite.AnimateExtra(mark_for_action, 0,true));
					}
				}
			}
			StartCoroutine(AnimateNextLine(lines_m));
		}
		else//тотальная анимация всех знаков
		{
			for(int i = 0; i < slotController.barabans.Length; i++)
			{
				List<UIBarabanSprite> spr = slotController.barabans[i].GetSpritesResult();
				foreach(UIBarabanSprite s in spr)
				{
					if(isSubMark)
					{
						if(s.markInfo.subMarkInfo != null && s.markInfo.subMarkInfo.markType == mark_for_action)
						{
							s.StartCoroutine(s.AnimateExtra(mark_for_action, 0, true));
						}
					}
					else
					{
						if(s.markInfo.markType == mark_for_action)
						{
							s.StartCoroutine(s.AnimateExtra(mark_for_action, 0, false));
						}
					}
					
				}
			}
			StartCoroutine(AnimateNextLine(lines_m));
		}
	}
	
	private IEnumerator AnimateNextLine(UILinesManager lines_m)
	{
		// AnimationCurve keeps its keys sorted by time, so the last key's time is the full
		// win-curve length that the symbol tweens run for.
		yield return new WaitForSeconds(SlotTweenManager.get_curve(ETweenType.elemet_win).keys[SlotTweenManager.get_curve(ETweenType.elemet_win).length-1].time);
		lines_m.AnimateNextWonLine();
	}


	private void OnDestroy()
	{
		UIBaraban.OnBarababanStop -= OnBarababanStop;
		
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
	}
}
