/// <summary>
/// Keys of SlotTweenManager's curves, which SlotTweenScale plays to scale objects.
/// </summary>
public enum ETweenType
{
	window_show,
	window_hide,
	elemet_win
}
