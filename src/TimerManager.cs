using System;
using UnityEngine;

/// <summary>
/// Raises OnTimerExpire once each time the player's next bonus time passes.
/// </summary>
public class TimerManager : MonoBehaviour
{
	public static event Action<ETimer> OnTimerExpire;

	// Whether the current next bonus time has passed and been announced.
	private bool announced;

	void Start()
	{
		// A time already passed at start is shown as READY by the button itself.
		announced = World.player.get_next_bonus_time() <= DateTime.Now;
	}

	void Update()
	{
		bool passed = World.player.get_next_bonus_time() <= DateTime.Now;
		if (passed && !announced && OnTimerExpire != null)
			OnTimerExpire(ETimer.bonus);
		announced = passed;
	}
}
