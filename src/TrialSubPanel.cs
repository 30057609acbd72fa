/*
 * Drives the trial tab of the league screen. Show either displays the first-open view or sends a
 * trial-info request between ConnectStart and ConnectSuccess. OnGetTrailInfo then arranges the
 * sign-up button and the dispatch list according to LeagueMgr.CurrentStep and the issign flag. The
 * dispatch list reuses pooled TrialDipatchItem rows. While no qualification result exists, it
 * re-requests the info every 10 seconds through Invoke until Hide, OnDisable or closing the list
 * cancels it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Extension;
using RENNOTIA;

public class TrialSubPanel : OptionItem
{
    public Transform m_FirstOpenTran;
    public UILabel m_FirstTime;
    public Transform m_NormalTran;
    public Transform m_NoticeTransform;
    public UILabel m_NoticeLabel;
    public UISprite m_SignBtn;
    public UILabel m_SignBtnLabel;
    public Transform m_DispatchBtn;
    public Transform m_DispatchTran;
    public GameObject m_ItemParent;

    private MsgData_sGetLiansaistep1 m_Data;

    /// <summary>
    /// A pool of rows created on demand and reused across refreshes; rows are never removed from
    /// it, only hidden.
    /// </summary>
    List<TrialDipatchItem> m_Dipachers = new List<TrialDipatchItem>();

    GameObject DispachObj
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/League/TrialDispatchItem");
        }
    }
    void Start()
    {
        UIEventListener.Get(m_SignBtn.gameObject).onClick = OnClickSignBtn;
    }
    public override void Show()
    {
        base.Show();

        base.transform.SetActiveEx(true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_TRIAL_INFO, OnGetTrailInfo);
        // Before sign-up opens nothing is requested, so ConnectStart is called only on the branch
        // that sends a request.
        if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.BEFORESIGN)
        {
            m_NormalTran.SetActiveEx(false);
            m_DispatchTran.SetActiveEx(false);
            CommonTools.SetRenderActive(m_FirstOpenTran, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_FirstOpenTran, false);
            ConnectStart();
            NetLogicGame.Instance.sendReqLeagueTrailInfo();
        }
    }

    public override void Hide()
    {
        base.Hide();
        transform.SetActiveEx(false);
        HideDispath();
        // The listener is removed here and again in OnDisable, so no response can reach a hidden
        // panel.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_TRIAL_INFO, OnGetTrailInfo);
    }

    public override void ConnectTimeOut()
    {
        base.ConnectTimeOut();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FAIL, null);
    }
    void OnClickSignBtn(GameObject obj)
    {
        Configs.LeagueAward conf = Configs.CsvLoader.GetRecordLeagueAward(1);
        // Record 1 of LeagueAward supplies the hero level shown in the tip; when no hero
        // qualifies, no sign-up request is sent.
        if (!LeagueMgr.Intance.HasMatchHero())
        {
            string strTip = string.Format("至少需要一个{0}级以上的武将才能报名", conf.heroleve);
            Tips.SetTipsText(strTip, "OnClickSignBtn");
            return;
        }
        ConnectStart();
        NetLogicGame.Instance.sendReqLeagueSignin();
    }
    void OnGetTrailInfo(GameEvent ge, EventParameter parameter)
    {
        m_Data = parameter.msgParameter as MsgData_sGetLiansaistep1;
        if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.SIGN)
        {
            // With issign 0 the button stays clickable and white; after sign-up it is gray and its
            // BoxCollider is disabled, so it cannot be pressed again.
            if (m_Data.issign == 0)
            {
                m_NoticeTransform.SetActiveEx(false);
                m_SignBtn.GetComponent<BoxCollider>().enabled = true;
                m_SignBtn.GetComponent<UIWidget>().color = Color.white;
                m_SignBtn.transform.SetActiveEx(true);
                m_SignBtnLabel.text = "报名参赛";
            }
            else
            {
                m_NoticeTransform.SetActiveEx(false);
                m_SignBtn.GetComponent<BoxCollider>().enabled = false;
                m_SignBtn.GetComponent<UIWidget>().color = Color.gray;
                m_SignBtn.transform.SetActiveEx(true);
                m_SignBtnLabel.text = "已报名";
            }
            m_NormalTran.SetActiveEx(true);
            m_DispatchTran.SetActiveEx(false);
            m_DispatchBtn.SetActiveEx(false);
        }
        else if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.BEFORETRIAL)
        {
            m_NormalTran.SetActiveEx(false);
            m_DispatchTran.SetActiveEx(false);
        }
        else if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.TRIAL)
        {
            m_NormalTran.SetActiveEx(false);
            m_DispatchTran.SetActiveEx(false);
        }
        else
        {
            // After the trial steps, a player who did not sign up gets both views hidden, and the
            // method returns before the team setup below.
            if (m_Data.issign == 0)
            {
                m_NormalTran.SetActiveEx(false);
                m_DispatchTran.SetActiveEx(false);
                ConnectSuccess();
                return;
            }
            m_NormalTran.SetActiveEx(true);
            m_DispatchTran.SetActiveEx(true);
            m_NoticeTransform.SetActiveEx(false);
            m_SignBtn.transform.SetActiveEx(false);
            m_DispatchBtn.SetActiveEx(true);
            ShowDipath(m_Data);
        }
        // Once signed up, the trial team and the first finals team are filled only if they are
        // still empty, so existing lineups are kept.
        if (m_Data.issign == 1)//初始化队伍
        {
            if (LeagueMgr.Intance.IsTeamEmpty(TeamType.TEAM_LEAGUE_TRIAL))
            {
                LeagueMgr.Intance.InitLeagueTeam(TeamType.TEAM_LEAGUE_TRIAL);
            }
            if (LeagueMgr.Intance.IsTeamEmpty(TeamType.TEAM_LEAGUE_FINALS_1))
            {
                LeagueMgr.Intance.InitLeagueTeam(TeamType.TEAM_LEAGUE_FINALS_1);
            }
        }
        ConnectSuccess();
    }
    void GetDispatch()
    {
        NetLogicGame.Instance.sendReqLeagueTrailInfo();
    }
    void ShowDipath(MsgData_sGetLiansaistep1 data)
    {
        int i = 0;
        GameObject childObj = null;
        TrialDipatchItem item = null;
        // Each notice takes the next pooled row and is placed 105 units below the previous one;
        // for example, count = 3 puts rows at y 0, -105 and -210.
        for (; i < data.count; i++)
        {
            MsgData_Notice notice = data.Notices[i];
            if (i < m_Dipachers.Count)
            {
                childObj = m_Dipachers[i].gameObject;
                item = m_Dipachers[i];
            }
            else
            {
                childObj = NGUITools.AddChild(m_ItemParent, DispachObj);
                item = childObj.GetComponent<TrialDipatchItem>();
                m_Dipachers.Add(item);
            }
            childObj.transform.localPosition = new Vector3(0, -105 * i, 0);
            childObj.transform.SetActiveEx(true);
            item.Init(notice, false, false);
        }
        // One more row, for the qualification result, follows the notices at the next slot (y -315
        // in the example above).
        if (i < m_Dipachers.Count)
        {
            childObj = m_Dipachers[i].gameObject;
            item = m_Dipachers[i];
        }
        else
        {
            childObj = NGUITools.AddChild(m_ItemParent, DispachObj);
            item = childObj.GetComponent<TrialDipatchItem>();
            m_Dipachers.Add(item);
        }
        childObj.transform.localPosition = new Vector3(0, -105 * i, 0);
        childObj.transform.SetActiveEx(true);
        // A nonzero isin16 marks a result, and the value 2 selects the second flag; with 0 there
        // is no result yet, and the info is fetched again in 10 seconds.
        if (data.isin16 != 0)
        {
            item.Init(null, true, data.isin16 == 2);
        }
        else
        {
            item.Init(null, false, false);
            // Cancelling first keeps at most one pending re-request.
            CancelInvoke("GetDispatch");
            Invoke("GetDispatch", 10);
        }
    }
    void HideDispath()
    {
        for (int i = 0; i < m_Dipachers.Count; i++)
        {
            m_Dipachers[i].Close();
            // Rows are parked at the origin and deactivated, and stay in the pool for the next
            // ShowDipath.
            m_Dipachers[i].transform.localPosition = Vector3.zero;
            m_Dipachers[i].transform.SetActiveEx(false);
        }
        CancelInvoke("GetDispatch");
    }
    public void OnClickDispatchBtn()
    {
        m_DispatchTran.SetActiveEx(true);
        ShowDipath(m_Data);
    }
    public void OnClickDispathClose()
    {
        HideDispath();
        m_DispatchTran.SetActiveEx(false);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_TRIAL_INFO, OnGetTrailInfo);
        CancelInvoke("GetDispatch");
    }
}
