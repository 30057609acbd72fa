/*
 * Panel for a yuanbao purchase activity. It shows the remaining time, the remaining buy count, and
 * the cost and payout text from the current config, plus a list of other players' winnings from
 * OperationalActivityMgr.m_zcjbInfo. Awake finds the widgets by child path and wires the return
 * button, mask and buy button. Enabling registers the info and award listeners and draws the
 * panel. A buy click checks count and balance locally, logs the spend and sends the request; the
 * award reply shows the gain and an effect, then requests info, whose reply redraws the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class FortuneCatPanel : BaseActivitySinglePanel
{
	public GameObject mMaskobj;
	public GameObject mReturnBtnobj;
    public GameObject m_ButtonGetCat;//购买
    public UILabel m_LabelleftTimeValue; //剩余时间
    public UILabel m_LabelyuanbaoValue;
    public UILabel m_LabelYuanbaoCanGetValue;
    public UILabel m_LabelRecord;
    public UILabel m_leftCountValue;
	//添加点击事件返回按钮物体路径
	public string mReturnBtn = "ScaleContainer/returnBtn";
	public string mMask = "mask";
    public string ButtonGetCat = "ScaleContainer/GameObject/ButtonGetCat";
    public string leftTimeValue = "ScaleContainer/GameObject/leftTimeBg/leftTimeValue";
    public string yuanbaoValue = "ScaleContainer/GameObject/YuanbaoBg/yuanbaoValue";
    public string YuanbaoCanGetValue = "ScaleContainer/GameObject/YuanbaoCanGetBg/YuanbaoCanGetValue";
    public string LabelRecord = "ScaleContainer/GameObject/LabelRecord";
    public string leftCountValue = "ScaleContainer/GameObject/leftCountBg/leftCountValue";

	/// <summary>
	/// Loads the prefab by path and returns null if loading fails, otherwise a fresh instantiated
	/// copy.
	/// </summary>
	private GameObject InstantiateResource(string strPrefab)
	{
		GameObject pRes = CoreEntry.gResLoader.Load(strPrefab) as GameObject;
		if(null == pRes)
		{
			return pRes;
		}
		
		pRes = Object.Instantiate(pRes) as GameObject;
		return pRes;
	}

	void Awake()
	{
		mMaskobj = transform.FindChild(mMask).gameObject;
		mReturnBtnobj = transform.FindChild(mReturnBtn).gameObject;
        m_ButtonGetCat = transform.FindChild(ButtonGetCat).gameObject;
        m_LabelleftTimeValue = transform.FindChild(leftTimeValue).GetComponent<UILabel>();
        m_LabelyuanbaoValue = transform.FindChild(yuanbaoValue).GetComponent<UILabel>();
        m_LabelYuanbaoCanGetValue = transform.FindChild(YuanbaoCanGetValue).GetComponent<UILabel>();
        m_LabelRecord = transform.FindChild(LabelRecord).GetComponent<UILabel>();
        m_leftCountValue = transform.FindChild(leftCountValue).GetComponent<UILabel>();
		if(mReturnBtnobj != null)
		{
			// Clicking the return button or the mask both close the panel through OnClose.
			UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
		}
		UIEventListener.Get(mMaskobj).onClick = OnClose;
        if (m_ButtonGetCat != null)
        {
            UIEventListener.Get(m_ButtonGetCat).onClick = OnButtonGetCat;
        }
	}

	void Start () 
    {

	}

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZCJBINFO, OnZCJBInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZCJBAWARD , OnBuyZcjbAward);
        // Draws the panel from the manager's current data as soon as it is enabled.
        OnWindowShowFinish(null);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZCJBINFO, OnZCJBInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZCJBAWARD, OnBuyZcjbAward);
    }

    private void ShowInfo()
    {
        m_LabelleftTimeValue.text = OperationalActivityMgr.Instance.GetZcjbAcitiveTimeDesc();
        // Defaults are set first, so if no current config exists the cost and payout labels still
        // read "0".
        m_LabelyuanbaoValue.text = "0";
        m_LabelYuanbaoCanGetValue.text = "0";
        m_LabelRecord.text = string.Empty;
        if (OperationalActivityMgr.Instance.m_zcjbInfo != null)
        {
            string result = string.Empty;
            List<MsgData_ZCJBItem> items = OperationalActivityMgr.Instance.m_zcjbInfo.Infos;
            // Records are joined with newlines and no trailing one, e.g. two records give
            // "name1…count1\nname2…count2".
            for (int i = 0; i < items.Count;i++)
            {
                MsgData_ZCJBItem rec = items[i];
                result += string.Format("{0}获得{1}元宝",rec.name,rec.count);
                if (i != items.Count - 1)
                {
                    result += "\n";
                }
                m_LabelRecord.text = result;
            }
            m_LabelRecord.text = result;
        }
        int maxCount = OperationalActivityMgr.Instance.GetCuZCJBCBuyMaxCount();
        int curCount = OperationalActivityMgr.Instance.GetZCJBBuyCount();
        // Remaining buys are max minus used, e.g. max 5 and used 2 show "3".
        m_leftCountValue.text = (maxCount-curCount).ToString();
        Configs.zhaocaijinbao curBuyData = OperationalActivityMgr.Instance.GetCuZCJBCfg();
        if (curBuyData == null)
        {
            return;
        }
        m_LabelyuanbaoValue.text = curBuyData.cost.ToString();
        m_LabelYuanbaoCanGetValue.text = curBuyData.decs;
    }

    public void OnZCJBInfo(GameEvent ge, EventParameter parameter)
    {
        ShowInfo();
    }

    public void OnBuyZcjbAward(GameEvent ge, EventParameter parameter)
    {
        // The reply's count becomes a single yuanbao item, so the tip shows the amount won.
        MsgData_sZCJBAward ret = (MsgData_sZCJBAward)parameter.msgParameter;
        MsgData_sUseItemResult result = new MsgData_sUseItemResult();
        result.items = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem itemGot0 = new MsgData_sAwardItem();
        itemGot0.itemid = (int)(WealthItemID.EWIT_YUANBAO);
        itemGot0.itemcnt = (int)ret.count;
        result.items.Add(itemGot0);
        GetItemTips.SetTipsItem(result.items, "恭喜主公,获得任务完成奖励");
        string[] path = new string[] { "Effect/ui/uf_lianjin_yuanbao" };
        // Each effect is parented under the UIRoot at local origin and unit scale, and HideEffect
        // on its DestorySelfPwer is invoked after 2 seconds.
        for(int i = 0; i < path.Length;i++)
        {
            GameObject gameObj = (GameObject)Instantiate(CoreEntry.gResLoader.LoadResource(path[i]));
            DestorySelfPwer dsp = gameObj.AddComponent<DestorySelfPwer>();
            dsp.Invoke("HideEffect", 2f);
            gameObj.transform.parent = NGUITools.FindInParents<UIRoot>(this.gameObject).transform;
            gameObj.transform.localPosition = Vector3.zero;
            gameObj.transform.localScale = Vector3.one;
            gameObj.SetActive(true);
        }
        // Requesting info again makes OnZCJBInfo redraw the buy count and the winners list.
        NetLogicGame.Instance.SendReqZCJBInfo();
    }

    public void OnButtonGetCat(GameObject obj)
    {
        int maxCount = OperationalActivityMgr.Instance.GetCuZCJBCBuyMaxCount();
        int curCount = OperationalActivityMgr.Instance.GetZCJBBuyCount();
        // These checks run on the client only: with no buys left or too little yuanbao, a tip
        // shows and no request is sent.
        if (curCount >= maxCount)
        {
            Tips.SetTipsText("次数不足!","OnButtonGetCat");
            return;
        }
        Configs.zhaocaijinbao curBuyData = OperationalActivityMgr.Instance.GetCuZCJBCfg();
        if (curBuyData == null)
        {
            return;
        }
        if (curBuyData.cost > MainRole.Instance.yuanbao)
        {
            Tips.SetTipsText("元宝不足!", "OnButtonGetCat");
            return;
        }

        // The spend is logged before the request, with the predicted balance, e.g. balance 500 and
        // cost 100 logs 400.
        DataAnalyser.instance.Coin_Use("招财进宝", DataEvent.DE_YUANBAO, curBuyData.cost, MainRole.Instance.yuanbao - curBuyData.cost);
        NetLogicGame.Instance.SendReqZCJBAward();
    }

	private void OnWindowShowFinish(GameObject obj)
	{
        ShowInfo();
	}

	private void OnHideFinish(GameObject obj)
	{
        // Deactivating the GameObject triggers OnDisable, which removes both event listeners.
        gameObject.SetActive(false);
	}

	public void OnClose(GameObject obj)
	{
		OnHideFinish(null);
	}
}
