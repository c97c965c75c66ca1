/******************************************
 * Code for overseeing gameplay aspects, such as the Shield UI HUD.  
 * Will oversee more of the gameplay later.
 * ****************************************/

using UnityEngine;

// This class manages and affects different aspects of gameplay.
// It may need to access the player, an enemy, or AI of choice
// but it will operate on other objects.

public class GameplayManager : MonoBehaviour
{
    // Public variables/member variables
    // Reference to the Character Manager
    public ERCharManager.CharacterManager m_CharacterManager;

    // Reference to the camera's script
    public GameplayCamera m_Camera;

    // Reference to the item manager
    public ItemManagement.ItemManager m_ItemManager;

    // For toggling camera focus on AI players.  Does not toggle AI players.
    public bool m_bCameraFollowAI = true;

    // Contants for drawing the label and its boundary
    private const float c_fLabelTopLimit    = 0.9f;
    /// <summary>
    /// Vertical limits as viewport fractions (0 = bottom, 1 = top), not pixels.
    /// </summary>
    private const float c_fLabelBottomLimit = 0.0125f;
    private const float c_fLabelWidth = 24.0f;
    private const float c_fLabelHeight = 24.0f;
    private const float c_fLabelYAxisShift = 48.0f;

    /// <summary>
    /// Horizontal limits as viewport fractions. Width, height and shifts are in GUI pixels.
    /// </summary>
    private const float c_fLabelLeftLimit = 0.05f;
    private const float c_fLabelRightLimit = 0.95f;
    private const float c_fLabelXAxisShift = 12.0f;

    // Anything that needs to initialize before Start resides here
    private void Awake()
    {        
        // Send reference to the Item Manager over to the Character Manager.
        m_CharacterManager.ReceiveItemManager(m_ItemManager);
    }

    // Use this for initialization
    void Start()
    {
        System.GC.Collect();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Runs every frame, so the camera keeps easing toward the characters.
        UpdateCameraPosition();
    }

    // Exposing some functions to the On Graphical User Interface for functionality
    void OnGUI()
    {
        GUI.depth = 0;

        // Grab parallel array of each character's engagement mode
        PlayerSlot.eCMInput[] aeCMInputArray = m_CharacterManager.getInputStyleArray();
        

        // Goes into each character to find character ID and displays that.
        for(int Index = 0; Index < (int)GameInit.eGISlot.eGISlotCount; Index++)
        {
            // Slots are indexed in parallel with the input-style array, which must have at least
            // eGISlotCount entries.
            GameObject HostCharacter = m_CharacterManager.getCharacterArray(Index);

            if(HostCharacter != null)
            {
                string sLabelText = string.Empty;

                switch(aeCMInputArray[Index])
                {
                    // Display player input label
                    case PlayerSlot.eCMInput.eCMIPlayer:
                        // Slot index is zero-based and the label is one-based: index 0 shows "1P",
                        // index 1 as AI shows "AI2".
                        sLabelText = string.Format("{0:n0}P", Index + 1);
                        break;

                    // Display AI input label
                    case PlayerSlot.eCMInput.eCMIAI:
                        sLabelText = string.Format("AI{0:n0}", Index + 1);
                        break;

                    // Don't display anything
                    default:
                        sLabelText = string.Empty;
                        break;
                }

                // Display the label, if applicable, at the character's
                // onscreen position.
                if(sLabelText != string.Empty)
                {
                    // Viewport coordinates run 0..1 from the bottom-left. GUI uses pixels from the
                    // top-left, so x is scaled below and y is flipped.
                    Vector3 v3LabelPos = m_Camera.GetComponent<Camera>().WorldToViewportPoint(HostCharacter.transform.position);
            
                    // Block the label from moving offscreen horizontally
                    if(v3LabelPos.x < c_fLabelLeftLimit)
                    {
                        // Clamped values go straight to pixels; at 1920 wide the left stop is 96
                        // px.
                        v3LabelPos.x = c_fLabelLeftLimit * Screen.width;
                    }
                    else if(v3LabelPos.x > c_fLabelRightLimit)
                    {
                        v3LabelPos.x = c_fLabelRightLimit * Screen.width;
                    }
                    else
                    {
                        v3LabelPos.x *= Screen.width;
                    }
                    
                    // Block the label from moving offscreen vertically
                    if(v3LabelPos.y < c_fLabelBottomLimit)
                    {
                        // Flipped to GUI space: at 1080 high, the bottom stop is 1066.5 px from
                        // the top and the top stop is 108 px.
                        v3LabelPos.y = (1.0f - c_fLabelBottomLimit) * Screen.height;
                    }
                    else if(v3LabelPos.y > c_fLabelTopLimit)
                    {
                        v3LabelPos.y = (1.0f - c_fLabelTopLimit) * Screen.height;
                    }
                    else
                    {
                        // Flip for in-range points: viewport y 0.5 at 1080 high gives 540 px.
                        v3LabelPos.y = (-v3LabelPos.y + 1.0f) * Screen.height;
                    }

                    // Shifting left by 12 centres the 24-px box on the character; shifting up by
                    // 48 puts it above the character.
                    GUI.Label(new Rect(v3LabelPos.x - c_fLabelXAxisShift, 
                                      v3LabelPos.y - c_fLabelYAxisShift, 
                                      c_fLabelWidth, 
                                      c_fLabelHeight), 
                              sLabelText);
                }
            }            
        }        
    }

    // Updates camera position according to character positions
    private void UpdateCameraPosition()
    {
        // First, count how many characters exist that are not in inactive mode
        bool bCharactersExist = false;
        // The same parallel array OnGUI reads.
        PlayerSlot.eCMInput[] aeCMInputArray = m_CharacterManager.getInputStyleArray();
        
        // Quick pass check to see if valid character exists.
        for(int i = 0; i < aeCMInputArray.Length; i++)
        {
            // Any Player or AI slot counts here, even if AI is not followed. The count of 0 below
            // covers the case where nothing is followed.
            if(aeCMInputArray[i] == PlayerSlot.eCMInput.eCMIPlayer || aeCMInputArray[i] == PlayerSlot.eCMInput.eCMIAI)
            {
                bCharactersExist = true;
            }
        }
        
        // Build a Rect for the other characters' locations
        // Average out camera focal point.

        Rect ExtremePositions = new Rect(0, 0, 0, 0);
        Vector3 v3AveragePos = Vector3.zero;
        int iValidCharCount = 0;

        if(bCharactersExist)
        {
            // For each character in the array, determine if it exists and is not in inactive mode.
            // Determine whether this character exists and is not in inactive mode.

            for(int i = 0; i < aeCMInputArray.Length; i++)
            {                
                // AI slots add to the focus only when m_bCameraFollowAI is on. A slot in either
                // mode must hold a character, because it is dereferenced without a null check.
                if(aeCMInputArray[i] == PlayerSlot.eCMInput.eCMIPlayer || (aeCMInputArray[i] == PlayerSlot.eCMInput.eCMIAI && m_bCameraFollowAI))
                {
                    iValidCharCount ++;
                    GameObject HostCharacter = m_CharacterManager.getCharacterArray(i);
                    
                    // Only x and y accumulate; z is pinned at -10.
                    v3AveragePos.Set(v3AveragePos.x + HostCharacter.transform.position.x,
                                     v3AveragePos.y + HostCharacter.transform.position.y,
                                     -10);

                    if(iValidCharCount == 1)
                    {
                        // The first followed character seeds a zero-size rect at its own position.
                        ExtremePositions.Set(HostCharacter.transform.position.x, HostCharacter.transform.position.y, 0, 0);
                    }
                    else
                    {
                        // Setting xMin or yMin on a Rect keeps the opposite edge fixed, so the
                        // rect grows to include the point.
                        if(ExtremePositions.xMin > HostCharacter.transform.position.x)
                        {
                            ExtremePositions.xMin = HostCharacter.transform.position.x;
                        }

                        if(ExtremePositions.yMin > HostCharacter.transform.position.y)
                        {
                            ExtremePositions.yMin = HostCharacter.transform.position.y;
                        }

                        if(ExtremePositions.xMax < HostCharacter.transform.position.x)
                        {
                            ExtremePositions.xMax = HostCharacter.transform.position.x;
                        }

                        if(ExtremePositions.yMax < HostCharacter.transform.position.y)
                        {
                            ExtremePositions.yMax = HostCharacter.transform.position.y;
                        }
                    }
                }
            }
        }

        // Without any followed character there is no focal point to average.
        if(iValidCharCount == 0)
        {
            // Nothing to average; returning here avoids dividing by zero and leaves the camera
            // where it is.
            return;
        }

        // Characters at x = 2 and x = 6 give a focus of x = 4.
        v3AveragePos.Set(v3AveragePos.x / (float)iValidCharCount,
                         v3AveragePos.y / (float)iValidCharCount,
                         -10.0f);

        m_Camera.UpdateCameraPosition(v3AveragePos, ExtremePositions);
    }


}
