// Stand-in for Unity's Rigidbody (and Rigidbody2D): keeps velocity, mass and the forces it is given as values; nothing moves unless code sets its position.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		// The sums of every force and torque added (whatever the mode); no step applies them.
		internal Vector3 addedForce, addedTorque;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { addedForce += force; }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { addedTorque += torque; }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			var away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius) addedForce += away.normalized * explosionForce;
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}
}
