/*
 * Health for characters. A hit may knock the character down and turns an AI on its attacker. On
 * death the character stops; for the player it calls GameMenu.OnEnd(false) and keeps the object,
 * while for others it removes the AI and destroys the object after the delay. A successful replay
 * restores the player's health and clears its ragdoll flag.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class CharLife : DestroyableObject
{
	bool isPlayer;

	protected override void Start()
	{
		base.Start();
		// The player is told apart by having CharParameters, and only the player subscribes to
		// replays.
		isPlayer = GetComponent<CharParameters>() != null;
		if (isPlayer && GameMenu.Instance)
			GameMenu.Instance.OnReplaySuccess += OnReplaySuccess;
	}

	void OnDestroy()
	{
		if (isPlayer && GameMenu.Instance)
			GameMenu.Instance.OnReplaySuccess -= OnReplaySuccess;
	}

	/// <summary>
	/// fallChance (0..1) is the chance that the blow knocks the character down. An AI character
	/// turns on its attacker.
	/// </summary>
	public void TakeDamage(float damage, GameObject attacker, float fallChance)
	{
		if (CurrentHealth <= 0)
			return;
		AIChar ai = GetComponent<AIChar>();
		if (ai && attacker)
			ai.SetAttakedTarged(attacker.transform.root);
		ThirdPersonCharacter tpc = GetComponent<ThirdPersonCharacter>();
		if (tpc && Random.value < fallChance)
			tpc.SetIsStandable(false);
		TakeDamage(damage);
	}

	public override void DestroyObject()
	{
		ThirdPersonCharacter tpc = GetComponent<ThirdPersonCharacter>();
		if (tpc)
		{
			tpc.SetIsStandable(false);
			tpc.Move(Vector3.zero, false, false);
		}
		if (isPlayer)
		{
			if (GameMenu.Instance)
				GameMenu.Instance.OnEnd(false);
			// The player object is kept, so OnReplaySuccess can later revive it.
			return;
		}
		AICharacter ai = GetComponent<AICharacter>();
		if (ai)
		{
			ai.enabled = false;
			// Disabled as well as destroyed, since Destroy only takes effect at the end of the
			// frame.
			Destroy(ai);
		}
		base.DestroyObject();
	}

	void OnReplaySuccess()
	{
		RestoreHealth();
		RagdollHelper ragdoll = GetComponent<RagdollHelper>();
		if (ragdoll)
			ragdoll.ragdolled = false;
	}
}
