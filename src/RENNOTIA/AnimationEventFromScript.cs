using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The script on an ImbededAnimation's object that the animation's own events reach; the
    /// event at the end of the clip finishes the animation, and its owner is called back with
    /// this script.
    /// </summary>
    public class AnimationEventFromScript : MonoBehaviour
    {
        void OnAnimationFinished()
        {
            ImbededAnimation anim = ImbededAnimation.Find(gameObject);
            if (anim != null)
            {
                anim.Finish();
            }
        }
    }
}
