using UnityEngine;

namespace Platforms.Weight
{
	/// <summary>
	/// Cloud platform that gains weight from bodies resting on it, loses weight over time, warns at
	/// 75% of the limit and dissolves at the limit.
	/// </summary>
	public class PlatformWeight : PlatformBase 
	{
		private const float c_fWarningNoticePercentage = 0.75f;
		private const float c_fAlphaAdjust = 0.50f;

		public float m_fWeightValueLimit = 500.0f;
		public float m_fWeightRecoveryPerSecRate = 10.0f;
		public AudioClip m_SFXLanding;		
		public AudioClip m_SFXDissolve;		
		
		// Start,Update, and other private methods
		//----------------------------------------
		private 	float 		m_fCurrentWeightRating;
		private 	GameObject 	m_PlatformManager;
		private void Start()
		{
			base.Start();
			m_fCurrentWeightRating = 0.0f;
			
			this.GetComponent<ParticleSystem>().Stop();
		}
		private void Update()
		{
			// Kick down the weight during the update.
			if (m_fCurrentWeightRating > 0.0f)
			{
				// The weight drains by the rate per second. It can dip just below zero for one
				// frame and stops draining there.
				m_fCurrentWeightRating -= (m_fWeightRecoveryPerSecRate * Time.deltaTime);	
			}
			
			// Determine if its time to start flickering out.
			if (m_fCurrentWeightRating / m_fWeightValueLimit >= c_fWarningNoticePercentage)
			{
				// Sound and particles start only once, not again every frame while the warning
				// lasts.
				if (!this.GetComponent<ParticleSystem>().isPlaying)
				{
					this.GetComponent<AudioSource>().clip = m_SFXDissolve;
					this.GetComponent<AudioSource>().Play();
					this.GetComponent<ParticleSystem>().Play();
				}				
				
				// Make the cloud semi-transparent.
				this.gameObject.GetComponent<SpriteRenderer>().color = 
					new Color(1.0f, 1.0f, 1.0f, c_fAlphaAdjust);
			}
			else
			{
				// Make the cloud solid.
				this.gameObject.GetComponent<SpriteRenderer>().color = 
					Color.white;
			}
		}
		// End of private methods
		//---------------------------------------
		
		public void getPlatformManger(GameObject a_PlatformManager)
		{
			// Without this manager the platform still dissolves, but nothing is told to release
			// it.
			m_PlatformManager = a_PlatformManager;
		}
		
		public override void PlayLandingSFX()
		{
			this.GetComponent<AudioSource>().Stop();
			this.GetComponent<AudioSource>().clip = m_SFXLanding;
			this.GetComponent<AudioSource>().Play();
		}
		
		public void OnCollisionStay2D(Collision2D a_Collider)
		{			
			// Accumulate weight to the platform.  Slowly recover.
			m_fCurrentWeightRating += a_Collider.gameObject.GetComponent
				<Rigidbody2D>().mass * Time.deltaTime;
			
			// Determine if weight threshold has been passed and kill the game object.
			if (m_fCurrentWeightRating >= m_fWeightValueLimit)
			{
				this.GetComponent<AudioSource>().Stop();
				this.GetComponent<AudioSource>().clip = m_SFXDissolve;
				// PlayClipAtPoint plays on its own temporary object, so the sound outlives the
				// destroyed platform.
				AudioSource.PlayClipAtPoint(m_SFXDissolve, this.transform.position);
				
				if (m_PlatformManager != null)
				{					
					m_PlatformManager.GetComponent<PlatformManager.Kaizen_Weight_Cloud_Manager>()
						.ReleaseCurrentPlatform();
				}
				else
				{
					Debug.Log("This platform has lost connection with the platform manager.");
				}
				
				GameObject.Destroy(this.gameObject);
			}
		}
	}
}
