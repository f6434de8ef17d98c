using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One reel. Its children are the mark sprites (child `id` is sprite `id`); at rest sprite j shows
/// strip[N-5+j] (row r = strip[N-1-r] is sprite 4-r) and the spare sprite 5 shows strip[N-6].
/// </summary>
public class UIBaraban : MonoBehaviour
{
	public delegate void BarabanEvent(UIBaraban baraban);
	public static event BarabanEvent OnBarababanStop;

	public int id;
	public int sprite_count;

	private List<MarkInfo> strip;
	private bool spinning;
	private float delay;
	private float timeLeft;
	private float position;

	void Update()
	{
		if (!spinning)
			return;
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		float end = strip.Count - sprite_count;
		if (timeLeft <= Time.deltaTime)
		{
			spinning = false;
			ShowStrip(end);
			if (OnBarababanStop != null)
				OnBarababanStop(this);
			return;
		}
		// covers the rest of the strip in the time left, so it arrives at the stop when the time is up
		position += (end - position) * Time.deltaTime / timeLeft;
		timeLeft -= Time.deltaTime;
		ShowStrip(position);
	}

	private void ShowStrip(float pos)
	{
		int first = (int)pos;
		for (int j = 0; j < sprite_count; j++)
		{
			MarkInfo mark = strip[j == sprite_count - 1 ? first : first + 1 + j];
			UIBarabanSprite sprite = GetSpriteById(j);
			if (sprite.markInfo != mark)
				sprite.markInfo = mark;
		}
	}

	/// <summary>
	/// The strip of the next spin; its last marks are the stop.
	/// </summary>
	public void InitMarkList(List<MarkInfo> marks)
	{
		strip = marks;
	}

	public void Spin(float time, float delay)
	{
		this.delay = delay;
		timeLeft = time;
		position = 0;
		spinning = true;
	}

	public void Stop(float delay)
	{
		if (spinning && timeLeft > delay)
			timeLeft = delay;
	}

	public void PrologRotation(float seconds)
	{
		timeLeft += seconds;
	}

	/// <summary>
	/// The stop's marks by row (row 0 = the strip's last mark); before the first spin, the marks shown.
	/// </summary>
	public List<MarkInfo> GetMarksResult()
	{
		List<MarkInfo> result = new List<MarkInfo>();
		for (int row = 0; row < sprite_count - 1; row++)
			result.Add(strip == null ? GetSpriteById(sprite_count - 2 - row).markInfo : strip[strip.Count - 1 - row]);
		return result;
	}

	/// <summary>
	/// The sprites of the visible rows 1..3.
	/// </summary>
	public List<UIBarabanSprite> GetSpritesResult()
	{
		List<UIBarabanSprite> result = new List<UIBarabanSprite>();
		for (int i = sprite_count - 3; i >= 1; i--)
			result.Add(GetSpriteById(i));
		return result;
	}

	public UIBarabanSprite GetSpriteById(int id)
	{
		return transform.GetChild(id).GetComponent<UIBarabanSprite>();
	}
}
