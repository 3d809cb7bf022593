/*
 * Melee weapon that, on each single attack, uses stamina and casts one ray from the weapon along
 * the root's facing, out to range. The first object hit with a Rigidbody and a CharLife takes
 * damage scaled by strength and gets knocked back.
 */
using UnityEngine;

public class MeeleeWeapon : Weapon
{
    public override void Start()
    {
        base.Start();
    }
    void Update()
    {
    }

    public override void SingleAttack(float strength)
    {
        OnStaminaConsumingMethod();

        Debug.DrawRay(transform.position, transform.root.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.root.forward, out hit, range))
        {
            if (hit.rigidbody != null)
            {
                CharLife opponent = hit.collider.GetComponent<CharLife>();
                if (opponent)
                {
                    opponent.TakeDamage(damage * strength, gameObject, 0.2f);
                    // The push direction is forward plus one unit up, normalized, and is scaled by
                    // 15000 times half the strength, so strength 2 gives a force of 15000.
                    hit.rigidbody.AddForce((transform.forward + Vector3.up * 1f).normalized * 15000 * (strength / 2));
                }
            }
        }
    }
    public override void StartAttack(float strength)
    {
        base.StartAttack(strength);
    }

    public override void StopAttack()
    {
        base.StopAttack();
    }
}
