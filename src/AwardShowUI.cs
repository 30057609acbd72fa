/*
 * Award popup: enabling clears its grid and tweens the background in; the return button clears the
 * grid again and tweens out before the dialog manager hides it.
 */
using UnityEngine;

public class AwardShowUI : PanelBase
{

    //整体
    public GameObject m_SmallBG;

    public UIGrid m_Grid;
    public UILabel m_LabelName;

    PanelBase.VoidDelegate callback;

    // Use this for initialization;
    void OnEnable()
    {
        m_Grid.DestroyAll();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    /// <summary>
    /// Reads the callback only when the show tween ends, passing this panel's object so the owner
    /// can fill the grid.
    /// </summary>
    void OnShowFinish(GameObject obj)
    {
        if (callback != null)
        {
            callback(gameObject);
        }
    }

    public void RegisterShowFinishCallback(PanelBase.VoidDelegate finishCallback = null)
    {
        callback = finishCallback;
    }

    public void OnReturnClick()
    {
        m_Grid.DestroyAll();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("AwardShowUI", true);
    }
};
