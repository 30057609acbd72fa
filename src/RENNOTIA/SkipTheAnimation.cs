using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Put on a playing ImbededAnimation's object: a touch on it ends the animation at once.
    /// </summary>
    public class SkipTheAnimation : MonoBehaviour
    {
        void OnClick()
        {
            ImbededAnimation anim = ImbededAnimation.Find(gameObject);
            if (anim != null)
            {
                anim.Finish();
            }
        }
    }
}
