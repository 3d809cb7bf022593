/*
 * Base for weapons. StartAttack and StopAttack set the attacking flag and the strength that
 * subclasses read in ManualUpdate, which is empty here, and SingleAttack only raises
 * OnStaminaConsuming. Reload only raises OnReloading, and only while reloading is false. Nothing
 * here refills weaponAmmo or sets reloading; Start only clears it.
 */
using System;
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public enum WeaponID
	{
		noWeapon,
		knife,
		pistol,
		automatic,
		shotgun,
		rocketgun,
		molotov
	}

	public WeaponID weaponID;
	public float damage = 10f;
	public float range = 2f;
	public int maxWeaponAmmo;
	public float reloadingTime = 1f;
	public float staminaConsuming;
	[HideInInspector]
	public bool reloading;
	/// <summary>
	/// Starts at 0; outside code sets it through WeaponAmmo.
	/// </summary>
	protected int weaponAmmo;
	protected bool attacking;
	protected float attackStrength = 1f;

	public int WeaponAmmo
	{
		get { return weaponAmmo; }
		set { weaponAmmo = value; }
	}

	public event Action OnReloading;
	public event Action OnStaminaConsuming;

	public virtual void Start()
	{
		reloading = false;
	}

	public void OnStaminaConsumingMethod()
	{
		if (OnStaminaConsuming != null)
			OnStaminaConsuming();
	}

	protected void Reload()
	{
		if (!reloading && OnReloading != null)
			OnReloading();
	}

	public virtual void SingleAttack(float strength)
	{
		OnStaminaConsumingMethod();
	}

	public virtual void StartAttack(float strength)
	{
		attacking = true;
		attackStrength = strength;
	}

	public virtual void StopAttack()
	{
		attacking = false;
	}

	public virtual void ManualUpdate(float deltaTime)
	{
	}
}
