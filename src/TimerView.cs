using System;
using UnityEngine;

/// <summary>
/// Counts down to the player's next bonus time in labelTimer while playing.
/// </summary>
public class TimerView : MonoBehaviour
{
	public UILabel labelTimer;

	private bool counting = false;

	public void Play()
	{
		counting = true;
	}

	public void Stop()
	{
		counting = false;
	}

	public bool isEnable()
	{
		return counting;
	}

	void Update()
	{
		if (!counting) return;
		TimeSpan left = World.player.get_next_bonus_time() - DateTime.Now;
		if (left < TimeSpan.Zero) left = TimeSpan.Zero;
		if (left.TotalHours >= 1)
			labelTimer.text = string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
		else
			labelTimer.text = string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds);
	}
}
