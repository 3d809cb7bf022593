/*
 * Sets the Animator's "MachineGunMode" bool to true on every frame. Awake caches the Animator and
 * the ThirdPersonCharacter found on the same object before any Update runs.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AttackControllAI : MonoBehaviour
    {
        private Animator anim;
        private ThirdPersonCharacter linkThirdPersonCharacter;

        // Use this for initialization
        void Awake()
        {
            linkThirdPersonCharacter = GetComponent<ThirdPersonCharacter>();
            anim = GetComponent<Animator>();

        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            anim.SetBool("MachineGunMode", true);
        }
    }

}
