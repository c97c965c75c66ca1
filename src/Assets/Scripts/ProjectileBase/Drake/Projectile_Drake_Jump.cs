using UnityEngine;
using BelneTra;

namespace ProjectileBase.Drake
{
    /// <summary>
    /// Projectile launched along an angle. On its first impact it stops, takes a tint that shows
    /// what it hit, and lingers for 10 frames.
    /// </summary>
    public class Projectile_Drake_Jump : Projectile
    {
        //================
        //Public Variables
        //================
        //Audio
        const float c_fSpeed = 18.0f;
        /// <summary>
        /// Lifetime in frames when nothing is hit.
        /// </summary>
        const float c_fMaxLifeFrames = 1200.0f;
        const float c_fPower = 5.0f;
        const float c_fXForce = 250.0f;
        /// <summary>
        /// 250 / 2.5 gives an upward force of 100.
        /// </summary>
        const float c_fYForce = c_fXForce / 2.5f;
        const float c_fDizzy = 70.0f;
        const float c_fStun = 15.0f;
        /// <summary>
        /// Frames the projectile stays visible after its impact.
        /// </summary>
        const float c_fPostImpactLifeFrames = 10.0f;

        public AudioClip m_SFXImpact;

        //================
        //Private Variables
        //================
        private bool m_bImpact;
        private int m_iImpactFrame;
        private float m_fRotationInRad = Mathf.PI;

        // Use this for initialization
        void Start()
        {
            //setting up variables
            m_iBirthFrame = Time.frameCount;
            // Setting this here gives SetThisToImpact a valid frame even if a contact arrives
            // before the first Update.
            m_iCurrentFrame = m_iBirthFrame;
            m_bImpact = false;

            InitializeDamageData();
        }

        // Update is called once per frame
        void Update()
        {
            //setting up variables
            m_iCurrentFrame = Time.frameCount;
            NaturalDecayManager();
        }

        //=================
        //Public Funcitons
        //=================
        public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, float a_RotationRad)
        {
            m_DamageData.i_sDOwnerID    = a_iOwnerID;
            m_fOwnerAtkStat             = a_fOwnerAtkIncludeAilment;
            m_fRotationInRad            = a_RotationRad;
            // The angle is measured counter-clockwise from straight up. 0 gives (0, 18) upward,
            // PI/2 gives (-18, 0) to the left, and PI gives (0, -18) downward.
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(-Mathf.Sin(m_fRotationInRad) * c_fSpeed, Mathf.Cos(m_fRotationInRad) * c_fSpeed);
            
            //rotate around and set its position in the air.
            this.transform.RotateAround(this.transform.position, new Vector3(0.0f, 0.0f, 1.0f), 180.0f / Mathf.PI * a_RotationRad);
        }

        void FixedUpdate()
        {
            // Zeroes the velocity on every physics step after impact, so it stays pinned even if
            // something wakes the body.
            if (m_bImpact == true)
            {
                this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }

        //===================
        //Natural Decay of Hit box
        //===================
        private void NaturalDecayManager()
        {
            // Two separate lifetimes: 1200 frames from spawn before any impact, then 10 frames
            // from the impact.
            if (m_bImpact == false)
            {
                if (m_iCurrentFrame > c_fMaxLifeFrames + m_iBirthFrame)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
                if (m_iCurrentFrame >= m_iImpactFrame + c_fPostImpactLifeFrames)
                {
                    Destroy(this.gameObject);
                }
            }
        }

        //Can be customized thoroughly according to the projectile's needs.
        override protected void InitializeDamageData()
        {
            m_DamageData.Initialize();                                      //initializes to default set-up
            m_DamageData.f_sDHitBoxWidth = gameObject.GetComponent<BoxCollider2D>().size.x;        //set up box collider half rect's width
            m_DamageData.f_sDHitBoxHeight = gameObject.GetComponent<BoxCollider2D>().size.y;
            m_DamageData.f_sDFrictionLerp = 0.1f;                                                   //sets the lerp coefficient of velocity-x slowing down to zero.  Set 0f for no friction effect and 1f for a wall/trap object.
            m_DamageData.eEl_sDElementType = eElement.eElementNA;                           //sets the element of the attack.  If no element set eResultNA to skip elemental damage calculation.

            m_DamageData.f_sDAttackPower = c_fPower;                              //sets the attack power, still needs enemy's defense stat to calculate the damage dealt.
            m_DamageData.f_sDXAxisAtkForce = c_fXForce;                                      //sets the x-axis force according to the attack.  Code does handle recoil for now, so it's only one direction.
            m_DamageData.f_sDYAxisAtkForce = c_fYForce;                                      //sets the y-axis force according to the attack.
            m_DamageData.f_sDDizzyPower = c_fDizzy;														//sets power character can be sent in the air.  Higher the more air-born.
            m_DamageData.f_sDStunForce = c_fStun;                                            //set stun force.
            // Blocking reduces the stun from 15 to 4 and drains 5 elemental energy.
            m_DamageData.f_sDBlockedStunForce = 4.0f;                                     //set stun force with blocking.
            m_DamageData.f_sDBlockedElementalDrain = 5.0f;                                         //set elemental energy drain.
            m_DamageData.eA_sDAilmentType = eAilment.eAilPoison;                                   //sets ailment type dealt by the attack.  eAilNA if not specified.
            // 15% chance of poison, widened by a randomization of 0.125.
            m_DamageData.f_sDAilmentProbability = 0.15f;                               //ailment calculation in attack.  eAilNA as the type skips the calculation.
            m_DamageData.f_sDRandomizeRange = 0.125f;                               //randomization on top of the probability calculation.
        }

        //================
        //Impact stuffs
        //================
        public void OnCollisionEnter2D(Collision2D a_CollidedObject)
        {
            // Only the first contact counts, so later touches during the linger cannot hit again.
            if (m_bImpact == false)
            {
                switch (a_CollidedObject.gameObject.tag.ToString())
                {
                    case "Character":
                        //collision with character
                        if (IsCollidedWithOwnerCheck(a_CollidedObject) == false)
                        {
                            Debug.Log("Collision with player.  Bring on the pain.");
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData, m_fOwnerAtkStat, true);
                            SetThisToImpact();
                            // The tint shows what was hit: red for a character, grey for a
                            // projectile, dark grey for a platform or the landscape.
                            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.25f, 0.25f, 1.0f);
                        }
                        break;
                    case "Projectile":
                        //collision with projectiles
                        Debug.Log("Collision with another projectile.");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                        break;
                    case "Platform":
                        Debug.Log("Collision with a platform.");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
                        break;
                    case "Landscape":
                        Debug.Log("Collision with the landscape");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
                        break;
                    case "Item":
                        // Items neither stop the projectile nor take damage from it.
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                        break;
                    default:
                        Debug.Log("Unknown or unnamed tag of collision");
                        break;
                }
            }
        }

        //Checks if the collided object is owner of the projectile.  If yes, then return true, else return false.
        bool IsCollidedWithOwnerCheck(Collision2D a_CollidedObject)
        {
            // Assumes anything tagged "Character" has a CharacterBase. The owner is matched by
            // input ID.
            if (a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID)
            {
                return true;
            }
            return false;
        }

        public void OnTriggerEnter2D(Collider2D a_CollidedObject)
        {
            if (m_bImpact == false)
            {
                switch (a_CollidedObject.gameObject.tag.ToString())
                {
                    case "Character":
                        //collision with character
                        if (IsTriggerWithOwnerCheck(a_CollidedObject) == false)
                        {
                            Debug.Log("Entered player trigger.  Bring on the pain.");
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData, m_fOwnerAtkStat, true);
                            SetThisToImpact();
                            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.25f, 0.25f, 1.0f);
                        }
                        break;
                    case "Projectile":
                        //collision with projectiles
                        Debug.Log("Trigger with another projectile.");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                        break;
                    case "Platform":
                        Debug.Log("Trigger with a platform.");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
                        break;
                    case "Landscape":
                        Debug.Log("Trigger with the landscape");
                        SetThisToImpact();
                        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
                        break;
                    case "Item":
                        Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
                        break;
                    // Only the trigger path handles this tag. An item container neither stops nor
                    // tints the projectile.
                    case "Item Container":
                        Debug.Log("Collision with an item container.  Handle impact later.");
                        break;
                    default:
                        Debug.Log("Unknown or unnamed tag of trigger.");
                        break;
                }
            }
        }

        //Checks if the collided object is owner of the projectile.  If yes, then return true, else return false.
        bool IsTriggerWithOwnerCheck(Collider2D a_CollidedObject)
        {
            if (a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID)
            {
                return true;
            }
            return false;
        }

        void SetThisToImpact()
        {
            this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // The post-impact lifetime in NaturalDecayManager counts from this frame.
            m_iImpactFrame = m_iCurrentFrame;
            m_bImpact = true;
            // Sleep halts the body's simulation until another contact wakes it. FixedUpdate then
            // keeps its velocity at zero.
            this.gameObject.GetComponent<Rigidbody2D>().Sleep();
        }
    }
}
