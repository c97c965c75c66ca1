/*
 * Drives a horizontal projectile that speeds up to the left or right, deals speed-scaled damage to
 * the first character it touches and then disperses. Initialize sets the owner, attack stat and
 * direction, gives the body its starting velocity and mirrors the sprite for leftward shots. Start
 * resets timing and loads base damage values. FixedUpdate adds horizontal speed on each physics
 * step up to a cap, and Update tracks frames for the animator and lifetime. Both contact handlers
 * run the same sequence: recompute damage, injure the CharacterBase, then call SetThisToDispurse,
 * after which further contacts are ignored.
 */
namespace ProjectileBase.Kaizen_Stand {
    using UnityEngine;
    
    using ProjectileBase;
    using BelneTra;

    public class Projectile_Kaizen_Stand : Projectile {
        /// <summary>
        /// Speeds are world units per second along x; at 26 per second the shot goes from 5.25 to
        /// the 60 cap in (60 - 5.25) / 26, about 2.1 seconds.
        /// </summary>
        private const float c_fStartingSpeed = 5.25f;
        private const float c_fAccelSpeed = 26.0f;
        private const float c_fMaxSpeed = 60.0f;
        /// <summary>
        /// Counted in rendered frames via Time.frameCount, so the lifetime in seconds varies with
        /// frame rate.
        /// </summary>
        private const float c_fMaxLifeFrames = 90.0f;
        private const float c_fBasePower = 4.0f;
        private const float c_fMaximumBasePower = 21.0f;
        private const float c_fBaseXForce = 300.0f;
        private const float c_fMaxXForce = 1000.0f;
        private const float c_fBaseYForce = 100.0f;
        private const float c_fMaxYForce = 400.0f;
        private const float c_fBaseDizzy = 20.0f;
        private const float c_fMaxDizzy = 50.0f;
        private const float c_fBaseBlockedElementalDrain = 3.0f;
        private const float c_fMaxBlockedElementalDrain = 5.0f;
        private const float c_fBaseStun = 5.0f;
        private const float c_fMaxStun = 8.0f;
        private const float c_fPostImpactLifeFrames = 13.0f;
        
        public AudioClip m_SFXDispurse;
        /// <summary>
        /// Set only by SetThisToDispurse. Once true, it stops motion, blocks further hits and
        /// switches NaturalDecayManager to the post-impact timer.
        /// </summary>
        private bool m_bImpact;
        
        private int m_iImpactFrame;
        /// <summary>
        /// Chosen by Initialize; it stays rightward if Initialize never runs.
        /// </summary>
        private bool m_bMovingRight = true;
        private Animator m_Animator;
        
        void Start() {
            m_Animator = GetComponent<Animator>();
            
            m_iBirthFrame = Time.frameCount;
            m_iCurrentFrame = m_iBirthFrame;
            
            m_bImpact = false;
            // Half alpha makes the sprite semi-transparent.
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
            
            InitializeDamageData();
        }

        void Update() {
            m_iCurrentFrame = Time.frameCount;
            m_Animator.SetBool("Impact", m_bImpact);

            NaturalDecayManager();
        }
        
        void FixedUpdate() {
            // After impact, velocity is forced to zero on every physics step so the body stays
            // still.
            if(m_bImpact)
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            else if (m_bMovingRight) {
                // Only x is accelerated; the existing y velocity is carried over unchanged, so
                // whatever else acts on y is kept.
                GetComponent<Rigidbody2D>().velocity = new Vector2(
                    GetComponent<Rigidbody2D>().velocity.x + c_fAccelSpeed*Time.deltaTime, 
                    GetComponent<Rigidbody2D>().velocity.y);
                
                // Clamping after the addition keeps speed at or below c_fMaxSpeed; the leftward
                // branch mirrors this with -c_fMaxSpeed.
                if(GetComponent<Rigidbody2D>().velocity.x > c_fMaxSpeed)
                    GetComponent<Rigidbody2D>().velocity = new Vector2(
                        c_fMaxSpeed, 
                        GetComponent<Rigidbody2D>().velocity.y);
            }
            else {
                // Moving left, speed grows by subtraction, so x becomes more negative on each
                // step.
                GetComponent<Rigidbody2D>().velocity = new Vector2(
                    GetComponent<Rigidbody2D>().velocity.x - c_fAccelSpeed*Time.deltaTime, 
                    GetComponent<Rigidbody2D>().velocity.y);
                
                if(GetComponent<Rigidbody2D>().velocity.x < -c_fMaxSpeed)
                    GetComponent<Rigidbody2D>().velocity = new Vector2(
                        (-1)*c_fMaxSpeed, 
                        GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        
        private void NaturalDecayManager() {
            if(m_bImpact == false) {
                // Destroyed once more than 90 frames have passed since Start without an impact.
                if(m_iCurrentFrame > c_fMaxLifeFrames + m_iBirthFrame)
                    Destroy(gameObject);
            }
            else {
                // After impact, the object stays for 13 frames from m_iImpactFrame before it is
                // destroyed.
                if(m_iCurrentFrame >= m_iImpactFrame + c_fPostImpactLifeFrames)
                    Destroy(gameObject);
            }
        }
        
        /// <summary>
        /// Any object tagged Character is injured here, and GetComponent&lt;CharacterBase&gt; must
        /// find one on it. Projectiles, platforms and landscape end the flight without damage;
        /// items, item containers and unknown tags only log and let it continue.
        /// </summary>
        public void OnCollisionEnter2D(Collision2D a_CollidedObject) {
            if(m_bImpact == false) {
                switch(a_CollidedObject.gameObject.tag.ToString()) {
                    case "Character": {
                        Debug.Log("Collision with player.  Bring on the pain.");
                        // Damage is recomputed from the speed at the moment of contact before it
                        // is handed over. The projectile then disperses so it cannot strike again.
                        RecalculateCurrentDamageData();
                        
                        a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, m_fOwnerAtkStat, true);
                        SetThisToDispurse();
                    } break;
                    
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
                    
                    case "Item": {
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                    } break;
                    
                    case "Item Container": {
                        Debug.Log("Collision with an item container.");
                    } break;
                    
                    default: {
                        Debug.Log("Unknown or unnamed tag of collision");
                    } break;
                }
            }
        }
        
        /// <summary>
        /// Trigger counterpart of OnCollisionEnter2D with the same tag handling; Unity calls it
        /// when either collider involved is a trigger.
        /// </summary>
        public void OnTriggerEnter2D(Collider2D a_CollidedObject) {
            if(m_bImpact == false) {
                switch(a_CollidedObject.gameObject.tag.ToString()) {
                    case "Character": {
                        Debug.Log("Entered player trigger.  Bring on the pain.");
                        RecalculateCurrentDamageData();
                        
                        a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, m_fOwnerAtkStat, true);
                        SetThisToDispurse();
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
                        // Logs the other object's layer index to help identify untagged contacts.
                        Debug.Log("Unknown or unnamed tag of trigger.  Mine is " + a_CollidedObject.gameObject.layer.ToString());
                    } break;
                }
            }
        }
        
        /// <summary>
        /// Puts the projectile into its impact state. The dispersal clip replaces whatever the
        /// AudioSource was playing, and the body is stopped and put to sleep. The frame stored by
        /// the last Update becomes m_iImpactFrame for the post-impact countdown.
        /// </summary>
        private void SetThisToDispurse() {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = m_SFXDispurse;
            GetComponent<AudioSource>().Play();
            
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            m_iImpactFrame = m_iCurrentFrame;
            m_bImpact = true;
            gameObject.GetComponent<Rigidbody2D>().Sleep();
        }
        
        /// <summary>
        /// Turns horizontal speed into a factor, 0 at starting speed and 1 at max, and interpolates
        /// the damage fields between their Base and Max values. It uses the absolute value so
        /// leftward shots scale the same way. At |x| = 32.625 the factor is (32.625 - 5.25) / 54.75
        /// = 0.5, giving attack power 17 * 0.5 + 4 = 12.5, X force 700 * 0.5 + 300 = 650, dizzy 35,
        /// stun 6.5 and blocked drain 4. The factor is not clamped, so speeds outside that range
        /// extrapolate.
        /// </summary>
        public void RecalculateCurrentDamageData() {
            float fCurrentSpeedLerper = (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) - 
                c_fStartingSpeed)/(c_fMaxSpeed - c_fStartingSpeed);
            
            m_DamageData.f_sDAttackPower = 
                (c_fMaximumBasePower - c_fBasePower) * fCurrentSpeedLerper +
                c_fBasePower;
            
            m_DamageData.f_sDXAxisAtkForce =
                (c_fMaxXForce - c_fBaseXForce) * fCurrentSpeedLerper +
                c_fBaseXForce;
                
            m_DamageData.f_sDYAxisAtkForce =
                (c_fBaseXForce) * fCurrentSpeedLerper +
                c_fBaseYForce;
            
            m_DamageData.f_sDDizzyPower =
                (c_fMaxDizzy - c_fBaseDizzy) * fCurrentSpeedLerper +
                c_fBaseDizzy;
                
            m_DamageData.f_sDStunForce =
                (c_fMaxStun - c_fBaseStun) * fCurrentSpeedLerper +
                c_fBaseStun;
                
            m_DamageData.f_sDBlockedElementalDrain =
                (c_fMaxBlockedElementalDrain - c_fBaseBlockedElementalDrain) * fCurrentSpeedLerper +
                c_fBaseBlockedElementalDrain;
        }
        
        /// <summary>
        /// Writes the starting velocity straight onto the rigidbody as plus or minus
        /// c_fStartingSpeed along x. FixedUpdate then keeps accelerating with the same sign, chosen
        /// by m_bMovingRight.
        /// </summary>
        public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, bool a_bMoveRight) {
            m_DamageData.i_sDOwnerID = a_iOwnerID;
            m_fOwnerAtkStat = a_fOwnerAtkIncludeAilment;
            m_bMovingRight = a_bMoveRight;
            
            if (a_bMoveRight)
                GetComponent<Rigidbody2D>().velocity = new Vector2(c_fStartingSpeed, 0.0f);
            else {
                GetComponent<Rigidbody2D>().velocity = new Vector2((-1)*c_fStartingSpeed, 0.0f);
                // Negating the x scale mirrors the sprite so it faces left.
                transform.localScale = new Vector3(transform.localScale.x*(-1), transform.localScale.y, transform.localScale.z);
            }
        }
        
        /// <summary>
        /// Loads the base damage values that hold until a hit triggers
        /// RecalculateCurrentDamageData. The hitbox comes from the BoxCollider2D size. Blocked stun
        /// force is fixed at 2 because the recalculation never touches it.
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
            
            m_DamageData.f_sDBlockedStunForce = 2.0f;
            m_DamageData.f_sDBlockedElementalDrain = c_fBaseBlockedElementalDrain;
            
            m_DamageData.eA_sDAilmentType = eAilment.eAilSlump;
            // One hit in four on average carries the ailment, against one in ten for the jump
            // variant.
            m_DamageData.f_sDAilmentProbability = 0.25f;
            
            m_DamageData.f_sDRandomizeRange = 0.0625f;
        }
    }
}
