/************************************************************************
 * Code for the main camera during the Gameplay game state.
 ************************************************************************ */

using UnityEngine;
using System.IO;

// The Gameplay Camera handles taking screenshots.
public class GameplayCamera : MonoBehaviour
{
    // Public variables

    // Reference to the background GameObject
    public GameObject m_pFBackground;

    // The background's offset from the camera's focal point
    public Vector2 m_v2BackgroundOffset;

    // The background scales by this amount beyond the original.
    public float m_fBackgroundScaleMultiplier = 1.25f;

    // Use this key to capture screenshots in-game
    public KeyCode m_KCScreenCaptureKey = KeyCode.F5;

    
    // Watermarks applied to these captures
    public Texture2D m_t2DIconWatermark;
    public Texture2D m_t2DTitleWatermark;

    // Directly control watermarks' apparent visibility
    public float m_fIconOpacity = 0.5f;
    public float m_fTitleOpacity = 1.0f;

    // Option for whether to apply the watermark.  Default to true.
    public bool m_bWatermarkScreenshot = true;

    // Constants
    private const float c_fPixelTileSize = 32.0f;

    /// <summary>
    /// PlayerPrefs key that keeps the screenshot counter between sessions. Renaming it restarts the
    /// count at 0, but the File.Exists loop still skips over IDs whose files already exist.
    /// </summary>
    private const string c_szPlayerPrefsScreenshotKey = "ScreenshotID";
    /// <summary>
    /// Name and version together form the file name prefix. Changing either one starts a fresh
    /// series of IDs, because old files no longer collide.
    /// </summary>
    private const string c_sProjectName = "Elemensional Rift";
    private const string c_sProjectVersion = "(Alpha) v.0.6";

    

    // Private variables
    // Question flag for whether to capture this screenshot
    private bool m_bCaptureScreenshot;

    // Screenshot ID number
    private int m_iScreenshotID;

    // Collective folder path
    private string m_sFolderPath = Directory.GetCurrentDirectory();

    // Camera Borders

    private float m_fXMaxLimit;
    private float m_fXMinLimit;
    private float m_fYMaxLimit;
    private float m_fYMinLimit;

    // Anything that needs to initialize before Start goes here
    public void Awake()
    {
        // Ensure the folder path exists for screenshots
        m_sFolderPath = Path.Combine(Directory.GetCurrentDirectory(), "Screenshots/");

        // Only the Screenshots folder is checked; captures always write into it, so it must exist
        // before the first capture.
        if(!Directory.Exists(m_sFolderPath))
        {
            Directory.CreateDirectory(m_sFolderPath);
        }

        // If saved game data for the screenshot ID exists, retrieve it
        if(PlayerPrefs.HasKey(c_szPlayerPrefsScreenshotKey))
        {
            // Resume numbering from the last saved value, so earlier captures are not overwritten.
            m_iScreenshotID = PlayerPrefs.GetInt(c_szPlayerPrefsScreenshotKey);
        }
        // Otherwise, initialize the key to 0.
        else
        {
            m_iScreenshotID = 0;
            // Written right away so that HasKey succeeds on the next launch.
            PlayerPrefs.SetInt(c_szPlayerPrefsScreenshotKey, m_iScreenshotID);
        }

        // Initial boolean state for capturing the screenshot
        m_bCaptureScreenshot = false;


        // This camera should provide for a way to watch players fight within the game level.
        GetComponent<Camera>().orthographicSize = Screen.height / 2.0f / c_fPixelTileSize;

        // World-space borders for the camera's focal point, applied in UpdateCameraPosition. Each
        // min must stay below its max, or the clamp jumps between them.
        m_fXMaxLimit = 32.0f;
        m_fXMinLimit = -41.0f;
        m_fYMaxLimit = 27;
        m_fYMinLimit = 8.75f;
    }

    // Use this for initialization
    private void Start ()
    {
        // Sizes the background sprite to the screen
        if(m_pFBackground != null)
        {
            // Only x and y are scaled; z stays at 1. With 1.25 the background is 25% larger than
            // the sprite's original size.
            m_pFBackground.transform.localScale = new Vector3(m_fBackgroundScaleMultiplier, m_fBackgroundScaleMultiplier, 1.0f);
        }
        
        // ItemManager counts its spawn delays in frames, so this rate sets real time: 450 frames
        // is about 7.5 s at 60 fps.
        Application.targetFrameRate = 60;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Background relative to the camera's focal point
        if(m_pFBackground != null)
        {
            // The background keeps its z at 0 and follows the camera on x and y every frame,
            // shifted by the offset.
            m_pFBackground.transform.position = new Vector3(transform.position.x + m_v2BackgroundOffset.x,
                                                            transform.position.y + m_v2BackgroundOffset.y,
                                                            0.0f);
        }

        // Player presses the key to capture the screenshot
        if(Input.GetKeyDown(m_KCScreenCaptureKey))
        {
            // Only the flag is set here. The read happens in OnPostRender, after this camera has
            // drawn the frame, so ReadPixels sees the finished image.
            m_bCaptureScreenshot = true;            
        }
    }

    // THis functions include postrender for determining if a screenshot should be captured
    // and captures if true.
    void OnPostRender() 
    {
        // Capture screenshot at end of frame and possibly label it
        if(m_bCaptureScreenshot)
        {
            // OnPostRender is only called on a GameObject that has a Camera, so this script must
            // stay on the camera.
            CaptureScreenshot();
        }
    }

    // Procedures for capturing a screenshot
    private void CaptureScreenshot()
    {
        // Starts true so the uniqueness loop runs at least once.
        bool bNameExists             = true;
        string sPictureFileName      = Path.Combine(m_sFolderPath, c_sProjectName + " " + c_sProjectVersion + " " + m_iScreenshotID + ".png");

        // Check if this name already exists.  If so, increment ID until unique ID exists.
        while(bNameExists)
        {
            // Set the file name's text again with appropriate increment
            sPictureFileName = Path.Combine(m_sFolderPath, c_sProjectName + " " + c_sProjectVersion + " " + m_iScreenshotID + ".png");

            // Does the file exist with this new file name?
            if(File.Exists(sPictureFileName))
            {
                // Skip IDs already on disk. If files 3 and 4 exist and the ID is 3, it ends at 5.
                m_iScreenshotID++;
                bNameExists = true;
            }
            // If not, we're free to go.
            else
            {
                bNameExists = false;
            }
        }
        

        // If there's a watermark, follow alternate, slightly more complex procedure
        if(m_bWatermarkScreenshot)
        {
            // Store the screenshot into a local Texture2D
            Texture2D ScreenCapture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
            // Reads the whole screen from the bottom-left corner into (0,0) of the texture.
            ScreenCapture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
            ScreenCapture.Apply();

            // Apply the watermarks
            ApplyWatermark(ScreenCapture, m_t2DIconWatermark, 8, Screen.height - m_t2DIconWatermark.height - 8, m_fIconOpacity);
            // Texture rows count from the bottom. The icon sits 8 px from the left and top edges;
            // the title sits flush with the bottom-right. Both watermarks must be assigned and fit
            // inside the screen, because ApplyWatermark does not clip.
            ApplyWatermark(ScreenCapture, m_t2DTitleWatermark, Screen.width - m_t2DTitleWatermark.width, 0, m_fTitleOpacity);


            // Call the PNG encoder.
            byte[] PNGImageData = ScreenCapture.EncodeToPNG();

            // Write the PNG to disk.
            File.WriteAllBytes(sPictureFileName, PNGImageData);

            // Delete the local Texture2D
            Object.Destroy(ScreenCapture);
        }
        // Or just capture a plain screenshot
        else
        {
            // This path writes the frame with no watermarks.
            Application.CaptureScreenshot(sPictureFileName);
        }
        
        // Output message to the console
        Debug.Log("Captured a screenshot!  ID number: " + m_iScreenshotID.ToString() + "\nFile is " + sPictureFileName);

        // Increment ID and save to player prefs.
        m_iScreenshotID++;
        // Saved after every capture so the next launch starts past this ID.
        PlayerPrefs.SetInt(c_szPlayerPrefsScreenshotKey, m_iScreenshotID);

        // Turn off the boolean flag.
        m_bCaptureScreenshot = false;        
    }
    
    // Applies a watermark to a host Texture2D
    private void ApplyWatermark(Texture2D a_HostTexture, Texture2D a_AppliedTexture, int a_XStartPos, int a_YStartPos, float a_Alpha)
    {
        // First, retrieve pixel information from both original texture files.
        Color[] ahOrigPixels = a_HostTexture.GetPixels();
        // GetPixels requires both textures to be CPU-readable. Both arrays are row-major, starting
        // from the bottom row.
        Color[] ahAppliedPixels = a_AppliedTexture.GetPixels();

        // Each pixel will use color lerping to apply the applied texture

        // For each pixel in the applied's selected range...
        for(int RowIndex = 0; RowIndex < a_AppliedTexture.height; RowIndex++)
        {
            // Host index = (y + row) * hostWidth + (x + column). For a 1920-wide host at start (8,
            // 1000), row 2, column 5 gives 1002*1920 + 13. The blend factor is watermark alpha
            // times opacity: alpha 1 with opacity 0.5 mixes half and half, and alpha 0 leaves the
            // pixel as it was.
            for(int ColumnIndex = 0; ColumnIndex < a_AppliedTexture.width; ColumnIndex++)
            {
                // Lerp color between original texture and applied texture pixels based on an alpha inflicted by applied texture
                // as well as the original opacity argument.
                ahOrigPixels[((a_YStartPos + RowIndex) * a_HostTexture.width) + (a_XStartPos + ColumnIndex)] = Color.Lerp(ahOrigPixels[((a_YStartPos + RowIndex) * a_HostTexture.width) + (a_XStartPos + ColumnIndex)], ahAppliedPixels[(RowIndex * a_AppliedTexture.width) + ColumnIndex], ahAppliedPixels[(RowIndex * a_AppliedTexture.width) + ColumnIndex].a * a_Alpha);
            }
        }

        // Apply the selected range as changed above.
        a_HostTexture.SetPixels(ahOrigPixels);
    }

    // Lateral movement of the camera toward the characters' average position,
    // kept within the camera borders.
    public void UpdateCameraPosition(Vector3 a_AveragePos, Rect a_ExtremePos)
    {
        // z is taken from the average as given; GameplayManager passes -10. The clamped target is
        // then approached by Lerp with deltaTime, moving that fraction of the remaining distance
        // each frame.
        Vector3 v3Dest = a_AveragePos;

        if(v3Dest.x < m_fXMinLimit)
        {
            v3Dest.x = m_fXMinLimit;
        }
        else if(v3Dest.x > m_fXMaxLimit)
        {
            v3Dest.x = m_fXMaxLimit;
        }

        // Vertical clamp; the same rule as x, against the y borders.
        if(v3Dest.y < m_fYMinLimit)
        {
            v3Dest.y = m_fYMinLimit;
        }
        else if(v3Dest.y > m_fYMaxLimit)
        {
            v3Dest.y = m_fYMaxLimit;
        }

        // Move the camera
        transform.position = Vector3.Lerp(transform.position, v3Dest, Time.deltaTime);
    }
}
