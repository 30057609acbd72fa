/*
 * An upgrade panel for one dragon ball item held in a static slot that setItemDesc fills. On
 * enable it subscribes to the upgrade-result event, shows the common top bar and defers DelayInit.
 * DelayInit reads the EquipJinjie record for the current item and fills the current and next
 * items, the material count, the gold and the attribute texts. OnBtnUpgrade sends the request.
 * When a later result event reports success, the static item becomes the new item and the view is
 * rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Configs;
using RENNOTIA;


public class PanelDragonBallUpgrade : PanelBase  {
    /// <summary>
    /// Static, so it outlives a disable of the panel and keeps the last upgraded item.
    /// </summary>
    private static ItemDesc s_itemRecord = null;
    public static void setItemDesc(ItemDesc itemRecord)
    {
        s_itemRecord = itemRecord;
    }
    public UILabel m_curName;
    public DragonBallItem m_curItemLeft;
    public DragonBallItem m_curItemRight;
    public UISliderEx m_curStarLeft;
    public UISliderEx m_curStarRight;

    public DragonBallItem m_needItem1;
    public DragonBallItem m_needItem2;
    public UILabel m_curDesc;
    public UISliderEx m_curDescStar;

    public UILabel m_nextDesc;
    public UISliderEx m_nextDescStar;
    private CommonTopBar m_CommonTopBar;
	// Use this for initialization
	void Awake () {
        
	}
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a hidden panel does not react to upgrade
        // results.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DRAGONBALLJINJIE, onDragonBallJinJie);
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        //防止Entry还没加载出来的时候不调用update()的Init
        Invoke("DelayInit",0.001f);
    }
    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DRAGONBALLJINJIE, onDragonBallJinJie);
    }
    void DelayInit()
    {
        if (s_itemRecord == null)
        {
            // With no item set, this falls back to the ItemDesc record with ID 1584.
            s_itemRecord = CsvLoader.GetRecordItemDesc(1584);
        }

        EquipJinjie jinJieRecord = CsvLoader.GetRecordEquipJinjie(s_itemRecord.itemID);
        if (jinJieRecord == null)
        {
            LogMgr.UnityError("找不到进阶数据  itemID :" + s_itemRecord.itemID);
            return;
        }
        ItemDesc nextItemRecord = CsvLoader.GetRecordItemDesc(jinJieRecord.jinjieitemid);
        //右边的两个格子
        ItemDesc needItem1 = CsvLoader.GetRecordItemDesc(jinJieRecord.needitemid[0]);
        ItemDesc needItem2 = CsvLoader.GetRecordItemDesc(jinJieRecord.needitemid[1]);
        //设置右边两个格子的参数
        if (needItem1 != null)
        {
            
            m_needItem1.setJinNangData(needItem1);  
            int count = BagMgr.Instance.GetItemCountByItemID(needItem1.itemID);
             // The text reads owned over required: 3 owned and 5 needed shows "3/5".
             m_needItem1.m_info.text = string.Format("{0}/{1}",count,jinJieRecord.needitemnum[0]);
        }
        // The second slot compares the player's money with the gold cost: 1200 money against 500
        // gold shows "1200/500".
        m_needItem2.m_info.text = string.Format("{0}/{1}", MainRole.Instance.money, jinJieRecord.gold);
        //设置左右两个格子内容
        m_curItemLeft.setJinNangData(s_itemRecord);
        // jinjieitemid must resolve in the ItemDesc table, since nextItemRecord is read below
        // without a check.
        m_curItemRight.setJinNangData(nextItemRecord);
        //设置名字
        string ss = AttrViewUtil.strColorStarLevel[s_itemRecord.itemQuality - 1];
        m_curName.text = ss + s_itemRecord.itemName;
        //设置左右两个的描述
        ItemDataInfo itemInfoLeft = BagMgr.GetItemFromItemDescConfig(s_itemRecord.itemID);
        // Attribute text comes from BagMgr's item built from the config, not from the player's own
        // stack.
        m_curDesc.text = itemInfoLeft.MakeAttrString();
        ItemDataInfo itemInfoRight = BagMgr.GetItemFromItemDescConfig(nextItemRecord.itemID);
        m_nextDesc.text = itemInfoRight.MakeAttrString();
        //设置左右的品阶
        m_curStarLeft.CurValue = s_itemRecord.itemQuality;
        m_curStarRight.CurValue = nextItemRecord.itemQuality;

        m_curDescStar.CurValue = s_itemRecord.itemQuality;
        m_nextDescStar.CurValue = nextItemRecord.itemQuality;
       
    }
    public void OnBtnUpgrade()
    {
        LogMgr.UnityLog("强化按钮:");
        // The request names the item by the bag Index of the stack found by item ID, so the player
        // must hold that item.
        ItemDataInfo nowItem = BagMgr.Instance.GetItemByItemID(s_itemRecord.itemID);
        RENNOTIA.NetLogicGame.Instance.sendDragonBallJinjie(nowItem.Index);
    }
    public void onDragonBallJinJie(RENNOTIA.GameEvent ge, EventParameter parameter)
    {
        RENNOTIA.MsgData_sDragonBallJinjie data = parameter.msgParameter as RENNOTIA.MsgData_sDragonBallJinjie;
        // The message is handed to a coroutine so the refresh runs after a short delay.
        StartCoroutine(onDragonBallJinJieDelay(data));
    }
    IEnumerator onDragonBallJinJieDelay(RENNOTIA.MsgData_sDragonBallJinjie data)
    {
        // Waits 0.3 s. A result of 0 swaps in the new item ID and rebuilds; any other result
        // leaves the view unchanged.
        yield return new WaitForSeconds(0.3f);
        if (data.result == 0)
        {
            s_itemRecord = CsvLoader.GetRecordItemDesc(data.newitemid);
            DelayInit();
        }  
    }
    public override string getPanelName()
    {
        return "锦囊";
    }
    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        LogMgr.UnityLog("返回按钮:");
        // hasEffect is ignored and the return always runs without the effect.
        MainPanelMgr.Instance.ReturnPrePanel(mbPlayEffect: false);
    }
}
