/*
 * Runs one 2D fighter. Each Update fills shared input fields either from the player's axes and
 * buttons or from the AI routine, and then StateManager runs the handler for the current
 * eCharacterState, which changes state through SetPlayerState. FixedUpdate turns that state into
 * Rigidbody2D motion and fires any jump a handler flagged, while LateUpdate carries the fighter
 * along with a moving platform found in Update. Attacks sweep a hit-box rectangle during their
 * active frames and call AttemptInflictInjuryToMe on each fighter struck; there damage raises
 * m_fHealth, a percentage that scales knockback and stun. An elemental gauge, timed ailments and
 * an OnGUI HUD complete the picture.
 */
using UnityEngine;
using System.Collections.Generic;

using ItemManagement;
using AI;
using ERCharManager;

namespace BelneTra
{
    /// <summary>
    /// Base component for a fighter. It reads its Animator, Rigidbody2D, BoxCollider2D, AudioSource
    /// and SpriteRenderer through GetComponent without null checks. The ground-check, hit-box,
    /// held-item and head-equip transforms and the layer masks must be set in the inspector.
    /// Subclasses can override the virtual attack-state handlers, item throwing, the AI hooks and
    /// the setup methods.
    /// </summary>
    public class CharacterBase : MonoBehaviour
    {
        //Assumed defines
        protected const float c_fDirectionInputDeadZone = 0.1875f;
        /// <summary>
        /// Radius of the overlap circle at m_TGroundCheck. It is used for the ground test in
        /// FixedUpdateGroundedCheck, for the slope lookup, and for the moving-platform test in
        /// Update.
        /// </summary>
        protected const float c_fGroundCheckRadius = 0.21875f;
        /// <summary>
        /// Compared with the ground check's euler z in CalculateGroundedHorizontalVelocity. At or
        /// below this value the vertical term of the walking force keeps the sign of the sine;
        /// above it the sine is negated.
        /// </summary>
        protected const float c_fMaxSlopeWalkDegrees = 50;
        const float c_fMaxSlopeThreshold = 0.75f;
        /// <summary>
        /// Multiplies only the vertical part of the walking force. With full input (2675) and a
        /// sine of 0.1, the vertical push is 2675 × 10 × 0.1 = 2675.
        /// </summary>
        protected const float c_fSlopeHeightMultiplier = 10.0f;
        /// <summary>
        /// A wider circle than the ground check, used by CheckingForItemPickUp and by the AI's
        /// gather mode to find items on m_LMItemMask around the feet.
        /// </summary>
        protected const float c_fItemGroundCheckRadius = 0.375f;
        /// <summary>
        /// Share of the computed damage still added to health when a hit is guarded with enough
        /// gauge: 5% for physical hits and, on the next constant, 10% for elemental ones. A 5-point
        /// physical hit therefore adds 0.25.
        /// </summary>
        protected const float c_fGuardedPhysicalMultiplier = 0.05f;
        protected const float c_fGuardedElementalMultiplier = 0.1f;
        /// <summary>
        /// Upper cap on m_fHealth. It applies only when health was zero or more before the hit;
        /// residual ailment damage in AilmentUpdate is not capped.
        /// </summary>
        protected const float c_fMaxHealthPercentage = 999.9f;
        /// <summary>
        /// Frames counted from m_fFaintBeginFrame during which the sprite fades and knockback
        /// damping still applies. IsCharacterFullyFainted turns true once they pass.
        /// </summary>
        protected const float c_fFaintingProcessFrameCount = 24;
        /// <summary>
        /// Scales the fade fraction so the sprite stops 75% of the way from white to black. At 12
        /// of 24 frames the lerp value is 0.5 × 0.75 = 0.375.
        /// </summary>
        const float c_fFaintingFadingLerpMultiplier = 0.75f;
        /// <summary>
        /// Passed to GUI.depth before the HUD is drawn.
        /// </summary>
        const int c_iGUIDepth = 3;
        /// <summary>
        /// Smallest chain count that shows the combo label. With 1, any unguarded hit since the
        /// last recovery shows it.
        /// </summary>
        const int c_iGUIMinComboLinkDisplay = 1;
        const int c_iGUIMinComboFontSize = 8;
        /// <summary>
        /// The combo label starts at this size on a hit and shrinks to the minimum over
        /// c_iGUIComboPopLengthFrames. Three frames after a hit the size is Lerp(12, 8, 0.5) = 10.
        /// </summary>
        const int c_iGUIMaxComboFontSize = 12;
        const int c_iGUIComboPopLengthFrames = 6;
        /// <summary>
        /// The ailment icon is drawn at 64×64 for this many frames after the ailment begins, then
        /// shrinks to 16×16 over c_fAilmentDisplayShrinkLength frames.
        /// </summary>
        const float c_fFullSizeAilmentDisplayLength = 30;
        const float c_fAilmentDisplayShrinkLength = 15;
        /// <summary>
        /// Frames over which the gauge fades back from black to white after EnergyFailAttackAttempt
        /// empties it.
        /// </summary>
        const float c_fGUIEnergyExhaustDisplayLength = 12;
        /// <summary>
        /// Health at which the health label reaches its largest font and its darkest red; higher
        /// values keep both.
        /// </summary>
        const float c_fGUILifePercentageFullSizeCap = 255;
        /// <summary>
        /// The health font grows linearly from 12 at zero health to the 20-point cap at
        /// c_fGUILifePercentageFullSizeCap.
        /// </summary>
        const int c_iGUIFontMinSize = 12;
        const int c_iGUIFontMaxSizeCap = 20;
        /// <summary>
        /// Extra font points added on the frame of a hit, falling off linearly over
        /// c_fGUIFontInjuryFontSizeBoostFrameCount frames.
        /// </summary>
        const int c_iGUIFontInjuryFontSizeBoost = 4;
        const float c_fGUIFontInjuryFontSizeBoostFrameCount = 4;

        /// <summary>
        /// Health pivot of 100. AttemptInflictInjuryToMe uses it to pick the knockback and stun
        /// formulas and to scale knockback force. OnGUI uses it to split the white-to-yellow and
        /// yellow-to-dark-red colour ranges.
        /// </summary>
        protected const float c_fBaseWeightMultiplierInjuryBalance = 100.0f;
        /// <summary>
        /// X velocity is multiplied by this every physics step while injured or early in a faint.
        /// After 10 steps about 35% of the slide remains (0.9^10), against 0.1 per step for normal
        /// halting.
        /// </summary>
        protected const float c_fInjuredHorizHaltingMultiplier = 0.9f;

        //float defines related to ailment status effects
        protected const string c_szGUIFontLoadPath = "Fonts/pricedown bl";
        /// <summary>
        /// Paralysis scales walking force and top walking speed by 0.5, and the next constant
        /// scales air control by 0.625. With m_fMaxWalkingSpeed at 16.5, the walking cap becomes
        /// 8.25.
        /// </summary>
        protected const float c_fAilmentParalyzedGroundedSpeedMultiplier = 0.5f;
        protected const float c_fAilmentParalyzeAiredSpeedMultiplier = 0.625f;
        /// <summary>
        /// Burn halves the physical attack stat passed to targets in AttackContactWithCollider;
        /// elemental hits are not affected by it.
        /// </summary>
        protected const float c_fAilmentBurnPhysicalAttackMultiplier = 0.5f;
        /// <summary>
        /// Health added per second while burned, multiplied by Time.deltaTime in AilmentUpdate.
        /// Over a 300-frame burn at 60 frames per second that is 5 s × 0.025 = 0.125.
        /// </summary>
        protected const float c_fAilmentBurnResidualDamagePerSec = 0.025f;
        /// <summary>
        /// Mystify halves the elemental attack stat. Through the next two constants it also slows
        /// walking (0.875) and air movement (0.95).
        /// </summary>
        protected const float c_fAilmentMystifyElementalAttackMultiplier = 0.5f;
        protected const float c_fAilmentMystifyGroundedSpeedMultiplier = 0.875f;
        protected const float c_fAilmentMystifyAiredSpeedMultiplier = 0.95f;
        /// <summary>
        /// Slump quarters gauge recovery, so the full rate of 12.5 per second falls to 3.125.
        /// </summary>
        protected const float c_fAilmentSlumpElementGaugeRecoveryMultiplier = 0.25f;
        /// <summary>
        /// Poison adds 0.07 health per second; a 300-frame poison at 60 frames per second adds
        /// 0.35.
        /// </summary>
        protected const float c_fAilmentPoisonResidualDamagePerSec = 0.07f;
        /// <summary>
        /// Burden scales the jump impulse, so a neutral jump of 62500 becomes 39062.5.
        /// </summary>
        protected const float c_fAilmentBurdenJumpForceMultiplier = 0.625f;
        protected const float c_fAilmentDizzyRecoveryPerSec = 50.0f;

        //Time frame length of each Ailment effect.
        protected const float c_fAilmentParalyzeLength = 300;
        /// <summary>
        /// Each timed ailment length is counted in frames from m_fAilmentBeginTick and compared
        /// with m_fCurrentFrame in AilmentUpdate, so the real duration depends on frame rate.
        /// </summary>
        protected const float c_fAilmentBurnLength = 300;
        protected const float c_fAilmentMystifyLength = 300;
        protected const float c_fAilmentSlumpLength = 300;
        protected const float c_fAilmentPoisonLength = 300;
        protected const float c_fAilmentBurdenLength = 300;
        #region State Defines and Essentials
        /// <summary>
        /// Current state. Change it through SetPlayerState so the collider shape, state start frame
        /// and hit detection change with it; writing it directly skips those steps.
        /// </summary>
        public eCharacterState m_PlayState;

        /// <summary>
        /// Set to this in Start and used for the collider and transform lookups, so those calls
        /// need Start to have run.
        /// </summary>
        protected CharacterBase Instance;
        /// <summary>
        /// Selects the input source in Update: ePSStandard reads devices and ePSAI runs ProcessAI.
        /// Any other value runs neither input nor state handling.
        /// </summary>
        public ePlayerInputStyle m_InputStyle = ePlayerInputStyle.ePSStandard;
        /// <summary>
        /// 1 reads the P1 axes and buttons, 2 reads the P2 ones, and any other value falls back to
        /// P1. It also places the HUD at Screen.width / 6 × ID, and ID − 1 is passed to
        /// CharacterManager.CalculateClosestCharacter.
        /// </summary>
        public int m_iInputID = 1;
        /// <summary>
        /// Shared by the combo and health labels. OnGUI rewrites fontSize before each label, and
        /// Start replaces its font.
        /// </summary>
        public GUIStyle m_GSHealthFont;
        protected Color m_RGBGuiColor = new Color();
        /// <summary>
        /// Gauge texture whose left half is the empty background and whose right half is the fill;
        /// OnGUI samples it by UV.
        /// </summary>
        public Texture2D m_T2DElementalGaugeGUI;
        /// <summary>
        /// Ailment icon sheet, four icons across and two rows high, indexed through
        /// getAilmentRenderPos.
        /// </summary>
        public Texture2D m_T2DAilmentGUI;

        /// <summary>
        /// Animator parameters written by name are Grounded, Vertical Direction, Horizontal Speed,
        /// Guarding, Injured and Fainted, plus the Jump Button, Standard Attack and Special Attack
        /// triggers.
        /// </summary>
        protected Animator m_Animator;
        protected List<int> m_lstInjuredIDs;//This should prevent the attack from hitting the same character more than once.

        /// <summary>
        /// Both are set only by ReceiveManagers. The AI uses the character manager without a null
        /// check; the item manager is checked before use.
        /// </summary>
        protected CharacterManager m_CharManager;
        protected ItemManager m_ItemManager;
        #endregion

        #region Sound Effects and Particles
        /// <summary>
        /// Assigned to the shared AudioSource and played on the first active frame of the matching
        /// normal attack. Specials play no clip here.
        /// </summary>
        public AudioClip m_SFXStandAttack;
        public AudioClip m_SFXDuckAttack;
        public AudioClip m_SFXUpAttack;
        public AudioClip m_SFXJumpAttack;

        /// <summary>
        /// Ailment effects. Each object needs a ParticleSystem, which TurnOnCurrentAilmentParticles
        /// plays and TurnOffCurrentAilmentParticles stops for the current m_AilmentStatus.
        /// </summary>
        public GameObject m_PEParalyze;
        public GameObject m_PEBurn;
        public GameObject m_PEMystify;
        public GameObject m_PESlump;
        public GameObject m_PEPoison;
        public GameObject m_PEBurden;
        public GameObject m_PEDizzy;
        #endregion

        #region Character In-Fight Behavior Markers
        /// <summary>
        /// Attack statistics. Performed attacks are counted once, on the first active frame; hits
        /// and guards are counted through NotifyHitContact.
        /// </summary>
        protected int m_iNumAttacksPerformed = 0;
        protected int m_iNumAttacksHit = 0;
        protected int m_iNumAttacksGuarded = 0;
        /// <summary>
        /// Keep one attack from counting more than one hit and one guard, however many fighters its
        /// box touches. TurnOffHitDetection clears both.
        /// </summary>
        protected bool m_bAttackHitTrigger = false;
        protected bool m_bAttackGuardTrigger = false;

        /// <summary>
        /// Frame of the first hit in the current stun window; values of zero or less mean no
        /// window. Stun frames in m_fStunValue are added to it, and later hits only add stun
        /// without moving it.
        /// </summary>
        protected float m_fPrevFrameInjuryInflicted = -1;
        /// <summary>
        /// At most one ailment at a time; eAilNA means none. Change it through AttemptApplyAilment
        /// so the particle effects follow.
        /// </summary>
        protected ProjectileBase.eAilment m_AilmentStatus = ProjectileBase.eAilment.eAilNA;
        #endregion

        #region Frame marker Inspector Attributes
        protected float m_fCurrentFrame = 0.0f;//Cumulative frame counter of the character
        protected float m_fPrevStateFrame = 0.0f;//Frame the character entered their current state
        /// <summary>
        /// Frame of the last footstep sound. Walking plays another once m_fWalkingSFXDelayFrames
        /// frames have passed, and entering Walk resets it.
        /// </summary>
        protected float m_fPrevFootSFXFrame = 0.0f;
        /// <summary>
        /// Frame the current ailment began. It drives both the ailment's expiry and the icon's
        /// full-size, shrinking and small phases in OnGUI.
        /// </summary>
        protected float m_fAilmentBeginTick = 0.0f;
        protected float m_fPrevElementalAttackFrame = 0.0f;//last used elemental ability frame count.
        /// <summary>
        /// Frame of the last hit received, guarded or not. It drives the combo pop and the size
        /// boost of the health label.
        /// </summary>
        protected float m_fPrevFrameInjuryInflictedGUI = 0.0f;
        /// <summary>
        /// Frame of the last attack refused for lack of gauge. OnGUI tints the gauge from black
        /// back to white for 12 frames after it.
        /// </summary>
        protected float m_fPrevFrameElementExhaust = 0.0f;
        /// <summary>
        /// Frame the faint began, set on entering ePSFaint. ForceCharacterFaint sets it to 0 so the
        /// fade counts as finished.
        /// </summary>
        protected float m_fFaintBeginFrame = 0;
        #endregion
        #region Inspector Attributes
        /// <summary>
        /// Stun frames accumulated since m_fPrevFrameInjuryInflicted. The injured and guard states
        /// hold until the current frame reaches their sum.
        /// </summary>
        protected float m_fStunValue = 0;
        /// <summary>
        /// Damage percentage that rises as hits land. From zero upward it is capped at 999.9, and
        /// larger values knock farther and stun longer. Below zero, a hit that brings it to zero or
        /// more makes the fighter faint, and OnGUI draws no number.
        /// </summary>
        public float m_fHealth = 0;
        protected int m_iCurrentChainCount = 0;//The length of the hit chain.
        /// <summary>
        /// Elemental gauge, from 0 to m_fMaxElement. Attacks and guarding spend it and
        /// ElementalGaugeUpdate refills it; an attack state can be refused when the gauge is below
        /// its cost.
        /// </summary>
        protected float m_fElementGauge = 0.0f;
        protected float m_fDizzyValue = 0;//The value where AilDizzy will take over.
        /// <summary>
        /// Tracks the sign flips applied to transform.localScale.x in CheckDirectionFacing. Throws
        /// and drops read it.
        /// </summary>
        protected bool m_bFaceRight = true;

        //Data Signifiers
        protected ProjectileBase.sDamage m_sDamageData = new ProjectileBase.sDamage();//The data of the attack to do.
        /// <summary>
        /// Set on the first active frame of an attack so its setup (sound, damage data, hit-box
        /// position, cost) runs only once. TurnOffHitDetection clears it.
        /// </summary>
        protected bool m_bAttackEnabled = false;
        /// <summary>
        /// Result of the ground test from the last FixedUpdate, read by every state handler.
        /// </summary>
        protected bool m_bGrounded = false;
        /// <summary>
        /// Raised by the jump-prep handlers in Update and consumed by the next FixedUpdate, which
        /// applies the impulse and clears the flag.
        /// </summary>
        protected bool m_bLaunchJump = false;

        /// <summary>
        /// Per-physics-step X velocity factor for halting states: a speed of 10 becomes 1, then
        /// 0.1.
        /// </summary>
        protected float m_fGroundedHaltingMultiplier = 0.1f;

        /// <summary>
        /// m_TGroundCheck is both the probe at the feet for overlap tests and a marker rotated to
        /// the ground slope. m_THitBoxDetection is moved to each attack's local position.
        /// </summary>
        public Transform m_TGroundCheck;
        public Transform m_THitBoxDetection;
        public Transform m_THeldItemPosition;
        public Transform m_THeadEquipPosition;

        /// <summary>
        /// m_LMGroundDefine is solid ground, m_LMHitLayer holds the fighters an attack can strike,
        /// m_LMMovingPlatform holds platforms that carry the fighter, and m_LMItemMask holds items
        /// that can be picked up.
        /// </summary>
        public LayerMask m_LMGroundDefine;
        public LayerMask m_LMHitLayer;
        public LayerMask m_LMMovingPlatform;
        public LayerMask m_LMItemMask;
        #region Framecounts
        /// <summary>
        /// Frames spent in jump prep and in landing before the next action; mid-air jump prep uses
        /// 4.
        /// </summary>
        protected float m_fFrameCountJumpPrep = 3;
        protected float m_fFrameCountLanding = 3;
        protected float m_fFrameCountMidAirJumpPrep = 4;

        /// <summary>
        /// Each attack has startup, active and recovery frame counts. With 4, 5 and 6, a stand
        /// attack entered at frame 100 strikes on frames 104 to 109, turns hit detection off from
        /// frame 110, and leaves the state at frame 116.
        /// </summary>
        protected float m_fFrameCountStandAttackStartUp = 4;
        protected float m_fFrameCountStandAttackActive = 5;
        protected float m_fFrameCountStandAttackRecovery = 6;

        protected float m_fFrameCountDuckAttackStartUp = 8;
        protected float m_fFrameCountDuckAttackActive = 6;
        protected float m_fFrameCountDuckAttackRecovery = 10;

        protected float m_fFrameCountUpAttackStartUp = 4;
        protected float m_fFrameCountUpAttackActive = 18;
        protected float m_fFrameCountUpAttackRecovery = 7;

        /// <summary>
        /// The jump attack and jump special can be cut short by landing at any frame, because their
        /// handlers check for landing first.
        /// </summary>
        protected float m_fFrameCountJumpAttackStartUp = 8;
        protected float m_fFrameCountJumpAttackActive = 3;
        protected float m_fFrameCountJumpAttackRecovery = 12;

        protected float m_fFrameCountStandSpecialStartUp = 3;
        protected float m_fFrameCountStandSpecialActive = 6;
        protected float m_fFrameCountStandSpecialRecovery = 4;

        protected float m_fFrameCountDuckSpecialStartUp = 10;
        protected float m_fFrameCountDuckSpecialActive = 26;
        protected float m_fFrameCountDuckSpecialRecovery = 3;

        protected float m_fFrameCountUpSpecialStartUp = 7;
        protected float m_fFrameCountUpSpecialActive = 48;
        protected float m_fFrameCountUpSpecialRecovery = 5;

        protected float m_fFrameCountJumpSpecialStartUp = 4;
        protected float m_fFrameCountJumpSpecialActive = 7;
        protected float m_fFrameCountJumpSpecialRecovery = 5;
        #endregion
        #region Elemental Costs
        /// <summary>
        /// Gauge required to enter each attack state, deducted on the attack's first active frame.
        /// Normal attacks here are free and each special costs 10; AttackDataSetup writes the same
        /// values.
        /// </summary>
        protected float m_fEleCostStandAttack = 0.0f;
        protected float m_fEleCostDuckAttack = 0.0f;
        protected float m_fEleCostUpAttack = 0.0f;
        protected float m_fEleCostJumpAttack = 0.0f;
        protected float m_fEleCostStandSpecial = 10.0f;
        protected float m_fEleCostDuckSpecial = 10.0f;
        protected float m_fEleCostUpSpecial = 10.0f;
        protected float m_fEleCostJumpSpecial = 10.0f;
        #endregion
        /// <summary>
        /// Walking force per unit of input and top walking speed, both scaled by the grounded
        /// ailment multiplier.
        /// </summary>
        protected float m_fWalkingSpeedAccel = 2675;
        protected float m_fMaxWalkingSpeed = 16.5f;
        /// <summary>
        /// Air steering uses a smaller force and a lower cap of 11.
        /// </summary>
        protected float m_fAirHorizontalSpeedAccel = 1800;
        protected float m_fMaxAirHorizontalSpeed = 11;
        /// <summary>
        /// Upward impulse for a jump. It is scaled by the held up input when that is above the dead
        /// zone, and by the jump ailment multiplier.
        /// </summary>
        protected float m_fMaxJumpingForce = 62500;
        protected float m_fYMaxJumpRatePreJump = 0.0f;//The Y rate of field when jump button was pressed.
        /// <summary>
        /// Remaining mid-air jumps. BeginLanding restores them to m_iMaxMidAirJumps, and each
        /// mid-air jump launch reduces them.
        /// </summary>
        protected int m_iNumRemainingMidAirJumps = 1;
        protected int m_iMaxMidAirJumps = 1;//Max number of mid-air jumps
        /// <summary>
        /// Together with m_bGrounded this marks the jump phase. Just after a launch, m_bGrounded is
        /// true and m_bAirBorn false, meaning the fighter is still leaving the floor. A landing
        /// fires only when ground is touched while m_bAirBorn is true.
        /// </summary>
        protected bool m_bAirBorn = true;
        /// <summary>
        /// Last recorded platform position and the platform's most recent movement, used by
        /// LateUpdate to move the fighter with m_CurrentPlatform.
        /// </summary>
        Vector3 m_PlatformPrevFramePos = Vector3.zero, m_PlatformDelta = Vector3.zero;
        Transform m_CurrentPlatform;

        //Item object holders.
        protected GameObject m_gOHeldItem;
        /// <summary>
        /// Item worn on the head, managed through ReceiveHeadObject and RemoveHeadObject.
        /// </summary>
        protected GameObject m_gOHeadWornItem;
        /// <summary>
        /// Character or item the AI is chasing or gathering. A destroyed target reads as null and
        /// sends the AI back to idle.
        /// </summary>
        protected GameObject m_gOAITarget;

        protected int m_iAINextModeCheck;//The frame the AI will re-evaluate something else.
        /// <summary>
        /// In close range it holds 0, 1 or 2, meaning a neutral, up or down attack.
        /// </summary>
        protected int m_iAIModeMiscData = 0;//A flexible int 
        /// <summary>
        /// AI sub-mode driving ProcessAI; only idle, chase target, close range and resource gather
        /// are handled.
        /// </summary>
        public AI.eAISubMode m_AIMode = AI.eAISubMode.eAISM_M_Idle;
        /// <summary>
        /// Distance at which chasing switches to the close-range attack.
        /// </summary>
        protected float m_fAICloseRangeDistance = 0.75f;
        /// <summary>
        /// Both bases are divided by the distance squared, so a character 2 units away scores 10 /
        /// 4 = 2.5.
        /// </summary>
        protected float m_fAICharacterDistanceAssessmentBase = 10;//horizontal or vertical distance from a character will affect a numeric value
        protected float m_fAIItemDistanceAssessmentBase = 12;//horizontal or vertical distance from an item will affect a numeric value

        //AI Key emulation controls.
        protected bool m_bAttackInput = false;
        /// <summary>
        /// Input fields filled each Update by ReadPlayerInput or ProcessAI and read by the state
        /// handlers, so the AI and the player share the same state logic.
        /// </summary>
        protected bool m_bSpecialInput = false;
        protected bool m_bJumpInput = false;
        protected bool m_bGuard = false;
        /// <summary>
        /// Raw axis values from −1 to 1. Values inside the dead zone count as neutral, and
        /// CheckDirectionFacing zeroes the horizontal one in place.
        /// </summary>
        protected float m_fXAxisInput = 0.0f;
        protected float m_fYAxisInput = 0.0f;

        /// <summary>
        /// Frames between footstep sounds while walking.
        /// </summary>
        protected float m_fWalkingSFXDelayFrames = 5.0f;

        /// <summary>
        /// Gauge maximum and rates. Guarding drains 20 per second, so a full gauge lasts 5 seconds.
        /// Recovery runs at 2 per second for 90 frames after the last elemental use, then at 12.5.
        /// </summary>
        protected float m_fMaxElement = 100;
        protected float m_fGuardElementConsumptionPerSec = 20;
        protected float m_fFullElementRegenPerSec = 12.5f;
        protected float m_fElementGaugeBreatherLength = 90;
        protected float m_fBreatherElementRegenPerSec = 2;

        /// <summary>
        /// Attack stats multiply outgoing damage and defense stats divide incoming damage. At 100
        /// each they cancel, so damage equals the attack's f_sDAttackPower apart from randomness.
        /// </summary>
        protected float m_fAttackPower = 100;
        protected float m_fDefensePower = 100;
        protected float m_fElementAtkPower = 100;
        protected float m_fElementDefPower = 100;

        /// <summary>
        /// Dizziness is applied once the accumulated value exceeds 250. The value decays at 7.5 per
        /// second when the fighter is not dizzy; while dizzy it decays at 50 per second plus 25 per
        /// attack, special or jump press.
        /// </summary>
        protected float m_fDizzyLimit = 250;
        protected float m_fDizzyRegenPerSec = 7.5f;
        protected float m_fDizziedRegenPerSec = 50;
        protected float m_fDizziedRegenPerButton = 25;
        #region Hit Boxes
        //Hit-boxes
        //Standing Attack
        protected ProjectileBase.sDamage m_sDStandAttack = new ProjectileBase.sDamage();

        //Ducking Attack
        protected ProjectileBase.sDamage m_sDDuckAttack = new ProjectileBase.sDamage();

        //Upward Attack
        protected ProjectileBase.sDamage m_sDUpAttack = new ProjectileBase.sDamage();

        //Jumping Attack
        protected ProjectileBase.sDamage m_sDJumpAttack = new ProjectileBase.sDamage();

        //Standing Special
        protected ProjectileBase.sDamage m_sDStandSpecial = new ProjectileBase.sDamage();

        //Ducking Special
        protected ProjectileBase.sDamage m_sDDuckSpecial = new ProjectileBase.sDamage();

        //Upward Special
        protected ProjectileBase.sDamage m_sDUpSpecial = new ProjectileBase.sDamage();

        //Jumping Special
        protected ProjectileBase.sDamage m_sDJumpSpecial = new ProjectileBase.sDamage();
        #endregion

        #region Throwing Item Force data.
        //Used to determine forces used to toss.
        public Vector2 m_v2StandingItemTossLocalOffset = Vector2.zero;//Used for tweaking the releasing the item point so various parts of collider won't keep it stuck in position.
        /// <summary>
        /// A standing toss sets the item's velocity directly: facing right gives (4, 4.6) and
        /// facing left gives (−4, 4.6), plus a spin of ±700.
        /// </summary>
        public float m_fStandingItemTossXForce = -4;
        public float m_fStandingItemTossYForce = 4.6f;
        public float m_fStandingItemTossTorque = 700;

        public Vector2 m_v2MovingThrowItemLocalOffset = Vector2.zero;//Used for tweaking the releasing the item point so various parts of collider won't keep it stuck in position.
        /// <summary>
        /// A throw while moving adds force from the fighter's X speed. At 10 units per second with
        /// attack 100, the X force is 10 × 100 × 2 = 2000, and the Y force is 160 × item mass ×
        /// 0.5.
        /// </summary>
        public float m_fMovingThrowItemXMultiplier = 2.0f;
        public float m_fMovingThrowItemYMultiplier = 0.5f;
        public float m_fMovingThrowItemYBaseForce = 160;
        public float m_fMovingThrowItemTorque = 360;
        #endregion

        #endregion

        #region SETUPS, ESSENTIAL UPDATE PATTERNS, AND RESET CHARACTER FUNCTIONS
        /// <summary>
        /// Unity calls this once before the first Update. It resets runtime state and requires
        /// m_GSHealthFont to be assigned, since its font is set here.
        /// </summary>
        void Start()
        {
            Instance = this;
            m_lstInjuredIDs = new List<int>();
            m_Animator = GetComponent<Animator>();

            // Resources.Load returns null when no font exists at that path, and the cast then
            // leaves the style's font null.
            m_GSHealthFont.font = Resources.Load(c_szGUIFontLoadPath) as Font;

            m_PlayState = eCharacterState.ePSIdle;
            m_gOHeldItem = null;

            m_fCurrentFrame = 0.0f;
            m_fPrevStateFrame = 0.0f;
            m_fAilmentBeginTick = 0.0f;
            m_fPrevElementalAttackFrame = 0.0f;
            m_fFaintBeginFrame = 0.0f;

            m_fElementGauge = 0.0f;
            m_fDizzyValue = 0.0f;
            m_iCurrentChainCount = 0;
            m_bFaceRight = true;
            m_bAirBorn = true;
            m_bLaunchJump = false;

            // Starts from blank damage data tagged with this fighter's input ID.
            m_sDamageData.Initialize();
            m_sDamageData.i_sDOwnerID = m_iInputID;

            m_AilmentStatus = ProjectileBase.eAilment.eAilNA;
            SetPlayerState(eCharacterState.ePSIdle);
        }
        /// <summary>
        /// Per-frame order is input (player or AI), state handling, moving-platform detection,
        /// gauge refill, then ailments. Handlers therefore see this frame's input, and the dizzy
        /// recovery in AilmentUpdate counts this frame's button presses.
        /// </summary>
        void Update()
        {
            // All frame-based timers compare against this copy of Time.frameCount, so they count
            // rendered frames, not physics steps.
            m_fCurrentFrame = (float)Time.frameCount;

            // Both styles feed the same fields, so StateManager cannot tell which source filled
            // them.
            switch (m_InputStyle)
            {
                case ePlayerInputStyle.ePSStandard:
                    ReadPlayerInput();
                    StateManager();
                    break;
                case ePlayerInputStyle.ePSAI:
                    ProcessAI();
                    StateManager();
                    break;
            }

            #region Update any associated platform movement
            // Moving-platform tracking. Standing on no platform clears it. Touching a new platform
            // records its current position, so the first LateUpdate shift covers only that frame's
            // movement.
            Collider2D RayPlatformContact = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMMovingPlatform);
            if (RayPlatformContact == null)
            {
                m_CurrentPlatform = null;
                m_PlatformDelta = Vector2.zero;
                m_PlatformPrevFramePos = Vector2.zero;
            }
            else
            {
                if (m_CurrentPlatform != RayPlatformContact.transform)
                {
                    m_CurrentPlatform = RayPlatformContact.transform;
                    m_PlatformPrevFramePos = m_CurrentPlatform.position;
                }
            }
            #endregion
            // Runs after state handling, so a state entered this frame decides whether the gauge
            // refills.
            ElementalGaugeUpdate();
            AilmentUpdate();
        }

        /// <summary>
        /// Physics step: updates grounding, applies state-dependent X movement, then performs any
        /// jump the handlers flagged. Unity may run it zero or several times per Update.
        /// </summary>
        void FixedUpdate()
        {
            #region Post-Fixed-Update Elements

            //Internal call to set bool if grounded and m_Animator graphical grounded.
            FixedUpdateGroundedCheck();
            // Vertical input is mirrored into the Animator each physics step; ProcessAI also sets
            // it.
            m_Animator.SetFloat("Vertical Direction", m_fYAxisInput);

            FixedUpdateXAxisManagement();
            // Launch flagged by ProcessJumpPrepState or ProcessMidAirJumpPrepState. It is applied
            // here because it adds a physics impulse.
            if (m_bLaunchJump)
            {
                // Clearing m_bAirBorn while m_bGrounded is set true below marks the just-launched
                // phase. FixedUpdateGroundedCheck then takes its leaving-the-floor branch, and
                // ProcessJumpState does not treat the floor still under the feet as a landing.
                m_bAirBorn = false;

                // Up held beyond the dead zone scales the impulse by its largest value during
                // prep: 0.9 gives 56250 and 0.2 gives 12500. With no up input the full 62500 is
                // used, and burden multiplies either case by 0.625.
                if (m_fYMaxJumpRatePreJump >= c_fDirectionInputDeadZone)
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x, m_fMaxJumpingForce * m_fYMaxJumpRatePreJump * getJumpAilmentMultiplier()), ForceMode2D.Impulse);
                else
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0, m_fMaxJumpingForce * getJumpAilmentMultiplier()), ForceMode2D.Impulse);

                // Cleared so the next jump starts with no stored rate.
                m_fYMaxJumpRatePreJump = 0.0f;
                SetPlayerState(eCharacterState.ePSJump);
                m_bGrounded = true;
                m_Animator.SetBool("Grounded", false);
                m_bLaunchJump = false;
            }
            else if (!(m_PlayState == eCharacterState.ePSInjured || m_PlayState == eCharacterState.ePSJumpPrep ||
               m_PlayState == eCharacterState.ePSJump) && m_bGrounded)
            {
                // In grounded states other than injured and the jump states, any upward velocity
                // is cancelled. This keeps the slope force of walking and similar pushes from
                // lifting the fighter off the floor.
                if (GetComponent<Rigidbody2D>().velocity.y > 0.0f)
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
            }
            #endregion
        }

        /// <summary>
        /// Sets m_bGrounded and the Animator's Grounded flag. Outside the jump states it is a plain
        /// overlap test. In jump prep and jump it has two phases: before m_bAirBorn is set it waits
        /// for the feet to leave the ground, and afterwards it tests for ground again and tilts the
        /// ground check to the slope.
        /// </summary>
        protected void FixedUpdateGroundedCheck()
        {
            if (m_PlayState == eCharacterState.ePSJumpPrep || m_PlayState == eCharacterState.ePSJump)
            {
                if (m_bAirBorn)
                {
                    m_bGrounded = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine) ? true : false;
                    m_Animator.SetBool("Grounded", m_bGrounded);

                    if (m_bAirBorn == true)
                        CalculateGroundSlopeIntoGroundCheck();
                    else
                        m_TGroundCheck.rotation = Quaternion.identity;
                }
                else
                {
                    // Just-launched phase: m_bAirBorn becomes true only once the circle no longer
                    // touches ground. m_bGrounded is then cleared, so the next ground contact
                    // counts as a landing.
                    m_bAirBorn = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine) ? true : false;
                    if (m_bAirBorn == true)
                        m_bAirBorn = false;
                    else
                        m_bAirBorn = true;

                    if (m_bAirBorn == true)
                    {
                        m_bGrounded = false;
                        m_TGroundCheck.rotation = Quaternion.identity;
                    }

                    if (m_PlayState == eCharacterState.ePSJump)
                        m_Animator.SetBool("Grounded", true);
                    else
                        m_Animator.SetBool("Grounded", m_bAirBorn);
                }
            }
            else
            {
                // In any other state, grounded means the circle overlaps m_LMGroundDefine during
                // this step.
                m_bGrounded = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine) ? true : false;
                m_Animator.SetBool("Grounded", m_bGrounded);
            }
        }

        /// <summary>
        /// Rotates m_TGroundCheck to match the ground below. A first angle is computed from the
        /// fighter and floor-collider positions; it is replaced when a 1-unit ray straight down
        /// hits ground, using the hit normal. Nothing changes when the circle finds no ground.
        /// </summary>
        protected void CalculateGroundSlopeIntoGroundCheck()
        {
            Collider2D RayFloorContact = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fGroundCheckRadius, m_LMGroundDefine);
            if (RayFloorContact != null)
            {
                m_TGroundCheck.rotation = Quaternion.identity;

                Vector2 v2Comp1 = Instance.transform.position;
                Vector2 v2Comp2 = RayFloorContact.transform.position;
                float fZDegreeOfRotation = Vector2.Angle(v2Comp1, v2Comp2);
                Vector3 v3Comp1 = Vector3.Cross(v2Comp1, v2Comp2);
                if (v3Comp1.z > 0)
                    fZDegreeOfRotation = 360 - fZDegreeOfRotation;
                m_TGroundCheck.Rotate(Vector3.forward * fZDegreeOfRotation);


                RaycastHit2D hit = Physics2D.Raycast(Instance.transform.position, Vector3.down, 1.0f, m_LMGroundDefine);
                if (hit.collider != null)
                {
                    // Atan2 of (normal.x, −normal.y) converted to degrees, then shifted by 180.
                    // Flat ground has normal (0, 1), giving 180 and a rotation of 0; a normal of
                    // (0.5, 0.866) gives 150 and a rotation of 330.
                    float angle = 57.29578f * Mathf.Atan2(hit.normal.x, -hit.normal.y);
                    if (angle >= 180)
                        m_TGroundCheck.rotation = Quaternion.Euler(0.0f, 0.0f, angle - 180.0f);
                    else
                        m_TGroundCheck.rotation = Quaternion.Euler(0.0f, 0.0f, angle + 180.0f);
                }
            }
        }

        /// <summary>
        /// Chooses the X-axis rule for the state. Walking accelerates with input, airborne states
        /// steer, injured states slide with light damping, and every other grounded state brakes
        /// hard. Jump prep keeps its velocity and only reports speed to the Animator.
        /// </summary>
        protected virtual void FixedUpdateXAxisManagement()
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
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSJumpSpecial:
                    CalculateAirHorizontalVelocity();
                    break;
                case eCharacterState.ePSFaint:
                    // During the first 24 frames of a faint the knockback slide decays slowly;
                    // after that the fighter brakes like an idle one.
                    if (m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
                        CalculateGroundedHaltingHorizontalVelocity();
                    else
                        CalculateInjuredHorizontalVelocity();
                    break;
                case eCharacterState.ePSLanding:
                    CalculateGroundedHaltingHorizontalVelocity();
                    break;
                case eCharacterState.ePSMidAirJumping:
                    CalculateAirHorizontalVelocity();
                    break;
            }
        }

        /// <summary>
        /// Moves the fighter by how far the current platform moved since the last record. It runs
        /// after Update, so a platform found this frame is already set.
        /// </summary>
        void LateUpdate()
        {
            if (m_CurrentPlatform != null)
            {
                m_PlatformDelta = m_CurrentPlatform.position - m_PlatformPrevFramePos;
                transform.position += m_PlatformDelta;
                m_PlatformPrevFramePos = m_CurrentPlatform.position;
            }
        }

        /*
        This function gets player input. Initializes all necessary info.
        */
        protected void ReadPlayerInput()
        {
            // Button flags are cleared first. GetButtonDown is true only on the frame of a press,
            // while guard uses GetButton and stays true as long as the button is held.
            m_bAttackInput = false;
            m_bSpecialInput = false;
            m_bJumpInput = false;
            m_bGuard = false;

            // Axis values are raw, so keyboard input gives exactly −1, 0 or 1.
            switch (m_iInputID)
            {
                case 1:
                    m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
                    m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");

                    m_bAttackInput = Input.GetButtonDown("P1 Attack");
                    m_bSpecialInput = Input.GetButtonDown("P1 Elemental");
                    m_bJumpInput = Input.GetButtonDown("P1 Jump");
                    m_bGuard = Input.GetButton("P1 Guard");
                    break;
                case 2:
                    m_fXAxisInput = Input.GetAxisRaw("P2 Horizontal");
                    m_fYAxisInput = Input.GetAxisRaw("P2 Vertical");

                    m_bAttackInput = Input.GetButtonDown("P2 Attack");
                    m_bSpecialInput = Input.GetButtonDown("P2 Elemental");
                    m_bJumpInput = Input.GetButtonDown("P2 Jump");
                    m_bGuard = Input.GetButton("P2 Guard");
                    break;
                default:
                    m_fXAxisInput = Input.GetAxisRaw("P1 Horizontal");
                    m_fYAxisInput = Input.GetAxisRaw("P1 Vertical");

                    m_bAttackInput = Input.GetButtonDown("P1 Attack");
                    m_bSpecialInput = Input.GetButtonDown("P1 Elemental");
                    m_bJumpInput = Input.GetButtonDown("P1 Jump");
                    m_bGuard = Input.GetButton("P1 Guard");
                    break;
            }

            // A jump press triggers the Animator at once, before the state handler decides whether
            // a jump is allowed.
            if (m_bJumpInput == true)
                m_Animator.SetTrigger("Jump Button");
            m_Animator.SetBool("Guarding", m_bGuard);
        }

        /// <summary>
        /// Runs the handler for the state current at the start of the frame. Handlers read the
        /// input fields and call SetPlayerState to move on; a newly entered state's handler first
        /// runs on the next frame.
        /// </summary>
        protected void StateManager()
        {
            switch (m_PlayState)
            {
                case eCharacterState.ePSIdle:
                    ProcessIdleState();
                    break;
                case eCharacterState.ePSWalk:
                    ProcessWalkingState();
                    break;
                case eCharacterState.ePSGuard:
                    ProcessGuardState();
                    break;
                case eCharacterState.ePSDuck:
                    ProcessDuckState();
                    break;
                case eCharacterState.ePSJumpPrep:
                    ProcessJumpPrepState();
                    break;
                case eCharacterState.ePSJump:
                    ProcessJumpState();
                    break;
                case eCharacterState.ePSInjured:
                    ProcessInjureState();
                    break;
                case eCharacterState.ePSStandAttack:
                    ProcessStandAttackState();
                    break;
                case eCharacterState.ePSDuckAttack:
                    ProcessDuckAttackState();
                    break;
                case eCharacterState.ePSUpAttack:
                    ProcessUpAttackState();
                    break;
                case eCharacterState.ePSJumpAttack:
                    ProcessJumpAttackState();
                    break;
                case eCharacterState.ePSStandSpecial:
                    ProcessStandSpecialState();
                    break;
                case eCharacterState.ePSDuckSpecial:
                    ProcessDuckingSpecialState();
                    break;
                case eCharacterState.ePSUpSpecial:
                    ProcessUpSpecialState();
                    break;
                case eCharacterState.ePSJumpSpecial:
                    ProcessJumpSpecialState();
                    break;
                case eCharacterState.ePSFaint:
                    ProcessFaintState();
                    break;
                case eCharacterState.ePSLanding:
                    ProcessLandingState();
                    break;
                case eCharacterState.ePSMidAirJumping:
                    ProcessMidAirJumpPrepState();
                    break;
            }
        }
        #endregion

        #region GUI
        /// <summary>
        /// Draws this fighter's HUD block at Screen.width / 6 × m_iInputID: ailment icon, elemental
        /// gauge, combo count, and health or K.O. Unity can call it several times per frame;
        /// besides drawing it only writes the shared style's font size and m_RGBGuiColor.
        /// </summary>
        public void OnGUI()
        {
            GUI.depth = c_iGUIDepth;
            //Ailments occur in GUI Based.
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilNA)//Just a light check.
            {
                // UV corner of the icon for the current ailment within the 4×2 sheet; each icon
                // spans 0.25 by 0.5 of the texture.
                Vector2 v2UV6464Offset = getAilmentRenderPos(m_AilmentStatus);
                // Three phases counted from m_fAilmentBeginTick: full size for 30 frames,
                // shrinking for the next 15, then a 16×16 icon at the lower right.
                if (m_fCurrentFrame < m_fAilmentBeginTick + c_fFullSizeAilmentDisplayLength)
                {
                    GUI.DrawTextureWithTexCoords(
                        new Rect((Screen.width / 6.0f) * m_iInputID + 24, Screen.height / 32.0f - 6, 64, 64),
                        (Texture)m_T2DAilmentGUI,
                        new Rect(v2UV6464Offset.x, v2UV6464Offset.y, 0.25f, 0.5f));
                }
                else if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fFullSizeAilmentDisplayLength + c_fAilmentDisplayShrinkLength)
                {
                    GUI.DrawTextureWithTexCoords(
                        new Rect((Screen.width / 6.0f) * m_iInputID + 72, Screen.height / 32.0f + 42, 16, 16),
                        (Texture)m_T2DAilmentGUI,
                        new Rect(v2UV6464Offset.x, v2UV6464Offset.y, 0.25f, 0.5f));
                }
                else//Full to shrinking size
                {
                    // Shrink fraction from 0 to 1 over the 15 frames. Six frames in it is 0.4,
                    // giving a 44.8-pixel icon moved 19.2 pixels right and down, so the icon ends
                    // at the small icon's spot (+48, +48).
                    float fInfoLerp = (m_fCurrentFrame - m_fAilmentBeginTick - c_fFullSizeAilmentDisplayLength) / c_fAilmentDisplayShrinkLength;
                    GUI.DrawTextureWithTexCoords(
                        new Rect((Screen.width / 6.0f) * m_iInputID + 24 + 48 * fInfoLerp, Screen.height / 32.0f - 6 + 48 * fInfoLerp, 64 - 48 * fInfoLerp, 64 - 48 * fInfoLerp),
                        (Texture)m_T2DAilmentGUI,
                        new Rect(v2UV6464Offset.x, v2UV6464Offset.y, 0.25f, 0.5f));
                }
            }

            #region Draw Health and Elemental Gauge
            // After a refused attack the gauge is tinted from black back to white over 12 frames.
            // GUI.color stays set until the reset after the gauge is drawn.
            if (m_fCurrentFrame < m_fPrevFrameElementExhaust + c_fGUIEnergyExhaustDisplayLength)
            {
                GUI.color = Color.Lerp(Color.black, Color.white, (m_fCurrentFrame - m_fPrevFrameElementExhaust) / c_fGUIEnergyExhaustDisplayLength);
            }
            // Empty background from the left half of the gauge texture, at full height.
            GUI.DrawTextureWithTexCoords(
                new Rect((Screen.width / 6.0f) * m_iInputID, Screen.height / 32.0f, 32, 64),
                (Texture)m_T2DElementalGaugeGUI,
                new Rect(0, 0, 0.5f, 100 / 100.0f));
            // Fill fraction of the gauge, drawn from the bottom. At 25 of 100 the fill is 16
            // pixels tall, starts 48 pixels down, and samples the bottom quarter of the right
            // half.
            float fYAnchor = (m_fElementGauge / m_fMaxElement);
            GUI.DrawTextureWithTexCoords(
                new Rect((Screen.width / 6.0f) * m_iInputID, Screen.height / 32.0f + 64 * (1.0f - fYAnchor), 32, 64 * fYAnchor),
                (Texture)m_T2DElementalGaugeGUI,
                new Rect(0.5f, 0, 0.5f, fYAnchor));
            // GUI.color is global, so it is reset before the labels are drawn.
            GUI.color = Color.white;


            if (m_iCurrentChainCount >= c_iGUIMinComboLinkDisplay)
            {
                string strCombo = string.Format("Combo Link: {0,3:d}", m_iCurrentChainCount);
                // For 6 frames after a hit the label pops. Three frames in, the fraction is 0.5,
                // giving size 10 and a colour halfway from red to black.
                if (m_fCurrentFrame <= m_fPrevFrameInjuryInflictedGUI + c_iGUIComboPopLengthFrames)
                {
                    float fTimeFraction = (m_fCurrentFrame - m_fPrevFrameInjuryInflictedGUI) / c_iGUIComboPopLengthFrames;
                    m_GSHealthFont.fontSize = (int)Mathf.Lerp(c_iGUIMaxComboFontSize, c_iGUIMinComboFontSize, fTimeFraction);
                    GUI.color = Color.Lerp(Color.red, Color.black, fTimeFraction);
                }
                else
                {
                    m_GSHealthFont.fontSize = c_iGUIMinComboFontSize;
                    GUI.color = Color.white;
                }
                GUI.Label(new Rect((Screen.width / 6.0f) * m_iInputID + 24, Screen.height / 32.0f + 42, 64, 32), strCombo, m_GSHealthFont);
            }

            // A fainted fighter shows K.O. in black at the largest size instead of a number.
            if (m_PlayState == eCharacterState.ePSFaint)
            {
                string strHealth = string.Format("K.O.");
                m_GSHealthFont.fontSize = c_iGUIFontMaxSizeCap;
                GUI.color = Color.black;
                GUI.Label(new Rect((Screen.width / 6.0f) * m_iInputID + 24, Screen.height / 32.0f - 8, 64, 64), strHealth, m_GSHealthFont);
            }
            else
            {
                // Negative health is not drawn.
                if (m_fHealth >= 0)
                {
                    string strHealth = string.Format("{0,7:f1}%", m_fHealth);
                    // Font size grows with health from 12 toward 20. At 127.5 health it is 127.5 /
                    // 255 × 8 = 4 points over 12, so 16.
                    if (m_fHealth >= c_fGUILifePercentageFullSizeCap)
                        m_GSHealthFont.fontSize = c_iGUIFontMaxSizeCap;
                    else
                        m_GSHealthFont.fontSize = ((int)(m_fHealth / c_fGUILifePercentageFullSizeCap * (c_iGUIFontMaxSizeCap - c_iGUIFontMinSize))) + c_iGUIFontMinSize;

                    // Colour goes from white to yellow up to 100 health, then from yellow to dark
                    // red by 255. Color.Lerp clamps its parameter, so higher values stay dark red.
                    if (m_fHealth < c_fBaseWeightMultiplierInjuryBalance)
                    {
                        m_RGBGuiColor = Color.Lerp(Color.white, Color.yellow, m_fHealth / c_fBaseWeightMultiplierInjuryBalance);
                    }
                    else
                    {
                        m_RGBGuiColor = Color.Lerp(Color.yellow, new Color(0.5f, 0, 0), (m_fHealth - c_fBaseWeightMultiplierInjuryBalance) / (c_fGUILifePercentageFullSizeCap - c_fBaseWeightMultiplierInjuryBalance));
                    }

                    // In the 4 frames after a hit the label is larger and darker, fading out. One
                    // frame after the hit it gains (3 / 4) × 4 = 3 points and is 75% of the way
                    // toward black.
                    if (m_fCurrentFrame < m_fPrevFrameInjuryInflictedGUI + c_fGUIFontInjuryFontSizeBoostFrameCount)
                    {
                        m_GSHealthFont.fontSize += (int)((((m_fPrevFrameInjuryInflictedGUI + c_fGUIFontInjuryFontSizeBoostFrameCount) - m_fCurrentFrame) / c_fGUIFontInjuryFontSizeBoostFrameCount) * c_iGUIFontInjuryFontSizeBoost);
                        m_RGBGuiColor = Color.Lerp(m_RGBGuiColor, Color.black, (((m_fPrevFrameInjuryInflictedGUI + c_fGUIFontInjuryFontSizeBoostFrameCount) - m_fCurrentFrame) / c_fGUIFontInjuryFontSizeBoostFrameCount));
                    }
                    GUI.color = m_RGBGuiColor;
                    GUI.Label(new Rect((Screen.width / 6.0f) * m_iInputID + 24, Screen.height / 32.0f - 8, 64, 64), strHealth, m_GSHealthFont);
                }
            }
            #endregion
        }
        #endregion

        #region Hit Detection
        /// <summary>
        /// Ends the current attack's hits: forgets who was struck, clears the damage data and
        /// resets the per-attack trigger flags. It is called on every state change and on each
        /// frame after an attack's active window.
        /// </summary>
        protected void TurnOffHitDetection()
        {
            m_lstInjuredIDs.Clear();
            m_sDamageData.Initialize();
            m_bAttackHitTrigger = false;
            m_bAttackGuardTrigger = false;
            m_bAttackEnabled = false;
        }
        #endregion

        #region Player Movement and Physics Manager Operations
        /// <summary>
        /// Zeroes small horizontal input, turns the sprite toward the input direction by flipping
        /// localScale.x, and returns whether horizontal input is beyond the dead zone. For example,
        /// 0.15 is zeroed and returns false. Callers use the result to choose walking over idle.
        /// </summary>
        protected bool CheckDirectionFacing()
        {
            HorizontalDeadZoneCheck();
            if (Mathf.Abs(m_fXAxisInput) >= c_fDirectionInputDeadZone)
            {
                if (m_fXAxisInput > 0)
                {
                    if (m_bFaceRight == false)
                    {
                        m_bFaceRight = true;
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }
                }
                else
                {
                    if (m_bFaceRight == true)
                    {
                        m_bFaceRight = false;
                        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Picks the next airborne state by priority: attack, then special, then a mid-air jump if
        /// any remain. With no button pressed it stays in ePSJump. A jump press with no mid-air
        /// jumps left leaves the state unchanged.
        /// </summary>
        protected void ReadAiredInput()
        {
            #region Air attacks
            if (m_bAttackInput == true)
            {
                SetPlayerState(eCharacterState.ePSJumpAttack);
            }
            #endregion
            #region Air Elemental Attacks
            else if (m_bSpecialInput == true)
            {
                SetPlayerState(eCharacterState.ePSJumpSpecial);
            }
            #endregion
            #region Mid-Air Jump
            else if (m_bJumpInput == true)
            {
                if (m_iNumRemainingMidAirJumps > 0)
                    SetPlayerState(eCharacterState.ePSMidAirJumping);
            }
            #endregion
            #region Keep airborne state
            else
            {
                SetPlayerState(eCharacterState.ePSJump);
            }
            #endregion
        }
        /// <summary>
        /// Chooses a grounded action; also used when leaving attack recovery. It first tilts the
        /// ground check to the slope, then reads vertical input. Down picks duck attack, duck
        /// special or plain duck; up picks up attack or up special and otherwise does nothing; near
        /// neutral picks stand attack or stand special. An attack press with an item in hand uses
        /// or throws it, and with empty hands first tries a pickup.
        /// </summary>
        protected void ReadGroundedInput()
        {
            CalculateGroundSlopeIntoGroundCheck();
            // Vertical input must exceed the dead zone, so −0.5 takes the down branch while 0.1
            // takes the neutral one.
            if (Mathf.Abs(m_fYAxisInput) > c_fDirectionInputDeadZone)//Duck or Up Attack
            {
                if (m_fYAxisInput < -c_fDirectionInputDeadZone)//Duck Attack
                {
                    if (m_bAttackInput == true) //Basic Attack
                    {
                        // Items that can be used in hand are used; others are thrown by
                        // HurlHeldItem, which leaves the hand empty.
                        if (m_gOHeldItem != null)//If holding something, use or release weapon
                        {
                            if (m_gOHeldItem.GetComponent<Items.ItemBase>().IsUsableWhileHeld())
                                m_gOHeldItem.GetComponent<Items.ItemBase>().UseWhileHeld();
                            else
                                HurlHeldItem();
                        }
                        else if (CheckingForItemPickUp() == false)
                        {
                            // The attack happens only when no pickable item lies at the feet; a
                            // pickup attempt uses up the press.
                            SetPlayerState(eCharacterState.ePSDuckAttack);
                        }
                    }
                    else if (m_bSpecialInput == true) //Special
                    {
                        SetPlayerState(eCharacterState.ePSDuckSpecial);
                    }
                    else//Normal duck
                    {
                        SetPlayerState(eCharacterState.ePSDuck);
                    }
                }
                else//Up Attack
                {
                    if (m_bAttackInput == true) //Basic Attack
                    {
                        if (m_gOHeldItem != null)//If holding something, use or release weapon
                        {
                            if (m_gOHeldItem.GetComponent<Items.ItemBase>().IsUsableWhileHeld())
                                m_gOHeldItem.GetComponent<Items.ItemBase>().UseWhileHeld();
                            else
                                HurlHeldItem();
                        }
                        else if (CheckingForItemPickUp() == false)
                        {
                            SetPlayerState(eCharacterState.ePSUpAttack);
                        }
                    }
                    else if (m_bSpecialInput == true) //Special
                    {
                        SetPlayerState(eCharacterState.ePSUpSpecial);
                    }
                }
            }
            else//Standard Attack
            {
                if (m_bAttackInput == true) //Basic Attack
                {
                    if (m_gOHeldItem != null)//If holding something, use or release weapon
                    {
                        if (m_gOHeldItem.GetComponent<Items.ItemBase>().IsUsableWhileHeld())
                            m_gOHeldItem.GetComponent<Items.ItemBase>().UseWhileHeld();
                        else
                            HurlHeldItem();
                    }
                    else if (CheckingForItemPickUp() == false)
                    {
                        SetPlayerState(eCharacterState.ePSStandAttack);
                    }
                }
                else if (m_bSpecialInput == true) //Special
                {
                    SetPlayerState(eCharacterState.ePSStandSpecial);
                }
            }
        }
        /// <summary>
        /// Accepts a head item only when none is worn, and returns whether it was taken.
        /// </summary>
        public bool ReceiveHeadObject(GameObject a_gOHeadPiece)
        {
            if (m_gOHeadWornItem == null)
            {
                m_gOHeadWornItem = a_gOHeadPiece;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unequips the worn head item. If ForcedUnequip returns false, the item is also detached
        /// from its parent here; in either case the reference is cleared.
        /// </summary>
        public void RemoveHeadObject()
        {
            if (m_gOHeadWornItem != null)
            {
                if (!m_gOHeadWornItem.GetComponent<Items.ItemBase>().ForcedUnequip())
                    m_gOHeadWornItem.transform.parent = null;

                ReleaseHeadWornItem();
            }
        }
        /// <summary>
        /// Only forgets the reference; the item object itself is not touched.
        /// </summary>
        public void ReleaseHeadWornItem()
        {
            m_gOHeadWornItem = null;
        }
        /// <summary>
        /// Looks for an item at the feet and tries to pick it up. Returns false when nothing is
        /// found or the item is not ready. Returns true whenever a ready item was found, even if
        /// PickUpItem refused, in which case nothing is held.
        /// </summary>
        protected bool CheckingForItemPickUp()
        {
            Collider2D PotentialHeldContact = Physics2D.OverlapCircle(m_TGroundCheck.position, c_fItemGroundCheckRadius, m_LMItemMask);
            if (PotentialHeldContact == null)
                return false;
            Items.ItemBase PotentialHeldItem = PotentialHeldContact.gameObject.GetComponent<Items.ItemBase>();
            if (PotentialHeldItem != null)//double check. PotentialHeldContact
            {
                if (PotentialHeldItem.IsReadyToPickUp())
                {
                    if (PotentialHeldItem.PickUpItem(m_THeldItemPosition, m_iInputID))
                        m_gOHeldItem = PotentialHeldContact.gameObject;
                    return true;
                }
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// Throws the held item in the facing direction and empties the hand. Running in the facing
        /// direction faster than the dead zone gives a force-based throw with spin; otherwise the
        /// item gets a fixed-velocity toss. The release point is offset by
        /// m_v2StandingItemTossLocalOffset, mirrored in X when facing left.
        /// </summary>
        protected virtual void HurlHeldItem()
        {
            if (m_gOHeldItem != null)
            {
                m_gOHeldItem.GetComponent<Items.ItemBase>().BeginToBeHurled();
                m_gOHeldItem.transform.localScale = Vector3.one;

                if (m_bFaceRight == true)
                {
                    if (GetComponent<Rigidbody2D>().velocity.x > c_fDirectionInputDeadZone)
                    {
                        m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x + m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);
                        // Force-based throw: at an X speed of 10 with attack 100, the item gets
                        // 2000 in X and 160 × its mass × 0.5 in Y, plus the spin of
                        // m_fMovingThrowItemTorque.
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x * m_fAttackPower * m_fMovingThrowItemXMultiplier, m_fMovingThrowItemYBaseForce * m_gOHeldItem.GetComponent<Rigidbody2D>().mass * m_fMovingThrowItemYMultiplier));
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(m_fMovingThrowItemTorque);
                    }
                    else
                    {
                        m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x + m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);
                        // The standing toss sets velocity directly, negating
                        // m_fStandingItemTossXForce so the default −4 sends the item right at 4.
                        m_gOHeldItem.GetComponent<Rigidbody2D>().velocity = new Vector2(-m_fStandingItemTossXForce, m_fStandingItemTossYForce);
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(m_fStandingItemTossTorque);
                    }
                }
                else
                {
                    if (GetComponent<Rigidbody2D>().velocity.x < -c_fDirectionInputDeadZone)
                    {
                        m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x - m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x * m_fAttackPower * m_fMovingThrowItemXMultiplier, m_fMovingThrowItemYBaseForce * m_gOHeldItem.GetComponent<Rigidbody2D>().mass * m_fMovingThrowItemYMultiplier));
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(-m_fMovingThrowItemTorque);
                    }
                    else
                    {
                        m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x - m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);
                        m_gOHeldItem.GetComponent<Rigidbody2D>().velocity = new Vector2(m_fStandingItemTossXForce, m_fStandingItemTossYForce);
                        m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(-m_fStandingItemTossTorque);
                    }
                }

                m_gOHeldItem = null;
            }
        }
        /// <summary>
        /// Releases the held item with the same small toss as a standing throw, but calls DropItem
        /// instead of BeginToBeHurled. Guard presses and fainting use it.
        /// </summary>
        protected virtual void DropHeldItem()
        {
            if (m_gOHeldItem != null)
            {
                m_gOHeldItem.GetComponent<Items.ItemBase>().DropItem();
                m_gOHeldItem.transform.localScale = Vector3.one;

                if (m_bFaceRight == true)
                {
                    m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x + m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);                    
                    m_gOHeldItem.GetComponent<Rigidbody2D>().velocity = new Vector2(-m_fStandingItemTossXForce, m_fStandingItemTossYForce);
                    m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(m_fStandingItemTossTorque);
                }
                else
                {
                    m_gOHeldItem.transform.position = new Vector3(m_gOHeldItem.transform.position.x - m_v2StandingItemTossLocalOffset.x, m_gOHeldItem.transform.position.y + m_v2StandingItemTossLocalOffset.y, m_gOHeldItem.transform.position.z);
                    m_gOHeldItem.GetComponent<Rigidbody2D>().velocity = new Vector2(m_fStandingItemTossXForce, m_fStandingItemTossYForce);
                    m_gOHeldItem.GetComponent<Rigidbody2D>().AddTorque(-m_fStandingItemTossTorque);
                }

                m_gOHeldItem = null;
            }
        }
        public Transform getHeadEquipTransform()
        {
            return m_THeadEquipPosition;
        }
        /// <summary>
        /// Single entry point for state changes, and only an actual change does anything: it
        /// resizes the BoxCollider2D for the new pose, records the entry frame and turns hit
        /// detection off. Attack and special states are refused when the gauge is below their cost;
        /// the gauge is then emptied, the state stays, and false is returned. Otherwise it returns
        /// true, including when the state is unchanged.
        /// </summary>
        protected virtual bool SetPlayerState(eCharacterState a_State)
        {
            #region Executions for entering-state validation and specific code routines
            if (m_PlayState != a_State)
            {
                switch (a_State)
                {
                    case eCharacterState.ePSIdle:
                        BoxCollider2D MyCollider = Instance.GetComponent<BoxCollider2D>();
                        // Collider offsets and sizes are written in sixteenths of a unit; idle is
                        // 9/16 wide and 1 unit tall, offset 1/16 right and 2/16 up.
                        MyCollider.offset = new Vector2(1.0f / 16, 2.0f / 16);
                        MyCollider.size = new Vector2(9.0f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSWalk:
                        // Walking starts its footstep timer fresh.
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        BoxCollider2D MyCollider2 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider2.offset = new Vector2(1.0f / 16, 2.0f / 16);
                        MyCollider2.size = new Vector2(9.50f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSGuard:
                        BoxCollider2D MyCollider3 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider3.offset = new Vector2(2.0f / 16, 2.0f / 16);
                        MyCollider3.size = new Vector2(10.0f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSDuck:
                        BoxCollider2D MyCollider4 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider4.offset = new Vector2(1.0f / 16, 0.0f / 16);
                        MyCollider4.size = new Vector2(9.0f / 16, 10.0f / 16);
                        break;
                    case eCharacterState.ePSJumpPrep:
                        BoxCollider2D MyCollider5 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider5.offset = new Vector2(2.0f / 16, 2.0f / 16);
                        MyCollider5.size = new Vector2(14.0f / 16, 12.0f / 16);
                        break;
                    case eCharacterState.ePSJump:
                        BoxCollider2D MyCollider6 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider6.offset = new Vector2(0.0f / 16, 2.0f / 16);
                        MyCollider6.size = new Vector2(8.0f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSInjured:
                        BoxCollider2D MyCollider7 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider7.offset = new Vector2(0.0f / 16, 2.0f / 16);
                        MyCollider7.size = new Vector2(14.0f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSStandAttack:
                        // The cost check here only gates entry; the handler deducts the cost on
                        // the first active frame.
                        if (m_fElementGauge < m_fEleCostStandAttack)
                        {
                            // A refused attempt still empties the gauge and restarts the
                            // slow-recovery breather.
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider8 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider8.offset = new Vector2(1.0f / 16, 1.0f / 16);
                            MyCollider8.size = new Vector2(10.0f / 16, 14.0f / 16);
                            // All four normal attacks share the Standard Attack trigger, and all
                            // four specials share the Special Attack trigger.
                            m_Animator.SetTrigger("Standard Attack");
                        }
                        break;
                    case eCharacterState.ePSDuckAttack:
                        if (m_fElementGauge < m_fEleCostDuckAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider9 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider9.offset = new Vector2(0.0f / 16, 0.0f / 16);
                            MyCollider9.size = new Vector2(10.0f / 16, 9.0f / 16);
                            m_Animator.SetTrigger("Standard Attack");
                        }
                        break;
                    case eCharacterState.ePSUpAttack:
                        if (m_fElementGauge < m_fEleCostUpAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider10 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider10.offset = new Vector2(1.0f / 16, 0.0f / 16);
                            MyCollider10.size = new Vector2(17.0f / 16, 9.0f / 16);
                            m_Animator.SetTrigger("Standard Attack");
                        }
                        break;
                    case eCharacterState.ePSJumpAttack:
                        if (m_fElementGauge < m_fEleCostJumpAttack)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider11 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider11.offset = new Vector2(0.0f / 16, -1.0f / 16);
                            MyCollider11.size = new Vector2(10.0f / 16, 21.0f / 16);
                            m_Animator.SetTrigger("Standard Attack");
                        }
                        break;
                    case eCharacterState.ePSStandSpecial:
                        if (m_fElementGauge < m_fEleCostStandSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider12 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider12.offset = new Vector2(0.0f / 16, 1.0f / 16);
                            MyCollider12.size = new Vector2(10.0f / 16, 16.0f / 16);
                            m_Animator.SetTrigger("Special Attack");
                        }
                        break;
                    case eCharacterState.ePSDuckSpecial:
                        if (m_fElementGauge < m_fEleCostDuckSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider13 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider13.offset = new Vector2(1.0f / 16, 0.0f / 16);
                            MyCollider13.size = new Vector2(9.0f / 16, 8.0f / 16);
                            m_Animator.SetTrigger("Special Attack");
                        }
                        break;
                    case eCharacterState.ePSUpSpecial:
                        if (m_fElementGauge < m_fEleCostUpSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider14 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider14.offset = new Vector2(0.0f / 16, 1.0f / 16);
                            MyCollider14.size = new Vector2(9.0f / 16, 16.0f / 16);
                            m_Animator.SetTrigger("Special Attack");
                        }
                        break;
                    case eCharacterState.ePSJumpSpecial:
                        if (m_fElementGauge < m_fEleCostJumpSpecial)
                        {
                            EnergyFailAttackAttempt();
                            return false;
                        }
                        else
                        {
                            BoxCollider2D MyCollider15 = Instance.GetComponent<BoxCollider2D>();
                            MyCollider15.offset = new Vector2(1.0f / 16, 2.0f / 16);
                            MyCollider15.size = new Vector2(10.0f / 16, 16.0f / 16);
                            m_Animator.SetTrigger("Special Attack");
                        }
                        break;
                    case eCharacterState.ePSLanding:
                        BoxCollider2D MyColliderLanding = Instance.GetComponent<BoxCollider2D>();
                        MyColliderLanding.offset = new Vector2(1.0f / 16, 0.0f / 16);
                        MyColliderLanding.size = new Vector2(9.0f / 16, 8.0f / 16);
                        break;
                    case eCharacterState.ePSMidAirJumping:
                        BoxCollider2D MyCollider16 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider16.offset = new Vector2(-2.0f / 16, 2.0f / 16);
                        MyCollider16.size = new Vector2(10.0f / 16, 16.0f / 16);
                        break;
                    case eCharacterState.ePSFaint:
                        // Starts the faint fade and the 24-frame window that
                        // IsCharacterFullyFainted waits for.
                        m_fFaintBeginFrame = m_fCurrentFrame;
                        BoxCollider2D MyCollider17 = Instance.GetComponent<BoxCollider2D>();
                        MyCollider17.offset = new Vector2(1.0f / 16, -4.0f / 16);
                        MyCollider17.size = new Vector2(20.0f / 16, 8.0f / 16);
                        break;
                    default:
                        break;
                }

                // The entry frame becomes the base for every startup, active, recovery and prep
                // count, and hit detection left over from the previous state is cleared.
                m_PlayState = a_State;
                m_fPrevStateFrame = m_fCurrentFrame;
                TurnOffHitDetection();
            }
            #endregion
            return true;
        }
        /// <summary>
        /// Zeroes horizontal input strictly inside the dead zone of 0.1875 either way; a value of
        /// exactly 0.1875 stays.
        /// </summary>
        void HorizontalDeadZoneCheck()
        {
            if (m_fXAxisInput < c_fDirectionInputDeadZone && m_fXAxisInput > -c_fDirectionInputDeadZone)
                m_fXAxisInput = 0.0f;
        }
        /// <summary>
        /// Vertical counterpart of the check above.
        /// </summary>
        void VerticalDeadZoneCheck()
        {
            if (m_fYAxisInput < c_fDirectionInputDeadZone && m_fYAxisInput > -c_fDirectionInputDeadZone)
                m_fYAxisInput = 0.0f;
        }
        /// <summary>
        /// Enters the airborne state without a jump. It marks the fighter airborne so the next
        /// ground contact is a landing, cancels upward speed, and clears any stored jump rate.
        /// </summary>
        protected void BeginFalling()
        {
            m_bAirBorn = true;
            if (GetComponent<Rigidbody2D>().velocity.y > 0.0f)
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
            m_fYMaxJumpRatePreJump = 0;
            SetPlayerState(eCharacterState.ePSJump);
        }
        /// <summary>
        /// Restores mid-air jumps, clears m_bAirBorn and the jump rate, enters the landing pose,
        /// and plays a landing sound from the ground below.
        /// </summary>
        protected void BeginLanding()
        {
            m_iNumRemainingMidAirJumps = m_iMaxMidAirJumps;
            m_bAirBorn = false;
            m_fYMaxJumpRatePreJump = 0;
            SetPlayerState(eCharacterState.ePSLanding);
            PlayLandingSFX();
        }
        /// <summary>
        /// Casts 2 units down from the fighter and plays the step sound of whatever it hits,
        /// picking the component by tag. The footstep timer is reset only when a surface with a
        /// known tag answers.
        /// </summary>
        protected void PlayGroundedWalkSFX()
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 2, m_LMGroundDefine);
            if (hit)
            {
                switch (hit.transform.tag.ToString())
                {
                    case "Landscape":
                        hit.transform.GetComponent<Landscape>().PlayStepSFX();
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        break;
                    case "Platform":
                        hit.transform.GetComponent<Platforms.PlatformBase>().PlayStepSFX();
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        break;
                    default:
                        Debug.Log("Unexpected landing with " + hit.transform.name.ToString() + "   Tag: " + hit.transform.tag.ToString());
                        break;
                }
            }
        }
        /// <summary>
        /// Uses the same cast as the walking sound. Landscape surfaces play their step sound and
        /// Platform surfaces their landing sound.
        /// </summary>
        protected void PlayLandingSFX()
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, -transform.up, 2, m_LMGroundDefine);
            if (hit)
            {
                switch (hit.transform.tag.ToString())
                {
                    case "Landscape":
                        hit.transform.GetComponent<Landscape>().PlayStepSFX();
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        break;
                    case "Platform":
                        hit.transform.GetComponent<Platforms.PlatformBase>().PlayLandingSFX();
                        m_fPrevFootSFXFrame = m_fCurrentFrame;
                        break;
                    default:
                        Debug.Log("Unexpected landing with " + hit.transform.name.ToString() + "   Tag: " + hit.transform.tag.ToString());
                        break;
                }
            }
        }
        /// <summary>
        /// Penalty for trying an attack without enough gauge: empties the gauge, restarts the
        /// 90-frame slow-recovery breather, and starts the 12-frame black gauge flash.
        /// </summary>
        protected void EnergyFailAttackAttempt()
        {
            m_fPrevElementalAttackFrame = m_fCurrentFrame;
            m_fElementGauge = 0.0f;
            m_fPrevFrameElementExhaust = m_fCurrentFrame;
        }

        /// <summary>
        /// Enters jump prep and seeds the jump rate from up input above the dead zone;
        /// ProcessJumpPrepState keeps the largest value seen over the prep frames.
        /// </summary>
        protected void BeginJump()
        {
            SetPlayerState(eCharacterState.ePSJumpPrep);
            if (m_fYAxisInput > c_fDirectionInputDeadZone)
                m_fYMaxJumpRatePreJump = m_fYAxisInput;
            else
                m_fYMaxJumpRatePreJump = 0.0f;
        }
        #endregion

        #region Movement Calculation Routines
        /// <summary>
        /// Walking: pushes along the ground with input × 2675 × the grounded ailment multiplier,
        /// and clamps X speed to 16.5 × that multiplier. Force is added only while speed in the
        /// input direction is below the cap.
        /// </summary>
        protected void CalculateGroundedHorizontalVelocity()
        {
            float fGroundedAilmentMultiplier = getGroundedAilmentSpeedMultiplier();

            // Force for this step, signed by the input. Full right gives 2675, or 1337.5 when
            // paralyzed.
            float fXInputVolume = m_fXAxisInput * m_fWalkingSpeedAccel * fGroundedAilmentMultiplier;
            if (m_TGroundCheck.localRotation.z <= c_fMaxSlopeWalkDegrees || m_TGroundCheck.localRotation.z >= 360 - c_fMaxSlopeWalkDegrees)
            {
                if (m_fXAxisInput < 0)
                {
                    // No push once the velocity is already at the cap in this direction; the check
                    // reads velocity from before this step's force.
                    if (GetComponent<Rigidbody2D>().velocity.x > -(m_fMaxWalkingSpeed * fGroundedAilmentMultiplier))
                    {
                        // X uses the cosine, and Y the slope multiplier times the sine, of the
                        // ground check's rotation.z value. The sine is negated when the ground
                        // check's euler z angle is above c_fMaxSlopeWalkDegrees.
                        if (m_TGroundCheck.eulerAngles.z <= c_fMaxSlopeWalkDegrees)
                            GetComponent<Rigidbody2D>().AddForce(new Vector2(fXInputVolume * Mathf.Cos(m_TGroundCheck.rotation.z), fXInputVolume * c_fSlopeHeightMultiplier * Mathf.Sin(m_TGroundCheck.rotation.z)));
                        else
                            GetComponent<Rigidbody2D>().AddForce(new Vector2(fXInputVolume * Mathf.Cos(m_TGroundCheck.rotation.z), fXInputVolume * c_fSlopeHeightMultiplier * -Mathf.Sin(m_TGroundCheck.rotation.z)));
                        // AddForce changes velocity at the next simulation step, so this clamp
                        // acts on velocity carried over from earlier steps.
                        if (GetComponent<Rigidbody2D>().velocity.x < -(m_fMaxWalkingSpeed * fGroundedAilmentMultiplier))
                            GetComponent<Rigidbody2D>().velocity = new Vector2(-m_fMaxWalkingSpeed * fGroundedAilmentMultiplier, GetComponent<Rigidbody2D>().velocity.y);
                    }
                }
                else
                {
                    if (GetComponent<Rigidbody2D>().velocity.x < m_fMaxWalkingSpeed * fGroundedAilmentMultiplier)
                    {
                        if (m_TGroundCheck.eulerAngles.z <= c_fMaxSlopeWalkDegrees)
                            GetComponent<Rigidbody2D>().AddForce(new Vector2(fXInputVolume * Mathf.Cos(m_TGroundCheck.rotation.z), fXInputVolume * c_fSlopeHeightMultiplier * Mathf.Sin(m_TGroundCheck.rotation.z)));
                        else
                            GetComponent<Rigidbody2D>().AddForce(new Vector2(fXInputVolume * Mathf.Cos(m_TGroundCheck.rotation.z), fXInputVolume * c_fSlopeHeightMultiplier * -Mathf.Sin(m_TGroundCheck.rotation.z)));
                        if (GetComponent<Rigidbody2D>().velocity.x > m_fMaxWalkingSpeed * fGroundedAilmentMultiplier)
                            GetComponent<Rigidbody2D>().velocity = new Vector2(m_fMaxWalkingSpeed * fGroundedAilmentMultiplier, GetComponent<Rigidbody2D>().velocity.y);
                    }
                }
            }
            // Reported as absolute speed, so the Animator gets no direction.
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
        }

        /// <summary>
        /// Braking: multiplies X velocity by 0.1 each physics step and keeps Y.
        /// </summary>
        protected void CalculateGroundedHaltingHorizontalVelocity()
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x * m_fGroundedHaltingMultiplier, GetComponent<Rigidbody2D>().velocity.y);
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
        }

        /// <summary>
        /// Slow braking for knockback: 0.9 per physics step.
        /// </summary>
        protected void CalculateInjuredHorizontalVelocity()
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x * c_fInjuredHorizHaltingMultiplier, GetComponent<Rigidbody2D>().velocity.y);
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
        }

        /// <summary>
        /// Air steering works like walking but without slope terms: the force is input × 1800 × the
        /// air ailment multiplier, capped at 11 × the same multiplier. With no input, X speed is
        /// kept rather than braked.
        /// </summary>
        protected void CalculateAirHorizontalVelocity()
        {
            float fAiredAilmentMultiplier = getAirAilmentSpeedMultiplier();

            if (m_fXAxisInput < 0)
            {
                if (GetComponent<Rigidbody2D>().velocity.x > -(m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier))
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(m_fXAxisInput * m_fAirHorizontalSpeedAccel * fAiredAilmentMultiplier, 0));
                    if (GetComponent<Rigidbody2D>().velocity.x < -(m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier))
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier, GetComponent<Rigidbody2D>().velocity.y);
                }
            }
            else
            {
                if (GetComponent<Rigidbody2D>().velocity.x < m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(m_fXAxisInput * m_fAirHorizontalSpeedAccel * fAiredAilmentMultiplier, 0));
                    if (GetComponent<Rigidbody2D>().velocity.x > m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier)
                        GetComponent<Rigidbody2D>().velocity = new Vector2(m_fMaxAirHorizontalSpeed * fAiredAilmentMultiplier, GetComponent<Rigidbody2D>().velocity.y);
                }
            }
            m_Animator.SetFloat("Horizontal Speed", Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x));
        }
        #endregion

        #region Character State -> Attack Management
        /// <summary>
        /// Handles one collider touched by the active hit box. Another fighter is struck at most
        /// once per attack, using this fighter's current damage data and its attack or elemental
        /// stat times the ailment multiplier. Items and item containers get no handling here, and
        /// anything else is logged.
        /// </summary>
        protected void AttackContactWithCollider(Collider2D a_CollidedTarget, bool a_bElemental)
        {
            switch (a_CollidedTarget.gameObject.tag.ToString())
            {
                case "Character":
                    // Skips this fighter's own collider and anyone already in m_lstInjuredIDs,
                    // keyed by transform instance ID.
                    if (a_CollidedTarget.transform.GetInstanceID() != transform.GetInstanceID() && m_lstInjuredIDs.IndexOf(a_CollidedTarget.transform.GetInstanceID()) == -1)
                    {
                        // The target's return value says whether it guarded; NotifyHitContact uses
                        // it to update this fighter's counters and dizziness.
                        if (a_bElemental)
                            NotifyHitContact(a_CollidedTarget.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_sDamageData, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), a_bElemental));
                        else
                            NotifyHitContact(a_CollidedTarget.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_sDamageData, m_fAttackPower * getPhysicalAttackAilmentMultiplier(), a_bElemental));
                        // Recorded even when the hit was guarded or the target had fainted, so the
                        // target is not tried again until TurnOffHitDetection.
                        m_lstInjuredIDs.Add(a_CollidedTarget.transform.GetInstanceID());
                    }
                    break;
                case "Item":
                    if (m_gOHeldItem != a_CollidedTarget.gameObject)
                    {
                        //Possible interaction with the held item.
                    }
                    break;
                case "Item Container":
                    Debug.Log("Need collision function for 'Item Container' in AttackContactWithCollider().");
                    break;
                default:
                    Debug.Log("CharacterBase - AttackContactWithCollider: Unknown type of collision.  Look into this.  Layer is " + a_CollidedTarget.gameObject.layer.ToString() + ".  Name is " + a_CollidedTarget.gameObject.name.ToString());
                    break;
            }
        }
        #endregion

        #region State Process functions
        /// <summary>
        /// Idle on the ground. Jump comes first, then guard, which drops a held item instead of
        /// guarding; otherwise the fighter turns or walks and reads ground actions. Losing the
        /// ground starts a fall.
        /// </summary>
        protected void ProcessIdleState()
        {
            if (m_bGrounded == true)
            {
                if (m_bJumpInput == true)
                {
                    BeginJump();
                }
                else if (m_bGuard == true)
                {
                    // With an item in hand, the guard press drops it and the fighter stays idle
                    // for this frame.
                    if (m_gOHeldItem != null)
                        DropHeldItem();
                    else
                        SetPlayerState(eCharacterState.ePSGuard);
                }
                else
                {
                    if (CheckDirectionFacing() == true)
                    {
                        SetPlayerState(eCharacterState.ePSWalk);
                    }
                    // Read after a possible switch to walking, so an attack press still takes
                    // effect in the same frame.
                    ReadGroundedInput();

                }


            }
            else
            {
                // Losing the ground in any grounded state goes through BeginFalling.
                BeginFalling();
            }
        }

        /// <summary>
        /// Walking follows the same priorities as idle. With no horizontal input it returns to idle
        /// and still reads actions in the same frame; while walking it plays a footstep every 5
        /// frames.
        /// </summary>
        protected void ProcessWalkingState()
        {
            if (m_bGrounded == true)
            {
                if (CheckDirectionFacing() == true)
                {

                    if (m_bJumpInput)
                    {
                        BeginJump();
                    }
                    else if (m_bGuard == true)
                    {
                        if (m_gOHeldItem != null)
                            DropHeldItem();
                        else
                            SetPlayerState(eCharacterState.ePSGuard);

                    }
                    else
                    {
                        if (m_fCurrentFrame >= m_fPrevFootSFXFrame + m_fWalkingSFXDelayFrames)
                            PlayGroundedWalkSFX();
                        ReadGroundedInput();
                    }
                }
                else
                {
                    SetPlayerState(eCharacterState.ePSIdle);
                    ReadGroundedInput();
                }
            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// Guarding holds while the button is held or block stun lasts, draining 20 gauge per
        /// second. An empty gauge breaks the guard and falls back to idle or ground actions. Once
        /// the button is released and the stun is over, stale stun markers are cleared before a
        /// jump or ground actions are read.
        /// </summary>
        protected void ProcessGuardState()
        {
            if (m_bGrounded == true)
            {
                // Block stun from AttemptInflictInjuryToMe keeps the guard up for its frames even
                // after release; a blocked stand attack adds 2.
                if (m_bGuard == true || m_fCurrentFrame <= m_fPrevFrameInjuryInflicted + m_fStunValue)
                {
                    m_fElementGauge -= m_fGuardElementConsumptionPerSec * Time.deltaTime;
                    // Guarding counts as elemental use, so the gauge stays on the slow breather
                    // rate for 90 frames after the guard ends.
                    m_fPrevElementalAttackFrame = m_fCurrentFrame;
                    if (m_fElementGauge <= 0)
                    {
                        m_Animator.SetBool("Guarding", false);
                        m_bGuard = false;

                        if (CheckDirectionFacing() == false)
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }
                        ReadGroundedInput();
                    }
                }
                else
                {
                    if (m_fPrevFrameInjuryInflicted > 0)
                    {
                        m_fPrevFrameInjuryInflicted = -1;
                        m_fStunValue = 0.0f;
                    }

                    if (m_bJumpInput)
                    {
                        BeginJump();
                    }
                    else
                    {
                        if (CheckDirectionFacing() == false)
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }
                        ReadGroundedInput();
                    }
                }

            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// Ducking: turns with input, and jumps or guards like idle. It leaves the duck once down
        /// is released, going to walk if horizontal input remains. Ground actions are read every
        /// frame, so holding down keeps or re-enters the duck.
        /// </summary>
        protected void ProcessDuckState()
        {
            if (m_bGrounded == true)
            {
                CheckDirectionFacing();
                if (m_bJumpInput)
                {
                    BeginJump();
                }
                else if (m_bGuard == true)
                {
                    if (m_gOHeldItem != null)
                        DropHeldItem();
                    else
                        SetPlayerState(eCharacterState.ePSGuard);

                }
                else
                {
                    // Down released: a vertical value above −0.1875 leaves the duck.
                    if (m_fYAxisInput > -c_fDirectionInputDeadZone)
                    {
                        if (Mathf.Abs(m_fXAxisInput) < c_fDirectionInputDeadZone)
                        {
                            SetPlayerState(eCharacterState.ePSIdle);
                        }
                        else
                        {
                            SetPlayerState(eCharacterState.ePSWalk);
                        }
                    }
                    ReadGroundedInput();
                }

            }
            else
            {
                BeginFalling();

            }
        }

        /// <summary>
        /// Jump prep: for 3 frames after entry it records the strongest up input. From then on it
        /// raises m_bLaunchJump each frame until FixedUpdate launches and switches to ePSJump.
        /// Losing the ground during prep starts a fall instead.
        /// </summary>
        protected void ProcessJumpPrepState()
        {
            if (m_bGrounded == true)
            {
                CheckDirectionFacing();

                // With an entry at frame 100, the launch is flagged from frame 103.
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpPrep)
                {
                    m_bLaunchJump = true;
                }
                else
                {
                    if (m_fYAxisInput >= c_fDirectionInputDeadZone)
                    {
                        if (m_fYAxisInput > m_fYMaxJumpRatePreJump)
                            m_fYMaxJumpRatePreJump = m_fYAxisInput;
                    }
                }
            }
            else
            {
                BeginFalling();
            }
        }

        /// <summary>
        /// Airborne: lands when ground is touched after the feet have left it; otherwise turns with
        /// input and reads air actions. The grounded-but-not-airborne case just after launch also
        /// reads air actions.
        /// </summary>
        protected void ProcessJumpState()
        {
            if (m_bGrounded == true)
            {
                if (m_bAirBorn == true)
                    BeginLanding();
                else
                {
                    CheckDirectionFacing();
                    ReadAiredInput();
                }

            }
            else
            {
                CheckDirectionFacing();
                ReadAiredInput();
            }
        }

        /// <summary>
        /// Stays injured until frame m_fPrevFrameInjuryInflicted + m_fStunValue; hit at frame 100
        /// with 4.5 stun frames, the fighter recovers on frame 105. Recovery resets stun and the
        /// combo chain, then behaves like idle on the ground or starts a fall in the air.
        /// </summary>
        protected void ProcessInjureState()
        {
            if (m_fCurrentFrame >= m_fPrevFrameInjuryInflicted + m_fStunValue)
            {
                m_Animator.SetBool("Injured", false);
                m_fStunValue = 0.0f;
                m_fPrevFrameInjuryInflicted = -1;
                // The combo chain resets only when stun ends, so hits that keep the fighter
                // stunned keep counting.
                m_iCurrentChainCount = 0;

                if (m_bGrounded == false)
                    BeginFalling();
                else
                {
                    m_bAirBorn = false;
                    if (m_bJumpInput)
                    {
                        BeginJump();
                    }
                    else if (m_bGuard == true)
                    {
                        if (m_gOHeldItem != null)
                            DropHeldItem();
                        else
                            SetPlayerState(eCharacterState.ePSGuard);
                    }
                    else
                    {
                        // Idle is set first so turning and walking are decided from a neutral
                        // state, then ground actions are read.
                        SetPlayerState(eCharacterState.ePSIdle);
                        if (CheckDirectionFacing() == true)
                        {
                            SetPlayerState(eCharacterState.ePSWalk);
                        }
                        ReadGroundedInput();
                    }
                }
            }
            else
            {
                m_Animator.SetBool("Injured", true);
            }
        }

        /// <summary>
        /// Mid-air jump prep: lands if ground is touched. Otherwise it records the strongest up
        /// input for 4 frames, then raises the launch and uses up a mid-air jump.
        /// </summary>
        protected void ProcessMidAirJumpPrepState()
        {
            // Landing needs both flags. Just after a ground launch m_bAirBorn is false, so landing
            // is not possible then.
            if (m_bGrounded == true && m_bAirBorn == true)
            {
                BeginLanding();
            }
            else
            {
                CheckDirectionFacing();

                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountMidAirJumpPrep)
                {
                    m_bLaunchJump = true;
                    // Decremented in the same frame the launch is raised; FixedUpdate applies the
                    // impulse.
                    m_iNumRemainingMidAirJumps--;
                }
                else
                {
                    if (m_fYAxisInput >= c_fDirectionInputDeadZone)
                    {
                        if (m_fYAxisInput > m_fYMaxJumpRatePreJump)
                            m_fYMaxJumpRatePreJump = m_fYAxisInput;
                    }
                }
            }
        }

        /// <summary>
        /// Stand attack timeline, counted from m_fPrevStateFrame: startup, then active frames that
        /// sweep the hit box every frame, then recovery, then walk or idle with a fresh read of
        /// ground actions. Leaving the ground at any point starts a fall.
        /// </summary>
        protected virtual void ProcessStandAttackState()
        {
            if (m_bGrounded == true)
            {
                // During startup nothing happens except the braking applied in the physics step.
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandAttackStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)
                    {
                        // Runs on every frame after the active window, keeping hit state cleared
                        // through recovery.
                        TurnOffHitDetection();
                        // Recovery ends strictly after startup + active + recovery frames.
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive + m_fFrameCountStandAttackRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        // First active frame: plays the sound, loads this attack's damage data,
                        // moves the hit box to its local position, pays the gauge cost and counts
                        // the attack.
                        if (m_bAttackEnabled == false)
                        {
                            GetComponent<AudioSource>().clip = m_SFXStandAttack;
                            GetComponent<AudioSource>().Play();
                            m_sDamageData = m_sDStandAttack;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostStandAttack;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        //Only Check Fighters
                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        // Rectangle centred on the hit box with the attack's width and height; for
                        // the stand attack, 9/16 × 3/16 spans ±0.28125 in X and ±0.09375 in Y.
                        // Every overlapping collider on m_LMHitLayer is passed on, and fighters
                        // already hit are skipped there.
                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], false);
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
        /// Same timeline as the stand attack, with 8 startup, 6 active and 10 recovery frames and
        /// the duck attack's data.
        /// </summary>
        protected void ProcessDuckAttackState()
        {
            if (m_bGrounded == true)
            {
                //After StartUp
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckAttackStartUp + m_fFrameCountDuckAttackActive + m_fFrameCountDuckAttackRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else //Check for hit-boxes
                    {
                        if (m_bAttackEnabled == false)
                        {
                            GetComponent<AudioSource>().clip = m_SFXDuckAttack;
                            GetComponent<AudioSource>().Play();
                            m_sDamageData = m_sDDuckAttack;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostDuckAttack;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        //Only Check Fighters
                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], false);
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
        /// Same timeline with 4, 18 and 7 frames and the up attack's tall, narrow box.
        /// </summary>
        protected virtual void ProcessUpAttackState()
        {
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpAttackStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive + m_fFrameCountUpAttackRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else //Check for hit-boxes
                    {
                        if (m_bAttackEnabled == false)
                        {
                            GetComponent<AudioSource>().clip = m_SFXUpAttack;
                            GetComponent<AudioSource>().Play();
                            m_sDamageData = m_sDUpAttack;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostUpAttack;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        //Only Check Fighters
                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], false);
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
        /// Jump attack: landing cancels it at any frame. After 8 startup, 3 active and 12 recovery
        /// frames it returns to reading air actions; until then it stays in the attack state while
        /// airborne.
        /// </summary>
        protected void ProcessJumpAttackState()
        {
            if (m_bGrounded == true && m_bAirBorn == true)
            {
                BeginLanding();
            }
            else
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpAttackStartUp + m_fFrameCountJumpAttackActive + m_fFrameCountJumpAttackRecovery)
                        {
                            CheckDirectionFacing();
                            ReadAiredInput();
                        }
                    }
                    else //Check for hit-boxes
                    {
                        if (m_bAttackEnabled == false)
                        {
                            GetComponent<AudioSource>().clip = m_SFXJumpAttack;
                            GetComponent<AudioSource>().Play();
                            m_sDamageData = m_sDJumpAttack;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostJumpAttack;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        //Only Check Fighters
                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stand special: same timeline as the normal attacks, but hits use the elemental stat and
        /// elemental defense. No sound is played here.
        /// </summary>
        protected virtual void ProcessStandSpecialState()
        {
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        if (m_bAttackEnabled == false)
                        {
                            m_sDamageData = m_sDStandSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostStandSpecial;
                            // Elemental use restarts the 90-frame slow-recovery breather.
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], true);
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
        /// Ducking special: 10, 26 and 3 frames, with elemental hits.
        /// </summary>
        protected virtual void ProcessDuckingSpecialState()
        {
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        if (m_bAttackEnabled == false)
                        {
                            m_sDamageData = m_sDDuckSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostDuckSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;
                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], true);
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
        /// Up special: 7, 48 and 5 frames, with elemental hits.
        /// </summary>
        protected virtual void ProcessUpSpecialState()
        {
            if (m_bGrounded == true)
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery)
                        {
                            if (CheckDirectionFacing() == true)
                            {
                                SetPlayerState(eCharacterState.ePSWalk);
                            }
                            else
                            {
                                SetPlayerState(eCharacterState.ePSIdle);
                            }
                            ReadGroundedInput();
                        }
                    }
                    else
                    {
                        if (m_bAttackEnabled == false)
                        {
                            m_sDamageData = m_sDUpSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostUpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;

                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], true);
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
        /// Jump special: like the jump attack, landing cancels it; it uses 4, 7 and 5 frames and
        /// elemental hits.
        /// </summary>
        protected virtual void ProcessJumpSpecialState()
        {
            if (m_bGrounded == true && m_bAirBorn == true)
            {
                BeginLanding();
            }
            else
            {
                if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp)
                {
                    if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive)
                    {
                        TurnOffHitDetection();
                        if (m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery)
                        {
                            CheckDirectionFacing();
                            ReadAiredInput();
                        }
                    }
                    else //Check for hit-boxes
                    {
                        if (m_bAttackEnabled == false)
                        {
                            m_sDamageData = m_sDJumpSpecial;
                            m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
                            m_fElementGauge -= m_fEleCostJumpSpecial;
                            m_fPrevElementalAttackFrame = m_fCurrentFrame;

                            m_iNumAttacksPerformed++;
                            m_bAttackEnabled = true;
                        }

                        Collider2D[] CollisionCheckCharacter = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight / 2), new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth / 2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight / 2), m_LMHitLayer);

                        if (CollisionCheckCharacter != null)
                        {
                            for (int i = 0; i < CollisionCheckCharacter.Length; i++)
                            {
                                AttackContactWithCollider(CollisionCheckCharacter[i], true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Faint: sets the Animator flag every frame and darkens the sprite over the first 24
        /// frames. The handler offers no way out of this state.
        /// </summary>
        protected void ProcessFaintState()
        {
            m_Animator.SetBool("Fainted", true);
            if (m_fCurrentFrame < m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
            {
                gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, ((m_fCurrentFrame - m_fFaintBeginFrame) / c_fFaintingProcessFrameCount) * c_fFaintingFadingLerpMultiplier);
            }
        }

        /// <summary>
        /// Landing: turns with input, then after 3 frames jumps, walks or idles. Attack presses
        /// during landing are ignored.
        /// </summary>
        protected void ProcessLandingState()
        {
            // CheckDirectionFacing runs again below; both calls give the same result this frame,
            // since the first one already zeroed small input.
            CheckDirectionFacing();
            if (m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountLanding)
            {
                if (m_bJumpInput)
                {
                    BeginJump();
                }
                else if (CheckDirectionFacing() == true)
                {
                    SetPlayerState(eCharacterState.ePSWalk);
                }
                else
                {
                    SetPlayerState(eCharacterState.ePSIdle);
                }

            }
            else
            {

            }
        }

        /// <summary>
        /// Knocks the fighter out: drops the held item, unequips the head item, and enters the
        /// faint state, which starts the fade.
        /// </summary>
        public void SetCharacterToFainted()
        {
            DropHeldItem();
            RemoveHeadObject();
            SetPlayerState(eCharacterState.ePSFaint);
        }

        //This is used when a character is in the middle of recovering.
        public void ForceCharacterFaint()
        {
            // Same steps as SetCharacterToFainted, then the faint start is set to frame 0, so the
            // fade is skipped and IsCharacterFullyFainted is true at once.
            DropHeldItem();
            RemoveHeadObject();
            SetPlayerState(eCharacterState.ePSFaint);
            m_fFaintBeginFrame = 0.0f;
        }

        /// <summary>
        /// True only in ePSFaint, once 24 frames have passed since m_fFaintBeginFrame.
        /// </summary>
        public virtual bool IsCharacterFullyFainted()
        {
            if (m_PlayState == eCharacterState.ePSFaint)
            {
                if (m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// eAilNA always clears the current ailment. Any other ailment applies only when none is
        /// active, except that dizziness replaces any non-dizzy ailment. Returns whether the status
        /// changed; a second dizziness, or an ordinary ailment while one is active, is refused.
        /// </summary>
        public virtual bool AttemptApplyAilment(ProjectileBase.eAilment a_Ailment)
        {
            if (a_Ailment == ProjectileBase.eAilment.eAilNA)
            {
                // Particles are stopped before the status changes, because
                // TurnOffCurrentAilmentParticles picks the effect from the current status.
                TurnOffCurrentAilmentParticles();
                m_AilmentStatus = a_Ailment;
                m_fAilmentBeginTick = 0;
                return true;
            }

            // The first ailment applies, and its timer and icon start now.
            if (m_AilmentStatus == ProjectileBase.eAilment.eAilNA)
            {
                m_AilmentStatus = a_Ailment;
                m_fAilmentBeginTick = m_fCurrentFrame;
                TurnOnCurrentAilmentParticles();
                return true;
            }
            else
            {
                // While an ailment is active only dizziness can replace it, and only if the
                // current ailment is not dizziness already.
                if (a_Ailment == ProjectileBase.eAilment.eAilDizzy)
                {
                    if (m_AilmentStatus != ProjectileBase.eAilment.eAilDizzy)
                    {
                        TurnOffCurrentAilmentParticles();
                        m_AilmentStatus = a_Ailment;
                        m_fAilmentBeginTick = m_fCurrentFrame;
                        TurnOnCurrentAilmentParticles();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Plays the effect for the current status, so m_AilmentStatus must be set first.
        /// </summary>
        protected void TurnOnCurrentAilmentParticles()
        {
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilNA)
            {
                switch (m_AilmentStatus)
                {
                    case ProjectileBase.eAilment.eAilBurden:
                        m_PEBurden.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilBurn:
                        m_PEBurn.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilDizzy:
                        m_PEDizzy.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilMystify:
                        m_PEMystify.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilParalyze:
                        m_PEParalyze.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilPoison:
                        m_PEPoison.GetComponent<ParticleSystem>().Play();
                        break;
                    case ProjectileBase.eAilment.eAilSlump:
                        m_PESlump.GetComponent<ParticleSystem>().Play();
                        break;
                    default:
                        Debug.Log("Attempt to turn on unknown ailment particles.");
                        break;
                }
            }
        }

        /// <summary>
        /// Stops the effect for the current status if it is playing; call it before changing
        /// m_AilmentStatus.
        /// </summary>
        protected void TurnOffCurrentAilmentParticles()
        {
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilNA)
            {
                switch (m_AilmentStatus)
                {
                    case ProjectileBase.eAilment.eAilBurden:
                        if (m_PEBurden.GetComponent<ParticleSystem>().isPlaying)
                            m_PEBurden.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilBurn:
                        if (m_PEBurn.GetComponent<ParticleSystem>().isPlaying)
                            m_PEBurn.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilDizzy:
                        if (m_PEDizzy.GetComponent<ParticleSystem>().isPlaying)
                            m_PEDizzy.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilMystify:
                        if (m_PEMystify.GetComponent<ParticleSystem>().isPlaying)
                            m_PEMystify.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilParalyze:
                        if (m_PEParalyze.GetComponent<ParticleSystem>().isPlaying)
                            m_PEParalyze.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilPoison:
                        if (m_PEPoison.GetComponent<ParticleSystem>().isPlaying)
                            m_PEPoison.GetComponent<ParticleSystem>().Stop();
                        break;
                    case ProjectileBase.eAilment.eAilSlump:
                        if (m_PESlump.GetComponent<ParticleSystem>().isPlaying)
                            m_PESlump.GetComponent<ParticleSystem>().Stop();
                        break;
                    default:
                        Debug.Log("Attempt to turn on unknown ailment particles.");
                        break;
                }
            }
        }

        /// <summary>
        /// Refills the gauge only in calm states: idle, duck, injured, jump, jump prep, walk and
        /// landing. The rate is 2 per second during the 90-frame breather after elemental use and
        /// 12.5 afterwards, times the slump multiplier. From 0, a full refill takes 8 seconds, or
        /// 32 with slump.
        /// </summary>
        protected void ElementalGaugeUpdate()
        {
            //The last attack frame lock will not allow recharge.
            if (m_PlayState == eCharacterState.ePSIdle || m_PlayState == eCharacterState.ePSDuck || m_PlayState == eCharacterState.ePSInjured ||
                m_PlayState == eCharacterState.ePSJump || m_PlayState == eCharacterState.ePSJumpPrep || m_PlayState == eCharacterState.ePSWalk ||
                m_PlayState == eCharacterState.ePSLanding)
            {
                if (m_fCurrentFrame > m_fPrevElementalAttackFrame + m_fElementGaugeBreatherLength)
                {
                    // At 60 frames per second the full rate adds about 0.21 per frame.
                    m_fElementGauge += m_fFullElementRegenPerSec * Time.deltaTime * getElementalGaugeRecoveryAilmentMultiplier();
                }
                else
                {
                    m_fElementGauge += m_fBreatherElementRegenPerSec * Time.deltaTime * getElementalGaugeRecoveryAilmentMultiplier();
                }

                // Clamped to the maximum; giveElemenalEnergy clamps the same way.
                if (m_fElementGauge > m_fMaxElement)
                {
                    m_fElementGauge = m_fMaxElement;
                }
            }
        }

        /// <summary>
        /// Per-frame ailment upkeep: decays dizziness when the fighter is not dizzy, applies
        /// residual damage, and ends each timed ailment after its frame length.
        /// </summary>
        protected void AilmentUpdate()
        {
            #region Dizzy State Values Update
            if (m_AilmentStatus != ProjectileBase.eAilment.eAilDizzy)
            {
                // At 7.5 per second, a dizzy value of 200 fades in about 27 seconds if no further
                // hits land.
                m_fDizzyValue -= m_fDizzyRegenPerSec * Time.deltaTime;
                if (m_fDizzyValue < 0)
                {
                    m_fDizzyValue = 0;
                }
            }
            #endregion
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilNA:
                    //Do nothing
                    break;
                case ProjectileBase.eAilment.eAilParalyze:
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentParalyzeLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilBurn:
                    // Residual damage raises health directly, without the 999.9 cap or knockback.
                    m_fHealth += c_fAilmentBurnResidualDamagePerSec * Time.deltaTime;
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentBurnLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentMystifyLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilSlump:
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentSlumpLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilPoison:
                    m_fHealth += c_fAilmentPoisonResidualDamagePerSec * Time.deltaTime;
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentPoisonLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilBurden:
                    if (m_fCurrentFrame >= m_fAilmentBeginTick + c_fAilmentBurdenLength)
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilNA);
                    break;
                case ProjectileBase.eAilment.eAilDizzy:
                    // While dizzy, the value drains at 50 per second, and each attack, special or
                    // jump press this frame removes 25 more. Starting at 260, three presses every
                    // frame clear it in about four frames.
                    m_fDizzyValue -= m_fDizziedRegenPerSec * Time.deltaTime;
                    if (m_bAttackInput == true)
                    {
                        m_fDizzyValue -= m_fDizziedRegenPerButton;
                    }
                    if (m_bSpecialInput == true)
                    {
                        m_fDizzyValue -= m_fDizziedRegenPerButton;
                    }
                    if (m_bJumpInput == true)
                    {
                        m_fDizzyValue -= m_fDizziedRegenPerButton;
                    }

                    // Reset to 0 only when clearing succeeds, which it always does for eAilNA.
                    if (m_fDizzyValue <= 0)
                    {
                        if (AttemptApplyAilment(ProjectileBase.eAilment.eAilNA))
                            m_fDizzyValue = 0;
                    }
                    break;
                default:
                    Debug.Log("Unknown ailment.  Please handle for " + m_AilmentStatus.ToString());
                    break;
            }
        }


        /// <summary>
        /// 0.5 for paralysis and 0.875 for mystify on walking; 1 otherwise.
        /// </summary>
        protected float getGroundedAilmentSpeedMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilParalyze:
                    fReturnAttack = c_fAilmentParalyzedGroundedSpeedMultiplier;
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    fReturnAttack = c_fAilmentMystifyGroundedSpeedMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        /// <summary>
        /// 0.625 for paralysis and 0.95 for mystify on air steering; 1 otherwise.
        /// </summary>
        protected float getAirAilmentSpeedMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilParalyze:
                    fReturnAttack = c_fAilmentParalyzeAiredSpeedMultiplier;
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    fReturnAttack = c_fAilmentMystifyAiredSpeedMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        /// <summary>
        /// 0.5 for burn on the physical stat; 1 otherwise.
        /// </summary>
        protected float getPhysicalAttackAilmentMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilBurn:
                    fReturnAttack = c_fAilmentBurnPhysicalAttackMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        /// <summary>
        /// 0.5 for mystify on the elemental stat; 1 otherwise.
        /// </summary>
        protected float getElementalAttackAilmentMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilMystify:
                    fReturnAttack = c_fAilmentMystifyElementalAttackMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        /// <summary>
        /// 0.25 for slump on gauge recovery; 1 otherwise.
        /// </summary>
        protected float getElementalGaugeRecoveryAilmentMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilSlump:
                    fReturnAttack = c_fAilmentSlumpElementGaugeRecoveryMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        /// <summary>
        /// 0.625 for burden on the jump impulse; 1 otherwise.
        /// </summary>
        protected float getJumpAilmentMultiplier()
        {
            float fReturnAttack = 1.0f;
            switch (m_AilmentStatus)
            {
                case ProjectileBase.eAilment.eAilBurden:
                    fReturnAttack = c_fAilmentBurdenJumpForceMultiplier;
                    break;
                default:
                    fReturnAttack = 1.0f;
                    break;
            }
            return fReturnAttack;
        }
        #endregion

        #region AI Functions

        /// <summary>
        /// AI counterpart of ReadPlayerInput. It clears all emulated input, then sets the axes and
        /// button flags for the current sub-mode; StateManager reads them this frame just like
        /// player input.
        /// </summary>
        protected virtual void ProcessAI()
        {
            m_fXAxisInput = 0.0f;
            m_fYAxisInput = 0.0f;
            m_bAttackInput = false;
            m_bSpecialInput = false;
            m_bJumpInput = false;
            m_bGuard = false;

            switch (m_AIMode)
            {
                case eAISubMode.eAISM_M_Idle:
                    {
                        // Idle re-plans only once the scheduled frame arrives.
                        if (m_fCurrentFrame >= m_iAINextModeCheck)
                            CalculateNextBehaviorFromIdle();

                        // Keyboard keys 7 and 8 force a chase of the nearest fighter or a gather
                        // of the best-scoring item.
                        if (Input.GetKeyDown(KeyCode.Alpha7))
                        {
                            m_gOAITarget = m_CharManager.CalculateClosestCharacter(m_iInputID - 1);
                            m_AIMode = eAISubMode.eAISM_A_ChaseTarget;
                        }

                        if (Input.GetKeyDown(KeyCode.Alpha8))
                        {
                            m_gOAITarget = AICalculateClosestItemTargetValue();
                            m_AIMode = eAISubMode.eAISM_IR_ResourceGather;
                        }
                    }
                    break;
                case eAISubMode.eAISM_A_ChaseTarget:
                    {
                        // Chase: returns to idle if the target is gone, switches to close range
                        // within 0.75 units, jumps toward the target while airborne, and walks
                        // otherwise.
                        if (m_gOAITarget == null)
                        {
                            //Return to Idle
                            m_AIMode = eAISubMode.eAISM_M_Idle;
                            m_iAINextModeCheck = (int)m_fCurrentFrame + 5;
                        }
                        else if (Mathf.Abs(Vector2.Distance((Vector2)Instance.transform.position, (Vector2)m_gOAITarget.transform.position)) <= m_fAICloseRangeDistance)
                        {
                            m_AIMode = eAISubMode.eAISM_A_CloseRange;
                            m_iAINextModeCheck = (int)m_fCurrentFrame + 5;
                            // Random.Range with integers excludes the maximum, so the result is 0,
                            // 1 or 2: a neutral, up or down attack.
                            m_iAIModeMiscData = Random.Range(0, 3);

                        }
                        else if ((m_bGrounded == false || m_bAirBorn == true))
                        {
                            AIJumpTowardsDestination(m_gOAITarget.transform.position);
                        }
                        else
                        {
                            AIWalkTowardsDestination(m_gOAITarget.transform.position);
                        }
                    }
                    break;
                case eAISubMode.eAISM_A_CloseRange:
                    {
                        // Holds the chosen vertical direction every frame of close range, presses
                        // attack on exactly the scheduled frame, and returns to idle after a
                        // further two frames. Entered at frame 200, it attacks at frame 205 and
                        // goes idle at frame 208.
                        switch (m_iAIModeMiscData)
                        {
                            case 1:
                                m_fYAxisInput = 1.0f;
                                break;
                            case 2:
                                m_fYAxisInput = -1.0f;
                                break;
                        }
                        // m_fCurrentFrame holds whole frame numbers, so the equality is met on
                        // exactly one frame.
                        if (m_fCurrentFrame == m_iAINextModeCheck)
                            m_bAttackInput = true;
                        else if (m_fCurrentFrame > m_iAINextModeCheck + 2)
                            m_AIMode = eAISubMode.eAISM_M_Idle;
                    }
                    break;
                case eAISubMode.eAISM_IR_ResourceGather:
                    {
                        // Gather: goes idle if the item is gone. When any item is at the feet it
                        // tries a pickup and goes idle 3 frames later; otherwise it moves toward
                        // the item.
                        if (m_gOAITarget == null)
                        {
                            Debug.Log("Item going idle");
                            //Return to Idle
                            m_AIMode = eAISubMode.eAISM_M_Idle;
                            m_iAINextModeCheck = (int)m_fCurrentFrame + 5;
                        }
                        else if (Physics2D.OverlapCircle(m_TGroundCheck.position, c_fItemGroundCheckRadius, m_LMItemMask))
                        {
                            // If the pickup attempt finds nothing ready, the AI stays in gather
                            // mode and does not move this frame.
                            if (CheckingForItemPickUp())
                            {
                                Debug.Log("Item picked up?");
                                m_AIMode = eAISubMode.eAISM_M_Idle;
                                m_iAINextModeCheck = (int)m_fCurrentFrame + 3;
                            }
                        }
                        else
                        {
                            if (m_bGrounded == false || m_bAirBorn == true)
                                AIJumpTowardsDestination(m_gOAITarget.transform.position);
                            else
                                AIWalkTowardsDestination(m_gOAITarget.transform.position);
                        }
                    }
                    break;
            }

            m_Animator.SetFloat("Vertical Direction", m_fYAxisInput);
        }

        /// <summary>
        /// Weighted random choice among chasing, gathering and staying idle. Closer targets score
        /// higher, and a fixed weight of 50 favours idling. With a fighter at 2 units (2.5) and an
        /// item at 3 units (12 / 9 ≈ 1.33), a roll in [0, 53.83] chases below 2.5, gathers up to
        /// 3.83, and idles otherwise.
        /// </summary>
        protected virtual void CalculateNextBehaviorFromIdle()
        {
            GameObject gOMyTarget = AICalculateClosestCharacterTargetValue();
            float fCharValue = 0.0f;
            if (gOMyTarget != null)
            {
                fCharValue = AICalculateCharValue(gOMyTarget);
            }
            GameObject gOMyItemTarget = AICalculateClosestItemTargetValue();
            float fItemValue = 0.0f;
            if (gOMyItemTarget != null)
            {
                fItemValue = AICalculateItemValue(gOMyItemTarget);
            }

            // The next check is scheduled 30 frames ahead after choosing to chase, 15 after
            // choosing to gather, and 10 after staying idle.
            float fActivationValue = Random.Range(0, fCharValue + fItemValue + 50.0f);
            if (fActivationValue <= fCharValue && fCharValue > 0)
            {
                m_gOAITarget = m_CharManager.CalculateClosestCharacter(m_iInputID - 1);
                m_AIMode = eAISubMode.eAISM_A_ChaseTarget;
                m_iAINextModeCheck = (int)m_fCurrentFrame + 30;

            }
            else
            {
                // The roll is shifted so the item band starts where the character band ends.
                fActivationValue -= fCharValue;
                if (fActivationValue <= fItemValue && fItemValue > 0)
                {
                    m_gOAITarget = gOMyItemTarget;
                    m_AIMode = eAISubMode.eAISM_IR_ResourceGather;
                    m_iAINextModeCheck = (int)m_fCurrentFrame + 15;
                }
                else
                {
                    m_AIMode = eAISubMode.eAISM_M_Idle;
                    m_iAINextModeCheck = (int)m_fCurrentFrame + 10;

                }
            }
        }

        /// <summary>
        /// Asks the character manager for the fighter nearest this one, passing the index
        /// m_iInputID − 1.
        /// </summary>
        protected virtual GameObject AICalculateClosestCharacterTargetValue()
        {
            return m_CharManager.CalculateClosestCharacter(m_iInputID - 1);
        }

        /// <summary>
        /// Scans the manager's item list and returns the item with the highest
        /// AICalculateItemValue, which is the nearest, among items whose type ID is zero or more.
        /// Returns null when no item manager was given, the list is empty, or no item qualifies.
        /// </summary>
        protected virtual GameObject AICalculateClosestItemTargetValue()
        {
            if (m_ItemManager != null)
            {
                List<GameObject> lstItems = m_ItemManager.GetItemList();
                if (lstItems.Count > 0)
                {

                    GameObject gOChosenTarget = null;
                    float fHighestValue = 0.0f;
                    int iCounter = 0;
                    bool bGate = true;
                    while (bGate)
                    {
                        // Every listed item must carry an ItemBase component.
                        int iItemType = lstItems[iCounter].GetComponent<Items.ItemBase>().GetItemTypeID();
                        if (gOChosenTarget == null)//Nobody has been chosen yet.
                        {
                            // Items with a negative type ID are never chosen.
                            if (iItemType >= 0)
                            {
                                gOChosenTarget = lstItems[iCounter];
                                fHighestValue = AICalculateItemValue(lstItems[iCounter]);
                            }
                        }
                        else if (iItemType >= 0)
                        {
                            float fComparativeValue = AICalculateItemValue(lstItems[iCounter]);
                            if (fComparativeValue > fHighestValue)
                            {
                                gOChosenTarget = lstItems[iCounter];
                                fHighestValue = fComparativeValue;
                            }
                        }
                        iCounter++;

                        if (iCounter >= lstItems.Count)
                            bGate = false;
                    }




                    Debug.Log("Returned Item is " + gOChosenTarget);
                    return gOChosenTarget;
                }
                else
                    return null;
            }
            else
            {
                Debug.Log("Item List is null");
                return null;
            }
        }

        /// <summary>
        /// Score of 10 / distance²: 2.5 at 2 units, 10 at 1 unit.
        /// </summary>
        protected float AICalculateCharValue(GameObject a_Character)
        {
            float fDistance = Mathf.Abs(Vector2.Distance((Vector2)Instance.transform.position, (Vector2)a_Character.transform.position));
            return m_fAICharacterDistanceAssessmentBase / (fDistance * fDistance);
        }

        /// <summary>
        /// Score of 12 / distance².
        /// </summary>
        protected float AICalculateItemValue(GameObject a_Item)
        {
            float fDistance = Mathf.Abs(Vector2.Distance((Vector2)Instance.transform.position, (Vector2)a_Item.transform.position));
            return m_fAIItemDistanceAssessmentBase / (fDistance * fDistance);
        }

        /// <summary>
        /// Walks toward the target's X. When ground lies half a unit ahead at foot level, such as a
        /// step or a wall, it presses jump instead. Equal X gives no input.
        /// </summary>
        protected virtual void AIWalkTowardsDestination(Vector3 a_v3TargetPos)
        {
            if (a_v3TargetPos.x < Instance.transform.position.x)
            {
                // Probe point half a unit ahead of the feet, tested against the ground layer.
                Collider2D cCheck = Physics2D.OverlapPoint(new Vector2(m_TGroundCheck.position.x - 0.5f, m_TGroundCheck.position.y), m_LMGroundDefine);
                if (cCheck == null)
                    m_fXAxisInput = -1.0f;
                else
                {
                    Debug.Log("Jumping now");
                    m_bJumpInput = true;
                }
            }
            else if (a_v3TargetPos.x > Instance.transform.position.x)
            {
                Collider2D cCheck = Physics2D.OverlapPoint(new Vector2(m_TGroundCheck.position.x + 0.5f, m_TGroundCheck.position.y), m_LMGroundDefine);
                if (cCheck == null)
                    m_fXAxisInput = 1.0f;
                else
                {
                    Debug.Log("Jumping now");
                    m_bJumpInput = true;
                }
            }
        }
        /// <summary>
        /// Air steering toward the target. While rising it only steers. Falling or level, it also
        /// presses jump when the target is higher and the fighter is in the jump or injured state;
        /// ReadAiredInput turns that press into a mid-air jump if any remain.
        /// </summary>
        protected virtual void AIJumpTowardsDestination(Vector3 a_v3TargetPos)
        {
            // A positive Y velocity means the fighter is still rising.
            if (GetComponent<Rigidbody2D>().velocity.y > 0.0f)
            {
                if (a_v3TargetPos.x < Instance.transform.position.x)
                {
                    m_fXAxisInput = -1.0f;
                }
                else
                {
                    m_fXAxisInput = 1.0f;
                }
            }
            else
            {
                if (a_v3TargetPos.y > Instance.transform.position.y)
                {
                    if (m_PlayState == eCharacterState.ePSJump || m_PlayState == eCharacterState.ePSInjured)
                    {
                        m_bJumpInput = true;

                    }

                }

                if (a_v3TargetPos.x < Instance.transform.position.x)
                {
                    m_fXAxisInput = -1.0f;
                }
                else
                {
                    m_fXAxisInput = 1.0f;
                }
            }

        }
        #endregion

        #region External Interaction functions
        /// <summary>
        /// Applies a hit from another fighter or source. Damage = attack power × striking stat /
        /// own defense × a random factor within 1 ± half of f_sDRandomizeRange. A guard with enough
        /// gauge takes a fraction of the damage and block stun; otherwise the hit raises health,
        /// knocks back, extends stun and grows the combo chain. Fainted fighters ignore hits.
        /// </summary>
        public bool AttemptInflictInjuryToMe(Vector3 a_InflictedTransformPos, ProjectileBase.sDamage a_DamageData, float a_fAttackPowerStat, bool a_bElemental)
        {
            #region inflictInjury...
            if (m_PlayState != eCharacterState.ePSFaint)//Double checking that we're not calling this to give us an extra hit after being K.O.'ed
            {
                //Physical/Elemental damage formula:
                //Damage = ProjectilePowerStat*CharAtkPowerStat/CharDefStat*Randomize*Specialization
                float fRandomizeRange = 1.0f - (a_DamageData.f_sDRandomizeRange / 2) + Random.Range(0, a_DamageData.f_sDRandomizeRange);
                // The specialization factor is 1 here, so it leaves elemental damage unchanged.
                float fSpecialization = 1.0f;

                float fFinalDamage = 0;
                // With a range of 0.0625 the factor lies between 0.96875 and 1.03125, so a 5-power
                // stand attack from attack 100 on defense 100 deals 4.84 to 5.16.
                if (a_bElemental == true)
                    fFinalDamage = a_DamageData.f_sDAttackPower * a_fAttackPowerStat * fSpecialization / m_fElementDefPower * fRandomizeRange;
                else
                    fFinalDamage = a_DamageData.f_sDAttackPower * a_fAttackPowerStat / m_fDefensePower * fRandomizeRange;



                //Is defense on?
                if (m_PlayState == eCharacterState.ePSGuard && m_fElementGauge >= a_DamageData.f_sDBlockedElementalDrain)
                {
                    //Guard Elemental cost based on damage.
                    m_fElementGauge -= a_DamageData.f_sDBlockedElementalDrain;

                    // Guarding needs gauge at least equal to the attack's drain, which is paid
                    // above. With less gauge the hit falls through to the unguarded branch and
                    // ends the guard.
                    if (m_fHealth >= 0)
                    {
                        //HP damage formula
                        if (a_bElemental == true)
                            m_fHealth += fFinalDamage * c_fGuardedElementalMultiplier;
                        else
                            m_fHealth += fFinalDamage * c_fGuardedPhysicalMultiplier;
                        // The cap applies only when health was non-negative before the hit.
                        if (m_fHealth > c_fMaxHealthPercentage)
                            m_fHealth = c_fMaxHealthPercentage;
                    }
                    else
                    {
                        // From negative health, a guarded hit that brings health to zero or more
                        // still knocks the fighter out.
                        if (a_bElemental == true)
                            m_fHealth += fFinalDamage * c_fGuardedElementalMultiplier;
                        else
                            m_fHealth += fFinalDamage * c_fGuardedPhysicalMultiplier;
                        if (m_fHealth >= 0)
                        {
                            SetPlayerState(eCharacterState.ePSFaint);
                        }
                    }

                    //Stun physics
                    if (m_PlayState != eCharacterState.ePSFaint)
                    {
                        // Block stun adds to any running stun, and the window starts at the first
                        // hit. Two blocked stand attacks at frames 100 and 102 hold the guard
                        // until frame 104.
                        m_fStunValue += a_DamageData.f_sDBlockedStunForce;
                        if (m_fPrevFrameInjuryInflicted <= 0)
                            m_fPrevFrameInjuryInflicted = m_fCurrentFrame;
                    }
                }
                else
                {
                    // Unguarded hit: the chain count grows with every hit until the injured state
                    // ends.
                    m_iCurrentChainCount++;
                    // Non-negative health: add the damage, cap at 999.9, and become injured.
                    if (m_fHealth >= 0)
                    {
                        //HP damage formula
                        m_fHealth += fFinalDamage;
                        if (m_fHealth > c_fMaxHealthPercentage)
                            m_fHealth = c_fMaxHealthPercentage;

                        // Entering Injured ends any guard or attack and clears its hit detection;
                        // if the fighter is already injured, the state start frame is kept.
                        SetPlayerState(eCharacterState.ePSInjured);


                    }
                    else
                    {
                        m_fHealth += fFinalDamage;
                        // Set to Injured first, so a knockout still passes through a state change
                        // to Faint.
                        SetPlayerState(eCharacterState.ePSInjured);
                        if (m_fHealth >= 0)
                        {
                            SetPlayerState(eCharacterState.ePSFaint);
                        }
                    }

                    //Attacked Physics
                    float fDamageYForce = 1.0f;
                    // Knockback scale from health after the hit: 50 gives 50 / 200 + 0.55 = 0.8,
                    // and 175 gives 1 + 75 / 150 = 1.5.
                    if (m_fHealth < c_fBaseWeightMultiplierInjuryBalance)
                        fDamageYForce = m_fHealth / 200 + 0.55f;
                    else
                        fDamageYForce = 1 + ((m_fHealth - c_fBaseWeightMultiplierInjuryBalance) / 150);


                    // Pushed along transform.right away from the X of the hit's origin; a tie
                    // counts as a hit from the left. A stand attack at scale 0.8 gives 0.8 × 225 ×
                    // 100 = 18000.
                    if (a_InflictedTransformPos.x <= transform.position.x)
                    {
                        GetComponent<Rigidbody2D>().AddForce(transform.right * (fDamageYForce * a_DamageData.f_sDXAxisAtkForce * c_fBaseWeightMultiplierInjuryBalance));
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().AddForce(transform.right * -(fDamageYForce * a_DamageData.f_sDXAxisAtkForce * c_fBaseWeightMultiplierInjuryBalance));
                    }

                    // Vertical force uses the same scale; a negative f_sDYAxisAtkForce, as in the
                    // duck attack, pushes down.
                    GetComponent<Rigidbody2D>().AddForce(transform.up * (fDamageYForce * a_DamageData.f_sDYAxisAtkForce * c_fBaseWeightMultiplierInjuryBalance));

                    // Skipped when the hit caused a faint.
                    if (m_PlayState == eCharacterState.ePSInjured)
                    {
                        //Attacked duration
                        float fDamageDurationMultiplier = 1.0f;
                        // Stun length scale: 50 health gives 1.125, so a 4-frame stun becomes 4.5
                        // frames; 200 health gives 1.75, or 7 frames.
                        if (m_fHealth < c_fBaseWeightMultiplierInjuryBalance)
                            fDamageDurationMultiplier = m_fHealth / 400 + 1.0f;
                        else
                            fDamageDurationMultiplier = (m_fHealth - c_fBaseWeightMultiplierInjuryBalance) / 200 + 1.25f;




                        // Stun accumulates across a combo while the window start stays at the
                        // first hit.
                        m_fStunValue += a_DamageData.f_sDStunForce * fDamageDurationMultiplier;
                        if (m_fPrevFrameInjuryInflicted <= 0)
                            m_fPrevFrameInjuryInflicted = m_fCurrentFrame;
                    }
                }

                // Guarded and unguarded hits can both apply ailments and build dizziness, unless
                // the fighter has fainted.
                if (m_PlayState != eCharacterState.ePSFaint)
                {
                    #region Apply ailment (if any); and the type is NOT eAilNA
                    if (a_DamageData.eA_sDAilmentType != ProjectileBase.eAilment.eAilNA)
                    {
                        // Ailment chance: a probability of 0.25 applies the ailment on about a
                        // quarter of hits, subject to the one-at-a-time rule in
                        // AttemptApplyAilment.
                        float fApplyVolume = Random.Range(0, 1.0f);
                        if (fApplyVolume < a_DamageData.f_sDAilmentProbability)
                        {
                            AttemptApplyAilment(a_DamageData.eA_sDAilmentType);
                        }
                    }
                    #endregion
                    // Dizziness builds from every hit, guarded or not; exceeding 250 attempts to
                    // apply dizziness.
                    m_fDizzyValue += a_DamageData.f_sDDizzyPower;
                    if (m_fDizzyValue > m_fDizzyLimit)
                    {
                        AttemptApplyAilment(ProjectileBase.eAilment.eAilDizzy);
                    }
                }

                // Marks the hit for the HUD's combo pop and health boost, including blocked hits.
                m_fPrevFrameInjuryInflictedGUI = m_fCurrentFrame;



                //Whether the hit was guarded, as the attacker's NotifyHitContact takes it.
                return m_PlayState == eCharacterState.ePSGuard;
            }
            // Fainted fighters report an unguarded hit.
            return false;
            #endregion
        }

        public int getInputID()
        {
            return m_iInputID;
        }

        public bool getDirectionFaceRight()
        {
            return m_bFaceRight;
        }

        /// <summary>
        /// Records the outcome of a hit this fighter landed. Through the trigger flags it counts at
        /// most one guarded and one landed hit per attack.
        /// </summary>
        protected void NotifyHitContact(bool a_bGuarded)
        {
            if (a_bGuarded)
            {
                if (!m_bAttackGuardTrigger)
                {
                    m_iNumAttacksGuarded++;
                    m_bAttackGuardTrigger = true;
                }
            }
            else
            {
                // Landing a clean hit resets this fighter's own dizziness to 0.
                m_fDizzyValue = 0;
                if (!m_bAttackHitTrigger)
                {
                    m_iNumAttacksHit++;
                    m_bAttackHitTrigger = true;
                }
            }
        }

        /// <summary>
        /// Maps an ailment to the lower-left UV corner of its icon in the 4 × 2 sheet. eAilNA and
        /// unknown values give (0, 0), the same corner as slump.
        /// </summary>
        private Vector2 getAilmentRenderPos(ProjectileBase.eAilment a_Ailment)
        {
            //Note: The below value isn't in terms of pixels, but a fraction of the entire GUI texture.
            Vector2 v2UV6464 = Vector2.zero;
            switch (a_Ailment)
            {
                case ProjectileBase.eAilment.eAilParalyze:
                    v2UV6464 = new Vector2(0.25f, 0.5f);
                    break;
                case ProjectileBase.eAilment.eAilBurn:
                    v2UV6464 = new Vector2(0.5f, 0.5f);
                    break;
                case ProjectileBase.eAilment.eAilMystify:
                    v2UV6464 = new Vector2(0.75f, 0.5f);
                    break;
                case ProjectileBase.eAilment.eAilSlump:
                    v2UV6464 = new Vector2(0, 0);
                    break;
                case ProjectileBase.eAilment.eAilPoison:
                    v2UV6464 = new Vector2(0.25f, 0);
                    break;
                case ProjectileBase.eAilment.eAilBurden:
                    v2UV6464 = new Vector2(0.5f, 0);
                    break;
                case ProjectileBase.eAilment.eAilDizzy:
                    v2UV6464 = new Vector2(0.75f, 0);
                    break;
                default:
                    //Already set to Vector2.zero
                    break;
            }
            return v2UV6464;
        }
        #endregion

        #region Input Management
        /// <summary>
        /// Switches between device input and AI from the next Update on; the AI fields keep their
        /// current mode.
        /// </summary>
        public void setInputStyle(ePlayerInputStyle a_Input)
        {
            m_InputStyle = a_Input;
        }
        /// <summary>
        /// Changes which input axes are read and where the HUD is drawn.
        /// </summary>
        public void setPlayerInputID(int a_ID)
        {
            m_iInputID = a_ID;
        }
        #endregion

        /// <summary>
        /// Adds gauge, capped at m_fMaxElement: 95 + 10 gives 100.
        /// </summary>
        public void giveElemenalEnergy(float a_fEnergyAmount)
        {
            if (m_fElementGauge + a_fEnergyAmount >= m_fMaxElement)
            {
                m_fElementGauge = m_fMaxElement;
            }
            else
            {
                m_fElementGauge += a_fEnergyAmount;
            }
        }
        #region Manager Helper Functions
        /// <summary>
        /// Must be called before an AI-controlled fighter makes its first idle decision, since the
        /// character manager is used without a null check.
        /// </summary>
        public void ReceiveManagers(CharacterManager a_CharManager, ItemManager a_ItemManager)
        {
            m_CharManager = a_CharManager;
            m_ItemManager = a_ItemManager;
        }
        #endregion
        #region Character specialization functions
        /// <summary>
        /// Empty hooks for subclasses to set stats and frame data.
        /// </summary>
        protected virtual void CharacterStatSetup()
        {
        }
        #endregion
        #region Data Sub Calls
        protected virtual void FrameDataSetup()
        {
        }
        /// <summary>
        /// Fills the costs and the eight damage records for attacks and specials. Positions and box
        /// sizes are in sixteenths of a unit, as local positions for the hit-box transform.
        /// </summary>
        protected virtual void AttackDataSetup()
        {
            #region Cost Management
            m_fEleCostStandAttack = 0.0f;
            m_fEleCostDuckAttack = 0.0f;
            m_fEleCostUpAttack = 0.0f;
            m_fEleCostJumpAttack = 0.0f;
            m_fEleCostStandSpecial = 10.0f;
            m_fEleCostDuckSpecial = 10.0f;
            m_fEleCostUpSpecial = 10.0f;
            m_fEleCostJumpSpecial = 10.0f;
            #endregion
            #region Hit Box Data
            #region sStandHitBox data
            // Stand attack: a thin box 9/16 wide, placed 10/16 ahead and 0.5/16 down, with power 5
            // and a mostly sideways push.
            m_sDStandAttack.v3_sDLocalPosition = new Vector3(10.0f / 16, -0.5f / 16, 0);
            m_sDStandAttack.f_sDHitBoxWidth = 9.0f / 16;
            m_sDStandAttack.f_sDHitBoxHeight = 3.0f / 16;
            m_sDStandAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandAttack.f_sDAttackPower = 5;
            m_sDStandAttack.f_sDXAxisAtkForce = 225;
            m_sDStandAttack.f_sDYAxisAtkForce = 75;
            m_sDStandAttack.f_sDDizzyPower = 25;
            m_sDStandAttack.f_sDStunForce = 4;
            m_sDStandAttack.f_sDBlockedStunForce = 2;
            m_sDStandAttack.f_sDBlockedElementalDrain = 3.5f;
            m_sDStandAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandAttack.f_sDAilmentProbability = 0;
            m_sDStandAttack.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sDuckHitBox data
            m_sDDuckAttack.v3_sDLocalPosition = new Vector3(8.0f / 16, -9.5f / 16, 0);
            m_sDDuckAttack.f_sDHitBoxWidth = 10.0f / 16;
            m_sDDuckAttack.f_sDHitBoxHeight = 3.0f / 16;
            m_sDDuckAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckAttack.f_sDAttackPower = 9.5f;
            m_sDDuckAttack.f_sDXAxisAtkForce = 50;
            m_sDDuckAttack.f_sDYAxisAtkForce = -400;//Forcing him DOWN 
            m_sDDuckAttack.f_sDDizzyPower = 60;
            m_sDDuckAttack.f_sDStunForce = 7;
            m_sDDuckAttack.f_sDBlockedStunForce = 4;
            m_sDDuckAttack.f_sDBlockedElementalDrain = 8.5f;
            m_sDDuckAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckAttack.f_sDAilmentProbability = 0;
            m_sDDuckAttack.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sUpHitBox data
            m_sDUpAttack.v3_sDLocalPosition = new Vector3(8.0f / 16, 0.0f, 0);
            m_sDUpAttack.f_sDHitBoxWidth = 3.0f / 16;
            m_sDUpAttack.f_sDHitBoxHeight = 18.0f / 16;
            m_sDUpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDUpAttack.f_sDAttackPower = 13;
            m_sDUpAttack.f_sDXAxisAtkForce = 125;
            // The up attack launches hard: 1333 upward against 125 sideways.
            m_sDUpAttack.f_sDYAxisAtkForce = 1333;
            m_sDUpAttack.f_sDDizzyPower = 65;
            m_sDUpAttack.f_sDStunForce = 10;
            m_sDUpAttack.f_sDBlockedStunForce = 6;
            m_sDUpAttack.f_sDBlockedElementalDrain = 11;
            m_sDUpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDUpAttack.f_sDAilmentProbability = 0;
            m_sDUpAttack.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sJumpHitBox data
            m_sDJumpAttack.v3_sDLocalPosition = new Vector3(2.0f / 16, -7.0f / 16, 0);
            m_sDJumpAttack.f_sDHitBoxWidth = 5.0f / 16;
            m_sDJumpAttack.f_sDHitBoxHeight = 2.0f / 16;
            m_sDJumpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpAttack.f_sDAttackPower = 16;
            // The jump attack's sideways force of 1400 is the largest among the normal attacks.
            m_sDJumpAttack.f_sDXAxisAtkForce = 1400;
            m_sDJumpAttack.f_sDYAxisAtkForce = 300;
            m_sDJumpAttack.f_sDDizzyPower = 55;
            m_sDJumpAttack.f_sDStunForce = 3;
            m_sDJumpAttack.f_sDBlockedStunForce = 2;
            m_sDJumpAttack.f_sDBlockedElementalDrain = 5.5f;
            m_sDJumpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpAttack.f_sDAilmentProbability = 0;
            m_sDJumpAttack.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sStandSpecialHitBox data
            // Specials here have zero-size boxes at local position zero and power 11; subclasses
            // can replace them by overriding this method.
            m_sDStandSpecial.v3_sDLocalPosition = new Vector3(0 / 16, 0 / 16, 0);
            m_sDStandSpecial.f_sDHitBoxWidth = 0 / 16;
            m_sDStandSpecial.f_sDHitBoxHeight = 0 / 16;
            m_sDStandSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDStandSpecial.f_sDAttackPower = 11;
            m_sDStandSpecial.f_sDXAxisAtkForce = 100;
            m_sDStandSpecial.f_sDYAxisAtkForce = 0;
            m_sDStandSpecial.f_sDDizzyPower = 40;
            m_sDStandSpecial.f_sDStunForce = 3;
            m_sDStandSpecial.f_sDBlockedStunForce = 2;
            m_sDStandSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDStandSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDStandSpecial.f_sDAilmentProbability = 0;
            m_sDStandSpecial.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sDuckSpecialHitBox data            
            m_sDDuckSpecial.v3_sDLocalPosition = new Vector3(0 / 16, 0 / 16, 0);
            m_sDDuckSpecial.f_sDHitBoxWidth = 0 / 16;
            m_sDDuckSpecial.f_sDHitBoxHeight = 0 / 16;
            m_sDDuckSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDDuckSpecial.f_sDAttackPower = 11;
            m_sDDuckSpecial.f_sDXAxisAtkForce = 100;
            m_sDDuckSpecial.f_sDYAxisAtkForce = 0;
            m_sDDuckSpecial.f_sDDizzyPower = 40;
            m_sDDuckSpecial.f_sDStunForce = 3;
            m_sDDuckSpecial.f_sDBlockedStunForce = 2;
            m_sDDuckSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDDuckSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDDuckSpecial.f_sDAilmentProbability = 0;
            m_sDDuckSpecial.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sUpSpecialHitBox data            
            m_sDUpSpecial.v3_sDLocalPosition = new Vector3(0 / 16, 0 / 16, 0);
            m_sDUpSpecial.f_sDHitBoxWidth = 0 / 16;
            m_sDUpSpecial.f_sDHitBoxHeight = 0 / 16;
            m_sDUpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDUpSpecial.f_sDAttackPower = 11;
            m_sDUpSpecial.f_sDXAxisAtkForce = 100;
            m_sDUpSpecial.f_sDYAxisAtkForce = 0;
            m_sDUpSpecial.f_sDDizzyPower = 40;
            m_sDUpSpecial.f_sDStunForce = 3;
            m_sDUpSpecial.f_sDBlockedStunForce = 2;
            m_sDUpSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDUpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDUpSpecial.f_sDAilmentProbability = 0;
            m_sDUpSpecial.f_sDRandomizeRange = 0.0625f;
            #endregion
            #region sJumpSpecialHitBox data            
            m_sDJumpSpecial.v3_sDLocalPosition = new Vector3(0 / 16, 0 / 16, 0);
            m_sDJumpSpecial.f_sDHitBoxWidth = 0 / 16;
            m_sDJumpSpecial.f_sDHitBoxHeight = 0 / 16;
            m_sDJumpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
            m_sDJumpSpecial.f_sDAttackPower = 11;
            m_sDJumpSpecial.f_sDXAxisAtkForce = 100;
            m_sDJumpSpecial.f_sDYAxisAtkForce = 0;
            m_sDJumpSpecial.f_sDDizzyPower = 40;
            m_sDJumpSpecial.f_sDStunForce = 3;
            m_sDJumpSpecial.f_sDBlockedStunForce = 2;
            m_sDJumpSpecial.f_sDBlockedElementalDrain = 6.5f;
            m_sDJumpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
            m_sDJumpSpecial.f_sDAilmentProbability = 0;
            m_sDJumpSpecial.f_sDRandomizeRange = 0.0625f;
            #endregion
            #endregion
        }
        #endregion
    }
}
