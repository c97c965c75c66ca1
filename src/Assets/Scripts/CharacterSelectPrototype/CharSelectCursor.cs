/*
 * Moves one player's cursor over the character-select screen and acts on whatever it points at.
 * Each frame it reads that player's axes and buttons by m_iPlayerID, then moves the cursor inside
 * viewport limits and previews the hovered panel. On confirm it hit-tests the cursor point and
 * dispatches on the collider's tag: lock a pick, start battle prep, step an arrow or bar, switch
 * portraits or toggle play style. A cursor can edit another player's portrait
 * (m_iModifyingPlayerID) until RevertBackToOriginal returns it to its own. m_ActiveBust and
 * m_Manager must be supplied through setBustSelection and ReceiveManager before input arrives.
 */
using UnityEngine;
using BelneTraBust;
using BelneTraPanel;
using CharacterSelectionManager;

public class CharSelectCursor : MonoBehaviour
{
    // Float Values
    private const float c_fMaxCursorMoveSpeed = 16.0f;
    /// <summary>
    /// Axis values with magnitude up to 0.1 count as zero. Movement is axis × 16 × Time.deltaTime,
    /// so full deflection at 60 frames per second moves about 0.27 world units per frame.
    /// </summary>
    private const float c_fInputAxisDeadzone = 0.1f;
    /// <summary>
    /// These limits are viewport coordinates, where 0 and 1 are the screen edges; a step that lands
    /// outside them is undone on that axis only.
    /// </summary>
    private const float c_fUpperViewportLimit = 0.965f;
    private const float c_fLeftViewportLimit = -0.020f;
    private const float c_fRightViewportLimit = 0.965f;
    private const float c_fBottomViewportLimit = -0.015f;

    /// <summary>
    /// Only colliders on these layers are seen by the hover and confirm hit tests.
    /// </summary>
    [SerializeField] public LayerMask m_lmLayerInteractions;
    /// <summary>
    /// Used for getReadyToProceed and EnterBattlePrep; portrait swaps go through m_Manager instead.
    /// </summary>
    [SerializeField] public GameObject m_gOCSManager;

    // Sound Effects
    [SerializeField]
    public AudioClip m_SFXSelect;
    [SerializeField]
    public AudioClip m_SFXCancel;

    // Offset Values
    [SerializeField]
    public Vector2 m_v2TileStartOffset = Vector2.zero;

    // Values
    public int m_iPlayerID = 1;
    /// <summary>
    /// The player whose portrait this cursor is editing; equal to m_iPlayerID except after pressing
    /// another player's inactive tag. The animator's "Modifying" float mirrors it.
    /// </summary>
    public int m_iModifyingPlayerID = 1;
    /// <summary>
    /// The portrait that hover previews and confirm or cancel change; the Character tag branch and
    /// RevertBackToOriginal replace it.
    /// </summary>
    private BustSelection m_ActiveBust;

    // Animation
    private Animator m_Animator = null;

    // Pseudo Singleton
    private CharSelectCursor m_Instance = null;

    // Manager
    private CharSelectManager m_Manager = null;

    // Use this for initialization
    void Start ()
    {
        // m_Instance is simply this component; all movement goes through its transform.
        m_Instance = this;
        m_Animator = GetComponent<Animator>();
        m_Animator.SetFloat("Modifying",(float)m_iModifyingPlayerID);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Movement runs first, so confirm and cancel hit-test this frame's position.
        ReadCursorDirectionalInput();
        ReadConfirmationInput();
        ReadCancelInput();
	}

    private void ReadCursorDirectionalInput()
    {
        float fHorizontalInput = 0;
        float fVerticalInput = 0;

        // Get horizontal and vertical inputs.
        switch (m_iPlayerID)
        {
            case 1:
                fHorizontalInput = Input.GetAxisRaw("P1 Horizontal");
                fVerticalInput = Input.GetAxisRaw("P1 Vertical");
                break;
            case 2:
                fHorizontalInput = Input.GetAxisRaw("P2 Horizontal");
                fVerticalInput = Input.GetAxisRaw("P2 Vertical");
                break;
            case 3:
                fHorizontalInput = Input.GetAxisRaw("P3 Horizontal");
                fVerticalInput = Input.GetAxisRaw("P3 Vertical");
                break;
            case 4:
                fHorizontalInput = Input.GetAxisRaw("P4 Horizontal");
                fVerticalInput = Input.GetAxisRaw("P4 Vertical");
                break;
            default:
                // Unknown player IDs fall back to player 1's axes.
                Debug.Log("Unknown expected player input detected.  Assuming Player 1.");
                fHorizontalInput = Input.GetAxisRaw("P1 Horizontal");
                fVerticalInput = Input.GetAxisRaw("P1 Vertical");
                break;
        }

        // Detect Horizontal Input Deadzone.
        if (Mathf.Abs(fHorizontalInput) <= c_fInputAxisDeadzone)
        {
            fHorizontalInput = 0;
        }

        if (Mathf.Abs(fVerticalInput) <= c_fInputAxisDeadzone)
        {
            // Because values of exactly 0.1 were zeroed above, the movement check below passes
            // only when an axis exceeds the deadzone.
            fVerticalInput = 0;
        }
        
        // Check to see if cursor input is prompted.
        if ( Mathf.Abs(fHorizontalInput) >= c_fInputAxisDeadzone ||
            Mathf.Abs(fVerticalInput) >= c_fInputAxisDeadzone)
        {
            // Move cursor accordingly.
            m_Instance.transform.position = new Vector3(m_Instance.transform.position.x + (fHorizontalInput * c_fMaxCursorMoveSpeed * Time.deltaTime),
                                                        m_Instance.transform.position.y + (fVerticalInput * c_fMaxCursorMoveSpeed * Time.deltaTime),
                                                        m_Instance.transform.position.z);

            // Detect Viewport Limits
            Vector3 v3WorldViewport = Camera.main.WorldToViewportPoint(m_Instance.transform.position);

            // The viewport point is taken once after both axes move, and each axis is reverted
            // separately. For example, at viewport x 0.96, moving right to 0.97 exceeds 0.965, so
            // the x step is undone while the y step stays and the cursor slides along the edge.
            if (v3WorldViewport.x < c_fLeftViewportLimit || v3WorldViewport.x > c_fRightViewportLimit)
            {
                m_Instance.transform.position = new Vector3(m_Instance.transform.position.x - (fHorizontalInput * c_fMaxCursorMoveSpeed * Time.deltaTime),
                                                            m_Instance.transform.position.y,
                                                            m_Instance.transform.position.z);
            }

            if (v3WorldViewport.y < c_fBottomViewportLimit || v3WorldViewport.y > c_fUpperViewportLimit)
            {
                m_Instance.transform.position = new Vector3(m_Instance.transform.position.x,
                                                            m_Instance.transform.position.y - (fVerticalInput * c_fMaxCursorMoveSpeed * Time.deltaTime),
                                                            m_Instance.transform.position.z);
            }

            // Detect layers cursor is hovering over.
            Collider2D c2HoverBox = Physics2D.OverlapPoint(m_Instance.transform.position, m_lmLayerInteractions);

            // Hover handling sits inside the movement branch, so a still cursor does not refresh
            // the preview.
            if (c2HoverBox != null)
            {
                switch(c2HoverBox.transform.tag.ToString())
                {
                    case "Landscape":
                        // Previews only until the pick is locked; m_ActiveBust must be set or this
                        // throws.
                        if (m_ActiveBust.getSelectedStatus() == false)
                        {
                            // Landscape-tagged colliders are expected to carry a CharacterPanel.
                            eCharacterPanel eCurrentPanelCharacter = c2HoverBox.transform.gameObject.GetComponent<CharacterPanel>().getCharacter();
                            m_ActiveBust.setBustImageID(eCurrentPanelCharacter);
                        }
                        break;
                    case "Character":
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void ReadConfirmationInput()
    {
        // Bool Value
        bool bConfirmInput = false;

        // Detect type of input.
        switch (m_iPlayerID)
        {
            // GetButtonDown is true only on the frame the button goes down; an unknown ID leaves
            // it false, so confirm does nothing.
            case 1:
                bConfirmInput = Input.GetButtonDown("P1 Attack");
                break;
            case 2:
                bConfirmInput = Input.GetButtonDown("P2 Attack");
                break;
            case 3:
                bConfirmInput = Input.GetButtonDown("P3 Attack");
                break;
            case 4:
                bConfirmInput = Input.GetButtonDown("P4 Attack");
                break;
            default:
                Debug.Log("Unusual ID detected for confirmation input.");
                break;
        }

        // If input is prompted, check input AND cursor position on designated code.
        if (bConfirmInput)
        {
            // Detect layers cursor is hovering over.
            Collider2D c2HoverBox = Physics2D.OverlapPoint(m_Instance.transform.position, m_lmLayerInteractions);

            // Read layer attributes.
            if (c2HoverBox != null)
            {
                switch (c2HoverBox.transform.tag.ToString())
                {
                    case "Landscape":
                        // Once the manager reports everything is ready, confirming on a panel
                        // starts battle prep instead of picking.
                        if (m_gOCSManager.GetComponent<CharSelectManager>().getReadyToProceed() == true)
                        {
                            // Stopping before swapping the clip makes the select sound start fresh
                            // each press.
                            GetComponent<AudioSource>().Stop();
                            GetComponent<AudioSource>().clip = m_SFXSelect;
                            GetComponent<AudioSource>().Play();
                            m_gOCSManager.GetComponent<CharSelectManager>().EnterBattlePrep();
                        }
                        else
                        {
                            GetComponent<AudioSource>().Stop();
                            GetComponent<AudioSource>().clip = m_SFXSelect;
                            GetComponent<AudioSource>().Play();
                            eCharacterPanel eCurrentPanelCharacter = c2HoverBox.transform.gameObject.GetComponent<CharacterPanel>().getCharacter();
                            m_ActiveBust.setBustImageID(eCurrentPanelCharacter);
                            m_ActiveBust.setStatusActive();
                            // After locking the pick, the cursor returns to its own portrait, even
                            // when the pick was made for another player.
                            RevertBackToOriginal();
                        }
                        break;
                    case "Item":
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXSelect;
                        GetComponent<AudioSource>().Play();
                        // The manager is found on the collider's parent here, not through
                        // m_gOCSManager.
                        CharSelectManager csmManager = c2HoverBox.transform.parent.gameObject.GetComponent<CharSelectManager>();
                        csmManager.ProceedToNextGameplayMode();
                        break;
                    case "Item Container":
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXSelect;
                        GetComponent<AudioSource>().Play();
                        // The arrow is checked first, then the bar. The select sound already
                        // started, and it is replaced by select or cancel according to whether the
                        // manager accepted the change; if the collider has neither component, only
                        // that first sound plays.
                        CSUIArrow csuiArrow = c2HoverBox.transform.gameObject.GetComponent<CSUIArrow>();
                        if (csuiArrow == null)
                        {
                            CSUIBar bar = c2HoverBox.transform.gameObject.GetComponent<CSUIBar>();
                            if (bar != null)
                            {
                                // The bar receives the cursor's world x and its own extents from
                                // the manager.
                                if (bar.NotifyBarTrigger(transform.position.x) == true)
                                {
                                    GetComponent<AudioSource>().clip = m_SFXSelect;
                                    GetComponent<AudioSource>().Play();
                                }
                                else
                                {
                                    GetComponent<AudioSource>().clip = m_SFXCancel;
                                    GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                        else
                        {
                            if (csuiArrow.NotifyArrowTrigger() == true)
                            {
                                GetComponent<AudioSource>().clip = m_SFXSelect;
                                GetComponent<AudioSource>().Play();
                            }
                            else
                            {
                                GetComponent<AudioSource>().clip = m_SFXCancel;
                                GetComponent<AudioSource>().Play();
                            }
                        }
                        break;
                    case "Character":
                        // Character-tagged colliders hold either a player-number tag or a
                        // play-style button.
                        BustIDButton bustID = c2HoverBox.transform.gameObject.GetComponent<BustIDButton>();
                        if (bustID != null)
                        {
                            if (bustID.getActiveStatus() == true)
                            {
                                // Turn bust off.
                                bustID.TurnOffPlayer();

                                // Modify if self.
                                if (bustID.m_IDNumber == m_iPlayerID)
                                {
                                    // Pressing your own active tag turns the slot off and straight
                                    // back on, then dims it and sets Random, which clears your
                                    // pick. Pressing another player's active tag leaves that slot
                                    // off and Locked and returns your cursor to your own portrait.
                                    bustID.TurnOnPlayer();
                                    m_ActiveBust.setStatusInactive();
                                    m_ActiveBust.setBustImageID(eCharacterPanel.eCPRandom);
                                }
                                else
                                {
                                    RevertBackToOriginal();
                                }
                            }
                            else
                            {
                                // Turn bust on.
                                bustID.TurnOnPlayer();

                                // Allow player to modify other cursors.
                                m_iModifyingPlayerID = bustID.m_IDNumber;
                                m_Animator.SetFloat("Modifying", (float)m_iModifyingPlayerID);
                                // Portrait indices are zero-based, so tag 3 fetches index 2, and
                                // this cursor now edits that player's portrait.
                                m_ActiveBust = m_Manager.RequestSpecifiedBust(bustID.m_IDNumber - 1);
                            }
                        }
                        else
                        {
                            BustPlayStyleButton bustPlayStyle = c2HoverBox.transform.gameObject.GetComponent<BustPlayStyleButton>();
                            if (bustPlayStyle != null)
                            {
                                // Toggle play style of the Bust.
                                bustPlayStyle.TogglePlayStyle();
                            }
                        }
                        break;
                    default:
                        // Any other tag is only logged.
                        Debug.Log(c2HoverBox.transform.tag.ToString());
                        break;
                }
            }
        }
    }

    private void ReadCancelInput()
    {
        // Bool Values
        bool bCancelInput = false;

        // Detect type of input.
        switch (m_iPlayerID)
        {
            case 1:
                // The Elemental button acts as cancel for the matching player.
                bCancelInput = Input.GetButtonDown("P1 Elemental");
                break;
            case 2:
                bCancelInput = Input.GetButtonDown("P2 Elemental");
                break;
            case 3:
                bCancelInput = Input.GetButtonDown("P3 Elemental");
                break;
            case 4:
                bCancelInput = Input.GetButtonDown("P4 Elemental");
                break;
            default:
                Debug.Log("Unusual ID detected for cancel input.");
                break;
        }

        // Perform actions as need.
        if (bCancelInput)
        {
            if (m_iPlayerID == m_iModifyingPlayerID)
            {
                // On your own portrait, the cancel sound plays only if a pick was locked, but the
                // selection is cleared either way. On another player's portrait, cancel only
                // returns the cursor home and leaves that pick alone.
                if (m_ActiveBust.getSelectedStatus() == true)
                {
                    GetComponent<AudioSource>().Stop();
                    GetComponent<AudioSource>().clip = m_SFXCancel;
                    GetComponent<AudioSource>().Play();
                }
                m_ActiveBust.setStatusInactive();
            }
            else
            {
                RevertBackToOriginal();
            }
        }
    }

    public void RevertBackToOriginal()
    {
        // Player IDs start at 1 and portrait indices at 0, so player 1 gets index 0 back from the
        // manager.
        m_iModifyingPlayerID = m_iPlayerID;
        m_Animator.SetFloat("Modifying", (float)m_iModifyingPlayerID);
        m_ActiveBust = m_Manager.RevertBackToOriginalBust(m_iPlayerID - 1);
    }

    // Receive reference to Character Select Manager.
    public void ReceiveManager(CharSelectManager a_Manager)
    {
        // Must be called before any Character-tag confirm or revert, which dereference m_Manager.
        m_Manager = a_Manager;
    }

    public void setBustSelection(BustSelection a_Bust)
    {
        // Sets the portrait this cursor starts editing; the hover and confirm paths need it
        // non-null.
        m_ActiveBust = a_Bust;
    }

    public Vector2 getTileStartupOffset()
    {
        // Read-only access to the Inspector-set tile start offset.
        return m_v2TileStartOffset;
    }
}
