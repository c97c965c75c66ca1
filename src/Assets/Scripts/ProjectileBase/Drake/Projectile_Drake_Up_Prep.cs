/*
 * Shrinks and spins an object to nothing over 27 frames counted from Start, then destroys it.
 */
using UnityEngine;

public class Projectile_Drake_Up_Prep : MonoBehaviour
{
	private const int c_iLifeSpanFrames = 27;
	private int m_iBirthFrame;
	private int m_iCurrentFrame;

	// Use this for initialization
	void Start ()
	{
		m_iBirthFrame = Time.frameCount;
		m_iCurrentFrame = m_iBirthFrame;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
		// Frame 9 gives a scale of 1 - 9/27, about 0.67, on x and y.
		transform.localScale = new Vector3(1.0f-(m_iCurrentFrame/(float)c_iLifeSpanFrames), 1.0f-(m_iCurrentFrame/(float)c_iLifeSpanFrames), 1);
		// The angle grows with age and is added on every frame, so the spin speeds up.
		transform.RotateAround(this.transform.position, new Vector3(0.0f, 0.0f, 1.0f), 57.29578f*(m_iCurrentFrame/(float)c_iLifeSpanFrames)*2f);
		if(m_iCurrentFrame >= c_iLifeSpanFrames) Destroy(gameObject);
	}
}
