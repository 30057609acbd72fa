/*
 * Confirm/cancel recharge prompt. Callers set OK and cancel callbacks, and enabling plays a
 * scale-in tween. OK or cancel runs its callback if set and then closes the dialog through
 * MainPanelMgr. OnReturnButton instead runs cancel, plays a scale-out tween and hides the panel
 * when that tween ends.
 */
using UnityEngine; 

public class TipsChongZhi : PanelBase 
{

    public delegate void OnDelegateClick();
    /// <summary>
    /// 确定点击
    /// </summary>
    private OnDelegateClick mClickOK;
    /// <summary>
    /// 取消点击。
    /// </summary>
    private OnDelegateClick mClickCancel;


    public void StartTweenScale()
	{
		StartTweenScaleShow(this.gameObject, OnWindowShowFinish);
	}

	private void OnWindowShowFinish(GameObject obj)
	{
        
	}

    public void SetDelegateOK(OnDelegateClick click)
    {
        mClickOK = click;
    }

    public void SetDelegateCancel(OnDelegateClick click)
    {
        mClickCancel = click;
    }

    public override void Init()
    {
        base.Init();
        
    }

    void OnEnable()
    {
        StartTweenScale();
    }

    void OnDisable()
    {

    }

    public void OnReturnButton()
    {
        if (mClickCancel != null)
        {
            mClickCancel();
        }
        StartTweenScaleHide(this.gameObject, OnHideFinish);
        // Cleared after use, so a later close of this panel does not run the same cancel again
        // unless it is set anew.
        mClickCancel = null;
    }

    private void OnHideFinish(GameObject obj)
    {
        this.Hide(true);
    }

    public void OnCancel()
	{
		if (mClickCancel != null)
		{
			mClickCancel();
		}
		MainPanelMgr.Instance.HideDialog("TipsChongZhi");
	}

	public void OnOk()
	{
        if (mClickOK != null)
        {
            mClickOK();
        }
		MainPanelMgr.Instance.HideDialog("TipsChongZhi");
	}
}
