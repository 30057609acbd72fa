using UnityEngine;

namespace RENNOTIA
{
    internal class UiUtil
    {
        /// <summary>
        ///     Destroys all of a given transform's children.
        /// </summary>
        public static void ClearAllChild(Transform parent)
        {
            // Destroy is deferred to the end of the frame, so childCount and the indices don't
            // change during the loop.
            for (int i = 0; i < parent.childCount; i++)
                GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }
}
