/*
 * Enabling scales in the middle label and schedules a hide 1.5 seconds later, replacing any
 * pending one. The hide tween then clears all three labels and closes the dialog, and disabling
 * cancels the pending hide.
 */
using UnityEngine;
using RENNOTIA;

public class NoBGTips : PanelBase
{


    public UILabel m_leftLabel;

    public UILabel m_Label;

    public UILabel m_rightLabel;

    void OnEnable()
    {
        StartTweenScaleShow(m_Label.gameObject, null);
        this.CancelInvoke("DelayHide");
        Invoke("DelayHide", 1.5f);
    }



    private void DelayHide()
    {
        StartTweenScaleHide(m_Label.gameObject, HideFinish);
    }

    private void HideFinish(GameObject obj)
    {
        m_leftLabel.text = string.Empty;
        m_Label.text = string.Empty;
        m_rightLabel.text = string.Empty;
        MainPanelMgr.Instance.HideDialog("NoBGTips");
    }

    private void OnDisable()
    {
        this.CancelInvoke("DelayHide");
    }
}
