using UnityEngine;

/// <summary>
/// Bet, line and level tables. Bets step through bet_steps; a level's highest bet is the step at
/// its level (level 1: 2, level 2: 5, ... level 6 and up: 100).
/// </summary>
public static class GameData
{
	private static readonly float[] bet_steps = { 1, 2, 5, 10, 20, 50, 100 };

	public static float min_bet(int level)
	{
		return bet_steps[0];
	}

	public static float max_bet(int level)
	{
		return bet_steps[Mathf.Min(level, bet_steps.Length - 1)];
	}

	/// <summary>
	/// The next step above bet, back to the minimum once past the level's highest bet.
	/// </summary>
	public static float next_bet(float bet, int level)
	{
		foreach (var step in bet_steps)
		{
			if (step > bet)
				return step <= max_bet(level) ? step : min_bet(level);
		}
		return min_bet(level);
	}

	public static int max_lines(int level)
	{
		return 5;
	}

	/// <summary>
	/// Twenty spins at the level's highest stake.
	/// </summary>
	public static float experience_for_levelup(int level)
	{
		return 20 * max_bet(level) * max_lines(level);
	}
}
