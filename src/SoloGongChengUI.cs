/*
 * Drives a one-on-one siege matchmaking panel: enabling it sends a challenge request, and the
 * server's reply names an opponent. A robot opponent is read from the robot table and shown at
 * once; for any other id, actor data is requested and shown by onGetEnemyContext. Pressing
 * challenge runs CountDown, which replays the cached enter-scene event through onEnterScene. Only
 * then, if a successful challenge result is held and matching has ended, is the battle data copied
 * to PvpPlayerDataSource and the battle scene loaded. OnEnable and OnDisable add and remove the
 * three event listeners as a pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;
using RENNOTIA;

public class SoloGongChengUI : PanelBase
{
    public UIButton m_ButtonChallenge;
    public UIButton m_ButtonReturn;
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
    public AwardTips m_AwardTips;
    /// <summary>
    /// Server reply to the last challenge request; onEnterScene needs it non-null with result 0 and
    /// clears it once the scene load starts.
    /// </summary>
    private MsgData_sZhanchangChallenge m_ChallengeResult;
    private MsgData_sActorViewActorData m_EnemyContext;
    /// <summary>
    /// Last enter-scene event and its parameter, cached so that CountDown can replay onEnterScene
    /// after its animation even when the event came earlier.
    /// </summary>
    private GameEvent m_EnterSceneGE;
    private EventParameter m_EnterSceneParam;
    /// <summary>
    /// True while an opponent is being searched for; onEnterScene refuses to start the battle while
    /// it is set, and CountDown clears it.
    /// </summary>
    private bool m_Matching = false;
    private CommonTopBar m_CommonTopBar;

	void Awake()
	{

	}

    /// <summary>
    /// Rebuilds the left grid from the GongChengList team and writes the summed PowerCount into the
    /// power label.
    /// </summary>
    void UpdateMyTeam()
    {
        m_LabelMyName.text = "等级:" + MainRole.Instance.level + " " + MainRole.Instance.name;
        m_GridTeam.DestroyAll();
        BaseAttr[] team = CardMgr.Instance.TeamDict[eBattleArrayType.GongChengList];
        int power = 0;
        for (int i = 0; i < team.Length; i++)
        {
            BaseAttr baseAttr = team[i];
            if (baseAttr == null)
            {
                // Empty team slots are skipped, and the order label still uses i + 1, so a card in
                // slot 3 shows "3" even when slots 1 and 2 are empty.
                continue;
            }
            GameObject obj = NGUITools.AddChild(m_GridTeam.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject), 0f, string.Empty) as GameObject);
            MatchBattleItem item = obj.GetComponent<MatchBattleItem>();
            item.m_SpriteQuality.spriteName = baseAttr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, baseAttr.CreatureDisplayDesc.headIcon);
            // Own cards use an 8-step star bar; the awaken level label appears only at star level
            // 8 or above.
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
            // Leaves the loop after the first non-null slot, so the grid holds one item and power
            // is that one card's PowerCount.
            break;
        }
        // Repositions once after the children are added so the grid lays them out.
        m_GridTeam.Reposition();
        m_LabelMyPower.text = power.ToString();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAjustClick;
        UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeClick;
        UIEventListener.Get(m_ButtonChangeBatch.gameObject).onClick = OnChangeBatch;
    }
    void OnEnable()
    {
        // The top bar is shown 0.1 s later rather than at once; m_CommonTopBar stays unset until
        // then.
        Invoke("DelayShowTopBar", 0.1f);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, onChallenge);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, onGetEnemyContext);

        // Starts a search: sets the matching flag, schedules MatchOverTime after 10 seconds
        // (cancelled once an opponent is shown), hides the action buttons and shows the animated
        // search label.
        m_Matching = true;
        Invoke("MatchOverTime", 10f);
        m_ButtonChallenge.gameObject.SetActive(false);
        m_ButtonChangeBatch.gameObject.SetActive(false);
        m_LabelSearch.gameObject.SetActive(true);
        m_ButtonAjust.gameObject.SetActive(false);
        m_LabelSearch.GetComponent<TweenScale>().enabled = true;
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelSearch.text = "正在匹配对手";

        // The reply arrives as GE_MSG_ZHANCHANG_CHALLENGE and is handled by onChallenge, which is
        // why the listeners are added above first.
        NetLogicGame.Instance.sendReqZhanchangChallenge(1);
        UpdateMyTeam();
        m_GridEnemy.DestroyAll();
        // Resets both panels to their resting positions, because CountDown slides them off screen
        // to ±1200.
        m_LeftPanel.transform.localPosition = new Vector3(-217, 24, 0);
        m_RightPanel.transform.localPosition = new Vector3(217, -4, 0);
        m_Effect.SetActive(false);

        Configs.GlobalConfigure gCsv = CsvMgr.GetGlobalConfig();
        // Reward tips are shown only while uses remain: siege 5 and times 3 gives 2 > 0, shown;
        // times 5 gives 0, hidden.
        m_AwardTips.gameObject.SetActive(gCsv.siege - WinningStreakMgr.Instance.m_ZhangChang.times > 0);
        Configs.ExpChar expChar = CsvLoader.GetRecordExpChar(1);
        // Awake is called by hand before Clear and AddItem, then the two win rewards from ExpChar
        // record 1 are listed.
        m_AwardTips.Awake();
        m_AwardTips.Clear();
        m_AwardTips.AddItem(expChar.GongChengWinItemID_0, expChar.GongChengWinItemNum_0);
        m_AwardTips.AddItem(expChar.GongChengWinItemID_1, expChar.GongChengWinItemNum_1);
    }

    void OnAjustClick(GameObject obj)
    {
        // Opens the team adjust dialog and points both its OK and Return buttons at
        // OnAjustPanelClose so the shown team and power refresh; plain assignment replaces any
        // onClick delegate already set on them through UIEventListener.
        CommonTeamAjustUI panel = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI", true, 0) as CommonTeamAjustUI;
        panel.PrePanelName = "SoloGongChengUI";
        UIEventListener.Get(panel.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
        UIEventListener.Get(panel.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
    }

    /// <summary>
    /// Starts the battle only if the team has at least one non-null slot; otherwise it shows a tip
    /// and leaves the panel as it is.
    /// </summary>
    void OnChallengeClick(GameObject obj)
    {
        for (int i = 0; i < CardMgr.Instance.TeamDict[eBattleArrayType.GongChengList].Length; i++)
        {
            if (CardMgr.Instance.TeamDict[eBattleArrayType.GongChengList][i] != null)
            {
                m_ButtonChallenge.gameObject.SetActive(false);
                m_ButtonAjust.gameObject.SetActive(false);
                m_LabelSearch.gameObject.SetActive(true);
                // Stops the search label's scale tween and resets its scale to 1 so it is left at
                // normal size.
                m_LabelSearch.GetComponent<TweenScale>().enabled = false;
                m_LabelSearch.transform.localScale = Vector3.one;
                StartCoroutine(CountDown());
                return;
            }
        }
        Tips.SetTipsText("请设置上阵武将", "OnChallengeClick");
    }

    /// <summary>
    /// Asks for a new opponent; mirrors the search setup in OnEnable without rebuilding the
    /// player's own team or the reward tips.
    /// </summary>
    void OnChangeBatch(GameObject obj)
    {
        m_Matching = true;
        Invoke("MatchOverTime", 10f);
        m_ButtonChallenge.gameObject.SetActive(false);
        m_ButtonChangeBatch.gameObject.SetActive(false);
        m_LabelSearch.gameObject.SetActive(true);
        m_ButtonAjust.gameObject.SetActive(false);
        m_LabelSearch.GetComponent<TweenScale>().enabled = true;
        m_LabelEnemyName.gameObject.SetActive(false);
        m_LabelSearch.text = "正在匹配对手";
        NetLogicGame.Instance.sendReqZhanchangChallenge(1);
        m_GridEnemy.DestroyAll();
    }

    /// <summary>
    /// Splits on targetActorId: an id below the robot row count plus one (with 50 rows, ids up to
    /// 50) is a robot and is drawn here from table data; any larger id is requested from the server
    /// and drawn in onGetEnemyContext.
    /// </summary>
    void SendGetEnemyData()
    {
        CsvTable robotCsv = CsvMgr.Instance.loadFile("robot");
        if (m_ChallengeResult.targetActorId < (robotCsv.mList.Count + 1))
        {
            Configs.robot robot = CsvLoader.GetRecordrobot(m_ChallengeResult.targetActorId);
            // Records the opponent kind on BattlefieldMgr; onEnterScene later copies these fields
            // into PvpPlayerDataSource.
            BattlefieldMgr.Instance.IsRealPlayer = false;
            BattlefieldMgr.Instance.RobotPlayerDesc = robot;
            m_LabelSearch.GetComponent<TweenScale>().enabled = false;
            m_LabelSearch.transform.localScale = Vector3.one;
            m_LabelEnemyName.gameObject.SetActive(true);
            m_ButtonAjust.gameObject.SetActive(true);
            m_ButtonChallenge.gameObject.SetActive(true);
            m_LabelSearch.gameObject.SetActive(false);
            m_ButtonChangeBatch.gameObject.SetActive(true);
            m_LabelEnemyName.text = "等级:" + robot.robotLevel + " " + robot.name;
            m_GridEnemy.DestroyAll();
            for (int i = 0; i < robot.cardId.Length; i++)
            {
                // A card id of 0 marks an empty robot slot.
                if (robot.cardId[i] == 0)
                    continue;
                Configs.Card record = CsvLoader.GetRecordCard(robot.cardId[i]);
                Configs.CreatureDisplayDesc obj = CsvLoader.GetRecordCreatureDisplayDesc(record.creatureID);
                GameObject itemObj = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject), 0f, string.Empty) as GameObject);
                MatchBattleItem item = itemObj.GetComponent<MatchBattleItem>();
                item.m_SpriteQuality.spriteName = (record.quality + 1).ToString();
                ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, obj.headIcon);
                // Robot cards use a 5-step bar, while the awaken label still needs star 8 or more
                // and always shows level 0.
                item.m_SliderStar.MaxValue = 5;
                item.m_SliderStar.CurValue = robot.starlevel[i];
                item.m_LabelName.text = record.name;
                item.m_LabelScore.gameObject.SetActive(false);
                item.m_LabelScoreDead.gameObject.SetActive(false);
                item.m_LabelLevel.text = robot.cardlev[i].ToString();
                item.m_LabelOrder.gameObject.SetActive(true);
                item.m_LabelOrder.text = (i + 1).ToString();
                item.m_LabelJuexingLevel.gameObject.SetActive(robot.starlevel[i] >= 8);
                item.m_LabelJuexingLevel.text = 0.ToString();
                // As with the player's team, only the first non-empty robot card is added.
                break;
            }
            m_GridEnemy.Reposition();
            // Shown power is the robot score divided by 3 with integer division: 3000 gives 1000
            // and 3001 also gives 1000.
            m_LabelEnemyPower.text = (robot.score / 3).ToString();
            CancelInvoke("MatchOverTime");
        }
        else
        {
            NetLogicGame.Instance.sendReqActorViewData((uint)m_ChallengeResult.targetActorId, eActorViewActorDataReqType.OnClickLook);
        }
    }

    void onChallenge(GameEvent ge, EventParameter parameter)
    {
        // Stored before SendGetEnemyData, which reads its targetActorId.
        m_ChallengeResult = parameter.msgParameter as MsgData_sZhanchangChallenge;
        m_LabelSearch.text = "获取对手详细数据";
        SendGetEnemyData();
    }

    /// <summary>
    /// Ends matching so onEnterScene can proceed, plays the effect, waits 0.5 s, slides both panels
    /// out over 0.3 s, then waits 1 s before replaying the cached enter-scene event.
    /// </summary>
    IEnumerator CountDown()
    {
        m_Matching = false;
        m_Effect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TweenPosition.Begin(m_LeftPanel, 0.3f, new Vector3(-1200, 24, 0));
        TweenPosition.Begin(m_RightPanel, 0.3f, new Vector3(1200, -4, 0));
        yield return new WaitForSeconds(1f);
        onEnterScene(m_EnterSceneGE, m_EnterSceneParam);
    }

    /// <summary>
    /// Caches its arguments first so that a call that returns early can still be replayed by
    /// CountDown.
    /// </summary>
    void onEnterScene(GameEvent ge, EventParameter parameter)
    {
        m_EnterSceneGE = ge;
        m_EnterSceneParam = parameter;
        if (m_ChallengeResult == null)
        {
            return;
        }
        if (m_ChallengeResult.result != 0)
        {
            return;
        }
        // An enter-scene event received while still matching is only cached; the battle starts
        // when CountDown replays it.
        if (m_Matching)
        {
            return;
        }

        // Copies the opponent chosen through BattlefieldMgr into PvpPlayerDataSource and marks the
        // mode SOLO with the fight not yet started.
        PvpPlayerDataSource.Instance.RobotPlayerDesc = BattlefieldMgr.Instance.RobotPlayerDesc;
        PvpPlayerDataSource.Instance.ViewActorData = BattlefieldMgr.Instance.ViewActorData;
        PvpPlayerDataSource.Instance.IsRealPlayer = BattlefieldMgr.Instance.IsRealPlayer;
        PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.SOLO;
        PvpPlayerDataSource.Instance.FightStart = false;
        CoreEntry.GameStart = false;
        MsgData_sEnterScene enterSceneData = parameter.msgParameter as MsgData_sEnterScene;

        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        // Records GongChengUI as the panel before the battle, not this panel.
        CoreEntry.PanelNameBeforeEnterGame = "GongChengUI";

        // Cleared so a later enter-scene event cannot start a second battle from the same
        // challenge reply.
        m_ChallengeResult = null;
        // The battle scene name comes from MapDesc record 578.
        Configs.MapDesc mapCsv = CsvLoader.GetRecordMapDesc(578);
        LoadingWindowImpl.LoadScene(mapCsv.sceneName);
    }

    void OnAjustPanelClose(GameObject obj)
    {
        UpdateMyTeam();
    }

    /// <summary>
    /// Undoes OnEnable: stops the timeout and removes the listeners so they are not added twice on
    /// the next enable.
    /// </summary>
    void OnDisable()
    {
        m_Matching = false;
        CancelInvoke("MatchOverTime");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, onChallenge);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, onGetEnemyContext);
    }

    /// <summary>
    /// Handles actor data for a real opponent, marks it as a real player and shows the pet with the
    /// lowest team position of 1 or more.
    /// </summary>
    void onGetEnemyContext(GameEvent ge, EventParameter parameter)
    {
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
        Configs.Card record;
        Configs.CreatureDesc obj;
        Configs.CreatureDisplayDesc objDisplay;
        MsgData_stPetData petData = null;
        // Starts at 99 so any position from 1 to 98 wins: positions 3, 0 and 1 skip the 0 and pick
        // the pet at 1; a position of 99 or more is never picked.
        int order = 99;
        for (int i = 0; i < m_EnemyContext.pets.Count; i++)
        {
            record = CsvLoader.GetRecordCard(m_EnemyContext.pets[i].petid);
            // Pets with no Card record are skipped, so they can never be the shown pet.
            if (record == null)
            {
                continue;
            }
            byte[] pos = NetLogicGame.Instance.getTeamPos(m_EnemyContext.pets[i].teamlist);
            if (pos[0] < 1)
            {
                continue;
            }
            if (pos[0] < order)
            {
                order = pos[0];
                petData = m_EnemyContext.pets[i];
            }
        }
        // Power defaults to 0 and stays 0 if no pet qualifies or no computed attribute matches the
        // chosen pet.
        m_LabelEnemyPower.text = 0.ToString();
        if (petData != null)
        {
            record = CsvLoader.GetRecordCard(petData.petid);
            obj = CsvLoader.GetRecordCreatureDesc(record.creatureID);
            objDisplay = CsvLoader.GetRecordCreatureDisplayDesc(record.creatureID);
            GameObject itemObj = NGUITools.AddChild(m_GridEnemy.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject), 0f, string.Empty) as GameObject);
            MatchBattleItem item = itemObj.GetComponent<MatchBattleItem>();
            item.m_SpriteQuality.spriteName = (record.quality + 1).ToString();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, objDisplay.headIcon);
            item.m_SliderStar.MaxValue = 5;
            item.m_SliderStar.CurValue = petData.star;
            item.m_LabelName.text = record.name;
            item.m_LabelScore.gameObject.SetActive(false);
            item.m_LabelScoreDead.gameObject.SetActive(false);
            item.m_LabelLevel.text = petData.level.ToString();
            item.m_LabelOrder.gameObject.SetActive(true);
            item.m_LabelOrder.text = order.ToString();
            item.m_LabelJuexingLevel.gameObject.SetActive(petData.star >= 8);
            item.m_LabelJuexingLevel.text = petData.juexinglevel.ToString();

            // Power is taken from the computed attributes of the whole enemy, looking up the entry
            // whose card id equals the chosen pet's id.
            List<PlayerAttr> playerAttrs = PvpPlayerDataSource.CalculateAttr(m_EnemyContext);
            for (int i = 0; i < playerAttrs.Count; i++)
            {
                if (playerAttrs[i].CardRecord.id == petData.petid)
                {
                    m_LabelEnemyPower.text = playerAttrs[i].GetPower().ToString();
                    break;
                }
            }
        }
        m_GridEnemy.Reposition();
        // Opponent shown, so the 10-second search timeout is cancelled.
        CancelInvoke("MatchOverTime");
    }

    public override string getPanelName()
    {
        return "长坂坡";
    }
    
    /// <summary>
    /// Keeps the top bar reference that OnReturnPrePanel uses for its leave animation.
    /// </summary>
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0);
    }

    /// <summary>
    /// Plays the top bar's leave animation, then after PanelMainUI.ANIM_TIME shows GongChengUI
    /// through DelayReturn.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("GongChengUI", true, null);
    } 
}
