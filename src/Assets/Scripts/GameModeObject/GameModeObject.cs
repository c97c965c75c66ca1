/*
 * Stores the chosen gameplay mode so it can be set and read back. Start and Update do nothing.
 */
using UnityEngine;

namespace GameModeObject {
    public class GameModeObject : MonoBehaviour {

        /// <summary>
        /// Holds the enum's zero value until setGameMode is called.
        /// </summary>
        private eGamePlayMode m_GamePlayMode;
        private int m_iTimeLength = 0;
        private int m_iSecondaryDataHolder = 0;

        // Use this for initialization
        void Start () {
            
        }
        
        // Update is called once per frame
        void Update () {
        
        }

        public void setGameMode(eGamePlayMode a_GamePlayMode)
        {
            m_GamePlayMode = a_GamePlayMode;
        }

        public eGamePlayMode getGameMode()
        {
            return m_GamePlayMode;
        }
    }
}
