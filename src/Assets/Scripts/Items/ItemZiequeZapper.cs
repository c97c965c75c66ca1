namespace Items
{
    using UnityEngine;
    using Items.ZiequeZapper;

    // <summary>
    // Zieque's Zapper item
    //
    // Creation Date: December 30, 2015
    //
    // Inspector Fields: CurrentPlatform - the platform or moving entity the item is on will be displayed here if any.  Otherwise, this field is
    //                   blanked.  Do not edit.  PlatformPrevFramePos - the last position of the platform or moving entity on the previous frame will be
    //                   displayed here if any.  Otherwise, this field is blanked.  Do not edit.  PlatformDelta - the difference in position with the platform
    //                   or moving entity the item is on compared to the previous frame will be displayed here if any.  Otherwise, this field is blanked.
    //                   Do not edit.
    // </summary>
    public class ItemZiequeZapper : ItemBase
    {
        // Constants
        // When planted and everything is in place, this is the number of frames it's going to take for the drill to slowly dig thorugh the dirt.
        // This is not including any time it takes for the platform to be finalized if it's not static.
        private const int c_iNumFramesDigging = 23;

        // Once the bottom of the towers have reached their proper rest height, these many frames will be waited through before they begin to dig onto
        // the platform on either side of the starting center.
        private const int c_iNumFramesSideDiggingWait = 16;

        // When the item has been planted and everything is in place, this is the number of frames the item has to control the towers before they
        // explode automatically.
        private const int c_iPlantedLifeSpan = 1200;

        // A value that determines when a tower is considered to have received a spark from another item and thus should be recharged very near the
        // end of its life.  For example: the full planted lifespan is at 1200 frames.  If a tower receives a spark on frame 1100 of its existence,
        // it is not going to last the additional 1200 frames it should be able to.  Instead, we add a timer to stop at 1200 - this value.
        private const int c_iPlantedReceivedLastSparkFrames = 120;

        // The value the item will progress downward when digging through the ground initially until it reaches its resting place on the ground.
        private const float c_fDigDepth = 1.0f;

        // When looking for suitable space to place the towers, this determines the multiplier at which the planted transform moves to find the right
        // place for the left tower and what the prototype value to move the right tower is.
        private const float c_fTowerPositioningIncrement = 0.25f;

        // When digging back up after a certain amount of time, the amount needed to change with each frame is determined by the constant c_fDigDepth
        // first, but we need to modify it by this constant for the upward dig progression to be met to its target.
        private const float c_fUpwardDigMultiplier = 0.7f;

        // The number of frames it is going to take the obj to play the destruction animation.
        private const int c_iDestructionLengthFrames = 20;

        // Editor fields and properties
        // Position the left tower will be switching to after detonation depending on player ID and stage conditions.
        public GameObject m_gOLeftTower;

        // Position the right tower will be switching to after detonation depending on player ID and stage conditions.
        public GameObject m_gORightTower;

        // SFX when the item is digging itself into the right position after being planted.
        public AudioClip m_SFXDigging;

        // Private fields
        // If this item is digging itself into position but planted, we need to determine whether or not the platform it's sitting on is moving.  If so,
        // we need to adjust the downward progression depending on the direction of the platform.  This is the side we will use as our bearings for
        // which direction the tower will lean towards.
        private bool m_bRightBased = true;

        // When the item is planted, we need to make an initial determination if the plant surface is moving and in what direction.  Then, we will need
        // to make another determination when the planted animation is finished.
        private bool m_bPlantedDiggingDownComplete;

        // The second part of planted dig determination.
        private bool m_bPlantedDiggingUpComplete;

        // Need to make a third determination if digging sideways is complete and we can plant the rest of the towers.
        private bool m_bDiggingSidewaysComplete;

        // If this item has been planted on a platform, we need its position on each frame, so we will toggle this boolean.
        private bool m_bPlatformReading;

        // Keep track of the position the item was planted to progress it downward into the dirt.
        private Vector3 m_v3PlantedPos = Vector3.zero;

        // When this item is planted, determine the frame it was planted so we can control how many frames it's going to dig (and consequently
        // be controlled by us).
        private int m_iPlantedFrame;

        // When this item has been planted, two towers are spawned on both its directions horizontally, which are going to dig themselves into the floor.
        // This is their target starting positions.  One for left tower and one for right.
        private Vector3 m_v3LeftTowerDigStartPos = Vector3.zero;
        private Vector3 m_v3RightTowerDigStartPos = Vector3.zero;

        // <summary>
        // Initialization.
        // </summary>
        private void Start()
        {
            // Set up normal item references
            m_Animator = GetComponent<Animator>();
            m_ParticleSystem = GetComponent<ParticleSystem>();

            // Set up item variables
            m_iBirthTick = Time.frameCount;
            m_iInactiveBeginTick = m_iBirthTick;
            m_iCurrentTick = m_iBirthTick;
            m_iOwnerPlayer = c_iOwnerlessID;
            m_iItemTypeID = (int)EquipmentList.eEquipmentZiequeZapper;
            m_bPlantedDiggingDownComplete = false;
            m_bDiggingSidewaysComplete = false;
            m_bPlatformReading = false;

            // Set initial destruction stats:
            m_iPossessedDestructTickCount = c_iDestructionLengthFrames;
            m_iPossessedSelfDestructBeginTick = 0;
            m_iUnpossessedDestructTickCount = c_iDestructionLengthFrames;
            m_iUnpossessedDestructBeginTick = 0;

            // Set starting item state and play effects
            m_ItemState = eItemState.eISBirthInactive;
            m_ParticleSystem.GetComponent<Renderer>( ).sortingLayerName = "Item";
            m_ParticleSystem.GetComponent<Renderer>( ).sortingOrder = c_iParticleRenderSortingOrder;
            m_ParticleSystem.Play();
        } // Start

        // <summary>
        // Checks to see if enough time has passed and the tower is ready to be destroyed.  If so, return true.
        // </summary>
        public bool PlantedTowerDeathCheck()
        {
            if (m_ItemState == eItemState.eISPlantedActive)
            {
                // Check if the planted lifespan has expired.
                if ((m_iCurrentTick + c_iPlantedReceivedLastSparkFrames) >= (m_iPlantedFrame + c_iPlantedLifeSpan))
                {
                    return true;
                } // if
                else
                {
                    return false;
                } // else
            } // if

            return false;
        } // PlantedTowerDeathCheck

        // <summary>
        // General things that need to be done when beginning to break the item down like stopping particle effects and playing certain effects.
        // </summary>
        private void BreakingDownBeginning()
        {
            // Update stats and begin breaking down
            m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            m_ItemState = eItemState.eISUnpossessedDestruct;

            // Set Animator triggers
            m_Animator.SetTrigger("Break");

            // Stop particles from playing
            m_ParticleSystem.Stop();
            m_ParticleSystem.Clear();

            m_gOLeftTower.GetComponent<ItemZiequeZapper_Tower>().BeginBreakingDown();
            m_gORightTower.GetComponent<ItemZiequeZapper_Tower>().BeginBreakingDown();
        } // BreakingDownBeginning

        public void ReceiveChildTowerBreakdown()
        {
            DestroyMe();
        } // ReceiveChildTowerBreakdown

        // <summary>
        // phase in cycle where the item is out of power.
        // </summary>
        protected override void ProcessBirthInactive()
        {
            // Check to see if the item useage lifespan has reached its end
            if (m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan)
            {
                BreakingDownBeginning();
            } // if
        } // ProcessBirthInactive

        // <summary>
        // phase in cycle where the item will stay until it timeouts.
        // </summary>
        protected override void ProcessPlantedInactive()
        {
            // Check to see if the item useage lifespan has reached its end
            if (m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan)
            {
                BreakingDownBeginning();
            } // if

            // Keep the laser tower where it should be located if the item is placed on a moving platform
            StillGroundedUpdate();
        } // ProcessPlantedInactive

        // <summary>
        // phase in cycle where the item is in the air.
        // </summary>
        protected override void ProcessAirbornActive()
        {

        } // ProcessAirbornActive

        // <summary>
        // phase in cycle where the item should stay planted no matter what.
        // </summary>
        protected override void ProcessPlantedActive()
        {
            // Consistently check to see if a platform the bomb is resting on has moved out of bombing range.  If so, blow the tower up.
            if (m_bPlatformReading)
            {
                if (m_CurrentPlatform != null)
                {
                    if (m_bPlantedDiggingDownComplete)
                    {
                        Collider2D newcollider = Physics2D.OverlapCircle(m_TItemGroundCheck.position + (transform.up * 0.53125f), c_fItemGroundCheckRadius, (int)m_LMGroundedCheck);

                        if (newcollider == null)
                        {
                            BreakingDownBeginning();
                            return;
                        }
                    } // if
                }
                else
                {
                    BreakingDownBeginning();
                    return;
                } // else
            } // if

            // If true, we're just waiting for the planted lifespan to run out before detonating.
            if (m_bPlantedDiggingUpComplete)
            {
                // Check for planted lifespan.
                if (m_iCurrentTick >= m_iPlantedFrame + c_iPlantedLifeSpan)
                {
                    BreakingDownBeginning();
                } // if
            } // if
                // If true, the side towers are already digging back up to their planted height.
            else if (m_bDiggingSidewaysComplete)
            {
                if (m_iCurrentTick > (m_iPlantedFrame + c_iNumFramesDigging + c_iNumFramesSideDiggingWait + c_iNumFramesDigging))
                {
                    m_gORightTower.GetComponent<ItemZiequeZapper_Tower>().Initialize(true);
                    m_gOLeftTower.GetComponent<ItemZiequeZapper_Tower>().Initialize(false);

                    if (m_bRightBased)
                    {
                        m_gORightTower.GetComponent<ItemZiequeZapper_Tower>().BeginCharging();
                    }
                    else
                    {
                        m_gOLeftTower.GetComponent<ItemZiequeZapper_Tower>().BeginCharging();
                    }

                    m_bPlantedDiggingUpComplete = true;
                } // if
                else
                {
                    m_gOLeftTower.transform.position = Vector3.Lerp(m_v3LeftTowerDigStartPos, m_v3LeftTowerDigStartPos + (transform.up * c_fDigDepth * c_fUpwardDigMultiplier), (m_iCurrentTick - m_iPlantedFrame - c_iNumFramesDigging - c_iNumFramesSideDiggingWait) / ((float)c_iNumFramesDigging));
                    m_gORightTower.transform.position = Vector3.Lerp(m_v3RightTowerDigStartPos, m_v3RightTowerDigStartPos + (transform.up * c_fDigDepth * c_fUpwardDigMultiplier), (m_iCurrentTick - m_iPlantedFrame - c_iNumFramesDigging - c_iNumFramesSideDiggingWait) / ((float)c_iNumFramesDigging));
                } // else
            } // else if
            // First phase of planted algorithm - tower slowly sinking into the ground until it is at its correct depth.
            else if (m_bPlantedDiggingDownComplete)
            {
                // Planted digging is officially considered complete if the additional 16 frames past the original 23 have occurred, as this is when the
                // drilling is going to start.
                if (m_iCurrentTick > (m_iPlantedFrame + c_iNumFramesDigging + c_iNumFramesSideDiggingWait))
                {
                    // Show the towers after they've reached their full depth and play effects
                    m_gOLeftTower.GetComponent<BoxCollider2D>().enabled = true;
                    m_gOLeftTower.GetComponent<SpriteRenderer>().enabled = true;
                    m_gORightTower.GetComponent<BoxCollider2D>().enabled = true;
                    m_gORightTower.GetComponent<SpriteRenderer>().enabled = true;
                    m_gOLeftTower.GetComponent<ItemZiequeZapper_Tower>().PlayDiggingOutSFX();
                    m_gORightTower.GetComponent<ItemZiequeZapper_Tower>().PlayDiggingOutSFX();
                    m_bDiggingSidewaysComplete = true;
                } // if
            } // else if
            // While the tower is digging downwards, check to see if we are ready to end planted dig animation at the end of the animation.
            else if (m_iCurrentTick > (m_iPlantedFrame + c_iNumFramesDigging))
            {
                // Check frame after downward dig has completed - make final adjustments to parent object's position and make a last check to see
                // if there is any room for the towers to appear at.  If there is no room for either tower, revert back into normal airborne item state
                // and unparent the towers from the parental object.
                Collider2D newcollider = Physics2D.OverlapCircle(m_TItemGroundCheck.position + (transform.up * 0.53125f), c_fItemGroundCheckRadius, (int)m_LMGroundedCheck);

                if (newcollider == null)
                {
                    gameObject.GetComponent<SpriteRenderer>().sortingOrder = m_iItemRenderSortingOrder;
                    gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Item";
                    gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    GetComponent<Rigidbody2D>().isKinematic = false;
                    gameObject.transform.rotation = Quaternion.identity;
                    m_bPlatformReading = false;
                    m_CurrentPlatform = null;
                    m_v3PlantedPos = Vector3.zero;
                    m_iPlantedFrame = 0;
                    m_bPlantedDiggingDownComplete = false;
                    m_bDiggingSidewaysComplete = false;
                    m_bPlantedDiggingUpComplete = false;
                    m_ItemState = eItemState.eISAirbornActive; // Once invincibility is over, change the state.
                } // if
                // There is enough space in the palm of my hands.  Do towers.
                else
                {
                    // Check left tower for spaces we can move it into and shift it there if so.
                    bool flag = true;
                    while (flag)
                    {
                        Collider2D newcollider2 = Physics2D.OverlapPoint(m_gOLeftTower.transform.position - transform.right * c_fTowerPositioningIncrement, (int)m_LMGroundedCheck);
                        Collider2D newcollider22 = Physics2D.OverlapPoint(m_gOLeftTower.transform.position - transform.right * c_fTowerPositioningIncrement * 2, (int)m_LMGroundedCheck);

                        if (newcollider2 != null && newcollider22 != null)
                        {
                            // Check above the two points above to make sure they are free space and shift the tower over if so.

                            newcollider2 = Physics2D.OverlapPoint(m_gOLeftTower.transform.position - transform.right * c_fTowerPositioningIncrement + transform.up, (int)m_LMGroundedCheck);
                            newcollider22 = Physics2D.OverlapPoint(m_gOLeftTower.transform.position - transform.right * c_fTowerPositioningIncrement * 2 + transform.up, (int)m_LMGroundedCheck);

                            if (newcollider2 == null && newcollider22 == null)
                            {
                                m_gOLeftTower.transform.position = m_gOLeftTower.transform.position - transform.right * c_fTowerPositioningIncrement;
                            } // if
                            else
                            {
                                flag = false;
                            } // else
                        } // if
                        else
                        {
                            flag = false;
                        } // else
                    } // while

                    m_v3LeftTowerDigStartPos = m_gOLeftTower.transform.position;

                    // Right tower.
                    flag = true;
                    while (flag)
                    {
                        Collider2D newcollider2 = Physics2D.OverlapPoint(m_gORightTower.transform.position + transform.right * c_fTowerPositioningIncrement, (int)m_LMGroundedCheck);
                        Collider2D newcollider22 = Physics2D.OverlapPoint(m_gORightTower.transform.position + transform.right * c_fTowerPositioningIncrement * 2, (int)m_LMGroundedCheck);

                        if (newcollider2 != null && newcollider22 != null)
                        {
                            // Check above the two points above to make sure they are free space and shift the tower over if so.

                            newcollider2 = Physics2D.OverlapPoint(m_gORightTower.transform.position + transform.right * c_fTowerPositioningIncrement + transform.up, (int)m_LMGroundedCheck);
                            newcollider22 = Physics2D.OverlapPoint(m_gORightTower.transform.position + transform.right * c_fTowerPositioningIncrement * 2 + transform.up, (int)m_LMGroundedCheck);

                            if (newcollider2 == null && newcollider22 == null)
                            {
                                m_gORightTower.transform.position = m_gORightTower.transform.position + transform.right * c_fTowerPositioningIncrement;
                            } // if
                            else
                            {
                                flag = false;
                            } // else
                        } // if
                        else
                        {
                            flag = false;
                        } // else
                    } // while

                    m_v3RightTowerDigStartPos = m_gORightTower.transform.position;

                    // Hide culprit tower model and prepare towers before they begin digging out.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_gOLeftTower.GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_gOLeftTower.GetComponent<SpriteRenderer>().sortingLayerName = "Landscape";
                    m_gORightTower.GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_gORightTower.GetComponent<SpriteRenderer>().sortingLayerName = "Landscape";
                    m_bPlantedDiggingDownComplete = true;
                    m_Animator.SetTrigger("Planted");
                    m_gOLeftTower.GetComponent<Animator>().SetTrigger("Planted");
                    m_gORightTower.GetComponent<Animator>().SetTrigger("Planted");
                } // else
            } // else if
                // This is the pre-if, the diggin until the main animation finishes curve - change the position if that is the case.
            else
            {
                transform.position = Vector3.Lerp(m_v3PlantedPos, m_v3PlantedPos - (transform.up * c_fDigDepth), (m_iCurrentTick - m_iPlantedFrame) / ((float)c_iNumFramesDigging));
            } // else

            // Keep the laser tower where it should be located if the item is placed on a moving platform
            StillGroundedUpdate();
        } // ProcessPlantedActive

        // <summary>
        // A function that handles picking up this item and transitioning it into a friendly state.
        // </summary>
        public override bool PickUpItem(Transform a_Parent, int a_ItemOwnerID)
        {
            // Change the state
            m_ItemState = eItemState.eISHeldInactive;
            m_iOwnerPlayer = a_ItemOwnerID;

            // Stop particles from playing
            m_ParticleSystem.Stop();
            m_ParticleSystem.Clear();

            // Set Animator triggers and bools
            m_Animator.SetBool("Active", true);

            // Take care of reparenting
            transform.parent = a_Parent;
            transform.localRotation = Quaternion.identity;
            transform.localPosition = Vector3.zero;

            // Change the layering data appropriately
            gameObject.GetComponent<SpriteRenderer>( ).sortingLayerName = "Character";
            gameObject.GetComponent<SpriteRenderer>( ).sortingOrder = c_iHeldItemSortingLayer;

            return true;
        } // PickUpItem

        // <summary>
        // Drop the item, pretty self explanatory.  Doesn't actually release it, just parents it to the current holder's parent.  If not,
        // nothing that adverse happens but the item always falls on the ground..
        // </summary>
        public override void DropItem()
        {
            // Change the state and repop the particles
            m_ItemState = eItemState.eISBirthInactive;
            m_iInactiveBeginTick = m_iCurrentTick;
            m_ParticleSystem.Play();

            // Set Animator triggers and bools
            m_Animator.SetBool("Active", false);

            // Set proper transform rendering inforamtion
            transform.parent = null;
            transform.localScale = Vector3.one;

            // Turn on the hitbox and turn off Kinematic on the rigidbody
            gameObject.GetComponent<BoxCollider2D>( ).enabled = true;
            gameObject.GetComponent<BoxCollider2D>( ).isTrigger = false;
            GetComponent<Rigidbody2D>( ).isKinematic = false;

            // Reset rendering order and layer
            gameObject.GetComponent<SpriteRenderer>( ).sortingLayerName = "Item";
            gameObject.GetComponent<SpriteRenderer>( ).sortingOrder = m_iItemRenderSortingOrder;
        } // DropItem

        public override void BeginToBeHurled()
        {
            m_ItemState = eItemState.eISAirbornActive;

            // Take care of reparenting
            transform.parent = null;

            // Turn on the hitbox and turn off Kinematic on the rigidbody
            gameObject.GetComponent<BoxCollider2D>( ).enabled = true;
            gameObject.GetComponent<BoxCollider2D>( ).isTrigger = false;
            GetComponent<Rigidbody2D>( ).isKinematic = false;

            // Reset rendering order and layer
            gameObject.GetComponent<SpriteRenderer>( ).sortingLayerName = "Item";
            gameObject.GetComponent<SpriteRenderer>( ).sortingOrder = m_iItemRenderSortingOrder;
        } // BeginToBeHurled

        // <summary>
        // Handle collision with this item based on its item state.
        // </summary>
        // <param name="a_CollidedObject"> the second object that comes in contact with this item's collider </param>
        public void OnCollisionEnter2D(Collision2D a_CollidedObject)
        {
            switch (m_ItemState)
            {
                // Birth phase
                case eItemState.eISBirthInactive:
                {
                    CollisionEnter2DBirthInactive(a_CollidedObject);
                    break;
                } // eISBirthInactive
                // equipment phase
                case eItemState.eISHeldInactive:
                {
                    break;
                } // eISEquipmentInactive
                // It was picked up when it wasn't released.
                case eItemState.eISEquipped:
                {
                    Debug.Log("Zieque's Zapper is equipped.  This is not right and should be fixed!");
                    break;
                } // eISEquippedActive
                // When the item has been released but not yet planted.
                case eItemState.eISAirbornActive:
                {
                    switch (a_CollidedObject.gameObject.tag.ToString())
                    {
                        // If we are colliding with the ground, this will take care of transitioning us to the planted phase.
                        case "Landscape":
                        {
                            TransitionFromActiveAirbornToPlanted(a_CollidedObject.transform);
                            break;
                        } // Landscape
                        // If we are colliding with the ground and it is also a pass through platform, this will take care of
                        // transitioning us to the planted phase.
                        case "Platform":
                        {
                            TransitionFromActiveAirbornToPlanted(a_CollidedObject.transform);
                            m_CurrentPlatform = a_CollidedObject.transform;
                            m_PlatformDelta = Vector3.zero;
                            m_PlatformPrevFramePos = m_CurrentPlatform.position;
                            m_bPlatformReading = true;
                            break;
                        } // Platform
                        // Zieque's Zapper does damage to characters it's swinging for.
                        case "Character":
                        {
                            // We must make sure that a character not comparable to our own is being struck by us and not ourselves.
                            if ((m_iOwnerPlayer != a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>( ).getInputID( )) && (a_CollidedObject.gameObject != m_gOPreviousHit))
                            {
                                // Setup variables for creation of damage struct
                                ProjectileBase.sDamage l_SDamage = new ProjectileBase.sDamage();
                                l_SDamage.Initialize();
                                l_SDamage.v3_sDLocalPosition = Vector3.zero;
                                l_SDamage.f_sDHitBoxWidth = 1.0f;
                                l_SDamage.f_sDHitBoxHeight = 1.0f;
                                l_SDamage.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                                l_SDamage.f_sDAttackPower = CalculateThrownAttackPower();
                                l_SDamage.f_sDXAxisAtkForce = l_SDamage.f_sDAttackPower * 50;
                                l_SDamage.f_sDYAxisAtkForce = l_SDamage.f_sDAttackPower * 0.125f;
                                l_SDamage.f_sDDizzyPower = l_SDamage.f_sDAttackPower * 3.0f;
                                l_SDamage.f_sDStunForce = l_SDamage.f_sDAttackPower * 1.0f;
                                l_SDamage.f_sDBlockedStunForce = l_SDamage.f_sDAttackPower * 0.01f;
                                l_SDamage.f_sDBlockedElementalDrain = l_SDamage.f_sDAttackPower * 0.3333f;
                                l_SDamage.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                                l_SDamage.f_sDAilmentProbability = 0.0f;
                                l_SDamage.f_sDRandomizeRange = 0.03125f;

                                // Damage the character.
                                a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>( ).AttemptInflictInjuryToMe(this.transform.position, l_SDamage, 100.0f, false);
                                GetComponent<AudioSource>( ).Stop( );
                                GetComponent<AudioSource>( ).clip = m_SFXImpact;
                                GetComponent<AudioSource>( ).Play( );

                                // Store the hit character as a previous hit if needed.
                                m_gOPreviousHit = a_CollidedObject.gameObject;
                            } // if
                            break;
                        } // Character
                        default:
                        {
                            // Store the hit object as a previous hit if needed.
                            m_gOPreviousHit = a_CollidedObject.gameObject;
                            break;
                        } // default
                    } // switch
                    break;
                } // eISActiveAirborn
                // When the item has been planted on the ground.
                case eItemState.eISPlantedActive:
                {
                    break;
                } // eISActivePlanted
                // There is no destruction case.
                case eItemState.eISUnpossessedDestruct:
                {
                    break;
                } // eISUnpossessedDestruct
                // When it's one of the cases we didn't test for.
                default:
                {
                    Debug.Log("Unexpected Item state.  Look into this!");
                    break;
                } // default
            } // switch

        } // OnCollisionEnter2D

        // <summary>
        // A function that resolves when an object makes contact with the trigger collider on the item.
        // </summary>
        public void OnTriggerEnter2D(Collider2D a_CollidedObject)
        {
            switch (m_ItemState)
            {
                // Birth phase
                case eItemState.eISBirthInactive:
                {
                    TriggerEnter2DBirthInactive(a_CollidedObject);
                    break;
                } // eISBirthInactive
                // Planted inactive phase
                case eItemState.eISPlantedInactive:
                {
                    break;
                } // eISPlantedInactive
                // equipment phase
                case eItemState.eISHeldInactive:
                {
                    break;
                } // eISEquipmentInactive
                // It was picked up when it wasn't released.
                case eItemState.eISEquipped:
                {
                    Debug.Log("Zieque's Zapper is equipped.  This is not right and should be fixed!");
                    break;
                } // eISEquippedActive
                // When the item has been released but not yet planted.
                case eItemState.eISAirbornActive:
                {
                    switch (a_CollidedObject.gameObject.tag.ToString())
                    {
                        // If we are colliding with the ground, this will take care of transitioning us to the planted phase.
                        case "Landscape":
                        {
                            TransitionFromActiveAirbornToPlanted(a_CollidedObject.transform);
                            break;
                        } // Landscape
                        // If we are colliding with the ground and it is also a pass through platform, this will take care of
                        // transitioning us to the planted phase.
                        case "Platform":
                        {
                            TransitionFromActiveAirbornToPlanted(a_CollidedObject.transform);
                            m_CurrentPlatform = a_CollidedObject.transform;
                            m_PlatformDelta = Vector3.zero;
                            m_PlatformPrevFramePos = m_CurrentPlatform.position;
                            m_bPlatformReading = true;
                            break;
                        } // Platform
                        // Zieque's Zapper does damage to characters it's swinging for.
                        case "Character":
                        {
                            // We must make sure that a character not comparable to our own is being struck by us and not ourselves.
                            if ((m_iOwnerPlayer != a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>( ).getInputID( )) && (a_CollidedObject.gameObject != m_gOPreviousHit))
                            {
                                // Setup variables for creation of damage struct
                                ProjectileBase.sDamage l_SDamage = new ProjectileBase.sDamage();
                                l_SDamage.Initialize();
                                l_SDamage.v3_sDLocalPosition = Vector3.zero;
                                l_SDamage.f_sDHitBoxWidth = 1.0f;
                                l_SDamage.f_sDHitBoxHeight = 1.0f;
                                l_SDamage.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                                l_SDamage.f_sDAttackPower = CalculateThrownAttackPower();
                                l_SDamage.f_sDXAxisAtkForce = l_SDamage.f_sDAttackPower * 50;
                                l_SDamage.f_sDYAxisAtkForce = l_SDamage.f_sDAttackPower * 0.125f;
                                l_SDamage.f_sDDizzyPower = l_SDamage.f_sDAttackPower * 3.0f;
                                l_SDamage.f_sDStunForce = l_SDamage.f_sDAttackPower * 1.0f;
                                l_SDamage.f_sDBlockedStunForce = l_SDamage.f_sDAttackPower * 0.1f;
                                l_SDamage.f_sDBlockedElementalDrain = l_SDamage.f_sDAttackPower * 0.3333f;
                                l_SDamage.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                                l_SDamage.f_sDAilmentProbability = 0.0f;
                                l_SDamage.f_sDRandomizeRange = 0.03125f;

                                GetComponent<AudioSource>( ).Stop( );
                                GetComponent<AudioSource>( ).clip = m_SFXImpact;
                                GetComponent<AudioSource>( ).Play( );

                                // Damage the character.
                                a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>( ).AttemptInflictInjuryToMe(this.transform.position, l_SDamage, 100.0f, false);

                                // Store the hit character as a previous hit if needed.
                                m_gOPreviousHit = a_CollidedObject.gameObject;
                            } // if
                            break;
                        } // Character
                        default:
                        {
                            break;
                        } // default
                    } // switch
                    break;
                } // eISActiveAirborn
                // For this item, this is the phase in the algo it's right after it's planted (very brief) and
                // when it's lingering on the ground.
                case eItemState.eISPlantedActive:
                {
                    break;
                } // eISActivePlanted
                // There is no destruction case.
                case eItemState.eISUnpossessedDestruct:
                {
                    break;
                } // eISUnpossessedDestruct
                // When it's one of the cases we didn't test for.
                default:
                {
                    Debug.Log("Unexpected Item state.  Look into this!");
                    break;
                } // default
            } // switch
        } // OnTriggerEnter2D

        // <summary>
        // Handle the event where the item hits a landscape.
        // </summary>
        // <param name="a_TObject"> the transform of the landscape </param>
        private void TransitionFromActiveAirbornToPlanted(Transform a_TObject)
        {
            // Reset our rotation - we were rotating while being hurled.  Fix it.
            transform.rotation = Quaternion.identity;

            // Transform-based calculation to help us determine what direction this item's ground check should be centered around.  The closer it
            // is to the floor, the higher it will be, and a raycast from this centerpoint will help us ground it to the floor more precisely.
            float l_DegreeDifferential = Vector2.Angle(transform.position, a_TObject.position);
            // Find cross product
            Vector3 result = Vector3.Cross(transform.position, a_TObject.position);
            if (result.z > 0)
            {
                l_DegreeDifferential = 360 - l_DegreeDifferential;
            } // if
            transform.Rotate(Vector3.forward * l_DegreeDifferential);

            // Raycast to get exact position of where the item lands and place it there.
            RaycastHit2D l_ObjectHit = Physics2D.Raycast(transform.position, Vector3.down, 1.0f, (int)m_LMGroundedCheck);

            if (l_ObjectHit.collider != null)
            {
                float angleDiff = 57.29578f * Mathf.Atan2(l_ObjectHit.normal.x, -l_ObjectHit.normal.y); // Arc tangent in degrees

                if (angleDiff >= 180)
                {
                    transform.rotation = Quaternion.Euler(0, 0, angleDiff - 180);
                } //if
                else
                {
                    transform.rotation = Quaternion.Euler(0, 0, angleDiff + 180);
                } // else

                transform.position = new Vector3(l_ObjectHit.point.x, l_ObjectHit.point.y, 0) + (transform.up * 0.5f);
            } // if

            // Play the digging sound effect.
            GetComponent<AudioSource>( ).Stop( );
            GetComponent<AudioSource>( ).clip = m_SFXDigging;
            GetComponent<AudioSource>( ).Play( );

            // Change game object properties to reflect becoming planted
            gameObject.GetComponent<SpriteRenderer>( ).sortingOrder = -1;
            gameObject.GetComponent<SpriteRenderer>( ).sortingLayerName = "Landscape";
            gameObject.GetComponent<BoxCollider2D>( ).enabled = false;
            GetComponent<Rigidbody2D>( ).isKinematic = true;
            m_v3PlantedPos = transform.position;
            m_iPlantedFrame = Time.frameCount;
            m_bPlantedDiggingDownComplete = false;
            m_bDiggingSidewaysComplete = false;
            m_bPlantedDiggingUpComplete = false;

            // The last thing, Change item relevant information
            m_ItemState = eItemState.eISPlantedActive;
            m_gOPreviousHit = a_TObject.gameObject;
        } // TransitionFromActiveAirbornToPlanted
    } // ItemZiequeZapper
} // Items
