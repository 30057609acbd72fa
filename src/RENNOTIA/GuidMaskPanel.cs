/*
 * Runs a guide mask whose skip button is hidden on every enable and shown by Invoke 30 seconds
 * later; clicking it hides the GuidMaskPanel dialog. resetDepth raises the UIPanel depth to 100000
 * so the mask draws above lower-depth panels.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class GuidMaskPanel : PanelBase
    {
        public GameObject mSkippeGuidebtn;

        public GuidMaskPanel()
        {
        }

        public void InvokShowSkippeGuidebtn()
        {
            mSkippeGuidebtn.gameObject.SetActive(true);
        }

        void Awake()
        {
            UIEventListener.Get(mSkippeGuidebtn).onClick = OnSkipGuideBtn;
        }

        void OnEnable()
        {
            mSkippeGuidebtn.SetActive(false);
            Invoke("InvokShowSkippeGuidebtn", 30f);
        }

        void OnDisable()
        {
        }

        public void resetDepth()
        {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 100000;
        }

        public void OnSkipGuideBtn(GameObject obj)
        {
            MainPanelMgr.Instance.HideDialog("GuidMaskPanel");
        }
    }
}
