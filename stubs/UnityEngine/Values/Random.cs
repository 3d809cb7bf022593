// Stand-in for Unity's UnityEngine.Random: Unity's ranges over a seeded System.Random.
using System;

namespace UnityEngine
{
	public static class Random
	{
		const int FixedSeed = 12345;
		static System.Random rng = new System.Random(FixedSeed);
		static int currentSeed = FixedSeed;

		internal static void Reset() => InitState(FixedSeed);

		public static void InitState(int seed) { currentSeed = seed; rng = new System.Random(seed); }
		[Obsolete("Use Random.InitState")]
		public static int seed { get => currentSeed; set => InitState(value); }

		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? rng.Next(max + 1, min + 1) : min;

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z);
			}
		}
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
		public static Vector2 insideUnitCircle { get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a)); } }
		public static Quaternion rotation => Quaternion.Normalize(new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)));
	}
}
