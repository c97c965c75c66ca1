using UnityEngine;

public class Landscape : MonoBehaviour 
{
	public AudioClip 	m_ASStepSFX;
	
	// Use this for initialization
	void Start () 
	{
		// Grab the SFX, but do not play it yet.
		if (m_ASStepSFX != null)
		{
			this.GetComponent<AudioSource>().clip = m_ASStepSFX;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public bool PlayStepSFX()
	{
		if (m_ASStepSFX != null)
		{
			// If the clip is already playing, report success without restarting it, so rapid steps
			// do not cut the sound off.
			if (this.GetComponent<AudioSource>().isPlaying)
			{
			   	return true;
			}
			
		  	this.GetComponent<AudioSource>().Play();
			return true;
		}
		
		return false;
	}
}
