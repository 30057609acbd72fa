using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Component on an ImbededAnimation's prefab; the owner's finished callback is handed the one
    /// under the animation's object (null when the prefab has none).
    /// </summary>
    public class AnimationEventFromScript : MonoBehaviour
    {
    }
}
