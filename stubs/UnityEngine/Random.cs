// Engine stand-in (not Unity): plain replacement of UnityEngine.Random over System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) => rng = new System.Random(seed);
		// max is excluded; min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		// Both ends included.
		public static float Range(float min, float max) => min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000);
	}
}
