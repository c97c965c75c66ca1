/*
 * Scrolls one credits group upward in world space and draws its header and sub-message with
 * immediate-mode GUI at the matching screen height. It scrolls faster while any of the four
 * players holds their attack button. CreateAcknowlBlock spawns child acknowledgement objects and
 * numbers each one with a running count, which getNumAcknowls exposes. setIcon loads a sprite from
 * Resources and turns on the renderer.
 */
using UnityEngine;

public class CreditMarquee : MonoBehaviour {

	private const int c_iIconYSpace				= 24;
	private const int c_iHeaderYSpace			= 26;
	private const int c_iMessageYSpace			= 12;
	private const float c_fAcknowlBaseYSpace	= 24.0f;
	private const float c_fAcknowlYSpace		= 5.0f;
	/// <summary>
	/// World units per second. The fast-forward speed below replaces this rate for any frame in
	/// which IsConfirmHeld returns true.
	/// </summary>
	private const float c_fYMovingSpeedPerSec	= 0.85f;
	private const float c_fYFFSpeedPerSec		= 4.5f;

	public GUIStyle m_GUIHeader;
	public GUIStyle m_GUISubMessage;
	public GameObject m_pFAcknowledgement;

	private Camera m_MainCamera;
	private string m_sHeader				= string.Empty;
	private string m_sMessage				= string.Empty;
	private int m_iNumAcknowls;

	// Use this for initialization
	void Start () {
		m_MainCamera						= Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is scaled by Time.deltaTime, so the scroll rate does not depend on frame rate.
		if (IsConfirmHeld())
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + (Time.deltaTime * c_fYFFSpeedPerSec), transform.position.z);
		}
		else
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + (Time.deltaTime * c_fYMovingSpeedPerSec), transform.position.z);	
		}
	}

	void OnGUI() 
	{
		// Multilingual support is handled in data.
		Rect v2HeaderSize				= new Rect (0.0f, (1 - m_MainCamera.WorldToViewportPoint(transform.position).y) * Screen.height + c_fAcknowlBaseYSpace, Screen.width, c_iHeaderYSpace);
		GUI.Label (v2HeaderSize, m_sHeader, m_GUIHeader);
		// The sub-message sits directly below the header, offset by the header's own height.
		Rect v2SubMessageSize			= new Rect (0.0f, v2HeaderSize.y + c_iHeaderYSpace, Screen.width, c_iMessageYSpace);
		GUI.Label (v2SubMessageSize, m_sMessage, m_GUISubMessage);
	}

	/// <summary>
	/// Checks the four players' attack buttons in order and returns at the first one held. It
	/// returns false only when none of them is held.
	/// </summary>
	private bool IsConfirmHeld()
	{
		if (Input.GetButton ("P1 Attack")) {
			return true;
		} else if (Input.GetButton ("P2 Attack")) {
			return true;
		} else if (Input.GetButton ("P3 Attack")) {
			return true;
		} else if (Input.GetButton ("P4 Attack")) {
			return true;
		}
		return false;
	}

	public int getNumAcknowls()
	{
		return m_iNumAcknowls;
	}

	public void setHeaderString(string a_Header)
	{
		m_sHeader						= a_Header;
	}

	public void setMessageString(string a_Message)
	{
		m_sMessage						= a_Message;
	}

	public void setIcon(string a_sIconFileName)
	{
		// The sprite name gets "_b" appended and is looked up in the character-selection sprite
		// folder.
		gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("_Sprites/_CharSelection/" + a_sIconFileName + "_b");
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		transform.localScale			= new Vector3(0.0625f, 0.0625f);
	}

	public void CreateAcknowlBlock(string a_Name, string a_URL, string a_Twitter)
	{
		GameObject gOAcknowledgementObject		= Instantiate (m_pFAcknowledgement, transform.position, Quaternion.identity) as GameObject;
		gOAcknowledgementObject.transform.parent = transform;
		// Each block adds c_fAcknowlYSpace per earlier block. The third block (count 2) adds 24 +
		// 5*2 = 34 to the y value read from its position.
		gOAcknowledgementObject.transform.localPosition = new Vector3 (gOAcknowledgementObject.transform.position.x, gOAcknowledgementObject.transform.position.y + c_fAcknowlBaseYSpace + (c_fAcknowlYSpace * m_iNumAcknowls), gOAcknowledgementObject.transform.position.z);
		// The count is passed before it is incremented, so block IDs start at 0 and match the row
		// index AcknowlBlock uses for layout.
		gOAcknowledgementObject.GetComponent<AcknowlBlock> ().ReceiveData (m_iNumAcknowls, a_Name, a_URL, a_Twitter);
		m_iNumAcknowls++;
	}
}
