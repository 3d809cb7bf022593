using UnityEngine;

/// <summary>
/// Switches the character between animation and ragdoll: the animator off and the body's
/// rigidbodies free, or back.
/// </summary>
public class RagdollHelper : MonoBehaviour
{
	bool isRagdolled;
	Animator animator;
	Transform hips;

	public bool ragdolled
	{
		get { return isRagdolled; }
		set
		{
			if (value == isRagdolled)
				return;
			isRagdolled = value;
			SetRagdoll(value);
		}
	}

	void Awake()
	{
		animator = GetComponent<Animator>();
		if (animator)
			hips = animator.GetBoneTransform(HumanBodyBones.Hips);
		SetRagdoll(false);
	}

	void SetRagdoll(bool on)
	{
		if (animator)
			animator.enabled = !on;
		foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>())
		{
			if (rb.gameObject != gameObject)
				rb.isKinematic = !on;
		}
	}

	public void ManualFixedUpdate()
	{
		if (!isRagdolled || hips == null)
			return;
		// The root follows the hips over the ground; the hips keep their place.
		Vector3 hipsPosition = hips.position;
		transform.position = new Vector3(hipsPosition.x, transform.position.y, hipsPosition.z);
		hips.position = hipsPosition;
	}
}
