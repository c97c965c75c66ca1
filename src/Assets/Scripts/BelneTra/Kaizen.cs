/*
 * Drives one playable fighter in a Unity 2D scene. Start resets runtime state, fills the base
 * class's tuning through three setup methods, then asks for the idle state. SetPlayerState checks
 * the element gauge before any attack, reshapes the BoxCollider2D for each state, fires animator
 * triggers and records m_fPrevStateFrame. The four special-move handlers measure elapsed frames
 * from that record to split each move into start-up, active and recovery windows. In the active
 * window each special spends gauge once, guarded by m_bAttackEnabled, may spawn projectile
 * prefabs, and scans an overlap box on every call, while FixedUpdateXAxisManagement picks
 * horizontal handling per state and pushes the up special upward.
 */
using UnityEngine;
using System.Collections.Generic;
using ProjectileBase.Kaizen_Stand;
using ProjectileBase.Kaizen_Down;
using ProjectileBase.Kaizen_Up;
using ProjectileBase.Kaizen_Jump;

namespace BelneTra
{
    /// <summary>
    /// Subclass of CharacterBase that supplies this fighter's numbers and overrides state entry,
    /// horizontal movement and the four special-move handlers; fields and helpers such as
    /// m_fCurrentFrame, m_sDamageData and AttackContactWithCollider are not declared here and come
    /// from CharacterBase.
    /// </summary>
    public class Kaizen : CharacterBase
    {
        /// <summary>
        /// Frames to wait after the up special's start-up ends before its first particle spawns;
        /// with the 16-frame start-up set in FrameDataSetup, the first spawn comes 24 frames after
        /// the state began.
        /// </summary>
        private const float c_fUpSpecialStartUpDelay = 8.0f;
        /// <summary>
        /// Gap in frames between later up-special particles; each spawn needs m_fCurrentFrame to be
        /// at least this far past the previous spawn.
        /// </summary>
        private const float c_fUpSpecialInstatiateFrameIncrement = 4.0f;
        /// <summary>
        /// Upward force applied on each physics step of the up special before its start-up window
        /// ends; FixedUpdateXAxisManagement and ProcessUpSpecialState read the same frame windows,
        /// so the force phases line up with the hit windows.
        /// </summary>
        private const float c_fUpSpecialUpVelocityWarmUp = 2950.0f;
        /// <summary>
        /// Strongest upward force, applied during the up special's active window.
        /// </summary>
        private const float c_fUpSpecialUpVelocityPush = 4150.0f;
        /// <summary>
        /// Weaker upward force, applied after the active window for as long as the state lasts.
        /// </summary>
        private const float c_fUpSpecialUpVelocityCalm = 810.0f;
        /// <summary>
        /// Fraction of the object's local y scale added above its position to place up-special
        /// particles; a y scale of 3 raises the spawn point by 1 unit.
        /// </summary>
        private const float c_fUpSpecialHeightUpwardAdjust = 1.0f / 3.0f;

        /// <summary>
        /// Prefabs spawned by the specials; each must carry the matching Projectile_Kaizen
        /// component, because GetComponent returns null otherwise and the Initialize call that
        /// follows would throw.
        /// </summary>
        public GameObject m_pFStandSpecial;
        public GameObject m_pFDownSpecial;
        public GameObject m_pFUpSpecial;
        public GameObject m_pFJumpSpecial;
        /// <summary>
        /// Clip that SetPlayerState swaps into the AudioSource when the up special starts.
        /// </summary>
        public AudioClip m_SFXUpSpecial;

        /// <summary>
        /// Frame at which the last up-special particle spawned; compared with the start of the
        /// current active window to tell whether this use has spawned one yet.
        /// </summary>
        private float m_fPrevUpParticleFrame;

        // Use this for initialization
        // Unique Initialization
        void Start()
        {
            // Unity calls Start once before the first frame update. Instance is set first because
            // SetPlayerState, called at the end, reaches the collider through Instance.
            Instance = this;

            // Each Start begins with an empty list of injured IDs.
            m_lstInjuredIDs = new List<int>();

            // The Animator is cached here; SetPlayerState calls SetTrigger on it whenever an
            // attack or special state is entered.
            m_Animator = GetComponent<Animator>();
            // Resources.Load returns null when nothing exists at the path, and the as cast then
            // leaves the font null rather than throwing.
            m_GSHealthFont.font = Resources.Load(c_szGUIFontLoadPath) as Font;

            // Because ePSIdle is stored directly, the SetPlayerState(ePSIdle) call at the end sees
            // no change and returns true without touching the collider or m_fPrevStateFrame.
            m_PlayState = eCharacterState.ePSIdle;
            m_fCurrentFrame = 0.0f;
            m_fPrevStateFrame = 0.0f;
            m_fAilmentBeginTick = 0.0f;
            m_fPrevElementalAttackFrame = 0.0f;
            m_fFaintBeginFrame = 0.0f;
            m_fElementGauge = 0.0f;
            m_fDizzyValue = 0.0f;
            // The character starts facing right, so the specials use their positive x spawn
            // offsets until facing changes.
            m_bFaceRight = true;
            m_bLaunchJump = false;

            // The damage data is reset and then stamped with this character's input ID as its
            // owner.
            m_sDamageData.Initialize();
            m_sDamageData.i_sDOwnerID = m_iInputID;

            m_AilmentStatus = ProjectileBase.eAilment.eAilNA;

            // Zero stays below the first up special's active start, which is at least 16, so the
            // first use takes the delayed first-spawn path.
            m_fPrevUpParticleFrame = 0.0f;

            // Order matters: stats, then frame windows, then attack data and costs, all set before
            // any state change reads them; CharacterStatSetup also fills the remaining mid-air
            // jump count from its own maximum.
            CharacterStatSetup();
            FrameDataSetup();
            AttackDataSetup();

            SetPlayerState(eCharacterState.ePSIdle);
        }

        /// <summary>
        /// Runs each physics step and picks the horizontal routine for the current state: halting
        /// for grounded states that stand still, the walking routine for ePSWalk, the air routine
        /// for airborne states and the injured routine for ePSInjured. States not listed leave
        /// velocity untouched.
        /// </summary>
        protected override void FixedUpdateXAxisManagement()
        {
            switch (m_PlayState)
            {
                case eCharacterState.ePSIdle:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSWalk:
                    CalculateGroundedHorizontalVelocity();
                    break;
                case eCharacterState.ePSGuard:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuck:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSJumpPrep:
                    // Jump prep leaves velocity alone and only feeds the animator the absolute
                    // horizontal speed, so a body moving left still reports a positive value.
                    m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
                    break;
                case eCharacterState.ePSJump:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSInjured:
                    CalculateInjuredHorizontalVelocity();
                    break;
                case eCharacterState.ePSStandAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuckAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSUpAttack:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSJumpAttack:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSStandSpecial:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSDuckSpecial:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSUpSpecial:
                    // Elapsed frames since entering the state choose the force: with start-up 16
                    // and active 39, elapsed 0 to 15 gets the warm-up force 2950, 16 to 55 the
                    // push force 4150, and 56 onward the calm force 810. The force runs along
                    // transform.up, so a rotated object is pushed along its own up axis.
                    CalculateGroundedHaltingHorizontalVelocity();
                    if(m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp))
                    {
                        if(m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive))
                        {
                            GetComponent<Rigidbody2D>().AddForce(transform.up * c_fUpSpecialUpVelocityCalm);
                        }
                        else
                        {
                            GetComponent<Rigidbody2D>().AddForce(transform.up * c_fUpSpecialUpVelocityPush);
                        }
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().AddForce(transform.up * c_fUpSpecialUpVelocityWarmUp);
                    }
                    break;
                case eCharacterState.ePSJumpSpecial:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSFaint:
                    // Faint starts with the injured routine and switches to halting once
                    // c_fFaintingProcessFrameCount frames have passed since m_fFaintBeginFrame,
                    // which SetPlayerState records on entering ePSFaint.
                    if (m_fCurrentFrame >= (m_fFaintBeginFrame + c_fFaintingProcessFrameCount))
                    {
                        CalculateGroundedHaltingHorizontalVelocity();
                    }
                    else
                    {
                        CalculateInjuredHorizontalVelocity();
                    }
                    break;
                case eCharacterState.ePSLanding:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSMidAirJumping:
                    CalculateAirHorizontalVelocity();
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Acts only when the target differs from the current state. Attack and special targets
        /// first compare the element gauge with that move's cost; a shortfall calls
        /// EnergyFailAttackAttempt and returns false with state, frame stamp and collider
        /// unchanged. Otherwise the collider is reshaped, attacks fire an animator trigger, and the
        /// state and its start frame are stored. Returns true both on success and when already in
        /// the target state.
        /// </summary>
        protected override bool SetPlayerState(eCharacterState a_State)
        {
            if (m_PlayState != a_State)
            {
                switch (a_State)
                {
                    case eCharacterState.ePSIdle:
                        // box is declared in this section, but its scope is the whole switch
                        // block, so later sections reuse the name and assign it before use.
                        BoxCollider2D box = Instance.GetComponent<BoxCollider2D>();
                        // Each state sets both offset and size, so no shape from a previous state
                        // survives a change.
                        box.offset = new Vector2(0.0625f, 0.125f);
                        box.size = new Vector2(0.5625f, 1.0f);
                        break;
                    case eCharacterState.ePSWalk:
                        // Entering walk stamps the footstep frame, so footstep timing counts from
                        // the start of the walk.
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.125f);
                        box.size = new Vector2(0.59375f, 1.0f);
                        break;
                    case eCharacterState.ePSGuard:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.125f, 0.125f);
                        box.size = new Vector2(0.625f, 1.0f);
                        break;
                    case eCharacterState.ePSDuck:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.0f);
                        box.size = new Vector2(0.5625f, 0.625f);
                        break;
                    case eCharacterState.ePSJumpPrep:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.125f, 0.125f);
                        box.size = new Vector2(0.6875f, 0.75f);
                        break;
                    case eCharacterState.ePSJump:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, 0.125f);
                        box.size = new Vector2(0.5f, 1.0f);
                        break;
                    case eCharacterState.ePSInjured:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, 0.125f);
                        box.size = new Vector2(0.6875f, 1.0f);
                        break;
                    case eCharacterState.ePSStandAttack:
                        // Normal attacks cost 0 in AttackDataSetup, so any gauge of zero or more
                        // passes; specials cost 10, so a gauge of 9.5 fails and the character
                        // stays in its current state.
                        if (m_fElementGauge < m_fEleCostStandAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.0625f);
                        box.size = new Vector2(0.625f, 0.6875f);
                        // All four normal attacks share the Standard Attack trigger and all four
                        // specials share Special Attack, so the trigger alone does not tell the
                        // moves apart.
                        m_Animator.SetTrigger("Standard Attack");
                        break;
                    case eCharacterState.ePSDuckAttack:
                        if (m_fElementGauge < m_fEleCostDuckAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, 0.0f);
                        box.size = new Vector2(0.625f, 0.5625f);
                        m_Animator.SetTrigger("Standard Attack");
                        break;
                    case eCharacterState.ePSUpAttack:
                        if (m_fElementGauge < m_fEleCostUpAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.0f);
                        box.size = new Vector2(1.0625f, 0.5625f);
                        m_Animator.SetTrigger("Standard Attack");
                        break;
                    case eCharacterState.ePSJumpAttack:
                        if (m_fElementGauge < m_fEleCostJumpAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, -0.0625f);
                        box.size = new Vector2(0.625f, 1.3125f);
                        m_Animator.SetTrigger("Standard Attack");
                        break;
                    case eCharacterState.ePSStandSpecial:
                        if (m_fElementGauge < m_fEleCostStandSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, 0.0625f);
                        box.size = new Vector2(0.625f, 1.0f);
                        m_Animator.SetTrigger("Special Attack");
                        break;
                    case eCharacterState.ePSDuckSpecial:
                        if (m_fElementGauge < m_fEleCostDuckSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.0f);
                        box.size = new Vector2(0.5625f, 0.5f);
                        m_Animator.SetTrigger("Special Attack");
                        break;
                    case eCharacterState.ePSUpSpecial:
                        if (m_fElementGauge < m_fEleCostUpSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0f, 0.0625f);
                        box.size = new Vector2(0.5625f, 1.0f);
                        // Stopping before swapping the clip makes the up-special sound start from
                        // its beginning even if another clip was already playing.
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXUpSpecial;
                        GetComponent<AudioSource>().Play();
                        m_Animator.SetTrigger("Special Attack");
                        break;
                    case eCharacterState.ePSJumpSpecial:
                        if (m_fElementGauge < m_fEleCostJumpSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.125f);
                        box.size = new Vector2(0.625f, 1.0f);
                        m_Animator.SetTrigger("Special Attack");
                        break;
                    case eCharacterState.ePSLanding:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, 0.0f);
                        box.size = new Vector2(0.5625f, 0.5f);
                        break;
                    case eCharacterState.ePSMidAirJumping:
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(-0.125f, 0.125f);
                        box.size = new Vector2(0.625f, 1.0f);
                        break;
                    case eCharacterState.ePSFaint:
                        // The faint start frame drives the timing switch in
                        // FixedUpdateXAxisManagement.
                        m_fFaintBeginFrame = m_fCurrentFrame;
                        box = Instance.GetComponent<BoxCollider2D>();
                        box.offset = new Vector2(0.0625f, -0.125f);
                        box.size = new Vector2(1.25f, 0.5625f);
                        break;
                    default:
                        break;
                }
                // These run after the switch, so a rejected attack, which has already returned,
                // leaves m_PlayState and m_fPrevStateFrame as they were. m_fPrevStateFrame is the
                // zero point for every start-up, active and recovery window in the special
                // handlers.
                m_PlayState = a_State;
                m_fPrevStateFrame = m_fCurrentFrame;
                // Runs on every real state change, as it also does in each special once its active
                // window ends.
                TurnOffHitDetection();
            }
            return true;
        }

        // Special Processings
        protected override void ProcessStandSpecialState()
        {
            // Elapsed frames since m_fPrevStateFrame split the move: with start-up 3, active 6 and
            // recovery 4, elapsed 0 to 2 does nothing, 3 to 9 is active, 10 to 13 turns hit
            // detection off, and from 14 the state returns to walk or idle. Leaving the ground at
            // any elapsed frame calls BeginFalling instead.
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp))
                {
                    if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive))
                    {
                        TurnOffHitDetection();

                        if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery))
                        {
                            // The result of CheckDirectionFacing picks walk or idle, and
                            // ReadGroundedInput then reads input from that new state in the same
                            // call.
                            if (CheckDirectionFacing() == true)
                                SetPlayerState(eCharacterState.ePSWalk);
                            else
                                SetPlayerState(eCharacterState.ePSIdle);
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        // Once Instance only
                        if (m_bAttackEnabled == false)
                        {
                            // Stand special damage data is all zero with a zero-size box, so the
                            // body scan covers only a point at the hitbox position; the move's
                            // power goes to the projectile through Initialize.
                            m_sDamageData = m_sDStandSpecial;

                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            // Instantiate Projectile
                            if (m_bFaceRight)
                            {
                                // Spawns 0.625 units ahead on the facing side at the same height,
                                // with z forced to 0. Initialize gets the owner input ID,
                                // elemental power times the ailment multiplier (140 × 1 = 140 with
                                // a multiplier of 1) and the facing flag.
                                GameObject TempProjectileObject = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x + 0.625f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Stand>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), m_bFaceRight);
                                
                            }
                            else
                            {
                                GameObject TempProjectileObject = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x - 0.625f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Stand>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), m_bFaceRight);
                            }

                            // Each special costs 10 from a maximum of 135, so a full gauge without
                            // regeneration allows 13 uses; the 14th finds 5 left and fails the
                            // check in SetPlayerState.
                            m_fElementGauge -= m_fEleCostStandSpecial;
                            // Stamps the frame of the latest elemental attack; every special does
                            // this at the moment it charges the gauge.
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        // The area is centered on the hitbox transform's world position, with the
                        // damage data width and height as full extents; for the up special, 1.25
                        // by 1.3125 around (x, y) gives corners (x − 0.625, y − 0.65625) and (x +
                        // 0.625, y + 0.65625). Only colliders on m_LMHitLayer count.
                        Collider2D[] Col = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                (int)m_LMHitLayer);

                        if (Col != null)
                        {
                            for (int i = 0; i < Col.Length; i++)
                            {
                                // The scan repeats on every active frame, so the same collider can
                                // reach AttackContactWithCollider more than once per use; every
                                // special here passes true as the second argument.
                                AttackContactWithCollider(Col[i], true);
                            }
                        }
                    }
                }
            }
            else
            {
                // Unlike the up special, this move cannot continue once the character is off the
                // ground.
                BeginFalling();
            }
        }

        /// <summary>
        /// Same frame-window scheme as the stand special, with start-up 23, active 53 and recovery
        /// 4: active from elapsed 23 to 76, hit detection off from 77, and a return to walk or idle
        /// from 81.
        /// </summary>
        protected override void ProcessDuckingSpecialState()
        {
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp))
                {
                    if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive))
                    {
                        TurnOffHitDetection();

                        if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery))
                        {
                            if (CheckDirectionFacing() == true)
                                SetPlayerState(eCharacterState.ePSWalk);
                            else
                                SetPlayerState(eCharacterState.ePSIdle);
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        // Once Instance only
                        if (m_bAttackEnabled == false)
                        {
                            // Instantiate Projectile
                            if (m_bFaceRight)
                            {
                                // Spawns 1.125 units (1.5 − 0.375) ahead and 0.75 below the
                                // character. This Initialize takes facing before power, the
                                // reverse of the stand projectile's order.
                                GameObject TempProjectileObject = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x + 1.5f - 0.375f, Instance.transform.position.y - 0.75f, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()));
                            }
                            else
                            {
                                GameObject TempProjectileObject = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x - (1.5f - 0.375f), Instance.transform.position.y - 0.75f, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Down>().Initialize(m_iInputID, m_bFaceRight, (m_fElementAtkPower * getElementalAttackAilmentMultiplier()));
                            }

                            // Here the damage data is set after the spawn; the projectile
                            // arguments do not read it, so the order makes no difference to the
                            // projectile.
                            m_sDamageData = m_sDDuckSpecial;

                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            m_fElementGauge -= m_fEleCostDuckSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        Collider2D[] Col = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                (int)m_LMHitLayer);

                        if (Col != null)
                        {
                            for (int i = 0; i < Col.Length; i++)
                            {
                                AttackContactWithCollider(Col[i], true);
                            }
                        }
                    }
                }
            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// There is no grounded check, so the move carries on while FixedUpdateXAxisManagement
        /// pushes the body upward. With start-up 16, active 39 and recovery 5, the active window is
        /// elapsed 16 to 55, and from 61 the state always goes to walk or idle with
        /// ReadGroundedInput, even if the body is still airborne.
        /// </summary>
        protected override void ProcessUpSpecialState()
        {
            if (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp))
            {
                if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive))
                {
                    TurnOffHitDetection();

                    if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery))
                    {
                        if (CheckDirectionFacing() == true)
                            SetPlayerState(eCharacterState.ePSWalk);
                        else
                            SetPlayerState(eCharacterState.ePSIdle);
                        ReadGroundedInput();
                    }
                }
                else
                {
                    // Once Instance only
                    if (m_bAttackEnabled == false)
                    {
                        // The only special here with its own body hitbox: a real box, the wind
                        // element and a chance of the dizzy ailment.
                        m_sDamageData = m_sDUpSpecial;

                        m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                        // The gauge is charged once per use without any projectile; the particles
                        // below are spawned separately.
                        m_fElementGauge -= m_fEleCostUpSpecial;
                        m_fPrevElementalAttackFrame = m_fCurrentFrame;
                        m_iNumAttacksPerformed++;

                        m_bAttackEnabled = true;
                    }

                    Collider2D[] Col = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                (int)m_LMHitLayer);

                    if (Col != null)
                    {
                        for (int i = 0; i < Col.Length; i++)
                        {
                            AttackContactWithCollider(Col[i], true);
                        }
                    }

                    // Particle pacing: if the last particle spawned before this use's active
                    // window, the first waits until elapsed 24 (16 + 8), and later ones follow
                    // every 4 frames. With whole-frame steps that gives spawns at 24, 28 and so on
                    // up to 52, eight in all, because 56 falls in recovery.
                    if (m_fPrevUpParticleFrame < (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp))
                    {
                        if (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + c_fUpSpecialStartUpDelay))
                        {
                            // Particles spawn at the character's x, raised by a third of its y
                            // scale.
                            GameObject TempProjectileObject = Instantiate(m_pFUpSpecial, new Vector3(Instance.transform.position.x, Instance.transform.position.y + (gameObject.transform.localScale.y * c_fUpSpecialHeightUpwardAdjust), 0.0f), Instance.transform.rotation) as GameObject;
                            // The first particle gets 0.5 as its first argument and a random value
                            // in [0, 1]; float Random.Range includes both ends.
                            TempProjectileObject.GetComponent<Projectile_Kaizen_Up>().Initialize(0.5f, UnityEngine.Random.Range(0.0f, 1.0f));
                            m_fPrevUpParticleFrame = m_fCurrentFrame;
                        }
                    }
                    else
                    {
                        if (m_fCurrentFrame >= (m_fPrevUpParticleFrame + c_fUpSpecialInstatiateFrameIncrement))
                        {
                            GameObject TempProjectileObject = Instantiate(m_pFUpSpecial, new Vector3(Instance.transform.position.x, Instance.transform.position.y + (gameObject.transform.localScale.y * c_fUpSpecialHeightUpwardAdjust), 0.0f), Instance.transform.rotation) as GameObject;
                            // The first argument grows with progress through the active window:
                            // 0.5 + (elapsed since active start / 39) × 0.5. At elapsed 36 that
                            // gives 0.5 + (20/39) × 0.5 ≈ 0.756, and at 52 about 0.962. It stays
                            // at most 1 because spawns only happen inside the window.
                            TempProjectileObject.GetComponent<Projectile_Kaizen_Up>().Initialize(0.5f + ((m_fCurrentFrame - (m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)) / m_fFrameCountUpSpecialActive) * 0.5f, UnityEngine.Random.Range(0.0f, 1.0f));
                            m_fPrevUpParticleFrame = m_fCurrentFrame;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Touching ground calls BeginLanding at any elapsed frame and cuts the move short. With
        /// start-up 4, active 7 and recovery 5, the active window is elapsed 4 to 11, and hit
        /// detection turns off from 12.
        /// </summary>
        protected override void ProcessJumpSpecialState()
        {
            if (m_bGrounded == true)
            {
                BeginLanding();
            }
            else
            {
                if (m_fCurrentFrame >= (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp))
                {
                    if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive))
                    {
                        TurnOffHitDetection();

                        if (m_fCurrentFrame > (m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery))
                        {
                            // From elapsed 17 this method sets no new state itself: it checks
                            // facing, ignoring the result, and lets ReadAiredInput handle input on
                            // each call until that or landing ends the state.
                            CheckDirectionFacing();
                            ReadAiredInput();
                        }
                    }
                    else
                    {
                        // Once Instance only
                        if (m_bAttackEnabled == false)
                        {
                            m_sDamageData = m_sDJumpSpecial;

                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;

                            // Instantiate Projectile
                            if (m_bFaceRight)
                            {
                                // Spawns 1.25 units ahead at the same height. The third argument
                                // is a fixed literal when facing right and π + π/4, about 3.927,
                                // when facing left.
                                GameObject TempProjectileObject = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x + 1.25f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Jump>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), 5.4977875f);
                            }
                            else
                            {
                                GameObject TempProjectileObject = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x - 1.25f, Instance.transform.position.y, 0.0f), Instance.transform.rotation) as GameObject;
                                TempProjectileObject.GetComponent<Projectile_Kaizen_Jump>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), Mathf.PI + (Mathf.PI / 4.0f));
                            }

                            m_fElementGauge -= m_fEleCostJumpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;

                            m_bAttackEnabled = true;
                        }

                        Collider2D[] Col = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2.0f, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2.0f),
                                                                (int)m_LMHitLayer);

                        if (Col != null)
                        {
                            for (int i = 0; i < Col.Length; i++)
                            {
                                AttackContactWithCollider(Col[i], true);
                            }
                        }
                    }
                }
            }
        }

        // Constants Setup
        protected override void CharacterStatSetup()
        {
            // Movement 
            m_fWalkingSpeedAccel = 2675.0f;
            // Movement values overwrite the base class fields; ground and air movement each get
            // their own acceleration and speed cap.
            m_fMaxWalkingSpeed = 17.25f;

            m_fAirHorizontalSpeedAccel = 1850.0f;
            m_fMaxAirHorizontalSpeed = 11.0f;

            m_fMaxJumpingForce = 980.0f;

            m_fGroundedHaltingMultiplier = 0.1f;

            // Two jumps in the air; m_iNumRemainingMidAirJumps is filled from this value at the
            // end of the method, so that assignment must stay after this one.
            m_iMaxMidAirJumps = 2;

            // Elemental
            m_fMaxElement = 135.0f;

            m_fGuardElementConsumptionPerSec = 5.0f;

            m_fFullElementRegenPerSec = 3.125f;
            m_fElementGaugeBreatherLength = 90.0f;
            m_fBreatherElementRegenPerSec = 0.5f;

            // m_fElementAtkPower is the value each projectile special multiplies by
            // getElementalAttackAilmentMultiplier before passing it to the projectile.
            m_fAttackPower = 42.0f;
            m_fDefensePower = 65.0f;
            m_fElementAtkPower = 140.0f;
            m_fElementDefPower = 118.0f;

            m_fDizzyLimit = 250;
            m_fDizzyRegenPerSec = 5.0f;
            m_fDizziedRegenPerSec = 50.0f;
            m_fDizziedRegenPerButton = 25.0f;

            m_iNumRemainingMidAirJumps = m_iMaxMidAirJumps;
        }

        protected override void FrameDataSetup()
        {
            // Windows are compared with elapsed frames since m_fPrevStateFrame: start-up is
            // reached with >=, while active and recovery end with >, so a move leaves its state at
            // elapsed start-up + active + recovery + 1; the stand special (3 + 6 + 4) leaves at
            // 14.
            m_fFrameCountJumpPrep = 3.0f;
            m_fFrameCountLanding = 3.0f;

            m_fFrameCountMidAirJumpPrep = 4.0f;

            m_fFrameCountStandAttackStartUp = 4.0f;     // 4
            m_fFrameCountStandAttackActive = 5.0f;      // 5
            m_fFrameCountStandAttackRecovery = 6.0f;    // 6

            m_fFrameCountDuckAttackStartUp = 8.0f;      // 8
            m_fFrameCountDuckAttackActive = 6.0f;       // 6
            m_fFrameCountDuckAttackRecovery = 10.0f;    // 10

            m_fFrameCountUpAttackStartUp = 4.0f;        // 4
            m_fFrameCountUpAttackActive = 18.0f;        // 18
            m_fFrameCountUpAttackRecovery = 7.0f;       // 7

            m_fFrameCountJumpAttackStartUp = 8.0f;      // 8
            m_fFrameCountJumpAttackActive = 3.0f;       // 3
            m_fFrameCountJumpAttackRecovery = 12.0f;    // 12

            m_fFrameCountStandSpecialStartUp = 3.0f;    // 3
            m_fFrameCountStandSpecialActive = 6.0f;     // 6
            m_fFrameCountStandSpecialRecovery = 4.0f;   // 4

            // Duck special: 23 + 53 + 4, leaving at elapsed 81.
            m_fFrameCountDuckSpecialStartUp = 23.0f;    // 23
            m_fFrameCountDuckSpecialActive = 53.0f;     // 53
            m_fFrameCountDuckSpecialRecovery = 4.0f;    // 4

            // Up special windows also set the force phases in FixedUpdateXAxisManagement and the
            // particle pacing; the 8-frame first-spawn delay must stay within the 39-frame active
            // window, or no particle ever spawns.
            m_fFrameCountUpSpecialStartUp = 16.0f;      // 16
            m_fFrameCountUpSpecialActive = 39.0f;       // 39
            m_fFrameCountUpSpecialRecovery = 5.0f;      // 5

            // Jump special: active ends after elapsed 11 and recovery after 16, after which the
            // handler waits on input or landing.
            m_fFrameCountJumpSpecialStartUp = 4.0f;     // 4
            m_fFrameCountJumpSpecialActive = 7.0f;      // 7
            m_fFrameCountJumpSpecialRecovery = 5.0f;    // 5

        }

        protected override void AttackDataSetup()
        {
            // Element Consumption Cost
            m_fEleCostStandAttack = 0.0f;
            // Normal attacks cost nothing, so their gauge check in SetPlayerState fails only on a
            // negative gauge; each special costs 10.
            m_fEleCostDuckAttack = 0.0f;
            m_fEleCostUpAttack = 0.0f;
            m_fEleCostJumpAttack = 0.0f;
            m_fEleCostStandSpecial = 10.0f;
            m_fEleCostDuckSpecial = 10.0f;
            m_fEleCostUpSpecial = 10.0f;
            m_fEleCostJumpSpecial = 10.0f;

            // Each damage entry holds the hitbox's local position, full width and height, forces
            // and other hit values; the special handlers move m_THitBoxDetection to the local
            // position and scan a box of that width and height around it.
            m_sDStandAttack.v3_sDLocalPosition = new Vector3(0.65625f, -0.03125f, 0.0f);
            m_sDStandAttack.f_sDHitBoxWidth = 0.8125f;
            m_sDStandAttack.f_sDHitBoxHeight = 1.6875f;
            m_sDStandAttack.f_sDFrictionLerp = 0.5f;
            m_sDStandAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandAttack.f_sDAttackPower = 5.0f;
            m_sDStandAttack.f_sDXAxisAtkForce = 378.0f;
            m_sDStandAttack.f_sDYAxisAtkForce = 94.0f;
            m_sDStandAttack.f_sDDizzyPower = 25.0f;
            m_sDStandAttack.f_sDStunForce = 4.0f;
            m_sDStandAttack.f_sDBlockedStunForce = 2.0f;
            m_sDStandAttack.f_sDBlockedElementalDrain = 3.5f;
            m_sDStandAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandAttack.f_sDAilmentProbability = 0.0f;
            m_sDStandAttack.f_sDRandomizeRange = 0.0625f;


            // **********************************************Slash_AddedHitStun********************************************

            m_sDDuckAttack.v3_sDLocalPosition = new Vector3(0.59375f, -0.5625f, 0.0f);
            m_sDDuckAttack.f_sDHitBoxWidth = 0.75f;
            m_sDDuckAttack.f_sDHitBoxHeight = 1.375f;
            m_sDDuckAttack.f_sDFrictionLerp = 0.5f;
            m_sDDuckAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckAttack.f_sDAttackPower = 9.5f;
            m_sDDuckAttack.f_sDXAxisAtkForce = 50.0f;
            // The only negative vertical force set in this method.
            m_sDDuckAttack.f_sDYAxisAtkForce = -525.0f;
            m_sDDuckAttack.f_sDDizzyPower = 60.0f;
            m_sDDuckAttack.f_sDStunForce = 10.0f;
            m_sDDuckAttack.f_sDBlockedStunForce = 6.0f;
            m_sDDuckAttack.f_sDBlockedElementalDrain = 8.5f;
            m_sDDuckAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckAttack.f_sDAilmentProbability = 0.0f;
            m_sDDuckAttack.f_sDRandomizeRange = 0.0625f;

            // ******************************************Capoeira's Shadow Strike*******************************************

            m_sDUpAttack.v3_sDLocalPosition = new Vector3(0.59375f, 0.046875f, 0.0f);
            m_sDUpAttack.f_sDHitBoxWidth = 1.34375f;
            m_sDUpAttack.f_sDHitBoxHeight = 1.15625f;
            m_sDUpAttack.f_sDFrictionLerp = 0.5f;
            m_sDUpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDUpAttack.f_sDAttackPower = 13.0f;
            m_sDUpAttack.f_sDXAxisAtkForce = 128.0f;
            m_sDUpAttack.f_sDYAxisAtkForce = 910.0f;
            m_sDUpAttack.f_sDDizzyPower = 65.0f;
            m_sDUpAttack.f_sDStunForce = 10.0f;
            m_sDUpAttack.f_sDBlockedStunForce = 6.0f;
            m_sDUpAttack.f_sDBlockedElementalDrain = 11.0f;
            m_sDUpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDUpAttack.f_sDAilmentProbability = 0.0f;
            m_sDUpAttack.f_sDRandomizeRange = 0.0625f;

            // ******************************************Specialized Hikigane**********************************************

            m_sDJumpAttack.v3_sDLocalPosition = new Vector3(0.1875f, -0.40625f, 0.0f);
            // A wide, thin box, 1.34375 across and 0.1875 tall, set below the character at local y
            // −0.40625.
            m_sDJumpAttack.f_sDHitBoxWidth = 1.34375f;
            m_sDJumpAttack.f_sDHitBoxHeight = 0.1875f;
            m_sDJumpAttack.f_sDFrictionLerp = 0.5f;
            m_sDJumpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpAttack.f_sDAttackPower = 16.0f;
            // The largest horizontal force in this table.
            m_sDJumpAttack.f_sDXAxisAtkForce = 1650.0f;
            m_sDJumpAttack.f_sDYAxisAtkForce = 415.0f;
            m_sDJumpAttack.f_sDDizzyPower = 55.0f;
            m_sDJumpAttack.f_sDStunForce = 3.0f;
            m_sDJumpAttack.f_sDBlockedStunForce = 2.0f;
            m_sDJumpAttack.f_sDBlockedElementalDrain = 5.5f;
            m_sDJumpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpAttack.f_sDAilmentProbability = 0.0f;
            m_sDJumpAttack.f_sDRandomizeRange = 0.0625f;

            // ********************************************SPECIAL ATTACKS*************************************************

            m_sDStandSpecial.v3_sDLocalPosition = new Vector3(0.0f, 0.0f, 0.0f);
            // Stand, duck and jump specials keep all-zero damage data with a zero-size box; their
            // power is passed to the projectiles they spawn.
            m_sDStandSpecial.f_sDHitBoxWidth = 0.0f;
            m_sDStandSpecial.f_sDHitBoxHeight = 0.0f;
            m_sDStandSpecial.f_sDFrictionLerp = 0.5f;
            m_sDStandSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandSpecial.f_sDAttackPower = 0.0f;
            m_sDStandSpecial.f_sDXAxisAtkForce = 0.0f;
            m_sDStandSpecial.f_sDYAxisAtkForce = 0.0f;
            m_sDStandSpecial.f_sDDizzyPower = 0.0f;
            m_sDStandSpecial.f_sDStunForce = 0.0f;
            m_sDStandSpecial.f_sDBlockedStunForce = 0.0f;
            m_sDStandSpecial.f_sDBlockedElementalDrain = 0.0f;
            m_sDStandSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandSpecial.f_sDAilmentProbability = 0.0f;
            m_sDStandSpecial.f_sDRandomizeRange = 0.0f;

            m_sDDuckSpecial.v3_sDLocalPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_sDDuckSpecial.f_sDHitBoxWidth = 0.0f;
            m_sDDuckSpecial.f_sDHitBoxHeight = 0.0f;
            m_sDDuckSpecial.f_sDFrictionLerp = 0.5f;
            m_sDDuckSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckSpecial.f_sDAttackPower = 0.0f;
            m_sDDuckSpecial.f_sDXAxisAtkForce = 0.0f;
            m_sDDuckSpecial.f_sDYAxisAtkForce = 0.0f;
            m_sDDuckSpecial.f_sDDizzyPower = 0.0f;
            m_sDDuckSpecial.f_sDStunForce = 0.0f;
            m_sDDuckSpecial.f_sDBlockedStunForce = 0.0f;
            m_sDDuckSpecial.f_sDBlockedElementalDrain = 0.0f;
            m_sDDuckSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckSpecial.f_sDAilmentProbability = 0.0f;
            m_sDDuckSpecial.f_sDRandomizeRange = 0.0f;

            m_sDUpSpecial.v3_sDLocalPosition = new Vector3(0.0625f, 0.0f, 0.0f);
            // 1.25 wide and 1.3125 tall, centered 0.0625 ahead of the character in local space.
            m_sDUpSpecial.f_sDHitBoxWidth = 1.25f;
            m_sDUpSpecial.f_sDHitBoxHeight = 1.3125f;
            m_sDUpSpecial.f_sDFrictionLerp = 0.5f;
            m_sDUpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementWind;
            m_sDUpSpecial.f_sDAttackPower = 17.0f;
            m_sDUpSpecial.f_sDXAxisAtkForce = 450.0f;
            m_sDUpSpecial.f_sDYAxisAtkForce = 960.0f;
            // The highest dizzy power in this table.
            m_sDUpSpecial.f_sDDizzyPower = 111.0f;
            m_sDUpSpecial.f_sDStunForce = 9.0f;
            m_sDUpSpecial.f_sDBlockedStunForce = 5.0f;
            m_sDUpSpecial.f_sDBlockedElementalDrain = 18.0f;
            m_sDUpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilDizzy;
            // A probability of 0.03125, one in 32.
            m_sDUpSpecial.f_sDAilmentProbability = 0.03125f;
            // Twice the 0.0625 randomize range used by the normal attacks.
            m_sDUpSpecial.f_sDRandomizeRange = 0.125f;

            m_sDJumpSpecial.v3_sDLocalPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_sDJumpSpecial.f_sDHitBoxWidth = 0.0f;
            m_sDJumpSpecial.f_sDHitBoxHeight = 0.0f;
            m_sDJumpSpecial.f_sDFrictionLerp = 0.5f;
            m_sDJumpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpSpecial.f_sDAttackPower = 0.0f;
            m_sDJumpSpecial.f_sDXAxisAtkForce = 0.0f;
            m_sDJumpSpecial.f_sDYAxisAtkForce = 0.0f;
            m_sDJumpSpecial.f_sDDizzyPower = 0.0f;
            m_sDJumpSpecial.f_sDStunForce = 0.0f;
            m_sDJumpSpecial.f_sDBlockedStunForce = 0.0f;
            m_sDJumpSpecial.f_sDBlockedElementalDrain = 0.0f;
            m_sDJumpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpSpecial.f_sDAilmentProbability = 0.0f;
            m_sDJumpSpecial.f_sDRandomizeRange = 0.0f;
        }
    }
}
