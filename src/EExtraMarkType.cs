/// <summary>
/// A mark's kind; LineInfo lets a wild stand in for the lead mark.
/// </summary>
public enum EExtraMarkType
{
	empty,
	mark,
	wild,
	scatter,
	bonus,
	jackpot,
	jackpottiny,
	jackpothuge
}
