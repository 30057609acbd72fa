/*
 * Runs the corps battle fight panel. It keeps two fixed pools of 20 member rows, one for the
 * player's own corps and one for the enemy corps, plus a battle log, a kill-streak banner and two
 * countdowns that tick once a second. Awake builds the rows once. OnEnable hides the rows,
 * registers the event handlers, asks the server for both member lists and starts CountDownTick,
 * and OnDisable undoes those steps. Clicking an enemy row sends a challenge; an accepted reply
 * sets a flag and requests the target's view data, and the later scene-enter event waits in
 * EnterSceneQueue for that data before loading the fight scene.
 */
using UnityEngine;
using RENNOTIA;
using System;
using System.Collections.Generic;
using System.Collections;

public class CorpsBattleFightUI : PanelBase
{
    UIButton m_ButtonReturn;
    UILabel m_LabelTime;
    UIGrid m_GridMyCorps;
    UIGrid m_GridOtherCorps;
    UILabel m_LabelMyName;
    UILabel m_LabelMyStars;
    UILabel m_LabelOtherName;
    UILabel m_LabelOtherStars;
    UIGrid m_GridInfo;
    UIButton m_ButtonRefresh;
    UILabel m_LabelPrice;
    UILabel m_LabelFightTime;
    UISprite m_SpriteRefreshIcon;
    UILabel m_LabelKillInfo;
    GameObject m_BigBG;
    GameObject m_KillInfoBG;

    /// <summary>
    /// Each list holds twenty rows created in Awake. The two lists share indexes, since OnEnable
    /// walks both using the self list's count.
    /// </summary>
    List<CorpsFightItem> m_SelfScriptList = new List<CorpsFightItem>();
    List<CorpsFightItem> m_OtherScriptList = new List<CorpsFightItem>();
    string m_TargetSceneName = string.Empty;

    /// <summary>
    /// Set only by an accepted challenge reply and cleared by the first matching scene-enter event,
    /// so one challenge starts at most one scene load.
    /// </summary>
    bool m_CanEnterFuben = false;
    /// <summary>
    /// Target actor id from the challenge reply; EnterSceneQueue polls GameMgr.ActorViewDict for
    /// this key.
    /// </summary>
    int m_TargetId;
    /// <summary>
    /// Seconds until the player may challenge again. It is seeded from the self member list's cd
    /// and counted down by CountDownTick, and while it is above zero the refresh button is shown.
    /// </summary>
    public float fightLeftTime;
    /// <summary>
    /// Seconds left until the activity's close time, computed in OnEnable and counted down by
    /// CountDownTick.
    /// </summary>
    public float notwarlefttime;

    void Awake()
    {
        m_ButtonReturn = this.FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_GridMyCorps = this.FindComponentDeepSearch<UIGrid>("GridMyCorps");
        m_GridOtherCorps = this.FindComponentDeepSearch<UIGrid>("GridOtherCorps");
        m_LabelMyName = this.FindComponentDeepSearch<UILabel>("LabelMyName");
        m_LabelMyStars = this.FindComponentDeepSearch<UILabel>("LabelMyStars");
        m_LabelOtherName = this.FindComponentDeepSearch<UILabel>("LabelOtherName");
        m_LabelOtherStars = this.FindComponentDeepSearch<UILabel>("LabelOtherStars");
        m_GridInfo = this.FindComponentDeepSearch<UIGrid>("GridInfo");
        m_LabelTime = this.FindComponentDeepSearch<UILabel>("LabelTime");
        m_ButtonRefresh = this.FindComponentDeepSearch<UIButton>("ButtonRefresh");
        m_LabelPrice = this.FindComponentDeepSearch<UILabel>("LabelPrice");
        m_LabelFightTime = this.FindComponentDeepSearch<UILabel>("LabelFightTime");
        m_SpriteRefreshIcon = this.FindComponentDeepSearch<UISprite>("SpriteRefreshIcon");
        m_KillInfoBG = FindComponentDeepSearch<Transform>("KillInfoBG").gameObject;
        m_LabelKillInfo = this.FindComponentDeepSearch<UILabel>("LabelKillInfo");
        m_BigBG = this.FindComponentDeepSearch<UITexture>("大黑背景").gameObject;

        // Clears any rows already placed in the grids before the fixed pools are built.
        m_GridMyCorps.DestroyAll();
        m_GridOtherCorps.DestroyAll();

        // Rows are created only here; the member list handlers just fill them and show them, so a
        // list with more than 20 entries has no row for the extra entries.
        for (int i = 0; i < 20; ++i)
        {
            GameObject obj = NGUITools.AddChild(m_GridMyCorps.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsFightItem") as GameObject);
            m_SelfScriptList.Add(obj.GetComponent<CorpsFightItem>());

            obj = NGUITools.AddChild(m_GridOtherCorps.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsFightItem") as GameObject);
            m_OtherScriptList.Add(obj.GetComponent<CorpsFightItem>());

            // obj now refers to the enemy row, so only enemy rows get the click handler that sends
            // a challenge.
            UIEventListener.Get(obj).onClick = OnEnemyClick;
        }

        m_GridMyCorps.Reposition();
        m_GridOtherCorps.Reposition();
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonRefresh.gameObject).onClick = OnClearClick;

        // Pins the panel's render queue to start at 3500 instead of one assigned automatically.
        GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        GetComponent<UIPanel>().startingRenderQueue = 3500;

        Configs.GlobalConfigure tempGlobal = CsvMgr.GetGlobalConfig();
        // Read once from the global config, because Start runs only once per component.
        m_LabelPrice.text = tempGlobal.GuildFightMoney.ToString();
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_SELF_MEMBER_LIST, GetSelfMemberList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_ENEMY_MEMBER_LIST, GetEnemyMemberList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_REQUET_CHALLENGE, OnRequestChallenge);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterChallengeScene);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BATTLE_INFO, onGuildWarBattleInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_CLEAR_CD, onGuildWarClearCD);

        

        // Hides every pooled row; only rows filled by the member list replies become visible
        // again.
        for (int i = 0; i < m_SelfScriptList.Count; ++i)
        {
            m_SelfScriptList[i].gameObject.SetActive(false);
            m_OtherScriptList[i].gameObject.SetActive(false);
        }

        NetLogicGame.Instance.sendGuildWarSelfMemberList();
        NetLogicGame.Instance.sendGuildWarEnemyMemberList();

        // Rebuilds the log from data CorpsBattleMgr already holds. The handler never reads its
        // parameter, so passing null is fine here.
        onGuildWarBattleInfo(GameEvent.GE_MSG_GUILD_WAR_BATTLE_INFO, null);

        Configs.Activity tempActivity = Configs.CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ATTACK);
        DateTime tempNow = MainRole.Instance.GetServerCurTime();
        double time2 = tempNow.TimeOfDay.TotalSeconds;
        // Only the activity's first close time is used. Example: a close time of 21:30 gives 77400
        // s, and at server time 20:00:00 (72000 s) the countdown starts at 5400.
        int endHour = tempActivity.closeHour[0];
        int endMin = tempActivity.closeMin[0];
        double time = endHour * 60 * 60 + endMin * 60;

        // If the close time has already passed, the countdown stays at zero and the label shows
        // the ending message.
        if (time > time2)
        {
            notwarlefttime = (float)(time - time2);
        }
        else
        {
            notwarlefttime = 0f;
        }

        // Runs after the log rebuild above, so any kill banner raised by replaying old entries is
        // hidden at once.
        m_KillInfoBG.SetActive(false);

        m_LabelTime.text = string.Empty;

        // Ticks every second after a one-second delay. OnDisable cancels it, so re-enabling the
        // panel does not stack a second repeat.
        InvokeRepeating("CountDownTick", 1, 1);
    }

    /// <summary>
    /// Rebuilds the whole log on each call instead of appending: every row is destroyed and
    /// recreated from CorpsBattleMgr.Instance.BattleInfoList.
    /// </summary>
    void onGuildWarBattleInfo(GameEvent ge, EventParameter parameter)
    {
        m_GridInfo.DestroyAll();
        // Walks the list from the end, so the last entry in the list becomes the first row in the
        // grid.
        for (int i = (CorpsBattleMgr.Instance.BattleInfoList.Count - 1); i >= 0; --i)
        {
            MsgData_sRetGuildWarScore data = CorpsBattleMgr.Instance.BattleInfoList[i];
            GameObject obj = NGUITools.AddChild(m_GridInfo.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsBattleInfoItem") as GameObject);
            string tempStr = string.Empty;

            // result 0 means actorname won, and winnum + 1 is the streak counting this win; for
            // example, winnum 1 gives 2 and the double-kill text. Streaks of 2 or more also raise
            // the banner. Because the loop runs backward, the banner left showing is for the
            // qualifying entry with the lowest index.
            if (data.result == 0)
            {
                if (data.winnum + 1 == 2)
                {
                    tempStr = string.Format("{0}军团的{1}战胜了{2}军团的{3}{5}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score, "完成双杀,");
                    ShowKillInfo(data.actorname, data.winnum + 1);
                }
                else if (data.winnum + 1 == 3)
                {
                    tempStr = string.Format("{0}军团的{1}战胜了{2}军团的{3}{5}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score, "完成三杀,");
                    ShowKillInfo(data.actorname, data.winnum + 1);
                }
                else if (data.winnum + 1 == 4)
                {
                    tempStr = string.Format("{0}军团的{1}{5}战胜了{2}军团的{3}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score, "正在疯狂杀戮!");
                    ShowKillInfo(data.actorname, data.winnum + 1);
                }
                else if (data.winnum + 1 >= 5 && data.winnum + 1 < 10)
                {
                    tempStr = string.Format("{0}军团的{1}{5}战胜了{2}军团的{3}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score, "已经暴走!");
                    ShowKillInfo(data.actorname, data.winnum + 1);
                }
                else if (data.winnum + 1 >= 10)
                {
                    tempStr = string.Format("{0}军团的{1}{5}战胜了{2}军团的{3}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score, "已经超神!!");
                    ShowKillInfo(data.actorname, data.winnum + 1);
                }
                else
                {
                    tempStr = string.Format("{0}军团的{1}战胜了{2}军团的{3}赢得{4}积分.", data.guildname, data.actorname, data.targuildname, data.taractorname, data.score);
                }
            }
            else
            {
                // Otherwise the target actor won, and winnum is the streak of actorname that this
                // win ended. The names and corps swap places in the format arguments, and no
                // banner is raised.
                if (data.winnum == 2)
                {
                    tempStr = string.Format("{0}军团的{1}终结了{2}军团的{3}{5}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score, "的双杀");
                }
                else if (data.winnum == 3)
                {
                    tempStr = string.Format("{0}军团的{1}终结了{2}军团的{3}{5}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score, "的三杀");
                }
                else if (data.winnum == 4)
                {
                    tempStr = string.Format("{0}军团的{1}终结了{2}军团的{3}{5}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score, "的疯狂杀戮");
                }
                else if (data.winnum >= 5 && data.winnum < 10)
                {
                    tempStr = string.Format("{0}军团的{1}终结了{2}军团的{3}{5}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score, "的暴走行为");
                }
                else if (data.winnum >= 10)
                {
                    tempStr = string.Format("{0}军团的{1}终结了{2}军团的{3}{5}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score, "的超神");
                }
                else
                {
                    tempStr = string.Format("{0}军团的{1}战胜了{2}军团的{3}赢得{4}积分.", data.targuildname, data.taractorname, data.guildname, data.actorname, data.score);
                }
            }
            
            
            // The root of the row prefab carries the UILabel that shows the line.
            obj.GetComponent<UILabel>().text = tempStr;
        }
        m_GridInfo.Reposition();
    }

    /// <summary>
    /// Callers pass only streaks of 2 or more; a lower value would show the banner with its
    /// previous text.
    /// </summary>
    void ShowKillInfo(string name, int num)
    {
        m_KillInfoBG.SetActive(true);
        if(num == 2)
        {
            m_LabelKillInfo.text = name + " 完成一次双杀!";
        }
        else if(num == 3)
        {
            m_LabelKillInfo.text = name + " 完成一次三杀!";
        }
        else if (num == 4)
        {
            m_LabelKillInfo.text = name + " 正在疯狂杀戮!";
        }
        else if(num >= 5 && num < 10)
        {
            m_LabelKillInfo.text = name + " 已经暴走!!";
        }
        else if(num >= 10)
        {
            m_LabelKillInfo.text = name + " 超神了...";
        }

        // Restarting the hide timer keeps the banner up until 2 s after the last call in a burst.
        CancelInvoke("HideKillInfo");

        Invoke("HideKillInfo", 2);
    }

    void HideKillInfo()
    {
        m_KillInfoBG.SetActive(false);
    }

    void GetSelfMemberList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sReMyGuildMemberList TempData = paramter.msgParameter as MsgData_sReMyGuildMemberList;

        // The player's own corps name comes from GuildDataMgr, not from the message.
        m_LabelMyName.text = "军团: " + GuildDataMgr.Instance.GuildInfo.guildname;
        m_LabelMyStars.text = "积分: " + TempData.selfstar;

        // The reply's cd seeds the challenge countdown that CountDownTick shows.
        fightLeftTime = TempData.cd;

        for (int i = 0; i < TempData.item.Count; ++i)
        {
            m_SelfScriptList[i].gameObject.SetActive(true);
            // Rows are named after the actor id. For enemy rows, OnEnemyClick parses this name
            // back into the id to challenge.
            m_SelfScriptList[i].gameObject.name = TempData.item[i].actorid.ToString();

            m_SelfScriptList[i].m_SpriteBG.spriteName = "JTZ_Map_Panel_01";
            m_SelfScriptList[i].m_LabelName.text = TempData.item[i].actorname;
            m_SelfScriptList[i].m_LabelLevel.text = "等级: " + TempData.item[i].level;
            m_SelfScriptList[i].m_LabelPowerOrTimes.text = "积分:" + TempData.item[i].score;

            // Self rows show score and a streak flag with the state sprite hidden; enemy rows show
            // power instead.
            m_SelfScriptList[i].m_SpriteState.gameObject.SetActive(false);

            // Uses the same streak bands as the log: 2, 3, 4, 5 to 9, and 10 or more. A winnum of
            // 0 or 1 clears the flag.
            if(TempData.item[i].winnum == 2)
            {
                m_SelfScriptList[i].m_LabelFlag.text = "双杀!";
            }
            else if(TempData.item[i].winnum == 3)
            {
                m_SelfScriptList[i].m_LabelFlag.text = "三杀!";
            }
            else if (TempData.item[i].winnum == 4)
            {
                m_SelfScriptList[i].m_LabelFlag.text = "疯狂杀戮!";
            }
            else if(TempData.item[i].winnum >= 5 && TempData.item[i].winnum < 10)
            {
                m_SelfScriptList[i].m_LabelFlag.text = "暴走!!";
            }
            else if(TempData.item[i].winnum >= 10)
            {
                m_SelfScriptList[i].m_LabelFlag.text = "超神!!";
            }
            else
            {
                m_SelfScriptList[i].m_LabelFlag.text = string.Empty;
            }
        }
        m_GridMyCorps.Reposition();
    }

    void GetEnemyMemberList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sReTarGuildMemberList TempData = paramter.msgParameter as MsgData_sReTarGuildMemberList;

        m_LabelOtherName.text = "军团: " + TempData.guildname;
        m_LabelOtherStars.text = "积分: " + TempData.star;
        
        for (int i = 0; i < TempData.item.Count; ++i)
        {
            m_OtherScriptList[i].gameObject.SetActive(true);
            m_OtherScriptList[i].gameObject.name = TempData.item[i].actorid.ToString();

            m_OtherScriptList[i].m_SpriteBG.spriteName = "JTZ_Map_Panel_02";
            m_OtherScriptList[i].m_LabelName.text = TempData.item[i].actorname;
            m_OtherScriptList[i].m_LabelLevel.text = "等级: " + TempData.item[i].level;
            m_OtherScriptList[i].m_LabelPowerOrTimes.text = "战力:" + TempData.item[i].power;

            // Enemy rows keep the state sprite visible and store the member record on the row.
            m_OtherScriptList[i].m_SpriteState.gameObject.SetActive(true);
            m_OtherScriptList[i].m_LabelFlag.text = string.Empty;
            
            m_OtherScriptList[i].m_MemberInfo = TempData.item[i];
        }

        m_GridOtherCorps.Reposition();
    }

    void OnEnemyClick(GameObject obj)
    {
        CorpsFightItem script = obj.GetComponent<CorpsFightItem>();
        // GetEnemyMemberList set the row name to the actor id, so parsing it gives back the target
        // id.
        int tempId = int.Parse(obj.name);

        MsgData_stGuildWarTarMemberItem member = script.m_MemberInfo;

        // Only sends the request; the outcome arrives through OnRequestChallenge.
        NetLogicGame.Instance.sendChallengeGuildWarTarget(tempId);
    }

    void OnRequestChallenge(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetGuildChallengeTar TempData = paramter.msgParameter as MsgData_sRetGuildChallengeTar;
        // result 0 accepts the challenge; 1, 2 and 3 show a tip, and any other value does nothing.
        if (TempData.result == 0)
        {
            m_CanEnterFuben = true;

            m_TargetId = (int)TempData.taractorid;

            // EnterSceneQueue later waits until m_TargetId appears in GameMgr.ActorViewDict.
            NetLogicGame.Instance.sendReqActorViewData(TempData.taractorid, eActorViewActorDataReqType.OnClickLook);
        }
        else if (TempData.result == 1)
        {
            Tips.SetTipsText("未知服务器错误无法挑战", "OnRequestChallenge");
        }
        else if (TempData.result == 2)
        {
            Tips.SetTipsText("目标正在战斗中", "OnRequestChallenge");
        }
        else if (TempData.result == 3)
        {
            Tips.SetTipsText("挑战次数不足", "OnRequestChallenge");
        }
        
    }

    public void onEnterChallengeScene(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
        if (data == null) return;

        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(data.mapid);
        if (map == null) return;

        // Only scene entries of the GF function system that follow an accepted challenge lead to
        // the fight. The flag is cleared before the coroutine starts, so a repeated enter event
        // cannot start a second load.
        if (map.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.GF) return;
        if (!m_CanEnterFuben) return;
        m_CanEnterFuben = false;

        m_TargetSceneName = map.sceneName;
        StartCoroutine(EnterSceneQueue());
    }

    IEnumerator EnterSceneQueue()
    {
        // Polls every 0.1 s until the target's view data exists, and gives up if the panel leaves
        // the active hierarchy.
        while (!GameMgr.ActorViewDict.ContainsKey(m_TargetId))
        {
            if (!this.gameObject.activeInHierarchy)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Hands the target's data to the PvP source as a real player, then resets game state and
        // enters fight mode before the scene loads.
        PvpPlayerDataSource.Instance.ViewActorData = GameMgr.ActorViewDict[m_TargetId];
        PvpPlayerDataSource.Instance.IsRealPlayer = true;
        PvpPlayerDataSource.Instance.FightStart = false;
        CoreEntry.gGameMgr.AutoFight = false;
        CoreEntry.GameStart = false;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "CorpsBattleMapUI";

        CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_GUILDWAR;

        LoadingWindowImpl.LoadScene(m_TargetSceneName);
    }

    void OnReturnClick(GameObject obj)
    {

        MainPanelMgr.Instance.HideDialog("CorpsBattleFightUI", true);
    }

    void OnClearClick(GameObject obj)
    {
        NetLogicGame.Instance.sendClearGuildWarCD();
    }

    void onGuildWarClearCD(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetGuildWarClearCD TempData = paramter.msgParameter as MsgData_sRetGuildWarClearCD;

        // On success the countdown is set to zero; the next CountDownTick hides the refresh button
        // and shows the ready text.
        if (TempData.result == 0)
        {
            fightLeftTime = 0;
        }
        else if (TempData.result == 1)
        {
            Tips.SetTipsText("操作失败", "onGuildWarClearCD");
        }
        else if (TempData.result == 2)
        {
            Tips.SetTipsText("元宝不足", "onGuildWarClearCD");
        }
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("CorpsBattleFightUI", true);
    }

    /// <summary>
    /// Closes this panel, opens the result dialog and fills it from the closing-account message.
    /// result 0 shows the win effect and hides the tag, and any other value does the reverse.
    /// </summary>
    void onGuildWarClose(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGuildWarClosingAccount TempData = paramter.msgParameter as MsgData_sGuildWarClosingAccount;

        MainPanelMgr.Instance.HideDialog("CorpsBattleFightUI", true);
        GuildWarCloseUI script = MainPanelMgr.Instance.ShowDialog("GuildWarCloseUI", true, 0) as GuildWarCloseUI;

        script.m_LabelSelfName.text = "军团: " + GuildDataMgr.Instance.GuildInfo.guildname;
        script.m_LabelSelfStars.text = "积分: " + TempData.selfstar;

        script.m_LabelOtherName.text = "军团: " + TempData.tarname;
        script.m_LabelOtherStars.text = "积分: " + TempData.tarstar;

        if(TempData.result == 0)
        {
            script.m_SpriteTag.gameObject.SetActive(false);
            script.m_WinEffect.SetActive(true);
        }
        else
        {
            script.m_SpriteTag.gameObject.SetActive(true);
            script.m_WinEffect.SetActive(false);
        }
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_SELF_MEMBER_LIST, GetSelfMemberList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_ENEMY_MEMBER_LIST, GetEnemyMemberList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_REQUET_CHALLENGE, OnRequestChallenge);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterChallengeScene);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_BATTLE_INFO, onGuildWarBattleInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_CLEAR_CD, onGuildWarClearCD);
        // Cancelling both timers pairs with OnEnable, which restarts CountDownTick, and stops a
        // pending banner hide from running while the panel is disabled.
        CancelInvoke("CountDownTick");
        CancelInvoke("HideKillInfo");
    }

    /// <summary>
    /// Runs once a second and lowers each counter by one, formatting it as mm:ss from its value
    /// modulo 3600, so hours are dropped. Example: 125 becomes 124, which is 2 minutes and 4
    /// seconds and shows as 02:04.
    /// </summary>
    void CountDownTick()
    {
        if (notwarlefttime > 0)
        {
            notwarlefttime -= 1;
            // Clamps to zero so the label never shows a negative time.
            if (notwarlefttime < float.Epsilon)
            {
                notwarlefttime = 0;
            }
            int tempTime = (int)notwarlefttime;

            m_LabelTime.text = "军团战倒计时:";

            tempTime = tempTime % 3600;
            string temp1 = string.Empty;
            if(tempTime >= 60)
            {
                if((tempTime / 60) < 10)
                {
                    temp1 = "0" + (tempTime / 60).ToString();
                }
                else
                {
                    temp1 = (tempTime / 60).ToString();
                }
                m_LabelTime.text = m_LabelTime.text + temp1 + ":";
            }
            else
            {
                // The prefix was just set, so under a minute the minutes part shows as 00; for
                // example, 45 s reads 00:45.
                if (m_LabelTime.text != string.Empty)
                {
                    m_LabelTime.text = m_LabelTime.text + "00:";
                }
            }

            string temp2 = string.Empty;
            if((tempTime % 60) < 10)
            {
                temp2 = "0" + (tempTime % 60).ToString();
            }
            else
            {
                temp2 = (tempTime % 60).ToString();
            }
            m_LabelTime.text = m_LabelTime.text + temp2;
        }
        else
        {
            // Also shown from the first tick when the close time had already passed in OnEnable.
            m_LabelTime.text = "军团战即将结束";
        }

        // While a challenge cooldown runs, the refresh button is shown; once the cooldown reaches
        // zero the button is hidden and the label reads ready.
        if(fightLeftTime > 0)
        {
            if(!m_ButtonRefresh.gameObject.activeInHierarchy)
            {
                m_ButtonRefresh.gameObject.SetActive(true);
            }

            // Uses the same mm:ss formatting as the activity countdown above.
            fightLeftTime -= 1;
            if(fightLeftTime < float.Epsilon)
            {
                fightLeftTime = 0;
            }
            int tempTime = (int)fightLeftTime;

            m_LabelFightTime.text = "挑战倒计时:";

            tempTime = tempTime % 3600;
            string temp1 = string.Empty;
            if (tempTime >= 60)
            {
                if ((tempTime / 60) < 10)
                {
                    temp1 = "0" + (tempTime / 60).ToString();
                }
                else
                {
                    temp1 = (tempTime / 60).ToString();
                }
                m_LabelFightTime.text = m_LabelFightTime.text + temp1 + ":";
            }
            else
            {
                if (m_LabelFightTime.text != string.Empty)
                {
                    m_LabelFightTime.text = m_LabelFightTime.text + "00:";
                }
            }

            string temp2 = string.Empty;
            if ((tempTime % 60) < 10)
            {
                temp2 = "0" + (tempTime % 60).ToString();
            }
            else
            {
                temp2 = (tempTime % 60).ToString();
            }
            m_LabelFightTime.text = m_LabelFightTime.text + temp2;
        }
        else
        {
            if(m_ButtonRefresh.gameObject.activeInHierarchy)
            {
                m_ButtonRefresh.gameObject.SetActive(false);
            }
            m_LabelFightTime.text = "可挑战";
        }
    }
}
