/*
 * Shows a short assembly animation before an item appears. Three fragment transforms start spread
 * around the centre and move in turn to the centre. After 120 frames the script spawns the real
 * item prefab at its own position and destroys itself. The item manager object passed to
 * ReceiveItemManager is handed on to the spawned item, so ReceiveItemManager must be called before
 * the swap or the item receives null.
 */
using UnityEngine;

namespace Items {
    public class ItemPrep : MonoBehaviour {
        //-------------------------------------------------------------------------
        private const int c_iLifeSpanFrames = 120;
        private const int c_iFragmentMovementLengthFrames = 30;
        private const int c_iFragment1BeginMovingFrame = 0;
        private const int c_iFragment2BeginMovingFrame = 30;
        private const int c_iFragment3BeginMovingFrame = 60;

        private const float c_fFragmentTravelDistance = 100f;

        //-------------------------------------------------------------------------
        public GameObject m_gOMyRealItem;
        public Transform m_TFragment1;
        public Transform m_TFragment2;
        public Transform m_TFragment3;

        //-------------------------------------------------------------------------
        private int m_iCurrentTick;
        private int m_iBirthTick;

        Vector3 m_v3LocalOffsetFrag1 = Vector3.zero;
        Vector3 m_v3LocalOffsetFrag2 = Vector3.zero;
        Vector3 m_v3LocalOffsetFrag3 = Vector3.zero;

        private GameObject m_ItemManager;

        //-------------------------------------------------------------------------

        // Use this for initialization
        void Start() {
            m_iBirthTick = Time.frameCount;
            m_iCurrentTick = m_iBirthTick;

            // Places the fragments on a circle of radius 100 at 0, 120 and 240 degrees, negated.
            // Fragment 1 is at (0, -100), fragment 2 at about (-86.6, 50) and fragment 3 at about
            // (86.6, 50).
            m_v3LocalOffsetFrag1 = new Vector3(Mathf.Sin(0) * -c_fFragmentTravelDistance, Mathf.Cos(0) * -c_fFragmentTravelDistance);
            m_v3LocalOffsetFrag2 = new Vector3(Mathf.Sin(Mathf.PI * 2.0f / 3.0f) * -c_fFragmentTravelDistance, Mathf.Cos(Mathf.PI * 2.0f / 3.0f) * -c_fFragmentTravelDistance);
            m_v3LocalOffsetFrag3 = new Vector3(Mathf.Sin(Mathf.PI * 2.0f * 2.0f / 3.0f) * -c_fFragmentTravelDistance, Mathf.Cos(Mathf.PI * 2.0f * 2.0f / 3.0f) * -c_fFragmentTravelDistance);

            m_TFragment1.localPosition = m_v3LocalOffsetFrag1;
            m_TFragment2.localPosition = m_v3LocalOffsetFrag2;
            m_TFragment3.localPosition = m_v3LocalOffsetFrag3;
        }

        // Update is called once per frame
        void Update() {
            m_iCurrentTick = Time.frameCount;

            // Destroy takes effect at the end of the frame, so the rest of Update still runs on
            // the swap frame.
            if (m_iCurrentTick >= m_iBirthTick + c_iLifeSpanFrames) {
                SwapThisIntoRealItem();
            }

            if (m_iCurrentTick >= m_iBirthTick) {
                // Fragment 1 moves during frames 0 to 29 after birth. For example, at 15 frames t
                // = 15 / 30 = 0.5, so it sits halfway. Fragments 2 and 3 do the same during frames
                // 30 to 59 and 60 to 89, then all three stay at the centre until the swap.
                if (m_iCurrentTick < m_iBirthTick + c_iFragment1BeginMovingFrame + c_iFragmentMovementLengthFrames) {
                    m_TFragment1.localPosition = Vector3.Lerp(m_v3LocalOffsetFrag1, Vector3.zero, (float)(m_iCurrentTick - m_iBirthTick) / c_iFragmentMovementLengthFrames);
                }
                else {
                    m_TFragment1.localPosition = Vector3.zero;
                }
            }

            if (m_iCurrentTick >= m_iBirthTick + c_iFragment2BeginMovingFrame) {
                if (m_iCurrentTick < m_iBirthTick + c_iFragment2BeginMovingFrame + c_iFragmentMovementLengthFrames) {
                    m_TFragment2.localPosition = Vector3.Lerp(m_v3LocalOffsetFrag2, Vector3.zero, (float)(m_iCurrentTick - m_iBirthTick - c_iFragment2BeginMovingFrame) / c_iFragmentMovementLengthFrames);
                }
                else {
                    m_TFragment2.localPosition = Vector3.zero;
                }
            }

            if (m_iCurrentTick >= m_iBirthTick + c_iFragment3BeginMovingFrame) {
                if (m_iCurrentTick < m_iBirthTick + c_iFragment3BeginMovingFrame + c_iFragmentMovementLengthFrames) {
                    m_TFragment3.localPosition = Vector3.Lerp(m_v3LocalOffsetFrag3, Vector3.zero, (float)(m_iCurrentTick - m_iBirthTick - c_iFragment3BeginMovingFrame) / c_iFragmentMovementLengthFrames);
                }
                else {
                    m_TFragment3.localPosition = Vector3.zero;
                }
            }
        }

        //---------------------------------------------------------------------
        public void ReceiveItemManager(GameObject a_ItemManager) {
            m_ItemManager = a_ItemManager;
        }

        //---------------------------------------------------------------------
        private void SwapThisIntoRealItem() {
            // The real item is created without rotation, and the item manager reference is passed
            // on before this placeholder is destroyed.
            GameObject t_gONewItem = (GameObject)Instantiate(m_gOMyRealItem, transform.position, Quaternion.identity);

            t_gONewItem.GetComponent<Items.ItemBase>().ReceiveItemManager(m_ItemManager);
            Destroy(this.gameObject);
        }
    }
}
