/*
 * Shows a brief effect that lives for 12 rendered frames, jittering around its spawn position
 * while its scale grows toward the size given to Initialize, then destroys itself. Initialize sets
 * the target scale, and Start records the spawn position and birth frame that Update works from.
 */
namespace ProjectileBase.Kaizen_Up {
    using UnityEngine;
    
    using ProjectileBase;

    public class Projectile_Kaizen_Up : MonoBehaviour {
        private const int c_iMaxFrameLife = 12;
        private const float c_fGrowthStopPoint = 0.75f;
        private const float c_fCirclingPosAdjust = 0.05f;
        
        public GameObject m_GOBackgroundSprite;
        public GameObject m_GOForegroundSprite;
        
        private int m_iBirthFrame;
        private int m_iCurentFrame;
        private float m_fScale = 1.0f;
        private Vector2 m_v2StartingPos = Vector2.zero;

        void Start() {
            m_iBirthFrame = Time.frameCount;
            m_iCurentFrame = m_iBirthFrame;
            m_v2StartingPos = new Vector2(transform.position.x, transform.position.y);
        }

        void Update() {
            m_iCurentFrame = Time.frameCount;

            if(m_iCurentFrame > m_iBirthFrame + c_iMaxFrameLife)
                Destroy(gameObject);
            else {
                // m_iCurentFrame is an integer, so adding it times PI flips the sign of both sine
                // and cosine each frame. The x offset swings by 0.05 times the sine of level time,
                // and y shifts by 0.025, alternating sign frame to frame.
                gameObject.transform.position = 
                    new Vector3( m_v2StartingPos.x + Mathf.Sin(Time.timeSinceLevelLoad + m_iCurentFrame*Mathf.PI)*c_fCirclingPosAdjust, 
                    m_v2StartingPos.y - Mathf.Cos(m_iCurentFrame*Mathf.PI)*(c_fCirclingPosAdjust/2.0f), 
                    gameObject.transform.position.z);
                
                int iElapsedFrames = m_iCurentFrame - m_iBirthFrame;
                // Over the first 9 frames, scale is a quarter of m_fScale plus elapsed/12 of it;
                // with m_fScale 1, frame 4 gives 0.25 + 0.333 = 0.583. From frame 9 on, scale is
                // held at m_fScale.
                if(iElapsedFrames < 9) {
                    float fCurrentScaleLerp = ((float) iElapsedFrames)/(c_iMaxFrameLife);
                    gameObject.transform.localScale = new Vector3(
                        m_fScale * (1.0f - c_fGrowthStopPoint) + fCurrentScaleLerp * m_fScale, 
                        m_fScale * (1.0f - c_fGrowthStopPoint) + fCurrentScaleLerp * m_fScale,
                        m_fScale * (1.0f - c_fGrowthStopPoint) + fCurrentScaleLerp * m_fScale);
                }
                else
                    gameObject.transform.localScale = new Vector3(m_fScale, m_fScale, m_fScale);
            }
        }
        
        public void Initialize(float a_fTransformScale, float a_fAnimationOffset) {
            m_fScale = a_fTransformScale;
            // Applied at once, so the object has the requested size before Update starts rescaling
            // it.
            gameObject.transform.localScale = new Vector3(m_fScale, m_fScale, m_fScale);
        }
    }
}
