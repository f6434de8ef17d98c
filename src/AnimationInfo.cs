using OnePF;

/// <summary>
/// How a mark animates on a win: the shine sweep when shine is set, the plain scale pulse otherwise.
/// </summary>
public class AnimationInfo
{
	public int id;
	public bool shine;

	public AnimationInfo(JSON json)
	{
		id = json.ToInt("id");
		if (json.fields.ContainsKey("shine"))
			shine = json.ToBoolean("shine");
	}
}
