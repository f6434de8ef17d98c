/*
 * Reads one mark from its config JSON: the type from the "type" string, and each optional field
 * only when present, so the defaults (none, multiple 1, false, 0) stand otherwise. The atlas name
 * is kept until SetAtlas picks the bonus or marks atlas from the slot controller.
 */
using System;
using OnePF;

/// <summary>
/// One reel symbol as the config describes it: its type, group and colour for the any-pays, its
/// sprite, wild multipliers and the ration and animation attached to it by SlotConfig.
/// </summary>
public class MarkInfo
{
	public int id;
	public EExtraMarkType markType;
	public EExtraMarkGroup group = EExtraMarkGroup.none;
	public EExtraMarkGroup color = EExtraMarkGroup.none;
	public string spriteName;
	public bool in3places;
	public int multiple = 1;
	public int multiple2;
	public byte wildWorth;
	public bool resultPerLine;
	public MarkInfo subMarkInfo;
	public AnimationInfo animationInfo;
	public RationInfo rationInfo;
	public UIAtlas atlas;

	private string atlasName;

	public MarkInfo(JSON json)
	{
		id = json.ToInt("id");
		// Enum.Parse throws when the "type" string names no EExtraMarkType member, and it matches
		// case-sensitively.
		markType = (EExtraMarkType)Enum.Parse(typeof(EExtraMarkType), json.ToString("type"));
		spriteName = json.ToString("sprite");
		if (json.fields.ContainsKey("group"))
			group = (EExtraMarkGroup)Enum.Parse(typeof(EExtraMarkGroup), json.ToString("group"));
		if (json.fields.ContainsKey("color"))
			color = (EExtraMarkGroup)Enum.Parse(typeof(EExtraMarkGroup), json.ToString("color"));
		if (json.fields.ContainsKey("in3places"))
			in3places = json.ToBoolean("in3places");
		if (json.fields.ContainsKey("multiple"))
			multiple = json.ToInt("multiple");
		if (json.fields.ContainsKey("multiple2"))
			multiple2 = json.ToInt("multiple2");
		if (json.fields.ContainsKey("wildWorth"))
			wildWorth = (byte)json.ToInt("wildWorth");
		if (json.fields.ContainsKey("resultPerLine"))
			resultPerLine = json.ToBoolean("resultPerLine");
		if (json.fields.ContainsKey("atlas"))
			atlasName = json.ToString("atlas");
	}

	/// <summary>
	/// MemberwiseClone is shallow: subMarkInfo, animationInfo, rationInfo and atlas stay shared
	/// with the source.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Needs UISlotController.instance set; any atlas name but "bonus", or none, gets the marks
	/// atlas.
	/// </summary>
	public void SetAtlas()
	{
		atlas = atlasName == "bonus" ? UISlotController.instance.bonusAtlas : UISlotController.instance.marksAtlas;
	}
}
