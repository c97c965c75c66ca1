using UnityEngine;

namespace ProjectileBase
{
    /// <summary>
    /// Everything a hit carries to the character it strikes. Being a struct, getDamageData hands
    /// out a copy, and changes to that copy never reach the projectile.
    /// </summary>
    public struct sDamage
    {
        public int      i_sDOwnerID;

        public Vector3  v3_sDLocalPosition;		//this is used to determine where the effect should be shown.

        public float    f_sDHitBoxWidth;				//setting up hitbox
        public float    f_sDHitBoxHeight;				//setting up hitbox
        public float    f_sDFrictionLerp;             //how smoothly should it stop.  0 is no friction, 1 is brick walled.

        public eElement eEl_sDElementType;               //this is used to determine resistance
        public float    f_sDAttackPower;				//attack power

        public float    f_sDXAxisAtkForce;			//this is the sending force the character will experience
        public float    f_sDYAxisAtkForce;          //this is the sending force vertically (hopefully not used)
        public float    f_sDDizzyPower;                //this is the sending force the character will experience
        public float    f_sDStunForce;				    //amount of force on stun timer.
        public float    f_sDBlockedStunForce;         //amount of stun upon blocking.
        public float    f_sDBlockedElementalDrain;    //amount of elemental drain upon blocking.

        public eAilment eA_sDAilmentType;               //ailment the attack is.
        public float    f_sDAilmentProbability;       //the probability of the ailment.

        public float f_sDRandomizeRange;

        //this function initializes everything to default if not assignment is done after creation.
        public void Initialize()
        {
            // i_sDOwnerID is not touched here, so an owner set before this runs is kept.
            v3_sDLocalPosition        = Vector3.zero;
            f_sDHitBoxHeight          = 0.0f;
            f_sDHitBoxWidth           = 0.0f;
            f_sDFrictionLerp          = 0.1f;

            eEl_sDElementType         = eElement.eElementNULL;
            f_sDAttackPower           = 0.0f;

            f_sDXAxisAtkForce         = 0.0f;
            f_sDYAxisAtkForce         = 0.0f;
            f_sDDizzyPower            = 0.0f;
            f_sDStunForce             = 0.0f;
            f_sDBlockedStunForce      = 0.0f;

            eA_sDAilmentType          = eAilment.eAilNA;
            f_sDAilmentProbability    = 0.0f;

            f_sDRandomizeRange        = 0.0625f;
        }
    }

    /// <summary>
    /// Base for projectiles. Subclasses fill in the damage data and keep m_iBirthFrame and
    /// m_iCurrentFrame up to date.
    /// </summary>
    public class Projectile : MonoBehaviour
    {
        //==================
        //Protected Variables
        //==================
        protected int       m_iBirthFrame;
        protected int       m_iCurrentFrame;
        protected sDamage   m_DamageData;
        protected bool      m_bElementalAttack = true;
        /// <summary>
        /// Attack stat that stays in use if no owner value is ever passed in.
        /// </summary>
        protected float     m_fOwnerAtkStat = 100f;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        //================
        //Gets
        //================
        public sDamage getDamageData() { return m_DamageData; }

        //=========
        //Virtual Functions
        //=========
        //Can be customized thoroughly according to the projectile's needs.
        virtual protected void InitializeDamageData()
        {
            m_DamageData.Initialize();                                      //initializes to default set-up
            m_DamageData.f_sDHitBoxWidth    = gameObject.GetComponent<BoxCollider2D>().size.x;        //set up box collider half rect's width
            // Both sizes read a BoxCollider2D on this object, which must be present.
            m_DamageData.f_sDHitBoxHeight	= gameObject.GetComponent<BoxCollider2D>().size.y;
        }
    }
}
