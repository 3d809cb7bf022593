/*
 * Drives a humanoid character with physics and animation. Move only stores the latest input, and
 * each FixedUpdate passes it to MovePrivate. MovePrivate updates the ragdoll helper, measures
 * velocity from position change, refills and drains stamina, probes the ground, turns the body,
 * handles jumping or flight, and feeds the animator parameters. While grounded, OnAnimatorMove
 * turns root motion into rigidbody velocity; in the air, extra gravity is added as a force.
 * LateUpdate applies bone offsets for weapons and flight once per physics step and advances the
 * held weapon. Weapons come from the inventory, are parented to a hand bone and wired to the
 * reload and stamina events, and unarmed blows are raycasts that damage CharLife components.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (Animator))]
    public class ThirdPersonCharacter : MonoBehaviour
    {
        /// <summary>
        /// Position at the previous physics step; MovePrivate divides the displacement since then
        /// by fixedDeltaTime to get velocity.
        /// </summary>
        Vector3 last_pos;
        /// <summary>
        /// Turn speeds are in degrees per second; ApplyExtraTurnRotation blends between the
        /// stationary and moving values by forward amount.
        /// </summary>
        [SerializeField] float m_MovingTurnSpeed = 360;
        [SerializeField] float m_StationaryTurnSpeed = 180;
        [SerializeField] float m_JumpPower = 12f;
        [Range(1f, 4f)][SerializeField] float m_GravityMultiplier = 2f;
        [SerializeField] float m_RunCycleLegOffset = 0.2f; //specific to the character in sample assets, will need to be modified to work with others
        [SerializeField] float m_MoveSpeedMultiplier = 1f;
        /// <summary>
        /// Used as the animator speed only while grounded with nonzero input; otherwise the speed
        /// is reset to 1.
        /// </summary>
        [SerializeField] public float m_AnimSpeedMultiplier = 1f;
        [SerializeField] float m_GroundCheckDistance = 0.1f;

        Rigidbody m_Rigidbody;
        Animator m_Animator;
        bool m_IsGrounded;
        /// <summary>
        /// Copy of the inspector value, restored by HandleAirborneMovement while falling.
        /// </summary>
        float m_OrigGroundCheckDistance;
        const float k_Half = 0.5f;
        float m_TurnAmount;
        float m_ForwardAmount;
        /// <summary>
        /// Input is projected onto this plane; it is Vector3.up whenever the character is not
        /// grounded.
        /// </summary>
        Vector3 m_GroundNormal;
        float m_CapsuleHeight;
        Vector3 m_CapsuleCenter;
        CapsuleCollider m_Capsule;
        bool m_Crouching;

        GameObject m_gun;
        GameObject rocet_gun;
        GameObject pistol_gun;
        GameObject shot_gun;
        GameObject knife;

        /// <summary>
        /// Measured from transform displacement per physics step, not read from the rigidbody;
        /// flight turning and hip tilt use it.
        /// </summary>
        public Vector3 velocity = Vector3.zero;
        RagdollHelper m_ragdolThis;
        /// <summary>
        /// Standing up is refused for 2 seconds after this time.
        /// </summary>
        float lastTimeRagdoled = 0f;

        /// <summary>
        /// Animator parameter and state names; they must match the controller's names exactly.
        /// </summary>
        const string sJumpLeg = "JumpLeg";
        const string sJump = "Jump";
        const string sCrouch = "Crouch";
        const string sForward = "Forward";
        const string sTurn = "Turn";
        const string sGrounded = "Grounded";
        const string sOnGround = "OnGround";
        const string sReload = "Reload";
        const string sWeaponID = "WeaponID";
        const string sFlyMode = "FlyMode";


        /// <summary>
        /// Triggers chosen at random by Attake(1) along with the Attack bool.
        /// </summary>
        const string sKikFootType1 = "KikFootType1";
        const string sKikFootType2 = "KikFootType2";
        const string sAttack = "Attack";

        public Transform boneForWeapons;
        [HideInInspector]
        public Weapon currentWeapon;
        Inventory m_Inventory;

        bool reloading = false;
        Transform spine;
        public Weapon.WeaponID startingWeapon;

        /// <summary>
        /// While set, MakeUdar triples both the stamina cost and the damage of a blow.
        /// </summary>
        bool isSuperAttake = false;
        public LayerMask playerMask;

        /// <summary>
        /// Scales blow damage and knockback, jump velocity and the weapon's attack strength.
        /// </summary>
        public float strangthParam = 1f;

        /// <summary>
        /// Clamped to 0..staminaMaxParam every physics step; reaching 0 puts the character into
        /// ragdoll.
        /// </summary>
        public float staminaParam = 1f;
        public float staminaMaxParam = 1f;
        public bool canFly = false;

        /// <summary>
        /// Restored at the start of every physics step, so the sideways lean applied after grounded
        /// movement lasts only one step.
        /// </summary>
        Quaternion prevRotationY;
        float angleFly = 0f;

        bool isJumpPressed = false;
        /// <summary>
        /// Smoothed hip pitch in degrees, applied while airborne in fly mode.
        /// </summary>
        float turnXInFly = 0f;
        const string sDefault = "Default";
        float velAngle;

        Transform hips;
        Quaternion rotHips;
        Quaternion rotHipsNew;

        void Awake()
        {
            // Sizes are divided by the y scale so the world-space capsule is 1.8 tall; with a
            // scale of 2 the local height is 0.9.
            if (GetComponent<CapsuleCollider>() == null)
            {
                CapsuleCollider _capsule = gameObject.AddComponent<CapsuleCollider>();
                _capsule.center = new Vector3(0, .9f, 0) / transform.localScale.y;
                _capsule.radius = .3f / transform.localScale.y;
                _capsule.height = 1.8f / transform.localScale.y;
                _capsule.direction = 1;
            }

            if (GetComponent<Rigidbody>() == null)
            {
                Rigidbody _rigb = gameObject.AddComponent<Rigidbody>();
                _rigb.mass = 80f;
                _rigb.drag = 0;
                _rigb.angularDrag = 0.05f;

            }

            if (GetComponent<RagdollHelper>() == null)
            {
                gameObject.AddComponent<RagdollHelper>();
            }

            if (GetComponent<CharLife>() == null)
            {
                gameObject.AddComponent<CharLife>();
            }

            // Inventory, CharParameters and CarDetecting are added only for an enabled
            // player-controlled character; without them m_Inventory stays null and Start equips
            // nothing.
            if (GetComponent<ThirdPersonUserControl>() && GetComponent<ThirdPersonUserControl>().enabled)
            {

                if (GetComponent<Inventory>() == null)
                {
                    gameObject.AddComponent<Inventory>();
                }
                if (GetComponent<CharParameters>() == null)
                {
                    gameObject.AddComponent<CharParameters>();
                }
                if (GetComponent<CarDetecting>() == null)
                {
                    gameObject.AddComponent<CarDetecting>();
                }
            }

            prevRotationY = transform.rotation;
            last_pos = transform.position;
            m_ragdolThis = GetComponent<RagdollHelper>();
            m_Animator = GetComponent<Animator>();
            // Animation runs in the physics loop, so deltaPosition and the once-per-step bone work
            // line up with fixedDeltaTime.
            m_Animator.updateMode = AnimatorUpdateMode.AnimatePhysics;
            m_Rigidbody = GetComponent<Rigidbody>();
            // Built-in gravity is off; the only downward force added here comes from
            // HandleAirborneMovement.
            m_Rigidbody.useGravity = false;
            m_Capsule = GetComponent<CapsuleCollider>();

            m_Inventory = GetComponent<Inventory>();


            // Shrinks the capsule to 80% and raises its centre by a fifth of the new height, e.g.
            // 1.8 becomes 1.44 and the centre rises by 0.288.
            m_Capsule.height *= 0.8f;
            m_Capsule.center += Vector3.up * m_Capsule.height * 0.2f;
            m_CapsuleHeight = m_Capsule.height;
            m_CapsuleCenter = m_Capsule.center;

            // Physics may not rotate the body; rotation is changed only through the transform.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
            m_OrigGroundCheckDistance = m_GroundCheckDistance;

            spine = m_Animator.GetBoneTransform(HumanBodyBones.Spine);

            if (!boneForWeapons)
            {
                boneForWeapons = m_Animator.GetBoneTransform(HumanBodyBones.RightHand);
            }
         }
		
		/// <summary>
		/// Equips the starting weapon, which needs the inventory found in Awake.
		/// </summary>
		public void Start()
		{
            if (m_Inventory)
            {
                SetCurrentWeapon(m_Inventory.GiveWeapon(startingWeapon));
            }
        }

        /// <summary>
        /// True asks to stand up, false ragdolls. Standing is refused while the second rigidbody
        /// found in the hierarchy still moves faster than 0.3, or within 2 seconds of the last
        /// fall: ragdolled at time 10, requests before 12 are ignored. Falling costs 0.1 stamina.
        /// </summary>
        public void SetIsStandable(bool isSt)
        {

            if (isSt && m_ragdolThis.ragdolled && GetComponentsInChildren<Rigidbody>().Length > 2)
            {
                if (GetComponentsInChildren<Rigidbody>()[1].velocity.magnitude > 0.3f) return;
            }
            if (!isSt)
            {
                lastTimeRagdoled = Time.time;
                staminaParam -= 0.1f;
            } else
            {
                if(Time.time < (lastTimeRagdoled+2f)) return;
            }
            if (GetComponent<RagdollHelper>())
            {
                
                GetComponent<RagdollHelper>().ragdolled = !(isSt);
                
            }
        }

         public void TakeGun() {
            
            NextWeapon();
        }
	

        //1- удар ногой, 0 -отмена
        public void Attake(int type)
        {

            // Type 0 ends the attack, type 1 starts one; no stamina is spent here, MakeUdar pays
            // the cost when the blow lands.
            switch(type)
            {
                case 0:
                    m_Animator.SetBool(sAttack, false);
                    break;
                case 1:
                    float usth = 1f;
                    // Requires 0.025 stamina left and no clip playing on the last animator layer,
                    // so a blow cannot start over a running one.
                    if(staminaParam - 0.025f*usth < 0 || m_Animator.GetCurrentAnimatorClipInfo(m_Animator.layerCount - 1).Length > 0) return;
                    
                    // Random.Range with integers excludes 3, so each of the two kicks and the
                    // Attack bool has a one-in-three chance.
                    switch(UnityEngine.Random.Range(0,3))
                    {
                        case 0:
                            m_Animator.SetTrigger(sKikFootType1);
                            break;
                        case 1:
                            m_Animator.SetTrigger(sKikFootType2);
                            break;
                        default:
                            m_Animator.SetBool(sAttack, true);
                            break;
                    }
                    break;
            }
        }

         public void SuperAttake(int type)
        {

            switch(type)
            {
                case 0:
                    m_Animator.SetBool(sAttack, false);
                    isSuperAttake = false;
                    break;
                case 1:
                    float usth = 3f;
                    // A super attack needs 0.075 stamina to start.
                    if(staminaParam - 0.025f*usth < 0) return;
                    
                    m_Animator.SetBool(sAttack, true);
                    isSuperAttake = true;
                    break;
            }
        }

        /// <summary>
        /// Resolves one unarmed or knife blow. A knife hands the hit to the weapon and costs no
        /// stamina here; otherwise 0.025 stamina, tripled for a super attack, is spent before the
        /// raycast.
        /// </summary>
        public void MakeUdar()
        {

			if(currentWeapon == null || currentWeapon.weaponID == Weapon.WeaponID.noWeapon || currentWeapon.weaponID == Weapon.WeaponID.knife || currentWeapon.weaponID == Weapon.WeaponID.molotov)
			{
                SoundPlayer.Instance.CutAir(m_Animator.GetBoneTransform(HumanBodyBones.RightHand).transform.position);
            }
            if(currentWeapon != null && currentWeapon.weaponID == Weapon.WeaponID.knife)
            {
                currentWeapon.SingleAttack((int)strangthParam);
                return;
            }
			float usth = 1f;
			if(isSuperAttake)
				usth*=3f;
            staminaParam -= 0.025f*usth;
            // The blow reaches 1.5 units ahead and hits only the layers in playerMask.
            RaycastHit[] raycastHits = Physics.RaycastAll(transform.position + Vector3.up, transform.forward, 1.5f, playerMask.value);
			
            foreach(var hit in raycastHits) {
				// The first hit on another hierarchy with a root Rigidbody ends the loop, so a
				// blow reaches at most one target.
				if(hit.transform.root != this.transform && hit.transform.root.GetComponent<Rigidbody>() != null) {
                    if(hit.transform.root.GetComponent<CharLife>()) {
						float goKnife = 1f;
                        if(knife != null && knife.activeSelf) goKnife*=3f;
						SoundPlayer.Instance.Punch(hit.point);
                        // With strength 1, no knife and a super attack this deals 20 × 3 = 60
                        // damage.
                        hit.transform.root.GetComponent<CharLife>().TakeDamage(20*strangthParam*goKnife*usth, gameObject, 0.2f);
                        Rigidbody rb = hit.collider.GetComponent<Rigidbody>();
                        // Knockback goes to the limb's rigidbody, along forward plus up, scaled by
                        // half the strength and the attack multiplier.
                        if(rb) rb.AddForce((transform.forward+Vector3.up*1).normalized*15000*(strangthParam/2)*usth);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Adds bone offsets on top of the animated pose; it uses fixedDeltaTime because LateUpdate
        /// calls it once per physics step.
        /// </summary>
        void ManualLateUpdate() {
           
            
            
            if(this.m_ragdolThis.ragdolled == false && currentWeapon) {
                // The automatic, shotgun and rocket gun twist the spine 70° after animation. A pistol adds 35° while
                // attacking.
                if((currentWeapon.weaponID >= Weapon.WeaponID.automatic && currentWeapon.weaponID <= Weapon.WeaponID.rocketgun)) {
                    spine.Rotate(this.transform.up, 70, Space.World);
                }
                if(currentWeapon.weaponID == Weapon.WeaponID.pistol && m_Animator.GetBool(sAttack)) {
                    spine.Rotate(this.transform.up, 35, Space.World);
                }
            }
            if(canFly) {
                if(hips == null) hips = m_Animator.GetBoneTransform(HumanBodyBones.Hips);
                if(!m_IsGrounded && isJumpPressed && !m_ragdolThis.ragdolled) {
                    rotHips = hips.rotation;
                    rotHipsNew = hips.rotation;
                    // Angle between velocity and its horizontal direction, made negative when
                    // descending.
                    velAngle = Vector3.Angle(velocity, new Vector3(velocity.x, 0, velocity.z).normalized);
                    if(velocity.y < 0) { 
                        velAngle = -velAngle;
                    }
                    // Each step closes a fixedDeltaTime share of the gap to 90 minus the climb
                    // angle: level flight aims at 90°, a 30° dive at 120°.
                    turnXInFly += (90 - velAngle - turnXInFly)*Time.fixedDeltaTime;
                } else  {
                    velAngle = 0f;
                    // Without flight input the tilt decays back toward zero.
                    turnXInFly -= turnXInFly*Time.fixedDeltaTime;
                }
                if(!m_IsGrounded && !m_ragdolThis.ragdolled) m_Animator.GetBoneTransform(HumanBodyBones.Hips).Rotate(Vector3.right, turnXInFly, Space.Self);
            }

            if(currentWeapon) {
                currentWeapon.ManualUpdate(Time.fixedDeltaTime);
            }
        }

        /// <summary>
        /// Input is only stored; it is applied at the next FixedUpdate and repeats every step until
        /// Move is called again.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump) {
            mMove = move;
            mCrouch = crouch;
            mJump = jump;
        }

        private void FixedUpdate() {
            MovePrivate(mMove, mCrouch, mJump);
        }

        float lastFixedTime = 0f;
        private void LateUpdate() {
            
            // Time.fixedTime changes only when a physics step ran, so the bone offsets are applied
            // once per new pose rather than stacked over several frames.
            if(Time.fixedTime > lastFixedTime) {
                lastFixedTime = Time.fixedTime;
                if(m_ragdolThis.ragdolled == false)
                    ManualLateUpdate();
            }
        }

        Vector3 mMove;
        bool mCrouch;
        bool mJump;

        void MovePrivate(Vector3 move, bool crouch, bool jump)
        {
            
            // The ragdoll helper runs first so the ragdolled state read below is current for this
            // step.
            m_ragdolThis.ManualFixedUpdate();
            this.isJumpPressed = jump;
            transform.rotation = prevRotationY;
            velocity = (transform.position - last_pos)/(Time.fixedDeltaTime );
            last_pos = transform.position;
            // Any nonzero input asks to stand up, subject to the checks in SetIsStandable.
            if(move.magnitude > 0) SetIsStandable(true);
            if(m_ragdolThis.ragdolled == true) move = Vector3.zero;
            // Regains 1% of the maximum per second and loses 1% per unit of move.z per second;
            // move.z is still the world-space component here, as the conversion to local space
            // comes below.
            staminaParam += Time.fixedDeltaTime * 0.01f*staminaMaxParam;
            staminaParam -= Time.fixedDeltaTime * 0.01f*move.z;
            staminaParam = Mathf.Clamp(staminaParam, 0, staminaMaxParam);

            if(staminaParam <= 0)
            {
                SetIsStandable(false);
                staminaParam = 0;
            }

            if(canFly) {    
                move = transform.InverseTransformDirection(move);
                CheckGroundStatus();
                // FlyMode is on only while airborne, holding jump and above 0.1 stamina.
                m_Animator.SetBool(sFlyMode, !m_IsGrounded && jump != false && staminaParam > 0.1f);
                move = Vector3.ProjectOnPlane(move, m_GroundNormal);
                m_TurnAmount = move.x;
                m_ForwardAmount = move.z;
                ApplyExtraTurnRotation();
                if(jump && staminaParam > 0.1f) {
                    
                    // Takeoff from the ground adds 5 upward; each step then adds 0.3 up, move.z up
                    // and 1 forward as velocity change, capped at speed 20, and drains 0.05
                    // stamina per second.
                    if(m_IsGrounded) m_Rigidbody.AddForce(Vector3.up*5f, ForceMode.VelocityChange);
                    m_Rigidbody.AddForce((Vector3.up*0.3f + Vector3.up*move.z + transform.forward)*1f, ForceMode.VelocityChange);
                    Vector3 vel = m_Rigidbody.velocity;
                    if (vel.magnitude > 20) m_Rigidbody.velocity = m_Rigidbody.velocity.normalized*20;
                    staminaParam -= Time.fixedDeltaTime * 0.05f;
                }
            } else {
                move = transform.InverseTransformDirection(move);
                CheckGroundStatus();
                

                move = Vector3.ProjectOnPlane(move, m_GroundNormal);
                m_TurnAmount = move.x;
                m_ForwardAmount = move.z;
                ApplyExtraTurnRotation();
                
            }

            
            if (m_IsGrounded)
            {
                // While flight is possible the grounded jump is suppressed, since jump lifts off
                // through the force above; below 0.1 stamina the normal jump applies.
                if (canFly) {
                    if(staminaParam > 0.1f)
                        HandleGroundedMovement(crouch, false);
                        else HandleGroundedMovement(crouch, jump);
                } else {
                    HandleGroundedMovement(crouch, jump);
                }
                // Stored before the lean, so the lean is undone when this rotation is restored
                // next step.
                prevRotationY = transform.rotation;
                // Leans into turns while moving forward: turn 0.5 at forward 1 tilts by -5
                // degrees.
                if(m_ForwardAmount > 0.2f)
                    transform.Rotate(Vector3.forward, -m_TurnAmount*m_ForwardAmount*10, Space.Self);
                
            }
            else
            {
                HandleAirborneMovement();
            }

            

            UpdateAnimator(move);
        }

        void UpdateAnimator(Vector3 move)
        {
             
            
            if(currentWeapon != null){
                m_Animator.SetFloat(sWeaponID, (float)currentWeapon.weaponID);
                    if(currentWeapon.reloading)
                        m_Animator.SetBool(sReload, true);
                    else
                        m_Animator.SetBool(sReload, false); 
            }
            
            
            
            m_Animator.SetFloat(sForward, m_ForwardAmount, 0.1f, Time.fixedDeltaTime);
            // Turn is fed only when forward is nearly zero, so turning on the spot animates and
            // turning while running does not.
            if(m_ForwardAmount < 0.1f && m_ForwardAmount > -0.1f) {
                m_Animator.SetFloat(sTurn, m_TurnAmount, 0.1f, Time.fixedDeltaTime);
            } else {
                m_Animator.SetFloat(sTurn, 0, 0.1f, Time.fixedDeltaTime);
            }
            
            m_Animator.SetBool(sCrouch, false);
            m_Animator.SetBool(sOnGround, m_IsGrounded);

            if (!m_IsGrounded)
            {
                m_Animator.SetFloat(sJump, m_Rigidbody.velocity.y);
            }

            // calculate which leg is behind, so as to leave that leg trailing in the jump animation
            // (This code is reliant on the specific run cycle offset in our animations,
            // and assumes one leg passes the other at the normalized clip times of 0.0 and 0.5)
             
            AnimatorStateInfo stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
            // Example: normalizedTime 1.4 plus offset 0.2 gives 0.6, which is past half, so
            // jumpLeg is minus the forward amount.
            float runCycle =  Mathf.Repeat(
                stateInfo.normalizedTime + m_RunCycleLegOffset, 1);
            float jumpLeg = (runCycle < k_Half ? 1 : -1) * m_ForwardAmount;
            if (m_IsGrounded)
            {
                m_Animator.SetFloat(sJumpLeg, jumpLeg);
            }

            // the anim speed multiplier allows the overall speed of walking/running to be tweaked in the inspector,
            // which affects the movement speed because of the root motion.
            if (m_IsGrounded && move.magnitude > 0)
            {
                m_Animator.speed = m_AnimSpeedMultiplier;
            }
            else
            {
                
                // don't use that while airborne
                m_Animator.speed = 1;
            }
        }

        /// <summary>
        /// Skipped while flying with jump held and stamina left. The force is gravity times the
        /// multiplier minus one; with the default 2 it equals one Physics.gravity, the only gravity
        /// since the rigidbody's own is off.
        /// </summary>
        void HandleAirborneMovement()
        {
            // apply extra gravity from multiplier:
            if(m_IsGrounded || (canFly && isJumpPressed && staminaParam > 0.0f)) return;
            Vector3 extraGravityForce = (Physics.gravity*m_GravityMultiplier) - Physics.gravity;
            m_Rigidbody.AddForce(extraGravityForce);

            // While rising the check distance stays tiny so the character is not counted as
            // grounded right after takeoff.
            m_GroundCheckDistance = m_Rigidbody.velocity.y < 0 ? m_OrigGroundCheckDistance : 0.01f;
        }


        /// <summary>
        /// A jump needs jump without crouch and the base layer in the state named Grounded.
        /// </summary>
        void HandleGroundedMovement(bool crouch, bool jump)
        {
            
            // check whether conditions are right to allow a jump:
            if (jump == true && !crouch)
            {
                // jump!
                if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName(sGrounded))
                {
                    // Vertical speed is set, not added: power 12 and strength 1 give an upward
                    // speed of 12.
                    m_Rigidbody.velocity = new Vector3(m_Rigidbody.velocity.x, m_JumpPower*strangthParam, m_Rigidbody.velocity.z);
                    
                    
                    // Root motion is switched off so OnAnimatorMove does not overwrite the jump
                    // velocity this step.
                    m_IsGrounded = false;
                    m_Animator.applyRootMotion = false;
                    
                    m_GroundCheckDistance = 0.1f;
                }
            }
        }


        /// <summary>
        /// Lerp clamps forward to 0..1: forward 0.5 gives 270 degrees per second with the defaults,
        /// and backward input uses the stationary speed.
        /// </summary>
        void ApplyExtraTurnRotation()
        {
            // help the character turn faster (this is in addition to root rotation in the animation)
            float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
            if(canFly && isJumpPressed && velocity.magnitude > 3f) {
                // In fast flight the body turns around a point 1.5 ahead along its velocity, so it
                // swings its position instead of spinning in place.
                transform.RotateAround(transform.position + velocity.normalized*1.5f, Vector3.up,
                m_TurnAmount*turnSpeed*Time.fixedDeltaTime);
            }
            else transform.Rotate(0, m_TurnAmount*turnSpeed*Time.fixedDeltaTime, 0);
            
            prevRotationY = transform.rotation;
        }


        /// <summary>
        /// Only while grounded, the animation's displacement over one physics step becomes the
        /// rigidbody velocity, vertical part included; airborne velocity is left to physics.
        /// </summary>
        public void OnAnimatorMove()
        {
            // we implement this function to override the default root motion.
            // this allows us to modify the positional speed before it's applied.
            if (m_IsGrounded && Time.fixedDeltaTime > 0)
            {
                Vector3 v = (m_Animator.deltaPosition*m_MoveSpeedMultiplier)/Time.fixedDeltaTime;
                m_Rigidbody.velocity = v;
            }
        }

        /// <summary>
        /// In-place exchange sort by hit distance, ascending by default. The descending branch also
        /// swaps equal distances, so equal hits may change order.
        /// </summary>
        void SortRaycastHit(RaycastHit[] arrays, bool increase = true)
        {
            if(increase) {
                for(int m = 0; m < arrays.Length-1; m++){
                    for(int n = m + 1; n < arrays.Length; n++){
                        if(arrays[m].distance > arrays[n].distance){
                            RaycastHit temp = arrays[m];
                            arrays[m] = arrays[n];
                            arrays[n] = temp;
                        }
                    }
                }
            } else {
                for(int m = 0; m < arrays.Length-1; m++){
                    for(int n = m + 1; n < arrays.Length; n++){
                        if(arrays[m].distance <= arrays[n].distance){
                            RaycastHit temp = arrays[m];
                            arrays[m] = arrays[n];
                            arrays[n] = temp;
                        }
                    }
                }
            }

        }
        

        float distToGround;
        public LayerMask groundMask;
        /// <summary>
        /// Casts from 1 unit above the pivot down 1.1, reaching 0.1 below it. The distance minus 1
        /// is the pivot's height above the ground, negative when the ground is above the pivot.
        /// </summary>
        void CheckGroundStatus()
        {
            RaycastHit m_RayHit = new RaycastHit();
            float rayCastDistance = 1.1f;
            bool isRayhit = false;


            RaycastHit[] raycastHits = Physics.RaycastAll(transform.position + Vector3.up, Vector3.down, rayCastDistance, groundMask);
            // RaycastAll returns hits in no set order, so they are sorted nearest first before
            // taking the first hit outside this character's own hierarchy.
            SortRaycastHit(raycastHits);

            foreach(var hit in raycastHits) {
                if((hit.transform.root != this.transform)) {
                    m_RayHit = hit;
                    distToGround = (m_RayHit.distance-1);
                    isRayhit = true;
                    break;
                }
            }
            if(!isRayhit) {
                distToGround = 0.2f;
            }

            // Since a hit can be at most 0.1 below the pivot, any hit counts as grounded; a miss
            // sets 0.2 and counts as airborne.
            if(distToGround < 0.2f) {
                m_GroundNormal = m_RayHit.normal;
                m_IsGrounded = true;
                if(!m_Animator.applyRootMotion) m_Animator.applyRootMotion = true;
                
            } else {
                m_IsGrounded = false;
                m_GroundNormal = Vector3.up;
                if(m_Animator.applyRootMotion) m_Animator.applyRootMotion = false;
            }

            if(m_IsGrounded && distToGround != 0)
            {
                // Snaps the pivot to the ground at up to 3 units per second: a 0.05 gap closes at
                // once, a larger one moves 0.06 per step at 50 Hz.
                if(Mathf.Abs(distToGround) < Time.fixedDeltaTime*3f) transform.position += Vector3.down*distToGround;
                else transform.position += Vector3.down*distToGround/Mathf.Abs(distToGround)*Time.fixedDeltaTime*3f;
            }
            
        }

        /// <summary>
        /// Asks the inventory for the weapon after the current one, returns the current ammo, then
        /// swaps the held object.
        /// </summary>
        public void NextWeapon() {
            Weapon weap = m_Inventory.NextWeapon(currentWeapon.weaponID);
            
            DestroyCurrentWeapon();
            SetCurrentWeapon(weap);
        }
		
		//убиваем текущее оружие
        void DestroyCurrentWeapon() {
            m_Inventory.AddBullets(currentWeapon.weaponID, currentWeapon.WeaponAmmo);
            currentWeapon.OnReloading -= ReloadHandler;
            GameObject.Destroy(currentWeapon.gameObject);
            
        }
		
		//создаём новое оружие у руки
        void SetCurrentWeapon(Weapon weapon) {

            // Works on a fresh copy, parented to the weapon bone, so the inventory's object is
            // never moved or destroyed.
            GameObject weaponGO = Instantiate(weapon.gameObject);
            currentWeapon = weaponGO.GetComponent<Weapon>();
            currentWeapon.OnReloading += ReloadHandler;
            currentWeapon.OnStaminaConsuming += ConsumeStamina;
            currentWeapon.transform.SetParent(boneForWeapons);
            currentWeapon.transform.localPosition = Vector3.zero;
            currentWeapon.transform.localRotation = new Quaternion(0,0,0,0);

            // Loads up to a full magazine from the inventory's reserve.
            currentWeapon.WeaponAmmo = m_Inventory.TakeBullets(currentWeapon.weaponID, currentWeapon.maxWeaponAmmo);
            // Pushes the new WeaponID to the animator at once instead of waiting for the next
            // physics step.
            UpdateAnimator(Vector3.zero);
        }

        void ConsumeStamina() {
            staminaParam -= currentWeapon.staminaConsuming;
        }

        void ReloadHandler() {
            StartCoroutine(ReloadWeapon());
        }

        //освобождаем в случае смерти
        void OnDestroy()
        {
            if (currentWeapon)
            {
                currentWeapon.OnReloading -= ReloadHandler;
                currentWeapon.OnStaminaConsuming -= ConsumeStamina;
            }
        }
		
		//переключение магазинов
        public IEnumerator ReloadWeapon() {
        
            reloading = true;
            currentWeapon.reloading = true;
            Weapon reloadingWeapon = currentWeapon;
            // The reference is taken before waiting so the check after the wait can tell whether
            // the weapon was switched meanwhile.
            yield return new WaitForSeconds(currentWeapon.reloadingTime);
            // A weapon switched in meanwhile keeps the rounds it was loaded with.
            if (reloadingWeapon == currentWeapon)
                currentWeapon.WeaponAmmo = m_Inventory.TakeBullets(currentWeapon.weaponID, currentWeapon.maxWeaponAmmo);
            reloading = false;
            currentWeapon.reloading = false;
        
        }

        /// <summary>
        /// Armed, the weapon starts its attack with the character's strength and the animator plays
        /// the attack pose until StopAttake.
        /// </summary>
        public void Attake()
		{
			// Unarmed, it goes to the kick and punch attack.
			if(currentWeapon.weaponID == Weapon.WeaponID.noWeapon) {
				Attake(1);
				return;
			}
            currentWeapon.StartAttack(strangthParam);
			m_Animator.SetBool(sAttack, true);
			
            
        }

        /// <summary>
        /// Unarmed, this cancels the kick and punch; armed, it stops the weapon and clears the
        /// attack pose.
        /// </summary>
        public void StopAttake()
        {
			if(currentWeapon.weaponID == Weapon.WeaponID.noWeapon) {
				Attake(0);
				return;
			}
            currentWeapon.StopAttack();
			m_Animator.SetBool(sAttack, false);
			
        }
    }
}
