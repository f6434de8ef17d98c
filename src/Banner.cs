using UnityEngine;

/// <summary>
/// A promo banner: the picture shown and the address a click opens.
/// </summary>
public class Banner
{
	public Texture2D texture;
	public string url;
}
