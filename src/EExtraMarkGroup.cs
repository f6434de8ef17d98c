/// <summary>
/// Any-pay groups and colours of a mark; none joins no any-pay.
/// </summary>
public enum EExtraMarkGroup
{
	none,
	bar,
	seven,
	color1,
	color2,
	color3
}
