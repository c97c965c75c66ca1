using UnityEngine;
using System.Collections.Generic;

namespace ProjectileBase.Drake
{
	/// <summary>
	/// Beam that stretches along its rotation for 11 frames, then keeps flying until frame 49. It
	/// hurts each character at most once.
	/// </summary>
	public class Projectile_Drake_Up : Projectile
	{
		// Editor GameObject Constants
		private const float c_fGrowthFrames = 11f;
		/// <summary>
		/// Scale is driven by frame count, but movement uses Time.deltaTime and so runs in units
		/// per second.
		/// </summary>
		private const float c_fStartingXScale = 0.5f;
		private const float c_fStartingYScale = 0.125f;
		private const float c_fMaxXScale = 24.0f;
		private const float c_fMaxYScale = 1.0f;
		private const float c_fGrowingSpeed = 32.75f;
		private const float c_fPostGrowthSpeed = 131f;
		private const int c_iLifeSpanFrames = 49;

		/// <summary>
		/// The default angle of PI points along negative x.
		/// </summary>
		private float m_fRotationInRad = Mathf.PI;
		/// <summary>
		/// Will keep track of IDs that are within the area of effect (ie. Enemy Colliders).
		/// ---
		/// Here to stop multi-hit by the same object.
		/// ---
		/// </summary>
		protected List<int> m_lstInjuredIDs;

		public Projectile_Drake_Up() : base()
		{
		}

		// Use this for initialization
		void Start ()
		{
			m_iBirthFrame = Time.frameCount;
			m_iCurrentFrame = m_iBirthFrame;
			m_lstInjuredIDs = new List<int>();
			InitializeDamageData();
		}
		
		// Update is called once per frame
		void Update ()
		{
			m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
			GrowthManager();
			MovementManager();
			NaturalDecayManager();
		}

		public void Initialize(int a_iOwnerID, float a_fOwnerAtkIncludeAilment, float a_fRotationInRad)
		{
			m_DamageData.i_sDOwnerID = a_iOwnerID;
			m_fOwnerAtkStat = a_fOwnerAtkIncludeAilment;
			m_fRotationInRad = a_fRotationInRad;
			// The angle is applied to the transform once in degrees. MovementManager reuses the
			// same radians, so the sprite and its travel direction agree, e.g. PI/2 turns it 90
			// degrees and moves it up.
			transform.RotateAround(this.transform.position, new Vector3(0.0f, 0.0f, 1.0f), 57.29578f*a_fRotationInRad);
		}

		void MovementManager()
		{
			if(m_iCurrentFrame <= c_fGrowthFrames) {
				// z is pinned to 1 every frame. Speed is 32.75 units per second while growing and
				// 131 afterward, four times faster.
				transform.position = new Vector3( transform.position.x + Mathf.Cos(m_fRotationInRad) * c_fGrowingSpeed * Time.deltaTime, 
				                                  transform.position.y + Mathf.Sin(m_fRotationInRad) * c_fGrowingSpeed * Time.deltaTime,
				                                  1 );
			} else {
				transform.position = new Vector3( transform.position.x + Mathf.Cos(m_fRotationInRad) * c_fPostGrowthSpeed * Time.deltaTime, 
				                                  transform.position.y + Mathf.Sin(m_fRotationInRad) * c_fPostGrowthSpeed * Time.deltaTime,
				                                  1 );
			}
		}

		void GrowthManager()
		{
			if(m_iCurrentFrame <= c_fGrowthFrames) {
				// Lerps from 0.5 x 0.125 at frame 0 to 24 x 1 at frame 11, e.g. frame 4 gives x =
				// 23.5 * 4/11 + 0.5, about 9.05.
				transform.localScale = new Vector3((c_fMaxXScale-c_fStartingXScale) * (m_iCurrentFrame/c_fGrowthFrames) + c_fStartingXScale,
				                                   (c_fMaxYScale-c_fStartingYScale) * (m_iCurrentFrame/c_fGrowthFrames) + c_fStartingYScale, 1);
			} else {
				transform.localScale = new Vector3(c_fMaxXScale, c_fMaxYScale, 1);
			}
		}

		void NaturalDecayManager()
		{
			if(m_iCurrentFrame >= c_iLifeSpanFrames) Destroy(gameObject);
		}

		/// <summary>
		/// Initializes the damage data.
		/// </summary>
		protected override void InitializeDamageData() {
			m_DamageData.Initialize();

			// This will initialize the width and height to be used by any other function that need to use these.
			// ---
			// width and height flipped for this...
			m_DamageData.f_sDHitBoxHeight = this.gameObject.GetComponent<BoxCollider2D>().size.x;
			m_DamageData.f_sDHitBoxWidth = this.gameObject.GetComponent<BoxCollider2D>().size.y;
			m_DamageData.f_sDFrictionLerp = 0.1f;

			m_DamageData.eEl_sDElementType = eElement.eElementVoid;
			m_DamageData.f_sDAttackPower = 5.0f;
			m_DamageData.f_sDXAxisAtkForce = 115.0f;
			m_DamageData.f_sDYAxisAtkForce = 150.0f;
			m_DamageData.f_sDDizzyPower = 20.0f;
			m_DamageData.f_sDStunForce = 5.0f;
			m_DamageData.f_sDBlockedStunForce = 2.0f;
			m_DamageData.f_sDBlockedElementalDrain = 2.0f;
			m_DamageData.eA_sDAilmentType = eAilment.eAilMystify;
			m_DamageData.f_sDAilmentProbability = 0.15f;
			m_DamageData.f_sDRandomizeRange = 0.2f;
		}

		public void OnCollisionEnter2D(Collision2D a_CollidedObject)
		{
			switch(a_CollidedObject.gameObject.tag.ToString())
			{
				// (Sharp) Damage the target!  If something is wrong with this, the character will do the redirection for us. 
			case "Character":
				// The key is the transform's instance ID. Collision and trigger share one list, so
				// a character is hit once across both callbacks.
				if(!IsCollidedWithOwnerCheck(a_CollidedObject)
				   && m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1)
				{
					Debug.Log("Collision with player.  Bring on the pain.");
					a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData,
					                                                                                               m_fOwnerAtkStat, true);
					m_lstInjuredIDs.Add(a_CollidedObject.transform.GetInstanceID());
				}
				break;
				
			case "Projectile":
				Debug.Log("Collision with another projectile.");
				break;
				
			case "Platform":
				Debug.Log("Collision with a platform.");
				break;
				
			case "Landscape":
				Debug.Log("Collision with the landscape");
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
			// Assumes every object tagged Character carries a CharacterBase.
			if ( a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().getInputID() == m_DamageData.i_sDOwnerID ) {
				return true;
			}
			return false;
		}

		public void OnTriggerEnter2D(Collider2D a_CollidedObject)
		{
			switch(a_CollidedObject.gameObject.tag.ToString())
			{
				// (Sharp) Damage the target!  If something is wrong with this, the character will do the redirection for us. 
			case "Character":
				// Same once-per-character rule as OnCollisionEnter2D, keyed by the transform's
				// instance ID.
				if(!IsTriggerWithOwnerCheck(a_CollidedObject)
				   && m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1)
				{
					Debug.Log("Collision with player.  Bring on the pain.");
					a_CollidedObject.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, m_DamageData,
					                                                                                               m_fOwnerAtkStat, true);
					m_lstInjuredIDs.Add(a_CollidedObject.transform.GetInstanceID());
				}
				break;
				
			case "Projectile":
				Debug.Log("Trigger with another projectile.");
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
