using UnityEngine;
using BelneTra;

namespace ProjectileBase.Drake
{
    /// <summary>
    /// Projectile that sinks into the ground, rides any moving platform under its spawn point, and
    /// bursts into two pieces when it hits a character other than its owner.
    /// </summary>
    public class Projectile_Drake_Duck : Projectile
    {
        //================
        //Public Variables
        //================
        //Prefabs
        const float c_fStunPower = 90.0f;
        const float c_fLifeSpan = 900.0f;
        /// <summary>
        /// The dig phase covers the first 96 frames after spawning.
        /// </summary>
        const float c_fCeaseDigFrame = 96.0f; //based on when the fall animation exits
        protected const float c_fGroundCheckRadius = 0.21875f;
        public GameObject pF_Dispurse1;    //when dig in ground, disperses into these
        public GameObject pF_Dispurse2;

        public LayerMask m_LMMovingPlatform;

        //=================
        //Private Variables
        //=================
        private bool m_bPlatformSet;
        private Vector3 m_v3PlatformPrevFramePos;
        private Vector3 m_v3PlatformDelta;
        private Vector3 m_v3BirthPos;

        //Public so other projectiles can catch
        public Transform m_TCurrentPlatform;

        // Use this for initialization
        void Start()
        {
            //setting up variables
            m_iBirthFrame = Time.frameCount;
            // Setting this here gives a valid frame before the first Update runs.
            m_iCurrentFrame = m_iBirthFrame;
            m_v3BirthPos = this.transform.position;

            //moving platform stuffs
            Collider2D OverlapperingObj = Physics2D.OverlapCircle(m_v3BirthPos, c_fGroundCheckRadius, m_LMMovingPlatform);
            if (OverlapperingObj == null)
            {
                m_TCurrentPlatform = null;
                // No platform was found, so the projectile stays where it spawned.
                m_v3PlatformDelta = Vector2.zero;
                m_v3PlatformPrevFramePos = Vector2.zero;
                m_bPlatformSet = false;
            }
            else
            {
                m_TCurrentPlatform = OverlapperingObj.transform;
                m_v3PlatformPrevFramePos = m_TCurrentPlatform.position;
                // Records that a platform was found, so LateUpdate can tell a destroyed platform
                // apart from never having had one.
                m_bPlatformSet = true;
            }

            //Setting Up Collision hitboxes and the like.
            InitializeDamageData();
        }

        // Update is called once per frame
        void Update()
        {
            //setting up variables
            m_iCurrentFrame = Time.frameCount;

            //Dig Mechanic
            if (m_iCurrentFrame <= m_iBirthFrame + c_fCeaseDigFrame)
            {
                // The position is rebuilt from m_v3BirthPos every frame, sinking 0.03125 units per
                // 24 frames. At frame 96 it sits 0.125 below the spawn point and the alpha is 1 -
                // 96/128 = 0.25.
                this.transform.position = new Vector3(m_v3BirthPos.x, m_v3BirthPos.y - (((m_iCurrentFrame - m_iBirthFrame) / 24.0f) * 0.03125f), m_v3BirthPos.z);
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f - ((float)((m_iCurrentFrame - m_iBirthFrame)) / 128.0f));
            }

            NaturalDecayManager();
        }

        void LateUpdate()
        {
            if (m_TCurrentPlatform != null)                               //moving platform mechanic
            {
                // The platform's movement is added to both the position and m_v3BirthPos. Without
                // the second update, the dig code would snap the projectile back to the old spawn
                // spot.
                m_v3PlatformDelta = m_TCurrentPlatform.position - m_v3PlatformPrevFramePos;
                this.transform.position += m_v3PlatformDelta;
                m_v3BirthPos += m_v3PlatformDelta;
                m_v3PlatformPrevFramePos = m_TCurrentPlatform.position;
            }
            else if (m_bPlatformSet == true)
            {
                // The platform it rode has been destroyed, so the projectile is removed with it.
                Destroy(this.gameObject);
            }
        }

        //=================
        //Public Funcitons
        //=================
        public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment)
        {
            m_DamageData.i_sDOwnerID = a_iOwnerID;
            m_fOwnerAtkStat          = a_fOwnerAtkIncludeAilment;
        }

        //===================
        //Natural Decay of Hit box
        //===================
        private void NaturalDecayManager()
        {
            // Lives 900 frames after spawning.
            if (m_iCurrentFrame > c_fLifeSpan + m_iBirthFrame)
            {
                Destroy(this.gameObject);
            }
        }

        //Can be customized thoroughly according to the projectile's needs.
        override protected void InitializeDamageData()
        {
            m_DamageData.Initialize();                                      //initializes to default set-up
            m_DamageData.f_sDHitBoxWidth = gameObject.GetComponent<BoxCollider2D>().size.x;        //set up box collider half rect's width
            m_DamageData.f_sDHitBoxHeight = gameObject.GetComponent<BoxCollider2D>().size.y;
            m_DamageData.f_sDFrictionLerp = 0.1f;                                                   //sets the lerp coefficient of velocity-x slowing down to zero.  Set 0f for no friction effect and 1f for a wall/trap object.
            m_DamageData.eEl_sDElementType = eElement.eElementVoid;                           //sets the element of the attack.  If no element set eResultNA to skip elemental damage calculation.

            // Deals no direct attack power. The hit works through a downward force of 1000 and a
            // stun of 90, both blocked and unblocked.
            m_DamageData.f_sDAttackPower = 0f;                                    //sets the attack power, still needs enemy's defense stat to calculate the damage dealt.
            m_DamageData.f_sDXAxisAtkForce = 0.0f;                                      //sets the x-axis force according to the attack.  Code does handle recoil for now, so it's only one direction.
            m_DamageData.f_sDYAxisAtkForce = -1000.0f;                                //sets the y-axis force according to the attack.
            m_DamageData.f_sDDizzyPower = 0f;														//sets power character can be sent in the air.  Higher the more air-born.
            m_DamageData.f_sDStunForce = c_fStunPower;                                            //set stun force.
            m_DamageData.f_sDBlockedStunForce = c_fStunPower;                                     //set stun force with blocking.
            m_DamageData.f_sDBlockedElementalDrain = 0f;                                         //set elemental energy drain.
            m_DamageData.eA_sDAilmentType = eAilment.eAilNA;                                   //sets ailment type dealt by the attack.  eAilNA if not specified.
            m_DamageData.f_sDAilmentProbability = 0.0f;                               //ailment calculation in attack.  eAilNA as the type skips the calculation.
            m_DamageData.f_sDRandomizeRange = 0f;                               //randomization on top of the probability calculation.
        }

        //================
        //Impact stuffs
        //================
        public void OnCollisionEnter2D(Collision2D a_CollidedObject)
        {
            switch (a_CollidedObject.gameObject.tag.ToString())
            {
                case "Character":
                    //collision with character
                    if (IsCollidedWithOwnerCheck(a_CollidedObject) == false)
                    {
                        Debug.Log("Collision with player.  Bring on the pain.");
                        a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData, m_fOwnerAtkStat, true);
                        // A single hit uses up the projectile.
                        CaptureVictim();
                    }
                    break;
                default:
                    // Other tags are only logged, and the projectile keeps going.
                    Debug.Log("Unknown or unnamed tag of collision");
                    break;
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
            switch (a_CollidedObject.gameObject.tag.ToString())
            {
                case "Character":
                    //collision with character
                    if (IsTriggerWithOwnerCheck(a_CollidedObject) == false)
                    {
                        Debug.Log("Entered player trigger.  Bring on the pain.");
                        a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData, m_fOwnerAtkStat, true);
                        CaptureVictim();
                    }
                    break;
                default:
                    Debug.Log("Unknown or unnamed tag of trigger.");
                    break;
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

        void CaptureVictim()
        {
            // Both dispersal prefabs spawn at the current position before the projectile is
            // destroyed.
            Instantiate(pF_Dispurse1, this.transform.position, this.transform.rotation);
            Instantiate(pF_Dispurse2, this.transform.position, this.transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
