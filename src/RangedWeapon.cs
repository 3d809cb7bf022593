/*
 * Adds timed shooting to Weapon. StartAttack tries a shot at once. After that, each ManualUpdate
 * counts shotTimer down and fires again when it reaches zero, until StopAttack. When fewer than
 * bulletsConsumedPerShot rounds remain, it asks for a reload. A shot restarts the sound, shows
 * fire for 0.1 s and damages the CharLife on the root of the nearest ray hit.
 */
using UnityEngine;

public class RangedWeapon : Weapon
{
	public int bulletsConsumedPerShot = 1;
	public float shotInterval = 0.2f;
	public AudioSource audioSource;
	public Transform fire;
	public Transform fireSpot;
	float shotTimer;

	public override void Start()
	{
		base.Start();
		FireOff();
	}

	public override void SingleAttack(float strength)
	{
		OnStaminaConsumingMethod();
		if (weaponAmmo < bulletsConsumedPerShot)
			return;
		weaponAmmo -= bulletsConsumedPerShot;
		audioSource.Stop();
		audioSource.Play();
		fire.gameObject.SetActive(true);
		Invoke("FireOff", 0.1f);

		// The nearest hit that is not the shooter's own body.
		RaycastHit nearest = new RaycastHit();
		bool found = false;
		foreach (RaycastHit hit in Physics.RaycastAll(fireSpot.position, -fireSpot.right, range))
		{
			// The shooter's own hierarchy is skipped, and the smallest distance is kept because
			// RaycastAll returns its hits in no set order.
			if (hit.transform.root != transform.root && (!found || hit.distance < nearest.distance))
			{
				nearest = hit;
				found = true;
			}
		}
		if (found)
		{
			CharLife target = nearest.transform.root.GetComponent<CharLife>();
			if (target)
				target.TakeDamage(damage * strength, transform.root.gameObject, 0f);
		}
	}

	public override void StartAttack(float strength)
	{
		base.StartAttack(strength);
		ManualUpdate(0f);
	}

	/// <summary>
	/// While attacking, fires every shotInterval; an empty magazine asks for a reload.
	/// </summary>
	public override void ManualUpdate(float deltaTime)
	{
		// The timer counts down before the attacking check, so it runs out while the weapon is
		// idle, and StartAttack's ManualUpdate(0) then fires the first shot immediately.
		shotTimer -= deltaTime;
		if (!attacking || reloading)
			return;
		if (weaponAmmo < bulletsConsumedPerShot)
		{
			Reload();
			return;
		}
		if (shotTimer <= 0)
		{
			shotTimer = shotInterval;
			SingleAttack(attackStrength);
		}
	}

	public void FireOff()
	{
		if (fire)
			fire.gameObject.SetActive(false);
	}
}
