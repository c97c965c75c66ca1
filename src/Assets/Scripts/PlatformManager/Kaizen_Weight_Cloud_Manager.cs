/*
 * Keeps at most one weight cloud platform alive at its own position, and respawns a random prefab
 * after a random delay once the current platform is released. The spawned platform is handed this
 * GameObject so it can call ReleaseCurrentPlatform, which clears the reference and records the
 * frame that starts the wait.
 */
using UnityEngine;

namespace PlatformManager
{
	public class Kaizen_Weight_Cloud_Manager : MonoBehaviour
	{
		public	GameObject[]	pF_CloudPrefabs;
		public 	float 			m_fMinRespawnWaitSec = 5.0f;
		public 	float 			m_fMaxRespawnWaitSec = 15.0f;
			
		private GameObject 	m_gOCurrentPlatform;
		private int 		m_iPlatformDestroyedFrame;
		private int			m_iCurrentFrame;
		private float 		m_fNextRespawnDelay = 5.0f;

		private void Start()
		{
			SpawnNextPlatform();
			m_fNextRespawnDelay = Random.Range(m_fMinRespawnWaitSec, 
					m_fMaxRespawnWaitSec);
		}
		private void Update()
		{
			m_iCurrentFrame = Time.frameCount;
			// The delay in seconds is turned into frames at 60 per second: a 10-second delay waits
			// 600 frames after release.
			if (m_gOCurrentPlatform == null && m_iCurrentFrame >= 
					m_iPlatformDestroyedFrame + (m_fNextRespawnDelay * 60.0f))
			{
				if (SpawnNextPlatform())
				{
					m_fNextRespawnDelay = Random.Range(m_fMinRespawnWaitSec, 
						m_fMaxRespawnWaitSec);
				}
			}
		}
	
		// Private methods
		//-------------------------------
		private bool SpawnNextPlatform()
		{
			// Keeps a single platform at a time; returning false makes Update keep the old delay.
			if (m_gOCurrentPlatform != null)
			{
				Debug.Log("Error attempting to spawn in next weight platform as " +
					"there is already one.");
				return false;
			}
			
			int iVariance = Random.Range(0, pF_CloudPrefabs.Length);
			
			GameObject gOObject = GameObject.Instantiate(pF_CloudPrefabs[iVariance], 
					this.transform.position,
					this.transform.rotation) as GameObject;
			
			// Pass the reference of this game object to the platform.	
			gOObject.GetComponent<Platforms.Weight.PlatformWeight>()
					.getPlatformManger(this.gameObject);
			m_gOCurrentPlatform = gOObject;
			
			return true;
		}
		
		public void ReleaseCurrentPlatform()
		{
			m_gOCurrentPlatform = null;
			m_iPlatformDestroyedFrame = Time.frameCount;
		}
	}
}
