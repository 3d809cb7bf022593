using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.Characters.ThirdPerson;


public class AlternativeUIController : MonoBehaviour
{
    private ThirdPersonCharacter m_Character;   // A reference to the ThirdPersonCharacter on the object
    private Transform m_Cam;                  // A reference to the main camera in the scenes transform
    private Vector3 m_CamForward;             // The current forward direction of the camera
    private Vector3 m_Move;                   // the world-relative desired move direction, calculated from the camForward and user input.
    private bool m_Jump;

    private void Start()
    {
        // get the transform of the main camera
        if (Camera.main != null)
        {
            m_Cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
        }

        // get the third person character
        m_Character = GetComponent<ThirdPersonCharacter>();
    }


    // Fixed update is called in sync with physics
    private void FixedUpdate()
    {
        // read inputs
        float h = 0;
        float v = 0;

        // Holding a touch or mouse button walks forward at full speed.
        if (Input.GetMouseButton(0))
        {
            v = 1;
        }


        // Tilt under 0.3 is treated as no steering so a hand-held device does not drift.
        if (Mathf.Abs(Input.acceleration.x) > 0.3f)
        {
            h = Input.acceleration.x;
        }

        // calculate move
        if (m_Cam != null)
        {
            // calculate camera relative direction to move:
            m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
            m_Move = v * m_CamForward + h * m_Cam.right;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            m_Move = v * Vector3.forward + h * Vector3.right;
        }

        // pass all parameters to the character control script
        m_Character.Move(m_Move, false, false);
    }
}
