// Stand-in for Unity's UnityEngine.Rect, Bounds, Ray, Ray2D and Plane: plain geometric values.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		float m_XMin, m_YMin, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }
		public float x { get => m_XMin; set => m_XMin = value; }
		public float y { get => m_YMin; set => m_YMin = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public float xMin { get => m_XMin; set { float o = xMax; m_XMin = value; m_Width = o - m_XMin; } }
		public float yMin { get => m_YMin; set { float o = yMax; m_YMin = value; m_Height = o - m_YMin; } }
		public float xMax { get => m_XMin + m_Width; set => m_Width = value - m_XMin; }
		public float yMax { get => m_YMin + m_Height; set => m_Height = value - m_YMin; }
		public Vector2 center { get => new Vector2(x + m_Width / 2f, y + m_Height / 2f); set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; } }

		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;

		public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
		public override bool Equals(object o) => o is Rect r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	[Serializable]
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 m_Center, m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 extents { get => m_Extents; set => m_Extents = value; }
		public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
		public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
		public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }

		public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
		public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));

		public bool Intersects(Bounds b)
		{
			Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
			return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
		}

		public static bool operator ==(Bounds l, Bounds r) => l.center == r.center && l.extents == r.extents;
		public static bool operator !=(Bounds l, Bounds r) => !(l == r);
		public bool Equals(Bounds o) => m_Center.Equals(o.m_Center) && m_Extents.Equals(o.m_Extents);
		public override bool Equals(object o) => o is Bounds b && Equals(b);
		public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);
		public override string ToString() => "Center: " + m_Center + ", Extents: " + m_Extents;
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
	}

	public struct Ray2D
	{
		Vector2 m_Origin, m_Direction;

		public Ray2D(Vector2 origin, Vector2 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector2 GetPoint(float distance) => m_Origin + m_Direction * distance;
	}

	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }

		public Vector3 normal { get => m_Normal; set => m_Normal = value; }

		public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(m_Normal, p) + m_Distance;

		public override string ToString() => "(normal:" + m_Normal + ", distance:" + m_Distance.ToString("F1", CultureInfo.InvariantCulture) + ")";
	}
}
