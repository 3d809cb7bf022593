// Stand-in for Unity's UnityEngine.Color: an RGBA float value with Unity's constants and operators.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Color : IEquatable<Color>
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
		public static Color grey => gray;

		public static bool operator ==(Color x, Color y) => (Vector4)x == (Vector4)y;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);

		public bool Equals(Color o) => r == o.r && g == o.g && b == o.b && a == o.a;
		public override bool Equals(object o) => o is Color c && Equals(c);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}
}
