/*
 * Runs one player's portrait on the character-select screen. It tracks whether the slot is in
 * play, whether the pick is locked in, and which character panel it shows, and it drives the ID,
 * play-style, name and confirmation child objects. Awake caches the animators and dims the
 * portrait. Start then activates the children and caches and hides the confirmation sprite, so
 * TurnOnPlayer, TurnOffPlayer and setConfirmationRenderStatus must not run before Start. A cursor
 * previews panels through setBustImageID and locks them with setStatusActive. getCharacterForPSO
 * turns the stored panel into the PlayerSlot character.
 */
using UnityEngine;
using BelneTraPanel;
using PlayerSlot;

namespace BelneTraBust
{
    public class BustSelection : MonoBehaviour
    {
        // Bool Values
        private bool m_bActive = true;
        /// <summary>
        /// True only after setStatusActive locks a pick; setStatusInactive, TurnOnPlayer and
        /// TurnOffPlayer all clear it, and cursors stop previewing on this portrait while it is
        /// true.
        /// </summary>
        private bool m_bSelectedStatus = false;

        // Object Values
        [SerializeField] public GameObject m_IDTag = null;
        [SerializeField] public GameObject m_PlayStyleTag = null;
        [SerializeField] public GameObject m_CharacterIconTag = null;
        [SerializeField] public GameObject m_NameTag = null;
        [SerializeField] public GameObject m_gOFrame = null;
        [SerializeField] public GameObject m_Confirmation = null;
        private Animator m_Animator;
        /// <summary>
        /// Stays null when no frame object is assigned; setBustImageID checks for that before using
        /// it.
        /// </summary>
        private Animator m_FrameAnimator;
        private Animator m_IconAnimator;

        // Renderers
        private SpriteRenderer m_ConfirmationRenderer;

        // CSC Parameters
        private BelneTraPanel.eCharacterPanel m_Character = BelneTraPanel.eCharacterPanel.eCPRandom;

        // Use this for initialization
        void Awake()
        {
            m_Animator = GetComponent<Animator>();
            if (m_gOFrame != null)
            {
                m_FrameAnimator = m_gOFrame.GetComponent<Animator>();
            }
            m_IconAnimator = m_CharacterIconTag.GetComponent<Animator>();
            // Every portrait starts unselected and at half opacity before any Start runs.
            setStatusInactive();
        }

        // Use this for initialization
        void Start()
        {
            // Safe ordering relies on Unity running every Awake before any Start, so the child
            // buttons have already cached their animators here.
            m_IDTag.GetComponent<BustIDButton>().setActiveStatus(true);
            m_PlayStyleTag.GetComponent<BustPlayStyleButton>().ActivateButton();
            // Play style starts as human-controlled (false means not AI).
            m_PlayStyleTag.GetComponent<BustPlayStyleButton>().setPlaystyle(false);
            m_NameTag.GetComponent<NameCoreButton>().ActivateButton();
            m_ConfirmationRenderer = m_Confirmation.GetComponent<SpriteRenderer>();
            m_ConfirmationRenderer.enabled = false;
        }

        // Update is called once per frame
        void Update()
        {
            // Rewritten each frame, so the icon animator follows m_bActive no matter what else set
            // that bool.
            m_IconAnimator.SetBool("Active", m_bActive);
        }

        /// <summary>
        /// Clears the lock-in but leaves m_Character and the sprite tint as they were, so a slot
        /// turned off and back on still reports Locked until setBustImageID runs.
        /// </summary>
        public void TurnOnPlayer()
        {
            m_bSelectedStatus = false;
            m_bActive = true;
            GetComponent<SpriteRenderer>().enabled = true;
            m_PlayStyleTag.GetComponent<BustPlayStyleButton>().ActivateButton();
            m_IconAnimator.SetBool("Active", true);
            m_NameTag.GetComponent<NameCoreButton>().ActivateButton();
            m_ConfirmationRenderer.enabled = false;
        }

        public void TurnOffPlayer()
        {
            m_bSelectedStatus = false;
            m_bActive = false;
            // Locked has no case in getCharacterForPSO, so a turned-off slot converts to eCMCNull.
            m_Character = BelneTraPanel.eCharacterPanel.eCPLocked;
            GetComponent<SpriteRenderer>().enabled = false;
            m_PlayStyleTag.GetComponent<BustPlayStyleButton>().DeactivateButton();
            m_IconAnimator.SetBool("Active", false);
            m_NameTag.GetComponent<NameCoreButton>().DeactivateButton();
            m_ConfirmationRenderer.enabled = false;
        }

        public void setConfirmationRenderStatus(bool a_bStatus)
        {
            // An inactive slot forces the confirmation sprite off whatever the argument says.
            if (m_bActive == true)
            {
                m_ConfirmationRenderer.enabled = a_bStatus;
            }
            else
            {
                m_ConfirmationRenderer.enabled = false;
            }
        }

        public BelneTraPanel.eCharacterPanel getCharacter()
        {
            return m_Character;
        }

        /// <summary>
        /// Only the eight listed panels convert; Random, Locked and any other panel value fall to
        /// the default branch, log, and return eCMCNull. For example, after TurnOffPlayer this
        /// returns eCMCNull.
        /// </summary>
        public PlayerSlot.eCMChar getCharacterForPSO()
        {
            PlayerSlot.eCMChar ConvertChar = PlayerSlot.eCMChar.eCMCNull;
            switch(m_Character)
            {
                case BelneTraPanel.eCharacterPanel.eCPKaizen:
                    ConvertChar = PlayerSlot.eCMChar.eCMCKaizen;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPHina:
                    ConvertChar = PlayerSlot.eCMChar.eCMCHina;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPNekuen:
                    ConvertChar = PlayerSlot.eCMChar.eCMCNekuen;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMana:
                    ConvertChar = PlayerSlot.eCMChar.eCMCMana;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPPsyren:
                    ConvertChar = PlayerSlot.eCMChar.eCMCPsyren;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMiroi:
                    ConvertChar = PlayerSlot.eCMChar.eCMCMiroi;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPDrake:
                    ConvertChar = PlayerSlot.eCMChar.eCMCDrake;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPZieque:
                    ConvertChar = PlayerSlot.eCMChar.eCMCZieque;
                    break;
                default:
                    Debug.Log("Unexpected character conversion.  Returning NULL character.");
                    ConvertChar = PlayerSlot.eCMChar.eCMCNull;
                    break;
            }
            return ConvertChar;
        }

        public bool getActiveStatus()
        {
            return m_bActive;
        }

        public bool getSelectedStatus()
        {
            return m_bSelectedStatus;
        }

        public bool getPlayStyle()
        {
            // The play-style button holds the real value; true means AI-controlled.
            return m_PlayStyleTag.GetComponent<BustPlayStyleButton>().getPlaystyle();
        }

        public void setPlayStyle(bool a_AIControlled)
        {
            m_PlayStyleTag.GetComponent<BustPlayStyleButton>().setPlaystyle(a_AIControlled);
        }

        /// <summary>
        /// Only eCMIPlayer gives human control; every other input value sets AI.
        /// </summary>
        public void setPlayStyle(PlayerSlot.eCMInput a_Input)
        {
            if (a_Input == PlayerSlot.eCMInput.eCMIPlayer)
            {
                setPlayStyle(false);
            }
            else
            {
                setPlayStyle(true);
            }
        }

        public void setBustImageID(BelneTraPanel.eCharacterPanel a_Panel)
        {
            m_Character = a_Panel;
            // The enum's numeric value is passed as the "ID" float, so the portrait and frame
            // animators receive the same value.
            m_Animator.SetFloat("ID", (float)m_Character);
            if (m_FrameAnimator != null)
            {
                m_FrameAnimator.SetFloat("ID", (float)m_Character);
            }
        }

        public void setStatusInactive()
        {
            m_bSelectedStatus = false;
            // Alpha 0.5 dims the portrait to show it is not locked in.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        }

        public void setStatusActive()
        {
            m_bSelectedStatus = true;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
}
