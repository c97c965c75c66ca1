/*
 * Shared base for platforms. It provides a 60-frames-per-second constant that subclasses use to
 * turn seconds into frame counts, and it loads the step sound into the object's AudioSource in
 * Start. Subclasses call base.Start themselves.
 */
using UnityEngine;
namespace Platforms
{
    public class PlatformBase : MonoBehaviour
    {
        protected const int c_iFramesPerSecond = 60;

        public AudioClip m_ASStepSFX;

        // Use this for initialization
        protected void Start()
        {
            if (m_ASStepSFX != null)
                GetComponent<AudioSource>().clip = m_ASStepSFX;
        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Returns false only when no step clip is set; otherwise it returns true and starts the
        /// clip unless it is already playing, so rapid steps do not restart it.
        /// </summary>
        public virtual bool PlayStepSFX()
        {
            if (m_ASStepSFX != null)
            {
                if( GetComponent<AudioSource>().isPlaying )
                    return true;
                    
                GetComponent<AudioSource>().Play();
                return true;
            }
            return false;
        }

        public virtual void PlayLandingSFX()
        {
            PlayStepSFX();
        }

        public virtual void ReceiveDamageInfluence(Vector3 a_InflictedTransformPos, ProjectileBase.sDamage a_DamageData, float a_fAttackPowerStat, bool a_bElemental)
        {

        }
    }
}
