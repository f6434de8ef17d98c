using OnePF;

/// <summary>
/// Pay table of one mark: ration[i] is the multiplier of the bet per line for i+1 in a row.
/// </summary>
public class RationInfo
{
	public int id;

	private int[] ration;

	public RationInfo(JSON json)
	{
		id = json.ToInt("id");
		ration = json.ToArray<int>("ration");
	}

	public int GetRation(int i)
	{
		if (i < 0 || i >= ration.Length)
			return 0;
		return ration[i];
	}
}
