// Stand-in for Unity's Physics: rays tested against collider boxes, and trigger enter/exit sent on each fixed step; no simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider ? m_Collider.attachedRigidbody : null; } }
	}

	public class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;
		static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity = defaultGravity;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live(int layerMask)
		{
			return Object.FindObjectsOfType<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			var e = Vector3.Scale(size * 0.5f, t.lossyScale);
			var r = t.rotation;
			Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
			var ext = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y),
				Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
			return new Bounds(t.TransformPoint(center), ext * 2f);
		}

		// Slab test; as in Unity a ray that starts inside a box does not hit it.
		static bool HitBox(Collider c, Vector3 o, Vector3 d, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			// Tests the ray against the world axis-aligned box around the collider; Unity tests
			// the actual shape, so rotated boxes and capsules can be hit here where Unity misses.
			var b = c.bounds;
			Vector3 min = b.min, max = b.max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
			}
			if (near > far || near < 0f || near > maxDistance) return false;
			var normal = Vector3.zero;
			normal[axis] = d[axis] > 0f ? -1f : 1f;
			hit = new RaycastHit { m_Collider = c, point = o + d * near, normal = normal, distance = near };
			return true;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Live(layerMask))
				if (HitBox(c, origin, d, maxDistance, out var hit)) hits.Add(hit);
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (var hit in RaycastAll(origin, direction, maxDistance, layerMask))
				if (!found || hit.distance < hitInfo.distance) { hitInfo = hit; found = true; }
			return found;
		}

		// Called on each fixed step: OnTriggerEnter/OnTriggerExit to both objects of a pair (one a trigger) whose boxes
		// started or stopped overlapping. A pair with a destroyed, disabled or inactive collider is dropped silently.
		internal static void StepTriggers()
		{
			var colliders = Live(AllLayers).ToArray();
			var boxes = colliders.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Unity also needs a Rigidbody on at least one of the two and honours the
					// layer collision matrix, neither of which is checked here, and sends
					// OnTriggerStay, which this stub never does.
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
					var body = a.attachedRigidbody;
					if (body && body == b.attachedRigidbody) continue;
					now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
				}
			var live = new HashSet<Collider>(colliders);
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			var exited = touching.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList();
			touching.Clear();
			touching.UnionWith(now);
			foreach (var p in entered) Send("OnTriggerEnter", p.Item1, p.Item2);
			foreach (var p in exited) Send("OnTriggerExit", p.Item1, p.Item2);
		}

		static void Send(string message, Collider a, Collider b)
		{
			if (a && b) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (a && b) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset()
		{
			touching.Clear();
			gravity = defaultGravity;
		}
	}
}
