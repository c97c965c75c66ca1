/*
 * Fires the Animator's Blink trigger at random frame intervals and reports which character the
 * panel shows.
 */
using UnityEngine;

namespace BelneTraPanel
{
public class CharacterPanel : MonoBehaviour {
    
	private const int c_iBlinkFrameCount = 8;
	
	public eCharacterPanel m_CharacterID;
	
	private Animator m_Animator;
	private int m_iCurrentTick;
	private int m_iNextBlinkTick;
	public int m_iMinFramesPerBlink = 90;
	public int m_iMaxFramesPerBlink = 240;

	// Use this for initialization
	void Start () 
	{
		m_Animator = GetComponent<Animator>();

		// The int maximum is exclusive, so with defaults the first blink is 90 to 239 frames away.
		m_iNextBlinkTick = Time.frameCount + Random.Range( m_iMinFramesPerBlink, m_iMaxFramesPerBlink );

	}
	
	// Update is called once per frame
	void Update ()
	{
		m_iCurrentTick = Time.frameCount;

		if( m_Animator != null )
		{
			if( m_iCurrentTick >= m_iNextBlinkTick )
			{
				m_Animator.SetTrigger( "Blink" );
				
				// At frame 1000 with a roll of 100, the next blink is at 1108.
				m_iNextBlinkTick = m_iCurrentTick + c_iBlinkFrameCount + Random.Range( m_iMinFramesPerBlink, m_iMaxFramesPerBlink );
			}
		}
	}

	public eCharacterPanel getCharacter()
	{
		return m_CharacterID;
	}

	 
}
}
