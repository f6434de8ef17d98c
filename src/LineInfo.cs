using System.Collections.Generic;
using System.Linq;
using OnePF;

/// <summary>
/// One pay line: pivots[reel] is the row (1..3) the line crosses on that reel.
/// </summary>
public class LineInfo
{
	public int id;
	public int[] pivots;

	public LineInfo(JSON json)
	{
		id = json.ToInt("id");
		pivots = json.ToArray<int>("pivots");
	}

	/// <summary>
	/// Wilds substitute for the lead, the first mark that is not a wild. Returns how many reels
	/// from the left hold the lead or a wild, less one; the wilds of that run go into markList.
	/// Different plain marks of one group (bar, seven) or one colour pay as "any" with a full line;
	/// colours color1, color2, color3 in reel order pay as arranged colours.
	/// </summary>
	public int CheckWonDeep(Dictionary<int, MarkInfo[]> table, ref MarkInfo leadMark, ref EExtraMarkGroup any, ref bool arrangedColor, ref List<UIBarabanSprite> markList)
	{
		var line = new MarkInfo[pivots.Length];
		for (var reel = 0; reel < line.Length; reel++)
			line[reel] = table[reel][pivots[reel]];

		leadMark = line.FirstOrDefault(m => m.markType != EExtraMarkType.wild) ?? line[0];

		var deep = -1;
		for (var reel = 0; reel < line.Length; reel++)
		{
			if (line[reel].markType == EExtraMarkType.wild)
				markList.Add(UISlotController.instance.barabans[reel].GetSpriteById(4 - pivots[reel]));
			else if (line[reel].id != leadMark.id)
				break;
			deep = reel;
		}

		arrangedColor = false;
		if (line.Any(m => m.markType == EExtraMarkType.wild) || line.All(m => m.id == line[0].id))
			return deep;

		if (line.All(m => m.group != EExtraMarkGroup.none && m.group == line[0].group))
			any = line[0].group;
		else if (line.All(m => m.color != EExtraMarkGroup.none && m.color == line[0].color))
			any = line[0].color;
		arrangedColor = Enumerable.Range(0, line.Length).All(k => line[k].color == EExtraMarkGroup.color1 + k);

		return any != EExtraMarkGroup.none || arrangedColor ? line.Length - 1 : deep;
	}
}
