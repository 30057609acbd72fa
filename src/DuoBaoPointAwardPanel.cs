/*
 * Lists the daily point rewards through a DragParent. Rows are built from m_datalist, whose first
 * entry is a rank 0 header and whose other entries each hold one DuobaoDayAward record. The list
 * is rebuilt each time the show tween finishes. Each row's click, and the one-key button, send
 * SendReqDouBaoJifenAward. The GE_MSG_DUOBAO_JIFENAWARD reply merges the rewards of every returned
 * index into one tip and requests fresh DuoBao data. The matching GE_MSG_DUOBAO_DATA event then
 * passes the list back to the DragParent. Both listeners are added in OnEnable and removed in
 * OnDisable.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;
using RENNOTIA;
public class DuoBaoPointAwardPanel : PanelBase
{
    public GameObject mMaskobj;
    public GameObject mReturnBtnobj;
    public UIScrollView m_scrollview;
    public DragParent m_dragParent;
    public UIGrid m_grid;
    public GameObject m_ButtonGetAward;

    public UILabel m_LabelCurrPoint;

    /// <summary>
    /// Entry 0 is the header and the rest follow table order; ShowInfo refills this list and Refsh
    /// reuses it.
    /// </summary>
    public List<object> m_datalist = new List<object>();
    private string itempath = "UI/Prefabs/IndianaPanel/DuoBaoPointAwardItem";
    /// <summary>
    /// Returns null when the path does not load as a GameObject; otherwise it returns a new
    /// instance.
    /// </summary>
    private GameObject InstantiateResource(string strPrefab)
    {
        GameObject Obj = RENNOTIA.CoreEntry.gResLoader.Load(strPrefab) as GameObject;
        if (null == Obj)
        {
            return null;
        }
        Obj = Instantiate(Obj) as GameObject;
        return Obj;
    }
    void Awake()
    {
        // The button and label are looked up by name, and every click handler is bound once here,
        // not on each enable.
        m_ButtonGetAward = FindComponentDeepSearch<UISprite>("ButtonGetAward").gameObject;
        m_LabelCurrPoint = FindComponentDeepSearch<UILabel>("LabelCurrPoint");

        UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
        UIEventListener.Get(m_ButtonGetAward).onClick = OnKeyToReceive;
    }
    void Start()
    {
    }

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_JIFENAWARD, OnArenaPoint);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_DATA, onGetState);

        // ShowInfo runs only after the scale-in tween completes.
        StartTweenScaleShow(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_DATA, onGetState);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_JIFENAWARD, OnArenaPoint);
    }

    public void onGetState(GameEvent ge, EventParameter parameter)
    {
        Refsh();
    }
    /// <summary>
    /// Skips item id 0 and adds the counts of repeated ids together; for example, two awards each
    /// giving item 5 x10 leave {5: 20}.
    /// </summary>
    public void addItems(ref Dictionary<int, int> tempItems, int itemid, int itemcnt)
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
        MsgData_sDouBaojifenAward data = parameter.msgParameter as MsgData_sDouBaojifenAward;

        // A reply with count 0 returns at once, so it sends no refresh request and shows no tip.
        if (data.count == 0)
        {
            return;
        }
        //刷新数据
        NetLogicGame.Instance.sendReqDuoBaoData();

        // Merges the same item across all claimed indices, so each item appears once in the tip.
        Dictionary<int, int> tempItems = new Dictionary<int, int>();

        for (int i=0;i< data.nIndexs.Count;i++)
        {
            int id = data.nIndexs[i];
            // Indices that have no config record contribute nothing.
            DuobaoDayAward daaward = Configs.CsvLoader.GetRecordDuobaoDayAward(id);
            if (daaward == null)
            {
                continue;
            }
            addItems(ref tempItems, daaward.dayitemid1, daaward.dayitemcount1);
            addItems(ref tempItems, daaward.dayitemid2, daaward.dayitemcount2);
            addItems(ref tempItems, daaward.dayitemid3, daaward.dayitemcount3);
        }

        //领取物品提示
        List<RENNOTIA.MsgData_sAwardItem> lists = new List<RENNOTIA.MsgData_sAwardItem>() ;
        foreach (var itmeInfo in tempItems)
        {
            RENNOTIA.MsgData_sAwardItem ii = new RENNOTIA.MsgData_sAwardItem();
            ii.itemid = itmeInfo.Key;
            ii.itemcnt = itmeInfo.Value;
            lists.Add(ii);
        }
        for (int i = 0; i < lists.Count; i++) 
        {
            // Only yuanbao and money gains are logged, each with the MainRole balance read at this
            // moment.
            if (lists[i].itemid == (int)BagEnumPlayer.Item_Asset.yuanbao)
            {
                DataAnalyser.instance.Coin_Get("夺宝积分奖励", DataEvent.DE_YUANBAO, lists[i].itemcnt, 0, RENNOTIA.MainRole.Instance.yuanbao);
            }
            else if (lists[i].itemid == (int)BagEnumPlayer.Item_Asset.money)
            {
                DataAnalyser.instance.Coin_Get("夺宝积分奖励", DataEvent.DE_GOLD, lists[i].itemcnt, 0, RENNOTIA.MainRole.Instance.money);

            }
        }
        RENNOTIA.GetItemTips.SetTipsItem(lists, "获得物品");
    }

    private void Refsh()
    {
        // Passes the unchanged m_datalist; rows read their claim state from DuoBaoMgr, not from
        // this list.
        m_dragParent.UpdateShowData<object>(m_datalist);
    }

    private void ShowInfo()
    {
        // Shows the current point total when the panel opens.
        this.m_LabelCurrPoint.text = RENNOTIA.DuoBaoMgr.Instance.GetDuoBaoPoint().ToString();
        CsvTable DuobaoTable = CsvMgr.Instance.getTable("DuobaoDayAward");
        m_datalist.Clear();
        // The header entry gets a new config with rank 0 and no click callback, which makes its
        // row show the description area.
        DuoBaoPointAwardItem.AreaRankItemData d = new DuoBaoPointAwardItem.AreaRankItemData();
        Configs.DuobaoDayAward cfg = new Configs.DuobaoDayAward();
        d.m_cfg = cfg;
        cfg.rank = 0;
        m_datalist.Add(d);
        for (int i = 0; i < DuobaoTable.mList.Count; i++)
        {
            DuoBaoPointAwardItem.AreaRankItemData data = new DuoBaoPointAwardItem.AreaRankItemData();
            data.m_cfg = DuobaoTable.mList[i] as Configs.DuobaoDayAward;
            data.m_click = OnClickGetAward;
            m_datalist.Add(data);
        }
        // Row spacing is the grid's cell height rounded down to an integer.
        int space = Mathf.FloorToInt(m_grid.cellHeight);
        m_dragParent.Init<object>(RENNOTIA.CoreEntry.gResLoader.Load(itempath) as GameObject, 8, m_datalist, 0, space);

    }

    public void OnClickGetAward(int id)
    {
        RENNOTIA.NetLogicGame.Instance.SendReqDouBaoJifenAward(id);
    }
    public void OnKeyToReceive(GameObject obj)
    {
        if (RENNOTIA.DuoBaoMgr.Instance.GetDuoBaoPointHint())
        {
            // Id 0 is used for the one-key claim, and only when GetDuoBaoPointHint reports
            // something to claim.
            RENNOTIA.NetLogicGame.Instance.SendReqDouBaoJifenAward(0);
        }
        else
        {
            RENNOTIA.Tips.SetTipsText("没有可领取奖励");
        }
    }
    void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }
    void OnHideFinish(GameObject obj)
    {
        // Deactivating the panel runs OnDisable, which removes both listeners.
        this.gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj)
    {
        StartTweenScaleHide(this.gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }

}
