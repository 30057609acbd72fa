/*
 * Represents one guide step, linked to the next through mNextStep. exe logs the Guide record and
 * passes its target control, text, picture options and speech id to GuidPanel.Guid. IsWndShow
 * reports whether the step's window is up.
 */
using System;

public class Step
{
    public Step mNextStep = null;

    public Configs.Guide mGData = null;

    public void exe(float delay)
    {
		RENNOTIA.LogMgr.UnityLog("step: id: " + mGData.id + "  wnd:" + mGData.Wnd + " control:" + mGData.Control);
        RENNOTIA.GuidPanel.Guid(GuidMgr.GetExeObj(mGData.Wnd, mGData.Control), delay, mGData.Text, (Configs.Guide.CanShowPicEnum)mGData.CanShowPic, (Configs.Guide.PicPositonEnum)mGData.PicPositon, mGData.speechID);
    }

    public void GuideSkip()
    {
        RENNOTIA.GuidPanel.GuideSkip();
    }

    public void ShowMask()
    {
        RENNOTIA.GuidPanel.GuidShowMask();
    }

    public bool IsWndShow()
    {
        if (mGData == null)
        {
            return false;
        }

        UnityEngine.GameObject control = GuidMgr.GetExeObj(mGData.Wnd, mGData.Control);
        // A control that is found but inactive counts as not shown; a control that is not found
        // falls through to the window check.
        if (null != control && !control.activeSelf)
        {
            return false;
        }

        // Fight scenes look the window up in FrameManager, other scenes in MainPanelMgr; a window
        // that is not found counts as not shown.
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            UnityEngine.GameObject wnd;
            if (RENNOTIA.FrameManager.FM.QueryFrameWithName(mGData.Wnd, out wnd))
            {
                return wnd.activeSelf; 
            }
        }
        else
        {
            PanelBase panel = MainPanelMgr.Instance.GetPanel(mGData.Wnd);
            if (null != panel)
            {
                return panel.gameObject.activeSelf;
            }
        }

        return false;
    }

}
