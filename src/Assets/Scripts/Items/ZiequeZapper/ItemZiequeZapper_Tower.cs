using UnityEngine;
namespace Items
{
    namespace ZiequeZapper
    {
        /// <summary>
        /// Tower that a spark either charges or breaks. The parent ItemZiequeZapper decides which
        /// one through PlantedTowerDeathCheck. Frame values of 0 mean "no timer running".
        /// </summary>
        public class ItemZiequeZapper_Tower : ItemBase
        {
            private const int c_iNumFramesCharging = 30;            //How Long it takes to charge
            private const int c_iNumFramesBreaking = 20;            //Frame count before disappearing after breaking.
            private const float c_fSparkSpawnXOffset = 1.0f;            //How far the spark is spawned from the kettle holder
            private const float c_fSparkSpawnYOffset = 0.25f;            //How far the spark is spawned from the kettle holder

                public GameObject m_gOCharge;                   //The Electricity Charge-up object
                public AudioClip m_SFXDiggingUp;
                public AudioClip m_SFXCharging;
                public AudioClip m_SFXBreaking;

            private bool m_bRightTower;                   //Which side of the platform this tower is situated

            private int m_iBreakingFrameBegin;            //What frame the spark collided with the tower
            private int m_iChargeBeginFrame;              //When the kettle was filled enough to begin charging
            private int m_iCurrentFrame;


                // Use this for initialization
                void Start() 
                {
                    m_iChargeBeginFrame = 0;
                    m_iBreakingFrameBegin = 0;
                    // An item type ID of -1 marks the tower as not being a normal pickup item.
                    m_iItemTypeID = -1;

                    m_Animator = GetComponent<Animator>();
                    m_Animator.SetBool("Active", true);
                }
				
				// Update is called once per frame
				void Update () 
				{
                    m_iCurrentFrame = Time.frameCount;
                    // Breaking timer. It starts in BeginBreakingDown and ends 20 frames later: a
                    // break at frame 500 reaches TowerBrokenAndDestroyed at frame 520.
                    if( m_iBreakingFrameBegin > 0 && m_iCurrentFrame >= m_iBreakingFrameBegin + c_iNumFramesBreaking )
                    {
                        TowerBrokenAndDestroyed();
                    }

                    // Charging timer. A charge begun at frame 300 fires at frame 330.
                    // ReleaseCharge sets the start back to 0, so each charge fires only once.
                    if( m_iChargeBeginFrame > 0 && ( m_iCurrentFrame >= m_iChargeBeginFrame + c_iNumFramesCharging ) )
                    {
                        ReleaseCharge();
                    }
				}

            //  ReleaseCharge():    fires the charge once charging is done
            private void ReleaseCharge()
            {
                // The offsets use the tower's own up and right axes, so the spawn point turns with
                // the tower: 0.25 up and 1.0 to the right.
                Vector3 v3SparkSpawnPos = transform.position + transform.up * c_fSparkSpawnYOffset;
                v3SparkSpawnPos += transform.right * c_fSparkSpawnXOffset;
                GameObject newCharge = Instantiate( m_gOCharge, v3SparkSpawnPos, transform.rotation ) as GameObject;    //Instantiate a new bullet.
                // Parented so the charge moves with the tower. The local rotation below is set
                // after parenting, so it is relative to the tower.
                newCharge.transform.parent = transform;

                // The two sides turn the charge 90 and 270 degrees about z, which makes the towers
                // fire in opposite directions.
                if( m_bRightTower == true )
                    newCharge.transform.localRotation = Quaternion.Euler( 0, 0, 90 );
                else
                    newCharge.transform.localRotation = Quaternion.Euler( 0, 0, 270 );

                //Reset
                m_iChargeBeginFrame = 0;
                m_Animator.SetBool( "Charging", false );
            }

            //  BeginCharging():    begins charging up the energy that will be released when the timer has run out.
            public bool BeginCharging()
            {
                // The clip is stopped before the swap so that the charging sound always starts
                // from the beginning.
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = m_SFXCharging;
                GetComponent<AudioSource>().Play();

                // Time.frameCount is never 0 here, so this value also arms the timer in Update.
                // The method always returns true.
                m_iChargeBeginFrame = Time.frameCount;
                m_Animator.SetBool("Charging", true);
                return true;
            }

            //Initialize():  Use this file to define whether this tower is oriented east or west.
            public void Initialize( bool a_bRightTower )
            {
                // Clears any pending charge while the side is set, so a stale timer cannot fire.
                m_iChargeBeginFrame = 0;
                m_bRightTower = a_bRightTower;
            }


            public void PlayDiggingOutSFX()
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = m_SFXDiggingUp;
                GetComponent<AudioSource>().Play();
            }

            //ReceiveSparkDeathNotice():  If this tower has been completely dug up, this will trigger the manager to perform its own task.
            public bool ReceiveSparkDeathNotice()
            {
                // transform.parent must exist, or this line throws. Without a manager on the
                // parent the result is true, meaning the tower breaks.
                if( transform.parent.GetComponent<ItemZiequeZapper>() != null )
                    return transform.parent.GetComponent<ItemZiequeZapper>().PlantedTowerDeathCheck();
                return true;
            }

            //  TowerBrokenAndDestroyed():  Execututed before the tower dies.
            private void TowerBrokenAndDestroyed()
            {
                // When a manager is present it handles removal, and this tower does not destroy
                // itself. Otherwise the tower removes itself.
                if( transform.parent.GetComponent<ItemZiequeZapper>())
                    transform.parent.GetComponent<ItemZiequeZapper>().ReceiveChildTowerBreakdown();
                else
                    Destroy( this.gameObject );
            }

            //BeginBreakingDown():  Begin the physical process of the tower breaking down, whether that be the burst animation or the shrink.
            public void BeginBreakingDown()
            {
                // Uses the frame cached by the latest Update, and the breaking timer counts from
                // that frame.
                m_iBreakingFrameBegin = m_iCurrentFrame;
                m_Animator.SetTrigger("Break");

                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().clip = m_SFXBreaking;
                GetComponent<AudioSource>().Play();
            }

            //  OnTriggerEnter2D(): Design of how the tower should react to collisional events.
            public void OnTriggerEnter2D(Collider2D a_CollidedObject)
            {
                switch (a_CollidedObject.gameObject.tag.ToString())
                {
                    case "Projectile":

                        // Only sparks count. Other objects tagged "Projectile" pass through
                        // unaffected.
                        ItemZiequeZapper_Spark spark = a_CollidedObject.GetComponent<ItemZiequeZapper_Spark>();
                        if ( spark != null )
                        {
                            // A true result means break down and a false one means charge.
                            if( ReceiveSparkDeathNotice() == true )
                                BeginBreakingDown();
                            else
                                BeginCharging();

                            // The spark is consumed in both cases, so one spark triggers exactly
                            // one reaction.
                            Destroy(a_CollidedObject.gameObject);               //Destroy spark
                        }
                        break;
                }
            }

            //IsReadyToPickUp() & PickUpItem():  unnecessary, so feel free to leave false
            public override bool IsReadyToPickUp() { return false; }

            /// <summary>
            /// The tower can never be picked up.
            /// </summary>
            public override bool PickUpItem(Transform a_Parent, int a_ItemOwnerID) { return false; }
        }
    }
}
