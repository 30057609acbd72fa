/*
 * Shows a dialog where the player re-rolls a hero's awakening stat percentages and chooses whether
 * to keep the result. InitData stores the hero's PlayerAttr and fills a current column and a next
 * column from the awakening-level table. OnRefreshClick checks gold and items, then sends a
 * request. OnRefreshWakeup gets the server's roll, redraws the next column and shows the save
 * button. Saving sends a second request, and OnSaveRefreshWakeup redraws both columns from m_Attr.
 * The three game-event listeners are added in OnEnable and removed in OnDisable, so replies only
 * reach the panel while it is active.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class HeroWakeupRefreshUI : PanelBase {
    /// <summary>
    /// Full-screen background; clicking it runs OnReturnClick, which may first ask about an unsaved
    /// roll.
    /// </summary>
    GameObject m_BigBG;

    GameObject m_SmallBG;

    UILabel m_LabelHp;

    UILabel m_LabelPDef;

    UILabel m_LabelAtk;

    UILabel m_LabelMDef;

    UILabel m_LabelCrit;

    UILabel m_LabelCritDef;

    UILabel m_LabelHit;

    UILabel m_LabelDodge;

    UILabel m_LabelDmgAdd;

    UILabel m_LabelDmgReduce;

    UILabel m_LabelHpPercent;

    UILabel m_LabelPDefPercent;

    UILabel m_LabelAtkPercent;

    UILabel m_LabelMDefPercent;

    UILabel m_LabelHpNext;

    UILabel m_LabelPDefNext;

    UILabel m_LabelAtkNext;

    UILabel m_LabelMDefNext;

    UILabel m_LabelHpPercentNext;

    UILabel m_LabelPDefPercentNext;

    UILabel m_LabelAtkPercentNext;

    UILabel m_LabelMDefPercentNext;

    UIButton m_ButtonRefresh;

    UIButton m_ButtonSave;

    /// <summary>
    /// Two cost slots: slot 0 shows gold, slot 1 shows the configured refresh item; each slot's
    /// GameObject name is set to an item ID in Start.
    /// </summary>
    WakeupGeniusItem[] m_NeedItems = new WakeupGeniusItem[2];

    GameObject m_Effect;

    /// <summary>
    /// Hero being refreshed; it stays unset until InitData runs, and the click and event handlers
    /// read it.
    /// </summary>
    PlayerAttr m_Attr;

    /// <summary>
    /// Resolves every widget by child name once; the "Item0" and "Item1" children fill the two cost
    /// slots.
    /// </summary>
    void Awake()
    {
        m_BigBG = FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_LabelHp = FindComponentDeepSearch<UILabel>("LabelHp");
        m_LabelPDef = FindComponentDeepSearch<UILabel>("LabelPDef");
        m_LabelAtk = FindComponentDeepSearch<UILabel>("LabelAtk");
        m_LabelMDef = FindComponentDeepSearch<UILabel>("LabelMDef");
        m_LabelCrit = FindComponentDeepSearch<UILabel>("LabelCrit");
        m_LabelCritDef = FindComponentDeepSearch<UILabel>("LabelCritDef");
        m_LabelHit = FindComponentDeepSearch<UILabel>("LabelHit");
        m_LabelDodge = FindComponentDeepSearch<UILabel>("LabelDodge");
        m_LabelDmgAdd = FindComponentDeepSearch<UILabel>("LabelDmgAdd");
        m_LabelDmgReduce = FindComponentDeepSearch<UILabel>("LabelDmgReduce");
        m_LabelHpPercent = FindComponentDeepSearch<UILabel>("LabelHpPercent");
        m_LabelPDefPercent = FindComponentDeepSearch<UILabel>("LabelPDefPercent");
        m_LabelAtkPercent = FindComponentDeepSearch<UILabel>("LabelAtkPercent");
        m_LabelMDefPercent = FindComponentDeepSearch<UILabel>("LabelMDefPercent");
        m_LabelHpNext = FindComponentDeepSearch<UILabel>("LabelHpNext");
        m_LabelPDefNext = FindComponentDeepSearch<UILabel>("LabelPDefNext");
        m_LabelAtkNext = FindComponentDeepSearch<UILabel>("LabelAtkNext");
        m_LabelMDefNext = FindComponentDeepSearch<UILabel>("LabelMDefNext");
        m_LabelHpPercentNext = FindComponentDeepSearch<UILabel>("LabelHpPercentNext");
        m_LabelPDefPercentNext = FindComponentDeepSearch<UILabel>("LabelPDefPercentNext");
        m_LabelAtkPercentNext = FindComponentDeepSearch<UILabel>("LabelAtkPercentNext");
        m_LabelMDefPercentNext = FindComponentDeepSearch<UILabel>("LabelMDefPercentNext");
        m_ButtonRefresh = FindComponentDeepSearch<UIButton>("ButtonRefresh");
        m_ButtonSave = FindComponentDeepSearch<UIButton>("ButtonSave");
        m_Effect = FindComponentDeepSearch<Transform>("Effect").gameObject;

        for (int ii = 0; ii < 2; ++ii)
        {
            m_NeedItems[ii] = FindComponentDeepSearch<WakeupGeniusItem>("Item" + ii);
        }
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonRefresh.gameObject).onClick = OnRefreshClick;
        UIEventListener.Get(m_ButtonSave.gameObject).onClick = OnSaveClick;

        for (int ii = 0; ii < 2; ++ii)
        {
            UIEventListener.Get(m_NeedItems[ii].gameObject).onClick = OnItemClick;
        }
        // The slot names hold item IDs because OnItemClick parses obj.name to choose which item
        // tip to show.
        m_NeedItems[0].gameObject.name = "1";
        ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(1);
        ItemCommonFunc.SetIconBySplitName(ref m_NeedItems[0].m_SpriteIcon, itemDesc.itemIcon);

        m_NeedItems[1].gameObject.name = CsvMgr.GetGlobalConfig().xilianItem.ToString();
        itemDesc = Configs.CsvLoader.GetRecordItemDesc(CsvMgr.GetGlobalConfig().xilianItem);
        ItemCommonFunc.SetIconBySplitName(ref m_NeedItems[1].m_SpriteIcon, itemDesc.itemIcon);
    }

    /// <summary>
    /// Writes "have/need" text for both costs, e.g. 5000 gold against a cost of 200 shows
    /// "5000/200".
    /// </summary>
    void UpdateMaterial()
    {
        m_NeedItems[0].m_LabelName.text = MainRole.Instance.money + "/" + CsvMgr.GetGlobalConfig().xilianGoldCount;
        m_NeedItems[1].m_LabelName.text = BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().xilianItem)
                                          + "/" + CsvMgr.GetGlobalConfig().xilianItemcount;
    }

    /// <summary>
    /// Runs on main-role property changes and refreshes only the gold slot; the item count is
    /// updated by UpdateMaterial.
    /// </summary>
    void OnMainRoleProperty(GameEvent ge, EventParameter parameter)
    {
        Configs.GlobalConfigure crt = CsvMgr.GetGlobalConfig();
        m_NeedItems[0].m_LabelName.text = MainRole.Instance.money + "/" + crt.xilianGoldCount;
    }

    void OnItemClick(GameObject obj)
    {
        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
        tips.SetDetail(int.Parse(obj.name));
    }

    /// <summary>
    /// The (byte) cast keeps only the low 8 bits of ServerID, e.g. 300 is sent as 44.
    /// </summary>
    void OnSaveClick(GameObject obj)
    {
        NetLogicGame.Instance.sendSaveRefreshWakeup((byte)m_Attr.ServerID);
    }

    /// <summary>
    /// Each time the panel opens, the save button and effect are hidden, because no unsaved roll
    /// exists yet.
    /// </summary>
    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, null);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_REFRESH_WAKEUP, OnRefreshWakeup);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, OnSaveRefreshWakeup);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
        m_ButtonSave.gameObject.SetActive(false);
        m_Effect.gameObject.SetActive(false);
        UpdateMaterial();
    }

    /// <summary>
    /// Both columns are filled from the saved percents, so before any roll the next column matches
    /// the current one. Stat value = (int)(base * percent / 100f), truncated; e.g. baseMaxHP 1234
    /// with 33% gives 40722 / 100 = 407.22, shown as 407. List index 0 feeds HP, 4 physical
    /// defense, 2 attack and 8 magic defense. At WakeupLevel 0 or below, no label is written.
    /// </summary>
    public void InitData(PlayerAttr attr)
    {
        m_Attr = attr;
        if (m_Attr.WakeupLevel > 0)
        {
            Configs.Awakenlevel awltb = CsvLoader.GetRecordAwakenlevel(m_Attr.WakeupLevel);
            m_LabelHp.text = "[ADCBFE]" + (int)(awltb.baseMaxHP * m_Attr.WakeupPropPercentList[0] / 100f);
            m_LabelHpPercent.text = m_Attr.WakeupPropPercentList[0] + "%";
            m_LabelPDef.text = "[ADCBFE]" + (int)(awltb.basePDef * m_Attr.WakeupPropPercentList[4] / 100f);
            m_LabelPDefPercent.text = m_Attr.WakeupPropPercentList[4] + "%";
            m_LabelAtk.text = "[ADCBFE]" + (int)(awltb.basePAtk * m_Attr.WakeupPropPercentList[2] / 100f);
            m_LabelAtkPercent.text = m_Attr.WakeupPropPercentList[2] + "%";
            m_LabelMDef.text = "[ADCBFE]" + (int)(awltb.baseMDef * m_Attr.WakeupPropPercentList[8] / 100f);
            m_LabelMDefPercent.text = m_Attr.WakeupPropPercentList[8] + "%";

            m_LabelHpNext.text = "[ADCBFE]" + (int)(awltb.baseMaxHP * m_Attr.WakeupPropPercentList[0] / 100f);
            m_LabelHpPercentNext.text = m_Attr.WakeupPropPercentList[0] + "%";
            m_LabelPDefNext.text = "[ADCBFE]" + (int)(awltb.basePDef * m_Attr.WakeupPropPercentList[4] / 100f);
            m_LabelPDefPercentNext.text = m_Attr.WakeupPropPercentList[4] + "%";
            m_LabelAtkNext.text = "[ADCBFE]" + (int)(awltb.basePAtk * m_Attr.WakeupPropPercentList[2] / 100f);
            m_LabelAtkPercentNext.text = m_Attr.WakeupPropPercentList[2] + "%";
            m_LabelMDefNext.text = "[ADCBFE]" + (int)(awltb.baseMDef * m_Attr.WakeupPropPercentList[8] / 100f);
            m_LabelMDefPercentNext.text = m_Attr.WakeupPropPercentList[8] + "%";
        }
    }

    /// <summary>
    /// Both costs must be met; if either falls short, a tip is shown and nothing is sent.
    /// </summary>
    void OnRefreshClick(GameObject obj)
    {
        if (MainRole.Instance.money < CsvMgr.GetGlobalConfig().xilianGoldCount ||
            BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().xilianItem) < CsvMgr.GetGlobalConfig().xilianItemcount)
        {
            Tips.SetTipsText("材料不足", "OnRefreshClick");
            return;
        }

        // Logs the gold spent and the balance it expects afterwards, e.g. money 5000 and cost 200
        // log 4800. The money itself is not deducted here.
        DataAnalyser.instance.Coin_Use("觉醒洗练", DataEvent.DE_GOLD,
                       CsvMgr.GetGlobalConfig().xilianGoldCount, MainRole.Instance.money - CsvMgr.GetGlobalConfig().xilianGoldCount);
        NetLogicGame.Instance.sendRequestRefreshWakeup((byte)m_Attr.ServerID);
    }

    /// <summary>
    /// Handles the server's roll reply. Turning the effect off and then on restarts it even if it
    /// was already active.
    /// </summary>
    void OnRefreshWakeup(GameEvent ge, EventParameter parameter)
    {
        m_Effect.gameObject.SetActive(false);
        m_Effect.gameObject.SetActive(true);
        MsgData_sAptRand data = parameter.msgParameter as MsgData_sAptRand;

        Configs.Awakenlevel awltb = CsvLoader.GetRecordAwakenlevel(m_Attr.WakeupLevel);
        string prefx = string.Empty;
        // A new percent lower than or equal to the saved one gets the first color tag, and only a
        // strictly higher one gets the second; the same test repeats for each of the four stats.
        prefx = data.juexingprop[0] <= m_Attr.WakeupPropPercentList[0] ? "[F21E1B]" : "[00FF40]";
        m_LabelHpNext.text = prefx + ((int)(awltb.baseMaxHP * data.juexingprop[0] / 100f)).ToString();
        m_LabelHpPercentNext.text = data.juexingprop[0] + "%";

        prefx = data.juexingprop[4] <= m_Attr.WakeupPropPercentList[4] ? "[F21E1B]" : "[00FF40]";
        m_LabelPDefNext.text = prefx + ((int)(awltb.basePDef * data.juexingprop[4] / 100f)).ToString();
        m_LabelPDefPercentNext.text = data.juexingprop[4] + "%";

        prefx = data.juexingprop[2] <= m_Attr.WakeupPropPercentList[2] ? "[F21E1B]" : "[00FF40]";
        m_LabelAtkNext.text = prefx + ((int)(awltb.basePAtk * data.juexingprop[2] / 100f)).ToString();
        m_LabelAtkPercentNext.text = data.juexingprop[2] + "%";

        prefx = data.juexingprop[8] <= m_Attr.WakeupPropPercentList[8] ? "[F21E1B]" : "[00FF40]";
        m_LabelMDefNext.text = prefx + ((int)(awltb.baseMDef * data.juexingprop[8] / 100f)).ToString();
        m_LabelMDefPercentNext.text = data.juexingprop[8] + "%";

        CoreEntry.gAudioMgr.PlayUISound(300018);
        // Showing the save button marks an unsaved roll; OnReturnClick checks this flag.
        m_ButtonSave.gameObject.SetActive(true);
        // Updates the cost labels after the reply, because the refresh may have changed gold and
        // item counts.
        UpdateMaterial();
    }

    /// <summary>
    /// After saving, the save button is hidden and both columns are redrawn from m_Attr, so the
    /// labels show whatever m_Attr holds at that moment.
    /// </summary>
    void OnSaveRefreshWakeup(GameEvent ge, EventParameter parameter)
    {
        CoreEntry.gAudioMgr.PlayUISound(300019);
        m_ButtonSave.gameObject.SetActive(false);
        InitData(m_Attr);
    }

    void OnReturnClick(GameObject obj)
    {
        // An unsaved roll triggers a confirm prompt. Accepting sends the save and leaves the panel
        // open. Declining hides the save button and calls this method again, which now skips the
        // prompt and closes the panel.
        if (m_ButtonSave.gameObject.activeInHierarchy)
        {
            ConfirmTips.SetTips("是否保存本次洗练结果？", (go) => { OnSaveClick(null); }, (go) => { m_ButtonSave.gameObject.SetActive(false); OnReturnClick(null); });
            return;
        }

        // The dialog is hidden only after the scale-out tween finishes, through OnHideFinish.
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("HeroWakeupRefreshUI");
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_REFRESH_WAKEUP, OnRefreshWakeup);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, OnSaveRefreshWakeup);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
    }
}
