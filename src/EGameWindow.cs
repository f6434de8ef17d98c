/// <summary>
/// Window kinds; Program names each window prefab object after its value.
/// </summary>
public enum EGameWindow
{
	wnd_invalid,
	wnd_settings,
	wnd_help,
	wnd_banner,
	wnd_bonus_by_timer,
	wnd_bonus_game,
	wnd_add_found,
	wnd_wheel_fortune,
	wnd_rate_us,
	wnd_big_win,
	wnd_mega_win,
	wnd_level_up
}
