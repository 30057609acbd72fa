/*
 * Role info page of the options dialog that fills avatar, name, ID, VIP, power, level, experience,
 * tili, huoli and guild name from the main role and team, then keeps them current. Show subscribes
 * to role-property and guild-info events and starts a one-second self-rescheduling timer that
 * counts down recovery times. Hide unsubscribes and cancels that timer, so Show and Hide must be
 * paired. The page also hosts a feedback form with length and interval checks, a logout
 * confirmation, and a quit action whose path depends on a client setting.
 */
using RENNOTIA;
using Extension;
using System.Text.RegularExpressions;
using UnityEngine;
using Configs;
using System.Collections;
using System;
public class RoleInfoItem : OptionItem
{

    public UISprite m_Icon;
    public UILabel m_RoleName;
    public UILabel m_ID;
    public UILabel m_VIP;
    public UILabel m_Juntuan;
    public UILabel m_Zhanli;
    public UILabel m_Level;
    public UISlider m_Exp;
    public UILabel m_ExpLabel;
    public UILabel m_Tili;
    public UILabel m_Huoli;
    public UILabel m_TiliRecv;
    public UILabel m_TiliAllRecv;
    public UILabel m_HuoliRecv;
    public UILabel m_HuoliAllRecv;

    public Transform m_CancelActBtn;
    public Transform m_ExitGameBtn;

    public Transform m_FeedbackBtn;
    public GameObject m_Feedback;
    public GameObject m_FeedbackBG;
    public UIInput m_FeedbackText;
    public UILabel mFeedBackTips;
    public GameObject m_vipBtn;

    public delegate void VoidDelegate();
    /// <summary>
    /// Realtime of the last accepted feedback submit; it starts at 0, so the first 10 s interval
    /// counts from app start.
    /// </summary>
    private float PreSendTime;
    public RoleInfoItem()
    {

    }

    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Starts at 0.1 scale so the tween grows to full size; the callback runs after 0.1 s of
        // scaled time, matching the tween length.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1, 1, 1));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback();
        }
    }

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback();
        }
    }

    public override void Show()
    {

        BaseAttr att = null;
        int index;
        // Uses the first non-null team slot for the avatar, and if the whole team is empty a
        // sprite is picked by the role's sex. When a slot is found but has no display record, the
        // icon is left unchanged.
        for (index = 0; index < CardMgr.Instance.CurTeam.Length; index++)
        {
            att = CardMgr.Instance.CurTeam[index];
            if (att != null)
            {
                break;
            }
        }
        if (att != null)
        {
            var temp = CsvLoader.GetRecordCreatureDisplayDesc(att.CardRecord.creatureID);
            if (temp != null)
            {
                ItemCommonFunc.SetIconBySplitName(ref m_Icon, temp.headIcon);
            }
        }
        else
        {
            if (MainRole.Instance.sex == 1)
            {
                m_Icon.spriteName = "ZY_tx1";
            }
            else
            {
                m_Icon.spriteName = "ZY_tx2";
            }
        }
        m_vipBtn.SetActive(CsvMgr.GetGlobalConfig().HaremSwitch == 1);
        m_RoleName.text = MainRole.Instance.name;
        m_ID.text = string.Format("ID:{0}", MainRole.Instance.actorid.ToString());
        m_VIP.text = string.Format("{0}", MainRole.Instance.viplevel.ToString());
        m_Zhanli.text = CardMgr.Instance.getFightPower().ToString();
        m_Level.text = string.Format("Lv.{0}", MainRole.Instance.level.ToString());
        CsvTable table = CsvMgr.Instance.loadFile("ExpChar");
        var exprec = table.getRecord<Configs.ExpChar>(MainRole.Instance.level);
        // Zero-guarded ratio: exp 250 against a 1000 requirement gives 0.25, and a requirement of
        // 0 leaves the bar empty.
        m_Exp.value = 0f;
        if (exprec.Exp != 0)
        {
            m_Exp.value = (float)(MainRole.Instance.exp) / exprec.Exp;
        }
        m_ExpLabel.text = string.Format("{0}/{1}", MainRole.Instance.exp, exprec.Exp);
        m_Tili.text = string.Format("{0}/{1}", MainRole.Instance.tili, MainRole.Instance.tili_max);
        m_Huoli.text = string.Format("{0}/{1}", MainRole.Instance.huoli, MainRole.Instance.huoli_max);
        m_TiliRecv.text = "00:00:00";
        m_HuoliRecv.text = "00:00:00";
        // Registered on every Show and removed in Hide; registering before the guild request below
        // means the reply reaches On_GUILD_INFO.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);

        // guildid 0 means no guild; with a guild but no cached info, the placeholder text shows
        // until the requested info arrives.
        if (MainRole.Instance.guildid == 0)
        {
            m_Juntuan.text = "未加入";
        }
        else if (GuildDataMgr.Instance.GuildInfo == null)
        {
            m_Juntuan.text = "未加入";
            NetLogicGame.Instance.sendGetGuildInfo();
        }
        else
        { 
            m_Juntuan.text = GuildDataMgr.Instance.GuildInfo.guildname;
        }
        
        // Starts the countdown chain; each OnTimeUpdate schedules the next one.
        Invoke("OnTimeUpdate", 1f);
        CommonTools.SetRenderActive(m_ExitGameBtn, true);
        m_CancelActBtn.localPosition = new Vector3(0, -295, 0);
    }

    public void On_GUILD_INFO(GameEvent ge, EventParameter paramter)
    {
        if (GuildDataMgr.Instance.GuildInfo == null)
        {
            m_Juntuan.text = "未加入";
        }
        else
        {
            m_Juntuan.text = GuildDataMgr.Instance.GuildInfo.guildname;
        }
    }

    /// <summary>
    /// Refreshes only the two current/max values and leaves the countdown labels to OnTimeUpdate.
    /// </summary>
    void OnEventMainRoleProperty(GameEvent ge, EventParameter paramter)
    {
        m_Tili.text = string.Format("{0}/{1}", MainRole.Instance.tili, MainRole.Instance.tili_max);
        m_Huoli.text = string.Format("{0}/{1}", MainRole.Instance.huoli, MainRole.Instance.huoli_max);
    }

    public override void Hide()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_INFO, On_GUILD_INFO);
        CancelInvoke("OnTimeUpdate");
    }
    /// <summary>
    /// Ticks once per second, decrementing the four shared RoleData counters until they reach 0 and
    /// showing them as HH:mm:ss. The single-point timers show 00:00:00 at 0, while the totals show
    /// the full text instead. The rescheduling at the end keeps the chain running until Hide
    /// cancels it.
    /// </summary>
    public void OnTimeUpdate()
    {
        if (RoleData.tili_singlelefttime > 0)
        {
            RoleData.tili_singlelefttime--;
        }
        if (RoleData.huoli_singlelefttime > 0)
        {
            RoleData.huoli_singlelefttime--;
        }
        DateTime dt = ChoukaWnd.GetDateTimeBySeconds(RoleData.tili_singlelefttime);
        m_TiliRecv.text = dt.ToString("HH:mm:ss");

        dt = ChoukaWnd.GetDateTimeBySeconds(RoleData.huoli_singlelefttime);
        m_HuoliRecv.text = dt.ToString("HH:mm:ss");

        string tili2 = string.Empty;
        string huoli2 = string.Empty;
        if (RoleData.tili_totallefttime > 0)
        {
            RoleData.tili_totallefttime--;
        }
        if (RoleData.huoli_totallefttime > 0)
        {
            RoleData.huoli_totallefttime--;
        }
        if (RoleData.tili_totallefttime <= 0)
        {
            tili2 = "已满";
        }
        else
        {
            dt = ChoukaWnd.GetDateTimeBySeconds(RoleData.tili_totallefttime);
            tili2 = dt.ToString("HH:mm:ss");
        }
        if (RoleData.huoli_totallefttime <= 0)
        {
            huoli2 = "已满";
        }
        else
        {
            dt = ChoukaWnd.GetDateTimeBySeconds(RoleData.huoli_totallefttime);
            huoli2 = dt.ToString("HH:mm:ss");
        }
        m_TiliAllRecv.text = tili2;
        m_HuoliAllRecv.text = huoli2;

        Invoke("OnTimeUpdate", 1f);
    }

    public void OnBtnVIP()
    {
        TipsBuyMgr.Inistance.goVipPanel();

    }
    public void OnExitGame()
    {
        TipsDialog.SetTipsText("确认注销账号回到登陆界面？",OnConfirm);
    }

    /// <summary>
    /// Once confirmed, logout goes through DataAnalyser's third-party logout.
    /// </summary>
    void OnConfirm()
    {
               
        DataAnalyser.instance.ThirdPartyLogout();
    }

    public void OnFeedback()
    {
        m_FeedbackText.value = string.Empty;
        m_Feedback.transform.SetActiveEx(true);

        StartTweenScaleShow(m_FeedbackBG);
        CommonTools.SetText(mFeedBackTips, CsvMgr.GetGlobalConfig().ProblemFeedback);
    }

    public void OnFeedbackSubmit()
    {

        if (m_FeedbackText.value.Equals(string.Empty))
        {
            Tips.SetTipsText(string.Format("请输入内容"), "OnFeedback");
            return;
        }
        // Each character in U+4E00 to U+9FA5 becomes two characters, so CJK text counts double.
        // Five CJK characters give 10 and pass, four CJK plus one Latin letter give 9 and fail,
        // and the upper bound of 200 equals 100 CJK characters.
        int wordLength = Regex.Replace(m_FeedbackText.value, @"[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length;
        if (wordLength < 10)
        {
            Tips.SetTipsText("不少于5个字");
            return;
        }
        if (wordLength > 200)
        {
            Tips.SetTipsText("不得大于100个字");
            return;
        }
        // Requires more than 10 s since the last accepted submit; rejected attempts leave
        // PreSendTime unchanged.
        if (!IsOutSendTime())
        {
            Tips.SetTipsText("间隔时间不小于10秒");
            return;
        }
        PreSendTime = Time.realtimeSinceStartup;
        Debug.Log("提交用户建议");
        // The newline is appended to the input value itself before sending.
        m_FeedbackText.value += "\n";
        RENNOTIA.NetLogicGame.Instance.sendFeedbackSubmit(m_FeedbackText.value);
        m_Feedback.transform.SetActiveEx(false);
    }

    bool IsOutSendTime()
    {
        float nValue = Time.realtimeSinceStartup - PreSendTime;
        if (nValue > 10)
            return true;
        return false;
    }

    public void OnFeedbackExit()
    {
        // The form is deactivated only when the shrink tween's callback fires.
        StartTweenScaleHide(m_FeedbackBG, delegate()
        {
            m_Feedback.transform.SetActiveEx(false);
        });
    }

    public void OnQuitGame()
    {
        // With third-party login, quitting is handed to DataAnalyser without a confirmation;
        // otherwise the user confirms first.
        bool useThirdPartyLogin = ClientSetting.Instance.GetBoolValue("useThirdPartyLogin");
        if (useThirdPartyLogin)
        {
            DataAnalyser.instance.Quit();
        }
        else
        {
            TipsDialog.SetTipsText("确认退出游戏？", delegate()
            {
                Application.Quit();
            });
        }
    }
}
