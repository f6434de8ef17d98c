/// <summary>
/// Timers TimerManager announces through OnTimerExpire; bonus is its only member.
/// </summary>
public enum ETimer
{
	bonus
}
