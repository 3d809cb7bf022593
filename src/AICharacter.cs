/*
 * Moves the character over the ground plane through ThirdPersonCharacter.Move. Follow ignores
 * height, walks toward the point at walkSpeed, and sends a zero move once within stopDistance.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Walks the character through its ThirdPersonCharacter.
/// </summary>
public class AICharacter : MonoBehaviour
{
	public float walkSpeed = 0.5f;
	public float stopDistance = 0.5f;
	protected ThirdPersonCharacter character;

	protected virtual void Awake()
	{
		character = GetComponent<ThirdPersonCharacter>();
	}

	public void Follow(Vector3 point)
	{
		Vector3 dir = point - transform.position;
		dir.y = 0;
		if (dir.magnitude > stopDistance)
			character.Move(dir.normalized * walkSpeed, false, false);
		else
			character.Move(Vector3.zero, false, false);
	}
}
