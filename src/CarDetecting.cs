/*
 * Each frame shows the shared enter button, aimed at a nearby car's root, or hides it. A StayCar
 * near this object comes first; failing that, an RCC car qualifies only if it moves slower than 1
 * and has no CarRacing parent.
 */
using UnityEngine;

public class CarDetecting : MonoBehaviour {
	/// <summary>
	/// Static, so the button is looked up once and shared by every instance.
	/// </summary>
	static CarEnterBtn carBtn;

	public LayerMask maskCars;
	Transform m_transform;
	GameObject m_gocarBtn;

	void Start () {
		if (carBtn == null) {
			carBtn = FindObjectOfType<CarEnterBtn> ();
		}
		m_gocarBtn = carBtn.gameObject;
	}

	void Awake () {
		m_transform = GetComponent<Transform> ();
	}

	void Update () {
		StayCar stay = StayCar.CompareDistanceToCar (m_transform.position, 2);
		if (stay) {
			if (!m_gocarBtn.activeSelf) {
				m_gocarBtn.SetActive (true);
			}
			carBtn.SetTarget (stay.transform.root);
		} else {
			RCC_CarControllerV3 cc = RCC_CarControllerV3.CompareDistanceToCar (m_transform.position, 2);
			if (cc) {
				if (cc.GetComponentInParent<Rigidbody> ().velocity.magnitude < 1) {
					if (cc.GetComponentInParent<Quest.Racing.CarRacing> () == false) {
						if (!m_gocarBtn.activeSelf) {
							m_gocarBtn.SetActive (true);
						}
						carBtn.SetTarget (cc.transform.root);
						// Returning here skips the hiding step below.
						return;
					}
				}
			}
			if (m_gocarBtn.activeSelf) {
				m_gocarBtn.SetActive (false);
			}
		}
	}

	void OnTriggerEnter (Collider col) {
	}

	void OnTriggerExit (Collider col) {
	}
}
