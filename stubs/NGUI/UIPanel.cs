// NGUI replacement: small working stand-in written from its callers (not NGUI's code). UIPanel (clip settings held as data) and UIDrawCall.Clipping.
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public int depth;
	public Vector4 baseClipRegion;
	public Texture2D clipTexture;

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x, y, width, height);
	}
}
