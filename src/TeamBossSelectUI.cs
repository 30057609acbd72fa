/*
 * Team boss selection panel: it lists one item per Teamboss CSV row and shows today's remaining
 * attempts, purchasable attempts and per-boss counts from the server's info reply. Start builds
 * the items once. OnEnable clears the reward grid, resets TeamBossHallUI.MapId to 0 and requests
 * info, and OnGetInfo stores the reply in m_Info and refreshes the labels. Clicking an item
 * selects its map and lists that boss's rewards. Enter checks the player's level and the counts in
 * m_Info before opening TeamBossHallUI. Buying and entering both read m_Info, so they rely on an
 * info reply having arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

using System;

public class TeamBossSelectUI : PanelBase
{
    public GameObject m_ButtonEnter;
    public UIGrid m_GridBossInfo;
    public UIGrid m_GridAward;
    public UILabel m_LabelTotalLeftTimes;
    public GameObject m_ButtonAdd;

    public UILabel m_LabelBuyTimes;



    MsgData_sGetTeamBossInfo m_Info;


    void Awake(){
        m_ButtonEnter = FindComponentDeepSearch<Transform>("ButtonEnter").gameObject;
        m_GridBossInfo = FindComponentDeepSearch<UIGrid>("GridBossInfo");
        m_GridAward = FindComponentDeepSearch<UIGrid>("GridAward");
        m_LabelTotalLeftTimes = FindComponentDeepSearch<UILabel>("LabelTotalLeftTimes");
        m_ButtonAdd = FindComponentDeepSearch<Transform>("ButtonAdd").gameObject;
        m_LabelBuyTimes = FindComponentDeepSearch<UILabel>("LabelBuyTimes");


    }

    void Start(){
        UIEventListener.Get(m_ButtonEnter).onClick = OnEnterClick;
        // Items are named by row index and share their order with m_InfoDescList, and OnItemClick
        // parses the name back to find the row.
        m_InfoDescList.Clear();
        CsvTable table = CsvMgr.Instance.loadFile("Teamboss");
        int index = 0;

        for (int i = 0; i < table.Count; i++)
        {
            Teamboss tmp = table.mList[i] as Teamboss;
            m_InfoDescList.Add(tmp);
        }
        m_InfoItemList.Clear();

        for(int i=0; i<m_InfoDescList.Count; i++){
            GameObject o = NGUITools.AddChild(m_GridBossInfo.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/TeamBoss/TeamBossInfoItem", typeof(GameObject)) as GameObject);
            o.name = i.ToString();
            TeamBossInfoItem tmp = o.GetComponent<TeamBossInfoItem>();
            m_InfoItemList.Add(tmp);
            tmp.m_LabelName.text = "Lv"+m_InfoDescList[i].level;
            tmp.m_TextureIcon.mainTexture = CoreEntry.gResLoader.Load(m_InfoDescList[i].iconopen, typeof(Texture)) as Texture;
            UIEventListener.Get(o).onClick = OnItemClick;
        }

        UIEventListener.Get(m_ButtonAdd).onClick = OnBuyClick;
    }

    void OnDisable(){
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
    }

    void OnEnable(){
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
        Invoke("DelayShowTopBar", 0.1f);
        m_GridAward.DestroyAll();
        // A MapId of 0 means no boss is selected, and OnEnterClick ignores clicks until an item is
        // clicked.
        TeamBossHallUI.MapId = 0;
        NetLogicGame.Instance.sendTeamBossInfo();
    }

    void OnGetInfo(GameEvent ge, EventParameter paramter){
        // Any info message closes the purchase dialog.
        MainPanelMgr.Instance.HideDialog ("SelectTips", true);
        m_Info = paramter.msgParameter as MsgData_sGetTeamBossInfo;
        m_LabelTotalLeftTimes.text = "今天剩余次数: "+m_Info.tbcnt;
        VIPEffect mVipEffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        // Purchasable attempts are the VIP limit minus those already bought; for example, a limit
        // of 5 with 2 bought shows 3.
        int totalTimes = mVipEffect.param1_17;
        m_LabelBuyTimes.text = "今日可购买次数: "+(totalTimes - m_Info.tbbuytimes);
        for(int i=0; i< m_InfoItemList.Count; i++){
            // tbfubeninfos is read by item index, so the server list is assumed to follow the CSV
            // row order, and each count is shown as "(n/3)".
            m_InfoItemList[i].m_LabelLeftTimes.text = "("+m_Info.tbfubeninfos[i]+"/3)";
        }
    }

    List<TeamBossInfoItem> m_InfoItemList = new List<TeamBossInfoItem>();
    List<Teamboss> m_InfoDescList = new List<Teamboss>();
    void OnItemClick(GameObject obj){
        m_GridAward.DestroyAll();

        int index = System.Int32.Parse(obj.name);
        Teamboss info = m_InfoDescList[index];
        TeamBossHallUI.MapId = info.mapId;
        // Only the first award id of the selected boss is listed.
        int AwardID = info.AwrdID[0];
        Libao mLibao = CsvLoader.GetRecordLibao(AwardID);
        if (mLibao == null)
        {
            return;
        }
        for (int i = 0; i < mLibao.itemid.Length; i++)
        {
            // Zero item ids are skipped. A missing item description ends the listing before
            // Reposition runs.
            if (mLibao.itemid[i] == 0)
            { continue; }
            ItemDesc item = CsvLoader.GetRecordItemDesc(mLibao.itemid[i]);
            if (item == null)
            { return; }

            GameObject skillItem = NGUITools.AddChild(m_GridAward.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", typeof(GameObject)) as GameObject);
            SimpleItem mItem = skillItem.GetComponent<SimpleItem>();
            mItem.Init(mLibao.itemid[i], mLibao.itemcnt[i]);
        }
        m_GridAward.Reposition();
    }


    void OnBuyClick(GameObject obj){
        VIPEffect mVipEffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        int totalTimes = mVipEffect.param1_17;
        // Purchases are refused once the VIP limit is used up, before the price is even looked up.
        if (totalTimes - m_Info.tbbuytimes < 1)
        {
            Tips.SetTipsText("今天没有购买次数，请提升VIP等级");
            return;
        }
        // The price row is chosen by the next purchase number; for example, with 2 already bought,
        // row 3 is used.
        BuyTili mBuyTili = CsvLoader.GetRecordBuyTili(m_Info.tbbuytimes + 1);
        if (MainRole.Instance.yuanbao < mBuyTili.ShenShouDian_yuanbao)
        {
            Tips.SetTipsText("元宝不足");
            return;
        }
        var selectTips = MainPanelMgr.Instance.ShowDialog ("SelectTips", true) as SelectTips;
        selectTips.m_LabelTitle.text = "购买次数";
        selectTips.m_LabelText.text = "是否花费" + mBuyTili.ShenShouDian_yuanbao + "元宝购买1次?";
        selectTips.m_ButtonText0.text = "购买";
        selectTips.m_ButtonText1.text = "取消";
        // The shared dialog's buttons are rebound on each open, so Buy and Cancel call this
        // panel's handlers.
        UIEventListener.Get(selectTips.m_Button0.gameObject).onClick = OnBuy;
        UIEventListener.Get(selectTips.m_Button1.gameObject).onClick = OnNoBuy;
    }

    void OnBuy(GameObject obj){
        // The dialog stays open here; OnGetInfo hides SelectTips when the next info message
        // arrives.
        NetLogicGame.Instance.sendBuyTeamBossTimes();
    }

    void OnNoBuy(GameObject obj){
        MainPanelMgr.Instance.HideDialog ("SelectTips", true);
    }

    void OnEnterClick(GameObject obj){
        if (TeamBossHallUI.MapId == 0)
            return;
        Teamboss tmp = null;
        CsvTable table = CsvMgr.Instance.loadFile("Teamboss");
        // The index of the matching row selects the boss's count in tbfubeninfos. If no row
        // matches, every check is skipped and the hall still opens.
        int index = 0;
        for (int i = 0; i < table.Count; i++)
        {
            if ((table.mList[i] as Teamboss).mapId == TeamBossHallUI.MapId)
            {
                tmp = table.mList[i] as Teamboss;
                index = i;
                break;
            }
        }
        if (tmp != null) {
            if (MainRole.Instance.level < tmp.level)
            {
                Tips.SetTipsText("等级不足");
                return;
            }
            if (m_Info.tbcnt < 1) {
                Tips.SetTipsText("今日次数不足");
                return;
            }
            if (m_Info.tbfubeninfos[index] < 1) {
                Tips.SetTipsText("副本次数不足");
                return;
            }
        }
        MainPanelMgr.Instance.ShowPanel("TeamBossHallUI", true, null);
    }

    public override string getPanelName()
    {
        return "组队副本";
    }


    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;
        
    }

    CommonTopBar m_CommonTopBar;
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        // The top bar's leave animation runs first, and the PK panel is shown after the delay.
        PanelMgr.ShowPanel("PKPanel");
    }

    
}
