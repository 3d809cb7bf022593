/*
 * Drives an NPC each frame. While an attack target is set and active in the hierarchy, it walks
 * toward the target, stops within attackDistance and strikes at most once per attackInterval.
 * Otherwise it walks to the point given by SetTarget, or stands still if none was given.
 */
using UnityEngine;

/// <summary>
/// Walks to its target point; once given a target to attack, follows it and attacks it in reach.
/// </summary>
public class AIChar : AICharacter
{
	public float attackDistance = 1.5f;
	public float attackInterval = 1f;
	Vector3 targetPoint;
	bool hasTargetPoint;
	Transform attackedTarget;
	bool attacking;
	float attackTime;

	public void SetTarget(Vector3 point)
	{
		targetPoint = point;
		hasTargetPoint = true;
	}

	public void SetAttakedTarged(Transform target)
	{
		attackedTarget = target;
	}

	void Update()
	{
		if (attackedTarget && attackedTarget.gameObject.activeInHierarchy)
		{
			bool inReach = Vector3.Distance(transform.position, attackedTarget.position) <= attackDistance;
			// In reach it follows its own position, which Follow turns into a zero move, so it
			// stops and swings in place.
			Follow(inReach ? transform.position : attackedTarget.position);
			// attackTime gates swings: with attackInterval 1, a swing at time 10 blocks the next
			// one until time 11.
			if (inReach && Time.time >= attackTime)
			{
				attackTime = Time.time + attackInterval;
				attacking = true;
				if (character.currentWeapon)
					character.Attake();
				else
					character.Attake(1);
			}
			else if (!inReach)
			{
				StopAttack();
			}
		}
		else
		{
			StopAttack();
			Follow(hasTargetPoint ? targetPoint : transform.position);
		}
	}

	void StopAttack()
	{
		// Only ends an attack this script started, so calling it every idle frame does nothing.
		if (!attacking)
			return;
		attacking = false;
		if (character.currentWeapon)
			character.StopAttake();
		else
			character.Attake(0);
	}
}
