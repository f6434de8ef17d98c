// NGUI replacement: small working stand-in written from its callers (not NGUI's code). UIAtlas (texture + sprite data by name) and UISpriteData.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public Texture texture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData d in spriteList)
		{
			if (d.name == name) return d;
		}
		return null;
	}
}
