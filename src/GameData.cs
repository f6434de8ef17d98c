using UnityEngine;

/// <summary>
/// Bet, line and level tables. Bets step through bet_steps; a level's highest bet is the step at
/// its level (level 1: 2, level 2: 5, ... level 6 and up: 100), its lowest bet steps up every three
/// levels (levels 1-3: 1, 4-6: 2, 7-9: 5, 10 and up: 10).
/// </summary>
public static class GameData
{
	private static readonly float[] bet_steps = { 1, 2, 5, 10, 20, 50, 100 };
	/// <summary>
	/// Lines played at level 1, then from level 2 on.
	/// </summary>
	private static readonly int[] lines_by_level = { 3, 5 };

	public static float min_bet(int level)
	{
		return bet_steps[Mathf.Min((level - 1) / 3, 3)];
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
		return lines_by_level[Mathf.Min(level, lines_by_level.Length) - 1];
	}

	/// <summary>
	/// Twenty spins at the level's highest stake.
	/// </summary>
	public static float experience_for_levelup(int level)
	{
		return 20 * max_bet(level) * max_lines(level);
	}
}
