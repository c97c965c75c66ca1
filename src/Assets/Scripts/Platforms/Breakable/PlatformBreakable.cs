/*
 * A platform that glides into place after being spawned and shatters into loose fragments when a
 * character hits it hard enough. The spawning manager calls ReceiveManager right after
 * Instantiate, before Start runs, to pass an offset and a glide time. Update then lerps from the
 * spawn position toward spawn position minus offset over that many seconds, at 60 frames per
 * second. Start keeps the child fragments inert. A strong Character collision calls BreakPlatform,
 * which frees them, pushes the one nearest the impact, notifies the manager and destroys this
 * object.
 */
using UnityEngine;
namespace Platforms
{
    namespace Breakable
    {
        public class PlatformBreakable : PlatformBase
        {
            public AudioClip m_SFXBreaking;

            /// <summary>
            /// Threshold on the hitting character's mass times speed; for example, mass 2 at speed
            /// 100 gives 200, which just breaks the platform at the default.
            /// </summary>
            public float m_fTinselForce = 200.0f;
            public float m_fSplinterProjectionForce = 125.0f;
            /// <summary>
            /// Child pieces; each needs PolygonCollider2D, Rigidbody2D and PlatformBrokenFragment
            /// components, because Start and BreakPlatform fetch them.
            /// </summary>
            public GameObject[] m_FragmentPieces;

            private Vector2 m_v2PosOffset;
            private float m_fInitialMoveOffsetSec;
            private int m_iBirthFrame, m_iCurrentFrame;

            private Vector3 m_v3StartingPos;
            private Vector3[] m_FragmentStartingPos;

            /// <summary>
            /// Stays null unless ReceiveManager has run, in which case breaking notifies no one.
            /// </summary>
            private GameObject m_PlatformManager = null;

            // Use this for initialization
            void Start()
            {
                // Lets PlatformBase load the step sound into the AudioSource.
                base.Start();
                m_FragmentStartingPos = new Vector3[m_FragmentPieces.Length];
                m_iBirthFrame = Time.frameCount;
                m_v3StartingPos = transform.position;

                //Clean Fragments
                for( int i = 0; i < m_FragmentPieces.Length; i++ )
                {
                    // Until the break, fragments ride along as children with no collider and a
                    // sleeping kinematic body, so they neither collide nor fall.
                    m_FragmentPieces[i].GetComponent<PolygonCollider2D>().enabled = false;
                    m_FragmentPieces[i].GetComponent<Rigidbody2D>().isKinematic = true;
                    m_FragmentStartingPos[i] = m_FragmentPieces[i].transform.position;

                    m_FragmentPieces[i].GetComponent<Rigidbody2D>().Sleep();
                }
            }

            // Update is called once per frame
            void Update()
            {
                m_iCurrentFrame = Time.frameCount;
                // With a 2 s glide this covers 120 frames after birth; at birth + 60 the lerp
                // factor is 0.5, so the platform is halfway. A glide time of zero or less skips
                // the move entirely, so the lerp's division never sees zero. Example with the
                // manager at (0,0) and offset (3,0): the platform is spawned at (3,0) and glides
                // back to (0,0).
                if( m_iCurrentFrame <= m_iBirthFrame + (int)(m_fInitialMoveOffsetSec * c_iFramesPerSecond) && m_fInitialMoveOffsetSec > 0)
                {
                    // The target vector is built with z = 0, so z also blends toward zero during
                    // the glide.
                    transform.position = Vector3.Lerp( m_v3StartingPos, (new Vector3( m_v3StartingPos.x - m_v2PosOffset.x, m_v3StartingPos.y - m_v2PosOffset.y )), (float)(m_iCurrentFrame - m_iBirthFrame) / ( m_fInitialMoveOffsetSec * c_iFramesPerSecond ) );
                }
            }

            //OnCollisionEnter2D():  Calculate the desired collision force and translate it into a stage in the platform's progression to outward collapse.
            public void OnCollisionEnter2D( Collision2D a_Collider )
            {
                switch ( a_Collider.gameObject.tag.ToString() )
                {
                    case "Character":
                        // Measured on the other object's body, not this platform's.
                        float impactForce = a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude;

                        if (impactForce >= m_fTinselForce)   //This breaks the platform 
                        {
                            BreakPlatform(a_Collider.transform.position, impactForce, a_Collider.rigidbody.velocity, a_Collider.rigidbody.mass);
                        }
                        break;

                    // Projectiles, platforms, landscape and items leave the platform intact;
                    // unlisted tags only log.
                    case "Projectile":
                        break;

                    case "Platform":
                        break;

                    case "Landscape":
                        break;

                    case "Item":
                        break;


                    default:
                        Debug.Log("Unknown or unnamed tag of collision");
                        break;
                }
            }

            //BreakPlatform():  Upon destruction, send it to the Destruction manager and apply a force to the nearest fragmented piece.
            private void BreakPlatform(Vector3 a_v3ImpactPos, float a_fImpactForce, Vector2 a_v2ImpactVelocities, float a_fMassOfImpactObject)
            {
                GetComponent<AudioSource>().clip = m_SFXBreaking;
                GetComponent<AudioSource>().Play();                        //Play destructibe sound


                // Turns off the whole platform's collider so that the fragments released below
                // take over collisions.
                gameObject.GetComponent<PolygonCollider2D>().enabled = false;           //Disable collider, send a force, begin destroy timer
                // Nearest-fragment search: the first fragment seeds the best distance, and later
                // ones replace it only when strictly closer, so ties keep the earlier index.
                // Distances use x and y only.
                float closestDistance = -1.0f;
                int closestFragment = -1;

                for( int i = 0; i < m_FragmentPieces.Length; i++ )
                {
                    m_FragmentPieces[i].GetComponent<PolygonCollider2D>().enabled = true;
                    m_FragmentPieces[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    // Starts each fragment's black-out and removal timer.
                    m_FragmentPieces[i].GetComponent<PlatformBrokenFragment>().ReceiveFragmentationNotification();

                    if (closestFragment != -1)
                    {
                        if (closestDistance > Vector2.Distance(m_FragmentPieces[i].transform.position, a_v3ImpactPos))
                        {
                            closestFragment = i;
                            closestDistance = Vector2.Distance(m_FragmentPieces[i].transform.position, a_v3ImpactPos);
                        }
                    }
                    else
                    {
                        closestFragment = i;
                        closestDistance = Vector2.Distance(m_FragmentPieces[i].transform.position, a_v3ImpactPos);
                    }
                    // Detaching the fragments lets them outlive the Destroy at the end of this
                    // method.
                    m_FragmentPieces[i].transform.parent = null;
                }

                // Push = unit impact direction × impact force × mass, so it grows with mass
                // squared times speed. For example, mass 2 at speed 100 gives a magnitude of 400.
                // It is applied at the impact point rather than the centre, so it can also spin
                // the piece.
                m_FragmentPieces[closestFragment].GetComponent<Rigidbody2D>().AddForceAtPosition( (a_v2ImpactVelocities).normalized * a_fImpactForce * a_fMassOfImpactObject, a_v3ImpactPos );

                // The manager is told before this object is destroyed so it can start its respawn
                // countdown.
                if (m_PlatformManager != null)
                    m_PlatformManager.GetComponent<BreakPlatformManager.BreakablePlatformManager>().ReceiveNotificationPlatformIsDestroyed();
                Destroy(gameObject);
            }

            //ReceiveManager():  Information from the manager, integrating a new offset and movement time to the system.
            public void ReceiveManager( GameObject a_Manager, Vector2 a_v2StartPosOffset, float a_fStartPosTime )
            {
                // Must arrive before Start: Update reads the offset and glide time from the first
                // frame on.
                m_PlatformManager = a_Manager;
                m_v2PosOffset = a_v2StartPosOffset;
                m_fInitialMoveOffsetSec = a_fStartPosTime;
            }
        }
    }
}
