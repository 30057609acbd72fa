/*
 * Drives a daily cumulative recharge panel with a row of reward boxes, each tied to a 1-based
 * index that matches config entries. ShowInfo reads the manager's cached recharge info and config,
 * finds each box's entry for activity key 16, and sets the box's open or closed sprite and its
 * claimable marker from two state fields. A click on a box does one of three things: it says the
 * box is already claimed, sends a claim request, or shows the reward tips. Listeners are added in
 * OnEnable and removed in OnDisable. Recharge success and claim results request fresh info, and
 * the info event redraws the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;



//持续性充值打折
public class ContinuityRechargePanel : BaseActivitySinglePanel
{
    public UILabel mActiveTimeLabel;
    public UILabel mRechargeValue;
    public UILabel mRechargeProgress;
    public string strDesc = string.Empty;
    public CommonUIButton[] mAwardBtn;//当前档 宝箱按钮

    void Awake()
    {
        for (int i = 0; i < mAwardBtn.Length; i++)
        {
            // Box i passes i+1 both as its callback argument and as mIndex, so CallClick and
            // ShowInfo match config entries by the same 1-based index; the third button maps to
            // index 3.
            mAwardBtn[i].SetClickCallBack(CallClick, i+1);
            mAwardBtn[i].mIndex = i + 1;
        }
    }
    void Start()
    {


    }
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYRECHAREINFO, OnRetDailyRechargeInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYRECHARGEPRIZER_RESULT, OnRetDailyRechargeGetPrizeResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnRechageSuccess);
        
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYRECHAREINFO, OnRetDailyRechargeInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYRECHARGEPRIZER_RESULT, OnRetDailyRechargeGetPrizeResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnRechageSuccess);
    }
    public void ShowInfo()
    {
        //获得奖励相关信息
        MsgData_sRetDailyRechargeInfo reda = OperationalActivityMgr.Instance.m_DailyRechargeInfo;
        // Without cached info or config nothing is redrawn, and the boxes keep their previous
        // look.
        if (reda == null)
            return;

        //获得活动配置
        MsgData_sDailyTotalRechargeCfg activeCfg = OperationalActivityMgr.Instance.m_DailyTotalRechargeCfg;
        if (activeCfg == null)
            return;


        // Key 16 is used again in CallClick and in the description lookup, so all of them select
        // entries of the same activity.
        int iActiveID = OperationalActivityMgr.Instance.GetAcitiveId(16);

        //当前累计充值额
        mRechargeValue.text = "9999";
        for (int i = 0; i < mAwardBtn.Length; i++)
        {
            var btn = mAwardBtn[i];
            MsgData_stDailyTotalRechargeCfg tmpCfg9 = null;
            // The loop does not break, so when several entries share the activity id and index,
            // the last one wins.
            for (int j = 0; j < activeCfg.pointset.Count; j++)
            {
                if (activeCfg.pointset[j].activityid == iActiveID &&
                    activeCfg.pointset[j].index == btn.mIndex)
                {
                    tmpCfg9 = activeCfg.pointset[j];
                }
            }
            // A box with no matching config entry keeps its previous sprite and marker.
            if (tmpCfg9 == null)
            {
                continue;
            }

            //修改当前进度
            if (tmpCfg9.index == reda.days)
            {
                // Only the box whose index equals reda.days drives the progress label; with days
                // 3, 150 yuanbao paid and a total of 300 for box 3, it shows "150/300".
                mRechargeProgress.text = string.Format("{0}/{1}", reda.yuanbao, tmpCfg9.totalyuanbao);
                mRechargeValue.text = tmpCfg9.totalyuanbao.ToString();
            }

            //获取界面状态
            bool isGetAward = OperationalActivityMgr.isAwardStatus(reda.getstate, btn.mIndex);
            bool isCanGet = OperationalActivityMgr.isAwardStatus(reda.state, btn.mIndex);

            // The marker is hidden first, so a box that is no longer claimable loses it.
            btn.mUiSprite_2.gameObject.SetActive(false);

            //修改状态界面
            if (isGetAward)
            {
                //已领取
                if (btn.mIndex == 7)
                {
                    // Box index 7 uses its own pair of sprite names.
                    btn.SetSprite("box_open_bai");
                }
                else
                {
                    btn.SetSprite("box_open");
                }
            }
            else
            {
                //未领取
                if (btn.mIndex == 7)
                {
                    btn.SetSprite("box_close_bai");
                }
                else
                {
                    btn.SetSprite("box_close");
                }
                // The marker appears only on a box that is claimable and not yet claimed.
                if (isCanGet)
                {
                    //可领取
                    btn.mUiSprite_2.gameObject.SetActive(true);
                }
            }
            
        }

    }

    /// <summary>
    /// index arrives boxed from SetClickCallBack and is unboxed with (int) at each use.
    /// </summary>
    public void CallClick(object index)
    {
        //获得奖励相关信息
        MsgData_sRetDailyRechargeInfo reda = OperationalActivityMgr.Instance.m_DailyRechargeInfo;
        if (reda == null)
            return;

        //获得活动配置
        MsgData_sDailyTotalRechargeCfg activeCfg = OperationalActivityMgr.Instance.m_DailyTotalRechargeCfg;
        if (activeCfg == null)
            return;


        int iActiveID = OperationalActivityMgr.Instance.GetAcitiveId(16);


        MsgData_stDailyTotalRechargeCfg tmpCfg9 = null;
        for (int j = 0; j < activeCfg.pointset.Count; j++)
        {
            if (activeCfg.pointset[j].activityid == iActiveID &&
                activeCfg.pointset[j].index == (int)index)
            {
                tmpCfg9 = activeCfg.pointset[j];
            }
        }
        if (tmpCfg9 == null)
        {
            return;
        }
        //判断是否能够领取
        bool isGetAward = OperationalActivityMgr.isAwardStatus(reda.getstate, (int)index);
        bool isCanGet = OperationalActivityMgr.isAwardStatus(reda.state, (int)index);
        // The claimed check comes first, so a claimed box never sends a request even when its
        // claimable bit is also set.
        if (isGetAward)
        {
            //已领取
            Tips.SetTipsText("奖励已领取", string.Empty);
        }
        else if (isCanGet)
        {
            // The reply is handled by OnRetDailyRechargeGetPrizeResult through
            // GE_MSG_DAILYRECHARGEPRIZER_RESULT.
            NetLogicGame.Instance.SendcReqGetDailyRechargePrize((int)index);
        }
        else
        {
            //显示可获得东西
            string tmpStr = OperationalActivityMgr.Instance.GetOperationDescStr(16, (int)tmpCfg9.type);
            // Every "#" in the description becomes the box's total; a template "charge # yuanbao"
            // with total 300 gives "charge 300 yuanbao".
            string tmpStr2 = tmpStr.Replace("#", tmpCfg9.totalyuanbao.ToString());


            GetItemTipsEx.SetTipsItem((List<MsgData_sAwardItem>)tmpCfg9.awarditem, tmpStr2);
        }

    }

    public void OnRetDailyRechargeInfo(GameEvent ge, EventParameter paramter)
    {
        RefshInfo();
    }

    public void RefshInfo()
    {
        // The hint sprites are told to refresh before the panel redraws.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        ShowInfo();
    }

    public void OnRetDailyRechargeGetPrizeResult(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetDailyRechargePrizeResult data = paramter.msgParameter as MsgData_sRetDailyRechargePrizeResult;
        // Result 1 ends the handler with no tips, no new request and no redraw.
        if (data.result == 1)
            return;

        GetItemTips.SetTipsItem((List<MsgData_sAwardItem>)data.items, string.Empty);
        // The server's reply arrives as GE_MSG_DAILYRECHAREINFO and redraws again, after the
        // immediate redraw below has used the cached data.
        NetLogicGame.Instance.SendReqDailyRechargeInfo();

        RefshInfo();
    }
    /// <summary>
    /// 充值成功
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="paramter"></param>
    public void OnRechageSuccess(GameEvent ge, EventParameter paramter)
    {
        // This only requests fresh data; the redraw happens when the info event arrives.
        NetLogicGame.Instance.SendReqDailyRechargeInfo();
    }
    public override void Show()
    {
        base.Show();
        // GetSurplusTime then refreshes itself every 30 seconds while the panel is shown.
        GetSurplusTime();
        ShowInfo();
    }
    public override void Hide()
    {
        base.Hide();
        // Stops the repeating 30-second refresh that Show started.
        CancelInvoke("GetSurplusTime");
        CleanUpActiveItem();
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public void OnBuyClick()
    {

    }

    public void GetSurplusTime()
    {
        // Without a toggle, no refresh is scheduled and the time label is left unchanged.
        if (m_curToggle == null)
            return;
        // The refresh is scheduled before the label is written, so it keeps repeating every 30
        // seconds until Hide cancels it.
        Invoke("GetSurplusTime", 30);
        string text = string.Empty;

        text += OperationalActivityMgr.Instance.GetSurplusTimes(m_curToggle.m_cfg);
        mActiveTimeLabel.text = text;
    }
}
