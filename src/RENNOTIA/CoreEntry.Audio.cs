/*
 * Adds the AudioMgr component to the given object on the first call; later calls keep it.
 */
using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        public static AudioMgr gAudioMgr;

        static partial void InitAudio(GameObject go)
        {
            if (gAudioMgr == null)
            {
                gAudioMgr = AddOnce<AudioMgr>(go);
            }
        }
    }
}
