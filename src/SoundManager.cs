using System.Collections.Generic;

/// <summary>
/// No sound art exists and the engine stand-in has no audio, so playing a clip only records it.
/// </summary>
public static class SoundManager
{
	public static bool enable_sound = true;

	// Every clip started, in order.
	public static readonly List<string> played = new List<string>();
	// Looping and long clips still playing.
	public static readonly HashSet<string> playing = new HashSet<string>();

	public static void PlayFX(string name)
	{
		PlayFX(name, false, 1f, 1f);
	}

	public static void PlayFX(string name, bool loop, float volume, float pitch)
	{
		if (!enable_sound) return;
		played.Add(name);
		if (loop) playing.Add(name);
	}

	public static void PlayLongFX(string name, float volume, float pitch)
	{
		if (!enable_sound) return;
		played.Add(name);
		playing.Add(name);
	}

	public static void StopFX(string name)
	{
		playing.Remove(name);
	}
}
