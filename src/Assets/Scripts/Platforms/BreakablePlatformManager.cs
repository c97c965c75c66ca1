using UnityEngine;
namespace BreakPlatformManager
{
    /// <summary>
    /// Keeps at most one breakable platform alive. Once it breaks, a randomly chosen prefab is
    /// spawned after a random wait.
    /// </summary>
    public class BreakablePlatformManager : MonoBehaviour
    {
        public Vector2 m_v2PosOffset = Vector2.zero;                    //How far the platform should be shifted to.
        public float m_fTimeShiftSetupInSec = 2.0f;                     //How much time to take to transition to the offset point
        public float m_fMinRespawnWaitInSec = 10.0f, m_fMaxRespawnWaitInSec = 25.0f;       //How long the manager should wait before respawning a platform after destroyed.
            
        public GameObject[] m_pFSpawnablePlatforms;                     //The platforms to spawn

        private GameObject m_CurrentPlatform;                           //Current Platform
        private int m_iFrameOfBreaking;                                 //Frame when the platform that was spawned broke
        private int m_iFrameWaitReconstruction;                         //Frames to wait before spawning the next platform
        private int m_iCurrentFrame;


            	// Use this for initialization
            	void Start () 
                {
                    m_iFrameOfBreaking = 0;
                    m_iCurrentFrame = 0;
                    // The first platform appears on the manager with no slide. Later ones appear
                    // at the offset and slide back over m_fTimeShiftSetupInSec.
                    SpawnNextPlatform( Vector2.zero, 0 );
				}
				
				// Update is called once per frame
				void Update () 
				{
                    m_iCurrentFrame = Time.frameCount;
                        // Unity's null check is also true for a destroyed object. A platform
                        // removed by other means is therefore respawned as soon as the last wait
                        // has elapsed.
                        if( m_CurrentPlatform == null && m_iCurrentFrame >= ( m_iFrameOfBreaking + m_iFrameWaitReconstruction ) )
                        {
                            SpawnNextPlatform( m_v2PosOffset, m_fTimeShiftSetupInSec );
                        }
				}

            //ReceiveNotificationPlatformIsDestroyed():  Breakable platform will notify this manager that it will be destroyed in the near immediate future.
            public void ReceiveNotificationPlatformIsDestroyed()
            {
                // This is the frame of this manager's last Update, so it can trail Time.frameCount
                // by one frame.
                m_iFrameOfBreaking = m_iCurrentFrame;
                m_CurrentPlatform = null;
                // Seconds are converted at a fixed 60 frames per second. The default 10–25 s gives
                // 600–1500 frames.
                m_iFrameWaitReconstruction = (int)(Random.Range( m_fMinRespawnWaitInSec, m_fMaxRespawnWaitInSec ) * 60);
            }

            //SpawnNextPlatform():  Spawn a new platform with random destructibility properties.
            void SpawnNextPlatform( Vector2 a_v2PosOffset, float a_fTimeOffset )
            {
                // The integer Range excludes its upper bound, so every index can be picked. The
                // array must not be empty.
                int platformPicker = Random.Range( 0, m_pFSpawnablePlatforms.Length );
                GameObject platform = Instantiate(m_pFSpawnablePlatforms[platformPicker], new Vector3(transform.position.x + a_v2PosOffset.x, transform.position.y + a_v2PosOffset.y, transform.position.z), Quaternion.identity) as GameObject;
                platform.GetComponent<Platforms.Breakable.PlatformBreakable>().ReceiveManager( this.gameObject, a_v2PosOffset, a_fTimeOffset );
                m_CurrentPlatform = platform;
            }

	}
}
