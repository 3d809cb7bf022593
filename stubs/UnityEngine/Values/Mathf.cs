// Stand-in for Unity's UnityEngine.Mathf: float maths helpers and a real 2-D Perlin noise.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
		public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0f, length);

		static readonly int[] perm = BuildPerm();
		static int[] BuildPerm()
		{
			var p = new int[512]; var r = new System.Random(0);
			for (int i = 0; i < 256; i++) p[i] = i;
			for (int i = 255; i > 0; i--) { int j = r.Next(i + 1); (p[i], p[j]) = (p[j], p[i]); }
			for (int i = 0; i < 256; i++) p[256 + i] = p[i];
			return p;
		}
		static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);
		static float Grad(int h, float x, float y) { switch (h & 7) { case 0: return x + y; case 1: return -x + y; case 2: return x - y; case 3: return -x - y; case 4: return x; case 5: return -x; case 6: return y; default: return -y; } }

		/// <summary>
		/// Values come from this stub's own permutation table, so they differ from Unity's at the
		/// same x and y; Unity's result may also fall slightly outside 0..1, while this one is
		/// clamped.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			int xi = FloorToInt(x) & 255, yi = FloorToInt(y) & 255;
			float xf = x - Floor(x), yf = y - Floor(y), u = Fade(xf), v = Fade(yf);
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1], ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float n = LerpUnclamped(LerpUnclamped(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u),
				LerpUnclamped(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u), v);
			return Clamp01(0.5f + n * 0.5f);
		}
	}
}
