/*
 * Holds a character on the ground by foot contact and moves it by the animator's root motion. Each
 * physics step reads onGraund from the first two FootPlacementData children. When both feet touch,
 * gravity is off and the body is stopped or nudged up; otherwise gravity is on. OnAnimatorMove
 * adds the animation's position and rotation change straight to the transform.
 */
using UnityEngine;

public class DZCharController : MonoBehaviour {
    private Animator m_Animator;
    private Rigidbody m_Rigidbody;
    private FootPlacementData[] foots;
    bool bothLegOnGrTrigger;

    private float graunDetectOffset = 1.0f;

    // Use this for initialization
    void Start () {
        // At least two FootPlacementData children are required, since FixedUpdate indexes 0 and 1.
        foots = GetComponentsInChildren<FootPlacementData>();
        m_Animator = GetComponentInChildren<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Animator.applyRootMotion = true;
	}
	
	void FixedUpdate () {
        if (foots[0].onGraund != 0 && foots[1].onGraund != 0) //обе ноги касаются поверхности
        {
            // Value 2 on both feet gives a small upward drift of 0.1; any other non-zero mix stops
            // the body.
            if (foots[0].onGraund == 2 && foots[1].onGraund == 2) //левая и правая ноги стоят на поверхности
            { m_Rigidbody.velocity = Vector3.up * 0.1f; }
            else
            {
                m_Rigidbody.velocity = Vector3.zero;
            }
            m_Rigidbody.useGravity = false;
        }
        else if (foots[0].onGraund == 0 || foots[1].onGraund == 0) //хотя бы одна нога без контакта
        {
            m_Rigidbody.useGravity = true;
        }

        
    }
	void FixedUpdate1 () {
        print(foots.Length);
        print(foots[0].GetCurrentFootWeight());
        print(foots[1].GetCurrentFootWeight());
        Debug.DrawLine(transform.position + transform.up * graunDetectOffset, transform.position + transform.up * graunDetectOffset - transform.up * graunDetectOffset);
        RaycastHit hitInfo;
        // Casts down from graunDetectOffset above the character, reaching 0.05 past its feet,
        // against layer mask 1 only.
        if (Physics.Raycast(transform.position + transform.up*graunDetectOffset, -transform.up, out hitInfo, graunDetectOffset + 0.05f, 1))
        {
            Vector3 targetPosition = hitInfo.point;
            Vector3 delta = targetPosition - transform.position;
            float speed = 3;
            // Snaps when 3 times the gap is under one step's length in seconds, e.g. with a 0.02
            // step, gaps under about 0.0067 snap.
            if (delta.magnitude * speed > Time.fixedDeltaTime)
            {
                m_Rigidbody.velocity = delta * speed;
            }
            else
            {
                transform.position = targetPosition;
                m_Rigidbody.velocity = Vector3.zero;
            }
            m_Rigidbody.useGravity = false;
        }
        else //персонаж не на поверхности
        {
            m_Rigidbody.useGravity = true;
        }
	}
    public void OnAnimatorMove()
    {
        transform.position += m_Animator.deltaPosition;
        transform.rotation *= m_Animator.deltaRotation;
    }
}
