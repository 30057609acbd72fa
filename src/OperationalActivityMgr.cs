/*
 * Keeps the client-side state for a group of operational events. Each event is fed by server
 * messages and read back by UI code as hint flags, counts and remaining-time text. RegisterNetMsg
 * must run first: it subscribes the handlers on CoreEntry.gEventMgr and loads the store and
 * description tables. Each handler casts msgParameter to its message type and replaces the stored
 * field. Server time windows arrive through OnRetActivityOnOffCfg and are grouped by activity
 * type; GetActivityCfg and GetAcitiveId pick the window that contains the current server time, and
 * many hint checks filter their config rows by that id. Claim and eligibility states are mostly
 * bit masks tested by shifting, alongside CSV tables read through CsvMgr and "new" markers
 * persisted in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RENNOTIA;
using Configs;
using UnityEngine;
/// <summary>
/// Holds one shared set of activity state reached through Instance; every handler and query below
/// reads or writes the same fields.
/// </summary>
public class OperationalActivityMgr
{

    #region 字段

    /// <summary>
    /// Backing field for Instance; it stays null until the first access creates it.
    /// </summary>
    private static OperationalActivityMgr sInstance;

    public RENNOTIA.MsgData_sFeastInfo m_FeastInfo;
    public RENNOTIA.MsgData_sRetSingleRechargeInfo m_RechargeInfo;
    /// <summary>
    /// Weekly sign-in snapshot; GetWeekSignHint compares its weeksignedday with weekcansignday.
    /// </summary>
    public RENNOTIA.MsgData_sSignInfo m_SignInfo; 
    /// <summary>
    /// Its level list grows locally in OnGetLevelPrizeResult, so GetLevelPrizeHint can drop a
    /// claimed level without a fresh list from the server.
    /// </summary>
    public RENNOTIA.MsgData_sLevelPrizeList m_LevelPrizeList;
    /// <summary>
    /// Fund levels whose presence in the list suppresses the fund claim hint in
    /// GetSingInFoundLinquHint.
    /// </summary>
    public RENNOTIA.MsgData_sFundLevelList m_FundLevelLevel;
    public RENNOTIA.MsgData_sRechargeList m_RechargeList;
    /// <summary>
    /// Power ranking snapshot; its state bits are read as bit 0 rank reward claimed, bit 1 power
    /// reward claimed and bit 3 power reward claimable, and OnPowerPankPrize sets bits 0 and 1
    /// locally.
    /// </summary>
    public RENNOTIA.MsgData_sRetPowerRankInfo m_powerRanInfo;
    /// <summary>
    /// Total fund snapshot; total is compared with FundTotalPrize.count and state holds one claimed
    /// bit per prize id.
    /// </summary>
    public RENNOTIA.MsgData_sRetTotalFundInfo m_FoundInfo;
    RENNOTIA.MsgData_sRetVipPrizeInfo m_vipPrizeInfo;
    RENNOTIA.MsgData_sRetVipPrizeGetState m_vipPrizeGetState;
    /// <summary>
    /// Filled by onGetVIPMallInfo when the message's shoptype is 1.
    /// </summary>
    public RENNOTIA.MsgData_sSendWeekDayInfo m_VipDayMallInfo;
    /// <summary>
    /// Filled by onGetVIPMallInfo when the message's shoptype is 0.
    /// </summary>
    public RENNOTIA.MsgData_sSendWeekDayInfo m_VipWeekMallInfo;
    /// <summary>
    /// Per-task flag bytes, read 1-based through DAFlag.
    /// </summary>
    private List<byte> m_DAFlag;
    /// <summary>
    /// Per-task award bytes, read 1-based through DAAward and replaced after a successful award
    /// message.
    /// </summary>
    private List<byte> m_DAAward;
    /// <summary>
    /// Finish counts indexed by DateTask.ntype minus one; onGetDominateAssitUpdate writes into it
    /// in place.
    /// </summary>
    private List<uint> m_DAFinishList;
    /// <summary>
    /// Set only by IsDAOpen, so GetDATime returns default DateTime values until IsDAOpen has run
    /// once.
    /// </summary>
    private DateTime m_OpenTime;
    private DateTime m_CloseTime;
    public RENNOTIA.MsgData_sGodCardBoxInfo mBoxData;//神将宝箱面板信息
    public RENNOTIA.MsgData_sDianJiangTaiInfo mAcitiveCardData;//点将台面板信息
    public Store m_9store;  //神将宝箱购买商品配置
    /// <summary>
    /// Purchase count for m_9store, reset by LoadStoreCfg, overwritten by store list messages and
    /// increased by successful buys.
    /// </summary>
    public uint m_9BuyTimes;  //每日购买次数

    public RENNOTIA.MsgData_sZCJBInfo m_zcjbInfo; //招财进宝第一次

    public RENNOTIA.MsgData_sTongYongLoginRet m_tongyonglogin;
    public RENNOTIA.MsgData_sTongYongTaskRet m_tongyongTaskInfo;
    public RENNOTIA.MsgData_sTongYongItemRet m_tongyongItemInfo;
    public RENNOTIA.MsgData_sJieRiLoginRet m_jieRiLoginInfo;
    public RENNOTIA.MsgData_sJieRiTaskRet m_jieRitaskInfo;
    public RENNOTIA.MsgData_sJieRiItemRet m_JieRiItemInfo;
    public RENNOTIA.MsgData_sJieRiRechargeRet m_JieRiRechargeInfo;

    public RENNOTIA.MsgData_sRetDailyRechargeInfo m_DailyRechargeInfo;

    public RENNOTIA.MsgData_sRetActivityOnOffCfg m_OnOffCfg;
    public RENNOTIA.MsgData_sGodCardBoxCfg m_GodCardBoxCfg;
    public RENNOTIA.MsgData_sPointSetCfg m_PointSetCfg;
    public RENNOTIA.MsgData_sSingleRechargeCfg m_SingleRechargeCfg;
    public RENNOTIA.MsgData_sTotalRechargeCfg m_TotalRechargeCfg;
    public RENNOTIA.MsgData_sDengluPrizeCfg m_DengluPrizeCfg;
    public RENNOTIA.MsgData_sActivityTaskCfg m_ActivetyTaskCfg;
    public RENNOTIA.MsgData_sDailyTotalRechargeCfg m_DailyTotalRechargeCfg;
    /// <summary>
    /// Captured once, when this instance is built; GetAcitiveCardMainHint measures elapsed seconds
    /// from it against the card data's FirstTime and SecondTime.
    /// </summary>
    public DateTime mDatetime = DateTime.Now;
    /// <summary>
    /// Activity time windows keyed by activity type, rebuilt from scratch by each
    /// OnRetActivityOnOffCfg; the keys are compared with EnActivityType values.
    /// </summary>
    public Dictionary<int, List<OActivityOnOffCfg>> m_AcitiviyOnOffCfg = new Dictionary<int, List<OActivityOnOffCfg>>();

    /// <summary>
    /// OperationalDesc rows grouped by activitytype in table order; GetOperationDescStr and
    /// GetOperationGotoStr treat the first row of a group as the default.
    /// </summary>
    public Dictionary<int, List<OperationalDesc>> m_OperationalDescCfg = new Dictionary<int, List<OperationalDesc>>();

    #endregion

    #region 属性

    /// <summary>
    /// Lazily creates the single instance on first read and returns the same object afterwards.
    /// </summary>
    public static OperationalActivityMgr Instance {
        get {
            if (sInstance == null) {
                sInstance = new OperationalActivityMgr();
            }
            return sInstance;
        }
    }

    #endregion

    #region 方法

    /// <summary>
    /// Subscribes every server-message handler, then loads the two local tables; the hint and query
    /// methods return empty or false results until the matching messages have been received.
    /// </summary>
    public void RegisterNetMsg()
    {
        // A recharge success triggers a fresh festival recharge request, so GetJieRiRechargeHint
        // sees updated totals once OnRetJieRiRecharge stores the reply.
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RECHARGE_SUCCESS, OnEventRechargeSuccess);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FEAST_INFO, OnRequestFeastInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FEAST_TAKE, OnGetFeast);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_SIGN_INFO, OnRequestSignInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_LEVEL_PRIZE_LIST, OnRequestLevelPrizeInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, OnGetLevelPrizeResult);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FUND_LEVEL_LIST, OnFundLevelList);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RECHARGE_LIST, OnRechargeList);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, OnSingleRechargeResult);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_POWER_RANK, OnPowerRank);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_POWER_RANK_PRIZE, OnPowerPankPrize);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_TOTAL_FUND_INFO, OnTotalFundInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_TOTAL_FUND_PRIZE, OnTotalFundPrize);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIP_PRIZE_INFO, OnVipPrizeInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIP_PRIZE_GET_STATE, OnPrizeGetState);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GET_VIP_PRIZE, OnGetVipPrize);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_VIPMALL_INFO, onGetVIPMallInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DOMINATEASSIT_INFO, onGetDominateAssitInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DOMINATEASSIT_AWARD, onGetDominateAssitAward);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, onGetDominateAssitUpdate);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GODCARDBOXINFO, onRetGodCardBoxInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDBOXOPEN, onRetGodCardBoxOpen);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDPRIZE, onRetGetGodCardPrize);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DIANJIANGTAIINFO, onRetDianJiangTaiInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DIANJIANGRET, onRetDianJiangResult);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GETPROGRESSREWARDRET, onRetDianJiangProgressReward);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BUYDIANJIANGGIFTRET, onRetBuyDianJiangGift);
        //商城信息
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_STORE_ITEMLIST, OnGetMallItemList);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_STORE_BUYITEM, OnBuyItem);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_ZCJBINFO, OnZCJBInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_ZCJBAWARD, OnBuyZcjbAward);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETTONGYONGLOGIN, OnRetTongYongLogin);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGETTONGYONGLOGINREWARD, OnRetGetTongYongLoginReward);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETTONGYONGTASK, OnRetTongYongTask);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGETTONGYONGTASKREWARD, OnRetGetTongYongTaskReward);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETTONGYONGITEM, OnRetTongYongItem);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETBUYTONGYONGITEM, OnRetBuyTongYongItem);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETJIERILOGIN, OnRetJieRiLogin);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGETJIERILOGINREWARD, OnRetGetJieRiLoginReward);
        
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETJIERITASK, OnRetJieRiTask);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGETJIERITASKREWARD, OnRetGetJieRiTaskReward);
        
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETJIERIITEM, OnRetJieRiItem);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETBUYJIERIITEM, OnRetBuyJieRiItem);
        
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETJIERIRECHARGE, OnRetJieRiRecharge);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGETJIERIRECHARGEREWARD, OnRetGetJieRiRechargeReward);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DAILYRECHAREINFO, OnRetDailyRechargeInfo);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DAILYRECHARGEPRIZER_RESULT, OnRetDailyRechargeGetPrizeResult);

        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETACTIVITYONOFFCFG, OnRetActivityOnOffCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETGODCARDBOXCFG, OnRetGodCardBoxCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_RETPOINTSETCFG, OnRetpointSetCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_SINGLERECHARGECFG, OnRetSingleRechargeCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_TOTALRECHARGECFG, OnRetTotalRechargeCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DENGLUPRIZECFG, OnRetDengluPrizeCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_TONGYONGTASKCFG, OnRetTongyongTaskCfg);
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DAILYTOTALRECHARGECFG, OnRetDailyTotalRechargeCfg);

        // Resolves m_9store and zeroes its purchase counter before any store message can be
        // matched against that item id.
        LoadStoreCfg();

        // Appends rows to the description groups without clearing them first, so a second call
        // would add every row twice.
        LoadOperationDescCfg();
    }

    /// <summary>
    /// 充值成功事件
    /// </summary>
    public void OnEventRechargeSuccess(RENNOTIA.GameEvent ge, EventParameter paramter) {
        // The reply arrives as GE_MSG_RETJIERIRECHARGE and is stored by OnRetJieRiRecharge.
        RENNOTIA.NetLogicGame.Instance.SendReqJieRiRecharge();
    }


    private void OnRequestFeastInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the whole snapshot; GetFeastHint reads state and haveeat from it.
        this.m_FeastInfo = (RENNOTIA.MsgData_sFeastInfo)paramter.msgParameter;
    }
    private void OnGetFeast(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
    }

    /// <summary>
    /// 是否有吃酒红点提示
    /// </summary>
    /// <returns></returns>
    public bool GetFeastHint()
    {
        bool isHint = false;

        // No feast data yet means no hint.
        if (this.m_FeastInfo == null)
        {
            return false;
        }

        // The hint shows only when state is 1 and haveeat is 0; any other combination clears it.
        if (this.m_FeastInfo.state == 1 && this.m_FeastInfo.haveeat == 0)
        {
            isHint = true;
        }
        else
        {
            isHint = false;
        }

        return isHint;
    }

    /// <summary>
    /// 单笔充值礼包是否可领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool SingleRechargeGetFlag(int id, int type = 1)
    {
        // Rows of type 2 all map to bit 31 whatever index the caller passes, so they share one
        // eligibility bit.
        if (type == 2) id = 31;

        if (this.m_RechargeInfo == null)
        {
            return false;
        }
        // Tests bit id of the condition mask; for example condition 5 (binary 101) gives true for
        // id 0 and id 2 and false for id 1.
        if ( ( 1 & (this.m_RechargeInfo.condition >> id)) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 单笔充值礼包是否已经领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool SingleRechargeGetAward(int id, int type = 1)
    {
        // The same type 2 mapping keeps this claimed check on the same bit as
        // SingleRechargeGetFlag.
        if (type == 2) id = 31;
        if (this.m_RechargeInfo == null)
        {
            return false;
        }
        // Bit id of state marks the gift as already claimed; for example state 4 (binary 100)
        // reports only id 2 as claimed.
        if ((1 & (this.m_RechargeInfo.state >> id)) > 0) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the id of the single recharge window that is open now, or -1 when none is.
    /// </summary>
    public int GetSingleRechargeActivityId() {
        return GetAcitiveId((int)EnActivityType.m_DayRechargePanel);
    }
    /// <summary>
    /// Shows a hint when any config row of the currently open single recharge window is eligible
    /// and not yet claimed.
    /// </summary>
    public bool GetSingleRechargeHint() {

        int actiiveID = GetSingleRechargeActivityId ();
        // With no open window there are no rows to match, so no hint.
        if (actiiveID == -1) {
            return false;
        }
        if (m_SingleRechargeCfg == null) {
            return false;
        }
        if (m_SingleRechargeCfg.pointset == null) {
            return false;
        }

        // Rows of other activity ids are skipped so that only the open window's gifts count.
        for (int i = 0; i < m_SingleRechargeCfg.pointset.Count; i++) {
            var cfg = m_SingleRechargeCfg.pointset[i];
            if (cfg == null) {
                continue;
            }
            if (cfg.activityid != actiiveID) {
                continue;
            }

            // Config index is 1-based while the masks are 0-based, so index 3 tests bit 2 of both
            // condition and state.
            bool isflag = Instance.SingleRechargeGetFlag((int)(cfg.index-1), (int)cfg.type);
            bool isaward = Instance.SingleRechargeGetAward((int)(cfg.index - 1), (int)cfg.type);
            if (isflag && !isaward) {
                return true;
            }
        }

        return false;
    }

    private void OnRequestSignInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the sign-in snapshot read by GetWeekSignHint.
        this.m_SignInfo = (RENNOTIA.MsgData_sSignInfo)paramter.msgParameter;
    }

    /// <summary>
    /// 是否有每周签到提示
    /// </summary>
    /// <returns></returns>
    public bool GetWeekSignHint()
    {
        bool isHint = false;

        if (this.m_SignInfo == null)
        {
            return isHint;
        }

        // For example, 2 days signed with 3 signable days gives a hint; equal counts give none.
        if (this.m_SignInfo.weeksignedday < this.m_SignInfo.weekcansignday)
        {
            isHint = true;
        }

        return isHint;
    }

    private void OnRequestLevelPrizeInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the level prize list, whose level entries are the levels already claimed.
        this.m_LevelPrizeList = (RENNOTIA.MsgData_sLevelPrizeList)paramter.msgParameter;
    }

    /// <summary>
    /// Records a successful level prize claim locally so the hint clears without a new list from
    /// the server.
    /// </summary>
    public void OnGetLevelPrizeResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        if (paramter == null) return;
        if (paramter.msgParameter == null) return;
        RENNOTIA.MsgData_sLevelPrize data = (RENNOTIA.MsgData_sLevelPrize)paramter.msgParameter;
        // A result of 1 leaves the list untouched.
        if (data.result == 1) return;
        // Assumes OnRequestLevelPrizeInfo has already stored m_LevelPrizeList.
        Instance.m_LevelPrizeList.level.Add(data.level);
    }

    /// <summary>
    /// 是否有等级奖励提示
    /// </summary>
    /// <returns></returns>
    public bool GetLevelPrizeHint()
    {
        bool isHint = false;
        if (this.m_LevelPrizeList == null)
        {
            return isHint;
        }

        CsvTable table = CsvMgr.Instance.getTable("Levelprize");
        if (table == null)
        {
            return isHint;
        }

        for (int i = 0; i < table.Count; i++)
        {
            Configs.Levelprize tempRecord = table.mList[i] as Configs.Levelprize;
            if (tempRecord == null)
            {
                continue;
            }

            // The break assumes the table rows are in ascending level order, so no later row can
            // be within reach.
            if (MainRole.Instance.level < tempRecord.level)
            {
                break;
            }

            // List<ushort>.Find returns 0 when nothing matches, so a result of 0 means this level
            // is not claimed yet.
            if (this.m_LevelPrizeList != null && this.m_LevelPrizeList.level.Find(
                delegate(ushort value)
                {
                    return value == tempRecord.level;
                }
                ) == 0)
            {
                isHint = true;
                break;
            }
        }
        return isHint;
    }


    private void OnFundLevelList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        this.m_FundLevelLevel = (RENNOTIA.MsgData_sFundLevelList)paramter.msgParameter;
    }

    /// <summary>
    /// 是否有现金回馈领取红点
    /// </summary>
    /// <returns></returns>
    public bool GetSingInFoundLinquHint()
    {
        bool isHint = false;
	
        CsvTable table = CsvMgr.Instance.getTable("Fund");

        for (int i = 0; i < table.Count; i++)
        {
            Configs.Fund tempRecord = table.mList[i] as Configs.Fund;
            // Find returns a non-zero level when the row's level is in the list; only an absent
            // level sets the hint.
            if (Instance.m_FundLevelLevel != null && Instance.m_FundLevelLevel.level.Find(
                delegate(ushort value)
                {
                    return value == tempRecord.level;
                }
                ) != 0)
            {
                
            }
            else
            {
                isHint = true;
            }

            // Reaching the level and holding reserved status bit 0 are both required; if either
            // fails, the flag set above is cleared again.
            if (MainRole.Instance.level < tempRecord.level || !MainRole.Instance.isReserved4Status(0))
            {
                isHint = false;
            }

            // Returns at the first row that passes all checks; otherwise the flag from the last
            // row, which is false, is returned.
            if (isHint)
            {
                return isHint;
            }
        }
        return isHint;
    }

    /// <summary>
    /// 是否有现金回馈红点提示
    /// </summary>
    /// <returns></returns>
    public bool GetSingInFoundHint()
    {

        if (MainRole.Instance.isReserved4Status(0))
        {
            return false;
        }

        // Requires VIP level 2 or higher.
        if (MainRole.Instance.viplevel < 2)
        {
            return false;
        }

        Configs.GlobalConfigure sysConfig = CsvMgr.GetGlobalConfig();
        // The role must hold at least openServerFund yuanbao; for example, a price of 1000 with
        // 999 held gives no hint.
        if (sysConfig.openServerFund > MainRole.Instance.yuanbao)
        {
            return false;
        }
        return true;
    }

    private void OnRechargeList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the total recharge snapshot; value is the recharged amount and state holds one
        // claimed bit per tier index.
        this.m_RechargeList = (RENNOTIA.MsgData_sRechargeList)paramter.msgParameter;
    }

    /// <summary>
    /// 是否有充值回馈提示
    /// </summary>
    /// <returns></returns>
    public bool GetRecharegeHint()
    {
        bool isHint = false;
        if (m_RechargeList == null) {
            return isHint;
        }

        int actiiveID = GetAcitiveId ((int)EnActivityType.m_SignInRechargePanel);
        if (actiiveID == -1) {
            return isHint;
        }
        if (m_TotalRechargeCfg == null) {
            return isHint;
        }
        if (m_TotalRechargeCfg.pointset == null) {
            return isHint;
        }

        for (int i = 0; i < m_TotalRechargeCfg.pointset.Count; i++) {
            var cfg = m_TotalRechargeCfg.pointset [i];
            if (cfg == null) {
                continue;
            }
            if (cfg.activityid != actiiveID) {
                continue;
            }

            // isAwardStatus treats index as 1-based, so tier 1 checks bit 0 of state.
            var isAward = isAwardStatus (m_RechargeList.state, (int)cfg.index);

            // For example, value 500 meets a tier of 300 that is unclaimed, while a tier of 600 is
            // not yet met.
            if (m_RechargeList.value >= cfg.totalyuanbao && !isAward) {
                isHint = true;
                break;
            }
        }

        return isHint;
    }

    private void OnSingleRechargeInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the single recharge snapshot whose condition and state masks feed
        // SingleRechargeGetFlag and SingleRechargeGetAward.
        this.m_RechargeInfo = (RENNOTIA.MsgData_sRetSingleRechargeInfo)paramter.msgParameter;
    }
    private void OnSingleRechargeResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sRetSingleRechargePrize data = (RENNOTIA.MsgData_sRetSingleRechargePrize)paramter.msgParameter;
    }

    /// <summary>
    /// 通过名次取得排行信息
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public RENNOTIA.MsgData_stPowerRankInfo GetPowerRank(int rank)
    {
        if (this.m_powerRanInfo == null)
        {
            return null;
        }

        // Returns the first ranking entry with this rank, or null when there is no such entry.
        return this.m_powerRanInfo.items.Find(
            delegate(RENNOTIA.MsgData_stPowerRankInfo s)
            {
                return s.rank == rank;
            }
            );
    }

    /// <summary>
    /// 取得自己的排名 0为没有上榜
    /// </summary>
    /// <param name="actorid"></param>
    /// <returns></returns>
    public int GetSelfRank(int actorid)
    {
        if (this.m_powerRanInfo == null)
        {
            return 0;
        }

        RENNOTIA.MsgData_stPowerRankInfo prw = this.m_powerRanInfo.items.Find(
            delegate(RENNOTIA.MsgData_stPowerRankInfo s)
            {
                return s.actorid == actorid;
            }
            );

        if (prw == null)
        {
            return 0;
        }

        return prw.rank;
    }


    /// <summary>
    ///  排名奖励是否已经领取
    /// </summary>
    /// <returns></returns>
    public bool GetRankAward()
    {
        if (this.m_powerRanInfo == null)
        {
            return false;
        }

        // Bit 0 of state marks the rank reward as claimed.
        if ((1 & this.m_powerRanInfo.state) > 0)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    ///  战力奖励是否已经领取
    /// </summary>
    /// <returns></returns>
    public bool GetPowerAward()
    {
        if (this.m_powerRanInfo == null)
        {
            return false;
        }

        // Shift binds tighter than &, so this tests bit 1, the power reward claimed bit.
        if ((1 & this.m_powerRanInfo.state >> 1) > 0)
        {
            return true;
        }

        return false;
    }

    public bool GetCanPowerAward() {
        if (this.m_powerRanInfo == null)
        {
            return false;
        }

        // Bit 3 marks the power reward as claimable.
        if ((1 & this.m_powerRanInfo.state >> 3) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否存在战力排行红点提钮
    /// </summary>
    /// <returns></returns>
    public bool GetPowerRankHint()
    {

        int openserverday = Instance.GetOpenServerDay();
        if (openserverday >= 1 && openserverday <= Instance.powerrankclose)
        {

            // A claimable and unclaimed power reward is enough for the hint before any rank row is
            // checked.
            bool canPowerAward = Instance.GetCanPowerAward();
            bool powerAward = Instance.GetPowerAward();
            if(canPowerAward && !powerAward)
            {
                return true;
            }

            // Each PowerRank row is a rank tier defined by its start value; the role's own rank
            // decides whether a tier applies.
            CsvTable table = CsvMgr.Instance.getTable("PowerRank");
            for (int i = 0; i < table.Count; i++)
            {
                Configs.PowerRank tempRecord = table.mList[i] as Configs.PowerRank;
                if (tempRecord == null)
                {
                    continue;
                }

                bool isAward = false;

                bool rankaward = Instance.GetRankAward();
                int rank = Instance.GetSelfRank(MainRole.Instance.actorid);
                // Tiers starting below 3 apply only to that exact rank, so start 1 matches rank 1
                // only.
                if (tempRecord.start < 3 && tempRecord.start == rank)
                {
                    isAward = true;
                }

                // The tier starting at 3 covers every rank from 3 upward; rank 0 means unlisted
                // and never reaches it.
                if (tempRecord.start == 3 && rank >= 3)
                {
                    isAward = true;
                }

                // Any applicable tier with the rank reward still unclaimed gives the hint.
                if (isAward && !rankaward)
                {
                    return true;
                }

               
            }
        }

        return false;
    }

    private void OnPowerRank(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the ranking snapshot, including the state bits that OnPowerPankPrize later sets
        // locally.
        this.m_powerRanInfo = (RENNOTIA.MsgData_sRetPowerRankInfo)paramter.msgParameter;
    }

    private void OnPowerPankPrize(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sRetPowerRankPrize data = (RENNOTIA.MsgData_sRetPowerRankPrize)paramter.msgParameter;
        // Only a result other than 1 updates the local state, and only when a snapshot already
        // exists.
        if (data.result == 1) return;
        if (this.m_powerRanInfo == null)
        {
            return;
        }

        //排名奖励
        if (data.type == 1)
        {
            // Type 1 sets bit 0 (rank reward claimed); any other type sets bit 1 (power reward
            // claimed).
            this.m_powerRanInfo.state |= 1;
        }
        else//战力奖状
        {
            this.m_powerRanInfo.state |= (1 << 1);
        }
    }

    /// <summary>
    /// 总开服基金是否存在红点
    /// </summary>
    /// <returns></returns>
    public bool GetTotalFundHint()
    {
        CsvTable table = CsvMgr.Instance.getTable("FundTotalPrize");
        for (int i = 0; i < table.Count; i++)
        {
            Configs.FundTotalPrize tempRecord = table.mList[i] as Configs.FundTotalPrize;
            if (tempRecord == null)
            {
                continue;
            }

            bool flag = Instance.FundFlag(tempRecord.id);
            // The claimed mask is 0-based while record ids start higher, so id 1 reads bit 0.
            bool award = Instance.FundAward(tempRecord.id-1);

            if (flag && !award)
            {
                return true;
            }

        }

        return false;
    }

    public bool FundFlag(int id)
    {
        if (this.m_FoundInfo == null)
        {
            return false;
        }

        // The threshold comes from the record's count; an unknown id counts as not reached.
        Configs.FundTotalPrize fund = Configs.CsvLoader.GetRecordFundTotalPrize(id);

        if (fund == null)
        {
            return false;
        }

        // For example, a total of 50 reaches a row with count 50 but not one with count 51.
        if (this.m_FoundInfo.total >= fund.count)
        {
            return true;
        }

        return false;
    }

    public bool FundAward(int id)
    {
        if (this.m_FoundInfo == null)
        {
            return false;
        }

        // Tests bit id of the claimed mask; state 3 reports ids 0 and 1 as claimed.
        if ((1 & (this.m_FoundInfo.state >> id)) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the fund total, or 0 before any fund message arrives.
    /// </summary>
    public uint GetFundCount()
    {
        if (this.m_FoundInfo == null)
        {
            return 0;
        }

        return this.m_FoundInfo.total;
    }

    private void OnTotalFundInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the fund snapshot used by FundFlag, FundAward and GetFundCount.
        this.m_FoundInfo = (RENNOTIA.MsgData_sRetTotalFundInfo)paramter.msgParameter;
    }
    private void OnTotalFundPrize(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sRetTotalFundPrize data = (RENNOTIA.MsgData_sRetTotalFundPrize)paramter.msgParameter;

    }

    /// <summary>
    /// vip专享奖励是否有红点提示
    /// </summary>
    /// <returns></returns>
    public bool GetVipPrizeHint()
    {

        int openserverday = Instance.GetOpenServerDay();
        if (openserverday >= 1 && openserverday <= VipPrizeclose)
        {
            CsvTable table = CsvMgr.Instance.getTable("VipPrize");
            // Start and end of the scan come from config: the VipPrize global value and the number
            // of rows in the VIP table, the end being exclusive.
            int level = Instance.GetVipPrizeLevel();
            int maxlevel = CsvMgr.Instance.getTable("VIP").mIntMap.Count;
            for (int vipLevel = level; vipLevel < maxlevel; vipLevel++)
            {
                // info is the first server entry at or above this level that still has an
                // unclaimed bit; state is that actor's claim record for the level, which may not
                // exist.
                MsgData_stVipInfo info = Instance.GetCanGetPrizeInfo(vipLevel);
                MsgData_stGetVipPrizeState state = null;
                if (info != null)
                { 
                    state = Instance.GetCanGetPrizeState(info.actorid, vipLevel);
                }
                for (int i = 0; i < table.mList.Count; i++)
                {
                    Configs.VipPrize tempRecord = table.mList[i] as Configs.VipPrize;
                    if (tempRecord == null)
                    {
                        continue;
                    }
                    bool p_flag = false;        //是否可领
                    bool p_get = false;         //是否已领
                    // A row needs the role's VIP level to reach it and a qualifying entry to
                    // exist.
                    if (tempRecord.viplevel <= MainRole.Instance.viplevel && info != null)
                    {
                        // Without a claim record every eligible row counts as claimable.
                        if (state == null)
                        {
                            p_flag = true;
                        }
                        else
                        {
                            // Row VIP level v maps to bit v-1, so VIP 3 reads bit 2; a clear bit
                            // means the row is claimable.
                            if (!Instance.GetP(state.state, tempRecord.viplevel - 1))
                            {
                                p_flag = true;
                            }
                            else
                            {
                                p_get = true;
                            }
                        }
                        
                    }

                    // p_get is set only when p_flag stays false, so this returns on the first
                    // claimable row.
                    if (p_flag && !p_get)
                    {
                        return true;
                    }

                }

            }

        }



        return false;
    }

    /// <summary>
    /// 获取vip大奖领取等级
    /// </summary>
    /// <returns></returns>
    public int GetVipPrizeLevel()
    {

        // The starting value is always replaced by the VipPrize global config value.
        int level = 12;

        level = CsvMgr.GetGlobalConfig().VipPrize;

        return level;

    }

    /// <summary>
    /// Returns the first VIP info entry at or above the level that still has something to claim for
    /// the role, or null.
    /// </summary>
    public MsgData_stVipInfo GetCanGetPrizeInfo(int level)
    {
        if (m_vipPrizeInfo == null)
        {
            return null;
        }

        // The claim bit scan below is bounded by the VipPrize row count, with 1 used when the
        // table is absent.
        int maxviplevel = 1;
        var table = CsvMgr.Instance.getTable("VipPrize");
        if (table != null)
        {
            maxviplevel = table.mList.Count;
        }

        var infos = m_vipPrizeInfo.items.FindAll(delegate(MsgData_stVipInfo v)
        {
            if (v.viplevel >= level)
            {
                //没有状态也行
                if (m_vipPrizeGetState == null)
                {
                    // With no claim data at all, every entry at or above the level qualifies.
                    return true;
                }

                MsgData_stGetVipPrizeState state = m_vipPrizeGetState.items.Find(delegate(MsgData_stGetVipPrizeState s)
                {
                    // Claim records are matched by actor and by the queried level, not by the
                    // entry's own VIP level.
                    return s.actorid == v.actorid && s.level == level;
                });

                if (state == null)
                {
                    return true;
                }

                // Checks bits 0 up to the smaller of the row count and the role's VIP level; for
                // example VIP 3 with state 3 (binary 011) finds bit 2 clear and keeps the entry.
                for (int k = 0; k < maxviplevel && MainRole.Instance.viplevel >= k + 1; k++)
                {
                    if (!GetP(state.state, k))
                    {
                        return true;
                    }
                }
            }

            return false;
        });

        if (infos == null)
        {
            return null;
        }

        if (infos.Count < 1)
        {
            return null;
        }


        // List order decides which entry is returned when several qualify.
        return infos[0];
    }

    /// <summary>
    /// Looks up the claim record for this actor and level, or returns null when no claim data or no
    /// record exists.
    /// </summary>
    public MsgData_stGetVipPrizeState GetCanGetPrizeState(int actorid,int viplevel)
    {
        if (m_vipPrizeGetState == null)
        {
            return null;
        }

        MsgData_stGetVipPrizeState state = m_vipPrizeGetState.items.Find(delegate(MsgData_stGetVipPrizeState s)
        {
            return s.actorid == actorid && s.level == viplevel;
        });

        return state;
    }

    /// <summary>
    /// Tests bit id of state; a negative state or id returns false, so an int with bit 31 set never
    /// reports any bit.
    /// </summary>
    public bool GetP(int state, int id)
    {
        if (state < 0 || id < 0)
        {
            return false;
        }

        if ((1 & (state >> id)) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts the same entries that GetCanGetPrizeInfo would choose from, using the same filter.
    /// </summary>
    public int GetCanGetPrizeCount(int level)
    {

        if (m_vipPrizeInfo == null)
        {
            return 0;
        }

        int count = 0;

         CsvTable table = CsvMgr.Instance.getTable("VipPrize");
         int maxviplevel = 1;
         if (table != null)
         {
             maxviplevel = table.mList.Count;
         }
        var infos = m_vipPrizeInfo.items.FindAll(delegate(MsgData_stVipInfo v)
        {
            if (v.viplevel >= level)
            {
                //没有状态也行
                if (m_vipPrizeGetState == null)
                {
                    return true;
                }

                MsgData_stGetVipPrizeState state = m_vipPrizeGetState.items.Find(delegate(MsgData_stGetVipPrizeState s)
                {
                    return s.actorid == v.actorid && s.level == level;
                });

                if (state == null)
                {
                    return true;
                }

                // Same bound as in GetCanGetPrizeInfo: up to the VipPrize row count and only
                // levels the role's VIP level covers.
                for (int i = 0;i < maxviplevel && MainRole.Instance.viplevel >= i + 1; i++ )
                {
                    if (!GetP(state.state, i))
                    {
                        return true;
                    }
                }

             
            }

            return false;

        });

        if (infos != null)
        {
            count = infos.Count;
        }

        return count;
    }

    private void OnVipPrizeInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the VIP prize list whose items are filtered by GetCanGetPrizeInfo and
        // GetCanGetPrizeCount.
        this.m_vipPrizeInfo = (RENNOTIA.MsgData_sRetVipPrizeInfo)paramter.msgParameter;
    }
    private void OnPrizeGetState(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Replaces the claim records; OnGetVipPrize later adds to or updates them in place.
        this.m_vipPrizeGetState = (RENNOTIA.MsgData_sRetVipPrizeGetState)paramter.msgParameter;

    }
    private void OnGetVipPrize(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Applies a successful claim to the local claim records so the hints update before the
        // server resends them.
        RENNOTIA.MsgData_sRetGetVipPrize data = (RENNOTIA.MsgData_sRetGetVipPrize)paramter.msgParameter;

        // Any non-zero result leaves the records unchanged, as does having no records yet.
        if (data.result != 0)
        {
            return;
        }

        if (m_vipPrizeGetState == null)
        {
            return;
        }

        // Records are keyed by the role id and the VIP level from the reply.
        MsgData_stGetVipPrizeState state = this.m_vipPrizeGetState.items.Find(delegate(MsgData_stGetVipPrizeState s)
        {
            return s.actorid == (int)data.roleid && s.level == data.viplevel;
        });

        if (state == null)
        {
            // A first claim for this actor and level adds a new record carrying the state mask
            // from the reply.
            MsgData_stGetVipPrizeState tstate = new MsgData_stGetVipPrizeState();
            tstate.actorid = (int)data.roleid;
            tstate.level = (sbyte)data.viplevel;
            tstate.state = data.state;
            this.m_vipPrizeGetState.items.Add(tstate);
            this.m_vipPrizeGetState.count++;
            state = tstate;
        }
        else
        {
            // For an existing record, the mask is replaced by the reply's state.
            state.state = data.state;
            this.m_vipPrizeGetState.count++;
        }


    }

    /// <summary>
    /// 是否有每日限购的提示
    /// </summary>
    /// <returns></returns>
    public bool GetVIPDayMallHint()
    {
        if (this.m_VipDayMallInfo == null)
        {
            return false;
        }

        CsvTable table = CsvMgr.Instance.loadFile("VipDiscount");
        // Records are fetched by id 1 through the row count, so the code expects ids to run
        // contiguously from 1.
        for (int i = 1; i <= table.Count; i++)
        {
            Configs.VipDiscount tempRecord = Configs.CsvLoader.GetRecordVipDiscount(i);

            if (tempRecord == null)
            {
                continue;
            }

            if (tempRecord.vipLevel > MainRole.Instance.viplevel)
            {
                continue;
            }

            // Items whose last discounted price is more than the yuanbao held are skipped.
            if (tempRecord.DiscountLast > MainRole.Instance.yuanbao)
            {
                continue;
            }

            // With an empty purchase list no item can trigger the hint.
            if (this.m_VipDayMallInfo.items.Count > 0)
            {
                int findex = 0;
                for (; findex < this.m_VipDayMallInfo.items.Count; findex++)
                {
                    // The scan stops at an entry for this item that already has a purchase today.
                    if (tempRecord.id == this.m_VipDayMallInfo.items[findex].mid && this.m_VipDayMallInfo.items[findex].buytimestoday > 0)
                    {
                        break;
                    }
                }
                // Reaching the end of the list means the item has no purchase today, which gives
                // the hint.
                if (findex >= this.m_VipDayMallInfo.items.Count)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否有每周限购的提示
    /// </summary>
    /// <returns></returns>
    public bool GetVIPWeekMallHint()
    {
        if (this.m_VipWeekMallInfo == null)
        {
            return false;
        }

        CsvTable table = CsvMgr.Instance.loadFile("WeekPackage");
        for (int i = 1; i <= table.Count; i++)
        {
            Configs.WeekPackage tempRecord = Configs.CsvLoader.GetRecordWeekPackage(i);

            if (tempRecord == null)
            {
                continue;
            }

            if (tempRecord.viplevel > MainRole.Instance.viplevel)
            {
                continue;
            }

            if (tempRecord.discount_price > MainRole.Instance.yuanbao)
            {
                continue;
            }

            if (this.m_VipWeekMallInfo.items.Count > 0)
            {
                int findex = 0;
                for (; findex < this.m_VipWeekMallInfo.items.Count; findex++)
                {
                    if (tempRecord.id == this.m_VipWeekMallInfo.items[findex].mid && this.m_VipWeekMallInfo.items[findex].buytimestoday > 0)
                    {
                        break;
                    }
                }
                if (findex >= this.m_VipWeekMallInfo.items.Count)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void onGetVIPMallInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sSendWeekDayInfo data = (RENNOTIA.MsgData_sSendWeekDayInfo)parameter.msgParameter;

        // Shop type 0 fills the weekly data and type 1 the daily data; any other type is ignored.
        if (data.shoptype == 0)
        {
            this.m_VipWeekMallInfo = data;
        }
        else if (data.shoptype == 1)
        {
            this.m_VipDayMallInfo = data;
        }
    }
    private void onGetDominateAssitInfo(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sGetEveryDateActivityInfo data = (RENNOTIA.MsgData_sGetEveryDateActivityInfo)parameter.msgParameter;
        // The three lists are taken from the message as they are and replace the previous ones.
        this.m_DAFlag = data.flag;
        this.m_DAAward = data.getaward;
        this.m_DAFinishList = data.finishcntlist;
    }
    private void onGetDominateAssitAward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sGetEveryDateActivityAward data = (RENNOTIA.MsgData_sGetEveryDateActivityAward)parameter.msgParameter;
        // Only a result of 0 replaces the award list.
        if (data.result == 0)
        {
            this.m_DAAward = data.getaward;
        }
    }
    private void onGetDominateAssitUpdate(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sEveryDateActivityUpdate data = (RENNOTIA.MsgData_sEveryDateActivityUpdate)parameter.msgParameter;
        // The flag list is replaced outright, while only one finish count changes.
        this.m_DAFlag = data.flag;
        Configs.DateTask task = Configs.CsvLoader.GetRecordDateTask(data.id);
        if (task != null)
        {
            // Writes to index ntype-1 of the list stored by onGetDominateAssitInfo; that list must
            // already exist and be long enough for the task's ntype.
            this.m_DAFinishList[task.ntype-1] = data.finishcnt;
        }
    }
    /// <summary>
    /// id is 1-based; 0 or values past the list length return false instead of throwing.
    /// </summary>
    public bool DAFlag(int id)
    {
        if (this.m_DAFlag == null)
        {
            return false;
        }
        if (id < 1 || id > this.m_DAFlag.Count)
        {
            return false;
        }

        return this.m_DAFlag[id - 1] > 0;
    }
    /// <summary>
    /// Same 1-based bounds checking as DAFlag, applied to the award bytes.
    /// </summary>
    public bool DAAward(int id)
    {
        if (this.m_DAAward == null)
        {
            return false;
        }
        if (id < 1 || id > this.m_DAAward.Count)
        {
            return false;
        }

        return this.m_DAAward[id - 1] > 0;
    }
    /// <summary>
    /// Returns 0 for missing data or an out-of-range type; otherwise it returns the count at
    /// ntype-1.
    /// </summary>
    public uint GetDAFinishCnt(int ntype)
    {
        if (this.m_DAFinishList == null)
        {
            return 0;
        }
        if (ntype < 1 || ntype > this.m_DAFinishList.Count)
        {
            return 0;
        }

        return this.m_DAFinishList[ntype-1];
    }
    /// <summary>
    /// 媚姐当前日常任务活动是否已经开始
    /// </summary>
    /// <returns></returns>
    public bool IsDAOpen()
    {
        Configs.GlobalConfigure cfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        if (cfg == null)
        {
            return false;
        }

        // The open and close strings from global config are parsed through a format provider whose
        // short date pattern is year_month_day_hour.
        System.Globalization.DateTimeFormatInfo dateformat = new System.Globalization.DateTimeFormatInfo();
        dateformat.ShortDatePattern = "yyyy_MM_dd_HH";
        // Parsing stores both times in fields, which is how GetDATime gets its values.
        this.m_OpenTime = System.Convert.ToDateTime(cfg.DateTaskOpenTime, dateformat);
        this.m_CloseTime = System.Convert.ToDateTime(cfg.DateTaskCloseTime, dateformat);

        // Current server time is the relative base plus curtime seconds.
        DateTime curTime = MainRole.Instance.ServerRelativeTime.AddSeconds(MainRole.Instance.curtime);
        // Both bounds are inclusive, so the exact open or close moment still counts as open.
        if (curTime < m_OpenTime || curTime > m_CloseTime)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns the times from the most recent IsDAOpen call; call IsDAOpen first to refresh them.
    /// </summary>
    public void GetDATime(out DateTime openTime,out DateTime closeTime)
    {
        openTime = this.m_OpenTime;
        closeTime = this.m_CloseTime;
    }

    /// <summary>
    /// Returns which day since the server opened it is, counting the opening day as day 1.
    /// </summary>
    public int GetOpenServerDay()
    {

        DateTime openServerData = MainRole.Instance.ServerRelativeTime.AddSeconds(MainRole.Instance.serveropentime);

        // Adding 86399 seconds and then truncating to midnight moves any time after midnight to
        // the start of the next day.
        DateTime openServerDataTemp = MainRole.Instance.ServerRelativeTime.AddSeconds((double)(MainRole.Instance.curtime + 86400 - 1));
        DateTime dt = new DateTime(openServerDataTemp.Year, openServerDataTemp.Month, openServerDataTemp.Day, 0, 0, 0);

        TimeSpan sp = dt - openServerData;
        int tsecond = System.Convert.ToInt32(sp.TotalSeconds);
        // For example, opening at 10:00 and now 15:00 the same day gives next midnight minus
        // 10:00, 50400 s, so 50400/86400+1 = 1; at 09:00 the next day the span is 136800 s, giving
        // day 2.
        int oserver = tsecond / 86400 + 1;
        return oserver;
    }


    public string GetLocalTyrantsGiftsTimeDesc()
    {
        int openserverday = Instance.GetOpenServerDay();
        // Outside open-server days 1 through VipPrizeclose the zero text is returned.
        if (openserverday >= 1 && openserverday <= Instance.VipPrizeclose)
        {
            // The end is serveropentime plus VipPrizeclose whole days, so a close value of 7 ends
            // exactly 7×86400 s after opening; the text shows days and hours left.
            DateTime closeTime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)((long)MainRole.Instance.serveropentime + 86400 * Instance.VipPrizeclose));
            DateTime servertime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)MainRole.Instance.curtime);
            TimeSpan sp = closeTime - servertime;
            return string.Format("{0}天{1}小时", sp.Days, sp.Hours);

        }

        return "0天0小时";
    }

    /// <summary>
    /// Builds remaining-time text for the power ranking, which ends at midnight of the settlement
    /// day counted from the opening date.
    /// </summary>
    public string GetRankPowerTimeDesc()
    {

        var openserverday = Instance.GetOpenServerDay();
        if (openserverday >= 1 && openserverday <= Instance.powerrankclose)
        {

            // Settlement day s lands s-1 days after opening and is then truncated to 00:00; for
            // example, s = 7 gives midnight starting open-server day 7.
            DateTime closeTime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)((long)MainRole.Instance.serveropentime + 86400 * (Instance.powerranksettlement - 1)));
            DateTime closeTimeTemp = new DateTime(closeTime.Year, closeTime.Month, closeTime.Day, 0, 0, 0);
            DateTime servertime = MainRole.Instance.GetServerCurTime(); 
            TimeSpan sp = closeTimeTemp - servertime;
            var desc = string.Empty;
            // Units shrink with the span: days, hours and minutes above a day, then hours and
            // minutes, then minutes, then an under-a-minute text, and the ended text at or below
            // zero.
            if(sp.TotalSeconds > 86400)
            {
                desc = sp.Days+"天"+sp.Hours + "小时"+ sp.Minutes+"分钟";
            }
            else if(sp.TotalSeconds > 3600)
            {
                desc = sp.Hours + "小时" + sp.Minutes + "分钟";
            }
            else if(sp.TotalSeconds > 60)
            {
                desc = sp.Minutes + "分钟";
            }
            else if(sp.TotalSeconds > 0)
            {
                desc = "小于1分钟";
            }else if(sp.TotalSeconds <= 0)
            {
                desc = "活动已结束";
            }

            // The remaining-time prefix is added for spans of zero or more, so a span of exactly 0
            // gets the prefix in front of the ended text.
            if (sp.TotalSeconds >= 0)
            {
                desc = "剩余时间:    " + desc;
            }

            return desc;
        }

        return "活动未开放";
    }


    public string GetDayRechargeTimeDesc()
    {
        int openserverday = Instance.GetOpenServerDay();
        // Shows only from open-server day SingleRechargeLag through SingleRechargeclose; otherwise
        // it returns the zero text.
        if (openserverday >= Instance.SingleRechargeLag && openserverday <= Instance.SingleRechargeclose)
        {

            // The end is serveropentime plus SingleRechargeclose whole days, formatted as days and
            // hours.
            DateTime closeTime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)((long)MainRole.Instance.serveropentime + 86400 * Instance.SingleRechargeclose));
            DateTime servertime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)MainRole.Instance.curtime);
            TimeSpan sp = closeTime - servertime;
            return string.Format("{0}天{1}小时", sp.Days, sp.Hours);
        }

        return "0天0小时";
    }

    /// <summary>
    /// Like the other properties below, it rereads the global configuration on every access;
    /// nothing is cached in this class.
    /// </summary>
    public int powerranksettlement
    {
        get
        {
            return CsvMgr.GetGlobalConfig().powerranksettlement;
        }
    }
    public int powerrankclose
    {
        get
        {
            return CsvMgr.GetGlobalConfig().powerrankclose;
        }
    }
    public int VipPrize
    {
        get
        {
            return CsvMgr.GetGlobalConfig().VipPrize;
        }
    }
    public int VipPrizeclose
    {
        get
        {
            return CsvMgr.GetGlobalConfig().VipPrizeclose;
        }
    }
    public int SingleRechargeLag
    {
        get
        {
            return CsvMgr.GetGlobalConfig().SingleRechargeLag;
        }
    }
    public int SingleRechargeclose
    {
        get
        {
            return CsvMgr.GetGlobalConfig().SingleRechargeclose;
        }
    }
    public int FundTotalPrizeclose
    {
        get
        {
            return CsvMgr.GetGlobalConfig().FundTotalPrizeclose;

        }
    }
    public int SignWeekOpenTime
    {
        get
        {
            return CsvMgr.GetGlobalConfig().SignWeekOpenTime;
        }
    }
    public int DepositpakOpenTime
    {
        get
        {
            return CsvMgr.GetGlobalConfig().DepositpakOpenTime;
        }
    }

    /// <summary>
    /// 请求神将宝箱面板信息
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetGodCardBoxInfo(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
        // A null message is ignored, leaving the previous box data in place.
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }
        mBoxData =(MsgData_sGodCardBoxInfo)parameter.msgParameter;
    }
    /// <summary>
    /// 开宝箱结果
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetGodCardBoxOpen(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }
        // Open results need no local state change here.
        MsgData_sRetGodCardBoxOpen data = (MsgData_sRetGodCardBoxOpen)parameter.msgParameter;
    }
    /// <summary>
    /// 请求积分奖励置结果
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetGetGodCardPrize(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }
        MsgData_sRetGodCardPrize data = (MsgData_sRetGodCardPrize)parameter.msgParameter;
        // Failed claims give no log entry and no tips.
        if(data.result !=0){
            return;
        }
        // Item id 2 is logged as a yuanbao gain and item id 1 as a gold gain, each with the role's
        // current balance; other items are not logged.
        for (int i = 0; i < data.items.Count; i++) {
            if (data.items [i].itemid == 2) {
                DataAnalyser.instance.Coin_Get ("神将宝箱积分奖励", DataEvent.DE_YUANBAO, data.items [i].itemcnt, 0.0f, MainRole.Instance.yuanbao);
            } else if (data.items [i].itemid == 1) {
                DataAnalyser.instance.Coin_Get ("神将宝箱积分奖励", DataEvent.DE_GOLD, data.items [i].itemcnt,0.0f, MainRole.Instance.money );
            }
        }
        // Every granted item, logged or not, is shown in the tips.
        GetItemTips.SetTipsItem(data.items, "获得物品");
    }
    /// <summary>
    /// 获取当前积分
    /// </summary>
    /// <returns></returns>
    #region 神将宝箱
    public int GetCurScore() {
        // Returns the box score cast to int, or 0 before box data arrives.
        int scoreNum = 0;
        if (mBoxData == null) {
            return scoreNum;
        }
        scoreNum = (int)mBoxData.socre;
        return scoreNum;
    }

    /// <summary>
    /// Returns the role's rank from the box data, or 0 when there is none.
    /// </summary>
    public int GetAcitiveBoxSelfRank() {
        int scoreNum = 0;
        if (mBoxData == null) {
            return scoreNum;
        }
        scoreNum = (int)mBoxData.selfrank;
        return scoreNum;
    }

    /// <summary>
    /// Reports a hint when any score threshold of the open box activity is reached and its bit is
    /// still unclaimed.
    /// </summary>
    public bool GetAcitiveBoxHint() {
        bool status = false;
        List<int> achieveScoreList = GetFirstGodCardBoxIntegral();

        // 积分奖励
        for (int i = 0; i < achieveScoreList.Count; i++) {
            // Thresholds are numbered from 1 in config order, matching GetAwardStatus and ISAward.
            if(GetAwardStatus(i + 1) && (!ISAward(i + 1)))
            {
                return true;
            }
        }
        return status;


    }

    /// <summary>
    /// 取得积分奖励是否可领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetAwardStatus(int id)
    {
        // Reports whether the current score reaches the id-th threshold of the open box activity.
        bool isFlag = false;

        if (mBoxData == null || id < 1)
        {
            return isFlag;
        }

        List<int> achieveScoreList = GetFirstGodCardBoxIntegral();

        // For example, thresholds [100, 300, 600] with score 350 make ids 1 and 2 reachable and id
        // 3 not; ids past the list are never reachable.
        if (achieveScoreList.Count >= id)
        {
            int score = achieveScoreList[id - 1];
            if (mBoxData.socre >= score)
            {
                isFlag = true;
            }
        }

        return isFlag;
    }

    /// <summary>
    /// 取得积分奖励是否已经领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool ISAward(int id)
    {
        bool isFlag = false;

        if (mBoxData == null || id < 1)
        {
            return isFlag;
        }
        // Bit id-1 of socrestate marks the threshold as claimed, so id 1 reads bit 0.
        if ((1 & (mBoxData.socrestate >> (id - 1))) > 0)
        {
            isFlag = true;
        }

        return isFlag;
    }

    /// <summary>
    /// Checks the box activity against the start-to-endtime window via GetAcitiveId, while
    /// AciveBoxOpen uses showtime as the end.
    /// </summary>
    public bool ISAcitiveBoxOpen() {
        int  id =  -1;
        id = GetAcitiveId((int)EnActivityType.AcitiveBox);

        return id > 0;
    }

    /// <summary>
    /// Returns the id of the first box window that contains now, where the window ends at showtime
    /// instead of endtime, or -1.
    /// </summary>
    public int GetAcitiveBoxId() {
        int  id =  -1;
        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        // No windows of the box type yet means -1.
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.AcitiveBox, out list)) {
            return id;
        }

        for (int i = 0; i < list.Count; i++) {
            var cfg = list [i];
            DateTime startTime = GetStartTime (cfg);
            DateTime endTime = GetEndTime2 (cfg);
            DateTime curServerTime = MainRole.Instance.GetServerCurTime ();

            TimeSpan startSpan = curServerTime - startTime;
            TimeSpan endSpan = curServerTime - endTime;
            // The start is inclusive and the end exclusive.
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0) {
                id = cfg.activityid;
                break;
            }
        }

        return id;
    }

    public bool AciveBoxOpen() {
        return GetAcitiveBoxId () > 0;
    }
  
    /// <summary>
    /// Returns the box rank row of the open box activity whose startrank is 1, or null.
    /// </summary>
    public MsgData_stGodCardBoxRankCfg GetFirstGodCardBoxRank() {

        int activetyId = GetAcitiveBoxId ();
        if (activetyId <= 0) {
            return null;
        }

        if (m_GodCardBoxCfg == null) {
            return null;
        }
        if (m_GodCardBoxCfg.GodBoxRank == null) {
            return null;
        }

        for (int i = 0; i < m_GodCardBoxCfg.GodBoxRank.Count; i++) {
            var cfg = m_GodCardBoxCfg.GodBoxRank[i];
            if (cfg.activityid == activetyId && cfg.startrank == 1) {
                return cfg;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns the box row of the open box activity whose id is 5, or null.
    /// </summary>
    public MsgData_stGodCardBoxCfg GetFirstGodCardBox() {

        if (m_GodCardBoxCfg == null) {
            return null;
        }
        if (m_GodCardBoxCfg.GodBox == null) {
            return null;
        }

        int activetyId = GetAcitiveBoxId ();
        if (activetyId <= 0) {
            return null;
        }

        for (int i = 0; i < m_GodCardBoxCfg.GodBox.Count; i++) {
            var cfg = m_GodCardBoxCfg.GodBox[i];
            if (cfg.activityid == activetyId && cfg.id == 5) {
                return cfg;
            }
        }

        return null;
    }
    /// <summary>
    /// Builds remaining-time text for the box activity up to endtime; the not-open text is returned
    /// when no window contains now.
    /// </summary>
    public string GetAcitiveTimeDesc() {
        string desc = "当前未开放";

        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.AcitiveBox, out list)) {
            return desc;
        }
        DateTime servertime = MainRole.Instance.GetServerCurTime ();
        for (int i = 0; i < list.Count; i++) {
            var cfg = list [i];
            DateTime startTime = GetStartTime (cfg);
            DateTime endTime = GetEndTime (cfg);
            DateTime curTime = MainRole.Instance.GetServerCurTime ();

            TimeSpan startSpan = curTime - startTime;
            TimeSpan endSpan = curTime - endTime;
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0) {

                endSpan = endTime - curTime;
                // Units shrink as the span shrinks: days, hours and minutes above a day, then
                // hours and minutes, then minutes, then an under-a-minute text, each inside
                // bracketed markup.
                if (endSpan.TotalSeconds > 86400)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Days + "天" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 3600)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 60)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Minutes + "分钟";
                }
                else
                {
                    desc = "[aeccff]小于1分钟";
                }

                // Only the first window containing now is described.
                break;
            }
        }

        return desc;
    }  
    /// <summary>
    /// Collects the score thresholds of the open box activity in config order; the list is empty
    /// when no activity is open or no config has arrived.
    /// </summary>
    public List<int> GetFirstGodCardBoxIntegral() {

        List<int> retList = new List<int>();
        int activetyId = GetAcitiveBoxId ();
        if (activetyId <= 0) {
            return retList;
        }

        if (m_GodCardBoxCfg == null) {
            return retList;
        }
        if (m_GodCardBoxCfg.GodBox == null) {
            return retList;
        }

        for (int i = 0; i < m_GodCardBoxCfg.GodBox.Count; i++) {
            var cfg = m_GodCardBoxCfg.GodBox[i];
            if (cfg.activityid == activetyId ) {
                retList.Add ((int)cfg.score);
            }
        }

        return retList;
    }

    #endregion

    #region 点将台
    /// <summary>
    /// 点将台信息回调
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetDianJiangTaiInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Replaces the card panel data whose Progress, ProgressState, gift state masks and timers
        // the card methods read.
        mAcitiveCardData = (RENNOTIA.MsgData_sDianJiangTaiInfo)parameter.msgParameter;
    }

    /// <summary>
    /// 请求点将
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetDianJiangResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }

    /// <summary>
    /// 领取点将台积分奖励
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetDianJiangProgressReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }
    /// <summary>
    /// 购买礼包奖励
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="parameter"></param>
    private void onRetBuyDianJiangGift(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }
    #endregion

    #region 神将宝箱购买
    /// <summary>
    /// Finds the first Store row of store type 9, the goods bought for the box activity; m_9store
    /// stays at its previous value if no row matches.
    /// </summary>
    public void LoadStoreCfg()
    {
        m_9BuyTimes = 0;

        CsvTable tableMall = CsvMgr.Instance.loadFile("Store");
        for (int i = 0; i < tableMall.mList.Count; ++i)
        {
            Store each_mall = tableMall.mList[i] as Store;
            // Only the first matching row is kept.
            if (each_mall.storetype == 9)
            {
                m_9store = each_mall;
                break;
            }
        }

    }
    #endregion

    /// <summary>
    ///  加载类型描述配置
    /// </summary>
    public void LoadOperationDescCfg()
    {
        CsvTable tableDesc = CsvMgr.Instance.getTable("OperationalDesc");
        for (int i = 0; i < tableDesc.mList.Count; i++)
        {
            Configs.OperationalDesc cfg = tableDesc.mList[i] as Configs.OperationalDesc;
            List<OperationalDesc> list;
            if (!m_OperationalDescCfg.TryGetValue(cfg.activitytype, out list))
            {
                list = new List<OperationalDesc>();
                m_OperationalDescCfg[cfg.activitytype] = list;
            }
            list.Add(cfg);
        }
    }

    /// <summary>
    /// 取得描述
    /// </summary>
    /// <param name="activitytype"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public string GetOperationDescStr(int activitytype,int param = 0)
    {
        string desc = string.Empty;
        List<OperationalDesc> list;
        if (!m_OperationalDescCfg.TryGetValue(activitytype, out list))
        {
            return desc;
        }

        if (param == 0)
        {
            // With param 0 the first row in table order is the default.
            desc = list[0].desc;
        }
        else
        {
            OperationalDesc cfg = list.Find(delegate(OperationalDesc v) { return v.activitytype == activitytype && v.param1 == param; });
            if (cfg != null)
            {
                desc = cfg.desc;
            }
        }

        return desc;
    }

    /// <summary>
    /// 取得跳转面板
    /// </summary>
    /// <param name="activitytype"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public string GetOperationGotoStr(int activitytype, int param = 0)
    {
        string page = string.Empty;
        List<OperationalDesc> list;
        if (!m_OperationalDescCfg.TryGetValue(activitytype, out list))
        {
            return page;
        }

        if (param == 0)
        {
            page = list[0].gotopage;
        }
        else
        {
            OperationalDesc cfg = list.Find(delegate(OperationalDesc v) { return v.activitytype == activitytype && v.param1 == param; });
            if (cfg != null)
            {
                page = cfg.gotopage;
            }
        }

        return page;
    }

    private void OnGetMallItemList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // A null message is ignored.
        RENNOTIA.MsgData_sSendStoreItemList data = (RENNOTIA.MsgData_sSendStoreItemList)parameter.msgParameter;
        if (data == null)
        {
            return;
        }
        // Only the entry whose item id equals m_9store.id updates the counter; when m_9store is
        // null the list is ignored.
        for (int i = 0; i < data.items.Count; i++)
        {
            int mid = data.items[i].mid;
            if (m_9store != null && m_9store.id == mid)
            {
                m_9BuyTimes = data.items[i].buytimestoday;
            }
        }
    }

    private void OnBuyItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Successful purchases of the box store item add their count to the local counter until
        // the next full list replaces it.
        RENNOTIA.MsgData_sSendBuyStoreItem data = (RENNOTIA.MsgData_sSendBuyStoreItem)paramter.msgParameter;
        if (data.result != 0 || m_9store == null)
        {
            return;
        }
        if (m_9store.id == data.mid)
        {
            m_9BuyTimes += (uint)data.count;
        }

    }

    #region 点将台

    /// <summary>
    /// Left card is pointset number 1; 0 is returned when no such row exists for the open card
    /// activity.
    /// </summary>
    public int GetActiveLeftCardID()
    {
        MsgData_stPointSetCfg cfg = GetCardId(1);
        if (cfg == null)
        {
            return 0;
        }

        return (int)cfg.wujiangid;
    }

    /// <summary>
    /// Right card is pointset number 2, with the same 0 fallback.
    /// </summary>
    public int GetActiveRightCardId()
    {
        MsgData_stPointSetCfg cfg = GetCardId(2);
        if (cfg == null)
        {
            return 0;
        }

        return (int)cfg.wujiangid;
    }

    /// <summary>
    /// Returns the pointset row of the open card activity with this number; when several rows
    /// match, the last one in the list wins.
    /// </summary>
    public MsgData_stPointSetCfg GetCardId(int num)
    {
        MsgData_stPointSetCfg cfg = null;

        // The id comes from the showtime-bounded window; -1 means no card activity is open.
        int activetyId = GetAcitiveCardId();

        if (m_PointSetCfg == null)
        {
            return null;
        }
        if (m_PointSetCfg.pointset == null)
        {
            return null;
        }
        for (int i = 0; i < m_PointSetCfg.pointset.Count; i++)
        {
            var tcfg = m_PointSetCfg.pointset[i];
            if (tcfg.activityid == activetyId)
            {
                if (tcfg.number == num)
                {
                    cfg = tcfg;
                }
                else if (tcfg.number == num)
                {
                    cfg = tcfg;
                }
            }
        }

        return cfg;
    }
    /// <summary>
    /// Remaining-time text for the card activity up to endtime, built like GetAcitiveTimeDesc; the
    /// not-open text stays when no window contains now.
    /// </summary>
    public string GetAcitiveCardTimeDesc()
    {
        string desc = "[aeccff]当前未开放[-]";
        var curTime = MainRole.Instance.GetServerCurTime();
        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.AcitiveCard, out list))
        {
            return desc;
        }

        for (int i = 0; i < list.Count; i++) {
            var cfg = list [i];
            DateTime startTime = GetStartTime (cfg);
            DateTime endTime = GetEndTime (cfg);
            DateTime curTime1 = MainRole.Instance.GetServerCurTime ();

            TimeSpan startSpan = curTime1 - startTime;
            TimeSpan endSpan = curTime1 - endTime;
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0) {

                endSpan = endTime - curTime1;
                if (endSpan.TotalSeconds > 86400)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Days + "天" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 3600)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 60)
                {
                    desc = "[aeccff]活动剩余时间:[-] [00cd12]" + endSpan.Minutes + "分钟";
                }
                else
                {
                    desc = "[aeccff]小于1分钟";
                }

                break;
            }
        }

        return desc;
    }  

    /// <summary>
    /// 取得积分奖励是否可领取
    /// </summary>
    /// <param name="scor"></param>
    /// <returns></returns>
    public bool GetAcitiveBoxAwardStatus(int scor)
    {
        if (mAcitiveCardData == null)
        {
            return false;
        }

        return mAcitiveCardData.Progress >= scor;
    }

    /// <summary>
    /// 取得积分奖励是否已经领取
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool ISAcitiveBoxAward(int id)
    {
        bool isFlag = false;

        if (mAcitiveCardData == null || id < 1)
        {
            return isFlag;
        }
        if ((1 & (mAcitiveCardData.ProgressState >> (id - 1))) > 0)
        {
            isFlag = true;
        }

        return isFlag;
    }

    /// <summary>
    /// 判断左奖励是否已领
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool ISAcitiveBoxLeftAward(int id)
    {
        bool isFlag = false;

        if (mAcitiveCardData == null || id < 1)
        {
            return isFlag;
        }
        if ((1 & (mAcitiveCardData.FirstGiftState >> (id - 1))) > 0)
        {
            isFlag = true;
        }

        return isFlag;
    }

    /// <summary>
    /// 判断右奖励是否已领
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool ISAcitiveBoxRightAward(int id)
    {
        bool isFlag = false;

        if (mAcitiveCardData == null || id < 1)
        {
            return isFlag;
        }
        if ((1 & (mAcitiveCardData.SecondGiftState >> (id - 1))) > 0)
        {
            isFlag = true;
        }

        return isFlag;
    }

    /// <summary>
    /// 获取当前金数
    /// </summary>
    /// <returns></returns>
    public int GetAcitiveBoxScor()
    {
        int scoreNum = 0;
        if (mAcitiveCardData == null)
        {
            return scoreNum;
        }
        scoreNum = (int)mAcitiveCardData.Progress;
        return scoreNum;
    }

    /// <summary>
    /// 取得活动ID
    /// </summary>
    /// <returns></returns>
    public int GetAcitiveCardId()
    {
        int id = -1;
        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.AcitiveCard, out list))
        {
            return id;
        }

        for (int i = 0; i < list.Count; i++)
        {
            var cfg = list[i];
            DateTime startTime = GetStartTime(cfg);
            DateTime endTime = GetEndTime2(cfg);
            DateTime curServerTime = MainRole.Instance.GetServerCurTime();

            TimeSpan startSpan = curServerTime - startTime;
            TimeSpan endSpan = curServerTime - endTime;
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0)
            {
                id = cfg.activityid;
                break;
            }
        }

        return id;
    }

    /// <summary>
    /// 是否开放
    /// </summary>
    /// <returns></returns>
    public bool AciveCardOpen()
    {
        return GetAcitiveCardId() > 0;
    }

    /// <summary>
    /// Open test based on the endtime-bounded window through GetAcitiveId.
    /// </summary>
    public bool ISAcitiveCardOpen()
    {
        int id = -1;
        id = GetAcitiveId((int)EnActivityType.AcitiveCard);

        return id > 0;
    }

    /// <summary>
    /// Combines several card-activity conditions; any one of them sets the hint, and the activity
    /// must be open by its endtime window first.
    /// </summary>
    public bool GetAcitiveCardMainHint()
    {
        var statu = false;
        if (!ISAcitiveCardOpen())
        {
            return statu;
        }

        if (mAcitiveCardData != null)
        {

            // Elapsed seconds since this instance was built are compared with the FirstTime and
            // SecondTime values from the card data.
            TimeSpan ts = DateTime.Now - mDatetime;
            if (Convert.ToInt32(ts.TotalSeconds) >= mAcitiveCardData.FirstTime)
            {
                statu = true;
            }
            if (Convert.ToInt32(ts.TotalSeconds) >= mAcitiveCardData.SecondTime)
            {
                statu = true;
            }
        }

        // The held count of the configured card item is compared with the cost for each side.
        int itemid = CsvMgr.GetGlobalConfig().PointSetsitem;

        int num = BagMgr.Instance.GetItemCountByItemID(itemid);
        // The cost falls back to 100000 when no cost row applies, so in that case a hint needs at
        // least that many items.
        if (mLeftDianjianCnt <= num)
        {
            statu = true;
        }
        if (mRightDianjianCnt <= num)
        {
            statu = true;
        }

        //积分奖励可领
        List<MsgData_stPointSetScourseCfg> list = GetAcitiveCardPointSets();
        // A progress reward whose score is reached and whose bit is unclaimed also sets the hint.
        for (int i = 0; i < list.Count; i++)
        {
            var cfg = list[i];
            if (cfg == null)
            {
                continue;
            }

            var scoreOk = Instance.GetAcitiveBoxAwardStatus((int)cfg.process);
            var hasOpen = Instance.ISAcitiveBoxAward((int)cfg.kedu);
            if (scoreOk && !hasOpen)
            {
                statu = true;
                break;
            }
        }

        //判断左右卡片的可领取礼包 获取满足星级要求的礼包
        PlayerAttr leftcard = CardMgr.Instance.getCard(GetActiveLeftCardID());
        PlayerAttr rightcard = CardMgr.Instance.getCard(GetActiveRightCardId());
        var leftzhekou = 0;
        var leftgiftid = 0;
        var rightzhekou = 0;
        var rightgiftid = 0;
        // A card at star level 8 is left out; for any other star level, the first unclaimed gift
        // from a start position is considered.
        if (leftcard != null && leftcard.StarLevel != 8)
        {
            // Start position is StarLevel minus 1, clamped to 0 through 6; for example star 3
            // starts at prize index 2.
            var lefthunshu = Mathf.Min(Mathf.Max(leftcard.StarLevel - 1, 0), 6);
            var leftcfg = Instance.GetCardId(1);
            if (leftcfg != null)
            {
                // Gift index i uses claimed bit i (id i+1); the first unclaimed one supplies the
                // gift id and its price.
                for (int i = lefthunshu; i < leftcfg.prize.Count; i++)
                {
                    if (!Instance.ISAcitiveBoxLeftAward(i + 1))
                    {
                        leftgiftid = (int)leftcfg.prize[i].libaoid;
                        leftzhekou = (int)leftcfg.prize[i].price;
                        break;
                    }
                }
            }
        }
        if (rightcard != null && rightcard.StarLevel != 8)
        {
            var righthunshu = Mathf.Min(Mathf.Max(rightcard.StarLevel - 1, 0), 6);
            var rightcfg = Instance.GetCardId(2);
            if (rightcfg != null)
            {
                for (int i = righthunshu; i < rightcfg.prize.Count; i++)
                {
                    if (!Instance.ISAcitiveBoxRightAward(i + 1))
                    {
                        rightgiftid = (int)rightcfg.prize[i].libaoid;
                        rightzhekou = (int)rightcfg.prize[i].price;
                        break;
                    }
                }
            }
        }
        // A found gift whose price is within the yuanbao held sets the hint; gift id 0 means none
        // was found.
        if (leftgiftid != 0 && leftzhekou <= MainRole.Instance.yuanbao)
        {
            statu = true;
        }
        if (rightgiftid != 0 && rightzhekou <= MainRole.Instance.yuanbao)
        {
            statu = true;
        }

        return statu;
    }

    /// <summary>
    /// Card item cost for the left card, looked up from the progress rows by the current progress
    /// and the card's quality.
    /// </summary>
    public int mLeftDianjianCnt
    {
        get {

            var cfg = Instance.GetCardId(1);
            List<MsgData_stPointSetScourseCfg> list = GetAcitiveCardPointSets();
            // Returned unchanged unless there are exactly 4 progress rows, a left card row exists,
            // and its qua is 1, 2 or 3.
            int getZhakai = 100000;
            int scor = Instance.GetAcitiveBoxScor();
            if (list.Count == 4)
            {
                int index = -1;
                for (int i = 0; i < list.Count; i++)
                {
                    // Picks the first row whose process value is not below the score; for example
                    // processes [100, 200, 300, 400] with score 150 select index 1.
                    if (scor <= list[i].process)
                    {
                        index = i;
                        break;
                    }
                }
                // A score above every row's process, such as 500 in that example, uses the last
                // row.
                if (index == -1)
                {
                    index = list.Count - 1;
                }

                if (cfg != null)
                {
                    // qua 1 reads the purple column, 2 the orange column and 3 the red column.
                    switch (cfg.qua)
                    {
                        case 1:
                            getZhakai = (int)list[index].purple;
                            break;
                        case 2:
                            getZhakai = (int)list[index].orange;
                            break;
                        case 3:
                            getZhakai = (int)list[index].red;
                            break;

                    }
                }
            }

            return getZhakai;
        }
    }

    /// <summary>
    /// Same lookup as mLeftDianjianCnt, using the right card row (number 2).
    /// </summary>
    public int mRightDianjianCnt
    {
        get {

            var cfg = Instance.GetCardId(2);
            List<MsgData_stPointSetScourseCfg> list = GetAcitiveCardPointSets();
            int getZhakai = 100000;
            int scor = Instance.GetAcitiveBoxScor();
            if (list.Count == 4)
            {
                int index = -1;
                for (int i = 0; i < list.Count; i++)
                {
                    if (scor <= list[i].process)
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    index = list.Count - 1;
                }

                if (cfg != null)
                {
                    switch (cfg.qua)
                    {
                        case 1:
                            getZhakai = (int)list[index].purple;
                            break;
                        case 2:
                            getZhakai = (int)list[index].orange;
                            break;
                        case 3:
                            getZhakai = (int)list[index].red;
                            break;

                    }
                }
            }

            return getZhakai;
        }
    }

    /// <summary>
    /// Returns the progress rows of the open card activity in config order, or an empty list when
    /// no config has arrived.
    /// </summary>
    public List<MsgData_stPointSetScourseCfg> GetAcitiveCardPointSets()
    {
        List<MsgData_stPointSetScourseCfg> cfg = new List<MsgData_stPointSetScourseCfg>();

        if (m_PointSetCfg == null)
        {
            return cfg;
        }
        if (m_PointSetCfg.pointscourse == null)
        {
            return cfg;
        }

        // Rows are matched against the showtime-bounded activity id.
        int activetyId = GetAcitiveCardId();
        for (int i = 0; i < m_PointSetCfg.pointscourse.Count; i++)
        {
            var pcfg = m_PointSetCfg.pointscourse[i];
            if(pcfg.activityid == activetyId)
            {
                cfg.Add(pcfg);
            }
        }


        return cfg;
    }

    #endregion


  #region 招财进宝

    public void OnZCJBInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter){
        // Replaces the snapshot whose times field counts purchases so far.
        m_zcjbInfo = (RENNOTIA.MsgData_sZCJBInfo)parameter.msgParameter;
    }

    public int GetZCJBBuyCount(){
        if (m_zcjbInfo == null) {
            return 0;
        }
        return (int)m_zcjbInfo.times;
    }

    /// <summary>
    /// Finds the zhaocaijinbao row for the next purchase: the open activity's row whose count
    /// equals purchases so far plus 1.
    /// </summary>
    public Configs.zhaocaijinbao GetCuZCJBCfg(){

        int activeId = GetZcjbAcitiveId ();
        int buycount = GetZCJBBuyCount ();

        Configs.zhaocaijinbao cfg = null;

        CsvTable table = CsvMgr.Instance.getTable ("zhaocaijinbao");
        for (int i = 0; i < table.mList.Count; i++) {
            var tcfg = table.mList[i] as Configs.zhaocaijinbao;
            // For example, 2 purchases select the row with count 3; when several rows match, the
            // last one wins, and null is returned if none does.
            if (tcfg.acitiveid == activeId && buycount + 1 == tcfg.count) {
                cfg = tcfg;
            }
        }


        return cfg;
    }
    /// <summary>
    /// Maximum purchases come from the VIPEffect row for the role's VIP level, read from param1_16;
    /// 0 when that row is absent.
    /// </summary>
    public int GetCuZCJBCBuyMaxCount(){
        int maxCount = 0;
        int viplevel = RENNOTIA.MainRole.Instance.viplevel;
        Configs.VIPEffect module = Configs.CsvLoader.GetRecordVIPEffect(viplevel);
        if (module == null) {
            return maxCount;
        }

        maxCount = module.param1_16;


        return maxCount;
    }

    public void OnBuyZcjbAward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter){

    }



    #endregion

    /// <summary>
    /// Remaining-time text for the zhaocaijinbao activity up to endtime, built like the other
    /// remaining-time texts but without markup except on the under-a-minute text.
    /// </summary>
    public string GetZcjbAcitiveTimeDesc()
    {
        string desc = "当前未开放";

        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.AcitiveZcjb, out list))
        {
            return desc;
        }
        DateTime servertime = MainRole.Instance.GetServerCurTime ();
        for (int i = 0; i < list.Count; i++) {
            var cfg = list [i];
            DateTime startTime = GetStartTime (cfg);
            DateTime endTime = GetEndTime (cfg);
            DateTime curTime = MainRole.Instance.GetServerCurTime ();

            TimeSpan startSpan = curTime - startTime;
            TimeSpan endSpan = curTime - endTime;
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0) {

                endSpan = endTime - curTime;
                if (endSpan.TotalSeconds > 86400)
                {
                    desc = endSpan.Days + "天" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 3600)
                {
                    desc = endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                }
                else if (endSpan.TotalSeconds > 60)
                {
                    desc = endSpan.Minutes + "分钟";
                }
                else
                {
                    desc = "[aeccff]小于1分钟";
                }

                break;
            }
        }

        return desc;
    }


    /// <summary>
    /// Uses the endtime-bounded window; -1 when closed.
    /// </summary>
    public int GetZcjbAcitiveId()
    {
        return GetAcitiveId((int)EnActivityType.AcitiveZcjb);
    }

    #region 登录活动

    public void OnRetTongYongLogin(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
        m_tongyonglogin = (RENNOTIA.MsgData_sTongYongLoginRet)parameter.msgParameter;
    }
    public void OnRetGetTongYongLoginReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }
    /// <summary>
    /// A login reward for a day requires at least that many login days.
    /// </summary>
    public bool GetTongYongLoginGetFlag(int day)
    {
        if(m_tongyonglogin == null)
        {
            return false;
        }

        return m_tongyonglogin.days >= day;
    }
    public bool GetTongYongLoginGetAward(int id)
    {
        if(m_tongyonglogin == null)
        {
            return false;
        }
        // Shift binds tighter than &, and id-1 is computed first, so id 1 reads bit 0 of state.
        if ((1 & (m_tongyonglogin.state>>id-1))> 0)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Hint for the login activity: gated by the level in the m_LoginAwardPanel row of
    /// OperationalSort, then set by any row of the open activity that is unclaimed with its day
    /// requirement met.
    /// </summary>
    public bool GetTongYongLoginHint()
    {
        bool status = false;

        int day = Instance.GetOpenServerDay();

        var table = CsvMgr.Instance.getTable("OperationalSort");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if (cfg.className.Equals("m_LoginAwardPanel"))
            {
                // The role must reach the configured panel level; otherwise no hint at all.
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
            }
        }

        if (m_DengluPrizeCfg == null)
        {
            return status;
        }
        if (m_DengluPrizeCfg.pointset == null)
        {
            return status;
        }

        // When no window is open the id is -1, so rows only match an activityid of -1.
        int activityid = Instance.GetAcitiveId((int)EnActivityType.m_LoginAwardPanel);

        for (int i = 0; i < m_DengluPrizeCfg.pointset.Count; i++)
        {
            var cfg = m_DengluPrizeCfg.pointset[i];
            if (cfg.activityid != activityid)
            {
                continue;
            }

            var getAward = Instance.GetTongYongLoginGetAward((int)cfg.index);

            var isFlag = Instance.GetTongYongLoginGetFlag((int)cfg.param);

            // Setting the flag for an unclaimed row and then clearing it when the day is not
            // reached means it survives only for rows both unclaimed and reached, and the loop
            // stops at the first one.
            if (!getAward)
            {
                status = true;
            }

            if (!isFlag)
            {
                status = false;
            }

            if (status)
            {
                break;
            }
        }
        return status;
    }

    #endregion

    #region 成就任务

    public void OnRetTongYongTask(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_tongyongTaskInfo = (RENNOTIA.MsgData_sTongYongTaskRet)parameter.msgParameter;
    }
    public void OnRetGetTongYongTaskReward(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
    }

    /// <summary>
    /// Task hint built the same way: level gate from the m_AchieveChangePanel row, then any row of
    /// the open activity that is unclaimed with its progress target met.
    /// </summary>
    public bool GetTongYongTaskHint()
    {
        bool status = false;

        var table = CsvMgr.Instance.getTable("OperationalSort");
        var openserverday = Instance.GetOpenServerDay();
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if (cfg.className.Equals("m_AchieveChangePanel"))
            {
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
            }
        }

        if (Instance.m_tongyongTaskInfo == null)
        {
            return status;
        }

        if (m_ActivetyTaskCfg == null)
        {
            return status;
        }
        if (m_ActivetyTaskCfg.pointset == null)
        {
            return status;
        }


        int activityid = Instance.GetAcitiveId((int)EnActivityType.m_AchieveChangePanel);
        for (int i = 0; i < m_ActivetyTaskCfg.pointset.Count; i++)
        {
            var cfg = m_ActivetyTaskCfg.pointset[i];
            if (cfg == null)
            {
                continue;
            }
            if (cfg.activityid != activityid)
            {
                continue;
            }

            // The row's id selects the claim state, its eventid the progress type, and its param
            // the required count.
            int taskId = (int)cfg.id;
            int condition = (int)cfg.eventid;
            int totalTimes = (int)cfg.param;

            var getAward = Instance.GetTongYongTaskGetAward(taskId);

            var isFlag = Instance.GetTongYongTaskFlag(condition, totalTimes);
            // As in the login hint, the flag survives only for a row both unclaimed and completed.
            if (!getAward)
            {
                status = true;
            }

            if (!isFlag)
            {
                status = false;
            }

            if (status)
            {
                break;
            }
        }
        return status;
    }

    /// <summary>
    /// Returns the times of the last data entry with this type, or 0 if none.
    /// </summary>
    public int GetTongYongTaskCount(int type)
    {
        if(m_tongyongTaskInfo == null)
        {
            return 0;
        }

        MsgData_sTongYongTaskRet list = m_tongyongTaskInfo;
        RENNOTIA.TaskData task = null;
        int count = 0;
        for(int i = 0;i < list.data.Count;i++)
        {
            task = list.data[i];
            if(task.type == type)
            {
                count = (int)task.times;
            }
        }

        return count;
    }
    public bool GetTongYongTaskFlag(int type, int totalTimes)
    {
        if(m_tongyongTaskInfo == null)
        {
            return false;
        }
        MsgData_sTongYongTaskRet list = m_tongyongTaskInfo;
        RENNOTIA.TaskData task = null;
        bool isFlag = false;
        for (int i = 0; i < list.data.Count; i++)
        {
            task = list.data[i];
            if (task.type == type)
            {
               // The last entry with a matching type decides; for example, times 5 meets a target
               // of 5 but times 4 does not.
               isFlag = task.times >= totalTimes;
            }
        }

        return isFlag;
    }
    public bool GetTongYongTaskGetAward(int type)
    {
        if(m_tongyongTaskInfo ==null)
        {
            return false;
        }
        MsgData_sTongYongTaskRet list = m_tongyongTaskInfo;
        RENNOTIA.TaskState task = null;
        bool isFlag = false;
        for (int i = 0; i < list.state.Count; i++)
        {
            task = list.state[i];
            if (task.index == type)
            {
                // Matches state entries by index; a positive State counts as claimed.
                isFlag = task.State > 0 ? true : false;
            }
        }

        return isFlag;
    }

    #endregion

    #region 限时折扣

    public void OnRetTongYongItem(RENNOTIA.GameEvent	ge,RENNOTIA.EventParameter parameter)
    {
        m_tongyongItemInfo = (RENNOTIA.MsgData_sTongYongItemRet)parameter.msgParameter;
    }
    public void OnRetBuyTongYongItem(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
    }

    /// <summary>
    /// Only the discounted price is used: the item counts as affordable when the yuanbao held
    /// reaches it.
    /// </summary>
    public bool GetTongYongItemFlag(int id,int totalTimes,int discount)
    {
        return MainRole.Instance.yuanbao >= discount;
    }
    /// <summary>
    /// Returns true when the purchase limit is reached, meaning an info entry for this item has
    /// times at or above the limit.
    /// </summary>
    public bool GetTongYongItemGetAward(int id,int totalTimes)
    {
        if(m_tongyongItemInfo == null)
        {
            return false;
        }
        bool isFlag = true;
        for(int i = 0;i < m_tongyongItemInfo.info.Count;i++)
        {
            var info = m_tongyongItemInfo.info[i];
            if (info.index == id && info.times >= totalTimes)
            {
                isFlag = false;
            }
        }

        return !isFlag;
    }

    /// <summary>
    /// Left purchases are the limit minus times bought, never below 0; for example a limit of 5
    /// with 2 bought leaves 3, and no data leaves the full limit.
    /// </summary>
    public int GetTongYongItemLeftTime(int id,int totalTimes)
    {
        if(m_tongyongItemInfo == null)
        {
            return totalTimes;
        }
        int leftTimes = totalTimes;

        for (int i = 0; i < m_tongyongItemInfo.info.Count; i++)
        {
            var info = m_tongyongItemInfo.info[i];
            if (info.index == id)
            {
                leftTimes = Mathf.Max(0,totalTimes-(int)info.times);
            }
        }

        return leftTimes;

    }

    public int GetTongYongActivityId()
    {
        return GetAcitiveId((int)EnActivityType.m_LimitTimeDiscountPanel);
    }

    /// <summary>
    /// Returns the first zhekouhuodong row for the activity id, or null.
    /// </summary>
    public Configs.zhekouhuodong GetTongYongCfgItem(int activityid)
    {
        Configs.zhekouhuodong cfg = null;

        var table = CsvMgr.Instance.getTable("zhekouhuodong");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var tcfg = table.mList[i] as Configs.zhekouhuodong;
            if (tcfg.acitiveid == activityid)
            {
                cfg = tcfg;
                break;
            }
        }

        return cfg;
    }


    /// <summary>
    /// Hint for the limited-time discount: any non-empty piece of the open activity's row that is
    /// both under its purchase limit and affordable.
    /// </summary>
    public bool GetTongYongItemHint()
    {
        bool status = false;

        if (Instance.m_tongyongItemInfo == null)
        {
            return status;
        }

        int activityid = GetTongYongActivityId();
        var cfg = GetTongYongCfgItem(activityid);
        if (cfg == null)
        {
            return status;
        }

        for (int i = 0;i < cfg.piece.Length; i++)
        {
            var id = cfg.piece[i];
            // Slot id 0 means an empty slot and is skipped.
            if (id == 0)
            {
                continue;
            }
            // Discount is in tenths: cost 300 with discount 8 gives floor(300 × 0.8) = 240.
            int discount = Mathf.FloorToInt(cfg.costprice[i] * (cfg.discount[i] / 10.0f));
            if (Instance.GetTongYongItemGetAward(id, cfg.times[i]))
            {
                continue;
            }
            if(!Instance.GetTongYongItemFlag(id,cfg.times[i],discount))
            {
                continue;
            }
            // The loop keeps going after a match, but the result is the same true.
            status = true;
        }
        return status;
    }
    #endregion

    #region 节日登陆

    public void OnRetJieRiLogin(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
        // Replaces the festival login snapshot whose day count and state mask feed the two checks
        // below.
        m_jieRiLoginInfo = (RENNOTIA.MsgData_sJieRiLoginRet)parameter.msgParameter;
    }

    public void OnRetGetJieRiLoginReward(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sGetJieRiLoginRewardRet data = (RENNOTIA.MsgData_sGetJieRiLoginRewardRet)parameter.msgParameter;
    }
    public bool GetJieRiLoginGetFlag(int day)
    {
        if(m_jieRiLoginInfo == null)
        {
            return false;
        }
        // The reward for a required day is reachable once the login day count reaches it.
        return m_jieRiLoginInfo.day >= (uint)day;
    }
    public bool GetJieRiLoginGetAward(int id)
    {
        if(m_jieRiLoginInfo == null)
        {
            return false;
        }
        // id 1 reads bit 0 of the claimed mask.
        if((1 & (m_jieRiLoginInfo.state>>(id -1))) > 0)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// Festival login hint: level gate from the m_HolidayGiftsPanel row, then any jieridenglu row
    /// of the open activity that is unclaimed with its day requirement met.
    /// </summary>
    public bool GetJieRiLoginHint()
    {
        bool status = false;

        var table = CsvMgr.Instance.getTable("OperationalSort");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if (cfg.className.Equals("m_HolidayGiftsPanel"))
            {
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
            }
        }

        int activityid = Instance.GetJieRiLoginAcitiveId();
        if (activityid == -1)
        {
            return status;
        }

        CsvTable jieridenglu = CsvMgr.Instance.getTable("jieridenglu");

        for (int i = 0; i < jieridenglu.Count; i++)
        {
            var cfg = jieridenglu.mList[i] as Configs.jieridenglu;
            if (cfg.activityid != activityid)
            {
                continue;
            }

            // Row ids are built as activity id × 100 + slot, so subtracting gives the slot; for
            // example activity 12 and row 1203 give slot 3, read from bit 2.
            var getAward = Instance.GetJieRiLoginGetAward(cfg.id - activityid * 100);

            // The row's type field holds the required login day count.
            var isFlag = Instance.GetJieRiLoginGetFlag(cfg.type);

            if (!getAward)
            {
                status = true;
            }

            if (!isFlag)
            {
                status = false;
            }

            if (status)
            {
                break;
            }
        }

        return status;
    }

    public int GetJieRiLoginAcitiveId()
    {
        return GetAcitiveId((int)EnActivityType.m_HolidayGiftsPanel);
    }

    #endregion

    #region 节日活动

    public void OnRetJieRiTask(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_jieRitaskInfo = (RENNOTIA.MsgData_sJieRiTaskRet)parameter.msgParameter;
    }

    public void OnRetGetJieRiTaskReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }

    /// <summary>
    /// Festival task hint: level gate from the m_FestivalActivityPanel row, then any jierhuoyue row
    /// of the open activity that is unclaimed with its progress target met.
    /// </summary>
    public bool GetJieRiTaskHint()
    {
        bool status = false;
        var table = CsvMgr.Instance.getTable("OperationalSort");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if (cfg.className.Equals("m_FestivalActivityPanel"))
            {
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
            }
        }
        int activityid = Instance.GetJieRiTaskAcitiveId();
        if (activityid == -1)
        {
            return status;
        }

        CsvTable jierhuoyue = CsvMgr.Instance.getTable("jierhuoyue");
        for (int i = 0; i < jierhuoyue.Count; i++)
        {
            var cfg = jierhuoyue.mList[i] as Configs.jierhuoyue;
            if (cfg.activityid != activityid)
            {
                continue;
            }

            var getAward = Instance.GetJieRiTaskGetAward(cfg.id);

            // eventid selects the progress type and param is the required count, as in the task
            // hint above.
            var isFlag = Instance.GetJieRiTaskFlag(cfg.eventid, cfg.param);

            if (!getAward)
            {
                status = true;
            }

            if (!isFlag)
            {
                status = false;
            }

            if (status)
            {
                break;
            }
        }
        return status;
    }

    /// <summary>
    /// Returns the times of the last data entry with this type, or 0 when none exists.
    /// </summary>
    public int GetJieRiTaskCount(int type)
    {
        if (m_jieRitaskInfo == null)
        {
            return 0;
        }

        MsgData_sJieRiTaskRet list = m_jieRitaskInfo;
        RENNOTIA.TaskData task = null;
        int count = 0;
        for (int i = 0; i < list.data.Count; i++)
        {
            task = list.data[i];
            if (task.type == type)
            {
                count = (int)task.times;
            }
        }

        return count;
    }

    /// <summary>
    /// The last matching entry decides whether times reach the target.
    /// </summary>
    public bool GetJieRiTaskFlag(int type,int totalTimes)
    {
        if (m_jieRitaskInfo == null)
        {
            return false;
        }
        MsgData_sJieRiTaskRet list = m_jieRitaskInfo;
        RENNOTIA.TaskData task = null;
        bool isFlag = false;
        for (int i = 0; i < list.data.Count; i++)
        {
            task = list.data[i];
            if (task.type == type)
            {
                isFlag = task.times >= totalTimes;
            }
        }

        return isFlag;
    }

    /// <summary>
    /// A state entry with this index and a positive State counts as claimed.
    /// </summary>
    public bool GetJieRiTaskGetAward(int type)
    {
        if (m_jieRitaskInfo == null)
        {
            return false;
        }
        MsgData_sJieRiTaskRet list = m_jieRitaskInfo;
        RENNOTIA.TaskState task = null;
        bool isFlag = false;
        for (int i = 0; i < list.state.Count; i++)
        {
            task = list.state[i];
            if (task.index == type)
            {
                isFlag = task.State > 0 ? true : false;
            }
        }

        return isFlag;
    }

    public int GetJieRiTaskAcitiveId()
    {
        return GetAcitiveId((int)EnActivityType.m_FestivalActivityPanel);
    }

    #endregion

    #region 节日折扣

    public void OnRetJieRiItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_JieRiItemInfo = (RENNOTIA.MsgData_sJieRiItemRet)parameter.msgParameter;
    }
    public void OnRetBuyJieRiItem(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }

    /// <summary>
    /// Only the discounted price matters: affordable when the yuanbao held reaches it.
    /// </summary>
    public bool GetJieRiItemFlag(int id, int totalTimes,int discount)
    {
        return MainRole.Instance.yuanbao >= discount;
    }
    /// <summary>
    /// Returns true when an info entry with this id has reached the purchase limit.
    /// </summary>
    public bool GetJieRiItemGetAward(int id, int totalTimes)
    {
        if (m_JieRiItemInfo == null)
        {
            return false;
        }
        bool isFlag = true;
        for (int i = 0; i < m_JieRiItemInfo.info.Count; i++)
        {
            var info = m_JieRiItemInfo.info[i];
            if (info.id == id && info.times >= totalTimes)
            {
                isFlag = false;
            }
        }

        return !isFlag;
    }


    /// <summary>
    /// Festival discount hint: level gate from the m_SpringFestivalDiscountPanel row, then any
    /// jierizhekou row of the open activity that is under its limit and affordable.
    /// </summary>
    public bool GetJieRiHint()
    {
        bool status = false;

        var table = CsvMgr.Instance.getTable("OperationalSort");
        for(int i = 0;i < table.mList.Count;i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if(cfg.className.Equals("m_SpringFestivalDiscountPanel"))
            {
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
            }
        }

        int activityid = Instance.GetBuyJieRiAcitiveId();
        if (activityid == -1)
        {
            return false;
        }

        CsvTable jierizhekou = CsvMgr.Instance.getTable("jierizhekou");

        for (int i = 0; i < jierizhekou.Count; i++)
        {
            var cfg = jierizhekou.mList[i] as Configs.jierizhekou;
            if (cfg.activityid != activityid)
            {
                continue;
            }

            // Same tenths rule as the limited-time discount: cost 200 with discount 5 gives 100.
            int discount = Mathf.FloorToInt(cfg.cost_price * (cfg.discount / 10.0f));
            var getAward = Instance.GetJieRiItemGetAward(cfg.id, cfg.times);

            var isFlag = Instance.GetJieRiItemFlag(cfg.id, cfg.times, discount);

            // As in the other hints, the flag survives only for a row both under its limit and
            // affordable.
            if (!getAward)
            {
                status = true;
            }

            if (!isFlag)
            {
                status = false;
            }

            if (status)
            {
                break;
            }
        }

        return status;
    }

    /// <summary>
    /// Left purchases are the limit minus times bought, clamped at 0; no data returns the full
    /// limit.
    /// </summary>
    public int GetJieRiItemLeftTime(int id, int totalTimes)
    {
        if (m_JieRiItemInfo == null)
        {
            return totalTimes;
        }
        int leftTimes = totalTimes;

        for (int i = 0; i < m_JieRiItemInfo.info.Count; i++)
        {
            var info = m_JieRiItemInfo.info[i];
            if (info.id == id)
            {
                leftTimes = Mathf.Max(0, totalTimes - (int)info.times);
            }
        }

        return leftTimes;

    }
    public int GetBuyJieRiAcitiveId()
    {
        return GetAcitiveId((int)EnActivityType.m_SpringFestivalDiscountPanel);
    }

    #endregion

    #region 节日充值

    public void OnRetJieRiRecharge(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Replaces the festival recharge snapshot that GetJieRiRechargeFlag and
        // GetJieRiRechargeGetAward read.
        m_JieRiRechargeInfo = (RENNOTIA.MsgData_sJieRiRechargeRet)parameter.msgParameter;
    }
    public void OnRetGetJieRiRechargeReward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
    }

    #endregion



    public void OnRetDailyRechargeInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        m_DailyRechargeInfo = (RENNOTIA.MsgData_sRetDailyRechargeInfo)parameter.msgParameter;
    }
    public void OnRetDailyRechargeGetPrizeResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sRetDailyRechargePrizeResult data = (RENNOTIA.MsgData_sRetDailyRechargePrizeResult)parameter.msgParameter;

    }

    /// <summary>
    /// Continuous recharge hint: requires an open window, the level gate from the
    /// m_ContinuityRechargePanel row, and then any tier of the open activity reached but unclaimed.
    /// </summary>
    public bool GetDailyRechargeHint()
    {
        bool status = false;

        var acitveId = Instance.GetAcitiveId((int)EnActivityType.m_ContinuityRechargePanel);
        if (acitveId == -1)
        {
            return status;
        }

        var table = CsvMgr.Instance.getTable("OperationalSort");
        var openserverday = Instance.GetOpenServerDay();
        for (int i = 0; i < table.mList.Count; i++) {
            var cfg = table.mList [i] as OperationalSort;

            if (cfg.className.Equals ("m_ContinuityRechargePanel")) {
                if (cfg.level > MainRole.Instance.level) {
                    return status;
                }
            }
        }

        var info = Instance.m_DailyRechargeInfo;
        if(info == null)
        {
            return status;
        }

        var table2 = Instance.m_DailyTotalRechargeCfg;
        if(table2 == null)
        {
            return status;
        }

        MsgData_stDailyTotalRechargeCfg cfg2 = null;
        // Only tiers of the open activity are checked, and all of them are scanned.
        for (int i = 0; i < table2.pointset.Count; i++) {
            if (table2.pointset [i].activityid == acitveId) {
                cfg2 = table2.pointset [i];

                // getstate holds claimed bits and state holds reached bits, both tested by 1-based
                // index.
                var isgetAward = isAwardStatus(info.getstate, (int)cfg2.index);
                var isAward = isAwardStatus (info.state, (int)cfg2.index);
                // Claimed tiers are skipped; any reached, unclaimed tier sets the hint.
                if (isgetAward) {
                    continue;
                }
                if (isAward) {
                    status = true;
                }
            }
        }

        return status;
    }
    /// <summary>
    /// Tests bit no-1 of state; for example state 6 (binary 110) gives true for no 2 and 3 and
    /// false for no 1.
    /// </summary>
    public static bool isAwardStatus(int state, int no)
    {
        no -= 1;
        // With no 0 the shift count is -1, which C# masks to 31, so bit 31 is tested.
        return (state & (1 << no)) > 0;
    }





        #region 服务器数据
    public void OnRetActivityOnOffCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Rebuilds the window map from scratch: each entry's second offsets become DateTimes from
        // ServerRelativeTime, and entries are grouped by activity type.
        m_OnOffCfg = (RENNOTIA.MsgData_sRetActivityOnOffCfg)paramter.msgParameter;
        // Clearing first means windows absent from the new message disappear and none are
        // duplicated.
        m_AcitiviyOnOffCfg.Clear();
        for (int i = 0; i < m_OnOffCfg.activityinfo.Count; i++)
        {
            var tcfg = m_OnOffCfg.activityinfo[i];
            var scfg = new OActivityOnOffCfg();
            scfg.activityid =(int) tcfg.activityid;
            scfg.starttime = MainRole.Instance.ServerRelativeTime.AddSeconds(tcfg.starttime);
            scfg.endtime = MainRole.Instance.ServerRelativeTime.AddSeconds(tcfg.endtime);
            // showtime is kept as a third time; GetEndTime2 returns it as the end bound for the
            // box and card activities.
            scfg.showtime = MainRole.Instance.ServerRelativeTime.AddSeconds(tcfg.showtime);

            scfg.activitytype = tcfg.activitytype;

            List<OActivityOnOffCfg> list;
            // Several windows of one type share a list, and lookups pick the first that contains
            // now.
            if (!m_AcitiviyOnOffCfg.TryGetValue(scfg.activitytype, out list))
            {
                list = new List<OActivityOnOffCfg>();
                m_AcitiviyOnOffCfg[scfg.activitytype] = list;
            }
            list.Add(scfg);
        }
    }
    /// <summary>
    /// These handlers store the whole config message; the hint methods filter its rows by the open
    /// activity id.
    /// </summary>
    public void OnRetGodCardBoxCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_GodCardBoxCfg = (RENNOTIA.MsgData_sGodCardBoxCfg)paramter.msgParameter;
    }
    public void OnRetpointSetCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_PointSetCfg = (RENNOTIA.MsgData_sPointSetCfg)paramter.msgParameter;
    }
    public void OnRetSingleRechargeCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_SingleRechargeCfg = (RENNOTIA.MsgData_sSingleRechargeCfg)paramter.msgParameter;
    }
    public void OnRetTotalRechargeCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_TotalRechargeCfg = (RENNOTIA.MsgData_sTotalRechargeCfg)paramter.msgParameter;
    }
    public void OnRetDengluPrizeCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_DengluPrizeCfg = (RENNOTIA.MsgData_sDengluPrizeCfg)paramter.msgParameter;
    }
    public void OnRetTongyongTaskCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_ActivetyTaskCfg = (RENNOTIA.MsgData_sActivityTaskCfg)paramter.msgParameter;
    }
    public void OnRetDailyTotalRechargeCfg(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        m_DailyTotalRechargeCfg = (RENNOTIA.MsgData_sDailyTotalRechargeCfg)paramter.msgParameter;
    }
    #endregion

    /// <summary>
    /// Festival recharge hint: level gate from the m_RechargeFeedbackPanel row, then any
    /// jierichongzhi row of the open activity that is unclaimed and whose amount is reached.
    /// </summary>
    public bool GetJieRiRechargeHint()
    {
        bool status = false;

        int day = Instance.GetOpenServerDay();
        var table = CsvMgr.Instance.getTable("OperationalSort");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;

            if (cfg.className.Equals("m_RechargeFeedbackPanel"))
            {
                if (cfg.level > MainRole.Instance.level)
                {
                    return status;
                }
                // Only the first row with this class name is checked.
                break;
            }
        }

        int activityid = Instance.GetJieRiRechargeAcitiveId();
        if (activityid == -1)
        {
            return status;
        }

        CsvTable jierichongzhi = CsvMgr.Instance.getTable("jierichongzhi");

        for (int i = 0; i < jierichongzhi.Count; i++)
        {
            var cfg = jierichongzhi.mList[i] as Configs.jierichongzhi;
            if (cfg.activityid != activityid)
            {
                continue;
            }
            // Slot = row id minus activity id × 100; for example row 504 of activity 5 reads
            // claimed bit 3.
            var getAward = Instance.GetJieRiRechargeGetAward(cfg.id - activityid * 100);

            // tp chooses which recharged total the row's yuanbao amount is compared with.
            var isFlag = Instance.GetJieRiRechargeFlag(cfg.tp, cfg.yuanbao);

            if (getAward)
            {
                continue;
            }

            if (!isFlag)
            {
                continue;
            }

            status = true;
            break;

        }

        return status;
    }

    public bool GetJieRiRechargeFlag(int type,int yuanbao)
    {
        if(m_JieRiRechargeInfo == null)
        {
            return false;
        }

        // Type 1 compares addyuanbao; every other type compares resetyuanbao.
        if(type == 1)
        {
            return m_JieRiRechargeInfo.addyuanbao >= yuanbao;
        }

        return m_JieRiRechargeInfo.resetyuanbao >= yuanbao;
    }

    public bool GetJieRiRechargeGetAward(int id)
    {
        if (m_JieRiRechargeInfo == null)
        {
            return false;
        }

        // id-1 is computed before the shift, so id 1 tests bit 0.
        return  (1 & (m_JieRiRechargeInfo.state >> id - 1)) != 0;
    }

    public DateTime GetStartTime(OActivityOnOffCfg cfg)
    {
        return cfg.starttime;
    }

    public DateTime GetEndTime(OActivityOnOffCfg cfg)
    {
        return cfg.endtime;
    }
    /// <summary>
    /// Returns showtime, which the box and card id lookups use as their end bound in place of
    /// endtime.
    /// </summary>
    public DateTime GetEndTime2(OActivityOnOffCfg cfg)
    {
        return cfg.showtime;
    }

    /// <summary>
    /// Uses the endtime-bounded window; -1 when closed.
    /// </summary>
    public int GetJieRiRechargeAcitiveId()
    {
        return GetAcitiveId((int)EnActivityType.m_RechargeFeedbackPanel);
    }

    /// <summary>
    /// 取得活动剩余时间
    /// </summary>
    /// <returns></returns>
    public string GetSurplusTimes(OperationalSort cfg)
    {
        string desc = string.Empty;
        if(cfg == null)
        {
            return desc;
        }

        if(cfg.openType == 4)
        {
            int startDay = cfg.startDay;
            int loopTime = cfg.loop_time;
            int openServerDay = Instance.GetOpenServerDay();
            // Finds the last day of the current cycle: for example startDay 3, loop_time 7 and
            // open-server day 5 give (5-3)/7+1 = 1, then 1×7+3-1 = 9.
            int curDay = openServerDay - startDay;
            curDay = curDay / loopTime + 1;
            curDay = curDay * loopTime + startDay -1;

            // Day d of the server lies d-1 days after opening, so day 9 lands 8 days after
            // serveropentime.
            DateTime closeTime = MainRole.Instance.ServerRelativeTime.AddSeconds((double)MainRole.Instance.serveropentime + 86400 * (curDay-1));
            DateTime servertime = MainRole.Instance.GetServerCurTime();

            // The cycle ends at 23:59:59 of that date.
            DateTime closeTimeDT = new DateTime(closeTime.Year, closeTime.Month, closeTime.Day, 23, 59, 59);
            TimeSpan sp = closeTimeDT - servertime;
            int tsecond = System.Convert.ToInt32(sp.TotalSeconds);


            // Units shrink as the span shrinks, and the span is labelled ended at or below zero.
            if (sp.TotalSeconds > 86400)
            {
                desc = sp.Days+ "天"+ sp.Hours + "小时" + sp.Minutes + "分钟";
            }
            else if (sp.TotalSeconds > 3600)
            {
                desc =sp.Hours + "小时" + sp.Minutes + "分钟";
            }
            else if (sp.TotalSeconds > 60)
            {
                desc = sp.Minutes + "分钟";
            }
            else if (sp.TotalSeconds > 0)
            {
                desc = "小于1分钟";
            }
            else if (sp.TotalSeconds <= 0)
            {
                desc = "活动已结束";
            }

            // A span of zero or more gets the remaining-time prefix.
            if (sp.TotalSeconds >= 0)
            {
                desc = "剩余时间:  " + desc;
            }

        }
        else if (cfg.openType == (int)EnActivityOpenType.UNIFIED)//时间点
        {
            // Starts from the ended text, which stays when the class name maps to no window or no
            // window contains now.
            desc = "活动已结束";
            int type = 0;
            // The row's className must match an EnActivityType member name; otherwise type stays
            // 0.
            if (Enum.IsDefined(typeof(EnActivityType), cfg.className))
            {
                type = (int)Enum.Parse(typeof(EnActivityType), cfg.className);
            }

            List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
            if (!m_AcitiviyOnOffCfg.TryGetValue(type, out list))
            {
                return desc;
            }
            DateTime servertime = MainRole.Instance.GetServerCurTime();
            for (int i = 0; i < list.Count; i++)
            {
                var cfg2 = list[i]; 
                DateTime startTime = GetStartTime(cfg2);
                DateTime endTime = GetEndTime(cfg2);
                DateTime curTime = MainRole.Instance.GetServerCurTime();

                TimeSpan startSpan = curTime - startTime;
                TimeSpan endSpan = curTime - endTime;
                // The first window with start ≤ now < endtime supplies the remaining time.
                if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0) {

                    endSpan = endTime - curTime;
                    if (endSpan.TotalSeconds > 86400)
                    {
                        desc = endSpan.Days + "天" + endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                    }
                    else if (endSpan.TotalSeconds > 3600)
                    {
                        desc = endSpan.Hours + "小时" + endSpan.Minutes + "分钟";
                    }
                    else if (endSpan.TotalSeconds > 60)
                    {
                        desc = endSpan.Minutes + "分钟";
                    }
                    else
                    {
                        desc = "小于1分钟";
                    }
                    desc = "剩余时间:  " + desc;
                    break;
                }
            }
        }

        return desc;
    }

    /// <summary>
    /// 取得活动是否存在新提示
    /// </summary>
    /// <returns></returns>
    public bool GetActivityNewTips(int activityId)
    {
        bool isnewTip = false;

        // No open window means no marker.
        OActivityOnOffCfg cfg = GetActivityCfg(activityId);
        if (cfg == null)
        {
            return isnewTip;
        }

        List<ActivityNewCfg> list = ReadNewTips();
        ActivityNewCfg acfg = null;
        for (int i = 0; i < list.Count; i++)
        {
            var tcfg = list[i];
            // Saved markers are matched by activity key and actor id.
            if (tcfg.acitiveId == activityId && tcfg.actorid == MainRole.Instance.actorid)
            {
                acfg = tcfg;
                break;
            }
        }
        // With no saved record, a fresh record with status 0 is used, so an unseen open activity
        // counts as new; it is not saved here.
        if (acfg == null)
        {
            acfg = new ActivityNewCfg();
            acfg.acitiveId = activityId;
            acfg.starttime = cfg.starttime.ToFileTimeUtc();
            acfg.endtime = cfg.endtime.ToFileTimeUtc();
            acfg.newstatus = 0;
            acfg.actorid = (uint)MainRole.Instance.actorid;
        }
        // The saved status is reset only when both saved times differ from the current window's
        // times; this reset is local and not saved.
        if (acfg.starttime != cfg.starttime.ToFileTimeUtc() &&
            acfg.endtime != cfg.endtime.ToFileTimeUtc())
        {
            acfg.newstatus = 0;
        }

        if (acfg.newstatus == 0)
        {
            isnewTip = true;
        }

        return isnewTip;
    }
    /// <summary>
    /// 设置活动是否存在新提示
    /// </summary>
    /// <returns></returns>
    public void SetActivityNewTips(int activityId,int newStatus = 1)
    {

        OActivityOnOffCfg cfg = GetActivityCfg(activityId);
        if (cfg == null)
        {
            return;
        }

        List<ActivityNewCfg> list = ReadNewTips();
        ActivityNewCfg acfg = null;
        for (int i = 0; i < list.Count; i++)
        {
            var tcfg = list[i];
            // The record's window times are refreshed as well, so the GetActivityNewTips
            // comparison matches this window afterwards.
            if (tcfg.acitiveId == activityId && tcfg.actorid == MainRole.Instance.actorid)
            {
                acfg = tcfg;
                acfg.starttime = cfg.starttime.ToFileTimeUtc();
                acfg.endtime = cfg.endtime.ToFileTimeUtc();
                tcfg.newstatus = newStatus;
                break;
            }
        }
        // A first visit adds a new record for this actor.
        if (acfg == null)
        {
            acfg = new ActivityNewCfg();
            acfg.acitiveId = activityId;
            acfg.starttime = cfg.starttime.ToFileTimeUtc();
            acfg.endtime = cfg.endtime.ToFileTimeUtc();
            acfg.newstatus = newStatus;
            acfg.actorid = (uint)MainRole.Instance.actorid;
            list.Add(acfg);
        }

        // The whole list is rewritten, which keeps other actors' records.
        SaveNewTips(list);
    }

    /// <summary>
    /// 活动新提醒
    /// </summary>
    /// <returns></returns>
    public bool GetNewTipsHint()
    {
        bool status = false;
        CsvTable table = CsvMgr.Instance.getTable("OperationalSort");
        for (int i = 0; i < table.mList.Count; i++)
        {
            var cfg = table.mList[i] as OperationalSort;
            if (cfg == null)
            {
                continue;
            }
            if (cfg.openType != (int)EnActivityOpenType.UNIFIED)
            {
                continue;
            }
            int type = 0;
            // The class name is turned into the EnActivityType value by name; names not in the
            // enum give 0.
            if (Enum.IsDefined(typeof(EnActivityType), cfg.className))
            {
                type = (int)Enum.Parse(typeof(EnActivityType), cfg.className);
            }
            status = Instance.GetActivityNewTips(type);
            if (status)
            {
                break;
            }
        }
        return status;
    }

    /// <summary>
    /// 保存缓存
    /// </summary>
    /// <param name="list"></param>
    public void SaveNewTips(List<ActivityNewCfg> list)
    {
        StringBuilder txt = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            var cfg = list[i];
            txt.Append(string.Format("{0} {1} {2} {3} {4}", cfg.acitiveId, cfg.starttime, cfg.endtime, cfg.newstatus, cfg.actorid));
            if (i != list.Count - 1)
            {
                txt.Append('\n');
            }
        }

        // Stored as one string under KeyNewTips, replacing the previous value.
        PlayerPrefs.SetString(KeyNewTips, txt.ToString());
    }

    /// <summary>
    /// PlayerPrefs key shared by SaveNewTips and ReadNewTips.
    /// </summary>
    public string KeyNewTips = "KeyNewTips";
    /// <summary>
    /// Parses the string written by SaveNewTips into records; an absent key gives an empty list.
    /// </summary>
    public List<ActivityNewCfg> ReadNewTips()
    {
        List<ActivityNewCfg> retList = new List<ActivityNewCfg>();
        var flag = PlayerPrefs.HasKey(KeyNewTips);
        if (!flag)
        {
            return retList;
        }
        var text = PlayerPrefs.GetString(KeyNewTips, string.Empty);
        var data = text.Split(new char[] { '\n' });
        if (data != null)
        {

            foreach (var line in data)
            {
                var cols = line.Split(new char[] { ' ' });
                // Lines that do not have exactly five fields are dropped.
                if (cols != null && cols.Length == 5)
                {
                    ActivityNewCfg cfg = new ActivityNewCfg();
                    // A field that fails to parse is left as 0 by TryParse.
                    Int32.TryParse(cols[0], out cfg.acitiveId);
                    Int64.TryParse(cols[1], out cfg.starttime);
                    Int64.TryParse(cols[2], out cfg.endtime);
                    Int32.TryParse(cols[3], out cfg.newstatus);
                    UInt32.TryParse(cols[4], out cfg.actorid);
                    retList.Add(cfg);
                }
            }

        }

        return retList;
    }
    /// <summary>
    /// Despite the parameter name, the key is an activity type; returns that type's first window
    /// with start ≤ now &lt; endtime, or null.
    /// </summary>
    public OActivityOnOffCfg GetActivityCfg(int activityId)
    {
        OActivityOnOffCfg cfg = null;
        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue(activityId, out list))
        {
            return cfg;
        }

        for (int i = 0; i < list.Count; i++)
        {
            var cfg2 = list[i];
            DateTime startTime = GetStartTime(cfg2);
            DateTime endTime = GetEndTime(cfg2);
            DateTime curServerTime = MainRole.Instance.GetServerCurTime();

            TimeSpan startSpan = curServerTime - startTime;
            TimeSpan endSpan = curServerTime - endTime;
            // Start is inclusive and endtime exclusive.
            if (startSpan.TotalSeconds >= 0 && endSpan.TotalSeconds < 0)
            {
                cfg = cfg2;
                break;
            }
        }
        return cfg;

    }

    /// <summary>
    /// Returns the activity id of the open window for this type, or -1; many hint checks use -1 as
    /// their closed signal.
    /// </summary>
    public int GetAcitiveId(int activityType)
    {
        int Id = -1;
        OActivityOnOffCfg cfg = GetActivityCfg(activityType);
        if (cfg != null)
        {
            Id = cfg.activityid;
        }
        return Id;
    }

    /// <summary>
    /// Fills day-of-window and days-left for the open recharge-back window; both ref values stay
    /// unchanged when no window is open.
    /// </summary>
    public void GetRechargeBackOpenServerDay(ref int curDay,ref int leftDay)
    {
        List<OActivityOnOffCfg> list = new List<OActivityOnOffCfg>();
        if (!m_AcitiviyOnOffCfg.TryGetValue((int)EnActivityType.m_RechargeBack, out list))
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            var cfg2 = list[i];
            DateTime startTime = Instance.GetStartTime(cfg2);
            DateTime endTime = Instance.GetEndTime(cfg2);
            DateTime curServerTime = MainRole.Instance.GetServerCurTime();

            TimeSpan startSpan = curServerTime - startTime;
            TimeSpan endSpan = endTime - curServerTime;

            // Elapsed and remaining times are whole seconds rounded by Convert.ToInt32.
            int openServerDay = System.Convert.ToInt32(startSpan.TotalSeconds);
            int surplusHours = System.Convert.ToInt32(endSpan.TotalSeconds);
            if (openServerDay >= 0 && surplusHours > 0)
            {
                // Both counts are 1-based: for example 30 hours elapsed and 50 hours left give
                // curDay 2 and leftDay 3.
                curDay =openServerDay/86400 + 1;
                leftDay = surplusHours / 86400 +1;
                break;
            }

        }
    }

    /// <summary>
    /// 活动类型
    /// </summary>
    public enum EnActivityType
    {
        /// <summary>
        /// Numbering starts at 1 and each member follows in order; these values are the keys
        /// compared with the server's activitytype, and member names must match
        /// OperationalSort.className for the name lookups.
        /// </summary>
        AcitiveBox = 1, //神将宝箱
        AcitiveCard,//点将台
        AcitiveZcjb,//招财进宝
        m_HolidayGiftsPanel,//节日登陆
        m_RechargeFeedbackPanel,//充值回馈
        m_FestivalActivityPanel,//节日活动
        m_SpringFestivalDiscountPanel,//节日折扣
        m_RankPowerPanel,//排行榜
        m_AchieveChangePanel,//成就任务
        m_RechargeBack,//充值返利
        m_DayRechargePanel,//单笔充值
        m_SignInRechargePanel,//累计充值
        m_LoginAwardPanel,//登录活动
        m_LimitTimeDiscountPanel, //限时折扣
        type_Wheel,  //转盘活动
        m_ContinuityRechargePanel,//持续充值
        /// <summary>
        /// Follows the last activity member, so its value equals the number of members above it
        /// plus 1.
        /// </summary>
        ActivityTypeNum,
    }

    /// <summary>
    /// OperationalSort.openType: from open day startDay on, from startDay to endDay, or in the
    /// server's time windows (OActivityOnOffCfg).
    /// </summary>
    public enum EnActivityOpenType
    {
        FIXED_DAY = 1,
        RANGE_DAY = 2,
        /// <summary>
        /// Rows of this type get their time text and "new" markers from the server windows.
        /// </summary>
        UNIFIED = 3,
    }

    /// <summary>
    /// ActivityNewCfg.newstatus: 0 shows the "new" marker, READED clears it.
    /// </summary>
    public enum EnActivityNewStatus
    {
        /// <summary>
        /// SetActivityNewTips stores 1 by default, and GetActivityNewTips treats any status other
        /// than 0 as read.
        /// </summary>
        EN_ACTIVITY_NEW_STATUS_READED = 1,
    }

    #endregion

}
