/*
 * Bonus-game intro: start and back both close the window, and closing loads the match3 screen.
 */
using UnityEngine;

public class Window_BonusGame : WindowBase
{
	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_bonus_game;
	}

	internal override bool CanShowBanner ()
	{
		return true;
	}

	private void on_button_start()
	{
		hide();
	}

	public override void OnWindowClose()
	{
		ScreenManager.load_screen(EScreen.match3);
	}

	public override void OnBack ()
	{
		on_button_start();
	}
}
