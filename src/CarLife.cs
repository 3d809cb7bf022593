/*
 * Tracks a car's health and takes damage from collisions. Damage comes from impact speed and, when
 * the other body has a Rigidbody, from that body's mass. Heavy hits also spawn a short-lived
 * sparks effect. The health overrides only forward to the base class.
 */
using UnityEngine;

public class CarLife : DestroyableObject {

	bool pozhar;

	public Transform explosion;
	public Transform sparks;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}

	public override void RestoreHealth(){
		base.RestoreHealth ();
	}
	public override void RestoreHealth(float count){
		base.RestoreHealth (count);
	}

	public override void RestoreHealthPercentage(float p){
		base.RestoreHealthPercentage (p);
	}

	public override void TakeDamage(float damage){
		base.TakeDamage (damage);
	}

	public override void DestroyObject(){
		base.DestroyObject ();
	}

	void OnCollisionEnter(Collision c) {

		foreach (ContactPoint contact in c.contacts ) {

			float damage= 0;

			if (contact.otherCollider.GetComponent<Rigidbody>()) {
				// Needs a Rigidbody on this object.
				Vector3 delta = contact.otherCollider.GetComponent<Rigidbody> ().velocity - GetComponent<Rigidbody> ().velocity;
				// Relative speed times the other mass over 1000, e.g. 20 units/s against a
				// 1500-mass body gives 30 damage.
				damage = delta.magnitude * (contact.otherCollider.GetComponent<Rigidbody> ().mass)/1000f;
			} else {
				damage = GetComponent<Rigidbody> ().velocity.magnitude/2f;
			}


			TakeDamage (damage);
			if (damage > 5 && sparks) {
				Destroy (Instantiate (sparks, contact.point, sparks.rotation).gameObject, 0.5f);
			}

			// Only the first contact point is used, so each collision deals damage once.
			return;

		}

	}
}
