/*
 * Plays the object's AudioSource each time it is enabled, but only when CoreEntry.cfg_bEaxToggle
 * is set and a source is present.
 */
using UnityEngine;
using RENNOTIA;

public class OnEnablePlaySound : MonoBehaviour {

    AudioSource m_Audiosources;
    void OnEnable()
    {
		if (! RENNOTIA.CoreEntry.cfg_bEaxToggle)
			return ;
		
        m_Audiosources = gameObject.GetComponent<AudioSource>();
        if (m_Audiosources != null)
        {
            m_Audiosources.Play();
        }
    }
}
