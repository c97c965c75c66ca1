/*
 * Runs a short pre-battle intro scene. It reads the player setup from a PlayerSlotObject, building
 * a default four-player one if none exists, loads a quote table from a file in the working
 * directory, and sets the stage background. Start packs the active slots together and picks a
 * two-, three- or four-player layout; that layout's initializer spawns character cards off screen,
 * sets their start and end positions, textures, offsets and mirroring, and fetches one quote per
 * character about another. Update slides the cards in over 30 frames counted from the end of
 * Start, plays a click once, and loads the next scene after 345 frames. OnGUI draws quotes and
 * names only after the slide ends.
 */
using UnityEngine;
using System.IO;

public class F4AManager : MonoBehaviour {

	private const int c_iSceneLengthInFrames = 345; //Extra 15 frames at the end to allow staring at the completed scene.
	private const int c_iNumFramesMoving = 30; //Place the character on screen in about 1/2 second.
	private const string c_sDataFolder = "Sysdt";
	private const string c_sPreBattleQuote = "pbsuq.xml";
	private const string c_sPostsceedingScene = "Gameplay";

	/// <summary>
	/// Card prefabs for the two-, three- and four-player layouts; the initializer for the chosen
	/// count clones one of them per player.
	/// </summary>
	public GameObject m_pF2Player;
	public GameObject m_pF3Player;
	public GameObject m_pF4Player;
	/// <summary>
	/// Holds the prefab until Awake, then the scene instance cloned from it, so LoadBackgroundImage
	/// changes the instance's sprite rather than the prefab.
	/// </summary>
	public GameObject m_pFBackground;

	public AudioClip m_SFXClick;

	public GUIStyle m_GS2PStyle;
	public GUIStyle m_GS3PStyle;
	public GUIStyle m_GS4PStyle;

	/// <summary>
	/// Parallel arrays that the chosen initializer creates at the player count; index i in each
	/// refers to the same packed player, and Update and OnGUI index them without checks.
	/// </summary>
	private GameObject[] m_ActiveDisplayObjects;
	private Vector3[] m_v3GOStartingPos;
	private Vector3[] m_v3GOEndingPos;
	private Vector2[] m_v2DisplayNamePos;
	/// <summary>
	/// Created with four entries in Awake; Start fills only the first m_iPlayerCount, in slot
	/// order.
	/// </summary>
	private PlayerSlot.eCMChar[] m_ActiveCharArray;
	private string[] m_sQuoteStrings;
	private string[] m_sNameDisplayStrings;
	/// <summary>
	/// Ensures the click sound starts only once, on the first Update after the slide-in period.
	/// </summary>
	private bool m_bClickPlayed;
	private int m_iPlayerCount;
	/// <summary>
	/// Time.frameCount taken at the end of Start; all timing in Update and OnGUI is measured from
	/// it.
	/// </summary>
	private int m_iBeginTick;
	private int m_iCurrentTick;

	private PlayerSlot.PlayerSlotObject m_PSO;
	private OoBQuoteReader m_QuoteReader;

	private void Awake() {

		m_ActiveCharArray = new PlayerSlot.eCMChar[4];

		m_QuoteReader = new OoBQuoteReader();

		// Replaces the prefab reference with the spawned instance at the origin;
		// LoadBackgroundImage in Start relies on this swap having happened.
		m_pFBackground = (GameObject)Instantiate(m_pFBackground, new Vector3(0,0,0), Quaternion.identity);

		m_PSO = null;
		m_PSO = (PlayerSlot.PlayerSlotObject)FindObjectOfType(typeof(PlayerSlot.PlayerSlotObject));

		// With no slot object in the scene, a persistent one is built with four active
		// player-controlled slots and a fixed stage, so the rest of the scene has data to read.
		if (m_PSO == null)
		{
			GameObject temp = new GameObject("Player Slot Object");
			DontDestroyOnLoad(temp);
			m_PSO = temp.AddComponent<PlayerSlot.PlayerSlotObject>();

			m_PSO.Initialize();
			m_PSO.setActiveStatus(0, true);
			m_PSO.setCharacter(0, PlayerSlot.eCMChar.eCMCDrake);
			m_PSO.setInput(0, PlayerSlot.eCMInput.eCMIPlayer);
			m_PSO.setActiveStatus(1, true);
			m_PSO.setCharacter(1, PlayerSlot.eCMChar.eCMCNekuen);
			m_PSO.setInput(1, PlayerSlot.eCMInput.eCMIPlayer);
			m_PSO.setActiveStatus(2, true);
			m_PSO.setCharacter(2, PlayerSlot.eCMChar.eCMCHina);
			m_PSO.setInput(2, PlayerSlot.eCMInput.eCMIPlayer);
			m_PSO.setActiveStatus(3, true);
			m_PSO.setCharacter(3, PlayerSlot.eCMChar.eCMCMiroi);
			m_PSO.setInput(3, PlayerSlot.eCMInput.eCMIPlayer);
			m_PSO.setStage(PlayerSlot.eStage.eSKaizenHonden);
		}

		// The quote file path is the current working directory plus the data folder plus the file
		// name, so it depends on where the process was started, not on the asset folders.
		string sDataPath = Path.Combine(Directory.GetCurrentDirectory(), c_sDataFolder);
		sDataPath = Path.Combine(sDataPath, c_sPreBattleQuote);

		m_QuoteReader.DeserializeItemValueFromFile(sDataPath);
	}

	// Use this for initialization
	void Start () {
		
		// Sized for four so that packing never overruns it; slots beyond the player count stay
		// null.
		m_sNameDisplayStrings = new string[4];

		// Runs before player packing, so it relies only on the stage stored in the slot object.
		// Its return value is not checked, so a missing background only logs.
		LoadBackgroundImage();
		
		// Find out who participated in the battle
		m_iPlayerCount = 0;
		// Packs active slots into consecutive indexes. For example, if only slots 1 and 3 are
		// active, they become entries 0 and 1 and the count is 2.
		for (int i = 0; i < 4; i++) {
			if (m_PSO.getActiveStatus (i)) {
				m_ActiveCharArray [m_iPlayerCount] = m_PSO.getCharacter (i);
				m_sNameDisplayStrings [m_iPlayerCount] = m_PSO.getProfileName (i);
				// When the profile name is empty, the character's display string is used instead,
				// and eCMCZieque gets a leading apostrophe.
				if (m_sNameDisplayStrings [m_iPlayerCount] == string.Empty) {
					if (m_PSO.getCharacter (i) == PlayerSlot.eCMChar.eCMCZieque) {
						m_sNameDisplayStrings [m_iPlayerCount] = "'" + m_PSO.ConvertCharToString (m_PSO.getCharacter (i));
					} else {
						m_sNameDisplayStrings [m_iPlayerCount] = m_PSO.ConvertCharToString (m_PSO.getCharacter (i));
					}
				}
				m_iPlayerCount++;
			}
		}

		// Any count other than 2 or 3, including 0 or 1, takes the four-player layout, which reads
		// all four entries of m_ActiveCharArray.
		if (m_iPlayerCount == 2) {
			InitializeFor2Players ();
		} else if (m_iPlayerCount == 3) {
			InitializeFor3Players();
		} else {
			InitializeFor4Players();
		}

		// Forces a full garbage collection once setup allocations are done, before the frame count
		// for the animation begins.
		System.GC.Collect();

		// Taken last so the slide timing starts after spawning, texture loading and the
		// collection.
		m_iBeginTick = Time.frameCount;

	}
	
	// Update is called once per frame
	void Update () {

		m_iCurrentTick = Time.frameCount;

		// Covers frames begin through begin+29. The interpolation factor is (current+1-begin)/30,
		// so a card is 1/30 of the way on the first frame and exactly at its end position when the
		// factor reaches 30/30.
		if (m_iCurrentTick < c_iNumFramesMoving + m_iBeginTick) {

			for (int i = 0; i < m_ActiveDisplayObjects.Length; i++) {
				m_ActiveDisplayObjects [i].transform.position = Vector3.Lerp (m_v3GOStartingPos [i], m_v3GOEndingPos [i], (m_iCurrentTick + 1 - m_iBeginTick) / (float)c_iNumFramesMoving);
			}
		} else if (!m_bClickPlayed) {
			GetComponent<AudioSource>().clip = m_SFXClick;
			GetComponent<AudioSource>().Play();
			m_bClickPlayed = true;
		}

		// Once 345 frames have passed since Start, the next scene is requested. This check is
		// independent of the slide and click branches above.
		if (m_iCurrentTick >= c_iSceneLengthInFrames + m_iBeginTick)
		{
			Application.LoadLevel(c_sPostsceedingScene);
		}
	
	}

	void OnGUI() {

		// Uses the same frame threshold as the end of the slide in Update, so quotes appear only
		// once the cards have stopped.
		if (m_iCurrentTick >= m_iBeginTick + c_iNumFramesMoving) {

			// Mirrors the branch in Start, so the default case also covers counts other than 2 or
			// 3.
			switch (m_iPlayerCount) {

			case 2:
				Display2PlayerQuotes ();
				break;
			case 3:
				Display3PlayerQuotes();
				break;
			default:
				Display4PlayerQuotes();
				break;

			}
		}
	}

	private void Display2PlayerQuotes()
	{
		// The length guard keeps the two fixed indexes below within the quote array.
		if (m_sQuoteStrings.Length >= 2) {
			
			// The three styles are shared by every box, so the text color must be set again before
			// each character's boxes are drawn.
			m_GS2PStyle.normal.textColor = m_PSO.getCharFontColor(m_ActiveCharArray[0]);
			// The top quote spans 60% of the width, centered with a 20% margin on each side, and
			// starts at 10% of the height. The second quote below starts at 65%.
			Rect displayQuote0Rect = new Rect (Screen.width * 0.20f, Screen.height * 0.10f, Screen.width * 0.6f, Screen.height * 0.25f);
			// Each rectangle is drawn twice: first empty with the default skin as a backdrop, then
			// with the text in the player style on top.
			GUI.Box (displayQuote0Rect, string.Empty);
			GUI.Box (displayQuote0Rect, m_sQuoteStrings [0], m_GS2PStyle);
			// Name box positions come from InitializeFor2Players, computed from the screen size at
			// that time, while the box sizes here use the current screen size.
			Rect displayName0Rect = new Rect (m_v2DisplayNamePos [0].x, m_v2DisplayNamePos [0].y, Screen.width * 0.2875f, Screen.height * 0.0975f);
			GUI.Box (displayName0Rect, string.Empty);
			GUI.Box (displayName0Rect, m_sNameDisplayStrings [0], m_GS2PStyle);

			m_GS2PStyle.normal.textColor = m_PSO.getCharFontColor(m_ActiveCharArray[1]);
			Rect displayQuote1Rect = new Rect (Screen.width * 0.20f, Screen.height * 0.65f, Screen.width * 0.6f, Screen.height * 0.25f);
			GUI.Box (displayQuote1Rect, string.Empty);
			GUI.Box (displayQuote1Rect, m_sQuoteStrings [1], m_GS2PStyle);
			Rect displayName1Rect = new Rect (m_v2DisplayNamePos [1].x, m_v2DisplayNamePos [1].y, Screen.width * 0.2875f, Screen.height * 0.0975f);
			GUI.Box (displayName1Rect, string.Empty);
			GUI.Box (displayName1Rect, m_sNameDisplayStrings [1], m_GS2PStyle);

		}
	}

	private void Display3PlayerQuotes()
	{

		if (m_sQuoteStrings.Length >= 3) {
			for (int i = 0; i < 3; i++) {

				m_GS3PStyle.normal.textColor = m_PSO.getCharFontColor (m_ActiveCharArray [i]);
					// Quotes stagger diagonally. For i=0,1,2 the left edge is 0%, 25% and 50% of
					// the width and the top is 15%, 43.125% and 71.25% of the height, each box
					// half the width and a quarter of the height.
					Rect displayQuoteRect = new Rect (Screen.width * (0.25f * i), Screen.height * (0.15f + i * 0.28125f), Screen.width * 0.5f, Screen.height * 0.25f);
					GUI.Box (displayQuoteRect, string.Empty);
					GUI.Box (displayQuoteRect, m_sQuoteStrings [i], m_GS3PStyle);
				Rect displayNameRect = new Rect (m_v2DisplayNamePos [i].x, m_v2DisplayNamePos [i].y, Screen.width * 0.275f, Screen.height * 0.0975f);
					GUI.Box (displayNameRect, string.Empty);
					GUI.Box (displayNameRect, m_sNameDisplayStrings [i], m_GS3PStyle);
			}
		}
	}

	private void Display4PlayerQuotes()
	{
		// Same guard as the other layouts: all four quote entries must exist.
		if (m_sQuoteStrings.Length > 3) {
			for (int i = 0; i < 4; i++) {
				
				m_GS4PStyle.normal.textColor = m_PSO.getCharFontColor (m_ActiveCharArray [i]);
				// A negative ending x means the card ends on the left, so its quote box goes on
				// the right, from 40% of the width to the screen edge. Otherwise the box starts
				// 2.5% in from the left.
				if (m_v3GOEndingPos [i].x < 0) {
					// Rows start at 2.5%, 27.5%, 52.5% and 77.5% of the height, each 20% tall.
					Rect displayQuoteRect = new Rect (Screen.width * 0.40f, Screen.height * (0.025f + i * 0.25f), Screen.width * 0.6f, Screen.height * 0.2f);
					GUI.Box (displayQuoteRect, string.Empty);
					GUI.Box (displayQuoteRect, m_sQuoteStrings [i], m_GS4PStyle);
				} else {
					Rect displayQuoteRect = new Rect (Screen.width * 0.025f, Screen.height * (0.025f + i * 0.25f), Screen.width * 0.6f, Screen.height * 0.2f);
					GUI.Box (displayQuoteRect, string.Empty);
					GUI.Box (displayQuoteRect, m_sQuoteStrings [i], m_GS4PStyle);
				}
				Rect displayNameRect = new Rect (m_v2DisplayNamePos [i].x, m_v2DisplayNamePos [i].y, Screen.width * 0.275f, Screen.height * 0.09375f);
				GUI.Box (displayNameRect, string.Empty);
				GUI.Box (displayNameRect, m_sNameDisplayStrings [i], m_GS4PStyle);
			}
		}

	}

	/// <summary>
	/// Only replaces the held reference. Start and the initializers read whichever object is held
	/// when they run.
	/// </summary>
	void ReceivePSO(PlayerSlot.PlayerSlotObject a_PSO) {
		m_PSO = a_PSO;
	}
	private bool LoadBackgroundImage()
	{
		if (m_pFBackground == null) {
			Debug.Log ("Background object lost.  Aborting!");
			return false;
		}
		if (m_PSO == null) {
			Debug.Log ("PSO object lost.  Aborting loading background.");
			return false;
		}
		// The sprite is loaded from Resources under _StageSelection by the stage's string name; it
		// needs the background instance to carry a SpriteRenderer.
		m_pFBackground.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("_StageSelection/" + m_PSO.getStringOfCurrentStage ());
		
		return true;

	}

	private void InitializeFor2Players () {

		m_ActiveDisplayObjects = new GameObject[2];
		m_v3GOStartingPos = new Vector3[2];
		m_v3GOEndingPos = new Vector3[2];
		m_sQuoteStrings = new string[2];
		m_v2DisplayNamePos = new Vector2[2];

		// Both cards spawn off screen at x = ±24 and slide horizontally toward the center.
		m_ActiveDisplayObjects [0] = (GameObject)Instantiate(m_pF2Player, new Vector3 (-24.0f, 0.0f, 0.0f), Quaternion.identity);
		m_ActiveDisplayObjects [1] = (GameObject)Instantiate(m_pF2Player, new Vector3 (24.0f, 0.0f, 0.0f), Quaternion.identity);

		// At exactly 800 pixels wide the start x widens to ±28.5; at 600 pixels high both cards
		// move down to y = -1.5. The two-argument Vector3 sets z to 0.
		if ((Screen.width > 640) && (Screen.width == 800)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (-28.5f, m_ActiveDisplayObjects [0].transform.position.y);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (28.5f, m_ActiveDisplayObjects [1].transform.position.y);
		}

		if ((Screen.height > 480) && (Screen.height == 600)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (m_ActiveDisplayObjects [0].transform.position.x, -1.5f);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (m_ActiveDisplayObjects [1].transform.position.x, -1.5f);
		}

		for (int i = 0; i < 2; i++) {

			// The start position is recorded only after the resolution adjustments, so the slide
			// begins from the adjusted spot.
			m_v3GOStartingPos [i] = m_ActiveDisplayObjects [i].transform.position;
			// The texture is loaded from _Sprites/_CharSelection by the character's string name
			// with a _b suffix. The offset moves where the material samples that texture, and the
			// facing multiplier can mirror the card on x.
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.mainTexture = Resources.Load ("_Sprites/_CharSelection/" + m_PSO.ConvertCharToString (m_ActiveCharArray [i]) + "_b") as Texture2D;
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", get2PlayerImageOffset(m_ActiveCharArray[i]));
			m_ActiveDisplayObjects[i].transform.rotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
			m_ActiveDisplayObjects[i].transform.localScale = new Vector3 (m_ActiveDisplayObjects [i].transform.localScale.x * getFaceRightMultiplier (m_ActiveCharArray [i]), m_ActiveDisplayObjects [i].transform.localScale.y, m_ActiveDisplayObjects [i].transform.localScale.z);
		}
			
		// End x is ±7.5, or ±9 at 800 wide; end y matches the start y adjustment, so the motion is
		// purely horizontal.
		m_v3GOEndingPos [0] = new Vector3 (-7.5f, 0.0f, 0.0f);
		m_v3GOEndingPos [1] = new Vector3 (7.5f, 0.0f, 0.0f);

		if ((Screen.width > 640) && (Screen.width == 800)) {
			m_v3GOEndingPos [0].x = -9.0f;
			m_v3GOEndingPos [1].x = 9.0f;
		}

		if ((Screen.height > 480) && (Screen.height == 600)) {
			m_v3GOEndingPos [0].y = -1.5f;
			m_v3GOEndingPos [1].y = -1.5f;
		}
		// The right-hand card is mirrored again after its facing multiplier, so a character facing
		// one way on the left faces the other way on the right.
		m_ActiveDisplayObjects [1].transform.localScale = new Vector3 (m_ActiveDisplayObjects [1].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [1].transform.localScale.y, m_ActiveDisplayObjects [1].transform.localScale.z);

		// Generate Quotes
		m_sQuoteStrings[0] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[0], m_ActiveCharArray[1]);
		m_sQuoteStrings[1] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[1], m_ActiveCharArray[0]);
		// One name box sits at the top left and the other at the bottom right, near their quote
		// boxes.
		m_v2DisplayNamePos [0] = new Vector2 (Screen.width * 0.0125f, Screen.height * 0.00625f);
		m_v2DisplayNamePos [1] = new Vector2 (Screen.width * 0.70f, Screen.height * 0.900f);

	}

	private void InitializeFor3Players () {

		m_ActiveDisplayObjects = new GameObject[3];
		m_v3GOStartingPos = new Vector3[3];
		m_v3GOEndingPos = new Vector3[3];
		m_sQuoteStrings = new string[3];
		m_v2DisplayNamePos = new Vector2[3];

		// The integer overload of Random.Range excludes its upper bound, so the result is 1 to 9;
		// values 1 to 5 take the first formation and 6 to 9 the second.
		int iFormationPosition = Random.Range(1, 10);

		//Randomizes the form of moving in
		if (iFormationPosition <= 5)
		{
			// The outer cards come from above (y 18) and the middle card from below (y -18); the
			// other branch reverses this.
			m_ActiveDisplayObjects [0] = (GameObject)Instantiate(m_pF3Player, new Vector3 (-8.125f, 18.0f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [1] = (GameObject)Instantiate(m_pF3Player, new Vector3 (0.0f, -18.0f, 0.0f ), Quaternion.identity);
			m_ActiveDisplayObjects [2] = (GameObject)Instantiate(m_pF3Player, new Vector3 (8.125f, 18.0f, 0.0f), Quaternion.identity);
		}
		else
		{
			m_ActiveDisplayObjects [0] = (GameObject)Instantiate(m_pF3Player, new Vector3 (-8.125f, -18.0f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [1] = (GameObject)Instantiate(m_pF3Player, new Vector3 (0.0f, 18.0f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [2] = (GameObject)Instantiate(m_pF3Player, new Vector3 (8.125f, -18.0f, 0.0f), Quaternion.identity);
		}

		// 800x600 found to be undersized display when performing calculations.
		if ((Screen.width > 640) && (Screen.width == 800)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (-10f, m_ActiveDisplayObjects [0].transform.position.y);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (0.0f, m_ActiveDisplayObjects [1].transform.position.y);
			m_ActiveDisplayObjects [2].transform.position = new Vector3 (10f, m_ActiveDisplayObjects [2].transform.position.y);
		}

		if ((Screen.height > 480) && (Screen.height == 600)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (m_ActiveDisplayObjects [0].transform.position.x, m_ActiveDisplayObjects [0].transform.position.y * 1.25f);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (m_ActiveDisplayObjects [1].transform.position.x, m_ActiveDisplayObjects [1].transform.position.y * 1.25f);
			m_ActiveDisplayObjects [2].transform.position = new Vector3 (m_ActiveDisplayObjects [2].transform.position.x, m_ActiveDisplayObjects [2].transform.position.y * 1.25f);
		}
		for (int i = 0; i < 3; i++) {
			
			m_v3GOStartingPos [i] = m_ActiveDisplayObjects [i].transform.position;
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.mainTexture = Resources.Load ("_Sprites/_CharSelection/" + m_PSO.ConvertCharToString (m_ActiveCharArray [i]) + "_b") as Texture2D;
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", get3PlayerImageOffset(m_ActiveCharArray[i]));

			// The end position keeps the start x and sets y to 0, so each card slides only
			// vertically to the center row.
			m_v3GOEndingPos [i] = new Vector3(m_v3GOStartingPos[i].x, 0.0f, 0.0f);
			m_ActiveDisplayObjects[i].transform.rotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
			// These resolution cases overwrite the prefab's scale on x and y, or on y and z,
			// before the facing multiplier is applied, so at those sizes the multiplier acts on
			// the new values.
			if ((Screen.width > 640) && (Screen.width == 800)) {
				m_ActiveDisplayObjects[i].transform.localScale = new Vector3(-1.0f, -1.0f, m_ActiveDisplayObjects[i].transform.localScale.z);
			}

			if ((Screen.height > 480) && (Screen.height == 600)) {
				m_ActiveDisplayObjects[i].transform.localScale = new Vector3(m_ActiveDisplayObjects[i].transform.localScale.x, -1.0f, 2.0f);
			}
			m_ActiveDisplayObjects [i].transform.localScale = new Vector3 (m_ActiveDisplayObjects [i].transform.localScale.x * getFaceRightMultiplier (m_ActiveCharArray [i]), m_ActiveDisplayObjects [i].transform.localScale.y, m_ActiveDisplayObjects [i].transform.localScale.z);
		}
			
		// On an even roll (2, 4, 6 or 8) the middle card is mirrored. The right card is always
		// mirrored after its facing multiplier.
		if (iFormationPosition % 2 == 0)
		{
			m_ActiveDisplayObjects[1].transform.localScale = new Vector3 (m_ActiveDisplayObjects [1].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [1].transform.localScale.y, m_ActiveDisplayObjects [1].transform.localScale.z);
		}			
		m_ActiveDisplayObjects [2].transform.localScale = new Vector3 (m_ActiveDisplayObjects [2].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [2].transform.localScale.y, m_ActiveDisplayObjects [2].transform.localScale.z);
			
		// Quotes form a cycle: 0 about 1, 1 about 2, and 2 about 0, so each character is addressed
		// once.
		m_sQuoteStrings[0] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[0], m_ActiveCharArray[1]);
		m_sQuoteStrings[1] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[1], m_ActiveCharArray[2]);
		m_sQuoteStrings[2] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[2], m_ActiveCharArray[0]);
		// All three name boxes sit on one line at 2.5% of the height, near the left, middle and
		// right.
		m_v2DisplayNamePos [0] = new Vector2 (Screen.width * 0.01f, Screen.height * 0.025f);
		m_v2DisplayNamePos [1] = new Vector2 (Screen.width * 0.3625f, Screen.height * 0.025f);
		m_v2DisplayNamePos [2] = new Vector2 (Screen.width * 0.7175f, Screen.height * 0.025f);

	}

	private void InitializeFor4Players () {

		m_ActiveDisplayObjects = new GameObject[4];
		m_v3GOStartingPos = new Vector3[4];
		m_v3GOEndingPos = new Vector3[4];
		m_sQuoteStrings = new string[4];
		m_v2DisplayNamePos = new Vector2[4];

		// Same roll as the three-player layout: 1 to 5 selects the first formation and 6 to 9 the
		// second.
		int iFormationPosition = Random.Range(1, 10);

		//Randomizes the form of moving in
		if (iFormationPosition <= 5)
		{
			// Cards alternate sides by row: in this formation rows 0 and 2 enter from the right (x
			// 16) and rows 1 and 3 from the left. The other branch mirrors the sides.
			m_ActiveDisplayObjects [0] = (GameObject)Instantiate(m_pF4Player, new Vector3 (16.0f, 5.900f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [1] = (GameObject)Instantiate(m_pF4Player, new Vector3 (-16.0f, 1.950f, 0.0f ), Quaternion.identity);
			m_ActiveDisplayObjects [2] = (GameObject)Instantiate(m_pF4Player, new Vector3 (16.0f, -1.950f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [3] = (GameObject)Instantiate(m_pF4Player, new Vector3 (-16.0f, -5.9f, 0.0f), Quaternion.identity);
		}
		else
		{
			m_ActiveDisplayObjects [0] = (GameObject)Instantiate(m_pF4Player, new Vector3 (-16.0f, 5.900f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [1] = (GameObject)Instantiate(m_pF4Player, new Vector3 (16.0f, 1.950f, 0.0f ), Quaternion.identity);
			m_ActiveDisplayObjects [2] = (GameObject)Instantiate(m_pF4Player, new Vector3 (-16.0f, -1.9500f, 0.0f), Quaternion.identity);
			m_ActiveDisplayObjects [3] = (GameObject)Instantiate(m_pF4Player, new Vector3 (16.0f, -5.9f, 0.0f), Quaternion.identity);
		}

		// 800x600 found to be undersized display when performing calculations.
		if ((Screen.width > 640) && (Screen.width == 800)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (m_ActiveDisplayObjects [0].transform.position.x * 1.50f, m_ActiveDisplayObjects [0].transform.position.y);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (m_ActiveDisplayObjects [1].transform.position.x * 1.50f, m_ActiveDisplayObjects [1].transform.position.y);
			m_ActiveDisplayObjects [2].transform.position = new Vector3 (m_ActiveDisplayObjects [2].transform.position.x * 1.50f, m_ActiveDisplayObjects [2].transform.position.y);
			m_ActiveDisplayObjects [3].transform.position = new Vector3 (m_ActiveDisplayObjects [3].transform.position.x * 1.50f, m_ActiveDisplayObjects [3].transform.position.y);
		}

		if ((Screen.height > 480) && (Screen.height == 600)) {
			m_ActiveDisplayObjects [0].transform.position = new Vector3 (m_ActiveDisplayObjects [0].transform.position.x, 7.34375f);
			m_ActiveDisplayObjects [1].transform.position = new Vector3 (m_ActiveDisplayObjects [1].transform.position.x, 2.5f);
			m_ActiveDisplayObjects [2].transform.position = new Vector3 (m_ActiveDisplayObjects [2].transform.position.x, -2.5f);
			m_ActiveDisplayObjects [3].transform.position = new Vector3 (m_ActiveDisplayObjects [3].transform.position.x, -7.34375f);
		}
		for (int i = 0; i < 4; i++) {
			
			m_v3GOStartingPos [i] = m_ActiveDisplayObjects [i].transform.position;
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.mainTexture = Resources.Load ("_Sprites/_CharSelection/" + m_PSO.ConvertCharToString (m_ActiveCharArray [i]) + "_b") as Texture2D;
			m_ActiveDisplayObjects [i].GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", get4PlayerImageOffset(m_ActiveCharArray[i]));
			m_ActiveDisplayObjects [i].transform.rotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
			// Scale at these resolutions is replaced outright, (-1.75, -1) on x and y, or -1 on y
			// with z 0.484375, and only then multiplied by the facing value.
			if ((Screen.width > 640) && (Screen.width == 800)) {
				m_ActiveDisplayObjects[i].transform.localScale = new Vector3(-1.75f, -1.0f, m_ActiveDisplayObjects[i].transform.localScale.z);
			}

			if ((Screen.height > 480) && (Screen.height == 600)) {
				m_ActiveDisplayObjects[i].transform.localScale = new Vector3(m_ActiveDisplayObjects[i].transform.localScale.x, -1.0f, 0.484375f);
			}
			m_ActiveDisplayObjects [i].transform.localScale = new Vector3 (m_ActiveDisplayObjects [i].transform.localScale.x * getFaceRightMultiplier (m_ActiveCharArray [i]), m_ActiveDisplayObjects [i].transform.localScale.y, m_ActiveDisplayObjects [i].transform.localScale.z);
		}
					
		// Each card crosses the center: a card starting at x 16 ends at -8 and one starting at -16
		// ends at 8, keeping its row's y.
		if (iFormationPosition <= 5)
		{
			m_v3GOEndingPos [0] = new Vector3 (-8.0f, m_v3GOStartingPos[0].y, 0.0f);
			m_v3GOEndingPos [1] = new Vector3 (8.0f, m_v3GOStartingPos[1].y, 0.0f);
			m_v3GOEndingPos [2] = new Vector3 (-8.0f, m_v3GOStartingPos[2].y, 0.0f);
			m_v3GOEndingPos [3] = new Vector3 (8.0f, m_v3GOStartingPos[3].y, 0.0f);

			// The cards that end on the right (x 8) are the ones mirrored, in both branches.
			m_ActiveDisplayObjects [1].transform.localScale = new Vector3 (m_ActiveDisplayObjects [1].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [1].transform.localScale.y, m_ActiveDisplayObjects [1].transform.localScale.z);
			m_ActiveDisplayObjects [3].transform.localScale = new Vector3 (m_ActiveDisplayObjects [3].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [3].transform.localScale.y, m_ActiveDisplayObjects [3].transform.localScale.z);

			// Name boxes follow the end side: cards ending on the left get names at x 0, and those
			// ending on the right get names at 72.5% of the width, one per row.
			m_v2DisplayNamePos [0] = new Vector2 (Screen.width * 0.0f, Screen.height * 0.1325f); //4P Top Left
			m_v2DisplayNamePos [1] = new Vector2 (Screen.width * 0.7250f, Screen.height * 0.3975f);
			m_v2DisplayNamePos [2] = new Vector2 (Screen.width * 0.0f, Screen.height * 0.6625f);
			m_v2DisplayNamePos [3] = new Vector2 (Screen.width * 0.7250f, Screen.height * 0.9125f);
		}
		else
		{
			m_v3GOEndingPos [0] = new Vector3 (8.0f, m_v3GOStartingPos[0].y, 0.0f);
			m_v3GOEndingPos [1] = new Vector3 (-8.0f, m_v3GOStartingPos[1].y, 0.0f);
			m_v3GOEndingPos [2] = new Vector3 (8.0f, m_v3GOStartingPos[2].y, 0.0f);
			m_v3GOEndingPos [3] = new Vector3 (-8.0f, m_v3GOStartingPos[3].y, 0.0f);

			m_ActiveDisplayObjects [0].transform.localScale = new Vector3 (m_ActiveDisplayObjects [0].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [0].transform.localScale.y, m_ActiveDisplayObjects [0].transform.localScale.z);
			m_ActiveDisplayObjects [2].transform.localScale = new Vector3 (m_ActiveDisplayObjects [2].transform.localScale.x * -1.0f, m_ActiveDisplayObjects [2].transform.localScale.y, m_ActiveDisplayObjects [2].transform.localScale.z);

			m_v2DisplayNamePos [0] = new Vector2 (Screen.width * 0.7250f, Screen.height * 0.1325f);
			m_v2DisplayNamePos [1] = new Vector2 (Screen.width * 0.0f, Screen.height * 0.3950f);
			m_v2DisplayNamePos [2] = new Vector2 (Screen.width * 0.7250f, Screen.height * 0.6625f);
			m_v2DisplayNamePos [3] = new Vector2 (Screen.width * 0.0f, Screen.height * 0.9125f);

		}
			
		// Quotes pair rows 0 and 1 with each other, and rows 2 and 3 with each other.
		m_sQuoteStrings[0] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[0], m_ActiveCharArray[1]);
		m_sQuoteStrings[1] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[1], m_ActiveCharArray[0]);
		m_sQuoteStrings[2] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[2], m_ActiveCharArray[3]);
		m_sQuoteStrings[3] = m_QuoteReader.getParticularQuote(m_ActiveCharArray[3], m_ActiveCharArray[2]);
	}

	/// <summary>
	/// Returns -1 for eCMCNekuen, eCMCDrake and eCMCZieque and 1 for all others, including unlisted
	/// ones, which also log a message. The initializers multiply the card's x scale by this value.
	/// </summary>
	private float getFaceRightMultiplier(PlayerSlot.eCMChar a_Char) {

		float fFaceRightMultiplier = 1.0f;

		switch (a_Char) {
		case PlayerSlot.eCMChar.eCMCKaizen:
			break;
		case PlayerSlot.eCMChar.eCMCHina:
			fFaceRightMultiplier = 1.0f;
			break;
		case PlayerSlot.eCMChar.eCMCNekuen:
			fFaceRightMultiplier = -1.0f;
			break;
		case PlayerSlot.eCMChar.eCMCMana:
			break;
		case PlayerSlot.eCMChar.eCMCPsyren:
			fFaceRightMultiplier = 1.0f;
			break;
		case PlayerSlot.eCMChar.eCMCMiroi:
			fFaceRightMultiplier = 1.0f;
			break;
		case PlayerSlot.eCMChar.eCMCDrake:
			fFaceRightMultiplier = -1.0f;
			break;
		case PlayerSlot.eCMChar.eCMCZieque:
			fFaceRightMultiplier = -1.0f;
			break;
		default:
			Debug.Log ("Undefined character to define direction facing.  Fix this in F4A Manager.");
			break;
		}
		return fFaceRightMultiplier;
	}

	/// <summary>
	/// Returns the texture offset for a two-player card. The default x is 4/64 = 0.0625 with y 0;
	/// eCMCMana uses 0.1, eCMCMiroi 0.125, and eCMCPsyren and eCMCZieque 0. Unlisted characters
	/// keep the default and log.
	/// </summary>
	private Vector2 get2PlayerImageOffset (PlayerSlot.eCMChar a_Character) {

		Vector2 vOffset = new Vector2(4.0f / 64.0f, 0.0f);

		switch (a_Character) {
		case PlayerSlot.eCMChar.eCMCKaizen:
			break;
		case PlayerSlot.eCMChar.eCMCHina:
			break;
		case PlayerSlot.eCMChar.eCMCNekuen:
			break;
		case PlayerSlot.eCMChar.eCMCMana:
			vOffset.x = 10.0f / 100.0f;
			break;
		case PlayerSlot.eCMChar.eCMCPsyren:
			vOffset.x = 0.0f;
			break;
		case PlayerSlot.eCMChar.eCMCMiroi:
			vOffset.x = 8.0f / 64.0f;
			break;
		case PlayerSlot.eCMChar.eCMCDrake:
			break;
		case PlayerSlot.eCMChar.eCMCZieque:
			vOffset.x = 0.0f;
			break;
		default:
			Debug.Log ("Unknown alignment for " + a_Character + " in F4A 2P.  Time to fix that.");
			break;
		}
		return vOffset;
	}

	/// <summary>
	/// Gives the three-player horizontal texture offset, with y always 0; characters without a
	/// case, listed or not, keep the default 0.26666668.
	/// </summary>
	private Vector2 get3PlayerImageOffset (PlayerSlot.eCMChar a_Character) {

		Vector2 vOffset = new Vector2(0.26666668f, 0.0f);

		switch (a_Character) {
		case PlayerSlot.eCMChar.eCMCKaizen:
			break;
		case PlayerSlot.eCMChar.eCMCHina:
			vOffset.x = 0.25f;
			break;
		case PlayerSlot.eCMChar.eCMCNekuen:
			vOffset.x = 0.2125f;
			break;
		case PlayerSlot.eCMChar.eCMCMana:
			vOffset.x = 0.26125f;
			break;
		case PlayerSlot.eCMChar.eCMCPsyren:
			break;
		case PlayerSlot.eCMChar.eCMCMiroi:
			vOffset.x = 0.35f;
			break;
		case PlayerSlot.eCMChar.eCMCDrake:
			vOffset.x = 0.23333333f;
			break;
		case PlayerSlot.eCMChar.eCMCZieque:
			vOffset.x = 0.2f;
			break;
		default:
			Debug.Log ("Unknown alignment for " + a_Character + " in F4A 3P.  Time to fix that.");
			break;
		}
		return vOffset;
	}

	/// <summary>
	/// Gives both offsets for a four-player card, starting from (0.0625, 0.3625). Each case
	/// overrides one or both values. For example, eCMCDrake gives (0.125, 138/320 = 0.43125) and
	/// eCMCZieque gives (0.03125, 31/80 = 0.3875).
	/// </summary>
	private Vector2 get4PlayerImageOffset (PlayerSlot.eCMChar a_Character) {

		Vector2 vOffset = new Vector2(4.0f / 64, 0.3625f);

		switch (a_Character) {
		case PlayerSlot.eCMChar.eCMCKaizen:
			break;
		case PlayerSlot.eCMChar.eCMCHina:
			vOffset.y = 0.425f;
			break;
		case PlayerSlot.eCMChar.eCMCNekuen:
			vOffset.x = 8.0f / 64.0f;
			vOffset.y = 13.0f / 40.0f;
			break;
		case PlayerSlot.eCMChar.eCMCMana:
			vOffset.x = 7.0f / 100.0f;
			vOffset.y = 0.425f;
			break;
		case PlayerSlot.eCMChar.eCMCPsyren:
			vOffset.x = 2.0f / 64.0f;
			vOffset.y = 0.450f;
			break;
		case PlayerSlot.eCMChar.eCMCMiroi:
			vOffset.x = 8.0f / 64.0f;
			vOffset.y = 39.0f / 100.0f;
			break;
		case PlayerSlot.eCMChar.eCMCDrake:
			vOffset.x = 8.0f / 64.0f;
			vOffset.y = 138.0f / 320.0f;
			break;
		case PlayerSlot.eCMChar.eCMCZieque:
			vOffset.x = 2.0f / 64.0f;
			vOffset.y = 31.0f / 80.0f;
			break;
		default:
			Debug.Log ("Unknown alignment for " + a_Character + " in F4A 4P.  Time to fix that.");
			break;
		}

		return vOffset;
	}
}
