/*
 * Loads a screen by passing its enum name to Application.LoadLevel.
 */
using UnityEngine;

public static class ScreenManager
{
	public static void load_screen(EScreen screen)
	{
		Application.LoadLevel(screen.ToString());
	}
}
