using System;
using UnityEngine;

namespace CharacterSelectionManager
{
    /// <summary>
    /// Class: CharSelectManager
    /// This class will be used to manage the character selection
    /// screen to manage and protect its data.
    /// </summary>
    public class CharSelectManager
        : MonoBehaviour
    {
        //Constants:
        private const float c_fExitValue = 2.4f;    // The amount of time in seconds to show that players can exit in this screen.
        private const int c_iMinLivesCount = 1;     // Variable Lives' Minimum value.
        private const int c_iMaxLivesCount = 99;    // Variable Lives' Maximum value.
        private const int c_iMinTimerLength = 1;    // Variable Timer's Minimum value.
        private const int c_iMaxTimerLength = 118;  // Variable Timer's Maximum value.
        private const int c_iMinBountyLives = 1;    // Bounty Hunt's Lives' Minimum value.
        private const int c_iMaxBountyLives = 33;   // Bounty Hunt's Lives' Maximum value.
        private const int c_iMinLevelCap = 2;       // Level Cap's Minimum value.
        private const int c_iMaxLevelCap = 20;      // Level Cap's Maximum value.

        // Inspector Assigned Variables:
        public BelneTraBust.BustSelection[] m_BustSelection; // Array holding control over the busts.
        public CharSelectCursor[] m_Cursor;         // Array holding the control over the player cursors.
        public Camera m_Camera;                     // The camera showing the character selection.
        public Texture m_txSmallCharGUI;            // The texture of the tiny characters in the canvas.
        public GUIStyle m_guiNameStyle;             // The style used for viewing the names.
        public GUIStyle m_guiSubSetting;            // The style used for viewing certain variables.
        public GameObject m_gOPlayMode;             // The object holding the test for the play mode.
        public GameObject m_gOExitDisplay;          // The object holding the test for Exit.
        public GameObject m_gOSubSetting;           // The object holding the test for the subsetting bar.
        public GameObject m_gOSubSettingButton;     // The button of the subsetting bar.

        // Private Variables:
        private PlayerSlot.PlayerSlotObject m_PSO;  // Reference to the Player Slot Object to pass information.
        private Animator m_PlayModeAnimator;        // The animator controlling the Play Mode display.
        private SpriteRenderer m_ExitRenderer;      // The sprite renderer holding the exit renderer.
        public float m_fExitCounter;                // The counter determining if the players are exiting.
        private float m_fMinXAxisButtonPos = -1.375f;
        private float m_fMaxXAxisButtonPos = 1.375f;
        private bool m_bLeftArrowActive = true;
        private bool m_bRightArrowActive = true;

        // Game Mode String Values:
        private int m_iGMsLives = 3;
        private int m_iGMsTimer = 9;                // A value between 0 - 118, converted to between :00:30 - 1:59:30.
        private int m_iGMsTetherLives = 2;
        private int m_iGMsProwessTimer = 5;
        private int m_iGMsBountyLives = 1;
        private int m_iGMsShopperTimer = 7;
        private int m_iGMsXPDriveLevel = 10;    // A value between 2 - 20.

        // Private Controls:
        private float m_fGameplayMode = 1f;

        // Use this for initialization
        void Awake()
        {
            // Reset the timer:
            m_fExitCounter = 0f;

            // Obtain the player slot object:
            m_PSO = null;
            // This reuses a slot object left by an earlier scene. Otherwise it builds a persistent
            // one with two active players and a stage, so that the rest of the scene always has
            // data to work with.
            m_PSO = (PlayerSlot.PlayerSlotObject)GameObject.FindObjectOfType(typeof(PlayerSlot.PlayerSlotObject));
            if (m_PSO == null)
            {
                // Create a new object and initialize it to zero if not found:
                GameObject O = new GameObject("Player Slot Object");  // Creates a new object.
                DontDestroyOnLoad(O);                               // Set the created object so it's not destroyed, ever.
                m_PSO = O.AddComponent<PlayerSlot.PlayerSlotObject>();   // Create a new instance of the player slot object.
                m_PSO.Initialize();
                m_PSO.setActiveStatus(0, true);
                m_PSO.setCharacter(0, PlayerSlot.eCMChar.eCMCKaizen);
                m_PSO.setActiveStatus(1, true);
                m_PSO.setCharacter(1, PlayerSlot.eCMChar.eCMCDrake);
                m_PSO.setStage(PlayerSlot.eStage.eSKaizenHonden);
            }
        }

        // Use this for initialization
        void Start()
        {
            // Obtain the animator for the play mode:
            if (m_gOPlayMode != null)
            {
                // Obtain its animator:
                m_PlayModeAnimator = m_gOPlayMode.GetComponent<Animator>();
                // This is immediately replaced by the saved mode below. It only matters if the
                // next lines throw.
                m_PlayModeAnimator.SetFloat("StateID", 1f);  // Default to Lives 3.
                m_fGameplayMode = PlayerPrefs.GetFloat("FreeplaySelectionMode", 1f);
                m_PlayModeAnimator.SetFloat("StateID", m_fGameplayMode);
                // These keys and defaults must match the ones written in
                // SaveSettingsIntoPlayerPrefs.
                m_iGMsLives = PlayerPrefs.GetInt("FreeplaySelectionModeSubLives", 3);
                m_iGMsTimer = PlayerPrefs.GetInt("FreeplaySelectionModeSubTimer", 9);
                m_iGMsTetherLives = PlayerPrefs.GetInt("FreeplaySelectionModeSubTether", 2);
                m_iGMsProwessTimer = PlayerPrefs.GetInt("FreeplaySelectionModeSubProwess", 5);
                m_iGMsBountyLives = PlayerPrefs.GetInt("FreeplaySelectionModeSubBounty", 1);
                m_iGMsShopperTimer = PlayerPrefs.GetInt("FreeplaySelectionModeSubShopper", 7);
                m_iGMsXPDriveLevel = PlayerPrefs.GetInt("FreeplaySelectionModeSubXPDrive", 10);

                // Based on game mode, update variables:
                int iGameMode = Mathf.FloorToInt(m_fGameplayMode);
                switch (iGameMode)
                {
                    case 1:
                        UpdateScrollBarButtonPosition(m_iGMsLives, c_iMinLivesCount, c_iMaxLivesCount);
                        break;
                    case 2:
                        UpdateScrollBarButtonPosition(m_iGMsTimer, c_iMinTimerLength, c_iMaxTimerLength);
                        break;
                    case 3:
                        UpdateScrollBarButtonPosition(m_iGMsTetherLives, c_iMinLivesCount, c_iMaxLivesCount);
                        break;
                    case 4:
                        UpdateScrollBarButtonPosition(m_iGMsProwessTimer, c_iMinTimerLength, c_iMaxTimerLength);
                        break;
                    case 5:
                        UpdateScrollBarButtonPosition(m_iGMsBountyLives, c_iMinBountyLives, c_iMaxBountyLives);
                        break;
                    case 6:
                        UpdateScrollBarButtonPosition(m_iGMsShopperTimer, c_iMinTimerLength, c_iMaxTimerLength);
                        break;
                    case 7:
                        UpdateScrollBarButtonPosition(m_iGMsXPDriveLevel, c_iMinLevelCap, c_iMaxLevelCap);
                        break;
                    default:
                        Debug.Log("Unexpected game mode boot-up.  Attempting to modify " + iGameMode.ToString() + ".");
                        break;
                }
            }
            else
            {
                Debug.Log("Error locating the Play Mode display object.");
            }

            // Obtain the sprite renderer for exiting:
            if (m_gOExitDisplay != null)
            {
                // Obtain its sprite renderer, and disable it at first:
                m_ExitRenderer = m_gOExitDisplay.GetComponent<SpriteRenderer>();
                m_ExitRenderer.enabled = false;
            }
            else
            {
                Debug.Log("Error locating the exiting display object.");
            }

            // Initialize the character stuff:
            for (int i = 0; i < m_Cursor.Length; i++)
            {
                // Replace all non-cursor busts over to their cursor partners:
                m_Cursor[i].ReceiveManager(this);
                m_Cursor[i].setBustSelection(m_BustSelection[i]);
            }

            // Reset all of the points in the bust selection:
            int ID = -1;
            string StatusString = string.Empty;
            // Exactly four players are assumed here and in Update, OnGUI and the save methods.
            // Both arrays need at least four entries.
            for (int P = 0; P < 4; P++)
            {
                // Load the most recently selected character for the player:
                StatusString = "FreeplaySelectionP" + (P + 1).ToString();
                // -2 is the default when no value is saved, so a player who never chose starts
                // locked and turned off. -1 is Random, 0–7 are the characters, and any other
                // number becomes Random with a centred cursor.
                ID = PlayerPrefs.GetInt(StatusString, -2);
                m_BustSelection[P].setBustImageID(ConvertIntToChar(ID));
                if (ID == -2)
                {
                    // If that character was set to locked, then turn the player off:
                    m_BustSelection[P].TurnOffPlayer();
                }
                else
                {
                    // Otherwise, turn the player on:
                    m_BustSelection[P].TurnOnPlayer();

                    // Turn the cursor to the character's position:
                    m_Cursor[P].transform.position = InitializeCursorPosition(ID, m_Cursor[P].getTileStartupOffset());
                }

                // Load the most recent player input control style they selected:
                StatusString = "FreeplayControlStyleP" + (P + 1).ToString();
                // Only a stored 1 means a human player. Any other value, including the 2 that
                // ConvertInputToInt writes for AI, selects AI.
                if (PlayerPrefs.GetInt(StatusString, 1) == 1)
                {
                    m_BustSelection[P].setPlayStyle(PlayerSlot.eCMInput.eCMIPlayer);
                }
                else
                {
                    m_BustSelection[P].setPlayStyle(PlayerSlot.eCMInput.eCMIAI);
                }

                // Set the players up with their profiles, if they exist:
                if (m_PSO.getProfileName(P) == string.Empty)
                {
                    StatusString = "FreeplayProfileP" + (P + 1).ToString();
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Turn off the exiting display:
            m_ExitRenderer.enabled = false;

            // Check to see if any of the players are exiting:
            if (Input.GetButton("P1 Elemental"))
            {
                m_ExitRenderer.enabled = true;
                // Each held button adds its own deltaTime. Two players holding together reach
                // c_fExitValue (2.4 s) in 1.2 s.
                m_fExitCounter += Time.deltaTime;
            }
            if (Input.GetButton("P2 Elemental"))
            {
                m_ExitRenderer.enabled = true;
                m_fExitCounter += Time.deltaTime;
            }
            if (Input.GetButton("P3 Elemental"))
            {
                m_ExitRenderer.enabled = true;
                m_fExitCounter += Time.deltaTime;
            }
            if (Input.GetButton("P4 Elemental"))
            {
                m_ExitRenderer.enabled = true;
                m_fExitCounter += Time.deltaTime;
            }

            // Check to see if the exiting is necessary:
            if (m_ExitRenderer.enabled)
            {
                // The players want to exit.  Check to see if it is necessary to exit yet:
                if (m_fExitCounter >= c_fExitValue)
                {
                    // The exit has occurred.  Send the players back to the title.
                    Application.LoadLevel("Title");
                }
            }
            else
            {
                // Players aren't pressing, so decrement:
                m_fExitCounter -= Time.deltaTime;
                if (m_fExitCounter < 0f)
                {
                    m_fExitCounter = 0f;
                }
            }

            // Notify the players the firework will now fly if both teams are ready:
            bool bReady = getReadyToProceed();
            // The confirmation state is pushed to every bust each frame, whether or not it
            // changed.
            for (int i = 0; i < 4; i++)
            {
                m_BustSelection[i].setConfirmationRenderStatus(bReady);
            }
        }

        // On winGUI calls
        void OnGUI()
        {
            // Draw the current game mode value:
            int Mode = Mathf.FloorToInt(m_fGameplayMode);
            switch (Mode)
            {
                case 1:  // Lives 3 (Current Value: m_iGMsLives)
                    string LivesValue = "Lives: " + m_iGMsLives.ToString();
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), LivesValue, m_guiSubSetting);
                    break;
                case 2:  // Timer 3:00 (Current Value: m_iGMsTimer)
                    string TimerValue = "Time-" + ConvertTimerIntToDisplayString(m_iGMsTimer);
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), TimerValue, m_guiSubSetting);
                    break;
                case 3:  // Tether (Current Value: m_iGMsTetherLives)
                    string TetherValue = "Lives: " + m_iGMsTetherLives.ToString();
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), TetherValue, m_guiSubSetting);
                    break;
                case 4:  // Prowess (Current Value: m_iGMsProwessTimer)
                    string ProwessValue = "Time- " + ConvertTimerIntToDisplayString(m_iGMsProwessTimer);
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), ProwessValue, m_guiSubSetting);
                    break;
                case 5:  // Bounty Hunt (Current Value: m_iGMsBountyLives)
                    // Bounty shows the chosen lives and three times that. For example, 2 is
                    // displayed as "2* / 6".
                    string BountylValue = m_iGMsBountyLives.ToString() + "* / " + (m_iGMsBountyLives * 3).ToString();
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), BountylValue, m_guiSubSetting);
                    break;
                case 6:  // Shopper (Current Value: m_iGMsShopperTimer)
                    string ShoperValue = "Time-" + ConvertTimerIntToDisplayString(m_iGMsShopperTimer);
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), ShoperValue, m_guiSubSetting);
                    break;
                case 7:  // XP Drive (Current Value: m_iGMsXPDriveLevel)
                    string XPDriveValue = "Level: " + m_iGMsXPDriveLevel.ToString();
                    GUI.Label(new Rect(Screen.width * 0.45f, Screen.height - 32f, 64f, 32f), XPDriveValue, m_guiSubSetting);
                    break;
                default:
                    Debug.Log("Unexpected game mode UI subsetting.");
                    break;
            }

            // Display the names and mini-busts of the characters:
            for (int i = 0; i < 4; i++)
            {
                // Random and Locked have no mini-bust tile, so nothing is drawn for them.
                if (m_BustSelection[i].getCharacter() != BelneTraPanel.eCharacterPanel.eCPRandom && m_BustSelection[i].getCharacter() != BelneTraPanel.eCharacterPanel.eCPLocked)
                {
                    // Set the color to white:
                    GUI.color = Color.white;
                    
                    // Convert the bust's world position to screen position:
                    Vector3 V1 = Camera.main.WorldToScreenPoint(m_BustSelection[i].m_CharacterIconTag.transform.position);

                    // Draw the characters using their tiles into the correct space:
                    GUI.DrawTextureWithTexCoords(new Rect(V1.x - 16f, (Screen.height - V1.y) - 8f, 16f, 16f), m_txSmallCharGUI, getGUITilePos(m_BustSelection[i].getCharacter()));
                }

                if (m_BustSelection[i].getActiveStatus())
                {
                    // Display their tagged name:
                    // Convert the bust's world position to screen position:
                    if (m_BustSelection[i].getSelectedStatus())
                    {
                        // Black marks a player who has confirmed. Unconfirmed names use mid grey,
                        // halfway from white to black.
                        GUI.color = Color.black;
                    }
                    else
                    {
                        GUI.color = Color.Lerp(Color.white, Color.black, 0.5f);
                    }
                    Vector3 V1 = Camera.main.WorldToScreenPoint(m_BustSelection[i].m_NameTag.transform.position);
                    GUI.Label(new Rect(V1.x - 46, (Screen.height - V1.y) - 12f, 64f, 24f), getCharName(m_BustSelection[i].getCharacter()), m_guiNameStyle);
                }
            }
        }

        /// <summary>
        /// Request the bust specified by the ID
        /// so it may bounce in manipulative manners.
        /// </summary>
        /// <param name="a_ID">The bust to manipulate.</param>
        /// <returns>The bust to manipulate, or null.</returns>
        public BelneTraBust.BustSelection RequestSpecifiedBust(int a_ID)
        {
            // Any ID outside 0 to Length - 1 returns null, so callers must handle null.
            if (a_ID >= m_BustSelection.Length || a_ID < 0)
            {
                // This request failed; nullify the request:
                return null;
            }
            return m_BustSelection[a_ID];
        }


        /// <summary>
        /// Request the bust specified by the ID
        /// so it may return to its original positioning.
        /// </summary>
        /// <param name="a_ID">The bust to manipulate.</param>
        /// <returns>The bust to manipulate, or null.</returns>
        public BelneTraBust.BustSelection RevertBackToOriginalBust(int a_ID)
        {
            // No need for protection or null-checks, this is a return.
            return m_BustSelection[a_ID];
        }

        /// <summary>
        /// Converts the character ID into a GUI texture.
        /// </summary>
        /// <param name="a_Character">The character to grab.</param>
        /// <returns>The rect that shows the character's bust.</returns>
        private Rect getGUITilePos(BelneTraPanel.eCharacterPanel a_Character)
        {
            // Declarations:
            Rect rReturn = new Rect(0f, 0f, 1f, 1f);

            switch (a_Character)
            {
                case BelneTraPanel.eCharacterPanel.eCPKaizen: // Character: Kaizen (Position 0,1)
                    // The texture is a 4 × 2 atlas with tiles 0.25 wide and 0.5 high. Texture
                    // coordinates start at the bottom-left, so y = 0.5 is the top row.
                    rReturn = new Rect(0f, 0.5f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPHina: // Character: Hina (Position 1,1)
                    rReturn = new Rect(0.25f, 0.5f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPNekuen: // Character: Nekuen (Position 2,1)
                    rReturn = new Rect(0.5f, 0.5f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMana: // Character: Mana (Position 3,1)
                    rReturn = new Rect(0.75f, 0.5f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPPsyren: // Character: Psyren (Position 0,0)
                    rReturn = new Rect(0f, 0f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMiroi: // Character: Miroi (Position 1,0)
                    rReturn = new Rect(0.25f, 0f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPDrake: // Character: Drake (Position 2,0)
                    rReturn = new Rect(0.5f, 0f, 0.25f, 0.5f);
                    break;
                case BelneTraPanel.eCharacterPanel.eCPZieque: // Character: 'Zieque (Position 3,0)
                    rReturn = new Rect(0.75f, 0f, 0.25f, 0.5f);
                    break;
                // Locked and Random keep the full-texture rect; OnGUI never draws these two.
                case BelneTraPanel.eCharacterPanel.eCPLocked:
                    break;
                case BelneTraPanel.eCharacterPanel.eCPRandom:
                    break;
                default:  // Unknown Choice: Return Kaizen...
                    Debug.Log("Unexpected GUI pos request.  Defaulting to Kaizen.");
                    rReturn = new Rect(0f, 0.5f, 0.25f, 0.5f);
                    break;
            }

            // Return the rect value:
            return rReturn;
        }

        /// <summary>
        /// Converts an integer value into a formatted
        /// string for displaying in the time selection.
        /// </summary>
        /// <param name="a_Value">The value told to parse.</param>
        /// <returns>The string value returned from the formatted int.</returns>
        private string ConvertTimerIntToDisplayString(int a_Value)
        {
            // Declarations:
            string sReturn = string.Empty;

            // Check the first number:
            if (((a_Value + 1) / 2) >= 10)
            {
                // (a_Value + 1) / 2 is the whole minutes. 0 gives "00:30", 1 gives "01:00", 9
                // gives "05:00" and 118 gives "59:30", so each step adds 30 seconds.
                sReturn = ((a_Value + 1) / 2).ToString() + ":";
            }
            else
            {
                sReturn = "0" + ((a_Value + 1) / 2).ToString() + ":";
            }

            // Check the final number:
            if ((a_Value + 1) % 2 != 0)
            {
                sReturn += "30";
            }
            else
            {
                sReturn += "00";
            }

            // Return the created string:
            return sReturn;
        }

        /// <summary>
        /// Converts the character's ENUM value into its string name.
        /// </summary>
        /// <param name="a_Char">The character to send.</param>
        /// <returns>The name of the character.</returns>
        private string getCharName(BelneTraPanel.eCharacterPanel a_Char)
        {
            // Declarations:
            string Name;

            switch (a_Char)
            {
                case BelneTraPanel.eCharacterPanel.eCPLocked:
                    Name = "????????";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPKaizen:
                    Name = "Kaizen";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPHina:
                    Name = "Hina";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPNekuen:
                    Name = "Nekuen";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMana:
                    Name = "Mana";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPPsyren:
                    Name = "Psyren";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMiroi:
                    Name = "Miroi";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPDrake:
                    Name = "Drake";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPZieque:
                    Name = "'Zieque";
                    break;
                case BelneTraPanel.eCharacterPanel.eCPRandom:
                    Name = "Random";
                    break;
                default:
                    Debug.Log("Unexpected Bust selection.");
                    Name = "New Challenger!";
                    break;
            }

            // Return the name:
            return Name;
        }

        /// <summary>
        /// Converts an integer into an input enum.
        /// </summary>
        /// <param name="a_Input">The input value sent in.</param>
        /// <returns>The input enum returned.</returns>
        private PlayerSlot.eCMInput ConvertInttoInput(int a_Input)
        {
            // Declarations:
            PlayerSlot.eCMInput pecmReturn;

            // This is the inverse of ConvertInputToInt: 0 is Null, 1 is Player, 2 is AI. An
            // unknown number becomes Player.
            switch (a_Input)
            {
                case 0:  // Null:
                    pecmReturn = PlayerSlot.eCMInput.eCMINull;
                    break;
                case 1:  // Player:
                    pecmReturn = PlayerSlot.eCMInput.eCMIPlayer;
                    break;
                case 2:  // AI:
                    pecmReturn = PlayerSlot.eCMInput.eCMIAI;
                    break;
                default:  // UNKNOWN!  Set to Player.
                    Debug.Log("Unexpected Input conversion.");
                    pecmReturn = PlayerSlot.eCMInput.eCMIPlayer;
                    break;
            }

            // Return the value:
            return pecmReturn;
        }

        /// <summary>
        /// Converts an input enum to an integer.
        /// </summary>
        /// <param name="a_Input">The input value sent in.</param>
        /// <returns>The input integer returned.</returns>
        private int ConvertInputToInt(PlayerSlot.eCMInput a_Input)
        {
            // Declarations:
            int iReturn;

            // An unknown enum is written as 0, which Start reads back as AI because it is not 1.
            switch (a_Input)
            {
                case PlayerSlot.eCMInput.eCMINull:
                    iReturn = 0;
                    break;
                case PlayerSlot.eCMInput.eCMIPlayer:
                    iReturn = 1;
                    break;
                case PlayerSlot.eCMInput.eCMIAI:
                    iReturn = 2;
                    break;
                default:  // UNKNOWN!  Send Null.
                    Debug.Log("Unexpected Input conversion.");
                    iReturn = 0;
                    break;
            }

            // Return the value:
            return iReturn;
        }

        /// <summary>
        /// Converts the number into a character.
        /// </summary>
        /// <param name="a_Character">The character to convert.</param>
        /// <returns>The character converted from the number.</returns>
        private BelneTraPanel.eCharacterPanel ConvertIntToChar(int a_Character)
        {
            BelneTraPanel.eCharacterPanel e_Return = BelneTraPanel.eCharacterPanel.eCPRandom;
            // These numbers are what PlayerPrefs stores per player, and InitializeCursorPosition
            // uses the same numbering. ConvertCharToInt must stay its exact inverse, or saved
            // selections will load as a different character.
            switch (a_Character)
            {
                case -2:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPLocked;
                    break;
                case -1:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPRandom;
                    break;
                case 0:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPKaizen;
                    break;
                case 1:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPHina;
                    break;
                case 2:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPNekuen;
                    break;
                case 3:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPMana;
                    break;
                case 4:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPPsyren;
                    break;
                case 5:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPMiroi;
                    break;
                case 6:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPDrake;
                    break;
                case 7:
                    e_Return = BelneTraPanel.eCharacterPanel.eCPZieque;
                    break;
                default:
                    Debug.Log("Unexpected character value.  Reverting to Random.");
                    e_Return = BelneTraPanel.eCharacterPanel.eCPRandom;
                    break;
            }

            // Return the character:
            return e_Return;
        }

        /// <summary>
        /// Converts the character into a number.
        /// </summary>
        /// <param name="a_Character">The character to convert.</param>
        /// <returns>The number converted from the character.</returns>
        private int ConvertCharToInt(BelneTraPanel.eCharacterPanel a_Character)
        {
            // Declarations:
            int i_Return = -1;
            // This is the inverse of ConvertIntToChar. An unknown value is saved as -1 and loads
            // back as Random.
            switch (a_Character)
            {
                case BelneTraPanel.eCharacterPanel.eCPLocked:
                    i_Return = -2;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPRandom:
                    i_Return = -1;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPKaizen:
                    i_Return = 0;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPHina:
                    i_Return = 1;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPNekuen:
                    i_Return = 2;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMana:
                    i_Return = 3;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPPsyren:
                    i_Return = 4;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPMiroi:
                    i_Return = 5;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPDrake:
                    i_Return = 6;
                    break;
                case BelneTraPanel.eCharacterPanel.eCPZieque:
                    i_Return = 7;
                    break;
                default:
                    Debug.Log("Unexpected character value.  Reverting to Random.");
                    i_Return = -1;
                    break;
            }

            // Return the value:
            return i_Return;
        }
        
        /// <summary>
        /// Obtain the number of players who are marked ready.
        /// </summary>
        /// <returns>The number of players ready.</returns>
        private int getNumPlayersReady()
        {
            // Declarations:
            int iReturn = 0;

            // Check through all four players to see how many are ready.
            for (int i = 0; i < 4; i++)
            {
                if (m_BustSelection[i].getActiveStatus())
                {
                    if (m_BustSelection[i].getSelectedStatus())
                    {
                        // If they are active and ready, increment the final return value.
                        iReturn++;
                    }
                }
            }

            // Finally, return the amount of players ready:
            return iReturn;
        }
        
        /// <summary>
        /// Obtain whether or not all players are ready to proceed.
        /// </summary>
        /// <returns>Whether or not the ready-state is active.</returns>
        public bool getReadyToProceed()
        {
            // Get the number of players ready:
            if (getNumPlayersReady() >= 2)
            {
                // There are at least two players ready.  Check to see if all active players are ready:
                for (int i = 0; i < 4; i++)
                {
                    if (m_BustSelection[i].getActiveStatus())
                    {
                        if (m_BustSelection[i].getSelectedStatus() == false)
                        {
                            // Found an active player who isn't intending to start the game.  Return false.
                            return false;
                        }
                    }
                }

                // All players are ready, so return true to inform firework can proceed:
                return true;
            }

            // There isn't enough players ready to enter the game.  Return false.
            return false;
        }

        /// <summary>
        /// The specialized system's character has highlighted their sub-settings, allow
        /// finding the next game mode, so long as they don't have anything to set.
        /// </summary>
        public void ProceedToNextGameplayMode()
        {
            // Increment the game mode, wrapping around at the end of the list:
            int iGameMode = Mathf.FloorToInt(m_fGameplayMode);
            // The order here must stay in step with the switches in Start, OnGUI and the two
            // Receive methods. Each step also repositions the slider for the new mode's value and
            // range.
            switch (iGameMode)
            {
                case 1:
                    m_fGameplayMode = 2f;
                    UpdateScrollBarButtonPosition(m_iGMsTimer, c_iMinTimerLength, c_iMaxTimerLength);
                    break;
                case 2:
                    m_fGameplayMode = 3f;
                    UpdateScrollBarButtonPosition(m_iGMsTetherLives, c_iMinLivesCount, c_iMaxLivesCount);
                    break;
                case 3:
                    m_fGameplayMode = 4f;
                    UpdateScrollBarButtonPosition(m_iGMsProwessTimer, c_iMinTimerLength, c_iMaxTimerLength);
                    break;
                case 4:
                    m_fGameplayMode = 5f;
                    UpdateScrollBarButtonPosition(m_iGMsBountyLives, c_iMinBountyLives, c_iMaxBountyLives);
                    break;
                case 5:
                    m_fGameplayMode = 6f;
                    UpdateScrollBarButtonPosition(m_iGMsShopperTimer, c_iMinTimerLength, c_iMaxTimerLength);
                    break;
                case 6:
                    m_fGameplayMode = 7f;
                    UpdateScrollBarButtonPosition(m_iGMsXPDriveLevel, c_iMinLevelCap, c_iMaxLevelCap);
                    break;
                case 7:
                    m_fGameplayMode = 1f;
                    UpdateScrollBarButtonPosition(m_iGMsLives, c_iMinLivesCount, c_iMaxLivesCount);
                    break;
                // An unreadable mode falls back to Lives (1) rather than staying invalid.
                default:
                    m_fGameplayMode = 1f;
                    UpdateScrollBarButtonPosition(m_iGMsLives, c_iMinLivesCount, c_iMaxLivesCount);
                    break;
            }

            // Update the animator:
            m_PlayModeAnimator.SetFloat("StateID", m_fGameplayMode);
        }

        /// <summary>
        /// The firework has signaled the game's input; it's now time to proceed.
        /// </summary>
        public void EnterBattlePrep()
        {
            // Save the settings into the PSO:
            SaveSettingsIntoPSO();

            // Save the settings into the Player Prefs:
            SaveSettingsIntoPlayerPrefs();

            // Load the scene:
            Application.LoadLevel("Freeplay_BattlePrep");
        }

        /// <summary>
        /// Saves the character selection settings into the PSO.
        /// </summary>
        private void SaveSettingsIntoPSO()
        {
            // Save all four player's settings into the PSO:
            for (int i = 0; i < 4; i++)
            {
                // Save the active status:
                m_PSO.setActiveStatus(i, m_BustSelection[i].getActiveStatus());

                // Save the character if they're active:
                if (m_BustSelection[i].getActiveStatus())
                {
                    // Inactive players keep whatever character the slot object already held.
                    m_PSO.setCharacter(i, m_BustSelection[i].getCharacterForPSO());
                }

                // Save the player style:
                if (m_BustSelection[i].getPlayStyle())
                {
                    m_PSO.setInput(i, PlayerSlot.eCMInput.eCMIAI);
                }
                else
                {
                    m_PSO.setInput(i, PlayerSlot.eCMInput.eCMIPlayer);
                }
            }
        }

        /// <summary>
        /// Saves the character selection settings into the player preferences.
        /// </summary>
        private void SaveSettingsIntoPlayerPrefs()
        {
            // Save the game mode first:
            PlayerPrefs.SetFloat("FreeplaySelectionMode", m_fGameplayMode);

            // Save the gameplay modes' subvalues:
            PlayerPrefs.SetInt("FreeplaySelectionModeSubLives", m_iGMsLives);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubTimer", m_iGMsTimer);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubTether", m_iGMsTetherLives);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubProwess", m_iGMsProwessTimer);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubBounty", m_iGMsBountyLives);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubShopper", m_iGMsShopperTimer);
            PlayerPrefs.SetInt("FreeplaySelectionModeSubXPDrive", m_iGMsXPDriveLevel);

            // Save each player's character and their controlstyle
            for (int i = 0; i < 4; i++)
            {
                string StatusString = "FreeplaySelectionP" + (i + 1);
                // The character is saved for every player, active or not. A locked bust saves -2,
                // which Start reads back as a turned-off player.
                PlayerPrefs.SetInt(StatusString, ConvertCharToInt(m_BustSelection[i].getCharacter()));

                StatusString = "FreeplayControlStyleP" + (i + 1);
                if (m_BustSelection[i].getPlayStyle())
                {
                    PlayerPrefs.SetInt(StatusString, ConvertInputToInt(PlayerSlot.eCMInput.eCMIAI));
                }
                else
                {
                    PlayerPrefs.SetInt(StatusString, ConvertInputToInt(PlayerSlot.eCMInput.eCMIPlayer));
                }

                StatusString = "FreeplayProfileP" + (i + 1);
            }
        }

        /// <summary>
        /// Initializes the cursor to the same location as the bust.
        /// </summary>
        /// <param name="a_Character">The character to offset.</param>
        /// <param name="a_v2TileOffset">The cursor's tile offset pos.</param>
        /// <returns>The pos to move the character to.</returns>
        private Vector3 InitializeCursorPosition(int a_Character, Vector2 a_v2TileOffset)
        {
            // Declarations
            Vector3 v3Return = Vector3.zero;

            switch (a_Character)
            {
                // Positions form a 3 × 3 grid 2 units apart, with Random in the centre. Unknown
                // IDs also land in the centre. For example, Hina (1) with a tile offset of (0.5,
                // 0.25) gives (-1.5, 0.25, 0); z is always 0.
                case -1:  // Random (Centre spot, due to overlap):
                    v3Return.x = 0f;
                    v3Return.y = 0f;
                    break;
                case 0:  // Kaizen (Top-Middle)
                    v3Return.x = 0f;
                    v3Return.y = 2f;
                    break;
                case 1:  // Hina (Middle-Left)
                    v3Return.x = -2f;
                    v3Return.y = 0f;
                    break;
                case 2:  // Nekuen (Middle-Right)
                    v3Return.x = 2f;
                    v3Return.y = 0f;
                    break;
                case 3:  // Mana (Bottom-Middle)
                    v3Return.x = 0f;
                    v3Return.y = -2f;
                    break;
                case 4:  // Psyren (Bottom-Left)
                    v3Return.x = -2f;
                    v3Return.y = -2f;
                    break;
                case 5:  // Miroi (Top-Left)
                    v3Return.x = -2f;
                    v3Return.y = 2f;
                    break;
                case 6:  // Drake (Bottom-Right)
                    v3Return.x = 2f;
                    v3Return.y = -2f;
                    break;
                case 7:  // 'Zieque (Top-Right)
                    v3Return.x = 2f;
                    v3Return.y = 2f;
                    break;
                default:  // UNKNOWN!  Set to Default (Center).
                    Debug.Log("Unexpected cursor position initialization.");
                    break;
            }

            // Modify by the cursors:
            v3Return.x += a_v2TileOffset.x;
            v3Return.y += a_v2TileOffset.y;

            // Send the vector:
            return v3Return;
        }

        /// <summary>
        /// The arrow wants to know if its bounding range will be visible.
        /// </summary>
        /// <param name="a_RightArrow">Whether or not this is checking the right arrow.</param>
        /// <returns>Whether or not the arrow's state is active.</returns>
        public bool RequestArrowActiveStatus(bool a_RightArrow)
        {
            if (a_RightArrow)
            {
                // These flags are set only by UpdateScrollBarButtonPosition, so they stay true
                // until that first runs.
                return m_bRightArrowActive;
            }
            return m_bLeftArrowActive;
        }

        /// <summary>
        /// The cursor has manipulated the Game Mode scroll bar and needs
        /// to update values in this class. The mouse has handled the updating,
        /// but the data still belongs here.
        /// </summary>
        /// <param name="a_Pos">The position of the scroll bar button.</param>
        /// <param name="a_Min">The Minimal X Point of the scroll bar.</param>
        /// <param name="a_Max">The Maximum X Point of the scroll bar.</param>
        /// <returns>Whether or not the scroll bar can update.</returns>
        public bool ReceiveBarModification(float a_Pos, float a_Min, float a_Max)
        {
            // Declarations:
            int iGameMode = Mathf.FloorToInt(m_fGameplayMode);
            bool bReturn = true;
            int iValue = 5;
            int iMin = 0;
            int iMax = 999;

            switch (iGameMode)
            {
                case 1:  // Number of lives for the whole team.
                    iMin = c_iMinLivesCount;
                    iMax = c_iMaxLivesCount;
                    float fValue = (a_Pos - a_Min) / (a_Max - a_Min);  // (0 - 1)
                    // 98 is c_iMaxLivesCount - c_iMinLivesCount written out. If either constant
                    // changes, this number has to change with it.
                    m_iGMsLives = Mathf.RoundToInt(fValue * 98f) + 1;  // (1 - 99)
                    iValue = m_iGMsLives;
                    break;
                case 2:  // Match's Timer Length.
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    // There is no clamp, so the caller must keep a_Pos between a_Min and a_Max,
                    // with a_Max > a_Min. For example, a button halfway along gives 0.5 × 117 =
                    // 58.5. Mathf.RoundToInt rounds halves to even, so this is 58, plus 1 gives
                    // 59, shown as "30:00".
                    m_iGMsTimer = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsTimer;
                    break;
                case 3:  // Tether Lives...
                    iMin = c_iMinLivesCount;
                    iMax = c_iMaxLivesCount;
                    m_iGMsTetherLives = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsTetherLives;
                    break;
                case 4:  // Prowess Timer...
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    m_iGMsProwessTimer = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsProwessTimer;
                    break;
                case 5:  // Bounty Lives...
                    iMin = c_iMinBountyLives;
                    iMax = c_iMaxBountyLives;
                    m_iGMsBountyLives = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsBountyLives;
                    break;
                case 6:  // Timer Length for Shopper.
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    m_iGMsShopperTimer = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsShopperTimer;
                    break;
                case 7:  // Level Cap for XP Drive.
                    iMin = c_iMinLevelCap;
                    iMax = c_iMaxLevelCap;
                    m_iGMsXPDriveLevel = Mathf.RoundToInt((a_Pos - a_Min) / (a_Max - a_Min) * (iMax - iMin)) + iMin;
                    iValue = m_iGMsXPDriveLevel;
                    break;
                default:
                    Debug.Log("Unexpected game mode bar modification.  Attempting to modify " + iGameMode.ToString() + ".");
                    break;
            }

            // Update the scroll bar's position:
            if (bReturn)
            {
                // This snaps the button back onto the position of the whole-number value, so
                // dragging moves in discrete steps.
                UpdateScrollBarButtonPosition(iValue, iMin, iMax);
            }

            // Return the result:
            return bReturn;
        }

        /// <summary>
        /// A player released an arrow-key on the keyboard or a part of an arrow button on a joystick.
        /// Handle what happens when the left or right key is to be released.
        /// </summary>
        /// <param name="a_Increment">The arrow key released.</param>
        /// <returns>Whether or not the modification was succeessful.</returns>
        public bool ReceiveArrowModification(bool a_Increment)
        {
            // Handle the game mode's current value:
            int iGameMode = Mathf.FloorToInt(m_fGameplayMode);
            bool bReturn = true;
            int iMin = 0;
            int iMax = 999;
            int iNewValue = 5;

            switch (iGameMode)
            {
                case 1:  // Number of lives for the whole team.
                    iMin = c_iMinLivesCount;
                    iMax = c_iMaxLivesCount;
                    if (a_Increment)
                    {
                        if (m_iGMsLives < c_iMaxLivesCount)
                        {
                            m_iGMsLives += 1;
                        }
                        else
                        {
                            // At a limit the value stays put and false is returned, so the slider
                            // is not repositioned.
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsLives > c_iMinLivesCount)
                        {
                            m_iGMsLives -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsLives;
                    break;
                case 2:  // Match's Timer Length.
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    if (a_Increment)
                    {
                        if (m_iGMsTimer < c_iMaxTimerLength)
                        {
                            m_iGMsTimer += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsTimer > c_iMinTimerLength)
                        {
                            m_iGMsTimer -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsTimer;
                    break;
                case 3:  // Tether Lives...
                    iMin = c_iMinLivesCount;
                    iMax = c_iMaxLivesCount;
                    if (a_Increment)
                    {
                        if (m_iGMsTetherLives < c_iMaxLivesCount)
                        {
                            m_iGMsTetherLives += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsTetherLives > c_iMinLivesCount)
                        {
                            m_iGMsTetherLives -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsTetherLives;
                    break;
                case 4:  // Prowess Timer...
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    if (a_Increment)
                    {
                        if (m_iGMsProwessTimer < c_iMaxTimerLength)
                        {
                            m_iGMsProwessTimer += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsProwessTimer > c_iMinTimerLength)
                        {
                            m_iGMsProwessTimer -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsProwessTimer;
                    break;
                case 5:  // Bounty Lives...
                    iMin = c_iMinBountyLives;
                    iMax = c_iMaxBountyLives;
                    if (a_Increment)
                    {
                        if (m_iGMsBountyLives < c_iMaxBountyLives)
                        {
                            m_iGMsBountyLives += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsBountyLives > c_iMinBountyLives)
                        {
                            m_iGMsBountyLives -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsBountyLives;
                    break;
                case 6:  // Timer Length for Shopper.
                    iMin = c_iMinTimerLength;
                    iMax = c_iMaxTimerLength;
                    if (a_Increment)
                    {
                        if (m_iGMsShopperTimer < c_iMaxTimerLength)
                        {
                            m_iGMsShopperTimer += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsShopperTimer > c_iMinTimerLength)
                        {
                            m_iGMsShopperTimer -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsShopperTimer;
                    break;
                case 7:  // Level Cap for XP Drive.
                    iMin = c_iMinLevelCap;
                    iMax = c_iMaxLevelCap;
                    if (a_Increment)
                    {
                        if (m_iGMsXPDriveLevel < c_iMaxLevelCap)
                        {
                            m_iGMsXPDriveLevel += 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    else
                    {
                        if (m_iGMsXPDriveLevel > c_iMinLevelCap)
                        {
                            m_iGMsXPDriveLevel -= 1;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                    iNewValue = m_iGMsXPDriveLevel;
                    break;
                default:
                    Debug.Log("Unexpected game mode arrow modification.  Attempting to modify " + iGameMode.ToString() + ".");
                    break;
            }

            // Update the scroll bar's position:
            if (bReturn)
            {
                UpdateScrollBarButtonPosition(iNewValue, iMin, iMax);
            }

            // Return the result:
            return bReturn;
        }

        /// <summary>
        /// Updates the position of the scroll bar link button based on the value and range.
        /// Will also handle arrow button activity.
        /// </summary>
        /// <param name="a_Value">The value chosen.</param>
        /// <param name="a_Min">The minimum value.</param>
        /// <param name="a_Max">The maximum value.</param>
        private void UpdateScrollBarButtonPosition(int a_Value, int a_Min, int a_Max)
        {
            // Get the percentage for repositioning:
            float fPercentOfXPos = (float)(a_Value - a_Min) / (float)(a_Max - a_Min);
            // This maps the value linearly onto x from -1.375 to 1.375. For example, 50 lives in
            // 1–99 gives 49/98 = 0.5, so x = 0. It needs a_Max > a_Min. Stored values outside the
            // range place the button beyond the bar ends. Only x changes.
            m_gOSubSettingButton.transform.position = new Vector3(m_fMinXAxisButtonPos + ((m_fMaxXAxisButtonPos - m_fMinXAxisButtonPos) * fPercentOfXPos), m_gOSubSettingButton.transform.position.y, m_gOSubSettingButton.transform.position.z);

            // Check to see if the arrows are active:
            if (a_Value <= a_Min)
            {
                m_bLeftArrowActive = false;
            }
            else
            {
                m_bLeftArrowActive = true;
            }
            if (a_Value >= a_Max)
            {
                m_bRightArrowActive = false;
            }
            else
            {
                m_bRightArrowActive = true;
            }
        }
    }
}
