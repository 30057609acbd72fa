using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Sits on the UIRoot with the design size of the UI (aspectRatioWidth x aspectRatioHeight);
    /// FrameManager reads it to fit that design into the screen.
    /// </summary>
    public class UIRootSizeAdapter : MonoBehaviour
    {
        public int aspectRatioWidth = 1280;
        public int aspectRatioHeight = 720;
    }
}
