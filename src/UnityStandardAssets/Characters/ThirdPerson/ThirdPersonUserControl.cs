/*
 * Each physics step turns the two virtual axes into a world direction for
 * ThirdPersonCharacter.Move, with crouch and jump always false. Forward is the camera's view
 * flattened onto the ground and normalized, so tilting the camera does not slow the walk. When no
 * main camera existed at Start, world forward is used instead.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>
	/// The player's input: the virtual axes of the joystick, relative to the main camera.
	/// </summary>
	public class ThirdPersonUserControl : MonoBehaviour
	{
		private ThirdPersonCharacter m_Character;
		private Transform m_Cam;

		private void Start()
		{
			if (Camera.main != null)
			{
				m_Cam = Camera.main.transform;
			}
			m_Character = GetComponent<ThirdPersonCharacter>();
		}

		private void FixedUpdate()
		{
			float h = CrossPlatformInputManager.GetAxis("Horizontal");
			float v = CrossPlatformInputManager.GetAxis("Vertical");
			Vector3 move;
			if (m_Cam != null)
			{
				Vector3 camForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
				move = v * camForward + h * m_Cam.right;
			}
			else
			{
				move = v * Vector3.forward + h * Vector3.right;
			}
			m_Character.Move(move, false, false);
		}
	}
}
