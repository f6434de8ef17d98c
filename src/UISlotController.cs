/*
 * Drives one slot machine round from the spin request to the payout. Spin checks funds, charges
 * the stake, hands the reels to the slot model and raises spin events. When the last reel reports
 * stopping, the result is scored, multiplied by free-spin and boost factors, extended by scatter,
 * bonus and jackpot checks, then credited after any win animation. The static isPlaying flag
 * blocks overlapping spins, and the bonus field carries a chosen bonus game from scoring to the
 * point where queued windows are shown or closed. Auto-spin chains rounds either through a timed
 * coroutine or from the window-list close callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISlotController : MonoBehaviour
{
    public UILabel feedbackLabel;  

	#region Private fields
	private SlotModel		m_slot				= null;
	private Player			m_player			= null;
 	#endregion

	#region Public fields
	public UIBaraban[]		barabans;
	public UIAtlas			InterfaceAtlas;
	public UIAtlas			marksAtlas;
	public UIAtlas			blurMarksAtlas;
	public UIAtlas			bonusAtlas;

	public UILinesManager	m_lines_manager;
	/// <summary>
	/// Static, so it is shared by every instance; it is set in Spin and cleared after the payout
	/// and in OnDestroy.
	/// </summary>
	public static bool		isPlaying			= false;
    public string           barabansClipName;
    public static UISlotController instance = null;
    public float            volume = 1f, pitch = 1f;

    #endregion

	private bool		    auto_spin_mode;
    internal bool           last_spin_is_free;
    private bool            isBigMegaWin;
    /// <summary>
    /// Set by CheckBonus during scoring and reset to wnd_invalid once the queued windows are shown,
    /// or right away when none were queued.
    /// </summary>
    private EGameWindow     bonus;
    /// <summary>
    /// Counts handleFeedback callbacks for the three-step feedback label animation and goes back to
    /// 0 on the last step.
    /// </summary>
    private int             handleFeedbackCount;
    #region Events
    public delegate void Event();
    public static event Event OnSpinEvent = null;
    public static event Event OnSpinCancelEvent = null;
    public static event Event OnStopEvent = null;
    public static event Event AnimateScatterEvent = null;
    public static event Event OnCanStopEvent = null;
    public static event Event OnInitTinyJackpotEvent = null;
    public static event Event OnInitHugeJackpotEvent = null;

    public delegate void EventGameMark(EExtraMarkType  markFound,int count);
    public static event EventGameMark OnGameMarkFound = null;
    
    public class WinInfo
    {
        public float coins;
        public bool auto_spin_mode;
    }
    public delegate void EventWin(WinInfo winInfo);
    public static event EventWin OnWinEvent;

	#endregion

	#region UIGame methods

    void Awake()
    {
		instance = this;
	}

	void Start()
	{
        m_player = World.player;
        m_slot = new SlotModel();
        // Reel generation runs in the callback once the atlases are initialised.
        m_slot.InitAtlases(OnInitedSlotModel);

        m_lines_manager.Init(m_slot, this);

		Player.onLinesCountUpdated += OnLinesCountChanged;
        
		UIBaraban.OnBarababanStop  += OnBarababanStop;

        // If free spins are pending at start, the first reel gets its free-spin marks swapped in,
        // as CheckScatters does when a run begins.
        if (m_player.get_free_spins_count() > 0) replaceReel1();
		
	}

	private void OnLinesCountChanged(int lines_count)
	{
		m_lines_manager.ShowCurrentLines(lines_count);
	}

	#endregion

	#region Public methods

	private void OnInitedSlotModel()
	{
		m_slot.GenerateBarabans(this);
	}

	internal void Spin()
	{
		// Animations are reset and the auto mode sampled even when a spin is already running and
		// the call returns.
		m_lines_manager.ResetAnimation();
		
		auto_spin_mode = UISpinButton.AutoMode;

		if (isPlaying)
		{
			return;
		}

		bool state_free_spins = m_player.get_free_spins_count() > 0;
		float stake = m_player.get_last_bet() * m_player.get_last_bet_lines();
        // During free spins the stake is neither required nor charged, while experience and total
        // bets still grow by it. For example, a bet of 0.5 on 20 lines makes a stake of 10, so a
        // balance of 8 cancels the spin, turns auto mode off and opens the add-funds window.
        if ((stake > m_player.get_monets()) && !state_free_spins)
		{
            SetAutoSpinMode(false);
            WindowManager.show_window(EGameWindow.wnd_add_found);
            if (OnSpinCancelEvent != null)
				OnSpinCancelEvent();
            return;
		}
        SoundManager.PlayFX("Spin Button");
        // Set before the model spins so that a second Spin call in the meantime returns early.
        isPlaying = true;
        if (!state_free_spins)
			m_player.update_monets(-stake);

        m_player.update_experience(stake);
        
        m_player.update_total_bets(stake);
		
		m_slot.Spin(	m_player.get_last_bet(), m_player.get_last_bet_lines(), barabans, 1f);
        // For reels with fewer than 5 sprites the panel is shrunk to a height of 414 while
        // spinning and restored to 520 in OnAllBarabansStop.
        if (barabans[0].sprite_count < 5)
            GetComponent<UIPanel>().SetRect(0, 0, 600, 414);
        if (OnSpinEvent != null)
        {
            OnSpinEvent();
            // The reel sound only plays if something is subscribed to OnSpinEvent.
            if(SoundManager.enable_sound)
                SoundManager.PlayLongFX(barabansClipName,volume, pitch);
        }
        // OnCanStopEvent fires 0.2 seconds after the spin begins.
        StartCoroutine(RunStopEvent());
	}
    IEnumerator RunStopEvent()
    {
        yield return new WaitForSeconds(0.2f);
        if (OnCanStopEvent != null)
            OnCanStopEvent();
    }
	private void OnBarababanStop(UIBaraban baraban)
	{
		// Only the reel with the last id ends the round, so the stops of the earlier reels are
		// ignored here.
		if (baraban.id == barabans.Length - 1)
		{
			OnAllBarabansStop();
		}
	}
    
	internal void Stop()
	{
		if (isPlaying)
		{
            m_slot.Stop(barabans);
            SoundManager.PlayFX("stop_button");
        }
	}
    
	#endregion

	#region Private methods

	private void OnAllBarabansStop()
	{
        if (barabans[0].sprite_count < 5)
            GetComponent<UIPanel>().SetRect(0, 0, 600, 520);
        // Whether this round was free is read before CheckFreeSpins decrements the count.
        last_spin_is_free = m_player.get_free_spins_count() > 0;
		auto_spin_mode = UISpinButton.AutoMode;

        float anim_time = 0f;
		// CalculateWonResult also adds the line-win animation time into anim_time through the ref
		// parameter.
		float win_sum = m_slot.GetSpinResult().CalculateWonResult(ref anim_time);
		
        // Order matters: the free-spin multiplier applies to line wins only, since scatter and
        // jackpot amounts are added afterwards.
        win_sum = CheckFreeSpins(win_sum);

        win_sum = CheckExtraMarksFound(win_sum);

        if(UILinesManager.extraAnimation != null)        
           anim_time  += SlotTweenManager.get_curve(ETweenType.elemet_win).keys[SlotTweenManager.get_curve(ETweenType.elemet_win).length - 1].time;
		
        StartCoroutine(AfterAllBarabansStop(win_sum, anim_time));
    }
    /// <summary>
    /// Buttons stay locked while the win animation plays; then the win is boosted, credited and
    /// recorded before any window or auto-spin follows.
    /// </summary>
    IEnumerator AfterAllBarabansStop(float score, float timeAnimationDelay)
    {
        if (timeAnimationDelay > 0)
        {
            ScreenSlots.LockAllButtons();
            yield return new WaitForSeconds(timeAnimationDelay);
            ScreenSlots.UnlockAllButtons();
        }

		if (score > 0)
		{
			// The boost multiplier is consumed only on a winning round; a zero score leaves it for
			// a later win.
			score = CheckBoostCounter(score);
            m_player.update_monets(score);
			m_player.update_total_wins(score);
        }
        // Reset each round so the rate-us check in OnCloseWindowList only reacts to a big or mega
        // win from this round.
        isBigMegaWin = false;
        CheckBigMegaWin(score);

        CheckExperience();

		// Cleared before the auto-spin paths below so that their Spin calls are not rejected.
		isPlaying = false;
        if (bonus == EGameWindow.wnd_wheel_fortune)
            auto_spin_mode = false;
        if (score == 0)
        {
            if (auto_spin_mode)
            {
                // The timed restart is used only when no window is queued; otherwise
                // OnCloseWindowList restarts the spin after the windows close.
                if (WindowManager.WindowsCountInList == 0)
                    StartCoroutine("wait_for_second", 0.8f);
                SoundManager.PlayFX("cut_4_nojny");
            }
        }
		else
		{
            SoundManager.PlayFX("cash");
			if (auto_spin_mode)
			{
                m_lines_manager.ShowAllLines();
				
                // In auto mode all lines flash briefly and are reset after 0.5 seconds, with the
                // next spin after 1 second.
                StartCoroutine("wait_and_hide_win_lines", 0.5f);

                if (WindowManager.WindowsCountInList == 0)
                    StartCoroutine("wait_for_second", 1f);
			}
			else
			{
				m_lines_manager.ShowWonLines();
			}
		}
        
		if (OnStopEvent != null)
			OnStopEvent();
        // Queued windows such as big win, level up, jackpots or bonus games are shown first, and
        // the wheel then opens from the close callback; with none queued the wheel opens right
        // away.
        if (WindowManager.WindowsCountInList > 0)
            WindowManager.show_windows_list(OnCloseWindowList);   
        else
        {
            if (bonus == EGameWindow.wnd_wheel_fortune)
                Wheel.instance.openWheel(false, UISpinButton.AutoMode);
            bonus = EGameWindow.wnd_invalid;
            
        }
        if (OnWinEvent != null)
        {
            WinInfo info = new WinInfo();
            info.auto_spin_mode = auto_spin_mode;
            info.coins = score;
            OnWinEvent(info);
        }

        SoundManager.StopFX("bonus_rotation");

        SpinCounter.AddSpin();
    }
    /// <summary>
    /// Scores special marks twice, first as counted on scatter positions and then across the whole
    /// screen. Each count goes to the matching check, and that check's coin result is added to the
    /// score. Types without a case are forwarded to OnGameMarkFound, and plain marks are ignored.
    /// </summary>
    private float CheckExtraMarksFound(float score)
    {
        //check mark on scatter
        Dictionary<EExtraMarkType, int> mark_finds = m_slot.GetSpinResult().CheckExtraMark();
        foreach (KeyValuePair<EExtraMarkType, int> pair in mark_finds)
        {
            switch (pair.Key)
            {
                case EExtraMarkType.bonus:
                    CheckBonus(pair.Value);
                    break;
                case EExtraMarkType.scatter:
                    score += CheckScatters(pair.Value);
                    break;
                case EExtraMarkType.mark:
                    break;
                case EExtraMarkType.wild:
                    // Wild counts go to the flash jackpot, which pays only while the wheel's
                    // jackpot flag is on.
                    score += CheckFlashJackpot(pair.Value);
                    break;
                default:
                    if (OnGameMarkFound != null)
                    {
                        OnGameMarkFound(pair.Key, pair.Value);
                    }
                    break;

            }
        }
        //check mark on full screen
        mark_finds = m_slot.GetSpinResult().CheckExtraMark(true);
        foreach (KeyValuePair<EExtraMarkType, int> pair in mark_finds)
        {
            switch (pair.Key)
            {
                case EExtraMarkType.bonus:
                    CheckBonus(pair.Value);
                    break;
                case EExtraMarkType.jackpottiny:
                    score += CheckJackpotTiny(pair.Value);
                    break;
                case EExtraMarkType.jackpothuge:
                    score += CheckJackpotHuge(pair.Value);
                    break;
                case EExtraMarkType.jackpot:
                    score += CheckJackpot(pair.Value);
                    break;
                case EExtraMarkType.mark:
                    break;
                default:
                    if (OnGameMarkFound != null)
                    {
                        OnGameMarkFound(pair.Key, pair.Value);
                    }
                    break;
            }
        }
        return score;
    }
    /// <summary>
    /// Runs after the queued windows close. Every 500 spins a big or mega win offers the rate-us
    /// window, and the target then moves up by 500; with the default target of 500 and 530 spins,
    /// the prompt shows and the target becomes 1000.
    /// </summary>
    private void OnCloseWindowList()
    {
        if (isBigMegaWin)
            if (PlayerPrefs.GetInt(Player.TOTAL_SPIN, 0) >= PlayerPrefs.GetInt(Player.RATE_US_TARGET, 500))
            {
                PlayerPrefs.SetInt(Player.RATE_US_TARGET, PlayerPrefs.GetInt(Player.RATE_US_TARGET, 500) + 500);
                PlayerPrefs.Save();
                WindowManager.show_window(EGameWindow.wnd_rate_us);
            }
        // Auto mode continues here, rather than through wait_for_second, when windows were shown.
        if (auto_spin_mode)
            Spin();
        if (bonus == EGameWindow.wnd_wheel_fortune)
            Wheel.instance.openWheel(false, UISpinButton.AutoMode);
        bonus = EGameWindow.wnd_invalid;
    }

    /// <summary>
    /// While free spins remain, the line win is multiplied and one spin is used up; the last free
    /// spin swaps the first reel's marks back.
    /// </summary>
    private float CheckFreeSpins(float score)
    {
        if (m_player.get_free_spins_count() > 0)
        {
            score = score * m_player.get_free_spins_multiple();
            // Both bounds of the count get the same decremented value, together with the model's
            // multiplier range.
            m_player.set_free_spins_count(m_player.get_free_spins_count() - 1, m_player.get_free_spins_count() - 1, m_slot.freeSpinMinMultiple, m_slot.freeSpinMaxMultiple);
            if (m_player.get_free_spins_count() == 0)
                replaceReel1();
        }
        return score;
    }
    /// <summary>
    /// Swaps the first reel's marks with the stored free-spin marks, so each call toggles between
    /// the two sets; calls are paired on entering and leaving free spins.
    /// </summary>
    private void replaceReel1()
    {
        if (m_slot.reel1FreeSpin != null)
        {
            byte[] reel1 = m_slot.barabans_info[0].marks;
            m_slot.barabans_info[0].marks = m_slot.reel1FreeSpin;
            m_slot.reel1FreeSpin = reel1;
        }
    }

    /// <summary>
    /// Multiplies a win by the boost counter and clears the counter, so a counter of 3 turns 40
    /// into 120.
    /// </summary>
    private float CheckBoostCounter(float score)
    {
        if (m_player.get_boost_counter() > 0)
        {
            score = score * m_player.get_boost_counter();
            m_player.set_boost_counter(0);
        }
        return score;
    }
    /// <summary>
    /// Enough scatters pass the current free-spin count plus freeSpinMin and plus freeSpinMax as
    /// bounds to the player. They swap in the free-spin reel only if no run was active, and pay
    /// scatterbonus times the per-line bet: 5 with a bet of 2 gives 10.
    /// </summary>
    private float CheckScatters(int scatter_count)
    {
        if (scatter_count >= m_slot.bonusCountToWin)
        {
            if (World.player.get_free_spins_count() == 0)
                replaceReel1();
            World.player.set_free_spins_count(World.player.get_free_spins_count() + m_slot.freeSpinMin, World.player.get_free_spins_count() + m_slot.freeSpinMax, m_slot.freeSpinMinMultiple, m_slot.freeSpinMaxMultiple);
            if (AnimateScatterEvent != null)
                AnimateScatterEvent();
			return m_slot.scatterbonus * World.player.get_last_bet();
        }
        return 0;
    }
    private float CheckJackpotTiny(int jackpot_tiny_count)
    {
        if (jackpot_tiny_count >= m_slot.bonusCountToWin)
        { 
            // Pays ten times the total stake plus the accumulated tiny-jackpot add, rounded, then
            // empties that add; 20 lines at 0.5 with an add of 37 gives 137.
            int won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 10 + World.player.get_tiny_jackpot_add());
            World.player.set_tiny_jackpot_add(0); 
            if (OnInitTinyJackpotEvent != null)
                OnInitTinyJackpotEvent();
            WindowManager.add_window_to_show_list(EGameWindow.wnd_bonus_by_timer, new object[] { won_coins, "TINY\nJACKPOT", "you have received\na tiny jackpot", "mark_scatter", false, true });
            return won_coins;
        }
        return 0;
    }
    private float CheckJackpotHuge(int jackpot_huge_count)
    {
        if (jackpot_huge_count >= m_slot.bonusCountToWin)
        {
            // Works like the tiny jackpot, with a factor of 100 and the huge-jackpot add.
            int won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 100 + World.player.get_huge_jackpot_add());
            World.player.set_huge_jackpot_add(0);
            if (OnInitHugeJackpotEvent != null)
                OnInitHugeJackpotEvent();
            WindowManager.add_window_to_show_list(EGameWindow.wnd_bonus_by_timer, new object[] { won_coins , "HUGE\nJACKPOT", "you have received\na huge jackpot", "mark_scatter_02", false, true });
            return won_coins;
        }
        return 0;
    }
    private float CheckJackpot(int jackpot_count)
    {
        if (jackpot_count >= 4)
        {
            int won_coins;
            // The payout factor on the total stake depends on the count: 4 pays 5, 5 pays 20, 6
            // pays 100, 7 pays 200, 8 pays 500 plus the tiny add, and 9 or more pay 1000 plus the
            // huge add. With 20 lines at 0.5, five marks pay 200.
            switch (jackpot_count)
            {
                case 4:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 5);
                    break;
                case 5:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 20);
                    break;
                case 6:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 100);
                    break;
                case 7:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 200);
                    break;
                case 8:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 500 + World.player.get_tiny_jackpot_add());
                    World.player.set_tiny_jackpot_add(0);
                    if (OnInitTinyJackpotEvent != null)
                        OnInitTinyJackpotEvent();
                    break;
                default:
                    won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 1000 + World.player.get_huge_jackpot_add());
                    World.player.set_huge_jackpot_add(0);
                    if (OnInitHugeJackpotEvent != null)
                        OnInitHugeJackpotEvent();
                    break;
            }
            // Only the counts that draw on a jackpot add get a window; smaller payouts are just
            // returned.
            if (jackpot_count >= 8)
                WindowManager.add_window_to_show_list(EGameWindow.wnd_bonus_by_timer, new object[] { won_coins, "JACKPOT", "you have received\na jackpot", "mark_bonus",false,true });
           
           return won_coins;
        }
        return 0;
    }
    private float CheckFlashJackpot(int jackpot_count)
    {
        if (!Wheel.jackpotWheel)
            return 0;

        if (jackpot_count >= m_slot.bonusCountToWin)
        {
            int won_coins = Mathf.RoundToInt(World.player.get_last_bet_lines() * World.player.get_last_bet() * 10000 + World.player.get_huge_jackpot_add());
            World.player.set_huge_jackpot_add(0);
            if (OnInitHugeJackpotEvent != null)
                OnInitHugeJackpotEvent();
            WindowManager.add_window_to_show_list(EGameWindow.wnd_bonus_by_timer, new object[] { won_coins, "JACKPOT", "you have received\na jackpot", "mark_big_wild", false, true });
            // The window shows won_coins, but the score gets that amount less 400 times the total
            // stake; 20 lines at 1 with no add shows 200000 and returns 192000.
            return won_coins - World.player.get_last_bet_lines() * World.player.get_last_bet()*400;
        }
        return 0;
    }
    /// <summary>
    /// A bonus needs bonusCountToWin marks and, if bonusInLine is set, a payline whose pivot on
    /// every reel holds a bonus sub-mark. The model's bonus game is then recorded and queued with
    /// the auto mode and free-spin ranges, unless it is the wheel, which opens later.
    /// </summary>
    void CheckBonus(int bonus_count)
    {
        if (bonus_count >= m_slot.bonusCountToWin)
        {
            if (m_slot.bonusInLine)
            {
                bool find_in_line = false;
                foreach (KeyValuePair<int, LineInfo> pair in m_slot.lines_info)
                {
                    bool this_find = true;
                    // Reel i is checked at the line's i-th pivot row, and the loop stops at the
                    // first reel without a bonus sub-mark.
                    for (int i = 0; i < pair.Value.pivots.Length && this_find; i++)
                    {
                        if ((barabans[i].GetMarksResult()[pair.Value.pivots[i]].subMarkInfo == null) ||
                        (barabans[i].GetMarksResult()[pair.Value.pivots[i]].subMarkInfo.markType != EExtraMarkType.bonus))
                        {
                            this_find = false;
                        }
                    }
                    if (this_find)
                    {
                        find_in_line = true;
                        break;
                    }
                }
                if (!find_in_line)
                {
                    return;
                }
            }
			bonus = m_slot.bonusgame;
			if (bonus != EGameWindow.wnd_wheel_fortune)
			{
                WindowManager.add_window_to_show_list(bonus, new System.Object[] { UISpinButton.AutoMode,m_slot.freeSpinMin,m_slot.freeSpinMax,m_slot.freeSpinMinMultiple,m_slot.freeSpinMaxMultiple });
			}
        }
    }
    /// <summary>
    /// Picks a mark-replacement call by player age: the first play uses the high call, the first
    /// two days since first entry the medium call, up to seven days the low call, and after that
    /// the original marks. Each branch passes the first key enumerated from a replace-info
    /// dictionary.
    /// </summary>
    void CheckChangeExpire()
    {
        if (m_player.play_times() == 1)
        {
            Dictionary<EExtraMarkType, ReplaceInfo>.KeyCollection.Enumerator it = m_slot.replace_info_high.Keys.GetEnumerator();
            it.MoveNext();
            m_slot.changeExtraHigh(it.Current);
        }
        else if (m_player.get_first_time_enter().AddDays(2) > System.DateTime.Now)
        {
            Dictionary<EExtraMarkType, ReplaceInfo>.KeyCollection.Enumerator it = m_slot.replace_info_medium.Keys.GetEnumerator();
            it.MoveNext();
            m_slot.changeExtraMedium(it.Current);
        }
        else if (m_player.get_first_time_enter().AddDays(7) > System.DateTime.Now)
        {
            Dictionary<EExtraMarkType, ReplaceInfo>.KeyCollection.Enumerator it = m_slot.replace_info_high.Keys.GetEnumerator();
            it.MoveNext();
            m_slot.changeExtraLow(it.Current);
        }
        else
            m_slot.changeExtraOriginal();
    }
    /// <summary>
    /// Compares the win to the total stake. At least megawin queues the mega window, at least
    /// bigwin queues the big window, and at least feedback plays a random feedback on the label.
    /// For example, a stake of 10 and a win of 250 with megawin 50 and bigwin 20 gives a ratio of
    /// 25 and the big-win window.
    /// </summary>
    private void CheckBigMegaWin(float win_sum)
    {
        if (win_sum == 0)
            return;

        float bet = m_player.get_last_bet() * m_player.get_last_bet_lines();        
        if (win_sum / bet >= m_slot.megawin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_mega_win,new float[] {win_sum,win_sum/bet,m_slot.megawin,m_slot.megawin+20});        
            isBigMegaWin = true;        
        }
        else if (win_sum / bet >= m_slot.bigwin)
        {
            WindowManager.add_window_to_show_list(EGameWindow.wnd_big_win, new float[] { win_sum, win_sum / bet, m_slot.bigwin, m_slot.megawin });
            isBigMegaWin = true;
        }
        else if (win_sum / bet >= m_slot.feedback)
        {
            string feedback = Feedbacks.Get[UnityEngine.Random.Range(0, Feedbacks.Get.Length)];
            SoundManager.PlayFX(feedback);
            // The sound clip name doubles as the label text, with underscores turned into spaces
            // and then upper-cased.
            feedback = feedback.Replace('_', ' ').ToUpper();
            feedbackLabel.text = feedback;
            // The label starts tiny and fades in while rising 90 units and growing to 0.76;
            // handleFeedback continues the sequence when the alpha tween finishes.
            feedbackLabel.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            feedbackLabel.gameObject.SetActive(true);
            TweenAlpha t = TweenAlpha.Begin(feedbackLabel.gameObject, 0.5f, 1);
            TweenPosition.Begin(feedbackLabel.gameObject, 0.5f, feedbackLabel.transform.localPosition + new Vector3(0, 90));
            TweenScale.Begin(feedbackLabel.gameObject, 0.5f, new Vector3(0.76f, 0.76f, 1f));
            t.eventReceiver = gameObject;
            t.callWhenFinished = "handleFeedback";

        }
    }
    /// <summary>
    /// Runs the later steps of the feedback animation, chosen by the callback count. It holds the
    /// label fully visible for one second, then fades it out while rising another 90 and growing to
    /// full size, then hides it and moves it back down 180 to the starting spot.
    /// </summary>
    public void handleFeedback(UITweener sender)
    {
        handleFeedbackCount++;
        switch (handleFeedbackCount)
        {
            case 1:
                TweenAlpha t = TweenAlpha.Begin(feedbackLabel.gameObject,1f,1);
                t.eventReceiver = gameObject;
                t.callWhenFinished = "handleFeedback";
                break;
            case 2:
                t = TweenAlpha.Begin(feedbackLabel.gameObject, 0.5f, 0);
                TweenPosition.Begin(feedbackLabel.gameObject, 0.5f, feedbackLabel.transform.localPosition+new Vector3(0,90));
                TweenScale.Begin(feedbackLabel.gameObject, 0.5f, Vector3.one);
                t.eventReceiver = gameObject;
                t.callWhenFinished = "handleFeedback";
                break;
            case 3:
                feedbackLabel.gameObject.SetActive(false);
                feedbackLabel.transform.localPosition -= new Vector3(0, 180);
                handleFeedbackCount = 0;
                break;
        }
    }
	private void CheckExperience()
	{
		// On level-up the experience and bet count start over, coins are rounded up, and the bet
		// is raised to the new level's minimum if it is below it. The level-up window is queued,
		// plus rate-us at level 5.
		if(m_player.get_experience() >= GameData.experience_for_levelup(m_player.get_level()))
		{
			m_player.update_num_bets(-m_player.num_bets());
			m_player.update_experience(-m_player.get_experience());

            m_player.ceil_monets();
			
			int levelup = m_player.update_level();

            float new_min_bet = GameData.min_bet(levelup);

            if (m_player.get_last_bet() < new_min_bet)
                m_player.set_last_bet(new_min_bet);

            m_player.set_last_bet_lines(m_player.get_last_bet_lines());
			
            WindowManager.add_window_to_show_list(EGameWindow.wnd_level_up);
            if (levelup == 5)
                WindowManager.add_window_to_show_list(EGameWindow.wnd_rate_us);
		}
	}

    private IEnumerator wait_and_hide_win_lines(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        m_lines_manager.ResetAnimation();        
    }
    /// <summary>
    /// Restarts only if the global auto mode is still on when the delay ends, so switching it off
    /// meanwhile stops the chain.
    /// </summary>
    private IEnumerator wait_for_second(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (UISpinButton.AutoMode)
            Spin();
        yield return 0;
    }

	#endregion
	
	#region For external objects

    internal void SetAutoSpinMode(bool auto_spin)
    {
        UISpinButton.AutoMode = auto_spin;
    }

    /// <summary>
    /// Collects the sprites of every reel's current result whose mark type matches, in reel order.
    /// </summary>
    internal List<UIBarabanSprite> GetSpritesByType(EExtraMarkType markType)
    {
        List<UIBarabanSprite> result = new List<UIBarabanSprite>();
        for (int i = 0; i < barabans.Length; i++)
        {
            foreach (UIBarabanSprite sprite in barabans[i].GetSpritesResult())
            {
                if (sprite.markInfo.markType == markType)
                {
                    result.Add(sprite);
                }
            }
        }
        return result;
    }

    public int BonusCountToWin
    {
        get { return m_slot.bonusCountToWin; }
    }

    public Dictionary<int, LineInfo> LinesInfo
    {
        get { return m_slot.lines_info; }
    }


	/// <summary>
	/// Reads arrangedcolor by group: index 2 for seven, 1 for bar and 0 for any other group.
	/// </summary>
	public int GetArrangedColorRation(EExtraMarkGroup group)
	{
		switch (group)
		{
			case EExtraMarkGroup.seven:
				return m_slot.arrangedcolor[2];
			case EExtraMarkGroup.bar:
				return m_slot.arrangedcolor[1];
			default:
				return m_slot.arrangedcolor[0];
		}
	}
	
	public MarkInfo GetMarkInfoById(int id)
	{
		return m_slot.marks_info[id];
	}
	#endregion

    void OnDestroy()
    {
        // The static flag is cleared so that it does not outlive this controller.
        isPlaying = false;
        UIBaraban.OnBarababanStop  -= OnBarababanStop;
		Player.onLinesCountUpdated -= OnLinesCountChanged;

    }

}
