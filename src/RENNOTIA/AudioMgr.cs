using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Plays the interface sounds named by id in the AudioDesc table, while sound effects are on.
    /// </summary>
    public class AudioMgr : MonoBehaviour
    {
        /// <summary>
        /// Plays the sound's first file once, on the given object's AudioSource (added if missing)
        /// or on this object's. Nothing plays when effects are off or the id or file is missing.
        /// </summary>
        public void PlayUISound(int soundId, GameObject source = null)
        {
            if (!CoreEntry.cfg_bEaxToggle)
            {
                return;
            }
            AudioDesc desc = CsvLoader.GetRecordAudioDesc(soundId);
            if (desc == null || desc.fileName == null || desc.fileName.Length == 0)
            {
                return;
            }
            AudioClip clip = CoreEntry.gResLoader.Load(desc.fileName[0], typeof(AudioClip), 0, string.Empty) as AudioClip;
            if (clip == null)
            {
                LogMgr.UnityError("音效配置错误 路径:" + desc.fileName[0]);
                return;
            }
            GameObject target = source != null ? source : gameObject;
            AudioSource audioSource = target.GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = target.AddComponent<AudioSource>();
            }
            audioSource.PlayOneShot(clip);
        }
    }
}
