using UnityEngine;
using System.Collections.Generic;

namespace ProjectileBase.Kaizen_Down
{
	/// <summary>
	/// Wind column alive for 96 frames. It grows over the first 16, holds, then loses height from
	/// frame 80. Its three child sprites sway sideways.
	/// </summary>
	public class Projectile_Kaizen_Down : Projectile
	{
		private const int c_iMaxFrameLife = 96;

		/// <summary>
		/// The funnel sways up to 0.125 units and both currents up to 0.25. The sway frequency is
		/// drawn between 100 and 256 in Initialize.
		/// </summary>
		private const float c_fMaxFunnelOffsetRange = 0.125f;
		private const float c_fMaxCurrentOffsetRange = 0.25f;
		private const float c_fMinOffsetSpeed = 100f;
		private const float c_fMaxOffsetSpeed = 256f;

		// Working as the BirthingEnd & Dying Start in the sprite set...
		private const int c_iBirthingEndFrame = 16;
		private const int c_iDyingStartFrame = 80;

		private const float c_fGrowthHeight = 1.5f;

		/// <summary>
		/// Will keep track of IDs that are within the area of effect (ie. Enemy Colliders).
		/// ---
		/// Here to stop multi-hit by the same object.
		/// ---
		/// </summary>
		protected List<int> m_lstInjuredIDs;
		public GameObject m_GOFunnel;
		public GameObject m_GOCurrent_Background;
		public GameObject m_GOCurrent_Foreground;
		
		private bool m_bRendering;
		private Vector3 m_v3StartingPos;
		private float m_fOffsetRandomizer;
		
		// Use this for initialization
		void Start ()
		{
			m_iBirthFrame = Time.frameCount;
			// The spawn position is captured here and reapplied during birth and dying, so the
			// column stays in place while scaling.
			m_v3StartingPos = this.transform.position;
			m_lstInjuredIDs = new List<int>();
			InitializeDamageData();
		}
		
		// Update is called once per frame
		void Update ()
		{
			m_iCurrentFrame = Time.frameCount - m_iBirthFrame;
			
			// The destroy check comes first, so the branches below only ever see frames 0-95.
			if(m_iCurrentFrame >= c_iMaxFrameLife) {
				Destroy(this.gameObject);
			} else {
				// Used to be able to turn off rendering of the top parts only when there's the
				// birthing animation.
				if(m_iCurrentFrame <= c_iBirthingEndFrame) {
					// When it first spawns...
					if(!m_bRendering && m_iCurrentFrame > 0) {
						m_bRendering = true;
						m_GOCurrent_Background.GetComponent<SpriteRenderer>().enabled = true;
						m_GOFunnel.GetComponent<SpriteRenderer>().enabled = true;
						m_GOCurrent_Foreground.GetComponent<SpriteRenderer>().enabled = true;
					}
					
					// Birthing Start...
					if(m_iCurrentFrame == c_iBirthingEndFrame) {
						this.transform.localScale = new Vector3(1, 1, 1);
					} else {
						float sizeM = ((float)m_iCurrentFrame/c_iBirthingEndFrame);
						this.transform.localScale = new Vector3(sizeM, sizeM, sizeM);
						this.transform.position = new Vector3(m_v3StartingPos.x, m_v3StartingPos.y, m_v3StartingPos.z);
					}
				} else if(m_iCurrentFrame >= c_iDyingStartFrame) {
					// Dying Animation Here...
					if(m_iCurrentFrame >= c_iMaxFrameLife) {
						m_bRendering = true;
						m_GOCurrent_Background.GetComponent<SpriteRenderer>().enabled = true;
						m_GOFunnel.GetComponent<SpriteRenderer>().enabled = true;
						m_GOCurrent_Foreground.GetComponent<SpriteRenderer>().enabled = true;
					} else {
						// Slowly shrinking down after it's done shooting up.
						float sizeM = 1.0f - ((float)(m_iCurrentFrame - c_iDyingStartFrame)/(float)c_iBirthingEndFrame);
						this.transform.localScale = new Vector3( this.transform.localScale.x, sizeM, this.transform.localScale.z );
						this.transform.position = new Vector3(m_v3StartingPos.x, m_v3StartingPos.y, m_v3StartingPos.z);
					}
				}

				// Offsetting...
				m_GOFunnel.transform.localPosition = new Vector3( Mathf.Sin(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxFunnelOffsetRange, 0f, 0f );
				m_GOCurrent_Background.transform.localPosition = new Vector3( Mathf.Cos(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxCurrentOffsetRange, 0f, 0f );
				m_GOCurrent_Foreground.transform.localPosition = new Vector3( Mathf.Cos(Time.timeSinceLevelLoad * m_fOffsetRandomizer) * c_fMaxCurrentOffsetRange, 0f, 0f );

			}
		}

		public void Initialize(int a_iOwnerID, bool a_bFaceRight, float a_fOwnerAtkWithAilment)
		{
			m_DamageData.i_sDOwnerID = a_iOwnerID;
			m_fOwnerAtkStat = a_fOwnerAtkWithAilment;
			// Randomizes the sway per instance so columns spawned together do not move in step.
			m_fOffsetRandomizer = Random.Range(c_fMinOffsetSpeed, c_fMaxOffsetSpeed);
			
			// The member variable is already default facing right, there's no need to flip the graphics if it's facing right.
			if(!a_bFaceRight) {
				m_GOFunnel.transform.localScale = new Vector3( -m_GOFunnel.transform.localScale.x, m_GOFunnel.transform.localScale.y, m_GOFunnel.transform.localScale.z);
				m_GOCurrent_Background.transform.localScale = new Vector3( -m_GOCurrent_Background.transform.localScale.x, m_GOCurrent_Background.transform.localScale.y, m_GOCurrent_Background.transform.localScale.z);
				m_GOCurrent_Foreground.transform.localScale = new Vector3( -m_GOCurrent_Foreground.transform.localScale.x, m_GOCurrent_Foreground.transform.localScale.y, m_GOCurrent_Foreground.transform.localScale.z);
			}
		}

		/// <summary>
		/// Initializes the damage data.
		/// </summary>
		protected override void InitializeDamageData() {
			m_DamageData.Initialize();
			// Taken from the collider's local size, read once in Start, unaffected by the birth
			// and dying scale.
			m_DamageData.f_sDHitBoxWidth = this.gameObject.GetComponent<BoxCollider2D>().size.x;
			m_DamageData.f_sDHitBoxHeight = this.gameObject.GetComponent<BoxCollider2D>().size.y;

			m_DamageData.eEl_sDElementType = eElement.eElementWind;
			m_DamageData.f_sDFrictionLerp = 0.1f;
			m_DamageData.f_sDAttackPower = 16.5f;
			m_DamageData.f_sDXAxisAtkForce = -615.0f;
			m_DamageData.f_sDYAxisAtkForce = 220.0f;
			m_DamageData.f_sDDizzyPower = 115.0f;
			m_DamageData.f_sDStunForce = 23.0f;
			m_DamageData.f_sDBlockedStunForce = 13.0f;
			m_DamageData.f_sDBlockedElementalDrain = 12.5f;
			m_DamageData.eA_sDAilmentType = eAilment.eAilMystify;
			m_DamageData.f_sDAilmentProbability = 0.15f;
			m_DamageData.f_sDRandomizeRange = 0.125f;
		}

		public void OnCollisionEnter2D(Collision2D a_CollidedObject)
		{
			// The injured-ID check wraps every tag. Only hit characters are ever added, so other
			// objects always pass.
			if(m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1)
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
					// (Sharp) Damage the target!  If something is wrong with this, the character will do the redirection for us. 
				case "Character":
					// The owner is never hit and is never recorded in the list.
					if(!IsCollidedWithOwnerCheck(a_CollidedObject))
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
					
				case "Item":
					Debug.Log("Collision with an item.  May move item?  May ignore item all together?");
					break;
					
				default:
					Debug.Log("Unknown or unnamed tag of collision");
					break;
				}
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
			if(m_lstInjuredIDs.IndexOf(a_CollidedObject.transform.GetInstanceID()) == -1)
			{
				switch(a_CollidedObject.gameObject.tag.ToString())
				{
					// (Sharp) Damage the target!  If something is wrong with this, the character will do the redirection for us. 
				case "Character":
					if(!IsTriggerWithOwnerCheck(a_CollidedObject))
					{
						Debug.Log("Entered player trigger.  Bring on the pain.");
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
		}

		/// <summary>
		/// If the collision is with the owner of the projectile, this 
		/// function will return true.  Else, it will return false.
		/// ---
		/// </summary>
		/// <returns><c>true</c>, if colldied with the owner of the projectile, <c>false</c> otherwise.</returns>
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
