/*
 * Scrolls two rows of character cast panels sideways in opposite directions, moving each panel to
 * the far end when it passes an edge so the rows loop forever. Awake makes a PlayerSlotObject just
 * to turn character values into names. It fills an upper and a lower row with eight CastPanel
 * instances each, whose sprites are loaded by those names, and shuffles each row. Update then
 * moves both rows every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerSlot;

/// <summary>
/// Each panel remembers the character it shows; m_Char stays eCMCNull until setCharacterPanel runs.
/// </summary>
public class CastPanel : MonoBehaviour
{	
	private eCMChar 	m_Char;
	
	private void Awake()
	{
		m_Char = eCMChar.eCMCNull;
	}
	private void Update()
	{}	
	
	public void setCharacterPanel(eCMChar a_Char, string a_sChar)
	{
		m_Char = a_Char;
		
		// Loads the sprite from Resources at _Sprites/_CharSelection/Cast_ plus the name, so the
		// name must match an asset's file name.
		gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("_Sprites/_CharSelection/Cast_" + a_sChar);
	}
	
	public eCMChar getChar()
	{
		return m_Char;
	}
}

public class CastPanelCarousel : MonoBehaviour
{
	private const float c_fResetRightMovingPositionExtreme = 12.0f;
	private const float c_fResetLeftMovingPositionExtreme = -11.75f;
	private const float c_fCastPanelWidth = 3.0f;
	private const float c_fCastPanelUpperYPos = 6.5f;
	private const float c_fCastPanelLowerYPos = -6.5f;
	private const float c_fMovingSpeed = 4.5f;
	private const int c_iNumRunsShuffleCount = 50;
	
	/// <summary>
	/// Prefab copied for every panel; it needs a CastPanel and a SpriteRenderer, which StockUpList
	/// and setVisibility fetch from it.
	/// </summary>
	public GameObject m_pFTitlePanel;  // To get the prefab replicate.
	
    /// <summary>
    /// Random.Range(0, 2) excludes 2, so Awake picks each direction with even odds; true sends the
    /// upper row right and the lower row left.
    /// </summary>
    private bool m_bUpMovesRight;
	private PlayerSlotObject m_PSOSimulator;
	
	// Private lists to contain the cast to replicate
	List<GameObject> m_lCastPanelsUpper;
	List<GameObject> m_lCastPanelsLower;
	
	private void Awake()
	{
		// For character conversion.
		GameObject PSO = new GameObject("Player Slot Object");
		// Initialize runs before StockUpList, which calls ConvertCharToString on this object.
		m_PSOSimulator = PSO.AddComponent<PlayerSlotObject>();
		m_PSOSimulator.Initialize();
			
		m_lCastPanelsUpper = new List<GameObject>();
		m_lCastPanelsLower = new List<GameObject>();
		
		int iVariance = Random.Range(0, 2);
		if (iVariance == 0)
		{
			m_bUpMovesRight = true;
		}
		else
		{
			m_bUpMovesRight = false;
		}
		
		// Initialize the lists.
		StockUpList(m_lCastPanelsUpper, c_fCastPanelUpperYPos);
		StockUpList(m_lCastPanelsLower, c_fCastPanelLowerYPos);
	}
	private void Update()
	{			
		// Iterate through the list and move forward.
		UpdateMovement(m_lCastPanelsUpper, m_bUpMovesRight);
		UpdateMovement(m_lCastPanelsLower, !m_bUpMovesRight);
	}
	
	public void setVisibility(bool a_bVisible)
	{
		// Indexes the lower row with the upper row's count, relying on StockUpList giving both
		// rows eight panels.
		for (int i = m_lCastPanelsUpper.Count,
				j = 0;
				j < i;
				j++)
		{
			m_lCastPanelsUpper[j].GetComponent<SpriteRenderer>().enabled = a_bVisible;
			m_lCastPanelsLower[j].GetComponent<SpriteRenderer>().enabled = a_bVisible;
		}
	}
	
	private void UpdateMovement(List<GameObject> a_List, bool a_bMovingForward)
	{
		for (int i = a_List.Count, 
				j = 0; 
				j < i; 
				j++)
		{						
			// Move this prefab.
			Vector3 pos = a_List[j].transform.position;
			if (a_bMovingForward)
			{
				pos.x += Time.deltaTime * c_fMovingSpeed;
				
				// Check if time to reset position.
				if (pos.x >= c_fResetRightMovingPositionExtreme)
				{
					// Shifting by count times width (8 × 3 = 24) keeps the 3-unit spacing: a panel
					// reaching 12.05 lands at -11.95, just behind the row's left end.
					pos.x -= i * c_fCastPanelWidth;
				}
			}
			else
			{
				pos.x -= Time.deltaTime * c_fMovingSpeed;
				
				// Check if time to reset position.
				if (pos.x <= c_fResetLeftMovingPositionExtreme)
				{
					// Mirror of the right-hand wrap: a panel at -11.8 plus 24 moves to 12.2.
					pos.x += i * c_fCastPanelWidth;
				}
			}
			a_List[j].transform.position = pos;
		}
	}	
	
	// StockUpList - Add to a given character list according to X position.
	private void StockUpList(List<GameObject> a_List, float a_fYPos)
	{
		// The X positions run from -11 to 10, one panel width apart.
		GameObject prefabInstance;
		// Starts at x -11 and steps by 3 up to 10, so the eight panels fill the 24-unit span that
		// UpdateMovement wraps over.
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCKaizen, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCKaizen));
		prefabInstance.transform.position = new Vector3(-11.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCHina, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCHina));
		prefabInstance.transform.position = new Vector3(-8.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCNekuen, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCNekuen));
		prefabInstance.transform.position = new Vector3(-5.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCMana, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCMana));
		prefabInstance.transform.position = new Vector3(-2.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCPsyren, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCPsyren));
		prefabInstance.transform.position = new Vector3(1.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCMiroi, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCMiroi));		
		prefabInstance.transform.position = new Vector3(4.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCDrake, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCDrake));
		prefabInstance.transform.position = new Vector3(7.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);		
		prefabInstance = GameObject.Instantiate(m_pFTitlePanel);
		prefabInstance.GetComponent<CastPanel>().setCharacterPanel(eCMChar.eCMCZieque, m_PSOSimulator.ConvertCharToString(eCMChar.eCMCZieque));
		prefabInstance.transform.position = new Vector3(10.0f, a_fYPos, 0.0f);
		a_List.Add(prefabInstance);
		
		// Shuffle Panels of the list into a random order.
		ShufflePanels(a_List);
	}
	
	// ShufflePanels - Shuffle the positions of a list
	private void ShufflePanels(List<GameObject> a_List)
	{
		// Perform the shuffle runs over every panel in the list
		int iPanelCount = a_List.Count;
		// Fifty passes each swap every panel's position with a random one; the row still holds the
		// same eight positions, only reassigned.
		for (int j = 0; j < c_iNumRunsShuffleCount; j++)
		{
			for (int i = 0; i < iPanelCount; i++)
			{
				// Don't shuffle a panel's position with itself
				int X = Random.Range(0, iPanelCount);
				// The integer form of Random.Range excludes iPanelCount, so X is always a valid
				// index; X equal to i is skipped.
				if (X != i)
				{
					// Perform the switch
					Vector3 tPos = a_List[i].transform.position;
					a_List[i].transform.position = a_List[X].transform.position;
					a_List[X].transform.position = tPos;
				}
			}
		}
	}
}
