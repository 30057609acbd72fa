/*
 * Shows another player's data from ActorViewData, which the opener sets before the dialog is
 * enabled. It offers chat, friend request, compete and mail actions, and each returns early when
 * no data is set. The static showPanel entry maps a fragment item id to its card and skips cards
 * the player already owns. Otherwise it opens DialogCardCollect with a new PlayerAttr stored in
 * the shared static CurSelAttr. Closing broadcasts a leave animation and then hides the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class DialogViewPlayer : PanelBase
{

    public UISprite m_iconFrame;    //头像框
    public UISprite m_icon;         //头像
    public UILabel m_palyerName; //君主名字
    public GameObject m_btnView;    //神将详细
    public GameObject m_btnCallHero;//召唤神将
    public UISliderEx m_slider; //碎片值
    private MsgData_sActorViewActorData m_ActorViewData;

    float ANIM_TIME = 0.2f;


    public MsgData_sActorViewActorData ActorViewData
    {
        get { return m_ActorViewData; }
        set { m_ActorViewData = value; }
    }

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        StartCoroutine(delayResetData());
    }

    void OnDisable()
    {
        // CurSelAttr is static, so disabling this dialog clears it for every reader.
        m_curSelAttr = null;
    }

    public override void Init()
    {
        base.Init();
    }



    int toCallCardResID;
    void requirCallCard()
    {
        // The stored id is narrowed to a byte before it is sent.
        NetLogicGame.Instance.sendPetGet((byte)toCallCardResID);
    }

    /// <summary>
    /// 外面调用的入口
    /// </summary>
    /// <param name="itemID"></param>
    public static void showPanel(int itemID)
    {
        // Card id 0 is used when no card has this fragment id.
        int cardid = FindCardID(itemID);
        if (CardMgr.Instance.getCard(cardid) != null)
            return;
        PlayerAttr card = new PlayerAttr(cardid);
        m_curSelAttr = card;
        MainPanelMgr.Instance.ShowDialog("DialogCardCollect", true);
    }
    private static int FindCardID(int itemID)
    {
        // Linear scan of the Card table; the first record whose fragmentId matches wins.
        var table = CsvMgr.Instance.loadFile("Card");
        for (int i = 0; i < table.mList.Count; i++)
        {
            if ((table.mList[i] as Configs.Card).fragmentId == itemID)
                return (table.mList[i] as Configs.Card).id;
        }
        return 0;
    }

    #region Button Callback Function

    public void OnBtnClose()
    {
        StartCoroutine(AnimationLeave());

    }

    IEnumerator AnimationLeave()
    {
        // Each child with a PlayLeaveAnimation method receives ANIM_TIME; the hide waits 0.1 s
        // longer than that, 0.3 s in total.
        BroadcastMessage("PlayLeaveAnimation", ANIM_TIME);
        yield return new WaitForSeconds(ANIM_TIME + 0.1f);
        Hide(true);
    }

    public void OnBtnViewCard()
    {
        // Relies on CurSelAttr set by showPanel; it is null again after OnDisable.
        CardMgr.Instance.CurCardItemID = m_curSelAttr.CardRecord.id;
        MainPanelMgr.Instance.ShowPanel("PanelCardInfo", true, null);
    }

    public void OnBtnChat()
    {
        if (m_ActorViewData == null)
            return;

        // Opens chat with mark index 2 and the viewed player's name as the private chat target.
        ChatPanel.g_MarkIndex = 2;
        ChatPanel.g_PrivateChatTargetName = m_ActorViewData.actorname;
        ChatPanel chatPanle = MainPanelMgr.Instance.ShowDialog("ChatPanel") as ChatPanel;
    }

    public void OnBtnAddFrend()
    {
        if (m_ActorViewData == null)
            return;
        // The request is sent with id 0 and the player's name, and the success tip appears right
        // after the call, without waiting for any reply.
        NetLogicGame.Instance.sendReqAddFriend(0, m_ActorViewData.actorname);//还是依名字来发送比较好
        Tips.SetTipsText("好友申请发送成功!");
    }

    public void OnBtnFight()
    {
        if (m_ActorViewData == null)
            return;

        CompeteMgr.Instance.RequestCompete(m_ActorViewData.actorid);
    }

    public void OnBtnMail()
    {
        if (m_ActorViewData == null)
            return;

        MailPanel.SetWriteMail(m_ActorViewData.actorid, m_ActorViewData.actorname);
        MainPanelMgr.Instance.ShowDialog("MailPanel");
    }
    #endregion

    /// <summary>
    /// After the delay, shows the ActorViewData that the opener set once the dialog was enabled; does
    /// nothing if none was set.
    /// </summary>
    IEnumerator delayResetData(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        if (m_ActorViewData == null)
            yield break;

        m_palyerName.text = m_ActorViewData.actorname; //君主名字

    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
    }

    void TweenPositionFinish()
    {
    }

    #region Property
    private static BaseAttr m_curSelAttr;
    public static BaseAttr CurSelAttr
    {
        get { return m_curSelAttr; }
        set { m_curSelAttr = value; }
    }
    #endregion

    //红点提示
    void refreshHints()
    {
    }

    GameObject lastClickObj;

    public void reloadCardList()
    {
    }

    public void ItemOnClick(BaseAttr cardAttr)
    {
    }


}
