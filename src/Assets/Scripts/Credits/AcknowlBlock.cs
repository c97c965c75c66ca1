/*
 * Draws one acknowledgement row under its parent credit marquee, either as a plain label or as a
 * button that opens a link. ReceiveData must run before the first GUI pass, because it sets the
 * row index, the text and the links. Each pass places the row from the parent's current screen
 * height plus that index.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

public class Acknowl {

	[XmlElement ("Name")]
	public string CreditedNamed { get; set; }
	[XmlElement ("URL")]
	public string LinkURL { get; set; }
	[XmlElement ("Twitter")]
	public string TwitterName { get; set; }
}

public class AcknowlBlock : MonoBehaviour {

	private const int c_iMarqueeYOffset				= 72;
	private const int c_iHeight						= 14;

	public GUIStyle m_GUIStyle;

	private int m_ID;
	private string m_sDisplayString;
	private string m_sURL;
	private string m_sTwitter;
	private Camera m_MainCamera;

	// Use this for initialization
	void Start () {
		m_MainCamera						= Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		// Viewport y is flipped into GUI space. For example, a parent at viewport y 0.75 on a
		// 600-pixel-high screen, with m_ID 2, gives 0.25*600 + 72 + 2*14 = 250.
		Rect v2AcknowlDisplaySize		= new Rect (0, (1 - m_MainCamera.WorldToViewportPoint(transform.parent.position).y) * Screen.height + c_iMarqueeYOffset + m_ID * c_iHeight, Screen.width, c_iHeight);
		// A URL takes precedence over a Twitter handle when both are present, and a row with
		// neither is not clickable.
		if (string.IsNullOrEmpty (m_sURL)) {
			if (string.IsNullOrEmpty (m_sTwitter)) {
				GUI.Label (v2AcknowlDisplaySize, m_sDisplayString, m_GUIStyle);
			} else {
				if (GUI.Button (v2AcknowlDisplaySize, m_sDisplayString, m_GUIStyle)) {
					Application.OpenURL ("https://twitter.com/" + m_sTwitter);
				}
			}
		} else {
			if (GUI.Button (v2AcknowlDisplaySize, m_sDisplayString, m_GUIStyle)) {
				Application.OpenURL (m_sURL);
			}
		}
	}

	public void ReceiveData(int a_ID, string a_Name, string a_URL, string a_Twitter)
	{
		m_ID = a_ID;
		m_sDisplayString			= string.Empty;
		m_sDisplayString 			= a_Name;
		m_sURL						= a_URL;
		if (!string.IsNullOrEmpty (a_Twitter)) {
			m_sDisplayString 		+= "\t(Twitter: " + a_Twitter + ")";
			m_sTwitter				= a_Twitter;
		}
	}
}
