/*
 * Flip-card reward panel for the guild boss. After the scale-in tween, ShowInfo builds one card
 * per maxmember of the guild's level and sets a status line from GuildDataMgr. A card click runs
 * client checks, remembers the card in m_cardObj and sends the claim with its index. The reply
 * arrives as GE_MSG_GUILD_BOSSAWARD, which is listened for only while the panel is enabled.
 * OnGuildBossAward stores the reply in m_bossAwarddata and starts the flip, which reveals the won
 * item on the remembered card and then shows the get-item tip.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System;
using LitJson;
using System.Collections.Generic;
using RENNOTIA;

public class BossAwardRankPanel : PanelBase
{
    [SerializeField]
    public GameObject mMaskobj;

    [SerializeField]
    public GameObject mReturnBtnobj;

    public UIScrollView m_scrollview;
    public DragParent m_dragParent;
    public UIGrid m_grid;
    public UILabel m_awardLabel;
    /// <summary>
    /// Card components built by ShowInfo, in index order; cleared together with the grid on each
    /// rebuild.
    /// </summary>
    public List<AwardFanPaiItem> m_awardFanpai = new List<AwardFanPaiItem>();
    /// <summary>
    /// Card whose claim is in flight. The reply handler flips this card, so it is set just before
    /// the request is sent.
    /// </summary>
    private GameObject m_cardObj;
    /// <summary>
    /// Latest claim reply. It is read by the flip coroutine and ShowAwardTips, and ShowAwardTips
    /// clears it after showing the tip.
    /// </summary>
    private MsgData_sGBBossAward m_bossAwarddata;

    private GameObject InstantiateResource(string strPrefab)
    {
        UnityEngine.Object obj = CoreEntry.gResLoader.Load(strPrefab);
        if (null == obj)
        {
            return obj as GameObject;
        }

        obj = Instantiate(obj) as GameObject;
        return obj as GameObject;
    }
    void Awake()
    {

        UIEventListener.Get(this.mReturnBtnobj).onClick = OnClose;

        UIEventListener.Get(this.mMaskobj).onClick = OnClose;

    }

    void Start() { }

    /// <summary>
    /// Opens the browse panel for the current guild level, and does nothing when there is no guild
    /// info.
    /// </summary>
    public void BrowseClick(GameObject obj)
    {            
        if (GuildDataMgr.Instance.GuildInfo == null) return;
        var panel = (BossAwardBrowerPanel)MainPanelMgr.Instance.ShowDialog("BossAwardBrowerPanel");
        panel.m_guildLevel = GuildDataMgr.Instance.GuildInfo.level;
    }

    void OnEnable()
    {
        m_scrollview.gameObject.SetActive(false);
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
        // Added on enable and removed on disable, so a reply that arrives while the panel is
        // inactive is not handled here.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_BOSSAWARD, OnGuildBossAward);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_BOSSAWARD, OnGuildBossAward);
    }

    public void OnFanPaiClick(GameObject cardObj)
    {
        AwardFanPaiItem pitem = cardObj.GetComponent<AwardFanPaiItem>();
        if (pitem == null) return;
        // A card that already has a record is revealed, so clicking it does nothing.
        if (pitem.m_cfg != null) return;

        // Checks run in order: already claimed, boss event still running (state 1), then not
        // eligible. The first check that fails shows a tip and stops the claim.
        if (GuildDataMgr.Instance.ISGetAward())
        {
            Tips.SetTipsText("你已经领取了奖励", "OnFanPaiClick");
            return;
        }

        if (GuildDataMgr.Instance.mDataBossInfo != null && 
            GuildDataMgr.Instance.mDataBossInfo.state == 1)
        {
            Tips.SetTipsText("军团BOSS击杀活动未结束，不能领取奖励", "OnFanPaiClick");
            return;
        }

        if(!GuildDataMgr.Instance.CanAward())
        {
            Tips.SetTipsText("你今未参与击杀BOSS，不能获得翻牌奖励", "OnFanPaiClick");
            return;
        }
        m_cardObj = cardObj;       
        // ShowInfo assigns indexes 0 to maxmember-1, sent here as a byte.
        NetLogicGame.Instance.SendGuildBossAward((byte)pitem.index);
    }

    IEnumerator FanPaiAnimation(GameObject cardObj)
    {           
        AwardFanPaiItem fanpaiItem = cardObj.GetComponent<AwardFanPaiItem>();
        // A half turn to 180° around Y and back, 0.3 s each; the cover is hidden only after both
        // turns.
        TweenRotation.Begin(cardObj, 0.3f, Quaternion.Euler(0f, 180f, 0f));
        yield return new WaitForSeconds(0.3f);
        TweenRotation.Begin(cardObj, 0.3f, Quaternion.Euler(0f, 0f, 0f));
        yield return new WaitForSeconds(0.3f);
        fanpaiItem.m_spriteShield.gameObject.SetActive(false);

        NetLogicGame.Instance.SendGuildBossAwardInfo();

        // 显示牌面
        AwardFanPaiItem pitem = cardObj.GetComponent<AwardFanPaiItem>();
        
        // The revealed face is built locally from the reply: item id and count from
        // m_bossAwarddata, claimant name from the main role.
        MsgData_sGBBossAwardInfoitem awarditem = new MsgData_sGBBossAwardInfoitem();
        awarditem.nIndex = (byte)pitem.index;
        awarditem.itemid = m_bossAwarddata.itemid;
        awarditem.count = m_bossAwarddata.count;
        awarditem.Name = MainRole.Instance.name;
        pitem.SetItem(awarditem);

        // The tip is deferred through Invoke by name instead of being called from inside the
        // coroutine.
        Invoke("ShowAwardTips", 0.001f);
    }

    void ShowAwardTips()
    {
        // Returns when the reply was already consumed; clearing it below means a second call shows
        // nothing.
        if (m_bossAwarddata == null) return;
        List<MsgData_sAwardItem> list = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem aw = new MsgData_sAwardItem();
        aw.itemid = (int)m_bossAwarddata.itemid;
        aw.itemcnt = (int)m_bossAwarddata.count;
        list.Add(aw);
        GetItemTips.SetTipsItem(list);

        m_bossAwarddata = null;

        // Only ids 2 and 1 are reported to DataAnalyser, as yuanbao and gold with the role's
        // current balance; other items are not reported.
        if(aw.itemid == 2)
        {
            DataAnalyser.instance.Coin_Get("军团Boss奖励", DataEvent.DE_YUANBAO, aw.itemcnt, 0, MainRole.Instance.yuanbao);
        }
        else if (aw.itemid == 1)
        {
            DataAnalyser.instance.Coin_Get("军团Boss奖励", DataEvent.DE_GOLD, aw.itemcnt, 0, MainRole.Instance.money);
        }
    }

    private void OnGuildBossAward(GameEvent mge, EventParameter param)
    {
        m_bossAwarddata = param.msgParameter as MsgData_sGBBossAward;
        // On a nonzero error code the card stays face down and no tip is shown.
        if (m_bossAwarddata.errcode != 0) return;
        StartCoroutine(FanPaiAnimation(m_cardObj));
    }

    private void OnGuildBossAwardInfo(GameEvent mge, EventParameter param)
    {
        // Refreshes every card from the guild's stored award info, matched by nIndex. A card with
        // no match is reset to face down.
        MsgData_sGBBossAwardInfo info = GuildDataMgr.Instance.mGuildBossAwardInfo;
        if (info == null) return;
        for (int i = 0; i < m_awardFanpai.Count; i++)
        {
            AwardFanPaiItem panel = m_awardFanpai[i];
            MsgData_sGBBossAwardInfoitem awarditem = null;
            if (info != null)
                awarditem = info.items.Find(v => v.nIndex == panel.index);
            panel.SetItem(awarditem);
        }
    }

    void ShowInfo()
    {
        m_scrollview.gameObject.SetActive(true);
        m_grid.DestroyAll();
        m_awardFanpai.Clear();

        if (GuildDataMgr.Instance.GuildInfo == null) return;
        int m_guildLevel = GuildDataMgr.Instance.GuildInfo.level;
        GuildLevel GuildLevel = CsvLoader.GetRecordGuildLevel(m_guildLevel);
        if (GuildLevel == null) return;

        // The status line uses the same GuildDataMgr checks, in the same order, as the click
        // handler.
        if(GuildDataMgr.Instance.ISGetAward())
        {
            m_awardLabel.text = "你今日参与击杀BOSS，获得了翻牌奖励";
        }
        else if (GuildDataMgr.Instance.CanAward())
        {
            m_awardLabel.text = "你今日参与击杀BOSS，获得了一次翻牌奖励的机会";
        }
        else
        {
            m_awardLabel.text = "你今日未参与击杀BOSS，不能获得击杀BOSS翻牌奖励";
        }
                 
        MsgData_sGBBossAwardInfo info = GuildDataMgr.Instance.mGuildBossAwardInfo;


        List<object> showAwardItem = new List<object>(3);

        // One card per maxmember, so maxmember 20 gives cards 0 to 19. A card whose index matches
        // an entry in the stored info is shown revealed. A failed prefab load skips that index.
        for (int i = 0; i < GuildLevel.maxmember; i++)
        {

            GameObject gameobj = NGUITools.AddChild(m_grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Guild/AwardFanPaiItem"));
            if (gameobj == null)
                continue;
            AwardFanPaiItem m_rankAwardItem = gameobj.GetComponent<AwardFanPaiItem>();
            m_rankAwardItem.index = i;
            UIEventListener.Get(gameobj).onClick = OnFanPaiClick;
            m_awardFanpai.Add(m_rankAwardItem);
            MsgData_sGBBossAwardInfoitem awarditem = null;
            if(info != null)
                awarditem = info.items.Find(v => v.nIndex == i);
            m_rankAwardItem.SetItem(awarditem);
        }

        m_grid.repositionNow = true;
    }

    private void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }

    private void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
