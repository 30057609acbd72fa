using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// A full-screen animation played from a prefab (the login's opening film, the card draw):
    /// loading it puts a live copy in the scene; the owner is called back when it finishes or is
    /// skipped. With no prefab at the path, GameObj stays null and nothing plays.
    /// </summary>
    public class ImbededAnimation
    {
        public GameObject GameObj;

        private static readonly List<ImbededAnimation> sPlaying = new List<ImbededAnimation>();

        private Action<ImbededAnimation, AnimationEventFromScript> mOnFinished;

        public ImbededAnimation(string path, Action<ImbededAnimation, AnimationEventFromScript> onFinished)
        {
            mOnFinished = onFinished;
            GameObject prefab = CoreEntry.gResLoader.Load(path) as GameObject;
            if (prefab != null)
            {
                GameObj = (GameObject)UnityEngine.Object.Instantiate(prefab);
                sPlaying.Add(this);
            }
        }

        /// <summary>
        /// Ends the animation: the owner's callback runs once.
        /// </summary>
        public void Finish()
        {
            sPlaying.Remove(this);
            Action<ImbededAnimation, AnimationEventFromScript> onFinished = mOnFinished;
            mOnFinished = null;
            if (onFinished != null)
            {
                onFinished(this, GameObj != null ? GameObj.GetComponentInChildren<AnimationEventFromScript>() : null);
            }
        }

        /// <summary>
        /// The playing animation whose object is obj, or null.
        /// </summary>
        public static ImbededAnimation Find(GameObject obj)
        {
            return sPlaying.Find(a => a.GameObj == obj);
        }

        public void Unload()
        {
            sPlaying.Remove(this);
            if (GameObj != null)
            {
                UnityEngine.Object.Destroy(GameObj);
                GameObj = null;
            }
        }
    }
}
