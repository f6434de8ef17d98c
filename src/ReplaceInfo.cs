using System.Collections.Generic;

/// <summary>
/// Swaps every mark "from" on one reel's strip for "to", or back.
/// </summary>
public class ReplaceInfo
{
	public int baraban;
	public byte from;
	public byte to;

	public void MakeReplace(Dictionary<int, BarabanInfo> barabans, bool back)
	{
		var marks = barabans[baraban].marks;
		for (var i = 0; i < marks.Length; i++)
		{
			if (marks[i] == (back ? to : from))
				marks[i] = back ? from : to;
		}
	}
}
