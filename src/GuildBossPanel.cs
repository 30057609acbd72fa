/*
 * Shows either the boss open-time view or the challenge view, chosen from GuildDataMgr's boss
 * info, and requests fresh boss info on enable. While the panel is enabled it polls every five
 * seconds but refreshes only in state 1, and OnDisable stops the poll. Buttons request entry, show
 * the hurt ranking, or fetch award info and open the award ranking when it arrives. An enter-scene
 * event switches the game into the fight map.
 */
using RENNOTIA;

using Configs;
using UnityEngine;

//军团boss
public class GuildBossPanel : PanelBase
{
    public BossOpenTimeInfo m_bossOpenTimeInfo;
    public BossChallengleInfo m_bossChallengleInfo;

    private CommonTopBar m_CommonTopBar;
    public GameObject mWidgetsTopBar;

    void Awake()
    {
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScnes);
        Invoke("DelayShowTopBar", 0.001f);
        ShowInfo();
        NetLogicGame.Instance.sendGetGuildBossInfo();
        Invoke("UpdateInfoByTime",5f);
    }

    /// <summary>
    /// Reschedules itself before the check, so polling continues in every state; only state 1
    /// refreshes the views and asks the server again.
    /// </summary>
    private void UpdateInfoByTime()
    {
        Invoke("UpdateInfoByTime", 5f);
        if (GuildDataMgr.Instance.mDataBossInfo != null &&
           GuildDataMgr.Instance.mDataBossInfo.state == 1)
        {
            ShowInfo();
            NetLogicGame.Instance.sendGetGuildBossInfo();
        }
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScnes);
        CancelInvoke("UpdateInfoByTime");
    }

    /// <summary>
    /// One-shot handler: AwardBtn adds it, and on the first award-info reply it removes itself,
    /// fires the connect-success event that pairs with AwardBtn's connect-start, and opens the
    /// award ranking.
    /// </summary>
    void OnGuildBossAwardInfo(GameEvent mge, EventParameter param)
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_BOSSAWARDINFO, OnGuildBossAwardInfo);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MainPanelMgr.Instance.ShowDialog("BossAwardRankPanel", true, 0);
    }


    void OnEnterScnes(GameEvent ge, EventParameter paream)
    {
        // Only an active panel handles the event, so the scene switch happens only while this
        // panel is showing.
        if (!gameObject.activeSelf)
        {
            return;
        }

        MsgData_sEnterScene result = paream.msgParameter as MsgData_sEnterScene;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();

        CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";

        // The scene to load comes from the map description for the reply's map id, which is also
        // stored on MainRole.
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(result.mapid);
        MainRole.Instance.mapid = result.mapid;

        RENNOTIA.LoadingWindowImpl.LoadScene(mapDesc.sceneName);
        GuildDataMgr.sAgainGuildPanel = true;//进入战斗后返回再显示军团面板

		CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_GUILDBOSS;
    }

    /// <summary>
    /// With no boss info the open-time view shows; otherwise state 1 shows the challenge view and
    /// any other state the open-time view. The top bar is updated only when the open-time view's
    /// visibility changed.
    /// </summary>
    public void ShowInfo()
    {
        bool isCurSate = m_bossOpenTimeInfo.gameObject.activeSelf;
        if (GuildDataMgr.Instance.mDataBossInfo == null)
        {
            m_bossOpenTimeInfo.gameObject.SetActive(GuildDataMgr.Instance.mDataBossInfo == null );
            m_bossChallengleInfo.gameObject.SetActive(!m_bossOpenTimeInfo.gameObject.activeSelf);
        }
        else
        {
            m_bossChallengleInfo.gameObject.SetActive(GuildDataMgr.Instance.mDataBossInfo.state == 1);
            m_bossOpenTimeInfo.gameObject.SetActive(!m_bossChallengleInfo.gameObject.activeSelf);
        }

        if (isCurSate != m_bossOpenTimeInfo.gameObject.activeSelf)
        {
            DelayShowTopBar();
        }
    }

    public void ChallengeBtn(GameObject obj)
    {
        NetLogicGame.Instance.sendGetReqEnterBossFB(BossEnterType.BET_NORMAL_ENTERBOSS);

    }
    public void HurtRecordBtn(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("BossHurtRankPanel", true, 0);
    }

    public void AwardBtn(GameObject obj)
    {
        NetLogicGame.Instance.SendGuildBossAwardInfo();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        // The listener is added after the request is sent and removed by OnGuildBossAwardInfo, so
        // each click handles one reply.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_BOSSAWARDINFO, OnGuildBossAwardInfo);
    }
    /// <summary>
    /// Goes back to the previous panel, or opens GuildPanel when there is none to return to.
    /// </summary>
    public void OnBtnReturn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
        }
    }

    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
        }
    }

    /// <summary>
    /// The open-time view uses the shared CommonTopBar dialog and hides the panel's own top bar;
    /// the challenge view does the reverse.
    /// </summary>
    void DelayShowTopBar()
    {
        if (m_bossOpenTimeInfo.gameObject.activeSelf)
        {
            m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar;
            mWidgetsTopBar.SetActive(false);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("CommonTopBar", true);
            mWidgetsTopBar.SetActive(true);
        }
    }
    public override string getPanelName()
    {
        return "军团BOSS";
    }
}
