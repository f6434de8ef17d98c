// NGUI replacement: small working stand-in written from its callers (not NGUI's code). UIWidget, UILabel, UISprite, UITexture.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	/// <summary>
	/// Does nothing here; NGUI's widget version snaps the position and scale to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect() { }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public string text;
	public int fontSize;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	public UISpriteData GetAtlasSprite()
	{
		return atlas != null ? atlas.GetSprite(spriteName) : null;
	}

	public override void MakePixelPerfect()
	{
		UISpriteData d = GetAtlasSprite();
		if (d != null) SetDimensions(d.width, d.height);
	}
}

public class UITexture : UIWidget
{
	public Material material;

	public override void MakePixelPerfect()
	{
		if (material != null && material.mainTexture != null) SetDimensions(material.mainTexture.width, material.mainTexture.height);
	}
}
