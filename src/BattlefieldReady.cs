/*
 * Runs the pre-fight match screen. On enable it shows the player's team, asks the server for an
 * opponent and starts a 10-second timeout. The challenge reply either fills the enemy lineup
 * straight from the robot table or leads to a second request for a real player's view data. Either
 * path fills the enemy grid, re-enables the buttons and cancels the timeout. Pressing challenge
 * plays an effect, slides both panels off-screen and then replays the stored enter-scene event,
 * which hands the chosen opponent to PvpPlayerDataSource and loads the map. While m_Matching is
 * true, an enter-scene event is only stashed for that replay.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;
using RENNOTIA;

public class BattlefieldReady : PanelBase 
{
    #region member

    public UIButton m_ButtonChallenge;
    public UIGrid m_GridTeam;
    public UIGrid m_GridEnemy;
    public UIButton m_ButtonAjust;
    public UIButton m_ButtonChangeBatch;
    public UILabel m_LabelMyName;
    public UILabel m_LabelMyPower;
    public UILabel m_LabelEnemyName;
    public UILabel m_LabelEnemyPower;
    public UILabel m_LabelSearch;
    public GameObject m_LeftPanel;
    public GameObject m_RightPanel;
    public GameObject m_Effect;
    /// <summary>
    /// Latest challenge reply. SendGetEnemyData reads its target id, and onEnterScene needs it to
    /// be non-null with result 0. It is cleared once the scene load starts.
    /// </summary>
    private MsgData_sZhanchangChallenge m_ChallengeResult;
    private MsgData_sActorViewActorData m_EnemyContext;

    /// <summary>
    /// Last enter-scene event seen by onEnterScene, kept so CountDown can replay it after the exit
    /// animation. OnEnable resets both fields so an event from an earlier opening is not reused.
    /// </summary>
    private GameEvent m_EnterSceneGE;
    private EventParameter m_EnterSceneParam;

    /// <summary>
    /// Set when each opponent request starts and cleared by CountDown, the timeout and OnDisable.
    /// While it is true, onEnterScene only stores its arguments.
    /// </summary>
    private bool m_Matching;
    private CommonTopBar m_CommonTopBar;

    #endregion 

    #region handle ui event

    void Start()
    {
        UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAjustClick;
        UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeClick;
        UIEventListener.Get(m_ButtonChangeBatch.gameObject).onClick = OnChangeBatch;
    }

    /// <summary>
    /// Fires 10 seconds after a request unless an enemy-data handler cancels it first. It clears
    /// the enemy grid, shows a network tip and leaves the screen through OnReturnClick.
    /// </summary>
    private void MatchOverTime()
    {
        m_Matching = false;
        m_GridEnemy.DestroyAll();
        m_ButtonAjust.gameObject.SetActive(true);
        m_ButtonChallenge.gameObject.SetActive(true);
        m_LabelSearch.gameObject.SetActive(false);
        m_LabelEnemyName.gameObject.SetActive(false);
        Tips.SetTipsText("匹配对手超时,请检查网络");
        OnReturnClick();
    }

    /// <summary>
    /// Any non-null slot in team 1 is enough: the first one found starts the countdown and returns.
    /// The tip shows only when every slot is empty.
    /// </summary>
    private void OnChallengeClick(GameObject obj)
    {
        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; ++i)
        {
            if (null != CardMgr.Instance.TeamDict[1][i])
            {
                m_ButtonChallenge.gameObject.SetActive(false);
                m_ButtonAjust.gameObject.SetActive(false);
                m_LabelSearch.gameObject.SetActive(true);
                // The search label stays visible as a static status line, so its pulsing tween is
                // stopped and its scale reset to 1 in case it stopped mid-pulse.
                m_LabelSearch.GetComponent<TweenScale>().enabled = false;
                m_LabelSearch.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                StartCoroutine(CountDown());

                return;
            }
        }
        Tips.SetTipsText("请设置上阵武将");
    }

    void OnEnable()
    {
        // The top bar opens after a short delay. OnReturnPrePanel uses the stored reference, so it
        // depends on this having run.
        Invoke("DelayShowTopBar", 0.1f);
        // Forget any enter-scene event stashed during a previous opening of this panel.
        m_EnterSceneGE = default(GameEvent);
        m_EnterSceneParam = null;
        RegisterEvent();
        m_Matching = true;
        // Timeout for the opponent search. Both enemy-data handlers cancel it once data arrives.
        Invoke("MatchOverTime", 10.0f);
        m_ButtonChallenge.gameObject.SetActive(false);
        m_ButtonChangeBatch.gameObject.SetActive(false);
        m_LabelSearch.gameObject.SetActive(true);
        m_ButtonAjust.gameObject.SetActive(false);
        m_LabelSearch.GetComponent<TweenScale>().enabled = true;
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelSearch.text = "正在匹配对手";
        NetLogicGame.Instance.sendReqZhanchangChallenge(2);
        UpdateMyTeam();
        m_GridEnemy.DestroyAll();
        // CountDown tweens the panels out to x = ±1200, so they are put back on screen each time
        // the panel opens.
        m_LeftPanel.transform.localPosition = new Vector3(-217.0f, 24.0f, 0.0f);
        m_RightPanel.transform.localPosition = new Vector3(217.0f, -4.0f, 0.0f);
        m_Effect.SetActive(false);
    }

    /// <summary>
    /// Starts the same opponent search as OnEnable but keeps the player's team display, stored
    /// event and panel positions as they are.
    /// </summary>
    private void OnChangeBatch(GameObject obj)
    {
        m_Matching = true;
        Invoke("MatchOverTime", 10.0f);
        m_ButtonChallenge.gameObject.SetActive(false);
        m_ButtonChangeBatch.gameObject.SetActive(false);
        m_LabelSearch.gameObject.SetActive(true);
        m_ButtonAjust.gameObject.SetActive(false);
        m_LabelSearch.GetComponent<TweenScale>().enabled = true;
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelSearch.text = "正在匹配对手";
        NetLogicGame.Instance.sendReqZhanchangChallenge(2);

        m_GridEnemy.DestroyAll();
    }

    void OnShowFinish(GameObject obj)
    {

    }

    /// <summary>
    /// 处理GE_MSG_ZHANCHANG_CHALLENGE事件
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onChallenge(GameEvent ge, EventParameter parameter)
    {
        m_ChallengeResult = parameter.msgParameter as MsgData_sZhanchangChallenge;
        // A missing or failed reply (result other than 0) leaves the screen searching, and the
        // pending timeout later closes it.
        if (null == m_ChallengeResult || 0 != m_ChallengeResult.result)
        {
            return;
        }
        //获取对手数据
        m_LabelSearch.text = "获取对手详细数据";
        SendGetEnemyData();
    }

    private void SendGetEnemyData()
    {
        //判断是否是机器人
        CsvTable csvRobot = CsvMgr.Instance.loadFile("robot");
        // Robot ids run up to the row count of the robot table. With 50 rows, id 37 is shown at
        // once from table data, while id 1000 sends a view-data request that onGetEnemyContext
        // answers.
        if (m_ChallengeResult.targetActorId <= (csvRobot.mList.Count))
        {
            //机器人
            Configs.robot robotDesc = Configs.CsvLoader.GetRecordrobot(m_ChallengeResult.targetActorId);

            // The choice is recorded in BattlefieldMgr because onEnterScene later copies it into
            // PvpPlayerDataSource.
            BattlefieldMgr.Instance.IsRealPlayer = false;
            BattlefieldMgr.Instance.RobotPlayerDesc = robotDesc;
            m_LabelSearch.GetComponent<TweenScale>().enabled = false;
            m_LabelSearch.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_LabelEnemyName.gameObject.SetActive(true);
            m_ButtonAjust.gameObject.SetActive(true);
            m_ButtonChallenge.gameObject.SetActive(true);
            m_LabelSearch.gameObject.SetActive(false);
            m_ButtonChangeBatch.gameObject.SetActive(true);

            m_LabelEnemyName.text = "等级:" + robotDesc.robotLevel + " " + robotDesc.name;
            m_GridEnemy.DestroyAll();
            for (int i = 0; i < robotDesc.cardId.Length; ++i)
            {
                // A zero card id is an empty slot, but the order label still uses i + 1, so ids
                // [5, 0, 7] show orders 1 and 3.
                if (0 != robotDesc.cardId[i])
                {
                    // Each enemy entry is a new instance of the enemy prefab under the grid;
                    // Reposition after the loop lays them out.
                    GameObject obj = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject)) as GameObject);
                    MatchBattleItem item = obj.GetComponent<MatchBattleItem>();

                    Card cardDesc = CsvLoader.GetRecordCard(robotDesc.cardId[i]);
                    CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);

                    // Quality sprites are named by quality plus one, e.g. quality 2 uses sprite
                    // "3".
                    item.m_SpriteQuality.spriteName = (cardDesc.quality + 1).ToString();
                    ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon,displayDesc.headIcon);
                    item.m_SliderStar.MaxValue = 5;
                    item.m_SliderStar.CurValue = robotDesc.starlevel[i];
                    item.m_LabelName.text = cardDesc.name;
                    item.m_LabelScore.gameObject.SetActive(false);
                    item.m_LabelScoreDead.gameObject.SetActive(false);
                    item.m_LabelLevel.text = robotDesc.cardlev[i].ToString();
                    item.m_LabelOrder.gameObject.SetActive(true);
                    item.m_LabelOrder.text = (i + 1).ToString();
                    // The awakening label appears from star level 8. For robots its text is fixed
                    // at 0.
                    item.m_LabelJuexingLevel.gameObject.SetActive(robotDesc.starlevel[i] >= 8);
                    item.m_LabelJuexingLevel.text = "0";                    
                }
            }
            m_GridEnemy.Reposition();
            m_LabelEnemyPower.text = robotDesc.score.ToString();
            // Enemy data is now on screen, so the search timeout is dropped.
            CancelInvoke("MatchOverTime");
        }
        else
        {
            NetLogicGame.Instance.sendReqActorViewData((uint)m_ChallengeResult.targetActorId, eActorViewActorDataReqType.OnClickLook);
        }
        
    }

    /// <summary>
    /// 处理GE_MSG_VIEWACTOR事件
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onGetEnemyContext(GameEvent ge, EventParameter parameter)
    {
        // Also stored in BattlefieldMgr with IsRealPlayer set to true, which onEnterScene copies
        // instead of the robot choice.
        m_EnemyContext = parameter.msgParameter as MsgData_sActorViewActorData;
        BattlefieldMgr.Instance.IsRealPlayer = true;
        BattlefieldMgr.Instance.ViewActorData = parameter.msgParameter as MsgData_sActorViewActorData;
        m_ButtonAjust.gameObject.SetActive(true);
        m_ButtonChallenge.gameObject.SetActive(true);
        m_LabelSearch.gameObject.SetActive(false);
        m_ButtonChangeBatch.gameObject.SetActive(true);

        m_LabelEnemyName.gameObject.SetActive(true);
        m_LabelEnemyName.text = "等级:" + m_EnemyContext.level + " " + m_EnemyContext.actorname;
        m_GridEnemy.DestroyAll();
        // order counts only displayed pets, unlike i. A skipped pet uses no number, so for pets
        // [skipped, B, C], B shows 1 and C shows 2.
        int order = 0;
        for (int i = 0; i < m_EnemyContext.pets.Count; ++i)
        {
            MsgData_stPetData petData = m_EnemyContext.pets[i];

            Card cardDesc = CsvLoader.GetRecordCard(petData.petid);
            // Pets with no card record are skipped.
            if (null == cardDesc)
            {
                continue;
            }
            CreatureDesc creatureDesc = CsvLoader.GetRecordCreatureDesc(cardDesc.creatureID);
            CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);

            byte[] pos = NetLogicGame.Instance.getTeamPos(petData.teamlist);
            // Pets whose first team position byte is below 1 are left out of the enemy lineup.
            if (pos[0] < 1)
            {
                continue;
            }

            GameObject obj = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject)) as GameObject);
            MatchBattleItem item = obj.GetComponent<MatchBattleItem>();

            item.m_SpriteQuality.spriteName = (cardDesc.quality + 1).ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, displayDesc.headIcon);
            item.m_SliderStar.MaxValue = 5;
            item.m_SliderStar.CurValue = petData.star;
            item.m_LabelName.text = cardDesc.name;
            item.m_LabelScore.gameObject.SetActive(false);
            item.m_LabelScoreDead.gameObject.SetActive(false);
            item.m_LabelLevel.text = petData.level.ToString();
            item.m_LabelOrder.gameObject.SetActive(true);
            item.m_LabelOrder.text = (order + 1).ToString();
            item.m_LabelJuexingLevel.gameObject.SetActive(petData.star >= 8);
            item.m_LabelJuexingLevel.text = petData.juexinglevel.ToString();
            ++order;
        }
        m_GridEnemy.Reposition();
        m_LabelEnemyPower.text = m_EnemyContext.power.ToString();
        CancelInvoke("MatchOverTime");
    }

    /// <summary>
    /// Clearing m_Matching first lets onEnterScene proceed. After 0.5 s of effect the panels slide
    /// out over 0.3 s, and 1 s later the stashed event is replayed. If no enter-scene event has
    /// arrived yet, the replay stops at its null check and the later live event enters directly.
    /// </summary>
    IEnumerator CountDown()
    {
        m_Matching = false;
        m_Effect.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        TweenPosition.Begin(m_LeftPanel, 0.3f, new Vector3(-1200.0f, 24.0f, 0.0f));
        TweenPosition.Begin(m_RightPanel, 0.3f, new Vector3(1200.0f, -4.0f, 0.0f));

        yield return new WaitForSeconds(1.0f);
        onEnterScene(m_EnterSceneGE, m_EnterSceneParam);
    }


    /// <summary>
    /// Serves both the live event and CountDown's replay. It stores its arguments first, then
    /// returns unless there is a successful challenge reply, the event carries a message and
    /// matching is over.
    /// </summary>
    private void onEnterScene(GameEvent ge, EventParameter parameter)
    {
        m_EnterSceneGE = ge;
        m_EnterSceneParam = parameter;
        if (null == m_ChallengeResult || null == parameter || null == parameter.msgParameter)
        {
            return;
        }
        else if (0 != m_ChallengeResult.result)
        {
            return;
        }
        else if (m_Matching)
        {
            return;
        }

        // Copy the opponent chosen by SendGetEnemyData or onGetEnemyContext. FightStart stays
        // false until the countdown in CountDownStart sets it.
        PvpPlayerDataSource.Instance.RobotPlayerDesc = BattlefieldMgr.Instance.RobotPlayerDesc;
        PvpPlayerDataSource.Instance.ViewActorData = BattlefieldMgr.Instance.ViewActorData;
        PvpPlayerDataSource.Instance.IsRealPlayer = BattlefieldMgr.Instance.IsRealPlayer;
        PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL;
        PvpPlayerDataSource.Instance.FightStart = false;
        CoreEntry.GameStart = false;
        // The message is read only for its map id, which picks the scene to load.
        MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();

        // Leaving the fight returns to GongChengUI.
        CoreEntry.PanelNameBeforeEnterGame = "GongChengUI";
        // Cleared so a second enter-scene event fails the null check and cannot load the scene
        // again.
        m_ChallengeResult = null;

        MapDesc descMap = CsvLoader.GetRecordMapDesc(data.mapid);
        LoadingWindowImpl.LoadScene(descMap.sceneName);
    }

    void OnDisable()
    {
        // Stops the timeout and detaches the three handlers so a closed panel no longer reacts to
        // server replies.
        m_Matching = false;
        CancelInvoke("MatchOverTime");
        UnregisterEvent();
    }

    /// <summary>
    /// 点击调整阵容
    /// </summary>
    /// <param name="obj"></param>
    private void OnAjustClick(GameObject obj)
    {
        CommonTeamAjustUI comp = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI") as CommonTeamAjustUI;
        comp.PrePanelName = "BattlefieldReady";                
        // The OK and return buttons of the adjust dialog both point at OnAjustPanelClose, so the
        // team display is rebuilt whichever way the dialog closes.
        UIEventListener.Get(comp.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
        UIEventListener.Get(comp.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
    }

    /// <summary>
    /// 关闭阵容调整界面后回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnAjustPanelClose(GameObject obj)
    {
        UpdateMyTeam();
    }

    /// <summary>
    /// 刷新我的阵容
    /// </summary>
    private void UpdateMyTeam()
    {
        m_LabelMyName.text = "等级:" + MainRole.Instance.level + " " + MainRole.Instance.name;
        // Rebuilds the grid from team 1's non-null slots, using slot numbers as order labels, and
        // shows the sum of their PowerCount. An empty team shows power 0.
        m_GridTeam.DestroyAll();
        BaseAttr[] myTeam = CardMgr.Instance.TeamDict[1];
        int power = 0;
        for (int i = 0; i < myTeam.Length; ++i)
        {
            BaseAttr baseAttr = myTeam[i];
            if(null == baseAttr)
            {
                continue;
            }
            GameObject obj = NGUITools.AddChild(m_GridTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject)) as GameObject);
            MatchBattleItem item = obj.GetComponent<MatchBattleItem>();

            item.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
            // The player's star slider goes up to 8, while enemy cards use 5.
            item.m_SliderStar.MaxValue = 8;
            item.m_SliderStar.CurValue = baseAttr.StarLevel;
            item.m_LabelName.text = baseAttr.CreatureDesc.RoleName;
            item.m_LabelLevel.text = baseAttr.Level.ToString();
            item.m_LabelScore.gameObject.SetActive(false);
            item.m_LabelScoreDead.gameObject.SetActive(false);
            item.m_LabelOrder.gameObject.SetActive(true);
            item.m_LabelOrder.text = (i + 1).ToString();
            item.m_LabelJuexingLevel.gameObject.SetActive(baseAttr.StarLevel >= 8);
            item.m_LabelJuexingLevel.text = baseAttr.WakeupLevel.ToString();
            power += baseAttr.PowerCount;
        }
        m_GridTeam.Reposition();
        m_LabelMyPower.text = power.ToString();
    }

    public void OnReturnClick()
    {
        // Also reached from the search timeout.
        OnReturnPrePanel(false);
    }

    void OnHideFinish(GameObject obj)
    {
        PanelMgr.HideDialog("BattlefieldReady");
    }

    public void OnShopClick()
    {
        CommonMallUI.m_StoreType = (int)RENNOTIA.ShopType.STORE_RUNE;
        
        MainPanelMgr.Instance.ShowPanel("CommonMallUI");
    }

    #endregion

    public override string getPanelName()
    {
        return "华容道";
    }

    private void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    public override void OnReturnPrePanel(bool hasEffect=true)
    {
        // Plays the top bar's leave animation and shows GongChengUI only after
        // PanelMainUI.ANIM_TIME, so the panel change waits for the animation.
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn",PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        PanelMgr.ShowPanel("GongChengUI");
    }

    private void RegisterEvent()
    {
        // Called from OnEnable; UnregisterEvent in OnDisable removes the same three handlers.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, new EventMgr.EventFunction(onChallenge));
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(onEnterScene));
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(onGetEnemyContext));
    }

    private void UnregisterEvent()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, onChallenge);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, onGetEnemyContext);
    }
}
