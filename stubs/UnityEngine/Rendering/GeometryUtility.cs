// Stand-in for Unity's GeometryUtility: a camera's frustum planes (normals inward; an orthographic camera's are parallel) and the box test against them.
namespace UnityEngine
{
	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			var t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			float v = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), h = v * camera.aspect;
			if (camera.orthographic)
			{
				float s = camera.orthographicSize, w = s * camera.aspect;
				return new[] { new Plane(r, p - r * w), new Plane(-r, p + r * w), new Plane(u, p - u * s), new Plane(-u, p + u * s),
					new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane) };
			}
			return new[]
			{
				new Plane(Vector3.Cross(u, f - r * h), p),
				new Plane(Vector3.Cross(f + r * h, u), p),
				new Plane(Vector3.Cross(f - u * v, r), p),
				new Plane(Vector3.Cross(r, f + u * v), p),
				new Plane(f, p + f * camera.nearClipPlane),
				new Plane(-f, p + f * camera.farClipPlane),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var plane in planes)
			{
				var n = plane.normal;
				var corner = new Vector3(n.x >= 0 ? bounds.max.x : bounds.min.x, n.y >= 0 ? bounds.max.y : bounds.min.y, n.z >= 0 ? bounds.max.z : bounds.min.z);
				if (plane.GetDistanceToPoint(corner) < 0) return false;
			}
			return true;
		}
	}
}
