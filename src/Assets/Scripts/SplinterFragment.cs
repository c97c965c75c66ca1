/*
 * Destroys its own GameObject 240 frames after the frame in which its Start ran, so its lifetime
 * is counted in frames, not seconds.
 */
using UnityEngine;

public class SplinterFragment : MonoBehaviour 
{
	private const int c_iLifeLength = 240;
	
	private int m_iCurrentFrame;
	private int m_iBirthFrame;
	
	private void Start()
	{
		m_iBirthFrame = Time.frameCount;
		m_iCurrentFrame = m_iBirthFrame;
	}
	private void Update()
	{
		m_iCurrentFrame = Time.frameCount;
		if (m_iCurrentFrame >= m_iBirthFrame + c_iLifeLength)
		{
			GameObject.Destroy(this.gameObject);
		}
	}
}
