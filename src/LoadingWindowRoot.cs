/*
 * Sets up the UI panels, shows the fight loading window at the highest strata and hides every
 * other UI panel.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class LoadingWindowRoot : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        FrameManager.FM.InitPanels();

        GameObject loadingWindowObject = FrameManager.FM.LoadUIWithName("PanelFightUI/PanelLoadingWindow", FRAMESTRATA_T.FS_MAX_STRATA, true);
        if (loadingWindowObject != null)
        {
            loadingWindowObject.SetActive(true);
        }

        FrameManager.FM.HideAllUIExceptFrame("PanelFightUI/PanelLoadingWindow");
    }
}
