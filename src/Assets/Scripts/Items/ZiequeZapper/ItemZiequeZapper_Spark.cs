namespace Items.ZiequeZapper
{
    using UnityEngine;

    // <summary>
    // Spark object that spawns with ziqueue's zapper that damages what it hits.
    //
    // Creation Date: January 15, 2016
    // </summary>
    public class ItemZiequeZapper_Spark : MonoBehaviour
    {
        // Maximum lifespan for the spark, which signifies when it will be deleted.
        private const int c_iMaxLifeSpanFrames = 75;

        // What the base damage stat is for all items - we will use this to compare damage it can give to enemies.
        private const float c_fItemAttackStat = 100.0f;

        // How fast the spark moves.
        private const float c_fSparkMovingSpeedPerSec = 25.0f;

        // Local struct for damage data.
        private ProjectileBase.sDamage m_DamageData;

        // What frame the spark was created on.
        private int m_iBirthFrame;

        // Current frame in the game.
        private int m_iCurrentFrame;

        // <summary>
        // Setup all the structures.
        // </summary>
        private void Start()
        {
            // Setup damage data for projectile struct - DONE ONCE TO SAVE RESOURCES FOR LATER.
            m_DamageData.Initialize();
            m_DamageData.v3_sDLocalPosition = Vector3.zero;
            m_DamageData.f_sDHitBoxWidth = 1.0f;
            m_DamageData.f_sDHitBoxHeight = 1.0f;
            m_DamageData.eEl_sDElementType = ProjectileBase.eElement.eElementElectric;
            m_DamageData.f_sDAttackPower = 3.0f;
            m_DamageData.f_sDXAxisAtkForce = 0.0f;
            m_DamageData.f_sDYAxisAtkForce = 0.5f;
            m_DamageData.f_sDDizzyPower = 0.0f;
            m_DamageData.f_sDStunForce = 1.0f;
            m_DamageData.f_sDBlockedStunForce = 1.0f;
            m_DamageData.f_sDBlockedElementalDrain = 1.0f;
            m_DamageData.eA_sDAilmentType = ProjectileBase.eAilment.eAilParalyze;
            m_DamageData.f_sDAilmentProbability = 0.5f;
            m_DamageData.f_sDRandomizeRange = 0.125f;

            // Lifespan is counted in frames, not seconds. Start runs before the first Update, so
            // the birth frame is set before the age check reads it.
            m_iBirthFrame = Time.frameCount;
        } // Start

        // <summary>
        // Update current frame, update planted direction and move the item.
        // </summary>
        private void Update()
        {
            // Update current frame and production rotation of the spark.
            m_iCurrentFrame = Time.frameCount;
            // Resetting local rotation each frame makes transform.right follow the parent's
            // facing, or world right if there is no parent. The parent's rotation therefore steers
            // the spark.
            transform.localRotation = Quaternion.identity;

            // Move the sparks in a straight line until their lifespan is deleted or it collides with something.
            transform.position = transform.position + (transform.right * (c_fSparkMovingSpeedPerSec * Time.deltaTime));

            // Delete if it's super old.
            if (m_iCurrentFrame >= m_iBirthFrame + c_iMaxLifeSpanFrames)
            {
                // Because the speed is per second but the lifespan is per frame, range depends on
                // frame rate. At 60 fps, 75 frames take 1.25 s, so the spark covers about 25 *
                // 1.25 = 31.25 units.
                KillThisSpark();
            } // if
        } // Update

        // <summary>
        // Function completes the process of self destructing the spark.
        // </summary>
        private void KillThisSpark()
        {
            // Prevent a null reference exception
            if (transform.parent != null)
            {
                // Only a parent with an ItemZiequeZapper_Tower is told of the death. Sparks
                // without such a parent are simply destroyed.
                if (transform.parent.GetComponent<ItemZiequeZapper_Tower>() != null)
                {
                    transform.parent.GetComponent<ItemZiequeZapper_Tower>().ReceiveSparkDeathNotice();
                } // if 
            } // if

            // Destroy takes effect at the end of the frame, so the rest of this frame's callbacks
            // can still run on this spark.
            Destroy(gameObject);
        } // KillThisSpark

        // <summary>
        // Handle collision with this spark based on the tag of the collided object.
        // </summary>
        // <param name="a_CollidedObject"> the second object that comes in contact with this item's collider </param>
        public void OnCollisionEnter2D(Collision2D a_CollidedObject)
        {
            switch (a_CollidedObject.gameObject.tag.ToString())
            {
                // A character hit does not end the spark, so one spark can damage every character
                // it passes through.
                case "Character":
                {
                    // Travel the object's -> CharacterBase -> battleunit (damage) and inflict for the Zieque's Zapper the damage for the laser.
                    a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, c_fItemAttackStat, true);
                    // Every object tagged Character must carry a CharacterBase.
                    break;
                } // Character
                case "Projectile":
                {
                    Debug.Log("Collision with another projectile.");
                    break;
                } // Projectile
                case "Platform":
                {
                    break;
                } // Platform
                // Landscape is the only tag that removes the spark early. All other tags let it
                // keep travelling.
                case "Landscape":
                {
                    KillThisSpark();
                    break;
                } // Landscape
                case "Item":
                {
                    break;
                } // Item
                case "Item Container":
                {
                    break;
                } // Item container
                default:
                {
                    Debug.Log("Unknown or unnamed tag of collision");
                    break;
                } // default
            } // switch
        } // OnCollisionEnter2D

        // <summary>
        // A function that deals with collision between spark and characters and everything else.
        // </summary>
        public void OnTriggerEnter2D(Collider2D a_CollidedObject)
        {
            // This handler mirrors OnCollisionEnter2D case for case. Keep the two in step so
            // trigger and solid colliders behave alike.
            switch (a_CollidedObject.gameObject.tag.ToString())
            {
                case "Character":
                {
                    // Travel the object's -> CharacterBase -> battleunit (damage) and inflict for the Zieque's Zapper the damage for the laser.
                    a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe(transform.position, m_DamageData, c_fItemAttackStat, true);
                    break;
                } // Character
                case "Projectile":
                {
                    Debug.Log("Collision with another projectile.");
                    break;
                } // Projectile
                case "Platform":
                {
                    break;
                } // Platform
                case "Landscape":
                {
                    KillThisSpark();
                    break;
                } // Landscape
                case "Item":
                {
                    break;
                } // Item
                case "Item Container":
                {
                    break;
                } // Item container
                default:
                {
                    Debug.Log("Unknown or unnamed tag of collision");
                    break;
                } // default
            } // switch
        } // OnTriggerEnter2D
    } // ItemZiequeZapper_Spark
} // Items.ZiequeZapper
