/*
 * Loads a character's frame data, stats and A.I. item valuations from XML files in a CharData
 * folder under the working directory, and hands them to other scripts. Start builds the three
 * containers and loads a default character, and LoadCharacterData can switch to another later.
 * Each loader builds its file path from the current character's name, so m_Character must be set
 * before any loader runs. The getters return null until the matching container reports that it has
 * been read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class PlayerDataStorageSlot : MonoBehaviour
{
    //====================
    //Private Variables
    //====================
    private PlayerSlot.eCMChar m_Character;
    private AIItemValueContainer m_AIItemValueContainer;
    private CharacterStatContainer m_StatContainer;
    private FrameDataContainer m_FrameDataContainer;

    // Use this for initialization
    void Start()
    {
        // The containers must exist before LoadCharacterData runs, because every loader calls into
        // one of them.
        m_AIItemValueContainer = new AIItemValueContainer();
        m_StatContainer = new CharacterStatContainer();
        m_FrameDataContainer = new FrameDataContainer();
        LoadCharacterData(PlayerSlot.eCMChar.eCMCKaizen);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        // Success here means the item list holds at least one entry, not the read flag that the
        // getters check.
        if (m_AIItemValueContainer.getList().Count > 0)
        {
            GUI.Label(new Rect(0.0f, 0.0f, 128.0f, 40.0f), "Data loaded.");
        }
        else
        {
            // The failure label is 64 pixels tall and sits at the bottom of the screen, and it
            // shows the item file path that was expected.
            GUI.Label(new Rect(0.0f, (float)(Screen.height - 64), 400.0f, 64.0f), "Data failed to load.\n" + Path.Combine(Directory.GetCurrentDirectory(), "CharData/" + GetStringOfChar() + "Item.xml"));
        }
    }

    //=================
    //Public Functions
    //=================
    public void LoadCharacterData(PlayerSlot.eCMChar a_Character)
    {
        // This is set first because all three loaders read it to build their file names.
        m_Character = a_Character;
        bool bLoaded = true;

        // A failed load is only logged and the remaining containers still load, so a character can
        // end up with some data and not the rest.
        bLoaded = LoadFrameDataContainer();
        if (!bLoaded)
        {
            Debug.Log("Failure to load frame data container.");
        }

        bLoaded = LoadCharacterStatContainer();
        if (!bLoaded)
        {
            Debug.Log("Failure to load character stat container.");
        }

        bLoaded = LoadAIItemValueContainer();
        if (!bLoaded)
        {
            Debug.Log("Failure to load A.I. Item preference value container.");
        }
    }

    //================
    //Gets
    //================
    public List<AIItemValue> getItemValueContainer()
    {
        // Each getter returns null until its container has been read, so callers must check for
        // null.
        if (m_AIItemValueContainer.IsContainerRead())
        {
            return m_AIItemValueContainer.getList();
        }
        return null;
    }

    public CharacterStat getCharStatContainer()
    {
        if (m_StatContainer.CheckIfRead())
        {
            return m_StatContainer.getCharacterStat();
        }
        return null;
    }

    public FrameData getFrameDataContainer()
    {
        if (m_FrameDataContainer.CheckIfRead())
        {
            return m_FrameDataContainer.getFrameData();
        }
        return null;
    }

    //================
    //Loaders
    //================
    public bool LoadAIItemValueContainer()
    {
        string sFilePath = Path.Combine(Directory.GetCurrentDirectory(), "CharData");
        // For Kaizen this gives <working directory>/CharData/KaizenItem.xml. The stats and frame
        // loaders differ only in their Stats and Frame suffixes.
        sFilePath = Path.Combine(sFilePath, GetStringOfChar() + "Item.xml");
        Debug.Log("Loading AI Item valuation for " + GetStringOfChar() + ".\nLoading from filepath: " + sFilePath);
        return m_AIItemValueContainer.DeserializeItemValueFromFile(sFilePath);
    }

    public bool LoadCharacterStatContainer()
    {
        string sFilePath = Path.Combine(Directory.GetCurrentDirectory(), "CharData");
        sFilePath = Path.Combine(sFilePath, GetStringOfChar() + "Stats.xml");
        Debug.Log("Loading the Character Stat Container for " + GetStringOfChar() + ".\nLoading from filepath: " + sFilePath);
        return m_StatContainer.DeserializeItemValueFromFile(sFilePath);
    }

    public bool LoadFrameDataContainer()
    {
        string sFilePath = Path.Combine(Directory.GetCurrentDirectory(), "CharData");
        sFilePath = Path.Combine(sFilePath, GetStringOfChar() + "Frame.xml");
        Debug.Log("Loading the frame data container for " + GetStringOfChar() + ".\nLoading from filepath: " + sFilePath);
        return m_FrameDataContainer.DeserializeItemValueFromFile(sFilePath);
    }

    //================
    //Sets
    //================
    public void setCharacter(PlayerSlot.eCMChar a_Character)
    {
        // This only changes which character later loads use. Nothing is reloaded until a loader or
        // LoadCharacterData is called.
        m_Character = a_Character;
    }

    //=================
    //Private Functions
    //=================
    private string GetStringOfChar()
    {
        string sCharName = string.Empty;
        switch (m_Character)
        {
            case PlayerSlot.eCMChar.eCMCKaizen:
                sCharName = "Kaizen";
                break;
            case PlayerSlot.eCMChar.eCMCHina:
                sCharName = "Hina";
                break;
            case PlayerSlot.eCMChar.eCMCNekuen:
                sCharName = "Nekuen";
                break;
            case PlayerSlot.eCMChar.eCMCMana:
                sCharName = "Mana";
                break;
            case PlayerSlot.eCMChar.eCMCPsyren:
                sCharName = "Psyren";
                break;
            case PlayerSlot.eCMChar.eCMCMiroi:
                sCharName = "Miroi";
                break;
            case PlayerSlot.eCMChar.eCMCDrake:
                sCharName = "Drake";
                break;
            case PlayerSlot.eCMChar.eCMCZieque:
                sCharName = "Zieque";
                break;
            default:
                // An enum value with no case leaves the name empty and logs the value it got.
                Debug.Log("Unusual or unexpected use of trying to convert Char enum to string with " + m_Character.ToString());
                break;
        }
        return sCharName;
    }
}
