/*
 * Payment choice dialog: ShowTips opens it and stores a callback. The more button and
 * OnClickIAPPay each hide the panel and then call that callback, with false for the more button
 * and true for the IAP path. Nothing happens if no callback is set.
 */
using UnityEngine;

public class PayTips : PanelBase
{

	public GameObject mMorePayBtn;

	private OnClickPay mClickPay;
	public delegate void OnClickPay(bool isIapPay);
	void Start()
	{
		UIEventListener.Get(mMorePayBtn).onClick = OnClickMoreBtn;
	}

	void OnClickMoreBtn(GameObject obj)
	{
		if(mClickPay == null)
		{
			return;
		}
        // Hiding comes first, so the callback runs with the panel already hidden.
        OnClickExti();
		mClickPay(false);
	}

	public override void Show(bool active)
	{
		base.Show(active);
		
		SetRendereActive(true);
	}

	public override void Hide(bool disable)
	{
		base.Hide(false);
		SetRendereActive(false);
	}


	public static void ShowTips(OnClickPay clickdelegate) 
	{
		PayTips tips  = (PayTips)MainPanelMgr.Instance.ShowDialog("PayTips", true, 0);
		tips.SetDelegate(clickdelegate);
	}

	public void SetDelegate(OnClickPay paydelegate)
	{
		mClickPay = paydelegate;
	}

	//IAP付费按钮
	public void OnClickIAPPay()
	{
		if (mClickPay == null) {
			return;
		}
        OnClickExti();
		mClickPay(true);
	}

	public void OnClickExti()
	{
		this.Hide(true);
	}
}
