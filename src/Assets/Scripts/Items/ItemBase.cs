/*
 * Drives a pickup item's life on a per-frame state machine, where ticks are Unity frame counts.
 * Update dispatches on m_ItemState; the collision and trigger handlers, StillGroundedUpdate and
 * the public pickup, drop, throw and unequip calls move the item between states. A freshly spawned
 * or dropped item falls until it meets a platform or landscape. It is then planted as a kinematic
 * trigger that rides a moving platform through LateUpdate. If left too long it goes to a destruct
 * state, and DestroyMe takes it out of the item manager's list before destroying it.
 * ReceiveItemManager must run before DestroyMe, because DestroyMe reads the manager object it
 * stores.
 */
using UnityEngine;

namespace Items {
    public class ItemBase : MonoBehaviour {

        protected const float c_fItemGroundCheckRadius = 0.125f;
        /// <summary>
        /// Sentinel owner value meaning no player holds or threw the item; thrown hits only deal
        /// damage while the owner differs from it.
        /// </summary>
        protected const int c_iOwnerlessID = -1;
        protected const int c_iHeldItemSortingLayer = -3;
        protected const int c_iParticleRenderSortingOrder = 3;
        /// <summary>
        /// Upper limit on squared speed for thrown damage, so speed is capped at about 33.33 units
        /// per second.
        /// </summary>
        private const float c_fMaxAccelThrowDamage = 1111.1111f;
        /// <summary>
        /// Squared speed of 10 units per second; it splits CalculateThrownAttackPower into its two
        /// formulas.
        /// </summary>
        private const float c_fLowerAccelThrowCap = 10.0f * 10.0f;
        private const float c_fWeightDamageMultiplier = 3.75f;
        
        public AudioClip m_SFXImpact;
        public Transform m_TItemGroundCheck;
        public LayerMask m_LMGroundedCheck;
        /// <summary>
        /// Counted in frames, not seconds, so the ten seconds holds only at 60 frames per second.
        /// </summary>
        public int m_iMaximumInactiveLifeSpan = 600;    // 10 seconds.
        public int m_iItemRenderSortingOrder;

        protected GameObject m_gOItemManager;
        /// <summary>
        /// Player that last picked the item up; it is reset to ownerless when the item lands.
        /// </summary>
        protected int m_iOwnerPlayer = c_iOwnerlessID;
        protected int m_iItemTypeID = -1;

        protected eItemState m_ItemState;
        protected int m_iBirthTick;
        /// <summary>
        /// Frame from which the inactive lifespan is measured; it is set at birth and again by
        /// DropItem.
        /// </summary>
        protected int m_iInactiveBeginTick;

        protected int m_iCurrentTick;
        protected int m_iPossessedSelfDestructBeginTick;
        protected int m_iPossessedDestructTickCount;
        protected int m_iUnpossessedDestructBeginTick;
        protected int m_iUnpossessedDestructTickCount;

        /// <summary>
        /// Last object touched, so that one character is not damaged twice in a row by the same
        /// throw.
        /// </summary>
        protected GameObject m_gOPreviousHit;
        
        protected Animator m_Animator;
        protected ParticleSystem m_ParticleSystem;

        /// <summary>
        /// Transform the item is resting on; while it is non-null, LateUpdate moves the item by the
        /// platform's motion each frame.
        /// </summary>
        protected Transform m_CurrentPlatform = null;
        protected Vector3 m_PlatformPrevFramePos = Vector3.zero;
        protected Vector3 m_PlatformDelta = Vector3.zero;
        
        // Use this for initialization.
        void Start() {
            
            // The Animator is looked up but not read again in this class.
            m_Animator = GetComponent<Animator>();
            m_ParticleSystem = GetComponent<ParticleSystem>();

            // All tick fields share Time.frameCount, so lifespans and destruct delays are frame
            // counts.
            m_iBirthTick = Time.frameCount;
            m_iInactiveBeginTick = m_iBirthTick;
            m_iCurrentTick = m_iBirthTick;

            m_iOwnerPlayer = c_iOwnerlessID;
            m_ItemState = eItemState.eISBirthInactive;
            
            // Puts the particle renderer on the Item sorting layer at order 3.
            m_ParticleSystem.GetComponent<Renderer>().sortingLayerName = "Item";
            m_ParticleSystem.GetComponent<Renderer>().sortingOrder = c_iParticleRenderSortingOrder;
            m_ParticleSystem.Play();
        }

        /// Update is called once per frame.
        private void Update() {

            m_iCurrentTick = Time.frameCount;
            // Each frame runs exactly one handler for the current state; the empty handlers are
            // meant for subclasses.
            switch( m_ItemState ) {
                case eItemState.eISBirthInactive:
                    ProcessBirthInactive();
                    break;
                case eItemState.eISPlantedInactive:
                    ProcessPlantedInactive();
                    break;
                case eItemState.eISHeldInactive:
                    ProcessHeldInactive();
                    break;
                case eItemState.eISEquipped:
                    ProcessEquipped();
                    break;
                case eItemState.eISAirbornActive:
                    ProcessAirbornActive();
                    break;
                case eItemState.eISPlantedActive:
                    ProcessPlantedActive();
                    break;
                case eItemState.eISPossessionDestruct:
                    ProcessPossessedDestruct();
                    break;
                case eItemState.eISUnpossessedDestruct:
                    ProcessUnpossessedDestruct();
                    break;
                default:
                    Debug.Log( "Unexpected Item state.  Look into this!" );
                    break;
            }
        }

        /// <summary>
        /// Runs after all Updates, so the platform has already moved this frame when its delta is
        /// taken.
        /// </summary>
        void LateUpdate() {

            if( null != m_CurrentPlatform ) {
                // Example: a platform moving from (2,0,0) to (2.5,0,0) gives a delta of (0.5,0,0),
                // which is added to the item so it keeps its place on the platform.
                m_PlatformDelta = m_CurrentPlatform.position - m_PlatformPrevFramePos;
                transform.position += m_PlatformDelta;
                // Stores the platform position for the next frame's delta.
                m_PlatformPrevFramePos = m_CurrentPlatform.position;
            }
        }

        protected virtual void DestroyMe() {
            
            // Depends on m_gOItemManager having been set by ReceiveItemManager.
            ItemManagement.ItemManager l_ItemManager = m_gOItemManager.GetComponent<ItemManagement.ItemManager>();
            if( null != l_ItemManager ) {
                // The manager's list is keyed by the GameObject instance ID.
                if( !l_ItemManager.RemoveItemFromList( gameObject.GetInstanceID() ) ) {
                    Debug.Log( "Attempted to remove from list but failed." );
                }
            } else {
                Debug.Log( "Failure in removing object from Item Manager." );
            }

            // Destroy runs even when removal from the list fails, so a failure only logs.
            Destroy( gameObject );
        }

        /// <summary>
        /// Stores the manager and registers this item in its list; the reference is later used by
        /// DestroyMe to unregister.
        /// </summary>
        public void ReceiveItemManager( GameObject a_gOItemManager ) {
            
            m_gOItemManager = a_gOItemManager;
            ItemManagement.ItemManager l_ItemManager = m_gOItemManager.GetComponent<ItemManagement.ItemManager>();
            l_ItemManager.ReceiveItemToAddToList( gameObject );
        }

        protected virtual void ProcessBirthInactive() {
            
            // Example: with the default span of 600, an item born at frame 1000 times out at frame
            // 1600.
            if( ( m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan ) ) {
                m_ItemState = eItemState.eISUnpossessedDestruct;
                // Starting frame for the unpossessed destruct delay.
                m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            }
        }

        /// <summary>
        /// Resolves a solid collision while the item is falling. Platform and Landscape plant it.
        /// Character applies thrown damage if a player owns the item. Any other tag only updates
        /// the previous-hit record.
        /// </summary>
        protected virtual void CollisionEnter2DBirthInactive( Collision2D a_CollidedObject ) {
            
            switch( a_CollidedObject.gameObject.tag.ToString() ) {
                case "Platform":
                    m_ItemState = eItemState.eISPlantedInactive;
                    // Planting halts motion and rights the item.
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    transform.rotation = Quaternion.identity;
                    m_ParticleSystem.Play();
                    BoxCollider2D l_B2D = gameObject.GetComponent<BoxCollider2D>();
                    if( null != l_B2D ) {
                        // Colliders become triggers and the body becomes kinematic, so the planted
                        // item stops pushing physics objects but can still be touched for pickup.
                        l_B2D.isTrigger = true;
                    }
                    CircleCollider2D l_C2D = gameObject.GetComponent<CircleCollider2D>();
                    if( null != l_C2D ) {
                        l_C2D.isTrigger = true;
                    }
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    // Unlike Landscape, a Platform is tracked so LateUpdate can carry the item
                    // along with it.
                    m_CurrentPlatform = a_CollidedObject.transform;
                    m_PlatformDelta = Vector3.zero;
                    m_PlatformPrevFramePos = m_CurrentPlatform.position;
                    // Landing ends ownership, so a later touch on a character deals no damage.
                    m_iOwnerPlayer = c_iOwnerlessID;
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    break;
                case "Landscape":
                    m_ItemState = eItemState.eISPlantedInactive;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    transform.rotation = Quaternion.identity;
                    m_ParticleSystem.Play();
                    l_B2D = gameObject.GetComponent<BoxCollider2D>();
                    if( null != l_B2D ) {
                        l_B2D.isTrigger = true;
                    }
                    l_C2D = gameObject.GetComponent<CircleCollider2D>();
                    if( null != l_C2D ) {
                        l_C2D.isTrigger = true;
                    }
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    // Landscape is treated as still, so there is no platform to follow.
                    m_CurrentPlatform = null;
                    m_PlatformDelta = Vector3.zero;
                    m_PlatformPrevFramePos = Vector3.zero;
                    m_iOwnerPlayer = c_iOwnerlessID;
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    break;
                case "Character":
                    // Hits count only when the item is owned and this character is not the last
                    // object touched, which blocks repeated hits during one contact.
                    if( ( c_iOwnerlessID != m_iOwnerPlayer ) &&
                            ( a_CollidedObject.gameObject != m_gOPreviousHit ) ) {
                        ProjectileBase.sDamage l_sDamage = new ProjectileBase.sDamage();
                        l_sDamage.Initialize();
                        l_sDamage.v3_sDLocalPosition = Vector3.zero;
                        l_sDamage.f_sDHitBoxWidth = 1.0f;
                        l_sDamage.f_sDHitBoxHeight = 1.0f;
                        l_sDamage.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                        // Every damage field scales from the thrown attack power. Example: a power
                        // of 4 gives X force 200, Y force 0.5, dizzy 12, stun 4, blocked stun 0.04
                        // and blocked drain about 1.33.
                        l_sDamage.f_sDAttackPower = CalculateThrownAttackPower();
                        l_sDamage.f_sDXAxisAtkForce = l_sDamage.f_sDAttackPower * 50.0f;
                        l_sDamage.f_sDYAxisAtkForce = l_sDamage.f_sDAttackPower * 0.125f;
                        l_sDamage.f_sDDizzyPower = l_sDamage.f_sDAttackPower * 3.0f;
                        l_sDamage.f_sDStunForce = l_sDamage.f_sDAttackPower * 1.0f;
                        l_sDamage.f_sDBlockedStunForce = l_sDamage.f_sDAttackPower * 0.01f;
                        l_sDamage.f_sDBlockedElementalDrain = l_sDamage.f_sDAttackPower * 0.3333f;
                        l_sDamage.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                        l_sDamage.f_sDAilmentProbability = 0.0f;
                        l_sDamage.f_sDRandomizeRange = 0.03125f;
                        // Damage comes from the item's current position; the 100 and false
                        // arguments are passed as they stand.
                        a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe( transform.position,
                                                                                                   l_sDamage,
                                                                                                   100.0f,
                                                                                                   false );
                        // Stopping first restarts the impact sound even when a clip is already
                        // playing.
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXImpact;
                        GetComponent<AudioSource>().Play();
                        m_gOPreviousHit = a_CollidedObject.gameObject;
                    }
                    break;
                default:
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    break;
            }
        }

        /// <summary>
        /// Same branches as the collision version, for contacts that come in as trigger overlaps;
        /// the difference is the order in which the previous hit and the owner are reset.
        /// </summary>
        protected virtual void TriggerEnter2DBirthInactive( Collider2D a_CollidedObject ) {

            switch( a_CollidedObject.gameObject.tag.ToString() ) {
                case "Platform":
                    m_ItemState = eItemState.eISPlantedInactive;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    transform.rotation = Quaternion.identity;
                    m_ParticleSystem.Play();
                    BoxCollider2D l_B2D = gameObject.GetComponent<BoxCollider2D>();
                    if( null != l_B2D ) {
                        l_B2D.isTrigger = true;
                    }
                    CircleCollider2D l_C2D = gameObject.GetComponent<CircleCollider2D>();
                    if( null != l_C2D ) {
                        l_C2D.isTrigger = true;
                    }
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    m_CurrentPlatform = a_CollidedObject.transform;
                    m_PlatformDelta = Vector3.zero;
                    m_PlatformPrevFramePos = m_CurrentPlatform.position;
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    m_iOwnerPlayer = c_iOwnerlessID;
                    break;
                case "Landscape":
                    m_ItemState = eItemState.eISPlantedInactive;
                    gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    transform.rotation = Quaternion.identity;
                    m_ParticleSystem.Play();
                    l_B2D = gameObject.GetComponent<BoxCollider2D>();
                    if( null != l_B2D ) {
                        l_B2D.isTrigger = true;
                    }
                    l_C2D = gameObject.GetComponent<CircleCollider2D>();
                    if( null != l_C2D ) {
                        l_C2D.isTrigger = true;
                    }
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    m_CurrentPlatform = null;
                    m_PlatformDelta = Vector3.zero;
                    m_PlatformPrevFramePos = Vector3.zero;
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    m_iOwnerPlayer = c_iOwnerlessID;
                    break;
                case "Character":
                    if( ( c_iOwnerlessID != m_iOwnerPlayer ) &&
                            ( a_CollidedObject.gameObject != m_gOPreviousHit ) ) {
                        ProjectileBase.sDamage l_sDamage = new ProjectileBase.sDamage();
                        l_sDamage.Initialize();
                        l_sDamage.v3_sDLocalPosition = Vector3.zero;
                        l_sDamage.f_sDHitBoxWidth = 1.0f;
                        l_sDamage.f_sDHitBoxHeight = 1.0f;
                        l_sDamage.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                        l_sDamage.f_sDAttackPower = CalculateThrownAttackPower();
                        l_sDamage.f_sDXAxisAtkForce = l_sDamage.f_sDAttackPower * 50.0f;
                        l_sDamage.f_sDYAxisAtkForce = l_sDamage.f_sDAttackPower * 0.125f;
                        l_sDamage.f_sDDizzyPower = l_sDamage.f_sDAttackPower * 3.0f;
                        l_sDamage.f_sDStunForce = l_sDamage.f_sDAttackPower * 1.0f;
                        l_sDamage.f_sDBlockedStunForce = l_sDamage.f_sDAttackPower * 0.01f;
                        l_sDamage.f_sDBlockedElementalDrain = l_sDamage.f_sDAttackPower * 0.3333f;
                        l_sDamage.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                        l_sDamage.f_sDAilmentProbability = 0.0f;
                        l_sDamage.f_sDRandomizeRange = 0.03125f;
                        a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe( transform.position,
                                                                                                   l_sDamage,
                                                                                                   100.0f,
                                                                                                   false );
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXImpact;
                        GetComponent<AudioSource>().Play();
                        m_gOPreviousHit = a_CollidedObject.gameObject;
                    }
                    break;
                default:
                    m_gOPreviousHit = a_CollidedObject.gameObject;
                    break;
            }
        }

        /// <summary>
        /// Gets the thrown attack power, which is based on the acceleration dealt
        /// to the object in it's current thrown state.
        /// </summary>
        /// <returns>The thrown attack power.</returns>
        protected float CalculateThrownAttackPower() {
            
            // Mass times 3.75 times a speed factor; heavier and faster items hit harder.
            float l_fReturn;
            // This is squared speed, not acceleration, so the caps are compared in squared units.
            float l_fAccel = GetComponent<Rigidbody2D>().velocity.sqrMagnitude;
            if( c_fLowerAccelThrowCap < l_fAccel ) {
                if( c_fMaxAccelThrowDamage < l_fAccel ) {
                    Debug.Log( "Item throw speed exceeded cap with an accel of " + l_fAccel );
                    l_fAccel = c_fMaxAccelThrowDamage;
                }
                // Example: speed 20 gives a squared speed of 400, a factor of 20/20 + 0.25 = 1.25,
                // and for mass 1 a result of 3.75 × 1.25 = 4.6875. At the cap the factor is about
                // 1.9167, so about 7.19 per unit of mass.
                l_fReturn =  GetComponent<Rigidbody2D>().mass * c_fWeightDamageMultiplier *
                    ( ( Mathf.Sqrt( l_fAccel ) / 20.0f ) + 0.25f );
            } else {
               
                // Speed here is at most 10, so the multiplier is at most 10 × 3 / 100 = 0.3.
                float l_fMultiplier = Mathf.Sqrt( l_fAccel ) * 3.0f / c_fLowerAccelThrowCap;
                if( 0.5f > l_fMultiplier ) {
                    // The floor of 0.5 is therefore always applied in this branch, giving mass ×
                    // 1.875, for example 1.875 for mass 1.
                    l_fMultiplier = 0.5f;
                }
                l_fReturn = GetComponent<Rigidbody2D>().mass * c_fWeightDamageMultiplier * l_fMultiplier;
            }

            return l_fReturn;
        }

        /// <summary>
        /// Planted items still time out from m_iInactiveBeginTick and are checked every frame for
        /// ground beneath them.
        /// </summary>
        protected virtual void ProcessPlantedInactive() {
            
            if( ( m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan ) ) {
                m_ItemState = eItemState.eISUnpossessedDestruct;
                m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            }
            // Runs even on the frame the timeout is set, and can switch the state back to falling.
            StillGroundedUpdate();
        }

        protected void StillGroundedUpdate() {

            // Samples a circle of radius 0.125 at the ground-check point against the ground
            // layers.
            Collider2D l_CrRect = Physics2D.OverlapCircle( m_TItemGroundCheck.position, c_fItemGroundCheckRadius,
                m_LMGroundedCheck );
            // No ground: the item goes back to falling, with solid colliders and a dynamic body,
            // so it drops and can land again.
            if( null == l_CrRect ) {
                    m_CurrentPlatform = null;
                    m_PlatformDelta = Vector3.zero;
                    m_PlatformPrevFramePos = Vector3.zero;
                    m_ItemState = eItemState.eISBirthInactive;
                    m_ParticleSystem.Play();
                    BoxCollider2D l_B2D = gameObject.GetComponent<BoxCollider2D>();
                    if( null != l_B2D ) {
                        l_B2D.isTrigger = false;
                    }
                    CircleCollider2D l_C2D = gameObject.GetComponent<CircleCollider2D>();
                    if( null != l_C2D ) {
                        l_C2D.isTrigger = false;
                    }
                    GetComponent<Rigidbody2D>().isKinematic = false;
            } else if( m_CurrentPlatform != l_CrRect.transform ) {
                    m_CurrentPlatform = l_CrRect.transform;
                    m_PlatformPrevFramePos = m_CurrentPlatform.position;
            }
        }

        /// <summary>
        /// Held, equipped, airborne and planted-active behaviour is empty here; subclasses fill it
        /// in.
        /// </summary>
        protected virtual void ProcessHeldInactive() {}

        protected virtual void ProcessSelfActive() {}

        protected virtual void ProcessEquipped() {}

        protected virtual void ProcessAirbornActive() {}

        protected virtual void ProcessPlantedActive() {}

        protected virtual void ProcessPossessedDestruct() {
            
            // A count of zero or less destroys the item on the first frame in this state.
            // Otherwise it waits that many frames from the begin tick.
            if( 0 >= m_iPossessedDestructTickCount) {
                DestroyMe();
            } else if( m_iCurrentTick >= m_iPossessedSelfDestructBeginTick + m_iPossessedDestructTickCount ) {
                        DestroyMe();
                }
        }

        protected virtual void ProcessUnpossessedDestruct() {

            // Same rule for the unpossessed case; the base class never sets the count, so it stays
            // zero and the item is destroyed at once unless a subclass sets it.
            if (0 >= m_iUnpossessedDestructTickCount) {
                DestroyMe();
            } else if (m_iCurrentTick >= m_iUnpossessedDestructBeginTick + m_iUnpossessedDestructTickCount) {
                    DestroyMe();
                }
        }

        public virtual bool IsReadyToPickUp() {
            // Only a planted, inactive item can be picked up.
            if( eItemState.eISPlantedInactive == m_ItemState ) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Attaches the item to the holder at its local origin with unit scale. It stops and clears
        /// the particles and draws the sprite behind the character at order -1. The base version
        /// always returns true.
        /// </summary>
        public virtual bool PickUpItem( Transform a_Parent, int a_ItemOwnerID ) {
            m_ItemState = eItemState.eISHeldInactive;
            m_iOwnerPlayer = a_ItemOwnerID;
            m_ParticleSystem.Stop();
            m_ParticleSystem.Clear();
            transform.parent = a_Parent;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Character";
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = -1;
            return true;
        }

        /// <summary>
        /// Returns the item to falling and restarts its lifespan from this frame; the owner is kept
        /// until it lands.
        /// </summary>
        public virtual void DropItem() {
            m_ItemState = eItemState.eISBirthInactive;
            m_ParticleSystem.Play();
            m_iInactiveBeginTick = m_iCurrentTick;

            // Detached at its current world position, with unit scale, back on the Item layer and
            // its own sorting order.
            transform.parent = null;
            transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Item";
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = m_iItemRenderSortingOrder;
        }

        public virtual bool IsUsableWhileHeld() {
            return false;
        }

        public virtual void UseWhileHeld() {}

        /// <summary>
        /// Switches to airborne-active, which the base class does nothing with, and detaches the
        /// item from the holder without changing its velocity.
        /// </summary>
        public virtual void BeginToBeHurled() {
            m_ItemState = eItemState.eISAirbornActive;
            
            transform.parent = null;
            transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Item";
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = m_iItemRenderSortingOrder;
        }

        public virtual bool ForcedUnequip() {
            // Always schedules destruction, even when the item has no parent.
            m_ItemState = eItemState.eISUnpossessedDestruct;
            m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            
            // The return value reports only whether the item was attached to something.
            if( null == transform.parent) {
                return false;
            }
            transform.parent = null;
           
            return true;
        }

        /// <summary>
        /// Stays -1 unless a subclass sets the type ID.
        /// </summary>
        public int GetItemTypeID() {
            return m_iItemTypeID;
        }
    }
}
