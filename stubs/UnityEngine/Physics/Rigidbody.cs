// Stand-in for Unity's Rigidbody (and Rigidbody2D): keeps velocity, mass and the forces it is given as values; nothing moves unless code sets its position.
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
		// The sum of every force added (whatever the mode); no step applies it.
		internal Vector3 addedForce;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { addedForce += force; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}
