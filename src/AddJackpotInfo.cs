using System.Collections.Generic;
using OnePF;

/// <summary>
/// One "jackpot" config entry: puts the sub-mark "mark" on the strip positions listed in "places"
/// as flattened (reel id, position) pairs.
/// </summary>
public class AddJackpotInfo
{
	public AddJackpotInfo(JSON json, Dictionary<int, BarabanInfo> barabans, Dictionary<int, MarkInfo> marks)
	{
		var mark = json.ToInt("mark");
		var places = json.ToArray<int>("places");
		for (var i = 0; i < places.Length; i += 2)
			barabans[places[i]].subMarks[places[i + 1]] = mark;
	}
}
