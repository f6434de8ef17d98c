using UnityEngine;

public static class World
{
	/// <summary>
	/// The profile, loaded from PlayerPrefs on first use of World (before any Awake reads it).
	/// </summary>
	public static Player player = new Player();

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static UIAtlas GameAtlas
	{
		get { return UISlotController.instance.InterfaceAtlas; }
	}
}
