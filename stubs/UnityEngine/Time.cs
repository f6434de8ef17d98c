// Engine stand-in (not Unity): game time, advanced by Engine.Frame in fixed steps.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
