/*
 * Plays the winning-symbol pulse. Begin adds the component with the shared win curve and target
 * scale, and each Update scales the object by that curve using real time. While the scale ratio is
 * at or above 1.19, the sprite is drawn on top, unrotated, and ping-pongs its colour toward gray;
 * its child does the same unless the sub mark is a jackpot. Once the ratio drops below 1.19,
 * depths, rotation and colour are restored. When elapsed time reaches the curve's last key, the
 * sprite is snapped pixel-perfect and the component removes itself.
 */
using UnityEngine;
/// <summary>
/// анимация знака
/// </summary>
public class TweenMark : IgnoreTimeScale {

	/// <summary>
	/// Peak scale; each frame the curve value multiplies it.
	/// </summary>
	private Vector3 m_scale = Vector3.one;
	
	private float startTime;
	private float playTime;
	private AnimationCurve curve;
	private bool isTweenColor;

	void Update()
	{
		// Real-time delta from IgnoreTimeScale, so the pulse advances even when Time.timeScale is
		// changed.
		float delta = UpdateRealTimeDelta();
		startTime += delta;
		transform.localScale = m_scale * curve.Evaluate(startTime);

		if(transform.childCount > 0 && GetComponent<UIBarabanSprite>().markInfo.subMarkInfo.markType == EExtraMarkType.jackpot)
		{
			// The jackpot child is scaled inversely to the curve, so its world size stays at 1.3
			// times m_scale while the parent grows. Example: a curve value of 1.3 gives the child
			// a local scale of 1.0.
			transform.GetChild(0).localScale = new Vector3(1.3f/curve.Evaluate(startTime), 1.3f/curve.Evaluate(startTime));
		}
		
		if(!isTweenColor)
		{
			// isTweenColor makes this branch run once per upward crossing. With m_scale.x equal to
			// 1, it fires when the curve reaches 1.19.
			if(transform.localScale.x/m_scale.x >= 1.19f)
			{
			GetComponent<UIBarabanSprite>().depth = 15;
			if(transform.childCount > 0 && GetComponent<UIBarabanSprite>().markInfo.subMarkInfo.markType != EExtraMarkType.jackpot)
				{
					transform.GetChild(0).GetComponent<UISprite>().depth = 16;
				}
			transform.rotation =  Quaternion.Euler(0,0,0);
				isTweenColor = true;
				TweenColor.Begin(gameObject, 0.125f, Color.gray).style = UITweener.Style.PingPong;
				if(transform.childCount > 0 && GetComponent<UIBarabanSprite>().markInfo.subMarkInfo.markType != EExtraMarkType.jackpot)
				{
				TweenColor.Begin(transform.GetChild(0).gameObject, 0.125f, Color.gray).style = UITweener.Style.PingPong;
				}
			}
		}

		
		if(isTweenColor)
		{
			// Leaving the peak zone undoes the entry step: a jackpot goes back to depth 9, any
			// other symbol to depth 5, and the child to depth 6.
			if(transform.localScale.x/m_scale.x < 1.19f)
			{

				isTweenColor = false;
				if(transform.childCount > 0 && GetComponent<UIBarabanSprite>().markInfo.subMarkInfo.markType == EExtraMarkType.jackpot)
				{
					GetComponent<UIBarabanSprite>().depth = 9;
				}
				else
				{
					GetComponent<UIBarabanSprite>().depth = 5;
				}
				GetComponent<UIBarabanSprite>().SetRotation();

				Destroy(GetComponent<TweenColor>());
				GetComponent<UIBarabanSprite>().color = Color.white;
				if(transform.childCount > 0 && GetComponent<UIBarabanSprite>().markInfo.subMarkInfo.markType != EExtraMarkType.jackpot)
				{
					Destroy(transform.GetChild(0).GetComponent<TweenColor>());
					transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
					transform.GetChild(0).GetComponent<UISprite>().depth = 6;
				}
			}
		}
		
		// playTime is the latest key time, found in Begin.
		if(startTime >= playTime) {
			GetComponent<UIBarabanSprite>().MakePixelPerfect();
			Destroy(this);
		}
	}

	/// <summary>
	/// включение tween анимации
	/// </summary>
	/// <param name="go">объект воспроизводящей анимацию</param>
	/// <param name="scale">максимальне значение увеличения размеров.анимация происходит от Vector3.one до scale</param>
	/// <returns>обoект твина</returns>
	public static TweenMark Begin(GameObject go, Vector3 scale)
	{
		TweenMark tween = go.AddComponent<TweenMark>();
		tween.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
		tween.m_scale = scale;

		// playTime starts at 0, so a curve with no key after time 0 ends the tween on its first
		// frame.
		foreach(Keyframe kf in tween.curve.keys)
		{
			if(kf.time > tween.playTime)
				tween.playTime = kf.time;
		}
		return tween;
	}
}
