/// <summary>
/// Screens by scene name; ScreenManager loads a value's name as a level.
/// </summary>
public enum EScreen
{
	match3
}
