/*
 * Drives the world boss screen. On each enable it shows a wait dialog, hides every status view and
 * asks WorldBossDataMGr for boss data, then repeats that request every 10 seconds. Each
 * GE_MSG_WORDBOSS_INFO reply picks one of three views by the reply's state. The boss data lives in
 * the manager and is read through mNetData by the rank title, the active panel and the rank popup.
 * The attack buttons subscribe to the enter-scene event just before sending the fight request, and
 * that handler unsubscribes itself and switches the game into the fight scene.
 */
using UnityEngine;
using Configs;
using RENNOTIA;
using Bundle;

public class WordBossPanel : PanelBase
{
    public UILabel BossNameLabel_Active;
    public UILabel BossNameLabel_Disable;
    public UILabel DeathTipsLabel;
    public UILabel AtkRoleNameLabel;
    public UILabel DisableTipsLabel;
    public WordBossActivepanel mWordBossActivepanel;
    public WordBossRankTitle mWordBossRankTitle;
    public CommonUIButton RankBtn;
    public CommonUIButton AwardRankBtn;
    public UITexture mUITexture;
    public GameObject BackButton;

    /// <summary>
    /// Loads the rank popup prefab on every read; ShowWorldBossRank reads it only while
    /// WorldBossRankInstance is still null.
    /// </summary>
    private GameObject WorldBossRankPrefab
    {
        get { return AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/WordBoss/WorldBossRankPanel") as GameObject; }
    }

    private GameObject WorldBossRewardPrefab
    {
        get { return AssetBundleLoadManager.Instance.LoadPrefab("UI/Prefabs/WordBoss/WorldBossAwardPanel") as GameObject; }
    }

    /// <summary>
    /// Both popups are created on first use as children of this panel and kept afterwards; OnEnable
    /// hides them so a reopened screen starts without a popup showing.
    /// </summary>
    private WorldbossRankPanel WorldBossRankInstance;
    private WorldBossDailyReawardPanel WorldBossRewardInstance;

    public int cd;
    public byte status = 1;

    /// <summary>
    /// Reads through to the manager on every access, so this panel keeps no boss data of its own
    /// and always sees the latest stored reply.
    /// </summary>
    public MsgData_sGetWorldBoss mNetData { get { return WorldBossDataMGr.Instance.mNetData; } }

    void Awake()
    {
        RankBtn.SetClickCallBack(ShowWorldBossRank);
        AwardRankBtn.SetClickCallBack(ShowWorldBossRewardPanel);
        UIEventListener.Get(BackButton).onClick = OnBackBtnClick;
    }
    /// <summary>
    /// The wait dialog stays up until a GE_MSG_WORDBOSS_INFO reply reaches OnReceiveWordBossData,
    /// which hides it.
    /// </summary>
    void OnEnable()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WORDBOSS_INFO, OnGetWordBossReq);

        // Every status view is hidden here so nothing from the previous visit shows before fresh
        // data arrives.
        if (WorldBossRankInstance != null) WorldBossRankInstance.gameObject.SetActive(false);
        if (WorldBossRewardInstance != null) WorldBossRewardInstance.gameObject.SetActive(false);

        DeathTipsLabel.gameObject.SetActive(false);
        DisableTipsLabel.gameObject.SetActive(false);
        BossNameLabel_Active.gameObject.SetActive(false);
        BossNameLabel_Disable.gameObject.SetActive(false);
        mWordBossRankTitle.Hide();
        mWordBossActivepanel.Hide();

        WorldBossDataMGr.Instance.GetWorldBossData();
        // Clearing earlier invokes first keeps a single refresh timer; the first repeat fires 10
        // seconds after enabling, then every 10 seconds until the panel is disabled or the boss is
        // reported dead.
        CancelInvoke();
        InvokeRepeating("UpdateInfoByTime", 10, 10);
    }

    void UpdateInfoByTime()
    {
        WorldBossDataMGr.Instance.GetWorldBossData();
    }

    void OnDisable()
    {
        // Pairs with OnEnable, so a hidden panel neither polls nor reacts to replies.
        CancelInvoke();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WORDBOSS_INFO, OnGetWordBossReq);
    }

    void OnGetWordBossReq(GameEvent ge, EventParameter paream)
    {
        // The 'as' cast yields null if the event carries a different message type.
        MsgData_sGetWorldBoss data = paream.msgParameter as MsgData_sGetWorldBoss;
        OnReceiveWordBossData(data);
    }

    void OnReceiveWordBossData(MsgData_sGetWorldBoss netData)
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        // The award hint is refreshed on every reply, including the 10-second polls.
        UpdateGetAwardHit();

        // The config record is found by the id in the manager's stored data, while level and state
        // come from this reply's netData argument.
        worldboss mdata = CsvLoader.GetRecordworldboss(mNetData.id);

        CommonTools.SetText(BossNameLabel_Active, mdata.Name + " Lv." + netData.level);
        CommonTools.SetText(BossNameLabel_Disable, mdata.Name + " Lv." + netData.level);
        mUITexture.mainTexture = CommonTools.LoadResouce<Texture2D>("UI/Atlas/bigBG/" + mdata.RoleName);;

        // A state outside 0 to 2 leaves every view hidden as OnEnable left it. State 2 also stops
        // polling, so no further requests go out until the panel is enabled again.
        switch (netData.state)
        {
            case 0://不开启
                ShowBossDisableStatus();
                break;
            case 1://开启
                ShowBossActiveStatus();
                break;
            case 2://死亡
                ShowBossDeathStatus(netData);
                CancelInvoke();
                break;
        }
    }

    /// <summary>
    /// Shows the award button's sprite only while WorldBossDataMGr.IsGetAward returns true; the
    /// reward popup also calls this when it closes.
    /// </summary>
    public void UpdateGetAwardHit()
    {
        AwardRankBtn.mUiSprite.gameObject.SetActive(WorldBossDataMGr.Instance.IsGetAward());
    }

    /// <summary>
    /// Each status method sets the same four labels and the background shader, so switching states
    /// leaves no view from the previous state visible.
    /// </summary>
    void ShowBossActiveStatus()
    {
        SetBackGroundGray(false);
        DeathTipsLabel.gameObject.SetActive(false);
        DisableTipsLabel.gameObject.SetActive(false);
        BossNameLabel_Active.gameObject.SetActive(true);
        BossNameLabel_Disable.gameObject.SetActive(false);
        mWordBossActivepanel.Show(mNetData, this);
    }

    void ShowBossDeathStatus(MsgData_sGetWorldBoss netData)
    {
        SetBackGroundGray(true);
        DeathTipsLabel.gameObject.SetActive(true);
        // The death tip names the player from the reply's actorname and the reward text from the
        // global config's Wdbossgift.
        CommonTools.SetText(AtkRoleNameLabel, string.Format("[fff000]{0}[-]给予Boss[ff0000]最后一击[-]，获得了{1}", netData.actorname,CsvMgr.GetGlobalConfig().Wdbossgift));
        DisableTipsLabel.gameObject.SetActive(false);
        BossNameLabel_Active.gameObject.SetActive(false);
        BossNameLabel_Disable.gameObject.SetActive(true);
        mWordBossActivepanel.Hide();
    }

    void ShowBossDisableStatus()
    {
        SetBackGroundGray(false);
        DeathTipsLabel.gameObject.SetActive(false);
        DisableTipsLabel.gameObject.SetActive(true);
        BossNameLabel_Active.gameObject.SetActive(false);
        BossNameLabel_Disable.gameObject.SetActive(true);
        // The arrival time uses the first start hour and minute of activity record 17; minutes are
        // zero-padded, so hour 9 and minute 5 give 9:05.
        Activity mData = CsvLoader.GetRecordActivity(17);
        string timeText = "";
        timeText = string.Format("Boss 将在{0}:{1}降临", mData.startHour[0], mData.startMin[0].ToString("00"));
        CommonTools.SetText(DisableTipsLabel, timeText);
        mWordBossRankTitle.Hide();
        mWordBossActivepanel.Hide();
    }

    void SetBackGroundGray(bool isGray)
    {
        string shaderName = isGray ? "Unlit/Transparent Colored Grey" : "Unlit/Transparent Colored";
        mUITexture.shader = Shader.Find(shaderName);
    }

    /// <summary>
    /// Unsubscribes itself first so a later enter-scene event does not run it again, then stops if
    /// this panel was closed while waiting.
    /// </summary>
    void OnEnterScnes(GameEvent ge, EventParameter paream)
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScnes);
        if (!gameObject.activeSelf) return;

        MsgData_sEnterScene data = paream.msgParameter as MsgData_sEnterScene;

        //切换到游戏画面
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "WordBossPanel";

        // The map id from the enter-scene message selects the MapDesc whose scene is loaded and is
        // also stored on MainRole.
        MapDesc mMapDesc = CsvLoader.GetRecordMapDesc(data.mapid);
        //地图(场景)ID，MSG_SC_ENTERSCENE消息中带过来，用来索引进入哪张地图
        MainRole.Instance.mapid = data.mapid;
        LoadingWindowImpl.LoadScene(mMapDesc.sceneName);
    }

    void OnBackBtnClick(GameObject go)
    {
        // Back opens the HuoDong panel.
        MainPanelMgr.Instance.ShowPanel("HuoDong");
    }

    /// <summary>The top bar's return (the bar of the activities it came from) goes back as its back button does.</summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        OnBackBtnClick(BackButton);
    }

    void ShowWorldBossRank()
    {
        // The first call instantiates the rank prefab under this panel; later calls reuse it and
        // only run Init again.
        if (WorldBossRankInstance == null)
        {
            WorldBossRankInstance = NGUITools.AddChild(gameObject, WorldBossRankPrefab).GetComponent<WorldbossRankPanel>();
        }
        WorldBossRankInstance.Init(this);
    }

    void ShowWorldBossRewardPanel()
    {
        if (WorldBossRewardInstance == null)
        {
            WorldBossRewardInstance = NGUITools.AddChild(gameObject, WorldBossRewardPrefab).GetComponent<WorldBossDailyReawardPanel>();
        }
        WorldBossRewardInstance.Show(this);
    }

    /// <summary>
    /// Normal and force attack differ only in the value sent (0 or 1) and the flag passed to
    /// OnWorldBossFire; the listener is added before the request goes out, so it is in place when
    /// the enter-scene reply arrives.
    /// </summary>
    public void OnNormalAtkBtnClick()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScnes);
        NetLogicGame.Instance.SendWordBossFight(0);
        WorldBossDataMGr.Instance.OnWorldBossFire(false);
    }

    public void OnForceAtkBtnClick()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScnes);
        NetLogicGame.Instance.SendWordBossFight(1);
        WorldBossDataMGr.Instance.OnWorldBossFire(true);
    }
}
