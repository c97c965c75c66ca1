using UnityEngine;
using BelneTra;
using ProjectileBase;
using PlayerSlot;
using ItemManagement;

namespace ERCharManager
{
	/// <summary>
	/// Owns the four player slots: spawns each occupied slot's character, respawns it in place when
	/// it fully faints, and draws the slot portraits.
	/// </summary>
	public class CharacterManager : MonoBehaviour 
	{
		/// <summary>
		/// Every per-slot array is indexed 0..3 by slot; the character itself is given slot + 1 as
		/// its input ID.
		/// </summary>
		private const int c_iMaxActivePlayers	= 4;
		/// <summary>
		/// Must equal the number of entries ReadSpawnLocations fills.
		/// </summary>
		private const int c_iMaxInitialSpawnPos	= 6;
		private const int c_iGUIDepth			= 5;
		private const float c_fZAxis			= 0.0f;
		
		// Public Variables
		public GameObject[] pF_Character;
		public GameObject[] pF_CharacterDeath;
		public Texture tx_LargeCharGUI;
		public Texture tx_SmallCharGUI;

		// Private variables
		private GameObject[] m_pCharacter;
		/// <summary>
		/// eCMCNull marks an empty slot; Update, OnGUI and CalculateClosestCharacter skip such
		/// slots.
		/// </summary>
		private eCMChar[] m_eCMCActor;
		private eCMInput[] m_eCMIPlayerInput;

		private int m_iNumSpawnLoc;
		private int m_iNumActiveChars;
		private Vector2[] m_v2SpawnPos;

		private ItemManager m_ItemManager;
		private PlayerSlotObject m_PSO;
		
		/// <summary>
		/// Order matters: InitialSpawnWave reads the slot arrays filled from the PSO and the spawn
		/// table, so both must be read first.
		/// </summary>
		void Start () 
		{
			m_pCharacter 				= new GameObject[c_iMaxActivePlayers];
			m_eCMCActor 				= new eCMChar[c_iMaxActivePlayers];
			m_eCMIPlayerInput 			= new eCMInput[c_iMaxActivePlayers];
			m_v2SpawnPos				= new Vector2[c_iMaxInitialSpawnPos];
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				m_pCharacter[i]			= null;
				m_eCMCActor[i] 			= eCMChar.eCMCNull;
				m_eCMIPlayerInput[i]	= eCMInput.eCMINull;
			}
			m_PSO						= null;
			// Checks if PSO exists.  If not, it creates one.
			// This allows proper debugging without requiring going through the Main Menu.
			m_PSO = (PlayerSlotObject)FindObjectOfType (typeof(PlayerSlotObject));
			// Fallback setup is two players in slots 0 and 1, slots 2 and 3 inactive;
			// DontDestroyOnLoad keeps it across scene loads.
			if (m_PSO == null) {
				GameObject PSObject 	= new GameObject ("Player Slot Object");
				DontDestroyOnLoad (PSObject);
				m_PSO 					= PSObject.AddComponent<PlayerSlotObject>();
				m_PSO.Initialize();
				m_PSO.setActiveStatus(0, true);
				m_PSO.setCharacter(0, eCMChar.eCMCDrake);
				m_PSO.setInput(0, eCMInput.eCMIPlayer);
				m_PSO.setActiveStatus(1, true);
				m_PSO.setCharacter(1, eCMChar.eCMCKaizen);
				m_PSO.setInput(1, eCMInput.eCMIPlayer);
				m_PSO.setActiveStatus(2, false);
				m_PSO.setActiveStatus(3, false);
				m_PSO.setStage(eStage.eSKaizenHonden);
			}
			ReadCharacterActiveStartUpState();
			ReadSpawnLocations();
			InitialSpawnWave();
			ReadPostInitialSpawnLocations ();
		}

		void Update () 
		{
			// Check if any characters have been knocked out.
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				if (m_eCMCActor[i] != eCMChar.eCMCNull) {
					// The death effect, Destroy and respawn all happen in the same frame, and the
					// slot is refilled right away by PostStartSpawn.
					if (m_pCharacter[i].GetComponent<CharacterBase>().IsCharacterFullyFainted()) {
						// Trigger Death event, at the character's current X, Y, and Z position.
						Vector3 charPos = m_pCharacter[i].transform.position;
						// The death effect is mirrored with an X scale of -1 when the character
						// faces left.
						if (m_pCharacter[i].GetComponent<CharacterBase>().getDirectionFaceRight()) {
							GameObject charDeath = Instantiate (getCharacterDeathPrefab(m_eCMCActor[i]), new Vector3 (charPos.x, charPos.y, c_fZAxis), Quaternion.identity) as GameObject;
							charDeath.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						} else {
							GameObject charDeath = Instantiate (getCharacterDeathPrefab(m_eCMCActor[i]), new Vector3 (charPos.x, charPos.y, c_fZAxis), Quaternion.identity) as GameObject;
							charDeath.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
						}

						// Revive the character.
						Destroy(m_pCharacter[i]);
						PostStartSpawn(m_eCMCActor[i], i);
					}
				} 
			}

			// Debug keys: 1 and 2 force slots 0 and 1 to faint, so those slots must hold a
			// character.
			if (Input.GetKeyDown (KeyCode.Alpha1)) {
				// Have P1 die
				sDamage sdLifeEndDamage		= new sDamage();
				sdLifeEndDamage.Initialize ();
				sdLifeEndDamage.f_sDAttackPower 		= 0.0f;
				sdLifeEndDamage.i_sDOwnerID 			= 2;
				sdLifeEndDamage.f_sDRandomizeRange 		= 0.25f;
				sdLifeEndDamage.f_sDXAxisAtkForce 		= 500.0f; 
				sdLifeEndDamage.f_sDYAxisAtkForce 		= 500.0f; 
				m_pCharacter[0].GetComponent<CharacterBase>().AttemptInflictInjuryToMe(Vector3.zero, sdLifeEndDamage, 100f, false);
				m_pCharacter[0].GetComponent<CharacterBase>().SetCharacterToFainted();
			}
			
			if (Input.GetKeyDown (KeyCode.Alpha2)) {
				// Have P2 die.
				sDamage sdLifeEndDamage		= new sDamage();
				sdLifeEndDamage.Initialize ();
				sdLifeEndDamage.f_sDAttackPower 		= 0.0f;
				sdLifeEndDamage.i_sDOwnerID 			= 2;
				sdLifeEndDamage.f_sDRandomizeRange 		= 0.25f;
				sdLifeEndDamage.f_sDXAxisAtkForce 		= 500.0f; 
				sdLifeEndDamage.f_sDYAxisAtkForce 		= 500.0f; 
				m_pCharacter[1].GetComponent<CharacterBase>().AttemptInflictInjuryToMe(Vector3.zero, sdLifeEndDamage, 100f, false);
				m_pCharacter[1].GetComponent<CharacterBase>().SetCharacterToFainted();
			}
		}

		void OnGUI() 
		{
			GUI.depth = c_iGUIDepth;
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				if (m_eCMCActor[i] != eCMChar.eCMCNull) {
					// Slot i sits at (i + 1) / 6 of the screen width; at 1200 px, slot 0's large
					// icon is at x = 224 and its small icon at x = 192.
					GUI.DrawTextureWithTexCoords (new Rect ((Screen.width / 6f) * (i + 1) + 24, Screen.height / 32f - 6, 64, 64), tx_LargeCharGUI, getGUITilePos (m_eCMCActor[i]));
					GUI.DrawTextureWithTexCoords (new Rect ((Screen.width / 6f) * (i + 1) - 8, Screen.height / 32f - 12, 16, 16), tx_SmallCharGUI, getGUITilePos (m_eCMCActor[i]));
				}
			}
		}

		/// <summary>
		/// Takes a slot index 0..3, not the 1-based input ID, and returns null for an empty slot.
		/// </summary>
		public GameObject getCharacterArray(int a_InputID) {
			return m_pCharacter[a_InputID];
		}
		/// <summary>
		/// Returns the live array, so writes by callers change this manager's state.
		/// </summary>
		public eCMInput[] getInputStyleArray() {
			return m_eCMIPlayerInput;
		}

		/// <summary>
		/// The manager is handed to each character at spawn time, so characters spawned before this
		/// call keep the earlier value.
		/// </summary>
		public void ReceiveItemManager(ItemManager a_ItemManager) {
			m_ItemManager			= a_ItemManager;
		}

		/// <summary>
		/// Inactive slots keep their null actor and input; any input other than AI is treated as
		/// Player.
		/// </summary>
		private void ReadCharacterActiveStartUpState()
		{
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				if (m_PSO.getActiveStatus(i)) {
					m_eCMCActor[i] 			= m_PSO.getCharacter (i);
					if (m_PSO.getInput (i) == eCMInput.eCMIAI) {
						m_eCMIPlayerInput[i] = eCMInput.eCMIAI;
					} else {
						m_eCMIPlayerInput[i] = eCMInput.eCMIPlayer;
					}
				}
			}
		}

		/// <summary>
		/// Six entries, one for each index below c_iMaxInitialSpawnPos.
		/// </summary>
		private void ReadSpawnLocations()
		{
			m_v2SpawnPos[0]				= new Vector2 (7f, 3.5f);
			m_v2SpawnPos[1]				= new Vector2 (-7f, 3.5f);
			m_v2SpawnPos[2]				= new Vector2 (-5f, 12f);
			m_v2SpawnPos[3]				= new Vector2 (-13f, 16f);
			m_v2SpawnPos[4]				= new Vector2 (6f, 12f);
			m_v2SpawnPos[5]				= new Vector2 (18f, 8f);

		}

		/// <summary>
		/// Slot picks are redrawn while they match an earlier non-AI slot's pick. If fewer
		/// positions exist than non-AI slots, this loop never ends.
		/// </summary>
		private void InitialSpawnWave()
		{
			// Ensure multiple characters don't start in the same spot.
			// Set all characters to -1 value.
			int[] i_ArrayPos		= new int[c_iMaxActivePlayers];
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				i_ArrayPos[i] 		= -1;
			}

			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				// Assign a viable start up spawn position to all active characters.
				if (m_eCMIPlayerInput [i] != eCMInput.eCMINull) {
					if (i > 0) {
						// As long as a position has not been reserved, the character can spawn there.
						// Note that I do not factor in player priority in the event that player X is lazy and waits until the final one
						// to pick a character.
						bool flag = true;
						while (flag) {
							// The integer overload excludes the max, so this gives 0..5.
							i_ArrayPos [i] = Random.Range (0, c_iMaxInitialSpawnPos);
							// Once we've secured an unused spawn position, kick the loop to prepare to end the loop.
							// This being set to false will be changed if the secured position is being used by another character.
							flag = false;
							for (int j = i - 1; j >= 0; j--) {
								// If the character is not an AI, then it will use the needed spawn position.
								// AIs by default appear offscreen, so they should not count in this operation.
								if (m_eCMIPlayerInput [j] != eCMInput.eCMIAI) {
									if (i_ArrayPos [j] == i_ArrayPos [i]) {
										flag = true;
									}
								}
							}
						}
					} else {
						i_ArrayPos [i] = Random.Range (0, c_iMaxInitialSpawnPos);
					}
				}
			}

			// Respawns choose from all of these positions and may land on an occupied one.
			m_iNumSpawnLoc 		= c_iMaxInitialSpawnPos;
			m_iNumActiveChars	= 0;
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				// If a character is playable, spawn it in at the designated X Y position and default Z position of 0.
				if (m_eCMIPlayerInput [i] != eCMInput.eCMINull) {
					GameObject pCharacter = Instantiate (getCharacterPrefab (m_eCMCActor [i]), new Vector3 (m_v2SpawnPos [i_ArrayPos[i]].x, m_v2SpawnPos [i_ArrayPos[i]].y, c_fZAxis), Quaternion.identity) as GameObject;
					pCharacter.GetComponent<CharacterBase> ().setPlayerInputID (i + 1);
					pCharacter.GetComponent<CharacterBase> ().ReceiveManagers (this, m_ItemManager);
					if (m_PSO.getInput(i) == eCMInput.eCMIAI) {
						pCharacter.GetComponent<CharacterBase> ().setInputStyle(ePlayerInputStyle.ePSAI);
					} else {
						pCharacter.GetComponent<CharacterBase> ().setInputStyle(ePlayerInputStyle.ePSStandard);
					}
					m_pCharacter [i] = pCharacter;
					m_iNumActiveChars += 1;
				}
			}
		}

		private void ReadPostInitialSpawnLocations()
		{

		}

		/// <summary>
		/// a_Host is a slot index and must be occupied. The result is the nearest other occupied
		/// slot measured in X/Y only; on a tie the strict &lt; keeps the lower slot. Returns null
		/// if no other slot is occupied.
		/// </summary>
		public GameObject CalculateClosestCharacter(int a_Host)
		{
			bool flag 			= false;
			float f_ClosestPos 	= 0.0f;
			int i_ClosestTarget	= -1;
			// Check if a character is active.  If so, fetch its distance from object a_Host and compare the two distances.
			for (int i = 0; i < c_iMaxActivePlayers; i++) {
				if (m_eCMCActor[i] != eCMChar.eCMCNull && i != a_Host) {
					if(!flag) {
						Vector3 host = m_pCharacter[a_Host].transform.position;
						Vector3 inArr = m_pCharacter[i].transform.position;
						f_ClosestPos 	= Mathf.Abs(Vector2.Distance(new Vector2(inArr.x, inArr.y), new Vector2(host.x, host.y)));

						i_ClosestTarget	= i;
						flag = true;
					} else {
						float f_CheckPos = Mathf.Abs(Vector2.Distance(new Vector2(m_pCharacter[i].transform.position.x, m_pCharacter[i].transform.position.y), 
						                                                new Vector2(m_pCharacter[a_Host].transform.position.x, m_pCharacter[a_Host].transform.position.y)));
						if (f_CheckPos < f_ClosestPos) {
							f_ClosestPos 	= f_CheckPos;
							i_ClosestTarget = i;
							flag = true;
						}
					}
				}
			}
			return flag ? m_pCharacter [i_ClosestTarget] : null;
		}

		// Returns the character prefab based on the character ID parameter.
		private Object getCharacterPrefab(eCMChar a_Character)
		{
			Object charObj = null;
			// Only Kaizen and Drake are mapped; pF_Character needs at least seven entries, and any
			// other character logs and uses index 0.
			switch (a_Character) {
				case eCMChar.eCMCKaizen:
					charObj 				= pF_Character [0];
					break;
				case eCMChar.eCMCDrake:
					charObj 				= pF_Character [6];
					break;
				default:
					Debug.Log ("Warning!  Unexpected character spawn.  Defaulting to Kaizen.");
					charObj 				= pF_Character [0];
					break;
			}
			return charObj;
		}

		private Object getCharacterDeathPrefab(eCMChar a_Character)
		{
			Object charObj = null;
			// Indices must line up with pF_Character so each character gets its own death effect.
			switch (a_Character) {
				case eCMChar.eCMCKaizen:
					charObj 				= pF_CharacterDeath [0];
					break;
				case eCMChar.eCMCDrake:
					charObj 				= pF_CharacterDeath [6];
					break;
				default:
					Debug.Log ("Warning!  Unexpected character death.  Defaulting to Kaizen.");
					charObj 				= pF_CharacterDeath [0];
					break;
			}
			return charObj;
		}

		private void PostStartSpawn(eCMChar a_Character, int a_IDPos) {
			// Update Actors if the pre-existing character slot does not record a change.
			if (m_eCMCActor[a_IDPos] != a_Character) {
				m_eCMCActor[a_IDPos]		= a_Character;
				if (m_eCMIPlayerInput [a_IDPos] == eCMInput.eCMINull) {
					m_eCMIPlayerInput[a_IDPos]		= eCMInput.eCMIPlayer;
				}
			}

			// If a character is playable, spawn it in at the designated X Y position and default Z position of 0.
			// Revamped to spawn characters at random locations.
			int i_ArrayPos 				= Random.Range (0, m_iNumSpawnLoc);
			Object tempChar				= getCharacterPrefab (a_Character);
			GameObject pCharacter = Instantiate (tempChar, new Vector3 (m_v2SpawnPos [i_ArrayPos].x, m_v2SpawnPos [i_ArrayPos].y, c_fZAxis), Quaternion.identity) as GameObject;
				pCharacter.GetComponent<CharacterBase> ().setPlayerInputID (a_IDPos + 1);
				pCharacter.GetComponent<CharacterBase> ().ReceiveManagers (this, m_ItemManager);
				if (m_PSO.getInput(a_IDPos) == eCMInput.eCMIAI) {
					pCharacter.GetComponent<CharacterBase> ().setInputStyle(ePlayerInputStyle.ePSAI);
				} else {
					pCharacter.GetComponent<CharacterBase> ().setInputStyle(ePlayerInputStyle.ePSStandard);
				}
				m_pCharacter [a_IDPos] = pCharacter;
		}

		// Defaulted to Kaizen tile GUI.
		private Rect getGUITilePos(eCMChar a_Character)
		{
			// The atlas is 4 columns by 2 rows in UV space with the origin at the bottom left, so
			// y = 0.5 is the top row; for example, Drake is column 2 of the bottom row, (0.5, 0).
			Rect v3GUITilePos;
			switch (a_Character) {
				case eCMChar.eCMCKaizen:
					v3GUITilePos			= new Rect (0f, 0.5f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCHina:
					v3GUITilePos			= new Rect (0.25f, 0.5f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCNekuen:
					v3GUITilePos			= new Rect (0.5f, 0.5f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCMana:
					v3GUITilePos			= new Rect (0.75f, 0.5f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCPsyren:
					v3GUITilePos			= new Rect (0f, 0f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCMiroi:
					v3GUITilePos			= new Rect (0.25f, 0f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCDrake:
					v3GUITilePos			= new Rect (0.5f, 0f, 0.25f, 0.5f);
					break;
				case eCMChar.eCMCZieque:
					v3GUITilePos			= new Rect (0.75f, 0f, 0.25f, 0.5f);
					break;
				default:
					Debug.Log ("Unexpected GUI pos request.  Defaulting to Kaizen.");
					v3GUITilePos			= new Rect (0f, 0.5f, 0.25f, 0.5f);
					break;
			}
			return v3GUITilePos;
		}
	}
}
