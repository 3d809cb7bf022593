/*
 * Tracks health between 0 and maxHealth and raises OnHealthChanged with current and max on every
 * change. Reaching 0 through TakeDamage marks the object dead once and calls DestroyObject, which
 * by default destroys it after destroyDelay. Any heal above 0 clears the dead flag.
 */
using System;
using UnityEngine;

public class DestroyableObject : MonoBehaviour
{
	public float maxHealth = 100f;
	/// <summary>
	/// The object outlives the killing blow by this long, so others can still read its health.
	/// </summary>
	public float destroyDelay = 3f;
	float currentHealth;
	bool dead;

	public event Action<float, float> OnHealthChanged;

	public float CurrentHealth { get { return currentHealth; } }

	protected void Awake()
	{
		currentHealth = maxHealth;
	}

	protected virtual void Start()
	{
		// Set again in Start, so a maxHealth changed after Awake still fills health.
		currentHealth = maxHealth;
	}

	public virtual void RestoreHealth()
	{
		SetHealth(maxHealth);
	}

	public virtual void RestoreHealth(float count)
	{
		SetHealth(currentHealth + count);
	}

	public virtual void RestoreHealthPercentage(float p)
	{
		// p is a percentage: with maxHealth 100 and health 40, p 25 gives 65.
		SetHealth(currentHealth + maxHealth * p / 100f);
	}

	public virtual void TakeDamage(float damage)
	{
		// The dead flag keeps further hits from calling DestroyObject again.
		if (dead)
			return;
		SetHealth(currentHealth - damage);
		if (currentHealth <= 0)
		{
			dead = true;
			DestroyObject();
		}
	}

	public virtual void DestroyObject()
	{
		Destroy(gameObject, destroyDelay);
	}

	void SetHealth(float health)
	{
		currentHealth = Mathf.Clamp(health, 0, maxHealth);
		if (currentHealth > 0)
			dead = false;
		if (OnHealthChanged != null)
			OnHealthChanged(currentHealth, maxHealth);
	}
}
