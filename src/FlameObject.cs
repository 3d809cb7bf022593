/*
 * Burnable object that soaks up fire damage in a resistance pool before losing health. Each hit on
 * health advances the parent ChainOfPoints, and the object is destroyed once health drops below
 * zero.
 */
using UnityEngine;

public class FlameObject : MonoBehaviour, IFire
{
    [SerializeField]
    float health;
    float fireResistance;
    [SerializeField]
    float maxFireResistance;
    public float MaxFireResistance { get { return maxFireResistance; } }
    public float FireResistance { get { return fireResistance; } set { fireResistance = value; } }

    void Start()
    {
        RenewFireResistance();
    }

    public void DealFireDamage(float damage)
    {
        // Damage beyond the remaining resistance does not carry over to health: resistance 2 and
        // damage 5 leave resistance at -3 and health unchanged.
        if (fireResistance > 0)
        {
            fireResistance -= damage;
            return;
        }
        health -= damage;

        GetComponentInParent<ChainOfPoints>().NextPoint();

        if (health < 0)
        {
            Destroy(gameObject);
        }
    }

    public void RenewFireResistance()
    {
        fireResistance = maxFireResistance;
    }
}
