/*
 * Holds still for 14 frames, then drifts diagonally upward, to the right when m_bDispurse1 is set
 * and to the left otherwise. It destroys itself 74 frames after Start.
 */
using UnityEngine;

public class Projectile_Drake_Duck_Dispurse : MonoBehaviour
{
    //==================
    //Public Variables
    //==================
    const float c_fFrameBeginMoving = 14.0f;
    const float c_fXAxisSpeed = 24.0f;
    const float c_fYAxisSpeed = 16.0f;
    const int c_iLifeSpanFrames = 74;
    /// <summary>
    /// True moves right and false moves left. Vertical motion is the same either way.
    /// </summary>
    public bool m_bDispurse1 = true;

    //====================
    //Private Variables
    //====================
    private int m_iBirthFrame;
    private int m_iCurrentFrame;

	// Use this for initialization
	void Start ()
    {
        //setting up variables
        m_iBirthFrame = Time.frameCount;
        m_iCurrentFrame = m_iBirthFrame;
    }
	
	// Update is called once per frame
	void Update ()
    {
        //setting up variables
        m_iCurrentFrame = Time.frameCount;

        //execute frame algorithm if alive
        if (m_iCurrentFrame >= m_iBirthFrame + c_iLifeSpanFrames)
        {
            // The lifetime check runs before movement, so motion happens only from frame 14 to
            // frame 73 after birth, 60 frames in all.
            Destroy(gameObject);
        }
        else if (m_iCurrentFrame >= m_iBirthFrame + c_fFrameBeginMoving)
        {
            if (m_bDispurse1)
            {
                // Speeds are in units per second, giving a 3:2 slope. At 60 fps that is about 0.4
                // across and 0.27 up per frame.
                this.transform.position = new Vector3(this.transform.position.x + (c_fXAxisSpeed * Time.deltaTime), this.transform.position.y + (c_fYAxisSpeed * Time.deltaTime), this.transform.position.z);
            }
            else
            {
                this.transform.position = new Vector3(this.transform.position.x - (c_fXAxisSpeed * Time.deltaTime), this.transform.position.y + (c_fYAxisSpeed * Time.deltaTime), this.transform.position.z);
            }
        }
	}
}
