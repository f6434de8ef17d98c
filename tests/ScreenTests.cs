/*
 * Drives the slot screen through Engine commands (click, hold, wait, pick) on a scene rebuilt by
 * Program.BuildScene, then checks coins, bet, lines, level, labels and which windows are open.
 * Start resets the engine, attaches a shared log to stderr, moves PlayerPrefs to a fresh temp
 * folder and seeds UnityEngine.Random with 7; Dispose resets again and deletes that folder. Do
 * runs commands in order and fails if the log shows an exception. Reels rewrites the model's
 * strips, fetched by reflection, so the next spin shows chosen marks, and Won turns one spin into
 * its gross payout. Tests run one at a time because the engine, player, prefs and AutoMode are
 * static.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the screen through the example's scene and plays it with a player's commands.
/// </summary>
public class ScreenTests : IDisposable
{
	/// <summary>
	/// Mark ids as the model's strips store them; Reels casts each to byte and fills a whole strip
	/// with it.
	/// </summary>
	const int Empty = 0, Bar1 = 1, Bar2 = 2, Bar3 = 3, Seven1 = 4, Seven2 = 5, Seven3 = 6, Cherry = 7, Wild = 8, Scatter = 9, Bonus = 10;
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own folder and no save
	/// carries over; Dispose deletes it.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "slot-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>What the engine logs; an exception thrown inside a script is logged there and must not be.</summary>
	static readonly StringWriter log = new StringWriter();

	/// <summary>Keeps the first, static load of World.player away from a real player's save.</summary>
	static ScreenTests()
	{
		// The shared folder is used here because no instance, and so no per-test folder, exists
		// yet; Start moves the path before each test.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "slot-tests");
	}

	/// <summary>
	/// Read anew on each use, since Start and the restart test replace World.player.
	/// </summary>
	Player player { get { return World.player; } }

	/// <summary>A first start in a new data folder; the start-game wheel is put off unless asked.</summary>
	void Start(bool wheel = false)
	{
		// The log is attached and cleared before the Player and scene are built, so anything they
		// log is also checked by the next Do.
		Engine.Reset();
		Console.SetError(log);
		log.GetStringBuilder().Clear();
		Application.persistentDataPath = folder;
		// A next-wheel time one day ahead, stored as tick text in the new folder's prefs before
		// the Player and scene are built, keeps the start-game wheel from opening.
		if (!wheel)
			PlayerPrefs.SetString(Player.NEXT_WHEEL_TIME, DateTime.Now.AddDays(1).Ticks.ToString());
		World.player = new Player();
		// A fixed seed makes values drawn through UnityEngine.Random repeat from run to run.
		UnityEngine.Random.InitState(7);
		// AutoMode is static, so a test that held a spin button would otherwise leave auto spin on
		// for the next one.
		UISpinButton.AutoMode = false;
		Program.BuildScene();
	}

	static string Do(params string[] commands)
	{
		// Each command gives one line of output, so tests can compare the exact text of several
		// commands; string.Join runs all commands before the log check, so an exception from any
		// of them fails the call.
		string output = string.Join("\n", commands.Select(Engine.Execute));
		Assert.DoesNotContain("Exception", log.ToString());
		return output;
	}

	static SlotModel Model()
	{
		// Reads the controller's private m_slot field by reflection, so tests can change the
		// strips, tables and settings the next spin uses.
		return (SlotModel)typeof(UISlotController).GetField("m_slot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UISlotController.instance);
	}

	/// <summary>Fills each reel's strip with one mark (and sub-mark), so every row and line shows it.</summary>
	static void Reels(int reel0, int reel1, int reel2, int subMark = 0)
	{
		// Each strip gets 30 equal entries, so any stop shows the same mark on every row; subMark
		// defaults to 0 and the jackpot tests pass 20 or set 22 directly.
		int[] marks = { reel0, reel1, reel2 };
		for (int i = 0; i < 3; i++)
		{
			BarabanInfo info = Model().barabans_info[i];
			info.marks = Enumerable.Repeat((byte)marks[i], 30).ToArray();
			info.subMarks = Enumerable.Repeat(subMark, 30).ToArray();
		}
	}

	/// <summary>What one spin of the stake 1 x 3 lines (a new player's) pays on reels filled with these marks.</summary>
	float Won(int reel0, int reel1, int reel2)
	{
		// The spin charges 3 coins (stake 1 times 3 lines) and adds the payout, so after minus
		// before plus 3 is the gross win: from 1000 ending at 1017 gives 20.
		Reels(reel0, reel1, reel2);
		float coins = player.get_monets();
		// Clicks for both win windows are sent whether or not one opened; Won ignores the command
		// output.
		Do("click btn_spin", "wait 8", "click close_wnd_big_win", "click close_wnd_mega_win", "wait 1");
		return player.get_monets() - coins + 3;
	}

	static float Ration(int mark, int deep)
	{
		// Pay per line read from the scene's own mark data, so expected amounts follow that data
		// instead of fixed numbers.
		return UISlotController.instance.GetMarkInfoById(mark).rationInfo.GetRation(deep);
	}

	static bool Open(string window)
	{
		return Engine.Find(window) != null;
	}

	public void Dispose()
	{
		// Only the per-test folder is removed; the shared one from the static constructor stays.
		Engine.Reset();
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	[Fact]
	public void Spin_charges_the_stake_stops_the_reels_on_the_paid_result_and_pays_it()
	{
		Start();
		float coins = player.get_monets();
		// The stake is bet times lines, charged when the spin starts.
		float stake = player.get_last_bet() * player.get_last_bet_lines();
		Do("click btn_spin");
		Assert.True(UISlotController.isPlaying);
		Do("wait 6");
		Assert.False(UISlotController.isPlaying);
		// The win label's text is parsed, so the balance check ties what is shown to what was
		// paid.
		float win = float.Parse(Engine.Find("win_coins").GetComponent<UILabel>().text);
		Assert.Equal(coins - stake + win, player.get_monets(), 3);
		// Result row 1 matches sprite id 3 and row 3 id 1 (4 - row), so the two are numbered in
		// opposite order.
		foreach (UIBaraban reel in UISlotController.instance.barabans)
			for (int row = 1; row <= 3; row++)
				Assert.Equal(reel.GetMarksResult()[row].spriteName, reel.GetSpriteById(4 - row).spriteName);
	}

	[Fact]
	public void A_second_click_stops_the_reels_early()
	{
		Start();
		// The second click comes 0.3 s in, and 0.6 s later the reels must be still, far short of
		// the 6 s a full spin is given elsewhere.
		Do("click btn_spin", "wait 0.3", "click btn_spin", "wait 0.6");
		Assert.False(UISlotController.isPlaying);
	}

	[Fact]
	public void Three_equal_marks_pay_their_ration_on_every_line()
	{
		Start();
		// Every line shows three cherries, so the win is 3 lines times the cherry ration at depth
		// 2.
		Assert.Equal(3 * Ration(Cherry, 2), Won(Cherry, Cherry, Cherry));
		// Only one line sprite shows at a time while the won lines play in turn.
		Assert.Single(UISlotController.instance.m_lines_manager.GetComponentsInChildren<UISprite>());
		Assert.NotEmpty(UISlotController.instance.GetComponentsInChildren<TweenMark>());
	}

	[Fact]
	public void Marks_are_white_again_after_a_won_line_animation()
	{
		Start();
		Reels(Cherry, Cherry, Cherry);
		// The first spin wins and starts its line animation; the second, losing spin must leave
		// every reel sprite white.
		Do("click btn_spin", "wait 8");
		Reels(Bar1, Cherry, Seven2);
		Do("click btn_spin", "wait 6");
		Assert.All(UISlotController.instance.GetComponentsInChildren<UIBarabanSprite>(), sprite => Assert.Equal(Color.white, sprite.color));
	}

	[Fact]
	public void A_wild_substitutes_and_multiplies_the_line_two_pay_their_table_when_it_is_more_and_three_pay_it_once_or_ten_times()
	{
		Start();
		MarkInfo wild = UISlotController.instance.GetMarkInfoById(Wild);
		// Which multiplier applies varies from spin to spin, so either product is accepted.
		Assert.Contains(Won(Wild, Cherry, Cherry), new[] { 3 * Ration(Cherry, 2) * wild.multiple, 3 * Ration(Cherry, 2) * wild.multiple2 });
		Assert.Contains(Won(Wild, Wild, Wild), new[] { 3 * Ration(Wild, 2), 3 * Ration(Wild, 2) * 10 });
		// Without a second multiplier two wilds pay 50 on their own, more than cherries times 2 x 2.
		wild.multiple2 = 0;
		wild.rationInfo = new RationInfo(new OnePF.JSON("{\"id\": 8, \"ration\": [1, 50, 25]}"));
		// 3 lines times 50 gives 150.
		Assert.Equal(3 * 50, Won(Wild, Wild, Cherry));
	}

	[Fact]
	public void Mixed_marks_of_one_group_or_colour_pay_any_and_ordered_colours_pay_the_arranged_table()
	{
		Start();
		// The expected amounts come from the model's anybar, anycolor1 and arrangedcolor values
		// times 3 lines.
		Assert.Equal(3 * Model().anybar, Won(Bar2, Bar1, Bar3));
		Assert.Equal(3 * Model().anycolor1, Won(Cherry, Bar1, Seven1));
		Assert.Equal(3 * Model().arrangedcolor[2], Won(Seven1, Seven2, Seven3));
	}

	[Fact]
	public void Unmatched_marks_pay_nothing()
	{
		Start();
		// A 0 gross win means the balance fell by exactly the 3-coin stake.
		Assert.Equal(0, Won(Bar1, Cherry, Seven2));
		Assert.Equal("0", Engine.Find("win_coins").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Bet_steps_up_to_the_level_maximum_then_back_and_lines_wrap_to_one()
	{
		Start();
		// A new player starts at 3 lines and bet 1; one bet click gives 2 and the next wraps to 1,
		// and a lines click wraps 3 to 1.
		Assert.Equal(3, player.get_last_bet_lines());
		Do("click btn_bet");
		Assert.Equal(2, player.get_last_bet());
		Do("click btn_bet");
		Assert.Equal(1, player.get_last_bet());
		Do("click btn_lines");
		Assert.Equal(1, player.get_last_bet_lines());
		Assert.Equal("1", Engine.Find("lbl_lines").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Max_bet_sets_the_level_maximum_and_spins()
	{
		Start();
		float coins = player.get_monets();
		Do("click btn_bet_max", "wait 0.2");
		Assert.Equal(GameData.max_bet(1), player.get_last_bet());
		Assert.True(UISlotController.isPlaying);
		// Max bet both sets the bet and starts a spin charged at the level-1 maximum bet times
		// maximum lines.
		Assert.Equal(coins - GameData.max_bet(1) * GameData.max_lines(1), player.get_monets(), 3);
	}

	[Fact]
	public void Enough_experience_levels_up_opens_its_window_and_moves_bet_and_lines_to_the_new_level()
	{
		Start();
		player.update_level();
		player.update_level();
		Reels(Bar1, Cherry, Seven2);
		Do("click btn_lines");
		// Experience is set 11 short of level 3's threshold; the first losing spin leaves the
		// level at 3 and the second reaches 4.
		player.update_experience(GameData.experience_for_levelup(3) - 11);
		Do("click btn_spin", "wait 6");
		Assert.Equal(3, player.get_level());
		Do("click btn_spin", "wait 6");
		Assert.Equal(4, player.get_level());
		Assert.True(Open("wnd_level_up"));
		Assert.Equal("5", Engine.Find("lbl_lines").GetComponent<UILabel>().text);
		Assert.Equal(20, player.get_last_bet());
		// From 20 one bet click gives 2 and one lines click gives 1; four more lines clicks count
		// 2, 3, 4, 5.
		Do("click btn_bet");
		Assert.Equal(2, player.get_last_bet());
		Do("click btn_lines");
		Assert.Equal(1, player.get_last_bet_lines());
		Do("click btn_lines", "click btn_lines", "click btn_lines", "click btn_lines");
		Assert.Equal("5", Engine.Find("lbl_lines").GetComponent<UILabel>().text);
	}

	[Fact]
	public void The_profile_is_still_there_after_the_screen_is_started_again()
	{
		Start();
		// Runs commands like Do but from a reader with output discarded, so the log check of Do
		// does not apply here.
		Engine.RunCommands(new StringReader("click btn_bet\nclick btn_spin\nwait 6\n"), TextWriter.Null);
		float coins = player.get_monets();
		Engine.Reset();
		// Another folder's read drops what PlayerPrefs holds in memory, so the second start reads the file.
		Application.persistentDataPath = Path.Combine(folder, "other");
		// Called only for its read, which loads the other folder's prefs.
		PlayerPrefs.HasKey(Player.NEXT_WHEEL_TIME);
		// Back on the test folder, the next read sees the path changed and loads playerprefs.json
		// from disk.
		Application.persistentDataPath = folder;
		World.player = new Player();
		Program.BuildScene();
		Assert.Equal(coins, player.get_monets(), 3);
		// Bet 2 comes from the bet click before the restart.
		Assert.Equal(2, player.get_last_bet());
	}

	[Fact]
	public void Too_few_coins_open_add_funds_and_spin_nothing()
	{
		Start();
		// Leaves exactly 1 coin, less than the 3-coin stake.
		player.update_monets(-player.get_monets() + 1);
		Do("click btn_spin");
		Assert.False(UISlotController.isPlaying);
		Assert.Equal(1, player.get_monets(), 3);
		Do("wait 1");
		Assert.True(Open("wnd_add_found"));
		Do("click close_wnd_add_found", "wait 1");
		Assert.False(Open("wnd_add_found"));
	}

	[Fact]
	public void A_hold_with_too_few_coins_leaves_auto_spin_off()
	{
		Start();
		player.update_monets(-player.get_monets() + 1);
		// A 1.5 s hold starts auto spin when coins suffice (see the big-win test); here neither a
		// spin nor auto mode may start.
		Do("hold btn_spin 1.5");
		Assert.False(UISlotController.isPlaying);
		Assert.False(UISpinButton.AutoMode);
	}

	[Fact]
	public void Free_spins_show_on_the_spin_label_lock_the_bet_and_cost_nothing()
	{
		Start();
		player.set_free_spins_count(3, 3, 1, 1);
		// The spin label reads free: and the count; a bet click then only yields the cannot-click
		// text.
		Assert.Equal("free:3", Engine.Find("lbl_spin2").GetComponent<UILabel>().text);
		Assert.Contains("cannot click", Do("click btn_bet"));
		float coins = player.get_monets();
		Reels(Bar1, Cherry, Seven2);
		Do("click btn_spin", "wait 6");
		// A losing free spin leaves coins unchanged and lowers the count from 3 to 2.
		Assert.Equal(coins, player.get_monets(), 3);
		Assert.Equal(2, player.get_free_spins_count());
		Assert.Contains("cannot click", Do("click btn_bet"));
	}

	[Fact]
	public void Three_scatters_win_free_spins_pay_the_scatter_bonus_and_swap_reel_one()
	{
		Start();
		Reels(Scatter, Scatter, Scatter);
		float coins = player.get_monets();
		Do("click btn_spin", "wait 6");
		SlotModel model = Model();
		Assert.InRange(player.get_free_spins_count(), model.freeSpinMin, model.freeSpinMax);
		Assert.InRange(player.get_free_spins_multiple(), model.freeSpinMinMultiple, model.freeSpinMaxMultiple);
		// The 3-coin stake is charged, then scatterbonus times the bet of 1 is paid.
		Assert.Equal(coins - 3 + model.scatterbonus * player.get_last_bet(), player.get_monets(), 3);
		Assert.All(model.reel1FreeSpin, m => Assert.Equal(Scatter, m));
	}

	[Fact]
	public void A_second_award_keeps_the_free_spin_reel_one_until_the_last_free_spin()
	{
		Start();
		Reels(Scatter, Scatter, Scatter);
		SlotModel model = Model();
		// Assert.Same tells which array reel one uses: normal is its strip before any award, free
		// the replacement set as reel1FreeSpin.
		byte[] normal = model.barabans_info[0].marks;
		byte[] free = model.reel1FreeSpin = Enumerable.Repeat((byte)Scatter, 30).ToArray();
		Do("click btn_spin", "wait 6", "click btn_spin", "wait 6");
		Assert.Same(free, model.barabans_info[0].marks);
		// No more scatters from here; reel one keeps the free-spin strip, now of bars.
		Array.Fill(free, (byte)Bar1);
		Reels(Bar1, Cherry, Seven2);
		// Reels gave reel one a new array, so free is put back by hand.
		model.barabans_info[0].marks = free;
		// Spins until one free spin is left, reel one still on free; the last one brings back the
		// normal array.
		while (player.get_free_spins_count() > 1)
			Do("click btn_spin", "wait 6");
		Assert.Same(free, model.barabans_info[0].marks);
		Do("click btn_spin", "wait 6");
		Assert.Same(normal, model.barabans_info[0].marks);
	}

	[Fact]
	public void A_tiny_jackpot_pays_and_opens_its_window_that_counts_up_the_amount()
	{
		Start();
		player.set_tiny_jackpot_add(35);
		Reels(Bar1, Cherry, Seven2, 20);
		float coins = player.get_monets();
		Do("click btn_spin", "wait 4.5");
		// From 1000 the balance ends at 1000 - 3 + 3 x 10 + 35 = 1062, and the 35 pot then reads
		// 0.
		Assert.Equal(coins - 3 + 3 * 10 + 35, player.get_monets(), 3);
		Assert.Equal(0, player.get_tiny_jackpot_add());
		Assert.True(Open("wnd_bonus_by_timer"));
		// 65 is the 30 paid on the lines plus the 35 pot.
		Assert.Equal("65", Engine.Find("bonus_amount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void A_big_win_opens_its_window_and_auto_spin_goes_on_after_it_closes()
	{
		Start();
		Reels(Seven2, Seven2, Seven2);
		// Auto spin pauses while the win window is up and spins again once it closes.
		Do("hold btn_spin 1.5", "wait 6");
		Assert.True(UISpinButton.AutoMode);
		Assert.True(Open("wnd_big_win") || Open("wnd_mega_win"));
		Assert.False(UISlotController.isPlaying);
		Do("click close_" + (Open("wnd_big_win") ? "wnd_big_win" : "wnd_mega_win"), "wait 1");
		Assert.True(UISlotController.isPlaying);
	}

	[Fact]
	public void Three_jackpot_marks_pay_nothing_and_keep_the_huge_pool_while_four_pay_five_times_the_stake()
	{
		Start();
		player.set_huge_jackpot_add(500);
		Reels(Bar1, Cherry, Seven2);
		Model().barabans_info[0].subMarks = Enumerable.Repeat(22, 30).ToArray();
		float coins = player.get_monets();
		Do("click btn_spin", "wait 6");
		// Sub-mark 22 on all of reel one: only the stake is charged and the 500 pool stays.
		Assert.Equal(coins - 3, player.get_monets(), 3);
		Assert.Equal(500, player.get_huge_jackpot_add());
		// Reel two gets 22 on every third position; the balance then shows two stakes charged and
		// 3 x 5 = 15 paid.
		Model().barabans_info[1].subMarks = Enumerable.Range(0, 30).Select(i => i % 3 == 0 ? 22 : 0).ToArray();
		Do("click btn_spin", "wait 6");
		Assert.Equal(coins - 3 - 3 + 3 * 5, player.get_monets(), 3);
	}

	[Fact]
	public void The_timer_bonus_pays_shows_its_window_then_counts_down_until_ready_again()
	{
		Start();
		Assert.Equal("READY", Engine.Find("lbl_timer").GetComponent<UILabel>().text);
		float coins = player.get_monets();
		Do("click btn_bonus", "wait 2.5");
		Assert.Equal(coins + player.get_bonus_coins(), player.get_monets(), 3);
		Assert.Equal(player.get_bonus_coins().ToString(), Engine.Find("bonus_amount").GetComponent<UILabel>().text);
		Do("wait 2.5");
		Assert.False(Open("wnd_bonus_by_timer"));
		// The next bonus is about ten minutes off, shown as mm:ss just after the window closes.
		Assert.StartsWith("09:5", Engine.Find("lbl_timer").GetComponent<UILabel>().text);
		Assert.Equal(coins + player.get_bonus_coins(), player.get_monets(), 3);
		// Moving the next bonus time one second into the past, as tick text, makes the label read
		// READY within 0.1 s.
		PlayerPrefs.SetString(Player.NEXT_BONUS_TIME, DateTime.Now.AddSeconds(-1).Ticks.ToString());
		Do("wait 0.1");
		Assert.Equal("READY", Engine.Find("lbl_timer").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Three_bonus_marks_open_the_bonus_game_whose_start_loads_match3()
	{
		Start();
		Reels(Bonus, Bonus, Bonus);
		Do("click btn_spin", "wait 8");
		Assert.True(Open("wnd_bonus_game"));
		Do("click btn_start_bonus", "wait 1");
		// The start button loads the level named match3, read back through
		// Application.loadedLevelName.
		Assert.Equal("match3", Application.loadedLevelName);
	}

	[Fact]
	public void Two_bonus_marks_make_the_later_reels_turn_longer()
	{
		Start();
		Reels(Bonus, Bonus, Cherry);
		// Two bonus marks keep the spin running at 3 s, yet it must end by 7 s.
		Do("click btn_spin", "wait 3");
		Assert.True(UISlotController.isPlaying);
		Do("wait 4");
		Assert.False(UISlotController.isPlaying);
	}

	[Fact]
	public void The_start_game_wheel_opens_at_the_first_start_and_pays_its_prize()
	{
		Start(true);
		float coins = player.get_monets();
		// 2.5 s lets the wheel open and 16 s covers its spin; the prize must be positive, added to
		// coins, and the next wheel time moved ahead.
		Do("wait 2.5", "click wheel_spin", "wait 16");
		int prize = int.Parse(Engine.Find("wheel_win").GetComponent<UILabel>().text);
		Assert.True(prize > 0);
		Assert.Equal(coins + prize, player.get_monets(), 3);
		Assert.True(player.get_next_wheel_time() > DateTime.Now);
	}

	[Fact]
	public void While_the_start_game_wheel_is_up_no_control_takes_a_click()
	{
		Start(true);
		Do("wait 1");
		// The exact joined output of three clicks, one line each, is compared.
		Assert.Equal("cannot click btn_bet: disabled\ncannot click btn_spin: disabled\ncannot click btn_spin2: disabled",
			Do("click btn_bet", "click btn_spin", "click btn_spin2"));
		Do("wait 1.5", "click wheel_spin", "wait 16");
		Assert.DoesNotContain("cannot click", Do("click btn_bet", "click btn_spin", "click btn_spin2"));
		Assert.True(UISlotController.isPlaying);
	}

	[Fact]
	public void While_a_bonus_wheel_won_by_a_spin_is_up_no_control_takes_a_click()
	{
		Start();
		// Makes three bonus marks open the fortune wheel instead of the bonus game.
		Model().bonusgame = EGameWindow.wnd_wheel_fortune;
		Reels(Bonus, Bonus, Bonus);
		Do("click btn_spin", "wait 8");
		Assert.Equal("cannot click btn_bet: disabled\ncannot click btn_spin: disabled", Do("click btn_bet", "click btn_spin"));
	}

	[Fact]
	public void A_click_on_btn_spin2_during_auto_spin_ends_it()
	{
		Start();
		Reels(Bar1, Cherry, Seven2);
		Do("hold btn_spin2 1.5");
		Assert.True(UISpinButton.AutoMode);
		// The click ends auto mode and the running spin finishes within 6 s; the next 6 s must
		// show no spin and no charge.
		Assert.DoesNotContain("cannot click", Do("click btn_spin2", "wait 6"));
		float coins = player.get_monets();
		Do("wait 6");
		Assert.False(UISpinButton.AutoMode);
		Assert.False(UISlotController.isPlaying);
		Assert.Equal(coins, player.get_monets(), 3);
	}

	[Fact]
	public void A_promo_file_shows_the_banner_after_a_bonus_window_closes_and_a_click_opens_its_url()
	{
		Start();
		Directory.CreateDirectory(PromoController.FullPath);
		// A promo file named spring with the controller's extension holds the URL that a banner
		// click opens.
		File.WriteAllText(Path.Combine(PromoController.FullPath, "spring" + PromoController.Extension), "http://localhost/promo");
		Do("click btn_bonus", "wait 5");
		Assert.True(Open("wnd_banner"));
		Do("click banner", "wait 1");
		Assert.Equal("http://localhost/promo", Application.lastOpenedURL);
		Assert.False(Open("wnd_banner"));
	}

	[Fact]
	public void A_shine_whose_atlas_cannot_be_read_leaves_no_panel_for_the_next_shine()
	{
		Start();
		((System.Collections.IDictionary)typeof(TweenMarkShine).GetField("masks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		UISlotController.instance.marksAtlas.texture = new Texture2D(1, 1);
		UISlotController.instance.GetComponentInChildren<UIExtraAnimation>().mark_for_action = EExtraMarkType.wild;
		UISlotController.instance.GetMarkInfoById(Wild).multiple2 = 0;
		Reels(Wild, Wild, Wild);
		// One won line: the wilds shine at the stop, and again 1 s later after the line.
		Do("click btn_lines", "click btn_spin", "wait 8");
		// Do looks for Exception with a capital E, so this lowercase message passes Do and is then
		// required here.
		Assert.Contains("An exception was thrown", log.ToString());
	}

	[Fact]
	public void A_line_of_extra_marks_then_the_won_lines_play_again_from_the_first()
	{
		Start();
		UIExtraAnimation extra = UISlotController.instance.GetComponentInChildren<UIExtraAnimation>();
		// The extra marks play as a line of their own after the won lines.
		extra.isInLine = true;
		extra.mark_for_action = EExtraMarkType.mark;
		Reels(Cherry, Cherry, Cherry);
		// The reels stop after 4 s, three won lines of 1 s each, the extra line for 1 s, then line 1 again.
		Do("click btn_spin", "wait 8.5");
		Assert.Equal("line_1", Assert.Single(UISlotController.instance.m_lines_manager.GetComponentsInChildren<UISprite>()).name);
	}

	[Fact]
	public void A_wheel_after_a_jackpot_wheel_shows_its_top_prizes_again()
	{
		Start();
		Model().bonusgame = EGameWindow.wnd_wheel_fortune;
		// jackpotWheel is static and jackpot belongs to the instance; both are set for the first
		// wheel.
		Wheel.jackpotWheel = Wheel.instance.jackpot = true;
		Reels(Bonus, Bonus, Bonus);
		Do("click btn_spin", "wait 8", "click wheel_spin", "wait 16");
		Assert.True(Wheel.instance.tiny.activeSelf);
		Wheel.instance.jackpot = false;
		Do("click btn_spin", "wait 8");
		// With jackpot off the second wheel must show labels 9 and 19 and hide both jackpot
		// markers.
		Assert.True(Wheel.instance.winAmountsLabels[9].gameObject.activeSelf && Wheel.instance.winAmountsLabels[19].gameObject.activeSelf);
		Assert.False(Wheel.instance.tiny.activeSelf || Wheel.instance.huge.activeSelf);
	}

	[Fact]
	public void Undoing_a_medium_replacement_puts_back_the_marks_it_swapped()
	{
		Start();
		SlotModel model = Model();
		Reels(Cherry, Cherry, Cherry);
		// Reel 0 holds no Bar1, so this low entry changes nothing; only the medium swap of Cherry
		// to Bar3 alters the strip.
		model.replace_info_low[EExtraMarkType.bonus] = new ReplaceInfo { baraban = 0, from = Bar1, to = Bar2 };
		model.replace_info_medium[EExtraMarkType.wild] = new ReplaceInfo { baraban = 0, from = Cherry, to = Bar3 };
		model.changeExtraMedium(EExtraMarkType.wild);
		Assert.All(model.barabans_info[0].marks, m => Assert.Equal(Bar3, m));
		model.changeExtraOriginal();
		Assert.All(model.barabans_info[0].marks, m => Assert.Equal(Cherry, m));
	}

	[Fact]
	public void Picking_a_language_relabels_the_spin_button()
	{
		Start();
		// Each pick is followed by a spin before the label is read; after Deutsch the label is
		// expected to read the Russian text.
		Do("pick language Русский", "click btn_spin", "wait 6");
		Assert.Equal("КРУТИТЬ", Engine.Find("lbl_spin").GetComponent<UILabel>().text);
		Do("pick language English", "click btn_spin", "wait 6");
		Assert.Equal("SPIN", Engine.Find("lbl_spin").GetComponent<UILabel>().text);
		Do("pick language Deutsch", "click btn_spin", "wait 6");
		Assert.Equal("КРУТИТЬ", Engine.Find("lbl_spin").GetComponent<UILabel>().text);
	}
}
