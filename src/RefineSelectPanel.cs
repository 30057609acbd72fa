/*
 * Shows a selection dialog whose table is filled by the linked refine panel, hiding that panel's
 * circle effect while the dialog is open. The background and the return button both close the
 * dialog by name. Hiding or destroying the dialog turns the effect back on and clears the refine
 * panel's cache, and without a linked panel the dialog closes itself at once.
 */
using UnityEngine;


using RENNOTIA;

public class RefineSelectPanel : PanelBase
{
    public UIScrollView mScrollview;
    public UITable mTable;
    public UISprite mBackground;
    public UISprite mReturnBtn;
    public BSLianHuaPanel mLianHuaPanel;
	

    public void OnReturnBtn(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("RefineSelectPanel");
    }
	/// <summary>
	/// The background and the return button share one close handler, and each is wired only if it
	/// is found.
	/// </summary>
	void Awake () {

        mBackground = FindComponentDeepSearch<UISprite>("background");
        if (mBackground != null)
        {
            UIEventListener.Get(mBackground.gameObject).onClick = OnReturnBtn;
        }
        mReturnBtn = FindComponentDeepSearch<UISprite>("RefineSelectReturnBtn");
        if (mReturnBtn != null)
        {
            UIEventListener.Get(mReturnBtn.gameObject).onClick = OnReturnBtn;
        }


    }

    /// <summary>
    /// Clears the cache here as well, in case the object is destroyed without Hide running first.
    /// </summary>
    void OnDestroy()
    {
        if (mLianHuaPanel != null)
        {
            mLianHuaPanel.ClearCache();
        }
    }
	public void OnEnableShow()
    {
        if (mLianHuaPanel == null)
        {
            // There is no panel to fill the table from, so the dialog closes at once.
            OnReturnBtn(null);
            return;
        }
        CommonTools.SetRenderActive(mLianHuaPanel.mCirleEffect.transform, false);
        mLianHuaPanel.InitData(mTable);
    }
    public override void Show(bool enable)
    {
        // The argument is ignored and the panel is always shown with true.
        base.Show(true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide(bool disable)
    {
        if (mLianHuaPanel != null)
        {
            CommonTools.SetRenderActive(mLianHuaPanel.mCirleEffect.transform, true);
        }
        if (mLianHuaPanel != null)
        {
            mLianHuaPanel.ClearCache();
        }
        // Like Show, this always passes true whatever argument it receives.
        base.Hide(true);
    }
}
