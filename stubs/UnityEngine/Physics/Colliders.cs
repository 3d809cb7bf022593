// Stand-in for Unity's colliders, Collision and ContactPoint: boxes in world space taken from the transform; no simulation.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		protected virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
		// The world axis-aligned box around the collider's local box.
		public Bounds bounds { get { var b = localBounds; return Physics.WorldBox(transform, b.center, b.size); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		protected override Bounds localBounds { get { return new Bounds(center, size); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1; // 0 = x, 1 = y, 2 = z
		protected override Bounds localBounds
		{
			get
			{
				var size = Vector3.one * (radius * 2f);
				size[direction] = Mathf.Max(height, radius * 2f);
				return new Bounds(center, size);
			}
		}
	}

	public struct ContactPoint
	{
		internal ContactPoint(Vector3 point, Collider otherCollider)
		{
			this.point = point; this.otherCollider = otherCollider;
		}
		public Vector3 point { get; }
		public Collider otherCollider { get; }
	}

	// Made by StandIn.Collide to send OnCollisionEnter: the contacts.
	public class Collision
	{
		internal Collision(params ContactPoint[] contacts)
		{
			this.contacts = contacts;
		}
		public ContactPoint[] contacts { get; }
	}
}
