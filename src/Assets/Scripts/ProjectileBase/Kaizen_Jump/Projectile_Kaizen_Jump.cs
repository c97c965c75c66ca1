/*
 * Drives a straight-line projectile that speeds up along a fixed angle. On its first qualifying
 * contact it damages a character, then plays a short dispersal phase before removing itself. A
 * spawner calls Initialize to set the owner, attack stat and heading, and Start fills the damage
 * record with base values. FixedUpdate moves the body, and Update advances the frame counter,
 * feeds the animator and checks lifetime. The collision and trigger handlers share one path:
 * rescale damage from the current speed, hand it to the struck CharacterBase, then switch to the
 * impact state through SetThisToDispurse, after which all further contacts are ignored.
 */
namespace ProjectileBase.Kaizen_Jump {
    using UnityEngine;
    
    using ProjectileBase;
    using BelneTra;
    
    public class Projectile_Kaizen_Jump : Projectile {
        /// <summary>
        /// Speeds are in world units per second and climb by c_fAccelSpeed each second from
        /// c_fStartingSpeed to the cap, so reaching c_fMaxSpeed takes (48 - 4) / 22 = 2 seconds of
        /// flight.
        /// </summary>
        private const float c_fStartingSpeed = 4.0f;
        private const float c_fAccelSpeed = 22.0f;
        private const float c_fMaxSpeed = 48.0f;
        /// <summary>
        /// Lifetimes are counted in rendered frames from Time.frameCount, not seconds, so the
        /// flight time in seconds depends on frame rate.
        /// </summary>
        private const float c_fMaxLifeFrames = 90.0f;
        /// <summary>
        /// Each Base/Max pair gives the value at starting speed and at top speed;
        /// RecalculateCurrentDamageData interpolates linearly between them.
        /// </summary>
        private const float c_fBasePower = 5.0f;
        private const float c_fMaximumBasePower =33.0f;
        private const float c_fBaseXForce = 450.0f;
        private const float c_fMaxXForce = 1300.0f;
        private const float c_fBaseYForce = 300.0f;
        private const float c_fMaxYForce = 950.0f;
        private const float c_fBaseBlockedElementalDrain = 3.0f;
        private const float c_fMaxBlockedElementalDrain = 5.5f;
        private const float c_fBaseDizzy = 33.0f;
        private const float c_fMaxDizzy = 62.5f;
        private const float c_fBaseStun = 6.0f;
        private const float c_fMaxStun = 11.0f;
        private const float c_fPostImpactLifeFrames = 13.0f;
        
        public AudioClip m_SFXDispurse;
        /// <summary>
        /// Set once by SetThisToDispurse and never cleared. It freezes movement, gates the contact
        /// handlers so only the first contact counts, and switches the lifetime rule in
        /// NaturalDecayManager.
        /// </summary>
        private bool m_bImpact;
        private float m_fCurrentSpeed;
        
        private int m_iImpactFrame;
        /// <summary>
        /// Heading in radians; the default of PI points along negative x until Initialize replaces
        /// it.
        /// </summary>
        private float m_fRotationInRad = Mathf.PI;
        
        private Animator m_Animator;
        
        void Start() {
            m_Animator = GetComponent<Animator>();
            
            m_iBirthFrame = Time.frameCount;
            m_iCurrentFrame = m_iBirthFrame;
            
            m_bImpact = false;
            m_fCurrentSpeed = c_fStartingSpeed;
            // Half alpha draws the projectile semi-transparent.
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
            
            InitializeDamageData();
        }

        void Update() {
            m_iCurrentFrame = Time.frameCount;
            // Pushed every frame so the animator's impact state follows the flag.
            m_Animator.SetBool("Impact", m_bImpact);
            
            NaturalDecayManager();
        }
        
        
        /// <summary>
        /// a_RotationRad sets both the sprite's rotation and the velocity direction that
        /// FixedUpdate uses. For example, PI/2 rotates the transform 90 degrees and sends the shot
        /// straight up along positive y.
        /// </summary>
        public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, float a_RotationRad) {
            m_DamageData.i_sDOwnerID = a_iOwnerID;
            m_fOwnerAtkStat = a_fOwnerAtkIncludeAilment;
            
            m_fRotationInRad = a_RotationRad;
            // RotateAround takes degrees, so the radians are converted; the pivot is the object's
            // own position, so it turns in place.
            transform.RotateAround(transform.position, new Vector3(0.0f, 0.0f, 1.0f), 180.0f/Mathf.PI * a_RotationRad);
        }
        
        void FixedUpdate() {
            // Velocity is zeroed on every physics step after impact, so the body stays put even if
            // something wakes it.
            if(m_bImpact)
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            else {
                // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the
                // acceleration per second does not depend on frame rate.
                m_fCurrentSpeed += c_fAccelSpeed*Time.deltaTime;
                
                if(m_fCurrentSpeed > c_fMaxSpeed )
                    m_fCurrentSpeed = c_fMaxSpeed;
                
                // Velocity is rebuilt from the scalar speed and the heading on each step, so
                // outside forces cannot bend the path during flight.
                GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Cos(m_fRotationInRad)*m_fCurrentSpeed, Mathf.Sin(m_fRotationInRad)*m_fCurrentSpeed);
            }
        }
        
        private void NaturalDecayManager() {
            if(m_bImpact == false) {
                // Before impact, the object is destroyed once more than c_fMaxLifeFrames frames
                // have passed since birth.
                if(m_iCurrentFrame > c_fMaxLifeFrames + m_iBirthFrame)
                    Destroy(gameObject);
            }
            else {
                // After impact, it stays for c_fPostImpactLifeFrames frames counted from
                // m_iImpactFrame, then is destroyed.
                if(m_iCurrentFrame >= m_iImpactFrame + c_fPostImpactLifeFrames)
                    Destroy(gameObject);
            }
        }
        
        /// <summary>
        /// Maps the body's current speed to a factor, 0 at starting speed and 1 at max, then
        /// interpolates every scaled damage field with it. At speed 26 the factor is (26 - 4) / 44
        /// = 0.5, giving attack power 28 * 0.5 + 5 = 19 and X force 850 * 0.5 + 450 = 875. Nothing
        /// clamps the factor, so a speed below c_fStartingSpeed gives values below the Base ones.
        /// </summary>
        public void RecalculateCurrentDamageData() {
            float fCurrentSpeedLerper = (GetComponent<Rigidbody2D>().velocity.magnitude - c_fStartingSpeed)/(c_fMaxSpeed - c_fStartingSpeed);
            
            m_DamageData.f_sDAttackPower = (c_fMaximumBasePower - c_fBasePower) * fCurrentSpeedLerper + c_fBasePower;
            m_DamageData.f_sDXAxisAtkForce = (c_fMaxXForce - c_fBaseXForce) * fCurrentSpeedLerper + c_fBaseXForce;
            m_DamageData.f_sDYAxisAtkForce = (c_fMaxYForce - c_fBaseYForce) * fCurrentSpeedLerper + c_fBaseYForce;
            m_DamageData.f_sDDizzyPower = (c_fMaxDizzy - c_fBaseDizzy) * fCurrentSpeedLerper + c_fBaseDizzy;
            m_DamageData.f_sDStunForce = (c_fMaxStun - c_fBaseStun) * fCurrentSpeedLerper + c_fBaseStun;
            m_DamageData.f_sDBlockedElementalDrain = (c_fMaxBlockedElementalDrain - c_fBaseBlockedElementalDrain) * fCurrentSpeedLerper + c_fBaseBlockedElementalDrain;
        }
        
        /// <summary>
        /// Fills the damage record with the speed-independent settings and the starting-speed
        /// values. The hitbox size is copied from the BoxCollider2D. Blocked stun force stays at 3
        /// because RecalculateCurrentDamageData never changes it.
        /// </summary>
        protected override void InitializeDamageData() {
            m_DamageData.Initialize();
            m_DamageData.f_sDHitBoxWidth = gameObject.GetComponent<BoxCollider2D>().size.x;
            m_DamageData.f_sDHitBoxHeight = gameObject.GetComponent<BoxCollider2D>().size.y;
            
            m_DamageData.f_sDFrictionLerp = 0.1f;
            
            m_DamageData.eEl_sDElementType = eElement.eElementWind;
            
            m_DamageData.f_sDAttackPower = c_fBasePower;
            m_DamageData.f_sDXAxisAtkForce = c_fBaseXForce;
            m_DamageData.f_sDYAxisAtkForce = c_fBaseYForce;
            m_DamageData.f_sDDizzyPower = c_fBaseDizzy;
            m_DamageData.f_sDStunForce = c_fBaseStun;
            
            m_DamageData.f_sDBlockedStunForce = 3.0f;
            m_DamageData.f_sDBlockedElementalDrain = c_fBaseBlockedElementalDrain;
            
            m_DamageData.eA_sDAilmentType = eAilment.eAilBurden;
            m_DamageData.f_sDAilmentProbability = 0.1f;
            
            m_DamageData.f_sDRandomizeRange = 0.0625f;
        }
        
        /// <summary>
        /// Handles solid contacts; OnTriggerEnter2D below follows the same tag handling, plus one
        /// extra case that only logs.
        /// </summary>
        public void OnCollisionEnter2D(Collision2D a_CollidedObject) {
            if(m_bImpact == false) {
                switch(a_CollidedObject.gameObject.tag.ToString()) {
                    case "Character": {
                        //If we're not hitting ourselves
                        if(!IsCollidedWithOwnerCheck(a_CollidedObject)) {
                            Debug.Log("Collision with player.  Bring on the pain.");
                            // Damage is recalculated at contact time so it reflects the speed
                            // reached, then passed on with the owner's attack stat. Dispersal
                            // follows so no second target can be hit; a contact with the owner
                            // does nothing, and the shot keeps flying.
                            RecalculateCurrentDamageData();
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, m_fOwnerAtkStat, true);
                            SetThisToDispurse();
                        }
                    } break;
                    
                    // Other projectiles, platforms and landscape all end the flight without
                    // dealing damage.
                    case "Projectile": {
                        Debug.Log("Collision with another projectile.");
                        SetThisToDispurse();
                    } break;					
                    
                    case "Platform": {
                        Debug.Log("Collision with a platform.");
                        SetThisToDispurse();
                    } break;
                    
                    case "Landscape": {
                        Debug.Log("Collision with the landscape");
                        SetThisToDispurse();
                    } break;
                    
                    // Items and unknown tags only log; the projectile keeps moving.
                    case "Item": {
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                    } break;
                    
                    default: {
                        Debug.Log("Unknown or unnamed tag of collision");
                    } break;
                }
            }
        }
        
        private bool IsCollidedWithOwnerCheck(Collision2D a_CollidedObject) {
            // Any object tagged Character must carry a CharacterBase. The owner is recognised by
            // matching its input ID against the ID stored by Initialize.
            if( a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID ) {
                return true;
            }
            return false;
        }
        
        public void OnTriggerEnter2D(Collider2D a_CollidedObject) {
            if(m_bImpact == false) {
                switch(a_CollidedObject.gameObject.tag.ToString()) {
                    case "Character": {
                        if(!IsTriggerWithOwnerCheck(a_CollidedObject)) {
                            Debug.Log("Entered player trigger.  Bring on the pain.");
                            RecalculateCurrentDamageData();
                            
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, m_fOwnerAtkStat, true);
                            SetThisToDispurse();
                        }
                    } break;
                    
                    case "Projectile": {
                        Debug.Log("Trigger with another projectile.");
                        SetThisToDispurse();
                    } break;					
                    
                    case "Platform": {
                        Debug.Log("Trigger with a platform.");
                        SetThisToDispurse();
                    } break;
                    
                    case "Landscape": {
                        Debug.Log("Trigger with the landscape");
                        SetThisToDispurse();
                    } break;
                    
                    case "Item": {
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                        } break;
                    
                    case "Item Container": {
                        Debug.Log("Collision with an item container.  Handle impact later.");
                        } break;
                    
                    default: {
                        Debug.Log("Unknown or unnamed tag of trigger.");
                    } break;
                }
            }
        }
        
        private bool IsTriggerWithOwnerCheck(Collider2D a_CollidedObject) {
            if( a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID ) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Enters the impact state. It swaps the AudioSource to the dispersal clip, stops the body,
        /// records the impact frame for NaturalDecayManager and sets m_bImpact. m_iImpactFrame
        /// takes the frame count last stored by Update, since physics callbacks do not refresh it.
        /// </summary>
        private void SetThisToDispurse() {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = m_SFXDispurse;
            GetComponent<AudioSource>().Play();
            
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            m_iImpactFrame = m_iCurrentFrame;
            m_bImpact = true;
            // Sleep takes the body out of simulation until something wakes it; FixedUpdate still
            // zeroes its velocity in that case.
            gameObject.GetComponent<Rigidbody2D>().Sleep();
        }
    }
}
