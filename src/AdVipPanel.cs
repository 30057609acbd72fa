/*
 * Popup panel that sends the player to the recharge screen or the VIP screen through TipsBuyMgr.
 * Opening it plays a scale tween on the background and shows the ScaleContainer content only once
 * that tween finishes. Closing, by the close button or the background mask, broadcasts
 * GE_MSG_AV_FINISH with the panel as parameter and then hides the panel.
 */
using UnityEngine;
using RENNOTIA;

public class AdVipPanel : PanelBase
{
    GameObject closeBtn;

    public GameObject mVip5Btn;
    public UILabel mVip5Label;

    public GameObject mVip10Btn;
    public UILabel mVip10Label;

    public GameObject mRecharege;

    public GameObject mVipLink;
    

    
    // Use this for initialization
    void Start()
    {
        closeBtn = transform.FindChild("ScaleContainer/BtnClose").gameObject;
        UIEventListener.Get(closeBtn).onClick = OnReturn;
        UIEventListener.Get(transform.FindChild("backgroundmask").gameObject).onClick = OnReturn;	

		UIEventListener.Get(mRecharege).onClick = OnRecharegBtn;	
		UIEventListener.Get(mVipLink).onClick = OnVipLinkBtn;	
    }

    private void ShowShopInfo()
    {

    }

	public void OnRecharegBtn(GameObject obj)
	{		
		TipsBuyMgr.Inistance.goChongzhi();
	}
	public void OnVipLinkBtn(GameObject obj)
	{
		TipsBuyMgr.Inistance.goVipPanel();
	}
	

	/// <summary>
	/// Players at VIP level 5 or higher go to the VIP panel; lower levels, e.g. level 4, are sent
	/// to recharge. OnVip10Btn makes the same split at level 10.
	/// </summary>
	public void OnVip5Btn(GameObject obj)
	{		
		if(MainRole.Instance.viplevel >= 5){
			TipsBuyMgr.Inistance.goVipPanel();
		}else{
			TipsBuyMgr.Inistance.goChongzhi();
		}
	}
	public void OnVip10Btn(GameObject obj)
	{
		if(MainRole.Instance.viplevel >= 10){
			TipsBuyMgr.Inistance.goVipPanel();
		}else{
			TipsBuyMgr.Inistance.goChongzhi();
		}
	}
    
    
    void OnEnable()
    {
        StartTweenScale();
    }
    
    void OnDisable()
    {
    }

    public void StartTweenScale()
    {
        // Content stays unrendered until OnWindowShowFinish runs, so it does not appear while the
        // background is still scaling in.
        CommonTools.SetRenderActive(this.gameObject.transform.FindChild("ScaleContainer"), false);

        StartTweenScaleShow(gameObject.transform.FindChild("background").gameObject, OnWindowShowFinish);
    }

    private void OnWindowShowFinish(GameObject obj)
    {
        CommonTools.SetRenderActive(this.gameObject.transform.FindChild("ScaleContainer"), true);
		ShowShopInfo();
    }
    
    private void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    
    private void OnReturn(GameObject obj)
    {
        CommonTools.SetRenderActive(transform, true);
        EventParameter parameter = new EventParameter();
        parameter.goParameter = gameObject;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_AV_FINISH, parameter);
        Hide(true);
    }
}
