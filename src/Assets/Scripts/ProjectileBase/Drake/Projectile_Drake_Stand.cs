using UnityEngine;

namespace ProjectileBase.Drake
{
	/// <summary>
	/// Spinning shield that grows, holds and shrinks over a fixed number of frames. It feeds other
	/// owners' projectiles into its owner's elemental energy.
	/// </summary>
	public class Projectile_Drake_Stand : Projectile
	{
		/// <summary>
		/// Timing counts rendered frames, not seconds: growth covers frames 0-8, full size 9-18,
		/// shrink 19-24.
		/// </summary>
		private const int c_iGrowthFrames = 8;
		private const float c_fMaxGrowthSize = 1.5f;
		private const int c_iShrinkFrames = 6;
		private const int c_iLifeSpanFrames = 24;
		private const float c_fRotationSpeed = 2f;
		/// <summary>
		/// If colliding with an opposing element's projectile and is capable of blocking it, then this
		/// will be the multiplier of said value given to the owner.
		/// </summary>
		private const float c_fElementalEnergyAbsorbMultiplier = 4f;

		private bool m_bRotateClockwise = true;
		private GameObject m_gOOwner;

		// Use this for initialization
		void Start ()
		{
			// Time.frameCount taken at spawn. Every age below is counted from here.
			m_iBirthFrame = Time.frameCount;
			m_iCurrentFrame = m_iBirthFrame;
			m_DamageData.eEl_sDElementType = eElement.eElementVoid;
		}
		
		// Update is called once per frame
		void Update ()
		{
			m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
			VisualManager();
			NaturalDecayManager();
		}

		void VisualManager()
		{
			if(m_iCurrentFrame <= c_iGrowthFrames)
			{
				// Linear growth, e.g. frame 4 gives 4/8 * 1.5 = 0.75.
				float fCurScale = ((float)m_iCurrentFrame/(float)c_iGrowthFrames)*c_fMaxGrowthSize;
				// A negative x scale mirrors the sprite for counter-clockwise spin.
				transform.localScale = new Vector3(m_bRotateClockwise ? fCurScale : -fCurScale, fCurScale, fCurScale);
			}
			else if(m_iCurrentFrame > (c_iLifeSpanFrames - c_iShrinkFrames))
			{
				// Shrinks from 1.5 toward 0, e.g. frame 21 gives 1.5 - (3/6) * 1.5 = 0.75, and
				// frame 24 gives 0.
				float fCurScale = c_fMaxGrowthSize - ((float)(m_iCurrentFrame - (c_iLifeSpanFrames - c_iShrinkFrames))/(float)c_iShrinkFrames)*c_fMaxGrowthSize;
				transform.localScale = new Vector3(m_bRotateClockwise ? fCurScale : -fCurScale, fCurScale, fCurScale);
			}
			else
			{
				transform.localScale = new Vector3(m_bRotateClockwise ? c_fMaxGrowthSize : -c_fMaxGrowthSize, c_fMaxGrowthSize, c_fMaxGrowthSize);
			}

			if(m_bRotateClockwise)
			{
				// 57.29578 converts radians to degrees. RotateAround adds to the current angle
				// each frame, and the step grows with age, so the spin speeds up. At frame 12 the
				// step is 57.29578 * 0.5 * 4, about 114.6 degrees.
				transform.RotateAround(transform.position, new Vector3(0.0f, 0.0f, 1.0f), 57.29578f*(m_iCurrentFrame/(float)c_iLifeSpanFrames)*2f * 2f);
			}
			else
			{
				transform.RotateAround(transform.position, new Vector3(0.0f, 0.0f, 1.0f), 57.29578f*(m_iCurrentFrame/(float)c_iLifeSpanFrames)*2f * -2f);
			}
		}

		void NaturalDecayManager()
		{
			if(m_iCurrentFrame >= c_iLifeSpanFrames) Destroy(gameObject);
		}

		public void Initialize(int a_iOwnerID, GameObject a_Owner, bool a_bRotateClockwise)
		{
			m_DamageData.i_sDOwnerID = a_iOwnerID;
			m_bRotateClockwise = a_bRotateClockwise;
			m_gOOwner = a_Owner;

			// VisualManager rewrites the whole scale every Update from m_bRotateClockwise, so only
			// the flag decides the final sign.
			if(!a_bRotateClockwise)
			{
				transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
			}
		}

		public void OnCollisionEnter2D(Collision2D a_CollidedObject)
		{
			switch(a_CollidedObject.gameObject.tag.ToString())
			{
			case "Character":
				break;
				
			case "Projectile":
				// Projectiles from the same owner pass through untouched.
				if(a_CollidedObject.gameObject.GetComponent<Projectile>().getDamageData().i_sDOwnerID == m_DamageData.i_sDOwnerID) break;
				Debug.Log("Collision with another projectile.");
				// Energy is the other projectile's blocked drain times 4, e.g. a drain of 2.0
				// gives 8.
				float fEnergyToGive = a_CollidedObject.gameObject.GetComponent<Projectile>().getDamageData().f_sDBlockedElementalDrain * c_fElementalEnergyAbsorbMultiplier;
				Debug.Log("Absorb Amount = " + fEnergyToGive.ToString());
				// Assumes the owner passed to Initialize carries a CharacterBase.
				m_gOOwner.GetComponent<BelneTra.CharacterBase>().giveElemenalEnergy ( fEnergyToGive );
				// Only the other projectile is destroyed. The shield keeps living until its
				// lifespan ends.
				Destroy(a_CollidedObject.gameObject);
				break;
				
			case "Platform":
				break;
				
			case "Landscape":
				break;
				
			case "Item":
				Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
				break;
				
			default:
				Debug.Log("Unknown or unnamed tag of collision");
				break;
			}
		}

		/// <summary>
		/// If the collision is with the owner of the projectile, this 
		/// function will return true.  Else, it will return false.
		/// ---
		/// </summary>
		/// <returns><c>true</c>, if collided with the owner of the projectile, <c>false</c> otherwise.</returns>
		/// <param name="a_CollidedObject">A collision object.</param>
		bool IsCollidedWithOwnerCheck(Collision2D a_CollidedObject)
		{
			if ( a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID ) {
				return true;
			}
			return false;
		}

		public void OnTriggerEnter2D(Collider2D a_CollidedObject)
		{
			switch(a_CollidedObject.gameObject.tag.ToString())
			{
			case "Character":
				break;
				
			case "Projectile":
				if(a_CollidedObject.gameObject.GetComponent<Projectile>().getDamageData().i_sDOwnerID == m_DamageData.i_sDOwnerID) break;
				Debug.Log("Collision with another projectile.");
				float fEnergyToGive = a_CollidedObject.gameObject.GetComponent<Projectile>().getDamageData().f_sDBlockedElementalDrain * c_fElementalEnergyAbsorbMultiplier;
				Debug.Log("Absorb Amount = " + fEnergyToGive.ToString());
				m_gOOwner.GetComponent<BelneTra.CharacterBase>().giveElemenalEnergy ( fEnergyToGive );
				Destroy(a_CollidedObject.gameObject);
				break;
				
			case "Platform":
				Debug.Log("Trigger with a platform.");
				break;
				
			case "Landscape":
				Debug.Log("Trigger with the landscape");
				break;
				
			case "Item":
				Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
				break;

			case "Item Container":
				Debug.Log("Collision with an item container.  Handle impact later.");
				break;
				
			default:
				Debug.Log("Unknown or unnamed tag of trigger.");
				break;
			}
		}

		/// <summary>
		/// If the collision is with the owner of the projectile, this 
		/// function will return true.  Else, it will return false.
		/// ---
		/// </summary>
		/// <returns><c>true</c>, if collided with the owner of the projectile, <c>false</c> otherwise.</returns>
		/// <param name="a_CollidedObject">A collision object.</param>
		bool IsTriggerWithOwnerCheck(Collider2D a_CollidedObject)
		{
			if ( a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID ) {
				return true;
			}
			return false;
		}
	}
}
