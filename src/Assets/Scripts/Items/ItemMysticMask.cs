/*
 * Runs a throwable mask item as a state machine kept in m_ItemState, which picks the per-state
 * Process override and decides how collisions and triggers are handled. Each transition stamps the
 * current tick into one of the begin-tick fields, and later checks compare the tick against those
 * stamps plus a duration. Lying loose, the mask breaks when its inactive lifespan runs out.
 * Thrown, it breaks on landscape or a platform, or attaches to the head of another character.
 * While worn it applies a mystify ailment every update and breaks after 900 frames. DestroyMe
 * removes the item from the item manager's list and frees the wearer's head slot.
 */
using UnityEngine;
using BelneTra;
using ItemManagement;

//-----------------------------------------------------------------------------
// System Name: Normal Item
// File Name:   ItemMysticMask.cs
// Gist:        Confuses and then dies shortly thereafter
// Description: Inherits from the base Item class
//-----------------------------------------------------------------------------
public class ItemMysticMask : Items.ItemBase {
    //-------------------------------------------------------------------------
    private const int c_iWearingLengthFrames = 900;
    /// <summary>
    /// Start copies this into the base possessed-destruct count, so it is the length of the break
    /// that follows wearing or a forced break while equipped.
    /// </summary>
    private const int c_iWornDestuctionLengthFrames = 12;
    /// <summary>
    /// Start copies this into the base unpossessed-destruct count, so it is the length of the break
    /// after a timeout, a landscape or platform hit, or ForcedUnequip.
    /// </summary>
    private const int c_iBrokenDestructionLengthFrames = 24;

    public AudioClip m_SFXDissolve;
    public AudioClip m_SFXAttaching;

    /// <summary>
    /// Stamped by AttachToVictim. For example, a mask attached at tick 1000 switches to possession
    /// destruct on the first ProcessEquipped at tick 1900 or later.
    /// </summary>
    private int m_iBeginWornTick;   // when was this item worn

    //-------------------------------------------------------------------------
    // Called upon instantiation
    void Start() {
        //  Components
        m_Animator = GetComponent<Animator>();
        // m_ParticleSystem is cached here because the drop, pickup and timeout paths start and
        // stop it.
        m_ParticleSystem = GetComponent<ParticleSystem>();

        //  Base Member Variables
        m_iBirthTick = Time.frameCount;
        // The inactive countdown starts at birth, and DropItem restarts it from the drop tick.
        m_iInactiveBeginTick = m_iBirthTick;
        m_iCurrentTick = m_iBirthTick;
        m_iOwnerPlayer = c_iOwnerlessID;            // defaulting to -1, meaning no one is holding onto this item.
        m_iItemTypeID = (int)Items.EquipmentList.eEquipmentMysticMask;
        m_iBeginWornTick = 0;
        m_iPossessedSelfDestructBeginTick = 0;
        m_iUnpossessedDestructBeginTick = 0;
        // These counts are the only values that make the two break animations differ in length.
        m_iPossessedDestructTickCount = c_iWornDestuctionLengthFrames;
        m_iUnpossessedDestructTickCount = c_iBrokenDestructionLengthFrames;

        // The mask starts loose and ownerless, so the birth-inactive timeout and collision
        // handling apply until someone picks it up or throws it.
        m_ItemState = Items.eItemState.eISBirthInactive;

        // Puts the particle renderer on the Item sorting layer, the same layer that drop and hurl
        // restore for the sprite.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Item";
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = c_iParticleRenderSortingOrder;

        // Particles play only while the mask lies loose: pickup and timeout stop and clear them,
        // and DropItem plays them again.
        m_ParticleSystem.Play();
    }

    //-------------------------------------------------------------------------
    //
    // this item's behavior:
    //
    //                                                  Contact with red item
    //                                                  thrown.
    //                            +--------------+                            +--------------+
    //  +--------------+          |   Inactive   |  -Attached to a character |  Possessed   |
    //  |  Birth       | ---->    |              |                           |              |              
    //  |  Inactive    |          | Countdown to |  -Time expired            |  Countdown to|
    //  |              |          | autodestruct |                           |  autodestruct|
    //  +--------------+          +--------------+                           +--------------+
    //       Steps:                       |                                          |
    //      1. activate                   |       Time expired                       | Time expired
    //      2.on destroy - call     +--------------+                               |
    //          ItemManagement.     |  Unpossessed |                               |
    //          RemoveItemFromList  |              |                               |
    //                              |  cool down   |                               |
    //                              |              |                               |
    //                              +--------------+                               v
    //                                      |                            +--------------+
    //                                      | Time expired               |  Destroyed   |
    //                                      |                            |              |
    //                                      +-------------------------------------------+
    //


    //  Inactive State-Specific functions
    //-----------------------------------------------------------------------------------------------------
    protected override void ProcessBirthInactive() {
        // Because the check is >=, the mask breaks on the exact frame its lifespan ends. The
        // stamped tick starts the 24-frame unpossessed countdown.
        if (m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan) {
            m_ItemState = Items.eItemState.eISUnpossessedDestruct;
            m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            m_Animator.SetTrigger("Breaking");
            m_ParticleSystem.Stop();
            m_ParticleSystem.Clear();
            // The source is stopped before its clip is swapped, so the dissolve sound always plays
            // from its start. The same Stop, swap, Play order appears at every sound change in
            // this class.
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = m_SFXDissolve;
            GetComponent<AudioSource>().Play();
        }
    }

    //-----------------------------------------------------------------------------------------------------
    protected override void ProcessPlantedInactive() {
        // Same timeout as the birth state, but StillGroundedUpdate still runs afterwards on every
        // frame, including the frame of expiry.
        if (m_iCurrentTick >= m_iInactiveBeginTick + m_iMaximumInactiveLifeSpan) {
            m_ItemState = Items.eItemState.eISUnpossessedDestruct;
            m_iUnpossessedDestructBeginTick = m_iCurrentTick;
            m_Animator.SetTrigger("Breaking");
            m_ParticleSystem.Stop();
            m_ParticleSystem.Clear();
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = m_SFXDissolve;
            GetComponent<AudioSource>().Play();
        }

        StillGroundedUpdate();
    }

    //-----------------------------------------------------------------------------------------------------
    protected override void ProcessHeldInactive() {

        // The parent is the holder transform given to PickUpItem, and its parent must carry a
        // CharacterBase. A held mask only mirrors the facing flag in the animator and is neither
        // scaled nor afflicted.
        m_Animator.SetBool("Facing Right", transform.parent.parent.GetComponent<CharacterBase>().getDirectionFaceRight());
    }

    //-----------------------------------------------------------------------------------------------------
    protected override void ProcessEquipped() {
        // Wearing time is measured from m_iBeginWornTick. The rest of this method still runs on
        // the frame the break begins.
        if (m_iCurrentTick >= m_iBeginWornTick + c_iWearingLengthFrames) {
            // Possession destruct is timed from m_iPossessedSelfDestructBeginTick with the
            // 12-frame count.
            m_ItemState = Items.eItemState.eISPossessionDestruct;
            m_Animator.SetTrigger("Breaking");

            m_iPossessedSelfDestructBeginTick = m_iCurrentTick;

            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = m_SFXDissolve;
            GetComponent<AudioSource>().Play();
        }

        // The grandparent is the wearer, because AttachToVictim parents the mask under the
        // character's head-equip transform.
        bool t_bFaceRight = transform.parent.parent.GetComponent<CharacterBase>().getDirectionFaceRight();
        m_Animator.SetBool("Facing Right", t_bFaceRight);

        // Mirrors the sprite by the sign of x scale. Mathf.Abs keeps the size whatever sign the
        // scale had before.
        if (t_bFaceRight) {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }

        // The ailment is requested on every equipped update, not only once at attach time.
        transform.parent.parent.GetComponent<CharacterBase>().AttemptApplyAilment(ProjectileBase.eAilment.eAilMystify);
    }

    //-----------------------------------------------------------------------------------------------------
    public override bool PickUpItem(Transform a_Parent, int a_ItemOwnerID) {
        // Pickup always succeeds and gives the mask to a_ItemOwnerID. That owner is later compared
        // against a hit character's input ID, so the thrower is never masked by their own throw.
        m_ItemState = Items.eItemState.eISHeldInactive;
        m_iOwnerPlayer = a_ItemOwnerID;
        m_Animator.SetBool("Active", true);

        m_ParticleSystem.Stop();
        m_ParticleSystem.Clear();

        // Zeroing the local pose puts the mask exactly on the holder transform. The Facing Right
        // call below needs a_Parent's parent to carry a CharacterBase.
        transform.parent = a_Parent;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Character";
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = c_iHeldItemSortingLayer;

        m_Animator.SetBool("Facing Right", transform.parent.parent.GetComponent<CharacterBase>().getDirectionFaceRight());

        return true;
    }

    //-----------------------------------------------------------------------------------------------------
    public override void DropItem() {
        // A dropped mask goes back to the birth-inactive state and its countdown restarts from
        // now, so it gets its full lifespan again.
        m_ItemState = Items.eItemState.eISBirthInactive;
        m_iInactiveBeginTick = m_iCurrentTick;

        m_ParticleSystem.Play();

        m_Animator.SetBool("Active", false);

        // Unparenting, enabling a solid collider and making the body non-kinematic hand the mask
        // back to physics so it can fall.
        transform.parent = null;
        transform.localScale = Vector3.one;
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Item";
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = m_iItemRenderSortingOrder;
    }

    //-----------------------------------------------------------------------------------------------------
    public override void BeginToBeHurled() {
        // Airborne is the only state in which landscape, platform and character contacts do
        // anything besides the birth-inactive handlers.
        m_ItemState = Items.eItemState.eISAirbornActive;

        transform.parent = null;
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Item";
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = m_iItemRenderSortingOrder;
    }

    //-----------------------------------------------------------------------------------------------------
    // 
    // abandons the current state to destroy the item.
    //
    public override bool ForcedUnequip() {
        // Breaking starts whatever the current state is. The return value only reports whether a
        // parent was detached: false when the mask was already loose, even though destruction has
        // begun.
        m_ItemState = Items.eItemState.eISUnpossessedDestruct;
        m_iUnpossessedDestructBeginTick = m_iCurrentTick;
        m_Animator.SetTrigger("Breaking");
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().clip = m_SFXDissolve;
        GetComponent<AudioSource>().Play();


        if (transform.parent == null) {
            return false;
        }

        transform.parent = null;

        return true;
    }

    //-----------------------------------------------------------------------------------------------------
    protected override void DestroyMe() {
        // we need to ask the manager to remove this from the item list.
        ItemManager t_ItemManager = (ItemManager)m_gOItemManager.GetComponent(typeof(ItemManager));
        // Lookup and removal failures are only logged. The object is destroyed either way.
        if (t_ItemManager != null) {
            if (t_ItemManager.RemoveItemFromList(gameObject.GetInstanceID()) == false) {
                Debug.Log("Attempted to remove from list but failed.");
            }
        }
        else {
            Debug.Log("Failure in removing object from Item Manager.");
        }

        // Both null checks let a loose mask skip the release. A mask still under a head-equip
        // transform tells the wearer to clear its head slot.
        if (transform.parent != null && transform.parent.parent != null) {
            transform.parent.parent.GetComponent<CharacterBase>().ReleaseHeadWornItem();
        }

        Destroy(gameObject);
    }

    //-----------------------------------------------------------------------------------------------------
    public void OnCollisionEnter2D(Collision2D a_CollidedObject) {
        // Only the birth-inactive and airborne states react to contacts. The other listed states
        // ignore them, and states not listed log a message.
        switch (m_ItemState) {
            case Items.eItemState.eISBirthInactive:
                CollisionEnter2DBirthInactive(a_CollidedObject);
                break;
            case Items.eItemState.eISHeldInactive:
                break;
            case Items.eItemState.eISEquipped:
                break;
            case Items.eItemState.eISAirbornActive:
                switch (a_CollidedObject.gameObject.tag.ToString()) {
                    // Landscape and platform contacts do the same thing: the body turns kinematic
                    // and the collider is disabled, so the mask stops where it hit and takes no
                    // further contacts while it breaks.
                    case "Landscape":
                        m_ItemState = Items.eItemState.eISUnpossessedDestruct;
                        m_iUnpossessedDestructBeginTick = m_iCurrentTick;
                        m_Animator.SetTrigger("Breaking");
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        transform.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXDissolve;
                        GetComponent<AudioSource>().Play();
                        break;
                    case "Platform":
                        m_ItemState = Items.eItemState.eISUnpossessedDestruct;
                        m_iUnpossessedDestructBeginTick = m_iCurrentTick;
                        m_Animator.SetTrigger("Breaking");
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        transform.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXDissolve;
                        GetComponent<AudioSource>().Play();
                        break;
                    case "Character":
                        // The mask attaches only to a character whose input ID differs from the
                        // owner's and that is not the last remembered object. The parent must be
                        // set before AttachToVictim, because that method reaches the wearer
                        // through transform.parent.parent.
                        if ((m_iOwnerPlayer != a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID()) && (a_CollidedObject.gameObject != this.m_gOPreviousHit)) {
                            transform.parent = a_CollidedObject.gameObject.GetComponent<CharacterBase>().getHeadEquipTransform();
                            AttachToVictim();
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptApplyAilment(ProjectileBase.eAilment.eAilMystify);
                        }
                        break;
                    default:
                        // remember the previous hit game object.
                        m_gOPreviousHit = a_CollidedObject.gameObject;
                        break;
                }
                break;
            case Items.eItemState.eISPlantedActive:
                break;
            case Items.eItemState.eISPossessionDestruct:
                break;
            case Items.eItemState.eISUnpossessedDestruct:
                break;
            default:
                Debug.Log("Unexpected Item state.  Look into this!");
                break;
        }
    }

    //-----------------------------------------------------------------------------------------------------
    public void OnTriggerEnter2D(Collider2D a_CollidedObject) {
        // Mirrors OnCollisionEnter2D for trigger contacts. Planted-inactive is handled as a silent
        // case here, and the default branch records no previous hit.
        switch (m_ItemState) {
            case Items.eItemState.eISBirthInactive:
                TriggerEnter2DBirthInactive(a_CollidedObject);
                break;
            case Items.eItemState.eISPlantedInactive:
                break;
            case Items.eItemState.eISHeldInactive:
                break;
            case Items.eItemState.eISEquipped:
                break;
            case Items.eItemState.eISAirbornActive:
                switch (a_CollidedObject.gameObject.tag.ToString()) {
                    case "Landscape":
                        m_ItemState = Items.eItemState.eISUnpossessedDestruct;
                        m_iUnpossessedDestructBeginTick = m_iCurrentTick;
                        m_Animator.SetTrigger("Breaking");
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        transform.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXDissolve;
                        GetComponent<AudioSource>().Play();
                        break;
                    case "Platform":
                        m_ItemState = Items.eItemState.eISUnpossessedDestruct;
                        m_iUnpossessedDestructBeginTick = m_iCurrentTick;
                        m_Animator.SetTrigger("Breaking");
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        transform.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXDissolve;
                        GetComponent<AudioSource>().Play();
                        break;
                    case "Character":
                        if ((m_iOwnerPlayer != a_CollidedObject.gameObject.GetComponent<CharacterBase>().getInputID()) && (a_CollidedObject.gameObject != this.m_gOPreviousHit)) {
                            transform.parent = a_CollidedObject.gameObject.GetComponent<CharacterBase>().getHeadEquipTransform();
                            AttachToVictim();
                            a_CollidedObject.gameObject.GetComponent<CharacterBase>().AttemptApplyAilment(ProjectileBase.eAilment.eAilMystify);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case Items.eItemState.eISPlantedActive:
                break;
            case Items.eItemState.eISPossessionDestruct:
                break;
            case Items.eItemState.eISUnpossessedDestruct:
                break;
            default:
                Debug.Log("Unexpected Item state.  Look into this!");
                break;
        }
    }

    //-----------------------------------------------------------------------------------------------------
    // Does item-specific function regarding attaching to a victim.
    //
    private void AttachToVictim() {
        // The mask enters the equipped state and stamps the worn tick that ProcessEquipped times
        // 900 frames from. The body turns kinematic and the collider is disabled so the mask rides
        // the head without physics. The local pose is zeroed onto the head-equip transform, the
        // wearer receives the object, and the sprite is drawn on the Character layer at order 5.
        m_ItemState = Items.eItemState.eISEquipped;

        m_iBeginWornTick = m_iCurrentTick;

        transform.localScale = Vector3.one;
        m_Animator.SetTrigger("Attaching");
        GetComponent<Rigidbody2D>().isKinematic = true;
        transform.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().clip = m_SFXAttaching;
        GetComponent<AudioSource>().Play();

        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.parent.parent.GetComponent<CharacterBase>().ReceiveHeadObject(gameObject);

        gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Character";
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
    }
}
