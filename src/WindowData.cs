/// <summary>
/// A window's type and the parameters it was opened with.
/// </summary>
public class WindowData
{
	public EGameWindow type;
	public object init_params;
}
