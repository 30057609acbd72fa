/*
 * Drives one pooled drop visual that has a falling-effect child at index 0 and a resting-effect
 * child at index 1. Each time the object is enabled it measures how long the fall child's curve
 * animations and particles run, then switches the resting child on just before that moment. It
 * plays a drop sound when the effect toggle is on, hides the resting child again on disable, and
 * destroys its children on teardown.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class DropItem : MonoBehaviour {
		/// <summary>
		/// Found on the object or added in Awake; an added source has playOnAwake off so it stays
		/// silent until PlayMoneyDropSound uses it.
		/// </summary>
		private AudioSource m_audioSource;
		// Use this for initialization
		private void Awake () {
			m_audioSource = gameObject.GetComponent<AudioSource>();
			if(m_audioSource == null)
			{
				m_audioSource = gameObject.AddComponent<AudioSource>();
                m_audioSource.playOnAwake = false;
			}
		}
		
		private void Start () {
			
		}

        /// <summary>
        /// Hides the resting child so a pooled instance starts its next use without it; this only
        /// applies when both children exist, as CreateDropItemObj builds them.
        /// </summary>
        private void OnDisable()
        {
            if (gameObject.transform.childCount == 2)
            {
                GameObject childStayObj = gameObject.transform.GetChild(1).gameObject;
                childStayObj.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // On the first enable, which runs inside AddComponent before any children are
            // parented, the count is 0 and nothing is scheduled.
            if (gameObject.transform.childCount == 0)
                return;
            GameObject childFallObj = gameObject.transform.GetChild(0).gameObject;
            // fEndTime becomes the latest finish time across all fall effects, for example curve
            // 0.3+0.5=0.8 and particle 0.2+1.0=1.2 give 1.2, so the resting child appears at 1.0
            // seconds.
            float fEndTime = 0;
            NcCurveAnimation[] curveAnims = childFallObj.GetComponentsInChildren<NcCurveAnimation>();
            for (int i = 0; i < curveAnims.Length; ++i)
            {
                float fCurTime = curveAnims[i].m_fDelayTime + curveAnims[i].m_fDurationTime;
                if (fCurTime > fEndTime)
                {
                    fEndTime = fCurTime;
                }
            }
            NcParticleSystem[] particles = childFallObj.GetComponentsInChildren<NcParticleSystem>();
            for (int i = 0; i < particles.Length; ++i)
            {
                float fCurTime = particles[i].m_fStartDelayTime + particles[i].m_fStartLifeTimeRate;
                if (fCurTime > fEndTime)
                {
                    fEndTime = fCurTime;
                }
            }
            Invoke("PlayStayEfxObj", fEndTime - 0.2f);
            // 播放丢钱的声音
            if( CoreEntry.cfg_bEaxToggle )
            {
                PlayMoneyDropSound();
            }
        }
        void PlayMoneyDropSound()
        {
            CoreEntry.SoundEffectMgr.PlaySoundEffect(m_audioSource, "Sound/UI/MoneyDrop");
        }

        void PlayStayEfxObj()
        {
            // The object may have been recycled and deactivated before the delay ran, in which
            // case the resting child stays hidden.
            if (gameObject.activeSelf)
            {
                GameObject childStayObj = gameObject.transform.GetChild(1).gameObject;
                childStayObj.SetActive(true);
            }
            CancelInvoke("PlayStayEfxObj");
        }

        void OnDestroy()
        {
            // Children are destroyed right away together with the owning drop object.
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                Object.DestroyImmediate(gameObject.transform.GetChild(i).gameObject);
            }
        }
	}
}
