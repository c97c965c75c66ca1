/*
 * One loose piece of a breakable platform. It sits idle until ReceiveFragmentationNotification
 * stamps the break frame. After that, Update paints its sprite black 160 frames later and destroys
 * it 180 frames after the break. Collisions with characters can spray splinters through the
 * referenced splinter generator, play a hit sound, and send a zero-damage hit that carries only
 * stun values so the character flinches. Collisions with platforms, landscape and items only play
 * the sound, once the relevant mass times speed passes the sound threshold.
 */
using UnityEngine;
namespace Platforms
{
    namespace Breakable
    {
        public class PlatformBrokenFragment : PlatformBase
        {
            /// <summary>
            /// Sent as the stun force of the flinch hit when the character is not guarding.
            /// </summary>
            private const float c_fFlinchRating = 2.0f;                 //How much flinch resistance an unguarded character has against this.
            private const float c_fFlinchGuardedRating = 1.0f;          //How much flinch resistance a guarded character has against this.
            /// <summary>
            /// 180 frames is 3 s at 60 frames per second; 160 frames is about 2.7 s, so the piece
            /// is black for its last 20 frames.
            /// </summary>
            private const int c_iFragmentationLifeInFrames = 180;           //How long before the object disappears
            private const int c_iFragmentDispurseFrame = 160;               //After how long a certain point before disappearing will the fragment stop being a collider and be hidden shrouded in shadow.

                public AudioClip m_SFXFragmentCollision;
                public GameObject m_pFSplinterGenerator;

                /// <summary>
                /// Compared with this fragment's own mass times speed, not the character's.
                /// </summary>
                public float c_fMinForceToCauseCharFlinch = 80.0f;              //Force to cause interruption of a character's action.
                public float m_fFragmentationCollisionForceForSFX = 100.0f;      //Minimum Force to play Sound Effect
                /// <summary>
                /// Splinter thresholds on the character's mass times speed: 150 and above sprays a
                /// batch, from 75 a single splinter.
                /// </summary>
                public float m_fFragmentSmall = 75.0f, m_fFragmentBig = 150.0f;            //fragment-sized collisions

            /// <summary>
            /// While false, Update's timers are skipped, so a piece that was never broken never
            /// expires.
            /// </summary>
            private bool m_bFragmented;                                     //If the platform has been broken down to this degree
            private int m_iFrameOfFragmentation;                            //When the intial Breaking has occurred
            private int m_iCurrentFrame;


                // Use this for initialization
                void Start() 
                {
                    base.Start();
                    m_iFrameOfFragmentation = 0;
                    m_iCurrentFrame = 0;
                    m_bFragmented = false;
				}
				
				// Update is called once per frame
				void Update () 
				{
                    m_iCurrentFrame = Time.frameCount;
                    if (m_bFragmented)
                    {
                        // The removal check comes first, so on the last frame the piece is
                        // destroyed rather than recoloured. For example, broken at frame 1000:
                        // black from 1160, gone at 1180.
                        if( m_iCurrentFrame >= m_iFrameOfFragmentation + c_iFragmentationLifeInFrames )
                            Destroy( gameObject );
                        else if( m_iCurrentFrame >= m_iFrameOfFragmentation + c_iFragmentDispurseFrame )
                            gameObject.GetComponent<SpriteRenderer>().color = Color.black;

                    }
                
				}

            //PlayCollisionSFX()
            private void PlayCollisionSFX()
            {
                GetComponent<AudioSource>().clip = m_SFXFragmentCollision;
                GetComponent<AudioSource>().Play();
            }

            //OnCollisionEnter2D():  Have the platform fragments react to other objects that they physically interact with.
            public void OnCollisionEnter2D(Collision2D a_Collider)
            {
                switch (a_Collider.gameObject.tag.ToString())
                {
                    case "Character":
                        float impactForce = a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude;

                        // Below this threshold nothing happens but the flinch check. With the
                        // defaults it is 100, above m_fFragmentSmall's 75, so the single-splinter
                        // branch only runs for forces from 100 to 149.
                        if (impactForce >= m_fFragmentationCollisionForceForSFX)
                        {
                            if (impactForce >= m_fFragmentBig)
                            {
                                // Spawns one splinter per 2 × m_fFragmentSmall (150) of force,
                                // counting a partial step as a whole one. For example, 160 gives
                                // splinters at 160 and 10 (two), 300 gives two, and 301 gives
                                // three.
                                for (float i_sSplinterGenerationValue = impactForce; i_sSplinterGenerationValue > 0; i_sSplinterGenerationValue -= 2 * m_fFragmentSmall )
                                {
                                    // The integer Random.Range excludes its upper bound, giving 0,
                                    // 1 or 2, and 0 lands in default. Case 1 keeps the character's
                                    // velocity direction, case 2 swaps x and y, and default turns
                                    // it a quarter turn clockwise as (y, −x). Each component gets
                                    // its own random scale from 0.5 to 1.25.
                                    int SplinterPath = Random.Range(0, 3);
                                    switch (SplinterPath)
                                    {
                                        case 1:
                                            m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter( gameObject.transform.position, new Vector2( a_Collider.rigidbody.velocity.x * Random.Range( 0.5f, 1.25f ), a_Collider.rigidbody.velocity.y * Random.Range( 0.5f, 1.25f ) ) );
                                            break;

                                        case 2:
                                            m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter( gameObject.transform.position, new Vector2( a_Collider.rigidbody.velocity.y * Random.Range( 0.5f, 1.25f ), a_Collider.rigidbody.velocity.x * Random.Range( 0.5f, 1.25f ) ) );
                                            break;

                                        default:
                                            m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter( gameObject.transform.position, new Vector2( a_Collider.rigidbody.velocity.y * Random.Range( 0.5f, 1.25f ), -a_Collider.rigidbody.velocity.x * Random.Range( 0.5f, 1.25f ) ) );
                                            break;
                                    }
                                }
                            }
                            else if (impactForce >= m_fFragmentSmall)
                            {
                                // Same three direction choices, with a weaker and wider scale of
                                // 0.35 to 1.1 per component.
                                int SplinterPath = Random.Range(0, 3);
                                switch (SplinterPath)
                                {
                                    case 1:
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position, new Vector2(a_Collider.rigidbody.velocity.x * Random.Range(0.35f, 1.1f), a_Collider.rigidbody.velocity.y * Random.Range(0.35f, 1.1f)));
                                        break;

                                    case 2:
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position, new Vector2(a_Collider.rigidbody.velocity.y * Random.Range(0.35f, 1.1f), a_Collider.rigidbody.velocity.x * Random.Range(0.35f, 1.1f)));
                                        break;

                                    default:
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter( gameObject.transform.position, new Vector2( a_Collider.rigidbody.velocity.y * Random.Range( 0.35f, 1.1f ), -a_Collider.rigidbody.velocity.x * Random.Range( 0.35f, 1.1f ) ) );
                                        break;
                                }
                            }

                            // Plays whenever the sound threshold is met, including the case where
                            // no splinter was thrown.
                            PlayCollisionSFX();
                        }

                        // Uses this fragment's own mass times speed, so a flying piece knocks the
                        // character, while a resting piece that the character lands on does not.
                        if (( GetComponent<Rigidbody2D>().mass * GetComponent<Rigidbody2D>().velocity.magnitude ) >= c_fMinForceToCauseCharFlinch)
                        {
                            //Interrupt So Player Can React
                            ProjectileBase.sDamage Collision = new ProjectileBase.sDamage();
                            // Every field is then set explicitly; only the two stun values are
                            // nonzero, so the hit interrupts without damage, knockback, element or
                            // ailment.
                            Collision.Initialize();

                            Collision.f_sDHitBoxHeight = 0.0f;
                            Collision.f_sDHitBoxWidth = 0.0f;
                            Collision.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                            Collision.f_sDAttackPower = 0.0f;

                            Collision.f_sDXAxisAtkForce = 0.0f;
                            Collision.f_sDYAxisAtkForce = 0.0f;

                            Collision.f_sDDizzyPower = 0.0f;
                            Collision.f_sDStunForce = c_fFlinchRating;
                            Collision.f_sDBlockedStunForce = c_fFlinchGuardedRating;

                            Collision.f_sDBlockedElementalDrain = 0.0f;

                            Collision.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                            Collision.f_sDAilmentProbability = 0.0f;

                            Collision.f_sDRandomizeRange = 0.0f;

                            // Needs a BelneTra.CharacterBase on the Character-tagged object; the
                            // hit is reported as coming from this fragment's position.
                            a_Collider.gameObject.GetComponent<BelneTra.CharacterBase>().AttemptInflictInjuryToMe(transform.position, Collision, 0, false);
                        }
                        break;

                    case "Projectile":
                        break;

                    case "Platform":

                        // Either body moving hard enough is enough to trigger the sound.
                        if ((a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude) >= m_fFragmentationCollisionForceForSFX
                            || (GetComponent<Rigidbody2D>().mass * GetComponent<Rigidbody2D>().velocity.magnitude) >= m_fFragmentationCollisionForceForSFX)
                        {
                            PlayCollisionSFX();
                        }

                        break;

                    case "Landscape":

                        // Only this fragment's own mass times speed is checked for landscape.
                        if ((GetComponent<Rigidbody2D>().mass * GetComponent<Rigidbody2D>().velocity.magnitude) >= m_fFragmentationCollisionForceForSFX )
                        {
                            PlayCollisionSFX();
                        }

                        break;

                    case "Item":

                        if ((a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude) >= m_fFragmentationCollisionForceForSFX
                            || (GetComponent<Rigidbody2D>().mass * GetComponent<Rigidbody2D>().velocity.magnitude) >= m_fFragmentationCollisionForceForSFX)
                        {
                            PlayCollisionSFX();
                        }

                        break;


                    default:
                        Debug.Log("Unknown or unnamed tag of collision");
                        break;
                }
            }

            //ReceiveFragmentationNotification():  Recognizes that this particular platform has been broken, and that appropriate action can be taken.
            public void ReceiveFragmentationNotification()
            {
                // Guard so that a repeated notification does not restart the life timer.
                if (m_bFragmented == false)
                {
                    m_bFragmented = true;
                    m_iFrameOfFragmentation = Time.frameCount;
                }
            }
        }
    }
}
