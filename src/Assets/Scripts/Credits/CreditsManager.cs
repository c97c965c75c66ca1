using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class CreditsManager : MonoBehaviour {

	private const float c_fYUpperLimitForFinalMarquee	= 7f;
	private const float c_fStartingMarqueePos			= -5.5f;
	private const float c_fBaseMarqueeSpacing			= 3.0f;
	private const float c_fAcknowlYSpace				= 0.25f;
	private const int c_iMarqueeSpacing					= 0;
	private const string c_sDataFolder					= "Sysdt";
	private const string c_sCreditsFile					= "Credits.xml";

	public GameObject m_pFCreditMarquee;

	private GameObject m_gOFinalMarquee;
	private CreditsReader m_CreditsReader;

	// Use this for initialization
	void Start () {
		m_CreditsReader									= new CreditsReader();

		// The file is read from a Sysdt folder under the working directory, not from Unity
		// resources, so it must exist there at runtime.
		string path 									= Path.Combine (Directory.GetCurrentDirectory (), c_sDataFolder);
		path 											= Path.Combine (path, c_sCreditsFile);
		Debug.Log ("Beginning to load credits.\nLoading from filepath: " + path);
		m_CreditsReader.DeserializeItemValueFromFile (path);

		// Marquees stack downward. For example, a first marquee at -5.5 with 4 acknowledgements
		// puts the next at -5.5 - (3 + 4 * 0.25) = -9.5.
		float fReadYPos = c_fStartingMarqueePos;
		// Produce marquees based upon number of credits in file.
		for (int i = 0; i < m_CreditsReader.getNumCreditGroups (); i++) {
			// Marquee spacing based upon number of acknowledgement blocks to create.
			int iAcknowlAdded = CreateMarquee (i, fReadYPos);
			fReadYPos -= c_fBaseMarqueeSpacing + (iAcknowlAdded * c_fAcknowlYSpace);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing any player's elemental button skips straight back to the title.
		if (IsCancelCycle()) {
			Application.LoadLevel ("Title");
		}

		// Check if the final marquee is off the screen.  If so, return to title screen.  This shouldn't be a gameplay bug.
		if (m_gOFinalMarquee.transform.position.y >= c_fYUpperLimitForFinalMarquee) {
			Application.LoadLevel ("Title");
		}
	}

	/// <summary>
	/// Returns the acknowledgement count so the caller can widen the gap before the next marquee.
	/// </summary>
	private int CreateMarquee(int a_ID, float a_fYPos)
	{
		GameObject gOCreditMarqueeObject				= Instantiate (m_pFCreditMarquee, new Vector3 (0f, a_fYPos, 0f) , Quaternion.identity) as GameObject;
		Credit creditMarquee							= m_CreditsReader.getCreditMarquee (a_ID);
		CreditMarquee scriptCreditMarquee				= gOCreditMarqueeObject.GetComponent<CreditMarquee> ();
		scriptCreditMarquee.setIcon (creditMarquee.icon);
		scriptCreditMarquee.setHeaderString (creditMarquee.Header);
		scriptCreditMarquee.setMessageString (creditMarquee.Message);
		// Create acknowledgement blocks.
		for (int i = 0; i < creditMarquee.AcknowlArray.Count; i++) {
			scriptCreditMarquee.CreateAcknowlBlock (creditMarquee.AcknowlArray [i].CreditedNamed, creditMarquee.AcknowlArray [i].LinkURL, creditMarquee.AcknowlArray [i].TwitterName);
		}
		// Set the credit marquees as children of the manager.  This makes it easier to reference them.
		gOCreditMarqueeObject.transform.parent			= transform;

		// Assign the credit marquee to a variable.  This will help identify when the final marquee is off screen.
		m_gOFinalMarquee								= gOCreditMarqueeObject;

		return creditMarquee.AcknowlArray.Count;
	}

	private bool IsCancelCycle()
	{
		if (Input.GetButtonDown ("P1 Elemental")) {
			return true;
		} else if (Input.GetButtonDown ("P2 Elemental")) {
			return true;
		} else if (Input.GetButtonDown ("P3 Elemental")) {
			return true;
		} else if (Input.GetButtonDown ("P4 Elemental")) {
			return true;
		}
		return false;
	}

}
