// Stand-in for Unity's UnityEngine.Random: Unity's ranges over a seeded System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// Unity seeds differently each run; here every run starts from this fixed seed and
		/// repeats.
		/// </summary>
		const int FixedSeed = 12345;
		static System.Random rng = new System.Random(FixedSeed);

		internal static void Reset() => InitState(FixedSeed);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;
	}
}
