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
        /// The path of the sound's first file in the AudioDesc table, or null when the id has none.
        /// </summary>
        public static string GetAudioPath(int soundId)
        {
            AudioDesc desc = CsvLoader.GetRecordAudioDesc(soundId);
            return desc == null || desc.fileName == null || desc.fileName.Length == 0 ? null : desc.fileName[0];
        }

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
            string path = GetAudioPath(soundId);
            if (path == null)
            {
                return;
            }
            AudioClip clip = CoreEntry.gResLoader.Load(path, typeof(AudioClip), 0, string.Empty) as AudioClip;
            if (clip == null)
            {
                LogMgr.UnityError("音效配置错误 路径:" + path);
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
