// Stand-in for Unity's Rigidbody (and Rigidbody2D): keeps velocity and mass as values; forces added are dropped; nothing moves unless code sets its position.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}
