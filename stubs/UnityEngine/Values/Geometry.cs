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
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }
		public float x { get => m_XMin; set => m_XMin = value; }
		public float y { get => m_YMin; set => m_YMin = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public float xMin { get => m_XMin; set { float o = xMax; m_XMin = value; m_Width = o - m_XMin; } }
		public float yMin { get => m_YMin; set { float o = yMax; m_YMin = value; m_Height = o - m_YMin; } }
		public float xMax { get => m_XMin + m_Width; set => m_Width = value - m_XMin; }
		public float yMax { get => m_YMin + m_Height; set => m_Height = value - m_YMin; }
		public Vector2 position { get => new Vector2(m_XMin, m_YMin); set { m_XMin = value.x; m_YMin = value.y; } }
		public Vector2 size { get => new Vector2(m_Width, m_Height); set { m_Width = value.x; m_Height = value.y; } }
		public Vector2 center { get => new Vector2(x + m_Width / 2f, y + m_Height / 2f); set { m_XMin = value.x - m_Width / 2f; m_YMin = value.y - m_Height / 2f; } }
		public Vector2 min => new Vector2(xMin, yMin);
		public Vector2 max => new Vector2(xMax, yMax);

		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
		public bool Contains(Vector3 p) => Contains((Vector2)p);
		public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;

		public static bool operator ==(Rect l, Rect r) => l.Equals(r);
		public static bool operator !=(Rect l, Rect r) => !l.Equals(r);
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
		public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
		public void Expand(float amount) => m_Extents += new Vector3(amount, amount, amount) * 0.5f;

		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public bool Intersects(Bounds b)
		{
			Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
			return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
		}

		public bool IntersectRay(Ray ray) => IntersectRay(ray, out _);
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo[i] || o > hi[i]) { distance = 0f; return false; } continue; }
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2) (t1, t2) = (t2, t1);
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			}
			if (tmax < Math.Max(tmin, 0f)) { distance = 0f; return false; }
			distance = Math.Max(tmin, 0f);
			return true;
		}

		public Vector3 ClosestPoint(Vector3 p) => Vector3.Min(Vector3.Max(p, min), max);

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

		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
	}

	public struct Ray2D
	{
		Vector2 m_Origin, m_Direction;

		public Ray2D(Vector2 origin, Vector2 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector2 origin { get => m_Origin; set => m_Origin = value; }
		public Vector2 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector2 GetPoint(float distance) => m_Origin + m_Direction * distance;
	}

	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
		public Plane(Vector3 inNormal, float d) { m_Normal = inNormal.normalized; m_Distance = d; }
		public Plane(Vector3 a, Vector3 b, Vector3 c) : this(Vector3.Cross(b - a, c - a), a) { }

		public Vector3 normal { get => m_Normal; set => m_Normal = value; }
		public float distance { get => m_Distance; set => m_Distance = value; }

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { this = new Plane(inNormal, inPoint); }
		public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(m_Normal, p) + m_Distance;
		public bool GetSide(Vector3 p) => GetDistanceToPoint(p) > 0f;

		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal), ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
			enter = ndot / vdot;
			return enter > 0f;
		}

		public override string ToString() => "(normal:" + m_Normal + ", distance:" + m_Distance.ToString("F1", CultureInfo.InvariantCulture) + ")";
	}
}
