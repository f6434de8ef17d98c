using System.Collections.Generic;
using System.Linq;
using OnePF;

/// <summary>
/// One reel's strip: the mark id at each position and the sub-mark (jackpot) riding on it, 0 for none.
/// </summary>
public class BarabanInfo
{
	public int id;
	public byte[] marks;
	public int[] subMarks;
	public int marks_on_screen;

	public void Parse(JSON json)
	{
		id = json.ToInt("id");
		marks = json.ToArray<int>("marks").Select(x => (byte)x).ToArray();
		marks_on_screen = json.ToInt("marks_on_screen");
		subMarks = new int[marks.Length];
	}

	/// <summary>
	/// count consecutive strip positions from a random start, wrapping, as (mark id, sub-mark id).
	/// marks may have been swapped for another strip (replaceReel1); positions past subMarks have none.
	/// </summary>
	public KeyValuePair<int, int>[] GetRandomRange(int count)
	{
		var start = UnityEngine.Random.Range(0, marks.Length);
		var result = new KeyValuePair<int, int>[count];
		for (var i = 0; i < count; i++)
		{
			var position = (start + i) % marks.Length;
			result[i] = new KeyValuePair<int, int>(marks[position], position < subMarks.Length ? subMarks[position] : 0);
		}
		return result;
	}
}
