/*
 * Gives the player a timed coin bonus from a clickable clock button. On wake the button is enabled
 * if the stored next-bonus time has passed; otherwise the countdown view runs, and the timer
 * manager's bonus expiry turns the button back on. A click while the countdown runs is ignored. A
 * granted bonus resets the next time, credits the coins, shows the bonus window and disables the
 * button again.
 */
using System;
using UnityEngine;
public class BonusByTimerButton : MonoBehaviour
{
	public UISprite clockSprite;
	public BoxCollider _collider;
    public TimerView timerView;

    void Awake()
    {
        TimerManager.OnTimerExpire += OnTimerExpire;
        
        SetBtnEnable(World.player.get_next_bonus_time() <= DateTime.Now);
    }

    void OnTimerExpire(ETimer timer)
    {
        if (timer == ETimer.bonus)
        {
            timerView.Stop();
            SetBtnEnable(true);
        }
    }

    void OnClick()
    {
        if (timerView.isEnable()) return;

        update_bonus();
    }

	void SetBtnEnable(bool _enable)
	{
        if (timerView != null && timerView.labelTimer != null)
        {
            if (_enable)
            {
                timerView.Stop();
                timerView.labelTimer.text = "READY";
                timerView.labelTimer.color = Color.white;
            }
            else
            {
                timerView.labelTimer.color = Color.white;
                timerView.Play();
            }
        }
		if (clockSprite != null)
		{
			if (_enable)
			{
				// The ready state pulses the clock between its current scale and 5% larger; the
				// disabled branch removes that tween and restores the colour and pixel size.
				TweenScale tweenScale = TweenScale.Begin(clockSprite.gameObject, 0.8f, clockSprite.transform.localScale * 1.05f);
                tweenScale.from = clockSprite.transform.localScale;
				tweenScale.style = UITweener.Style.PingPong;
			}
			else
			{
				TweenScale tweenScl = clockSprite.gameObject.GetComponent<TweenScale>();
				if (tweenScl != null) Destroy(tweenScl);
				clockSprite.color = Color.white;
				clockSprite.MakePixelPerfect();
			}
		}
	}

    void update_bonus()
    {
        World.player.reset_next_bonus_time();
        World.player.update_monets(World.player.get_bonus_coins());
        WindowManager.show_window(EGameWindow.wnd_bonus_by_timer, new object[] { World.player.get_bonus_coins(), "TIMER\nBONUS", "you have received\na timer bonus" });

        SoundManager.PlayFX("sfx_alchemy_game_over");
        SetBtnEnable(false);
    }

    void OnDestroy()
    {
        TimerManager.OnTimerExpire -= OnTimerExpire;
    }

}
