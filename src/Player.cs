using System;
using UnityEngine;

/// <summary>
/// The player's profile. Nothing is kept in memory: every get reads PlayerPrefs and every set
/// writes it, so a second start of the screen finds what the first left.
/// </summary>
public class Player
{
	public const string AD_EVERY_SPIN = "ad_every_spin", AD_SPIN_FREQ_OTHER = "ad_spin_freq_other", RATE_US_TARGET = "rate_us_target", TOTAL_SPIN = "total_spin", NEXT_BONUS_TIME = "next_bonus_time", NEXT_WHEEL_TIME = "next_wheel_time";

	private const string COINS = "coins", LEVEL = "level", BET = "bet", LINES = "lines", EXPERIENCE = "experience",
		NUM_BETS = "num_bets", TOTAL_BETS = "total_bets", TOTAL_WINS = "total_wins", FREE_SPINS_COUNT = "free_spins_count",
		FREE_SPINS_MULTIPLE = "free_spins_multiple", BOOST_COUNTER = "boost_counter", TINY_JACKPOT_ADD = "tiny_jackpot_add",
		HUGE_JACKPOT_ADD = "huge_jackpot_add", PLAY_TIMES = "play_times", FIRST_TIME_ENTER = "first_time_enter";

	public static event Action<int> onLinesCountUpdated, onLevelUpdated, onFreeSpinCountChanged;

	/// <summary>
	/// A first start gives the new player coins, level 1 and the level-1 bet and lines; every start
	/// counts one more play.
	/// </summary>
	public Player()
	{
		if (!PlayerPrefs.HasKey(FIRST_TIME_ENTER))
		{
			PlayerPrefs.SetFloat(COINS, 1000);
			PlayerPrefs.SetInt(LEVEL, 1);
			PlayerPrefs.SetFloat(BET, GameData.min_bet(1));
			PlayerPrefs.SetInt(LINES, GameData.max_lines(1));
			PlayerPrefs.SetString(FIRST_TIME_ENTER, DateTime.Now.Ticks.ToString());
		}
		PlayerPrefs.SetInt(PLAY_TIMES, play_times() + 1);
		PlayerPrefs.Save();
	}

	public float get_monets()
	{
		return PlayerPrefs.GetFloat(COINS);
	}

	public void update_monets(float delta)
	{
		PlayerPrefs.SetFloat(COINS, get_monets() + delta);
	}

	public void ceil_monets()
	{
		PlayerPrefs.SetFloat(COINS, Mathf.Ceil(get_monets()));
	}

	public float get_last_bet()
	{
		return PlayerPrefs.GetFloat(BET);
	}

	public void set_last_bet(float bet)
	{
		PlayerPrefs.SetFloat(BET, bet);
	}

	public int get_last_bet_lines()
	{
		return PlayerPrefs.GetInt(LINES);
	}

	public void set_last_bet_lines(int lines)
	{
		PlayerPrefs.SetInt(LINES, lines);
		if (onLinesCountUpdated != null)
			onLinesCountUpdated(lines);
	}

	public int get_level()
	{
		return PlayerPrefs.GetInt(LEVEL);
	}

	public int update_level()
	{
		var level = get_level() + 1;
		PlayerPrefs.SetInt(LEVEL, level);
		if (onLevelUpdated != null)
			onLevelUpdated(level);
		return level;
	}

	public float get_experience()
	{
		return PlayerPrefs.GetFloat(EXPERIENCE);
	}

	public void update_experience(float delta)
	{
		PlayerPrefs.SetFloat(EXPERIENCE, get_experience() + delta);
	}

	public int num_bets()
	{
		return PlayerPrefs.GetInt(NUM_BETS);
	}

	public void update_num_bets(int delta)
	{
		PlayerPrefs.SetInt(NUM_BETS, num_bets() + delta);
	}

	/// <summary>
	/// Adds a spin's stake to the total and counts the spin (num_bets and TOTAL_SPIN, which the
	/// rate-us check reads).
	/// </summary>
	public void update_total_bets(float amount)
	{
		PlayerPrefs.SetFloat(TOTAL_BETS, PlayerPrefs.GetFloat(TOTAL_BETS) + amount);
		update_num_bets(1);
		PlayerPrefs.SetInt(TOTAL_SPIN, PlayerPrefs.GetInt(TOTAL_SPIN) + 1);
	}

	public void update_total_wins(float amount)
	{
		PlayerPrefs.SetFloat(TOTAL_WINS, PlayerPrefs.GetFloat(TOTAL_WINS) + amount);
	}

	public int get_free_spins_count()
	{
		return PlayerPrefs.GetInt(FREE_SPINS_COUNT);
	}

	/// <summary>
	/// Draws the count in min..max and the multiple in minMultiple..maxMultiple, both inclusive.
	/// </summary>
	public void set_free_spins_count(int min, int max, int minMultiple, int maxMultiple)
	{
		var count = UnityEngine.Random.Range(min, max + 1);
		PlayerPrefs.SetInt(FREE_SPINS_COUNT, count);
		PlayerPrefs.SetInt(FREE_SPINS_MULTIPLE, UnityEngine.Random.Range(minMultiple, maxMultiple + 1));
		if (onFreeSpinCountChanged != null)
			onFreeSpinCountChanged(count);
	}

	public int get_free_spins_multiple()
	{
		return PlayerPrefs.GetInt(FREE_SPINS_MULTIPLE);
	}

	public int get_boost_counter()
	{
		return PlayerPrefs.GetInt(BOOST_COUNTER);
	}

	public void set_boost_counter(int count)
	{
		PlayerPrefs.SetInt(BOOST_COUNTER, count);
	}

	public int get_tiny_jackpot_add()
	{
		return PlayerPrefs.GetInt(TINY_JACKPOT_ADD);
	}

	public void set_tiny_jackpot_add(int coins)
	{
		PlayerPrefs.SetInt(TINY_JACKPOT_ADD, coins);
	}

	public int get_huge_jackpot_add()
	{
		return PlayerPrefs.GetInt(HUGE_JACKPOT_ADD);
	}

	public void set_huge_jackpot_add(int coins)
	{
		PlayerPrefs.SetInt(HUGE_JACKPOT_ADD, coins);
	}

	public int get_bonus_coins()
	{
		return 100 * get_level();
	}

	/// <summary>
	/// Times are kept as DateTime ticks; a time never set reads as DateTime.MinValue, already passed.
	/// </summary>
	public DateTime get_next_bonus_time()
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString(NEXT_BONUS_TIME, "0")));
	}

	public void reset_next_bonus_time()
	{
		PlayerPrefs.SetString(NEXT_BONUS_TIME, DateTime.Now.AddMinutes(10).Ticks.ToString());
	}

	public DateTime get_next_wheel_time()
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString(NEXT_WHEEL_TIME, "0")));
	}

	public void reset_next_wheel_time()
	{
		PlayerPrefs.SetString(NEXT_WHEEL_TIME, DateTime.Now.AddHours(24).Ticks.ToString());
	}

	public int play_times()
	{
		return PlayerPrefs.GetInt(PLAY_TIMES);
	}

	public DateTime get_first_time_enter()
	{
		return new DateTime(long.Parse(PlayerPrefs.GetString(FIRST_TIME_ENTER)));
	}
}
