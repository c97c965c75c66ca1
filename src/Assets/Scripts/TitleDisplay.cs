/*
 * Plays the title intro, then runs the main menu. Update counts frames from Start: each sprite
 * letter slides from its starting x to m_fEndPos in turn, then the screen flashes white for one
 * more letter slot, and then m_bComplete switches on the menu. Any key skips the intro. After
 * that, vertical input from four pads moves a fractional cursor, Update rebuilds the highlighted
 * label with per-character size tags so it ripples, and OnGUI draws the four labels. Confirming
 * Battle or Credits loads that scene.
 */
using UnityEngine;

public class TitleDisplay : MonoBehaviour 
{
    /// <summary>
    /// The order must match m_sMenuOptions, because the rounded cursor is cast to this enum and
    /// OnGUI compares the enum as an int with the label index.
    /// </summary>
    public enum eTitleMenuSelection
    {
        eTMSBattle = 0,
        eTMSMrBishoninDojo,
        eTMSOptions,
        eTMSCredits,
    };
    /// <summary>
    /// Used for the cursor wrap and the label loop, so it must equal the number of enum entries and
    /// the number of strings in m_sMenuOptions.
    /// </summary>
    private const int               c_iNumMenuOptions = 4;
    /// <summary>
    /// Frames each letter takes to slide. With 10 letters, the slides end after frame 120 and the
    /// white flash lasts until frame 132.
    /// </summary>
    private const int               c_iLetterMoveLengthFrames = 12;
    /// <summary>
    /// Phase lag in frames between adjacent characters of the highlighted label, which makes the
    /// size wave travel along the word.
    /// </summary>
    private const int               c_iActiveSelectionSinSpacingMultiplier = 5;
    private const int               c_iActiveSelectionBaseFontSize = 18;
    private const int               c_iNumFramesLetterCompletion = 12;

    private const float             c_fInputDeadZone = 0.05f;
    private const float             c_fXAxisWidthMenuStartingPercent = 0.25f;
    private const float             c_fYAxisHeightMenuStartingPercent = 0.55f;
    private const float             c_fYAxisHeightMenuSpacingPercent = 0.075f;
    private const float             c_fMenuLabelWidth = 256.0f;
    private const float             c_fMenuLabelHeight = 32.0f;
    /// <summary>
    /// Cursor units per second at full deflection. At 60 fps, one pad fully tilted moves 4/60 ≈
    /// 0.067 per frame, about a quarter second per option.
    /// </summary>
    private const float             c_fMenuSensitivityMultiplier = 4.0f;
    private const float             c_fActiveSelectionModifyRangePercent = 0.5f;

    public GameObject[]             m_Letters;
    public Camera                   m_Camera;
    public GameObject               m_TitleBar;
    public GUIStyle                 m_GUIActiveSelection;
    public GUIStyle                 m_GUIInactiveSelection;
    public GameObject               m_CastPanelCarousel;
    /// <summary>
    /// Target local x for each letter. It needs at least as many entries as m_Letters.
    /// </summary>
    public float[]			        m_fEndPos;
    public AudioClip                m_SFXLetterClick;
    public AudioClip                m_SFXFlash;
    public AudioClip                m_SFXMenuUp;
    public AudioClip                m_SFXMenuDown;
    public AudioClip                m_SFXSelection;

    /// <summary>
    /// Set once, when the intro ends or is skipped, and never cleared. Update and OnGUI branch on
    /// it.
    /// </summary>
    private bool                    m_bComplete;
    private char[]                  m_szActiveString;
    /// <summary>
    /// Fractional menu cursor. Rounding it gives the selected option index.
    /// </summary>
    private float                   m_fMenuSelectionYAxis;
    private float[]			        m_fStartPos;
    private int                     m_iCurrentTick;
    /// <summary>
    /// Frame when the current highlight began. The ripple phase is measured from it, so each new
    /// selection restarts the wave.
    /// </summary>
    private int                     m_iActiveSelectionBeganTick;
    private int			            m_iStartTick;
    private string                  m_sActiveMenuString;
    private string[]                m_sMenuOptions;
    private eTitleMenuSelection     m_TitleMenuSelection;
    
    void Start () 
    {
        m_TitleMenuSelection = eTitleMenuSelection.eTMSBattle;
        m_iStartTick = Time.frameCount;
		m_fStartPos = new float[m_Letters.Length];
        m_szActiveString = new char[64];
        // Stays hidden until OnGUI sees m_bComplete.
        m_TitleBar.SetActive( false );
        m_fMenuSelectionYAxis = 0;
        m_iActiveSelectionBeganTick = 0;
        m_CastPanelCarousel.GetComponent<CastPanelCarousel>().setVisibility( false );

        m_sMenuOptions = new string[ c_iNumMenuOptions ];
        m_sMenuOptions[ 0 ] = "BATTLE";
        m_sMenuOptions[ 1 ] = "TRAINING  DOJO";
        m_sMenuOptions[ 2 ] = "OPTIONS";
        m_sMenuOptions[ 3 ] = "CREDITS";
        
		// Records each letter's starting x, which becomes the origin of its slide.
		for( int i = 0; i < m_fStartPos.Length; ++i )
			m_fStartPos[i] = m_Letters[ i ].transform.position.x;

        // Matches the initial Battle selection, so the first highlighted label is correct before
        // any input.
        m_szActiveString = m_sMenuOptions[0].ToCharArray();
    }
    
    void Update()
    {
        m_iCurrentTick = Time.frameCount;
        if( m_bComplete )
        {
            ReadInputPostMovement();
            m_sActiveMenuString = string.Empty;
            for( int i = 0; i < m_szActiveString.Length; ++i )
            {
                // The size is 18 + (int)(9·sin((t − began − 5i)/45·π)), giving a 90-frame period
                // and sizes from 9 to 27. On the first frame, character 0 is size 18 and character
                // 1 gets phase −5, so 9·sin(−π/9) ≈ −3.08, which truncates to −3 and gives size
                // 15.
                m_sActiveMenuString += "<size=" + (c_iActiveSelectionBaseFontSize + (int)(9.0f*Mathf.Sin( ( m_iCurrentTick - m_iActiveSelectionBeganTick - ( i * c_iActiveSelectionSinSpacingMultiplier ) ) / 45.0f * Mathf.PI ))).ToString() + ">" + m_szActiveString[i] + "</size>";
            }
        }
        else
        {
            // Every letter's slide slot has passed, so letters are snapped to their end and hidden
            // while the background is white.
            if( m_iCurrentTick - m_iStartTick > c_iLetterMoveLengthFrames * m_Letters.Length )
            {
			    for( int i = 0; i < m_fStartPos.Length; ++i)
			    {
				    m_Letters[i].transform.localPosition = new Vector3( m_fEndPos[i], m_Letters[i].transform.localPosition.y, m_Letters[i].transform.localPosition.z );
				    m_Letters[i].GetComponent<SpriteRenderer>().enabled = false;
			    }
                // The white flash lasts one more letter slot before the menu appears.
                if( m_iCurrentTick - m_iStartTick > c_iLetterMoveLengthFrames * m_Letters.Length + c_iLetterMoveLengthFrames ) //just waiting to finish
                {
                    // Restarts the source only if the flash clip isn't already loaded.
                    if( GetComponent<AudioSource>().clip != m_SFXFlash ) //all letters are flashed
                    {
                        GetComponent<AudioSource>().Stop();
                        GetComponent<AudioSource>().clip = m_SFXFlash;
                        GetComponent<AudioSource>().Play();
                    }
                    m_Camera.backgroundColor = Color.black;
                    m_iActiveSelectionBeganTick = Time.frameCount;
                    m_CastPanelCarousel.GetComponent<CastPanelCarousel>().setVisibility( true );

                    for( int i = 0; i < m_fStartPos.Length; ++i )
                        m_Letters[ i ].GetComponent<SpriteRenderer>().enabled = true;
                    m_bComplete = true;
                }
                else
                {
                    m_Camera.backgroundColor = Color.white;
                }
            }
            else
            {
                int iLetterMovementTicker = 0;
                // The moving letter is elapsed / 12. For example, at elapsed 30 letter 2 moves, at
                // (30 % 12) / 12 = 0.5 of the way to its end.
                int iIdentifiedLetter = ( m_iCurrentTick - m_iStartTick ) / c_iLetterMoveLengthFrames;
                // Clamps the index at elapsed exactly 12 × letter count, where the check above it
                // is not yet true.
                if( iIdentifiedLetter > m_Letters.Length - 1 )
                    iIdentifiedLetter = m_Letters.Length - 1;

                // Letters before the moving one are pinned at their end positions. Later letters
                // are left where they are.
                for(; iLetterMovementTicker <= iIdentifiedLetter; ++iLetterMovementTicker)
                {
                    if( iLetterMovementTicker == iIdentifiedLetter ) //active letter
                    {
                        m_Letters[ iLetterMovementTicker].transform.localPosition = new Vector3( Mathf.Lerp( m_fStartPos[iLetterMovementTicker], m_fEndPos[iLetterMovementTicker], ( m_iCurrentTick - m_iStartTick ) % c_iLetterMoveLengthFrames / (float)(c_iLetterMoveLengthFrames) ),
		                	                                                                    m_Letters[ iLetterMovementTicker ].transform.localPosition.y, m_Letters[ iLetterMovementTicker ].transform.localPosition.z );
                    }
                    else //previous letters
                    {
                        m_Letters[ iLetterMovementTicker ].transform.localPosition = new Vector3( m_fEndPos[ iLetterMovementTicker ],
		                                                                                  m_Letters[ iLetterMovementTicker ].transform.localPosition.y, m_Letters[ iLetterMovementTicker ].transform.localPosition.z );
                    }
			    }
                // The skip jumps straight to the menu: it has no white flash and no flash sound,
                // and letters stay visible because their sprites were never disabled.
                if( Input.anyKey )
                {
				    for(int i = 0; i < m_fStartPos.Length; ++i)
					    m_Letters[i].transform.localPosition = new Vector3( m_fEndPos[i], m_Letters[i].transform.localPosition.y, m_Letters[i].transform.localPosition.z );

                    m_iActiveSelectionBeganTick = Time.frameCount;
                    m_Camera.backgroundColor = Color.black;
                    m_CastPanelCarousel.GetComponent<CastPanelCarousel>().setVisibility( true );
                    m_bComplete = true;
                }
                else if( ( m_iCurrentTick - m_iStartTick ) % c_iLetterMoveLengthFrames == ( c_iLetterMoveLengthFrames - 1 ) 
                    && m_iCurrentTick > m_iStartTick )
                {
                    GetComponent<AudioSource>().Stop();
                    GetComponent<AudioSource>().clip = m_SFXLetterClick;
                    GetComponent<AudioSource>().Play();
                }
            }
        }
    }

    /// <summary>
    /// Runs only after the intro. It moves the cursor, updates the selection with its sound and
    /// ripple restart, then checks confirmation every frame whether or not the cursor moved.
    /// </summary>
    private void ReadInputPostMovement()
    {
        float fVerticalAxis = 0f;
        fVerticalAxis = ReadInputYAxisMovement();
        // The dead zone is tested against the already time-scaled sum. At 60 fps, one pad must
        // give a raw value of about 0.75 or more to pass 0.05.
        if( fVerticalAxis <= -c_fInputDeadZone || fVerticalAxis >= c_fInputDeadZone )
        {
            m_fMenuSelectionYAxis += fVerticalAxis;
            eTitleMenuSelection OldSelection = m_TitleMenuSelection;
            // A cursor below 0 gets 4 added, and one above 3.5 gets 4 taken away, so rounding
            // wraps. For example, 3.45 + 0.067 = 3.517 becomes −0.483, which rounds to 0 (Battle).
            if( m_fMenuSelectionYAxis < 0.0f )
                m_fMenuSelectionYAxis += c_iNumMenuOptions;
            if( m_fMenuSelectionYAxis > c_iNumMenuOptions - 0.5f )
                m_fMenuSelectionYAxis -= c_iNumMenuOptions;
            m_TitleMenuSelection = (eTitleMenuSelection)Mathf.RoundToInt( m_fMenuSelectionYAxis );

            // Work is done only when the rounded index changes, not on every fractional move.
            if( OldSelection != m_TitleMenuSelection )
            {
                m_szActiveString = m_sMenuOptions[ Mathf.RoundToInt( m_fMenuSelectionYAxis ) ].ToCharArray();
                GetComponent<AudioSource>().Stop();
                // A positive movement comes from a negative raw axis and raises the index. Larger
                // indices are drawn lower on screen, so it plays the down sound.
                if( fVerticalAxis > 0 )
                {
                    GetComponent<AudioSource>().clip = m_SFXMenuDown;
                }
                else
                {
                    GetComponent<AudioSource>().clip = m_SFXMenuUp;
                }
                GetComponent<AudioSource>().Play();
                m_iActiveSelectionBeganTick = Time.frameCount;
            }
        }
        if( ReadInputConfirmationCycle() )
        {
            GetComponent<AudioSource>().Stop();
            switch( m_TitleMenuSelection )
            {
                case eTitleMenuSelection.eTMSBattle:
                    GetComponent<AudioSource>().clip = m_SFXSelection;
                    GetComponent<AudioSource>().Play();
                    // Loads by scene name, so a scene with this exact name must be in the build.
                    Application.LoadLevel( "FreePlay_Selection" );
                    break;
                case eTitleMenuSelection.eTMSCredits:
                    GetComponent<AudioSource>().clip = m_SFXSelection;
                    GetComponent<AudioSource>().Play();
                    Application.LoadLevel( "Credits" );
                    break;
                
                // Training Dojo and Options only log a message.
                default:
                    Debug.Log("Menu option is not available yet");
                    break;
            }
        }
    }

    /// <summary>
    /// Sums the four pads' vertical axes, each with its own dead zone, scaled by frame time and
    /// sensitivity. Pads pushing the same way add up, so two pads move the cursor twice as fast.
    /// The sign is flipped, so a positive raw value lowers the index.
    /// </summary>
    private float ReadInputYAxisMovement()
    {
        float fRawInput = 0.0f;
        float fMovementReturn = 0.0f;

        fRawInput = Input.GetAxisRaw( "P1 Vertical" );
	    if( fRawInput <= -c_fInputDeadZone || fRawInput >= c_fInputDeadZone )
            fMovementReturn += -fRawInput * Time.deltaTime * c_fMenuSensitivityMultiplier;

        fRawInput = Input.GetAxisRaw( "P2 Vertical" );
	    if( fRawInput <= -c_fInputDeadZone || fRawInput >= c_fInputDeadZone )
            fMovementReturn += -fRawInput * Time.deltaTime * c_fMenuSensitivityMultiplier;
        
        fRawInput = Input.GetAxisRaw( "P3 Vertical" );
	    if( fRawInput <= -c_fInputDeadZone || fRawInput >= c_fInputDeadZone )
            fMovementReturn += -fRawInput * Time.deltaTime * c_fMenuSensitivityMultiplier;

        fRawInput = Input.GetAxisRaw( "P4 Vertical" );
	    if( fRawInput <= -c_fInputDeadZone || fRawInput >= c_fInputDeadZone )
            fMovementReturn += -fRawInput * Time.deltaTime * c_fMenuSensitivityMultiplier;

        return fMovementReturn;
    }

    /// <summary>
    /// GetButtonDown is true only on the frame a button is pressed, so holding Attack confirms
    /// once. Any of the four pads can confirm.
    /// </summary>
    private bool ReadInputConfirmationCycle()
    {
        if( Input.GetButtonDown( "P1 Attack" ) )
            return true;
        if( Input.GetButtonDown( "P2 Attack" ) )
            return true;
        if( Input.GetButtonDown( "P3 Attack" ) )
            return true;
        if( Input.GetButtonDown( "P4 Attack" ) )
            return true;

        return false;
    }

    /// <summary>
    /// Labels sit at 25% of the screen width and at 55% + 7.5%·i of the height, at a fixed 256×32
    /// pixels. On a 1080-pixel-high screen, label 3 is at y ≈ 837.
    /// </summary>
    void OnGUI()
    {
        if( m_bComplete )
        {
            m_TitleBar.SetActive( true );
            for( int i = 0; i < c_iNumMenuOptions; ++i )
            {
                if(  (int)m_TitleMenuSelection == i )
                {
                    // The highlighted option uses the rippling string built in Update, not its
                    // plain text.
                    GUI.Label( new Rect( Screen.width * c_fXAxisWidthMenuStartingPercent, Screen.height * ( c_fYAxisHeightMenuStartingPercent + c_fYAxisHeightMenuSpacingPercent * i ), c_fMenuLabelWidth, c_fMenuLabelHeight ), m_sActiveMenuString, m_GUIActiveSelection );
                }
                else
                {
                    GUI.Label( new Rect( Screen.width * c_fXAxisWidthMenuStartingPercent, Screen.height * ( c_fYAxisHeightMenuStartingPercent + c_fYAxisHeightMenuSpacingPercent * i ), c_fMenuLabelWidth, c_fMenuLabelHeight ), m_sMenuOptions[ i ], m_GUIInactiveSelection );
                }
            }
        }
        else
        {
            m_TitleBar.SetActive( false );
        }
    }
}
