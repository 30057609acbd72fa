/*
 * Window listing arena point rewards with claim buttons. After the open tween finishes, ShowInfo
 * builds one placeholder entry plus one AreaRankItemData per BiwuDayAward table row and hands them
 * to DragParent, which drives ArenaPointAwardItem rows. Claims go to the server through
 * NetLogicGame. While enabled, the panel listens for the reward reply, which it merges into a
 * gained-items tip, and for the state event, which refreshes the rows. Listeners are added in
 * OnEnable and removed in OnDisable, and closing deactivates the object after the hide tween.
 */
using UnityEngine;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

public class ArenaPointAwardPanel : PanelBase
{
    public GameObject   mMaskobj;
    public GameObject   mReturnBtnobj;
    public UIScrollView m_scrollview;
    public DragParent   m_dragParent;
    public UIGrid       m_grid;
    public GameObject   m_ButtonGetAward;
    public UILabel      m_LabelCurrPoint;

    private string itempath = "UI/Prefabs/ArenaPanel/ArenaPointAwardItem";
    /// <summary>
    /// The same list goes to DragParent at Init and on each refresh, so refreshes reuse these
    /// entries.
    /// </summary>
    public List<object> m_datalist = new List<object>();

    private GameObject InstantiateResource(string strPrefab) {
        GameObject obj = CoreEntry.gResLoader.Load(strPrefab, 0.0f, string.Empty, true) as GameObject;
        if (null == obj)
		{
			return obj;
		}
		obj = UnityEngine.Object.Instantiate(obj) as GameObject;
		return obj;
    }

    void Awake() {
        // Both references are found by deep search in Awake, replacing any inspector values.
        m_ButtonGetAward    = FindComponentDeepSearch<UISprite>("ButtonGetAward").gameObject;
        m_LabelCurrPoint     = FindComponentDeepSearch<UILabel>("LabelCurrPoint");

        UIEventListener.Get(mReturnBtnobj).onClick  = OnClose;
        UIEventListener.Get(mMaskobj).onClick       = OnClose;

        UIEventListener.Get(m_ButtonGetAward).onClick   = OnKeyToReceive;

    }    
    
    void Start() {
        
    }

    
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_JIFENAWARD, OnArenaPoint);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetState);

        // The list is built only once the scale-in finishes, through OnWindowShowFinish.
        StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

   
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetState);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SKYLADDER_JIFENAWARD, OnArenaPoint);
    }

    public void onGetState(GameEvent ge, EventParameter parameter)
    {
        Refsh();
    }

    /// <summary>
    /// Adds up counts per item id and skips id 0. For example, 100 of item 1 followed by 50 of item
    /// 1 gives one entry of 150.
    /// </summary>
    public void addItems(ref Dictionary<int,int> tempItems, int itemid, int itemcnt)
    {
        if (itemid == 0)
        {
            return;
        }

        if (!tempItems.ContainsKey(itemid))
        {
            tempItems.Add(itemid, itemcnt);
        }
        else
        {
            tempItems[itemid] += itemcnt;
        }
    }

    public void OnArenaPoint(GameEvent ge, EventParameter parameter)
    {
        MsgData_sSkyLadderjifenAward data = parameter.msgParameter as MsgData_sSkyLadderjifenAward;
        // A reply with count 0 produces no tip.
        if (0 == data.count)
        {
            return;
        }

        Dictionary<int,int> tempItems = new Dictionary<int,int>();
        // Each claimed config index is looked up and its three reward slots are summed; unknown
        // indexes are skipped.
        for (int i = 0; i < data.nIndexs.Count; ++i)
        {
            int id = data.nIndexs[i];
            BiwuDayAward cfg = CsvLoader.GetRecordBiwuDayAward(id);
            if (null == cfg)
            {
                continue;
            }

            addItems(ref tempItems, cfg.dayitemid1, cfg.dayitemcount1);
            addItems(ref tempItems, cfg.dayitemid2, cfg.dayitemcount2);
            addItems(ref tempItems, cfg.dayitemid3, cfg.dayitemcount3);
        }

        List<MsgData_sAwardItem> tempList = new List<MsgData_sAwardItem>();
        foreach (KeyValuePair<int, int> pair in tempItems)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = pair.Key;
            item.itemcnt= pair.Value;
            tempList.Add(item);


            // Item ids 2 and 1 are also reported to DataAnalyser as DE_YUANBAO and DE_GOLD gains,
            // together with the player's current balance.
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("竞技场积分奖励", DataEvent.DE_YUANBAO, item.itemcnt, 0f, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("竞技场积分奖励", DataEvent.DE_GOLD, item.itemcnt, 0f, MainRole.Instance.money);
            }
        }

        GetItemTips.SetTipsItem(tempList, "获得物品");
    }

    void Refsh()
    {
        m_dragParent.UpdateShowData(m_datalist);
    }

    void ShowInfo() {
        m_LabelCurrPoint.text = ArenaMgr.Instance.GetSkyLaddyPoint().ToString();
        CsvTable table = CsvMgr.Instance.getTable("BiwuDayAward");
        m_datalist.Clear();
        // The leading entry has a blank config whose rank is 0, so its row shows the description.
        // It has no click callback.
        ArenaPointAwardItem.AreaRankItemData ard = new ArenaPointAwardItem.AreaRankItemData();
        BiwuDayAward award = new BiwuDayAward();
        ard.m_cfg = award;
        award.rank = 0;
        m_datalist.Add(ard);
        for (int i = 0; i < table.mList.Count; i++) {
            ArenaPointAwardItem.AreaRankItemData data = new ArenaPointAwardItem.AreaRankItemData();
            data.m_cfg                        = table.mList[i] as BiwuDayAward;
            data.m_click = OnClickGetAward;
            m_datalist.Add(data);
        }

        // Row spacing is the grid cell height rounded down. For example, 95.6 becomes 95.
        int       gap     = Mathf.FloorToInt(m_grid.cellHeight);
        m_dragParent.Init((GameObject)CoreEntry.gResLoader.Load(itempath, 0.0f, string.Empty, true),
                    8, m_datalist, 0, gap, 1, true, false, false); 

    }

    public void OnClickGetAward(int id) {
        NetLogicGame.Instance.SendReqSkyLadderjifenAward(id);
    }	
    
    public void OnKeyToReceive(GameObject obj)
    {
        if (ArenaMgr.Instance.GetSkyLaddyPointHint())
        {
            // Sends id 0 instead of a row's id, and only when ArenaMgr reports something
            // claimable; otherwise a tip is shown and nothing is sent.
            NetLogicGame.Instance.SendReqSkyLadderjifenAward(0); 
        }
        else
        {
            Tips.SetTipsText("没有可领取奖励", "OnKeyToReceive");
        }
    }

    private void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }

    private void OnHideFinish(GameObject obj)
    {
        // Deactivating triggers OnDisable, which removes both event listeners.
        gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj) {
        // The return button and the mask both close through this same hide tween.
        StartTweenScaleHide(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }

}
