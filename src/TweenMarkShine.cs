/*
 * Plays the same win-curve scale pulse as TweenMark and adds a light streak. Begin builds, once
 * per object, a child panel clipped by a texture mask shaped like the sprite, with a rotated
 * "shine" sprite inside it. While the scale ratio is at or above 1.19, the widget's depth goes to
 * 1 and the shine slides from (-100,100) to (100,-100); below that ratio it jumps back to the
 * start. Masks are cached by sprite name in a static dictionary shared by all instances. At the
 * curve's end the optional callback runs and the component removes itself.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// tween анимация блика для знака(будут созданы uimask и создан блик мове в него который так же параметры как и знак меняет)
/// </summary>
public class TweenMarkShine : IgnoreTimeScale {

	private EventDelegate.Callback onFinish;
	/// <summary>
	/// Keyed by sprite name. This class only adds to it, so each mask is kept for later calls with
	/// the same sprite.
	/// </summary>
	static Dictionary<string, Texture2D> masks = new Dictionary<string, Texture2D>();

	private Vector3 m_scale = Vector3.one;

	private float startTime;
	private float playTime;
	private AnimationCurve curve;
	private bool isTweenPos;
	private GameObject shine;

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		startTime += delta;
		transform.localScale = m_scale * curve.Evaluate(startTime);

		if(!isTweenPos)
		{
			// Same 1.19 threshold as TweenMark; isTweenPos makes each direction of the crossing
			// act once.
			if(transform.localScale.x/m_scale.x >= 1.19f)
			{
				isTweenPos = true;
				transform.GetComponent<UIWidget>().depth = 1;
				if(shine != null) TweenPosition.Begin(shine, 1, new Vector3(100, -100));
			}
		}
		
		if(isTweenPos)
		{
			if(transform.localScale.x/m_scale.x < 1.19f)
			{
				isTweenPos = false;
				transform.GetComponent<UIWidget>().depth = 0;
				if(shine != null)
				{
				Destroy(shine.GetComponent<TweenPosition>());
				// Removing the TweenPosition and resetting the position lets the next crossing
				// start the slide from the beginning.
				shine.transform.localPosition = new Vector3(-100, 100);
				}
			}
		}
		
		if(startTime >= playTime) {
			GetComponent<UIBarabanSprite>().MakePixelPerfect();
			// The callback runs before the component is destroyed.
			if (onFinish!=null)
				onFinish();
			Destroy(this);
		}
	}

	/// <summary>
	/// включение tween анимации
	/// </summary>
	/// <param name="go">объект воспроизводящей анимацию</param>
	/// <param name="scale">максимальне значение увеличения размеров.анимация происходит от Vector3.one до scale</param>
	/// <returns>обoект твина</returns>
	public static TweenMarkShine Begin(GameObject go, Vector3 scale, EventDelegate.Callback del = null)
	{
		UISprite s = go.GetComponent<UISprite>();
		TweenMarkShine tween = go.AddComponent<TweenMarkShine>();
		tween.onFinish = del;
		tween.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
		tween.m_scale = scale;

		Transform shine_obj;
		// A child panel left by an earlier call is reused, and its first child is taken as the
		// shine.
		if(go.GetComponentInChildren<UIPanel>() == null) {
			GameObject panel = NGUITools.AddChild(go);
			UIPanel p = panel.AddComponent<UIPanel>();
			p.clipping = UIDrawCall.Clipping.TextureMask;
			UISpriteData d = s.GetAtlasSprite();
			p.depth = 12;
			// The panel and mask are three times the sprite's atlas size. For example, a 100x80
			// sprite gives a 300x240 clip region.
			p.baseClipRegion = new Vector4(0, 0, d.width*3, d.height*3);
			
			Texture2D mask;
			if (masks.ContainsKey(s.spriteName)) {
				mask = masks[s.spriteName];
			}
			else {
				// The mask starts fully clear, and only its centre cell receives the sprite's
				// pixels. This limits the shine to the sprite's own shape.
				mask = new Texture2D(d.width*3, d.height*3, TextureFormat.ARGB32, false);
				Color[] array = new Color[mask.width * mask.height];

				for (int i = 0; i < array.Length; i++) {
					array[i] = Color.clear;
				}
				mask.SetPixels(array);
				// GetPixels throws UnityException when the atlas texture is not readable, which
				// the catch below handles.
				Texture2D spriteTexture = s.atlas.texture as Texture2D;
				Color[] pixels;
				try {
					// Atlas rects count y from the top, while GetPixels counts rows from the
					// bottom, hence height - y - height. Example: an atlas 1024 high with d.y 100
					// and d.height 80 is read from row 844.
					pixels = spriteTexture.GetPixels(d.x, spriteTexture.height - d.y - d.height, d.width, d.height);
				}
				catch (UnityException e) {
					Debug.LogError("An exception was thrown: " + e.Message); 
					// On failure the mask, the panel and the component are destroyed, but the caller
					// still gets the dead reference.
					Destroy(mask);
					Destroy(panel);
					Destroy(tween);
					return tween;
				}
				// Offsetting by one sprite width and height puts the pixels in the middle cell of
				// the 3x3 mask.
				mask.SetPixels(d.width, d.height, d.width, d.height, pixels);
				mask.Apply();
				masks.Add(s.spriteName, mask);
			}
			p.clipTexture = mask;
			
			UISprite shine = NGUITools.AddSprite(panel, World.GameAtlas, "shine", 0);
			shine.SetDimensions(133, 282);
			shine_obj = shine.transform;
			shine_obj.localPosition = new Vector3(-100, 100);
		}
		else {
			shine_obj = go.GetComponentInChildren<UIPanel>().transform.GetChild(0);
		}

		// Rotated -45 degrees so the streak lies across the diagonal path it slides along.
		shine_obj.localRotation = Quaternion.Euler(0,0,-45);
		tween.shine = shine_obj.gameObject;
		
		foreach(Keyframe kf in tween.curve.keys) {
			if(kf.time > tween.playTime)
				tween.playTime = kf.time;
		}
		return tween;
	}
}
