/*
 * A dialog that shows how many fragments of one card the player holds against how many are needed,
 * and lets them either view the card or ask the server for it. showPanel maps a fragment item ID
 * to a card ID, skips cards the player already has, stores a new PlayerAttr in the static
 * CurSelAttr and opens the dialog. OnEnable fills the view from CurSelAttr and listens for
 * card-add network events. OnDisable stops listening and clears CurSelAttr, so showPanel must set
 * it again before each opening.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using RENNOTIA;

public class DialogCardCollect : PanelBase
{
    public UISprite m_iconFrame;
    public UISprite m_icon;

    public GameObject m_btnView;
    public GameObject m_btnCallHero;

    public UISliderEx m_slider;

    private float ANIM_TIME = 0.2f;

    private int toCallCardResID = 0;

    private static BaseAttr m_curSelAttr;

    private GameObject lastClickObj = null;  //上一次选中的item;

    void Awake()
    {
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Scans the Card table in order and returns the first card whose fragmentId matches. Returns 0
    /// when nothing matches, and showPanel then carries on with ID 0.
    /// </summary>
    static int FindCardID(int itemID)
    {
        CsvTable tbl = CsvMgr.Instance.loadFile("Card");
        for (int i = 0; i < tbl.mList.Count; ++i)
        {
            if (((Configs.Card)tbl.mList[i]).fragmentId == itemID)
             {
                    return ((Configs.Card)tbl.mList[i]).id;
             }
        }
        return 0;
    }

    void requirCallCard()
    {
        // The card ID is sent as a byte, so only its low eight bits reach the request.
        RENNOTIA.NetLogicGame.Instance.sendPetGet((byte)toCallCardResID);
    }

    public static void showPanel(int itemID)
    {
        int id = FindCardID(itemID);
        // A card the player already owns gets no collect dialog.
        if (RENNOTIA.CardMgr.Instance.getCard(id) != null)
            return;
        RENNOTIA.PlayerAttr cardAttr = new RENNOTIA.PlayerAttr(id);
        DialogCardCollect.CurSelAttr = cardAttr;
        MainPanelMgr.Instance.ShowDialog("DialogCardCollect");
    }

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());
    }

    IEnumerator AnimationLeave()
    {
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);

        // The extra 0.1 s lets the leave animations end before the panel hides.
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);

        Hide(true);
    }

    public void OnBtnViewCard()
    {
        RENNOTIA.CardMgr.Instance.CurCardItemID = CurSelAttr.CardRecord.id;
        MainPanelMgr.Instance.ShowPanel("PanelCardInfo");
    }

    void OnNetCardAdd(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sPetAdd data = parameter.msgParameter as RENNOTIA.MsgData_sPetAdd;
        LogMgr.UnityLog(string.Format("onPetAdd petuid:{0} petid:{1} petlevel:{2} petstar:{3}", data.petuid, data.petid, data.level, data.star));

        RENNOTIA.PlayerAttr card = new RENNOTIA.PlayerAttr();
        card.setResID(data.petid);
        card.SetLevel(data.level);
        card.SetStarLevel(data.star);
        card.setExp(0);
        card.setServerID(data.petuid);

        Configs.Card record = Configs.CsvLoader.GetRecordCard(data.petid);
        // The analytics event is sent only when the card has a config record.
        if (null != record)
        {
            DataAnalyser.instance.OnEvent(RENNOTIA.DataEvent.DE_GET_PET_BY_CHIP, record.name);
        }

        ChoukaAwardWnd.LotteryCardChip(data.petid);
    }

    public void OnBtnCallHero()
    {
        // Kept in a field so requirCallCard, run later by the confirm button, sends this ID.
        toCallCardResID = CurSelAttr.CardRecord.id;
        string msg = string.Format("你确定要招募武将({0})吗?", CurSelAttr.CardRecord.name);
        TipsDialog.SetTipsText(msg, "确定", "取消", new TipsDialog.OnDelegateClick(this.requirCallCard), null);
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        // Even a zero delay puts the refresh off until a later frame.
        StartCoroutine(delayResetData());
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_ADD, this.OnNetCardAdd);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_ADD, this.OnNetCardAdd);

        CurSelAttr = null;
    }

    IEnumerator delayResetData(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        Configs.CreatureDisplayDesc creature = Configs.CsvLoader.GetRecordCreatureDisplayDesc(CurSelAttr.CardRecord.creatureID);
        this.m_icon.spriteName = creature.headIcon;
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_icon, creature.headIcon);
        this.m_iconFrame.spriteName = "level_" + CurSelAttr.StarLevelView;

        m_slider.CurValue = BagMgr.Instance.GetItemCountByItemID(CurSelAttr.CardRecord.fragmentId);
        Configs.GlobalConfigure cfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        int itemCount = BagMgr.Instance.GetItemCountByItemID(CurSelAttr.CardRecord.fragmentId);
        // By default the target equals the current fragment count, so the call button shows.
        this.m_slider.MaxValue = itemCount;

        // A card with no server ID needs the sum of cardUpStar for its first StarLevel stars. For
        // example, StarLevel 2 with cardUpStar starting {10, 20} needs 30 fragments.
        if (CurSelAttr.ServerID == 0)
        {
            m_slider.MaxValue = 0;
            for (int i = 0; i < CurSelAttr.StarLevel; ++i)
            {
                m_slider.MaxValue += cfg.cardUpStar[i];
            }
        }

        // With enough fragments the call button replaces the view button.
        if (m_slider.CurValue >= m_slider.MaxValue)
        {
            m_btnView.SetActive(false);
            m_btnCallHero.SetActive(true);
        }
        else
        {
            m_btnView.SetActive(true);
            m_btnCallHero.SetActive(false);
        }
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {

    }

    void TweenPositionFinish()
    {

    }

    #region 静态属性
    /// <summary>
    /// A static field, so every instance and the static showPanel share one selection.
    /// </summary>
    public static BaseAttr CurSelAttr
    {
        get { return DialogCardCollect.m_curSelAttr; }
        set { DialogCardCollect.m_curSelAttr = value; }
    }
    #endregion

    #region 面板显示/隐藏

    void refreshHints()
    {
    }

    public void ItemOnClick(RENNOTIA.BaseAttr cardAttr)
    {
    }

    public void reloadCardList()
    {
    }
    #endregion

}
