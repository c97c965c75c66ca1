/*
 * Drake is a playable fighter built on CharacterBase. It overrides the per-state physics, state
 * entry and attack-processing hooks, and fills in its stats, frame windows and damage records.
 * SetPlayerState checks the element gauge, reshapes the BoxCollider2D, fires animator triggers and
 * records the frame the state began. Each Process*State method measures time from that frame to
 * split a move into start-up, active and recovery windows. It deducts the gauge, sets
 * m_sDamageData, spawns projectiles and runs the overlap hit test only in the active window. The
 * up attack's bounce flags are set in SetPlayerState and ProcessUpAttackState and consumed in
 * FixedUpdateXAxisManagement, so those three methods have to stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProjectileBase.Drake;

namespace BelneTra
{
	public class Drake : CharacterBase
	{
		/// <summary>
		/// Forward push for the stand attack, applied on every processed frame of the start-up and
		/// recovery windows, while the active window uses the stronger value below.
		/// </summary>
		private const float 	c_fStandAttack_ForwardForce_Slow = 3000f;
		/// <summary>
		/// Forward push applied on every processed frame of the stand attack's active window, about
		/// four times the slow value.
		/// </summary>
		private const float 	c_fStandAttack_ForwardForce_Fast = 11500f;
		/// <summary>
		/// Prefab spawned once per stand special, on its first active frame, and initialised with
		/// this character's input ID, its GameObject and its facing.
		/// </summary>
		public GameObject		m_pFStandSpecial;
		public GameObject		m_pFDownSpecial;
		public GameObject		m_pFUpSpecial;
		/// <summary>
		/// Prefab spawned at the moment the up special state is entered, at the same offset the up
		/// special projectile later uses.
		/// </summary>
		public GameObject		m_pFUpSpecialPrep;
		public GameObject		m_pFJumpSpecial;
		/// <summary>
		/// Number of frames by which the up attack's grounded activation came after the end of
		/// start-up; it pushes the active and recovery windows back by the same amount.
		/// </summary>
		private float 			m_fUpAttackDelay;
		/// <summary>
		/// One-shot flag set on entering the up attack and cleared by the next
		/// FixedUpdateXAxisManagement, after that method applies the backward bounce once.
		/// </summary>
		private bool 			m_bUpAttackBack;
		/// <summary>
		/// One-shot flag set when the up attack activates on the ground, then cleared by
		/// FixedUpdateXAxisManagement after it applies the forward bounce.
		/// </summary>
		private bool 			m_bUpAttackForward;
		/// <summary>
		/// These four bounce forces are public, unlike the stand attack forces, so a value set on
		/// the component in the editor replaces these initialisers.
		/// </summary>
		public float			c_fUpAttack_XBounceBackForce = 6500f;
		public float			c_fUpAttack_YBounceBackForce = 3250f;
		public float			c_fUpAttack_XBounceForwardForce = 9200f;
		public float			c_fUpAttack_YBounceForwardForce = 5000f;
		/// <summary>
		/// Stays true outside an up attack. Entering the up attack sets it false, and while it is
		/// false ProcessUpAttackState stays in its waiting branch until the character is grounded
		/// after start-up.
		/// </summary>
		private bool			m_bUpAttackActivated = true;
		
		/// <summary>
		/// Setup order matters here: base fields are reset first, then the stat, frame and attack
		/// tables are filled, and only then is a state requested.
		/// </summary>
		void Start()
		{
			// SetPlayerState and the special attacks read the collider and transform through
			// Instance, so it has to be assigned before any state change.
			Instance = this;
			m_lstInjuredIDs = new List<int>();
			m_Animator = GetComponent<Animator>();
			// The health label's font is loaded by path from a Resources folder. The as-cast
			// leaves it null if the asset is missing or not a Font.
			m_GSHealthFont.font = Resources.Load(c_szGUIFontLoadPath) as Font;
			// The state is set directly here, so the SetPlayerState(ePSIdle) call at the end of
			// Start finds no change. It takes the early path, returning true without touching the
			// collider or m_fPrevStateFrame.
			m_PlayState = eCharacterState.ePSIdle;
			m_fCurrentFrame = 0.0f;
			m_fPrevStateFrame = 0.0f;
			m_fAilmentBeginTick = 0.0f;
			m_fPrevElementalAttackFrame = 0.0f;
			m_fPrevFrameElementExhaust = 0.0f;
			m_fElementGauge = 0.0f;
			m_fDizzyValue = 0.0f;
			m_bFaceRight = true;
			m_bLaunchJump = false;
			// The damage record is reset, then tagged with this player's input ID as owner.
			m_sDamageData.Initialize();
			m_sDamageData.i_sDOwnerID = m_iInputID;
			m_AilmentStatus = ProjectileBase.eAilment.eAilNA;
			
			// CharacterStatSetup also resets the remaining mid-air jumps from the maximum it sets,
			// so it must run before play begins.
			CharacterStatSetup();
			FrameDataSetup();
			AttackDataSetup();
						
			SetPlayerState(eCharacterState.ePSIdle);
		}
		/*=====Template Methods=====*/
		protected override void FixedUpdateXAxisManagement(){
			// Each state picks the base-class horizontal velocity helper that suits it. Grounded
			// and attacking states halt, walking and airborne states steer, and hit states use the
			// injured helper. States not listed leave velocity alone.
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
			// The animator gets the absolute horizontal speed, so moving left or right at 5 units
			// per second both give 5.
			case eCharacterState.ePSJumpPrep:
				//Store Horizontal speed before jump.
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
			// Halting runs first on every frame. The bounce forces are then added only on the
			// single fixed step after each flag is raised, because ForceMode2D.Force is applied
			// once per AddForce call.
			case eCharacterState.ePSUpAttack:
				CalculateGroundedHaltingHorizontalVelocity();
				//Bounce Effect.
				if(m_bUpAttackBack){
					if(m_bFaceRight)
						GetComponent<Rigidbody2D>().AddForce(new Vector2(-c_fUpAttack_XBounceBackForce, c_fUpAttack_YBounceBackForce), ForceMode2D.Force);
					else
						GetComponent<Rigidbody2D>().AddForce(new Vector2( c_fUpAttack_XBounceBackForce, c_fUpAttack_YBounceBackForce), ForceMode2D.Force);
					// Clearing the flag here keeps the bounce to one physics step, even though
					// this case runs on every fixed update of the up attack.
					m_bUpAttackBack = false;
				}
				if(m_bUpAttackForward){
					if(m_bFaceRight)
						GetComponent<Rigidbody2D>().AddForce(new Vector2( c_fUpAttack_XBounceForwardForce, c_fUpAttack_YBounceForwardForce), ForceMode2D.Force);
					else
						GetComponent<Rigidbody2D>().AddForce(new Vector2(-c_fUpAttack_XBounceForwardForce, c_fUpAttack_YBounceForwardForce), ForceMode2D.Force);
					m_bUpAttackForward = false;
				}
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
			// For the first c_fFaintingProcessFrameCount frames after m_fFaintBeginFrame the
			// character slides like an injured one, and after that it is halted like an idle one.
			case eCharacterState.ePSFaint:
				if(m_fCurrentFrame >= m_fFaintBeginFrame + c_fFaintingProcessFrameCount)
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
			default:						
				break;
			}
		}
		/// <summary>
		/// Applies a state change and returns false only when an attack or special is refused for
		/// lack of gauge. In that case m_PlayState, m_fPrevStateFrame and hit detection are left as
		/// they were. Asking for the current state does nothing and returns true.
		/// </summary>
		protected override bool SetPlayerState(eCharacterState a_State)
		{
			// Re-entering the same state is ignored, so the state's timer (m_fPrevStateFrame) is
			// not restarted by repeated requests.
			if(m_PlayState != a_State)
			{						
				// Each case resizes the BoxCollider2D to fit the pose. Attack and special cases
				// first compare the gauge with the move's cost; the cost itself is taken later, on
				// the first active frame.
				switch(a_State)
				{
				case eCharacterState.ePSIdle:											
					BoxCollider2D BCIdle = Instance.GetComponent<BoxCollider2D>();
						BCIdle.offset = new Vector2(-0.03125f, 0.125f);
						BCIdle.size = new Vector2(0.625f, 1f);						
					break;
				case eCharacterState.ePSWalk:											
					// Footstep timing is restarted from the frame walking begins.
					m_fPrevFootSFXFrame = m_fCurrentFrame;
					BoxCollider2D BCWalk = Instance.GetComponent<BoxCollider2D>();
						BCWalk.offset = new Vector2(-0.03125f, 0.125f);
						BCWalk.size = new Vector2(0.625f, 1f);
					break;
				case eCharacterState.ePSGuard:											
					BoxCollider2D BCGuard = Instance.GetComponent<BoxCollider2D>();
						BCGuard.offset = new Vector2(-0.03125f, 0.125f);
						BCGuard.size = new Vector2(0.5625f, 1f);
					break;
				case eCharacterState.ePSDuck:											
					BoxCollider2D BCDuck = Instance.GetComponent<BoxCollider2D>();
						BCDuck.offset = new Vector2(-0.125f, 0f);
						BCDuck.size = new Vector2(0.5625f, 0.8125f);
					break;
				case eCharacterState.ePSJumpPrep:											
					BoxCollider2D BCJumpPrep = Instance.GetComponent<BoxCollider2D>();
						BCJumpPrep.offset = new Vector2(-0.0625f, 0.0625f);
						BCJumpPrep.size = new Vector2(0.625f, 0.875f);
					break;
				case eCharacterState.ePSJump:											
					BoxCollider2D BCJump = Instance.GetComponent<BoxCollider2D>();
						BCJump.offset = new Vector2(-0.03125f, 0.25f);
						BCJump.size = new Vector2(0.5625f, 1f);
					break;
				case eCharacterState.ePSInjured:											
					BoxCollider2D BCInjured = Instance.GetComponent<BoxCollider2D>();
						BCInjured.offset = new Vector2(-0.0625f, 0.0625f);
						BCInjured.size = new Vector2(0.5625f, 1f);
					break;
				// With m_fEleCostStandAttack set to 0 in AttackDataSetup, this check fails only if
				// the gauge is negative.
				case eCharacterState.ePSStandAttack:
					//Attempt attack without elements.
					if(m_fElementGauge < m_fEleCostStandAttack){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCStdAtk = Instance.GetComponent<BoxCollider2D>();
						BCStdAtk.offset = new Vector2(0f, 0.0625f);
						BCStdAtk.size = new Vector2(0.5625f, 1f);
					// Ground, duck and jump attacks all use the same "Standard Attack" trigger.
					// Which animation plays depends on the animator's other parameters.
					m_Animator.SetTrigger("Standard Attack");
					break;
				case eCharacterState.ePSDuckAttack:
					//Attempt attack without elements.
					if(m_fElementGauge < m_fEleCostDuckAttack){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCDuckAtk = Instance.GetComponent<BoxCollider2D>();
						BCDuckAtk.offset = new Vector2(-0.0625f, -0.0625f);
						BCDuckAtk.size = new Vector2(0.5625f, 0.875f);
					m_Animator.SetTrigger("Standard Attack");
					break;
				case eCharacterState.ePSUpAttack:	
					//Attempt attack without elements.
					if(m_fElementGauge < m_fEleCostUpAttack){
						EnergyFailAttackAttempt();
						return false;
					}										
					BoxCollider2D BCUpAtk = Instance.GetComponent<BoxCollider2D>();
						BCUpAtk.offset = new Vector2(-0.0625f, 0.0625f);
						BCUpAtk.size = new Vector2(0.5625f, 1f);
					//Manage Bounce Flags.
					m_bUpAttackBack = true;
					// The up attack starts waiting for its grounded activation. The delay is
					// cleared, and the activated flag is dropped so ProcessUpAttackState stays in
					// its waiting branch.
					m_fUpAttackDelay = 0f;
					m_bUpAttackActivated = false;
					m_Animator.SetTrigger("Standard Attack");
					break;
				case eCharacterState.ePSJumpAttack:
					//Attempt attack without elements.
					if(m_fElementGauge < m_fEleCostJumpAttack){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCJumpAtk = Instance.GetComponent<BoxCollider2D>();
						BCJumpAtk.offset = new Vector2(-0.0625f, 0.125f);
						BCJumpAtk.size = new Vector2(0.5625f, 1f);
					m_Animator.SetTrigger("Standard Attack");
					break;
				case eCharacterState.ePSStandSpecial:
					//Attempt attack with elements.
					if(m_fElementGauge < m_fEleCostStandSpecial){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCStdSp = Instance.GetComponent<BoxCollider2D>();
						BCStdSp.offset = new Vector2(-0.03125f, 0.125f);
						BCStdSp.size = new Vector2(0.75f, 1f);
					m_Animator.SetTrigger("Special Attack");					
					break;
				case eCharacterState.ePSDuckSpecial:
					//Attempt attack with elements.
					if(m_fElementGauge < m_fEleCostDuckSpecial){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCDuckSp = Instance.GetComponent<BoxCollider2D>();
						BCDuckSp.offset = new Vector2(-0.125f, 0f);
						BCDuckSp.size = new Vector2(0.71875f, 0.875f);
					m_Animator.SetTrigger("Special Attack");					
					break;
				// A special costs 10 with the AttackDataSetup values, so a gauge of 9.5 is refused
				// here and EnergyFailAttackAttempt runs instead.
				case eCharacterState.ePSUpSpecial:
					//Attempt attack with elements.
					if(m_fElementGauge < m_fEleCostUpSpecial){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCUpSp = Instance.GetComponent<BoxCollider2D>();
						BCUpSp.offset = new Vector2(-0.0625f, 0.125f);
						BCUpSp.size = new Vector2(0.6875f, 0.875f);
					// The prep effect is placed 0.625 units in front of the character on the
					// facing side and 0.15625 units up. ProcessUpSpecialState later spawns the
					// projectile at the same offset.
					if(m_bFaceRight)
						Instantiate(m_pFUpSpecialPrep, new Vector3(Instance.transform.position.x + 0.625f, Instance.transform.position.y + 0.15625f, 0f), Instance.transform.rotation);
					else
						Instantiate(m_pFUpSpecialPrep, new Vector3(Instance.transform.position.x - 0.625f, Instance.transform.position.y + 0.15625f, 0f), Instance.transform.rotation);
					m_Animator.SetTrigger("Special Attack");	
					break;
				case eCharacterState.ePSJumpSpecial:
					//Attempt attack with elements.
					if(m_fElementGauge < m_fEleCostJumpSpecial){
						EnergyFailAttackAttempt();
						return false;
					}
					BoxCollider2D BCJumpSp = Instance.GetComponent<BoxCollider2D>();
						BCJumpSp.offset = new Vector2(-0.0625f, 0.125f);
						BCJumpSp.size = new Vector2(0.5625f, 0.9375f);
					m_Animator.SetTrigger("Special Attack");
					break;
				case eCharacterState.ePSLanding:
					BoxCollider2D BCLanding = Instance.GetComponent<BoxCollider2D>();
						BCLanding.offset = new Vector2(-0.125f, 0f);
						BCLanding.size = new Vector2(0.5625f, 0.8125f);
					break;
				case eCharacterState.ePSMidAirJumping:
						BoxCollider2D BCMidAirJump = Instance.GetComponent<BoxCollider2D>();
						BCMidAirJump.offset = new Vector2(-0.0625f, 0.0625f);
						BCMidAirJump.size = new Vector2(0.625f, 0.875f);
					break;
				// The faint start frame is recorded so FixedUpdateXAxisManagement can time the
				// switch from injured sliding to halting.
				case eCharacterState.ePSFaint:
					//Handling for faint begin.
					m_fFaintBeginFrame = m_fCurrentFrame;
					
					//Specific hitbox changes.
					BoxCollider2D BCFaint = Instance.GetComponent<BoxCollider2D>();
						BCFaint.offset = new Vector2(0.03125f, -0.375f);
						BCFaint.size = new Vector2(1.3125f, 0.5625f);
					break;
				default:						
					break;					
				}
				// The new state and its start frame are stored only after the switch. Every
				// Process*State window is measured from m_fPrevStateFrame.
				m_PlayState = a_State;
				m_fPrevStateFrame = m_fCurrentFrame;
				// Called on every successful state change, so an interrupted attack does not keep
				// hitting in the next state.
				TurnOffHitDetection();
			}
			return true;
		}			
		/// <summary>
		/// With F as the start frame and the stand attack's 12/7/15 windows: frames below F+12 are
		/// start-up, F+12 to F+19 are active, and frames above F+19 are recovery. The state returns
		/// to walk or idle at the first frame above F+34. Leaving the ground at any point calls
		/// BeginFalling instead.
		/// </summary>
		protected override void ProcessStandAttackState(){
			if (m_bGrounded)
			{	
				// Start-up and recovery both add the slow forward force, and the active window
				// adds the fast one.
				if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandAttackStartUp)
				{					
					//Recovery Transition.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive)
					{							
						// Hit detection is switched off on every recovery frame, not just the
						// first, which keeps it off for the rest of the move.
						TurnOffHitDetection();
						//Give minor forward thrust.
						if(m_bFaceRight)
							GetComponent<Rigidbody2D>().AddForce(new Vector2(c_fStandAttack_ForwardForce_Slow, 0f));
						else
							GetComponent<Rigidbody2D>().AddForce(new Vector2(-c_fStandAttack_ForwardForce_Slow, 0f));
						// CheckDirectionFacing's result chooses walk or idle, and
						// ReadGroundedInput then runs so input held on that frame can start the
						// next action.
						if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandAttackStartUp + m_fFrameCountStandAttackActive + m_fFrameCountStandAttackRecovery)																					
						{
							if(CheckDirectionFacing())
							     SetPlayerState(eCharacterState.ePSWalk);
							else
						    	 SetPlayerState(eCharacterState.ePSIdle);
						    ReadGroundedInput();
						}
					}
					//Active Frames.
					else
					{					
						// m_bAttackEnabled makes this block run once per activation. The sound
						// plays, the damage record is loaded and the gauge is charged only on the
						// first active frame.
						if(!m_bAttackEnabled)
						{
							GetComponent<AudioSource>().clip = m_SFXStandAttack;
							GetComponent<AudioSource>().Play();
							// The stand attack record sets both the hit box offset below and the
							// width and height used by the overlap test.
							m_sDamageData = m_sDStandAttack;				
							m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
							// The gauge is charged here, not in SetPlayerState, so an attack
							// cancelled during start-up costs nothing.
							m_fElementGauge -= m_fEleCostStandAttack;							
							m_iNumAttacksPerformed++;
							m_bAttackEnabled = true;
						}
						//Give strong forward thrust.
						if(m_bFaceRight)
							GetComponent<Rigidbody2D>().AddForce(new Vector2(c_fStandAttack_ForwardForce_Fast, 0f));
						else
							GetComponent<Rigidbody2D>().AddForce(new Vector2(-c_fStandAttack_ForwardForce_Fast, 0f));
						// The hit box is an axis-aligned rectangle centred on m_THitBoxDetection.
						// For the stand attack's 0.5625 by 0.375 box, the corners are the centre
						// ±0.28125 in x and ±0.1875 in y, tested against m_LMHitLayer.
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	m_LMHitLayer);
						if (CHit != null)
						{
							for (int i = 0; i < CHit.Length; i++)
							{
								// The overlap test runs on every active frame, so the same target
								// can be found again and again. The false argument marks a
								// physical attack; the special states pass true.
								AttackContactWithCollider(CHit[i], false);
							}
						}	
					}				
				}
				else{
					// The slow forward force is added during start-up.
					if(m_bFaceRight)
						GetComponent<Rigidbody2D>().AddForce(new Vector2(c_fStandAttack_ForwardForce_Slow, 0f));
					else
						GetComponent<Rigidbody2D>().AddForce(new Vector2(-c_fStandAttack_ForwardForce_Slow, 0f));
				}				
			}
			else
			{
				// Losing the ground mid-attack hands control to BeginFalling.
				BeginFalling();
			}
		}
		/// <summary>
		/// Unlike the other ground moves, this method never checks m_bGrounded before its windows.
		/// The ground matters only for activation and for the final return to walk or idle.
		/// </summary>
		protected override void ProcessUpAttackState(){
			// The active and recovery windows are both shifted by m_fUpAttackDelay. Example:
			// entered at frame 100 and first grounded after start-up at frame 125 gives a delay of
			// 125-100-17 = 8. The move is then active up to frame 144 and can end at the first
			// grounded frame above 152.
			if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpAttackStartUp){
				//Recovery Transition.
				if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fFrameCountUpAttackActive + m_fUpAttackDelay && m_bUpAttackActivated){
					TurnOffHitDetection();
					// Recovery ends only on a grounded frame. An up attack still in the air after
					// recovery stays in this state.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpAttackStartUp + m_fUpAttackDelay + m_fFrameCountUpAttackActive + m_fFrameCountUpAttackRecovery && m_bUpAttackActivated && m_bGrounded){
						if(CheckDirectionFacing())
							SetPlayerState(eCharacterState.ePSWalk);
						else
					    	SetPlayerState(eCharacterState.ePSIdle);
					    ReadGroundedInput();
					}
				}
				//Active Frames.
				else{					
					// Activation happens on the first grounded frame after start-up. It also
					// raises the forward bounce flag, which FixedUpdateXAxisManagement applies on
					// its next step.
					if(!m_bAttackEnabled && m_bGrounded && !m_bUpAttackActivated){
						// The delay is the number of frames past start-up at which the character
						// was first grounded. It is 0 if the character is already grounded on the
						// first frame past start-up.
						m_fUpAttackDelay = m_fCurrentFrame - m_fPrevStateFrame - m_fFrameCountUpAttackStartUp;
						m_bUpAttackForward = true;
						m_bUpAttackActivated = true;
						GetComponent<AudioSource>().clip = m_SFXUpAttack;
						GetComponent<AudioSource>().Play();
						m_sDamageData = m_sDUpAttack;				
						m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
						m_fElementGauge -= m_fEleCostUpAttack;							
						m_iNumAttacksPerformed++;
						m_bAttackEnabled = true;
					}
					// No hits are tested before activation, so the waiting part of the move does
					// no damage.
					if(m_bUpAttackActivated){
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	 new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	 m_LMHitLayer);
						if (CHit != null)
						{
							for (int i = 0; i < CHit.Length; i++)
							{
								AttackContactWithCollider(CHit[i], false);
							}
						}	
					}	
				}				
			}
		}
		/// <summary>
		/// Same window layout as the stand attack, with 4/23/3 frames and no forward forces. On its
		/// first active frame the move spawns a projectile and records the frame of the elemental
		/// attack.
		/// </summary>
		protected override void ProcessStandSpecialState(){
			if (m_bGrounded)
			{	
				if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp){
					//Recovery Transition.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive){													
						TurnOffHitDetection();
						if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountStandSpecialStartUp + m_fFrameCountStandSpecialActive + m_fFrameCountStandSpecialRecovery){
							if(CheckDirectionFacing())
							     SetPlayerState(eCharacterState.ePSWalk);
							else
						    	 SetPlayerState(eCharacterState.ePSIdle);
						    ReadGroundedInput();
						}
					}
					//Active Frames.
					else{					
						// The stand special's damage record has a zero-sized box at the local
						// origin and zero power, and its projectile's Initialize takes no power
						// value.
						if(!m_bAttackEnabled){							
							m_sDamageData = m_sDStandSpecial;	
							m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
							// The projectile spawns 0.75 units ahead on the facing side, level
							// with the character, and is given the facing to use.
							if(m_bFaceRight){
								GameObject DrakeProj = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x + 0.75f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Stand>().Initialize(m_iInputID, gameObject, m_bFaceRight);	
							}
							else{	
								GameObject DrakeProj = Instantiate(m_pFStandSpecial, new Vector3(Instance.transform.position.x - 0.75f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Stand>().Initialize(m_iInputID, gameObject, m_bFaceRight);
							}
							m_fElementGauge -= m_fEleCostStandSpecial;	
							m_fPrevElementalAttackFrame = m_fCurrentFrame;
							m_iNumAttacksPerformed++;
							m_bAttackEnabled = true;
						}
						// The overlap test still runs with the zero-sized special box. The true
						// argument marks the contact as coming from a special.
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	m_LMHitLayer);
						if (CHit != null){
							for (int i = 0; i < CHit.Length; i++){
								AttackContactWithCollider(CHit[i], true);
							}
						}	
					}				
				}
			}
			else{
				BeginFalling();
			}
		}
		/// <summary>
		/// Same windows as the other ground specials, with 7/44/11 frames. On its first active
		/// frame the move spawns a projectile 0.25 units forward and 0.725 units below the
		/// character.
		/// </summary>
		protected override void ProcessDuckingSpecialState(){
			if (m_bGrounded)
			{	
				if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp){
					//Recovery Transition.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive){
						TurnOffHitDetection();
						if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountDuckSpecialStartUp + m_fFrameCountDuckSpecialActive + m_fFrameCountDuckSpecialRecovery){
							if(CheckDirectionFacing())
							     SetPlayerState(eCharacterState.ePSWalk);
							else
						    	 SetPlayerState(eCharacterState.ePSIdle);
						    ReadGroundedInput();
						}
					}
					//Active Frames.
					else{					
						if(!m_bAttackEnabled){
							if(m_bFaceRight){
								GameObject DrakeProj = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x + 0.25f, Instance.transform.position.y - 0.725f, 0f), Instance.transform.rotation) as GameObject;
								// The projectile is given the elemental power scaled by the
								// current ailment multiplier. With m_fElementAtkPower 72 and a
								// multiplier of 1, that is 72.
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Duck>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier());
							}
							else{
								GameObject DrakeProj = Instantiate(m_pFDownSpecial, new Vector3(Instance.transform.position.x - 0.25f, Instance.transform.position.y - 0.725f, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Duck>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier());
							}
							// The duck special's own damage record is all zeros apart from
							// friction. The projectile was given its power separately above.
							m_sDamageData = m_sDDuckSpecial;
							m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
							m_fElementGauge -= m_fEleCostDuckSpecial;	
							m_fPrevElementalAttackFrame = m_fCurrentFrame;										
							m_iNumAttacksPerformed++;
							m_bAttackEnabled = true;
						}
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	m_LMHitLayer);
						if (CHit != null){
							for (int i = 0; i < CHit.Length; i++){
								AttackContactWithCollider(CHit[i], true);
							}
						}	
					}				
				}
			}
			else{
				BeginFalling();
			}
		}
		/// <summary>
		/// With 27/11/51 frames this is the longest move in FrameDataSetup, at 89 frames in all.
		/// Its projectile spawns at the same spot as the prep effect created on entry.
		/// </summary>
		protected override void ProcessUpSpecialState(){
			if (m_bGrounded)
			{	
				if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp){
					//Recovery Transition.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive){
						TurnOffHitDetection();
						if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountUpSpecialStartUp + m_fFrameCountUpSpecialActive + m_fFrameCountUpSpecialRecovery){
							if(CheckDirectionFacing())
							     SetPlayerState(eCharacterState.ePSWalk);
							else
						    	 SetPlayerState(eCharacterState.ePSIdle);
						    ReadGroundedInput();
						}
					}
					//Active Frames.
					else{					
						// The record is loaded before the spawn here, while the duck special
						// spawns first. Neither order changes what the projectile receives.
						if(!m_bAttackEnabled){
							m_sDamageData = m_sDUpSpecial;
							m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
							// Both facings pass the scaled elemental power, but each passes its
							// own third value to the projectile's Initialize.
							if(m_bFaceRight){
								GameObject DrakeProj = Instantiate(m_pFUpSpecial, new Vector3(Instance.transform.position.x + .625000f, Instance.transform.position.y + .156250f, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Up>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), .2617994f);
							}
							else{
								GameObject DrakeProj = Instantiate(m_pFUpSpecial, new Vector3(Instance.transform.position.x - .625000f, Instance.transform.position.y + .156250f, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Up>().Initialize(m_iInputID, m_fElementAtkPower * getElementalAttackAilmentMultiplier(), 2.8797934f);
							}
							m_fElementGauge -= m_fEleCostUpSpecial;	
							m_fPrevElementalAttackFrame = m_fCurrentFrame;
							m_iNumAttacksPerformed++;
							m_bAttackEnabled = true;
						}
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	m_LMHitLayer);
						if (CHit != null){
							for (int i = 0; i < CHit.Length; i++){
								AttackContactWithCollider(CHit[i], true);
							}
						}	
					}				
				}
			}
			else{
				BeginFalling();
			}
		}
		/// <summary>
		/// Landing at any point ends the jump special at once through BeginLanding, whichever
		/// window it was in.
		/// </summary>
		protected override void ProcessJumpSpecialState(){
			if (m_bGrounded){
				BeginLanding();
			}
			else{
				// Windows here are 15/22/9 frames from the state's start, counted only while the
				// character is airborne.
				if(m_fCurrentFrame >= m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp){
					//Recovery Transition.
					if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive){
						TurnOffHitDetection();
						if(m_fCurrentFrame > m_fPrevStateFrame + m_fFrameCountJumpSpecialStartUp + m_fFrameCountJumpSpecialActive + m_fFrameCountJumpSpecialRecovery){
							// Unlike the grounded moves, the result of CheckDirectionFacing is
							// ignored here and no state is set. ReadAiredInput handles what comes
							// after recovery.
							CheckDirectionFacing();
						    ReadAiredInput();
						}
					}
					//Active Frames.
					else{					
						// The gauge cost and elemental-attack frame are recorded as for the other
						// specials, but the projectile is powered by physical attack power.
						if(!m_bAttackEnabled){
							m_sDamageData = m_sDJumpSpecial;
							m_THitBoxDetection.localPosition = m_sDamageData.v3_sDLocalPosition;
							if(m_bFaceRight){
								GameObject DrakeProj = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x + 0.425f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
								// m_fAttackPower 133 times the physical ailment multiplier gives
								// 133 when the multiplier is 1. Each facing passes its own third
								// value to Initialize.
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Jump>().Initialize(m_iInputID, m_fAttackPower * getPhysicalAttackAilmentMultiplier(), 3.926991f);
							}
							else{
								GameObject DrakeProj = Instantiate(m_pFJumpSpecial, new Vector3(Instance.transform.position.x - 0.425f, Instance.transform.position.y, 0f), Instance.transform.rotation) as GameObject;
								DrakeProj.GetComponent<ProjectileBase.Drake.Projectile_Drake_Jump>().Initialize(m_iInputID, m_fAttackPower * getPhysicalAttackAilmentMultiplier(), 2.3561945f);
							}
							// Charged once per move, because m_bAttackEnabled stays true until hit
							// detection is switched off.
							m_fElementGauge -= m_fEleCostJumpSpecial;								
							m_fPrevElementalAttackFrame = m_fCurrentFrame;
							m_iNumAttacksPerformed++;
							m_bAttackEnabled = true;
						}
						Collider2D[] CHit = Physics2D.OverlapAreaAll(new Vector2(m_THitBoxDetection.position.x - m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y - m_sDamageData.f_sDHitBoxHeight/2),
																	new Vector2(m_THitBoxDetection.position.x + m_sDamageData.f_sDHitBoxWidth/2, m_THitBoxDetection.position.y + m_sDamageData.f_sDHitBoxHeight/2),
																	m_LMHitLayer);
						if (CHit != null){
							for (int i = 0; i < CHit.Length; i++){
								AttackContactWithCollider(CHit[i], true);
							}
						}	
					}				
				}
			}
		}
		/// <summary>
		/// Fixes this character's movement, dizziness, element gauge and combat stats. Start calls
		/// it before any state is entered.
		/// </summary>
		protected override void CharacterStatSetup()
		{
			// Walking uses an acceleration value and a speed cap, and air steering has its own
			// pair below.
			m_fWalkingSpeedAccel = 2155f;
			m_fMaxWalkingSpeed = 14.25f;

			m_fAirHorizontalSpeedAccel = 1575f;
			m_fMaxAirHorizontalSpeed = 9.75f;
			m_fMaxJumpingForce = 1288f;

			
			// Scale passed to the base-class halting velocity helper used by idle, guard, duck,
			// attack and landing states.
			m_fGroundedHaltingMultiplier = 0.1f;
			

			m_fDizzyLimit = 300;
			m_fDizzyRegenPerSec = 5.5f;
			m_fDizziedRegenPerSec = 42.5f;
			m_fDizziedRegenPerButton  = 21.75f;
								
			// One extra jump in the air. The count of remaining jumps is reset from this maximum
			// at the end of this method, so the two must stay in that order.
			m_iMaxMidAirJumps = 1;
			m_fMaxElement = 90.0f;
			m_fGuardElementConsumptionPerSec = 5.0f;
			// With a 90 gauge and specials costing 10, a full gauge pays for nine specials in a
			// row, not counting regeneration.
			m_fFullElementRegenPerSec = 3.125f;
			m_fElementGaugeBreatherLength = 90f;
			m_fBreatherElementRegenPerSec = .5f;
									
			// m_fAttackPower powers the jump special's projectile, and m_fElementAtkPower powers
			// the duck and up special projectiles.
			m_fAttackPower = 133f;
			m_fDefensePower = 85f;
			m_fElementAtkPower = 72;
			m_fElementDefPower = 120;
			
			//Post Setup.
			m_iNumRemainingMidAirJumps = m_iMaxMidAirJumps;			
		}
		/// <summary>
		/// Frame counts for each move's start-up, active and recovery windows. Each Process*State
		/// method measures them from m_fPrevStateFrame.
		/// </summary>
		protected override void FrameDataSetup()
		{		
			//Set Tick Values.	
			m_fFrameCountJumpPrep					= 3f;
			// Landing and mid-air jump prep lengths are set here but read only by base-class code.
			m_fFrameCountLanding					= 3f;
			m_fFrameCountMidAirJumpPrep				= 4f;
			// The stand attack totals 12+7+15 = 34 frames. It can leave for walk or idle from the
			// 35th frame after entry.
			m_fFrameCountStandAttackStartUp			= 12f;
			m_fFrameCountStandAttackActive			= 7f;
			m_fFrameCountStandAttackRecovery		= 15f;
			m_fFrameCountDuckAttackStartUp			= 14F;
			m_fFrameCountDuckAttackActive			= 4f;
			m_fFrameCountDuckAttackRecovery			= 22f;
			m_fFrameCountUpAttackStartUp			= 17f;
			m_fFrameCountUpAttackActive				= 19f;
			m_fFrameCountUpAttackRecovery			= 8f;
			m_fFrameCountJumpAttackStartUp			= 5f;
			m_fFrameCountJumpAttackActive			= 15f;
			m_fFrameCountJumpAttackRecovery			= 12f;
			m_fFrameCountStandSpecialStartUp		= 4f;
			m_fFrameCountStandSpecialActive			= 23f;
			m_fFrameCountStandSpecialRecovery		= 3f;
			m_fFrameCountDuckSpecialStartUp			= 7f;
			m_fFrameCountDuckSpecialActive			= 44f;
			m_fFrameCountDuckSpecialRecovery		= 11f;
			// A 27-frame start-up means the up special prep effect appears 27 frames before the
			// projectile.
			m_fFrameCountUpSpecialStartUp			= 27f;
			m_fFrameCountUpSpecialActive			= 11f;
			m_fFrameCountUpSpecialRecovery			= 51f;
			m_fFrameCountJumpSpecialStartUp			= 15f;
			m_fFrameCountJumpSpecialActive			= 22f;
			m_fFrameCountJumpSpecialRecovery		= 9f;
		}
		/// <summary>
		/// Sets the gauge cost of each move and the damage records that the Process*State methods
		/// copy into m_sDamageData on activation.
		/// </summary>
		protected override void AttackDataSetup()
		{
			//Attack elemental costs.
			m_fEleCostStandAttack = 0f;
			// All four physical attacks are free, so only the specials can be refused for lack of
			// gauge in SetPlayerState.
			m_fEleCostDuckAttack = 0f;
			m_fEleCostUpAttack = 0f;
			m_fEleCostJumpAttack = 0f;
			// Each special costs 10 of the 90-point gauge.
			m_fEleCostStandSpecial = 10;
			m_fEleCostDuckSpecial = 10;
			m_fEleCostUpSpecial = 10;
			m_fEleCostJumpSpecial = 10;
									
			//Early Initilization of std attack static hitbox.
			m_sDStandAttack.v3_sDLocalPosition = new Vector3(0.5f, 0f, 0f);
			// The stand attack box is 0.5625 wide and 0.375 tall, centred 0.5 units along local x
			// from the hit box transform's parent.
			m_sDStandAttack.f_sDHitBoxWidth = 0.5625f;
			m_sDStandAttack.f_sDHitBoxHeight = 0.375f;
			m_sDStandAttack.f_sDFrictionLerp = 0.1f;
			m_sDStandAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDStandAttack.f_sDAttackPower = 15.25f;
			m_sDStandAttack.f_sDXAxisAtkForce = 1142f;
			m_sDStandAttack.f_sDYAxisAtkForce = 212f;
			m_sDStandAttack.f_sDDizzyPower = 55;
			m_sDStandAttack.f_sDStunForce = 18f;
			m_sDStandAttack.f_sDBlockedStunForce = 7f;
			m_sDStandAttack.f_sDBlockedElementalDrain = 9f;
			m_sDStandAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDStandAttack.f_sDAilmentProbability = 0f;
			m_sDStandAttack.f_sDRandomizeRange = 0.125f;
				
			// The duck attack's box sits low and forward, 0.4375 in x and -0.4375 in y.
			m_sDDuckAttack.v3_sDLocalPosition = new Vector3(0.4375f, -0.4375f, 0f);
			m_sDDuckAttack.f_sDHitBoxWidth = 0.375f;
			m_sDDuckAttack.f_sDHitBoxHeight = 0.25f;
			m_sDDuckAttack.f_sDFrictionLerp = 0.1f;
			m_sDDuckAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDDuckAttack.f_sDAttackPower = 13f;
			m_sDDuckAttack.f_sDXAxisAtkForce = 173.5f;
			m_sDDuckAttack.f_sDYAxisAtkForce = 42f;
			m_sDDuckAttack.f_sDDizzyPower = 28;
			m_sDDuckAttack.f_sDStunForce = 16f;
			m_sDDuckAttack.f_sDBlockedStunForce = 5f;
			m_sDDuckAttack.f_sDBlockedElementalDrain = 12f;
			// The duck attack is the only record here that carries an ailment, poison, with a
			// probability of 0.125.
			m_sDDuckAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilPoison;
			m_sDDuckAttack.f_sDAilmentProbability = 0.125f;
			m_sDDuckAttack.f_sDRandomizeRange = 0.125f;
							
			// The up attack's box sits above the character. Its y force of 1316 is about three
			// times its x force of 436, against 212 versus 1142 for the stand attack.
			m_sDUpAttack.v3_sDLocalPosition = new Vector3(0.0625f, 0.65625f, 0f);
			m_sDUpAttack.f_sDHitBoxWidth = 0.625f;
			m_sDUpAttack.f_sDHitBoxHeight = 0.6875f;
			m_sDUpAttack.f_sDFrictionLerp = 0.1f;
			m_sDUpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDUpAttack.f_sDAttackPower = 20.75f;
			m_sDUpAttack.f_sDXAxisAtkForce = 436f;
			m_sDUpAttack.f_sDYAxisAtkForce = 1316f;
			m_sDUpAttack.f_sDDizzyPower = 80;
			m_sDUpAttack.f_sDStunForce = 18f;
			m_sDUpAttack.f_sDBlockedStunForce = 9f;
			m_sDUpAttack.f_sDBlockedElementalDrain = 14f;
			m_sDUpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDUpAttack.f_sDAilmentProbability = 0f;
			m_sDUpAttack.f_sDRandomizeRange = 0.125f;
									
			m_sDJumpAttack.v3_sDLocalPosition = new Vector3(0.375f, -0.4375f, 0f);
			m_sDJumpAttack.f_sDHitBoxWidth = 0.5f;
			m_sDJumpAttack.f_sDHitBoxHeight = 0.3125f;
			m_sDJumpAttack.f_sDFrictionLerp = 0.1f;
			m_sDJumpAttack.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDJumpAttack.f_sDAttackPower = 13.5f;
			m_sDJumpAttack.f_sDXAxisAtkForce = 612f;
			m_sDJumpAttack.f_sDYAxisAtkForce = 292f;
			m_sDJumpAttack.f_sDDizzyPower = 42;
			m_sDJumpAttack.f_sDStunForce = 9f;
			m_sDJumpAttack.f_sDBlockedStunForce = 3f;
			m_sDJumpAttack.f_sDBlockedElementalDrain = 7f;
			m_sDJumpAttack.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDJumpAttack.f_sDAilmentProbability = 0f;
			m_sDJumpAttack.f_sDRandomizeRange = 0.125f;
		
			//Early Initilization of Attacks Data.
			m_sDStandSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
			// The special records have zero size, zero power and zero forces, keeping only the 0.1
			// friction value. Their effect comes from the spawned projectiles.
			m_sDStandSpecial.f_sDHitBoxWidth = 0f;
			m_sDStandSpecial.f_sDHitBoxHeight = 0f;
			m_sDStandSpecial.f_sDFrictionLerp = 0.1f;
			m_sDStandSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDStandSpecial.f_sDAttackPower = 0f;
			m_sDStandSpecial.f_sDXAxisAtkForce = 0f;
			m_sDStandSpecial.f_sDYAxisAtkForce = 0f;
			m_sDStandSpecial.f_sDDizzyPower = 0;
			m_sDStandSpecial.f_sDStunForce = 0f;
			m_sDStandSpecial.f_sDBlockedStunForce = 0f;
			m_sDStandSpecial.f_sDBlockedElementalDrain = 0f;
			m_sDStandSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDStandSpecial.f_sDAilmentProbability = 0f;
			m_sDStandSpecial.f_sDRandomizeRange = 0f;
						
			m_sDDuckSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
			m_sDDuckSpecial.f_sDHitBoxWidth = 0f;
			m_sDDuckSpecial.f_sDHitBoxHeight = 0f;
			m_sDDuckSpecial.f_sDFrictionLerp = 0.1f;
			m_sDDuckSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDDuckSpecial.f_sDAttackPower = 0f;
			m_sDDuckSpecial.f_sDXAxisAtkForce = 0f;
			m_sDDuckSpecial.f_sDYAxisAtkForce = 0f;
			m_sDDuckSpecial.f_sDDizzyPower = 0;
			m_sDDuckSpecial.f_sDStunForce = 0f;
			m_sDDuckSpecial.f_sDBlockedStunForce = 0f;
			m_sDDuckSpecial.f_sDBlockedElementalDrain = 0f;
			m_sDDuckSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDDuckSpecial.f_sDAilmentProbability = 0f;
			m_sDDuckSpecial.f_sDRandomizeRange = 0f;
						
			m_sDUpSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
			m_sDUpSpecial.f_sDHitBoxWidth = 0f;
			m_sDUpSpecial.f_sDHitBoxHeight = 0f;
			m_sDUpSpecial.f_sDFrictionLerp = 0.1f;
			m_sDUpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDUpSpecial.f_sDAttackPower = 0f;
			m_sDUpSpecial.f_sDXAxisAtkForce = 0f;
			m_sDUpSpecial.f_sDYAxisAtkForce = 0f;
			m_sDUpSpecial.f_sDDizzyPower = 0;
			m_sDUpSpecial.f_sDStunForce = 0f;
			m_sDUpSpecial.f_sDBlockedStunForce = 0f;
			m_sDUpSpecial.f_sDBlockedElementalDrain = 0f;
			m_sDUpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDUpSpecial.f_sDAilmentProbability = 0f;
			m_sDUpSpecial.f_sDRandomizeRange = 0f;
						
			// Jump special record, zeroed like the other specials. Its projectile gets physical
			// attack power in ProcessJumpSpecialState.
			m_sDJumpSpecial.v3_sDLocalPosition = new Vector3(0f, 0f, 0f);
			m_sDJumpSpecial.f_sDHitBoxWidth = 0f;
			m_sDJumpSpecial.f_sDHitBoxHeight = 0f;
			m_sDJumpSpecial.f_sDFrictionLerp = 0.1f;
			m_sDJumpSpecial.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
			m_sDJumpSpecial.f_sDAttackPower = 0f;
			m_sDJumpSpecial.f_sDXAxisAtkForce = 0f;
			m_sDJumpSpecial.f_sDYAxisAtkForce = 0f;
			m_sDJumpSpecial.f_sDDizzyPower = 0;
			m_sDJumpSpecial.f_sDStunForce = 0f;
			m_sDJumpSpecial.f_sDBlockedStunForce = 0f;
			m_sDJumpSpecial.f_sDBlockedElementalDrain = 0f;
			m_sDJumpSpecial.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
			m_sDJumpSpecial.f_sDAilmentProbability = 0f;
			m_sDJumpSpecial.f_sDRandomizeRange = 0f;
		}
	}
}
