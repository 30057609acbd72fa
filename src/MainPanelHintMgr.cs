/*
 * Tracks which main-screen buttons should show a red hint dot, one private flag per feature, and
 * pushes them to the main UI as events. RegisterNetMsg must run before SendMsg so that the
 * listeners are in place when the replies to SendMsg's server requests arrive. Each reply handler
 * clears its flag and sets it again from the message and the config tables. Most handlers then
 * call UpdateHint, which re-sends every button's state, not just the one that changed. Several
 * buttons combine these flags with hints read straight from other managers, such as
 * OperationalActivityMgr, RechargeMgr and DuoBaoMgr.
 */
using System;
using RENNOTIA;
using Configs;

public class MainPanelHintMgr
{

    private static MainPanelHintMgr m_HintMgr = null;
    /// <summary>
    /// Lazily created shared instance; every handler and caller works on this one object, so the
    /// flags persist between replies.
    /// </summary>
    public static MainPanelHintMgr Instance
    {
        get
        {
            if (m_HintMgr == null)
            {
                m_HintMgr = new MainPanelHintMgr();
            }
            return m_HintMgr;
        }
    }
    private bool JingJiChang = false;
    private bool Mail0 = false;
    private bool Mail1 = false;
    private bool DuoBao = false;
    private bool YingXiongShiLian = false;
    private bool RiChang = false;
    private bool WangZheBaYe = false;
    private bool Feast = false;
    private bool Sign = false;
    private bool LevelPrize = false;
    private bool FundLevel = false;
    private bool FirstRecharge = false;
    private bool TotalRecharge = false;
    private bool Girl = false;
    private bool Jewel = false;
    private bool Battle = false;
    private bool SoloMatch = false;
    private bool TeamBossMatch = false;
    private bool RechargeBack = false;
    private bool ConquerState = false;
    /// <summary>
    /// Subscribes one handler per server reply type and first lets OperationalActivityMgr register
    /// its own messages.
    /// </summary>
    public void RegisterNetMsg()
    {
        OperationalActivityMgr.Instance.RegisterNetMsg();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE, onGetArenaState);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_PAGE, onRequestMail);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, onGetZhengZhanData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RICHANGFUBEN_DATA, this.OnEvent_RICHANGFUBEN_DATA);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, this.OnNetWangZheData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FEAST_INFO, this.OnRequestFeastInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SIGN_INFO, this.OnRequestSignInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, this.OnRequestLevelPrizeInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUND_LEVEL_LIST, this.OnFundLevelList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TAKE_FIRSTRECHARGE_AWARD_RESULT, this.OnEventFirstRechargeAwardResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_LIST, this.OnRechargeList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetGongChengData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_DATA, onGetSoloMatchDataForRedHint);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_DATA, onGetTeamBossDataForRedHint);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_HAREM_STATES, onGetGirlState);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_RECHARGEBACK_INFO, onGetRechargeBackInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIPMALL_INFO, onGetVIPMallInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_STATE, OnConquerState);
    }
    /// <summary>
    /// Sends the server requests whose replies drive the handlers registered in RegisterNetMsg.
    /// </summary>
    public void SendMsg()
    {
        // Runs first and ends in UpdateHint, so the UI gets the flags as they stand before any
        // reply comes back.
        DuoBaoHintLogic();
        Instance.SendRequestMail();
        NetLogicGame.Instance.sendReqZhengzhantianxiaData();
        NetLogicGame.Instance.sendReqRichangfubenData();
        NetLogicGame.Instance.sendReqWangzhebayeData();
        NetLogicGame.Instance.sendReqFeastInfo();
        NetLogicGame.Instance.sendReqSignInfo();
        NetLogicGame.Instance.sendReqLevelPrizeList();
        NetLogicGame.Instance.sendReqFundLevelList();
        // Called directly with a null parameter; the handler ignores its parameter and reads
        // RechargeMgr and MainRole state instead.
        OnEventFirstRechargeAwardResult(GameEvent.GE_MSG_TAKE_FIRSTRECHARGE_AWARD_RESULT, null);
        NetLogicGame.Instance.sendReqRechargeList();
        NetLogicGame.Instance.sendReqZhanchangData();
        NetLogicGame.Instance.sendReqRealTimePK1V1Data();
        NetLogicGame.Instance.sendReqTeamBossData();
        NetLogicGame.Instance.sendSingleRechargeInfo();
        NetLogicGame.Instance.sendTotalFundInfo();
        NetLogicGame.Instance.sendVipPrizeInfo();
        NetLogicGame.Instance.sendPowerRank();
        NetLogicGame.Instance.sendReqGetRechargeBackInfo();//玩家首次登陆时获取限时返利信息
        NetLogicGame.Instance.sendReqVIPMallInfo(0);
        NetLogicGame.Instance.sendReqVIPMallInfo(1);

        NetLogicGame.Instance.sendReqDominateAssitInfo();//玩家首次登陆时获取是否可以领取君权辅助奖励
        NetLogicGame.Instance.sendReqConquerState();//玩家首先登陆时获取君权天下状态
        NetLogicGame.Instance.sendGuildWarBaseInfo();//玩家首先登陆时获取联盟战相关信息
        NetLogicGame.Instance.SendReqTongYongLogin();
        NetLogicGame.Instance.SendReqTongYongTask();
        NetLogicGame.Instance.SendReqTongYongItem();
        NetLogicGame.Instance.SendReqJieRiLogin();//玩家登陆时获取节日登陆信息
        NetLogicGame.Instance.SendReqJieRiTask();//玩家登陆时获取节日任务信息
        NetLogicGame.Instance.SendReqJieRiItem();//玩家登陆时获取节日道具兑换信息
        NetLogicGame.Instance.SendReqJieRiRecharge();
        NetLogicGame.Instance.sendReqDuoBaoData();
        NetLogicGame.Instance.SendReqDailyRechargeInfo(); //玩家登陆时获取每日充值信息
    }
    /// <summary>
    /// A single EventParameter is shared by both trigger methods and overwritten on every call, so
    /// a listener has to read its fields during the event and must not keep the reference.
    /// </summary>
    RENNOTIA.EventParameter hitParameter = new RENNOTIA.EventParameter();
    /// <summary>
    /// Recomputes the jewel flag and then emits one hit event per button, OR-ing the cached flags
    /// with other managers' hints. Example: with Mail0 false and Mail1 true, the mail button gets
    /// 1.
    /// </summary>
    public void UpdateHint()
    {
        JewelHintLogic();
        // This sets Girl but never clears it; only onGetGirlState resets it to false.
        if (GirlSkillUI.CheckHint())
        {
            Girl = true;
        }
        TrigerHitActiveEvent(MainUIButtonFunType.type_YouJian, Mail0 || Mail1);
        // Uses the same condition as OnEventFirstRechargeAwardResult, computed again here instead
        // of reading the FirstRecharge field.
        TrigerHitActiveEvent(MainUIButtonFunType.type_ShouChong, !RechargeMgr.Instance.GetChouChongReward() && MainRole.Instance.totalrechargecount > 0);
        TrigerHitActiveEvent(MainUIButtonFunType.type_BaoShi, Jewel);
        TrigerHitActiveEvent(MainUIButtonFunType.type_MeiRen, Girl);
        TrigerHitActiveEvent(MainUIButtonFunType.type_ZhanYi, DuoBao || YingXiongShiLian || RiChang || WangZheBaYe || WorldBossDataMGr.Instance.IsGetAward() || ConquerState || DuoBaoMgr.Instance.GetDuoBaoPointHint());
        TrigerHitActiveEvent(MainUIButtonFunType.type_JingJi, JingJiChang || Battle || SoloMatch || TeamBossMatch);
        TrigerHitActiveEvent(MainUIButtonFunType.type_JingCaiHuoDong, Feast || LevelPrize || FundLevel || OperationalActivityMgr.Instance.GetPowerRankHint() || OperationalActivityMgr.Instance.GetSingleRechargeHint() || OperationalActivityMgr.Instance.GetRecharegeHint() || OperationalActivityMgr.Instance.GetTotalFundHint() || OperationalActivityMgr.Instance.GetVIPDayMallHint() || OperationalActivityMgr.Instance.GetVIPWeekMallHint() || OperationalActivityMgr.Instance.GetSingInFoundHint() || OperationalActivityMgr.Instance.GetJieRiLoginHint() || OperationalActivityMgr.Instance.GetTongYongLoginHint() || OperationalActivityMgr.Instance.GetJieRiHint() || OperationalActivityMgr.Instance.GetTongYongItemHint() || OperationalActivityMgr.Instance.GetJieRiRechargeHint()||OperationalActivityMgr.Instance.GetJieRiTaskHint()||OperationalActivityMgr.Instance.GetTongYongTaskHint() || RechargeMgr.Instance.MonthCardHint());
        // These three use the separate NEWTIPS event rather than the red-dot hit event.
        TrigerTipsNewActiveEvent(MainUIButtonFunType.type_JingCaiHuoDong, OperationalActivityMgr.Instance.GetNewTipsHint());//新
        TrigerTipsNewActiveEvent(MainUIButtonFunType.type_AcitiveBox, OperationalActivityMgr.Instance.GetActivityNewTips(1));//新
        TrigerTipsNewActiveEvent(MainUIButtonFunType.type_AcitiveCard, OperationalActivityMgr.Instance.GetActivityNewTips(2));//新
        TrigerHitActiveEvent(MainUIButtonFunType.type_MonthSigin, Sign);
        TrigerHitActiveEvent(MainUIButtonFunType.type_YueKa, RechargeMgr.Instance.MonthCardHint());
        TrigerHitActiveEvent(MainUIButtonFunType.type_RechargeBack, RechargeBack);
        TrigerHitActiveEvent(MainUIButtonFunType.type_League, true); // 联盟的红点提示一直存在。
    }
    /// <summary>
    /// Encodes the button type as an int and the state as 1 (show) or 0 (hide).
    /// </summary>
    void TrigerHitActiveEvent(MainUIButtonFunType type, bool isActive)
    {
        hitParameter.intParameter = (Int32)type;
        hitParameter.intParameter1 = (isActive == false ? 0 : 1);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_HIT_UPDATE, hitParameter);            
    }

    void TrigerTipsNewActiveEvent(MainUIButtonFunType type, bool isActive)
    {
        hitParameter.intParameter = (Int32)type;
        hitParameter.intParameter1 = (isActive == false ? 0 : 1);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_NEWTIPS_UPDATE, hitParameter);
    }
    /// <summary>
    /// Sets Jewel when any non-null hero in the default team passes JewelMgr's check, and stops at
    /// the first match.
    /// </summary>
    void JewelHintLogic()
    {
        Jewel = false;
        BaseAttr[] baseattrs = CardMgr.Instance.GetDefaultTeam();
        for (int i = 0; i < baseattrs.Length; i++)
        {
            if (baseattrs[i] == null)
            {
                continue;
            }
            if (JewelMgr.Instance.CheckHero(baseattrs[i]))
            {
                Jewel = true;
                break;
            }
        }
    }
    /// <summary>
    /// Sets DuoBao from DuoBaoMgr's book-part check and pushes all hints right away.
    /// </summary>
    void DuoBaoHintLogic()
    {
        DuoBao = false;
        if (DuoBaoMgr.Instance.CheckAllBookParts())
        {
            DuoBao = true;
        }
        UpdateHint();
    }
    /// <summary>
    /// The arena hint requires the player to meet both activity record 1's level and LVL_BiWu, have
    /// attempts left, and have an arena state whose cooldown has run out.
    /// </summary>
    void onGetArenaState(GameEvent ge, EventParameter parameter)
    {
        MsgData_sSkyLadderBattleState state = parameter.msgParameter as MsgData_sSkyLadderBattleState;
        JingJiChang = false;
        global::Configs.Activity arenaDat = CsvLoader.GetRecordActivity(1);
        if (MainRole.Instance.level >= arenaDat.level)
        {
            if (MainRole.Instance.level >= UIConfig.LVL_BiWu)
            {
                // The remaining attempts are 5 base plus bought minus used. Example: buytimes 2
                // and times 6 give 1, so a hint is possible.
                int arenaCount = 5 + state.buytimes - state.times;
                if (arenaCount > 0)
                {
                    if (MainRole.Instance.level >= UIConfig.LVL_BiWu && ArenaMgr.Instance.m_ArenaState != null && ArenaMgr.Instance.m_ArenaState.cdleftsec <= 0)
                    {
                        JingJiChang = true;
                    }
                }
            }

        }
        // The ladder point hint turns the flag on even when the attempt checks above fail.
        JingJiChang = JingJiChang || ArenaMgr.Instance.GetSkyLaddyPointHint();
        UpdateHint();
    }
    /// <summary>
    /// Siege hint: attempts used are fewer than config.siege, the player is at least LVL_BiWu, and
    /// the player meets at least one GongChengZhan row's level.
    /// </summary>
    void onGetGongChengData(GameEvent ge, EventParameter parameter)
    {
        Battle = false;
        MsgData_sZhanchangData data = parameter.msgParameter as MsgData_sZhanchangData;
        GlobalConfigure config = CsvMgr.GetGlobalConfig();
        bool CouldAttack = false;
        CsvTable gongcheng = CsvMgr.Instance.loadFile("GongChengZhan");
        // Scans the whole table with no break; one row at or below the player's level is enough.
        for (int i = 0; i < gongcheng.Count; i++)
        {
            GongChengZhan temp = gongcheng.mList[i] as GongChengZhan;
            if (MainRole.Instance.level >= temp.level)
            {
                CouldAttack = true;
            }
        }
        if (data.times < config.siege && MainRole.Instance.level >= UIConfig.LVL_BiWu)
        {
            if (CouldAttack)
            {
                Battle = true;
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Clears both mail flags before requesting two pages that differ in the second argument.
    /// onRequestMail only ever sets the flags, so this reset is what lets them turn off again.
    /// </summary>
    public void SendRequestMail()
    {
        Mail0 = false;
        Mail1 = false;
        NetLogicGame.Instance.sendReqMailPage(1, 0);
        NetLogicGame.Instance.sendReqMailPage(1, 1);
    }
    /// <summary>
    /// Replies from both requests accumulate into the flags. Mail0 means a flag-0 entry that has
    /// attached items, and Mail1 means a flag-0 entry with none.
    /// </summary>
    void onRequestMail(GameEvent ge, EventParameter parameter)
    {
        MsgData_sMailPage data = parameter.msgParameter as MsgData_sMailPage;
        for (int i = 0; i < data.items.Count; i++)
        {
            if (data.items[i].flag == 0 && data.items[i].items.Count > 0)
            {
                Mail0 = true;
            }
            if (data.items[i].flag == 0 && data.items[i].items.Count < 1)
            {
                Mail1 = true;
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Sets the trial hint when any of activities 6, 7, 9 or 16 is unlocked and either its total
    /// count is below its config limit, or today is marked open in its week table and today's count
    /// is below that limit.
    /// </summary>
    void onGetZhengZhanData(GameEvent ge, EventParameter parameter)
    {
        YingXiongShiLian = false;
        MsgData_sZhengzhantianxiaData data = parameter.msgParameter as MsgData_sZhengzhantianxiaData;
        GlobalConfigure conf = CsvLoader.GetRecordGlobalConfigure(1);
        Activity rcxx = CsvLoader.GetRecordActivity(5);
        // Returns without UpdateHint, so the cleared flag only reaches the UI on the next
        // UpdateHint from any other path.
        if (MainRole.Instance.level < rcxx.level)
        {
            return;
        }

        {
            Activity gcc = CsvLoader.GetRecordActivity(6);
            if (gcc.level <= MainRole.Instance.level)
            {
                if (data.gongchenglueditimes_total < conf.GongChengTimes)
                {
                    YingXiongShiLian = true;
                }
                // week is indexed by DayOfWeek as an int, where Sunday is 0 and Saturday is 6, and
                // a value of 1 marks the activity open on that day.
                if (gcc.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
                {
                    if (data.gongchenglueditimes < conf.GongChengTimes)
                    {
                        YingXiongShiLian = true;
                    }
                }
            }
        }
        {
            Activity gcc = CsvLoader.GetRecordActivity(7);
            if (gcc.level <= MainRole.Instance.level)
            {
                if (data.taofaqunxiongtimes_total < conf.TaoFaTimes)
                {
                    YingXiongShiLian = true;
                }
                if (gcc.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
                {
                    if (data.taofaqunxiongtimes < conf.TaoFaTimes)
                    {
                        YingXiongShiLian = true;
                    }
                }
            }
        }
        {
            Activity gcc = CsvLoader.GetRecordActivity(9);
            if (gcc.level <= MainRole.Instance.level)
            {
                if (data.yuanzhengliaodongtimes_total < conf.YuanZhengTimes)
                {
                    YingXiongShiLian = true;
                }
                if (gcc.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
                {
                    if (data.yuanzhengliaodongtimes < conf.YuanZhengTimes)
                    {
                        YingXiongShiLian = true;
                    }
                }
            }
        }
        {
            Activity gcc = CsvLoader.GetRecordActivity(16);
            if (gcc.level <= MainRole.Instance.level)
            {
                if (data.jiguanmizhentimes_total < conf.JiGuanTimes)
                {
                    YingXiongShiLian = true;
                }
                if (gcc.week[(int)MainRole.Instance.GetServerCurTime().DayOfWeek] == 1)
                {
                    if (data.jiguanmizhentimes < conf.JiGuanTimes)
                    {
                        YingXiongShiLian = true;
                    }
                }
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Daily dungeon hint; the early return below also skips UpdateHint.
    /// </summary>
    void OnEvent_RICHANGFUBEN_DATA(GameEvent gevent, EventParameter param)
    {
        RiChang = false;
        MsgData_sRichangfubenData data = param.msgParameter as MsgData_sRichangfubenData;
        Activity rcfbInfo = CsvLoader.GetRecordActivity(3);
        if (MainRole.Instance.level < rcfbInfo.level)
        {
            return;
        }
        GlobalConfigure gc = CsvLoader.GetRecordGlobalConfigure(1);
        // Remaining runs are the config total minus those used. Example: 3 - 1 = 2 > 0, so the
        // hint shows.
        if (gc.richangfubentimes - data.times > 0)
        {
            RiChang = true;
        }
        UpdateHint();
    }
    void OnNetWangZheData(GameEvent ge, EventParameter paramter)
    {
        WangZheBaYe = false;
        MsgData_sWangzhebayeData data = paramter.msgParameter as MsgData_sWangzhebayeData;
        Activity wangZheBaYeInfo = CsvLoader.GetRecordActivity(4);
        if (MainRole.Instance.level < wangZheBaYeInfo.level)
        {
            return;
        }
        GlobalConfigure config = CsvMgr.GetGlobalConfig();
        // Attempts allowed are bought attempts plus config.wzbyTimes. Example: times 5, buytimes
        // 1, wzbyTimes 5 gives 5 < 6, so the hint shows.
        if (data.times < (data.buytimes + config.wzbyTimes))
        {
            WangZheBaYe = true;
        }
        UpdateHint();
    }
    void OnRequestFeastInfo(GameEvent ge, EventParameter paramter)
    {
        Feast = false;
        MsgData_sFeastInfo data = paramter.msgParameter as MsgData_sFeastInfo;
        // The hint shows only when state is 1 and haveeat is 0.
        if (data.state == 1)
        {
            if (data.haveeat == 0)
            {
                Feast = true;
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Sets Sign when a SignMonth record matches the reply's month and its signable day. A
    /// monthcansignday of 0 never matches.
    /// </summary>
    void OnRequestSignInfo(GameEvent ge, EventParameter paramter)
    {
        Sign = false;
        MsgData_sSignInfo data = paramter.msgParameter as MsgData_sSignInfo;
        CsvTable signMonth = CsvMgr.Instance.getTable("SignMonth");
        for (int i = 0; i < signMonth.Count; i++)
        {
            Configs.SignMonth record = signMonth.mList[i] as Configs.SignMonth;
            if (record.month == data.monthno && data.monthcansignday != 0 && data.monthcansignday == record.day)
            {
                Sign = true;
                break;
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Sets LevelPrize when a Levelprize record at or below the player's level is missing from the
    /// reply's level list.
    /// </summary>
    void OnRequestLevelPrizeInfo(GameEvent ge, EventParameter paramter)
    {
        LevelPrize = false;
        MsgData_sLevelPrizeList data = paramter.msgParameter as MsgData_sLevelPrizeList;

        CsvTable levelPrizeList = CsvMgr.Instance.getTable("Levelprize");
        Levelprize tempRecord;
        for (int i = 0; i < levelPrizeList.Count; i++)
        {
            tempRecord = levelPrizeList.mList[i] as Levelprize;

            // The loop stops at the first record above the player's level, so no later record is
            // examined.
            if (MainRole.Instance.level < tempRecord.level)
            {
                break;
            }
            // List.Find returns default(UInt16), which is 0, when nothing matches, so "== 0" means
            // this level is not in the list. Example: list {10, 20} and record level 30 gives 0,
            // so a prize is pending.
            if (data.level.Find(delegate(System.UInt16 value) { return value == tempRecord.level; }) == 0)
            {
                LevelPrize = true;
                break;
            }
        }
        UpdateHint();
    }

    /// <summary>
    /// Fund hint: isReserved4Status(0) holds, a Fund record's level is absent from the reply list
    /// (Find returns 0), and the player has reached that level.
    /// </summary>
    void OnFundLevelList(GameEvent ge, EventParameter paramter)
    {
        FundLevel = false;
        MsgData_sFundLevelList data = paramter.msgParameter as MsgData_sFundLevelList;

        CsvTable tempTable = CsvMgr.Instance.getTable("Fund");
        Fund tempRecord;
        for (int i = 0; i < tempTable.Count; i++)
        {
            tempRecord = tempTable.mList[i] as Fund;

            if (MainRole.Instance.isReserved4Status(0) &&
                data.level.Find(delegate(System.UInt16 value) { return value == tempRecord.level; }) == 0 &&
                MainRole.Instance.level >= tempRecord.level)
            {
                FundLevel = true;
                break;
            }
        }
        UpdateHint();
    }
    /// <summary>
    /// Recharged at least once and the first-recharge reward is not yet taken; FirstRecharge itself
    /// is not read by UpdateHint.
    /// </summary>
    void OnEventFirstRechargeAwardResult(GameEvent ge, EventParameter paramter)
    {
        FirstRecharge = false;
        if (!RechargeMgr.Instance.GetChouChongReward() && MainRole.Instance.totalrechargecount > 0)
        {
            FirstRecharge = true;
        }
        UpdateHint();
    }
    /// <summary>
    /// The recharge-related hints are read from other managers in UpdateHint, so this only
    /// refreshes.
    /// </summary>
    void OnRechargeList(GameEvent ge, EventParameter paramter)
    {
        UpdateHint();
    }

    /// <summary>
    /// A null message leaves SoloMatch unchanged and triggers no refresh.
    /// </summary>
    void onGetSoloMatchDataForRedHint(GameEvent ge, EventParameter parameter)
    {
        MsgData_sRealTimePK1v1Data data = parameter.msgParameter as MsgData_sRealTimePK1v1Data;
        if (data != null)
        {
            if (data.isopen != 0 && MainRole.Instance.level >= UIConfig.LVL_BiWu)
            {
                SoloMatch = true;
            }
            else
            {
                SoloMatch = false;
            }
            UpdateHint();
        }
    }

    /// <summary>
    /// Unlike the solo handler, this one does not call UpdateHint, so the new value shows on the
    /// next refresh from any path.
    /// </summary>
    void onGetTeamBossDataForRedHint(GameEvent ge, EventParameter parameter)
    {
        MsgData_sTeamBossData data = parameter.msgParameter as MsgData_sTeamBossData;
        if (data != null)
        {
            if (data.isopen != 0 && MainRole.Instance.level >= UIConfig.LVL_BiWu)
            {
                TeamBossMatch = true;
            }
            else
            {
                TeamBossMatch = false;
            }
        }
    }

    /// <summary>
    /// Girl is set when haremrob is positive and the harem unlock level is reached; there is no
    /// UpdateHint call here.
    /// </summary>
    void onGetGirlState(GameEvent ge, EventParameter parameter)
    {
        Girl = false;
        MsgData_sHaremStates msg = parameter.msgParameter as MsgData_sHaremStates;
        if (msg.haremrob > 0 && MainRole.Instance.level >= CsvLoader.GetRecordUnlockUIConfig(1).LVL_HaremLove)
        {
            Girl = true;
        }
    }

    /// <summary>
    /// Only state 0 updates the flag. The hint shows when no date is stored under "id:{actorid}" in
    /// PlayerPrefs or the stored date differs from today's local date, so it stays on until today's
    /// date is saved under that key.
    /// </summary>
    void onGetRechargeBackInfo(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanbaoReturnInfo msg = parameter.msgParameter as MsgData_sYuanbaoReturnInfo;
        if (msg.state == 0)//活动开启
        {
            string strDate = DateTime.Now.ToString("yyyy-MM-dd");
            string strLastEnterDate = UnityEngine.PlayerPrefs.GetString(string.Format("id:{0}", MainRole.Instance.actorid));
            if (string.IsNullOrEmpty(strLastEnterDate))
            {
                RechargeBack = true;
            }else
            {
                RechargeBack = !strDate.Equals(strLastEnterDate);
            }
            UpdateHint();
        }
    }

    /// <summary>
    /// The VIP mall hints come from OperationalActivityMgr in UpdateHint, so this only refreshes.
    /// </summary>
    void onGetVIPMallInfo(GameEvent ge, EventParameter parameter)
    {
        UpdateHint();
    }

    /// <summary>
    /// The flag is cleared first. Only a non-null message with state 0 sets it and refreshes;
    /// otherwise the cleared value waits for the next UpdateHint.
    /// </summary>
    void OnConquerState(GameEvent ge, EventParameter parameter)
    {
        MsgData_sBushidoState data = parameter.msgParameter as MsgData_sBushidoState;
        ConquerState = false;
        if (data != null && data.state == 0)
        {
            ConquerState = true;
            UpdateHint();
        }
    }
}
