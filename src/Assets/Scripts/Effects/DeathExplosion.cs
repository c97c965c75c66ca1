/*
 * Drives a short explosion effect. Each frame it moves eight assigned fragment objects outward in
 * eight directions and fades them toward transparent, then destroys the whole object after 30
 * frames. Lifetime is counted in frames, but movement is scaled by frame time, so the distance
 * covered before removal depends on the frame rate.
 */
using UnityEngine;

public class DeathExplosion : MonoBehaviour
{
    //==================
    //Public Variables
    //==================
    const float c_fExplosionSpeed = 99.0f;
    /// <summary>
    /// Life span in frames, compared against the frames elapsed since Start.
    /// </summary>
    const int c_iLifeSpan = 30;
    /// <summary>
    /// All eight fragments must be assigned, because Update moves and recolours every one of them.
    /// </summary>
    public GameObject m_Fragment1;
    public GameObject m_Fragment2;
    public GameObject m_Fragment3;
    public GameObject m_Fragment4;
    public GameObject m_Fragment5;
    public GameObject m_Fragment6;
    public GameObject m_Fragment7;
    public GameObject m_Fragment8;

    //====================
    //Private Variables
    //====================
    private int m_iBirthFrame;
    private int m_iCurrentFrame;

    // Use this for initialization
    void Start()
    {
        //setting up variables
        m_iBirthFrame = Time.frameCount;
        m_iCurrentFrame = m_iBirthFrame;
    }

    // Update is called once per frame
    void Update()
    {
        //frames elapsed since birth
        m_iCurrentFrame = Time.frameCount - m_iBirthFrame;

        // Here m_iCurrentFrame counts frames since birth rather than holding an absolute frame
        // number. On elapsed frame 30 the object is destroyed before it moves again.
        if (m_iCurrentFrame >= c_iLifeSpan)
        {
            Destroy(gameObject);
        }
        else
        {
            // Steps are in units per second scaled by frame time. At 60 fps the long step is about
            // 1.1 and the short step about 0.55 per frame.
            float fShortStep = 33.0f * Time.deltaTime;
            float fLongStep = 66.0f * Time.deltaTime;
            // Multiplying by local scale lets a negative scale mirror the pattern and a larger
            // scale spread it further.
            float fScaleX = this.transform.localScale.x;
            float fScaleY = this.transform.localScale.y;

            //fragments fly outward in eight directions
            m_Fragment1.transform.position = new Vector3(m_Fragment1.transform.position.x - fLongStep * fScaleX, m_Fragment1.transform.position.y + fShortStep * fScaleY);
            // Each fragment takes the long step on one axis and the short step on the other, so
            // the paths lie about 26.6 degrees off an axis in every quadrant. Fragment 1 heads
            // left and a little up, and this one heads up and a little left.
            m_Fragment2.transform.position = new Vector3(m_Fragment2.transform.position.x - fShortStep * fScaleX, m_Fragment2.transform.position.y + fLongStep * fScaleY);
            m_Fragment3.transform.position = new Vector3(m_Fragment3.transform.position.x + fShortStep * fScaleX, m_Fragment3.transform.position.y + fLongStep * fScaleY);
            m_Fragment4.transform.position = new Vector3(m_Fragment4.transform.position.x + fLongStep * fScaleX, m_Fragment4.transform.position.y + fShortStep * fScaleY);
            m_Fragment5.transform.position = new Vector3(m_Fragment5.transform.position.x - fLongStep * fScaleX, m_Fragment5.transform.position.y - fShortStep * fScaleY);
            m_Fragment6.transform.position = new Vector3(m_Fragment6.transform.position.x - fShortStep * fScaleX, m_Fragment6.transform.position.y - fLongStep * fScaleY);
            m_Fragment7.transform.position = new Vector3(m_Fragment7.transform.position.x + fShortStep * fScaleX, m_Fragment7.transform.position.y - fLongStep * fScaleY);
            m_Fragment8.transform.position = new Vector3(m_Fragment8.transform.position.x + fLongStep * fScaleX, m_Fragment8.transform.position.y - fShortStep * fScaleY);

            //fade out over the life span
            Color FadeColor = new Color(0.0625f, 0.0625f, 0.0625f, 1.0f - m_iCurrentFrame / (float)c_iLifeSpan);
            // Alpha falls linearly as 1 - elapsed/30: it is 1 at birth, 0.5 at frame 15 and about
            // 0.03 on frame 29, the last frame drawn. Every fragment gets the same dark grey
            // colour.
            m_Fragment1.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment2.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment3.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment4.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment5.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment6.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment7.GetComponent<SpriteRenderer>().color = FadeColor;
            m_Fragment8.GetComponent<SpriteRenderer>().color = FadeColor;
        }
    }
}
