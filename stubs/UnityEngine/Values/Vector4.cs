// Stand-in for Unity's UnityEngine.Vector4: a four-float value with Unity's conversions.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Vector4 : IEquatable<Vector4>
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public float sqrMagnitude => x * x + y * y + z * z + w * w;

		public static Vector4 operator -(Vector4 a, Vector4 b) => new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
		public static bool operator ==(Vector4 a, Vector4 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector4 a, Vector4 b) => !(a == b);

		public bool Equals(Vector4 o) => x == o.x && y == o.y && z == o.z && w == o.w;
		public override bool Equals(object o) => o is Vector4 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
