/*
 * Moves the platform back and forth between its starting position and the world position m_EndPos
 * over a cycle of m_iCycleLengthInSecs seconds, counted in frames at 60 frames per second. Update
 * turns frames since Start into a cycle position from 0 up to just under 1. FixedUpdate maps that
 * position to a point on the line: the first half goes out and the second half comes back. Within
 * each half, the first and last quarters follow a squared ease and the middle moves at a constant
 * rate.
 */
using UnityEngine;
namespace Platforms
{
    namespace Moving
    {
        public class PlatformMoving : PlatformBase
        {
            public int m_iCycleLengthInSecs = 6;
            public Vector2 m_EndPos = Vector2.zero;

            private Vector3 m_StartPos = Vector3.zero;
            private int m_iBirthFrame, m_iCurrentFrame;
            private float m_fCyclePosition;
            private Transform Instance;

            // Use this for initialization
            void Start() 
            {
                base.Start();
                Instance = transform;
                m_StartPos = Instance.position;
                m_iBirthFrame = Time.frameCount;
                m_iCurrentFrame = m_iBirthFrame;
            }
			
			// Update is called once per frame
			void Update () 
			{
                // Wraps frames since birth into one cycle. For example, a 6 s cycle is 360 frames,
                // so 400 frames after birth gives frame 40.
                m_iCurrentFrame = ( Time.frameCount - m_iBirthFrame ) % (m_iCycleLengthInSecs * c_iFramesPerSecond);
                m_fCyclePosition = (float)m_iCurrentFrame / (float)(m_iCycleLengthInSecs * c_iFramesPerSecond);
			}

            /// <summary>
            /// Reads the cycle position left by the latest Update; before the first Update it is 0,
            /// the starting position.
            /// </summary>
            void FixedUpdate()
            {
                if( m_fCyclePosition < 0.5f )    //forwards
                {
                    if (m_fCyclePosition < 0.125f)
                    {
                        // Ease-in: fraction = (8p)² / 16. At p = 0.0625 that is 0.015625, and at p
                        // = 0.125 it reaches 0.0625 of the way.
                        Instance.position = Vector2.Lerp((Vector2)m_StartPos, m_EndPos, m_fCyclePosition * 8 * (m_fCyclePosition * 8) / 8 * 0.5f);
                    }
                    else if (m_fCyclePosition > 0.375f)
                    {
                        float normalize = (0.5f - m_fCyclePosition);
                        // Mirror of the ease-in about the half-cycle point: at p = 0.375 this
                        // gives 0.9375, and at p = 0.5 it gives exactly 1, the end position.
                        Instance.position = Vector2.Lerp((Vector2)m_StartPos, m_EndPos, 1f - normalize * 8 * ( normalize * 8 ) / 8 * 0.5f);
                    }
                    else
                    {
                        // Linear stretch joining the two eases: p = 0.125 gives 0.0625 and p =
                        // 0.375 gives 0.9375, so the platform crosses seven eighths of the path
                        // here.
                        Instance.position = Vector2.Lerp((Vector2)m_StartPos, m_EndPos , (m_fCyclePosition - 0.125f) * (3.5f) + 0.0625f);
                    }

                }
                else if( m_fCyclePosition < 0.625f )       //backwards, speeding up
                {
                    float normalize = (m_fCyclePosition - 0.5f);
                    // The return leg reuses the same curves, with the end position as the origin.
                    Instance.position = Vector2.Lerp(m_EndPos, (Vector2)m_StartPos, normalize * 8 * ( normalize * 8 ) / 8 * 0.5f );
                }
                else if( m_fCyclePosition > 0.875f )       //slowing down
                {
                    float normalize = 1f - (m_fCyclePosition);
                    Instance.position = Vector2.Lerp(m_EndPos, (Vector2)m_StartPos, 1f - normalize * 8 * (normalize * 8) / 8 * 0.5f);
                }
                else
                {
                    // m_StartPos converts to a Vector2, so writing the result back sets the
                    // platform's z to 0, as in the other branches.
                    Instance.position = Vector2.Lerp( m_EndPos, m_StartPos, (m_fCyclePosition - 0.625f) * (3.5f) + 0.0625f );
                }
            }


        }
    }
}
