/*
 * Runs the league main screen. On Show it subscribes to league events, stops the main scene music
 * and calls Init. Init asks LeagueMgr for the current step and the seconds left, then sets the
 * step labels, slider, background, music, team button and centre sub-panel from them. A one-second
 * Invoke loop counts the seconds down and reruns Init when they run out, so the screen follows the
 * schedule by itself. During fight steps a second loop raises GE_MSG_LEAGUE_CHECKFIGHT every five
 * seconds for LeagueEnterGameMgr to handle. Hide cancels both loops, drops the listeners and
 * restores the main music.
 */
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class LeagueMainPanel : PanelBase
{
    /// <summary>
    /// Keys for the sub-panel cache; each value maps to one prefab that AddSubPanel instantiates.
    /// </summary>
    private enum SUBPANELTYPE
    {
        TRIAL,
        FINAL,
        ROUND16,
        WORSHIP
    }

    public UITexture m_BgTexture;
    public GameObject m_GongxunBtn;
    public UILabel m_GongxunLabel;
    public UILabel m_CurStepLabel;
    public GameObject m_TeamBtn;

    public GameObject m_CenterRoot;
    public Transform m_StepTran;
    public Transform[] m_StepsLabelLight;
    public Transform[] m_StepsBall;
    public UISlider m_StepSlider;
    public UILabel m_CountDownLabel;
    public UILabel m_CountDownTime;
    public AudioSource m_Bgm;

    /// <summary>
    /// Sub-panel currently shown in m_CenterRoot; CountDownTime, onNoAdmire and Hide hide it before
    /// clearing or replacing it.
    /// </summary>
    private OptionItem m_CurPanel;
    /// <summary>
    /// Seconds left in the current step. GetCurrentStep fills it, and CountDownTime lowers it by
    /// one each second.
    /// </summary>
    private int leftSeoncd;

    /// <summary>
    /// Set only by onNoAdmire and cleared by Init; while it is set, ShowTime copies the countdown
    /// text into its m_FirstTime label.
    /// </summary>
    private TrialSubPanel trialpanel;
    /// <summary>
    /// Each prefab getter loads the resource on every access, but AddSubPanel reads them only when
    /// a type is first created.
    /// </summary>
    private GameObject TrialSubPanel
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/League/TrialSubPanel"); }
    }

    private GameObject FinalSubPanel
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/League/FinalSubPanel"); }
    }

    private GameObject Round16SubPanel
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/League/Round16SubPanel"); }
    }

    private GameObject WorshipSubPanel
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/League/WorshipSubPanel"); }
    }

    /// <summary>
    /// Six stage names indexed by step / 2, because each stage spans two step values: an even one
    /// worded as "until it starts" and an odd one worded as "until it ends".
    /// </summary>
    private string[] stepName = new string[6] {"报名", "海选赛", "16进8", "8进4", "半决赛", "决赛"};


    private void Start()
    {
        UIEventListener.Get(m_GongxunBtn).onPress = OnPressJongxunBtn;
    }

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FAIL, OnInfoFail);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_TEAMSTATE, onTeamState);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_NOADMIRE, onNoAdmire);

        LeagueMgr.Intance.CheckTeam();

        //主界面音乐
        SetMainBGM(false);
        m_GongxunLabel.text = MainRole.Instance.gongxun.ToString();
        Init();
    }

    private void Init()
    {
        // Resetting EnterState to 0 lets CheckFight raise the check event again, even after an
        // earlier entry attempt.
        LeagueEnterGameMgr.Instance.EnterState = 0;

        trialpanel = null;
        leftSeoncd = 0;
        // The step is read together with leftSeoncd. A negative step leaves the whole display as
        // it was and starts no countdown.
        int step = (int) LeagueMgr.Intance.GetCurrentStep(ref leftSeoncd);
        if (step < 0)
        {
            return;
        }
        // Turns off every label highlight and lights the balls of finished stages. For example,
        // with step 5, step / 2 is 2, so balls 0 and 1 light up. m_StepsBall must be at least as
        // long as m_StepsLabelLight.
        for (int i = 0; i < m_StepsLabelLight.Length; i++)
        {
            CommonTools.SetRenderActive(m_StepsLabelLight[i], false);
            if (i < step / 2)
            {
                CommonTools.SetRenderActive(m_StepsBall[i], true);
            }
            else
            {
                CommonTools.SetRenderActive(m_StepsBall[i], false);
            }
        }
        if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ZHANBAO)//第0阶段，显示为第一阶段
        {
            // Forcing step 3 makes ZHANBAO display as the running trial stage, and the step <= 3
            // test below also routes it to the trial sub-panel.
            step = 3;
        }
        // Step 12 is the worship view. Steps 0 to 11 cover the six named stages, two values per
        // stage.
        if (step != 12)
        {
            // Worked example: step 5 shows stepName[2], and the odd value picks the "ends"
            // wording. The slider sits at (5 + 1) / 12 = 0.5, and the label and ball at index 2
            // light up only because the step is odd.
            m_CurStepLabel.text = string.Format("{0}阶段", stepName[step/2]);
            m_CountDownLabel.text = string.Format("距离[ff0000]{0}{1}[-]还有", stepName[step/2], step%2 == 0 ? "开始" : "结束");
            m_StepSlider.value = (step + 1) / 12.0f;

            CommonTools.SetRenderActive(m_StepsLabelLight[step / 2], step % 2 == 0 ? false : true);
            CommonTools.SetRenderActive(m_StepsBall[step / 2], step % 2 == 0 ? false : true);

            Texture tex = CoreEntry.gResLoader.Load("UI/Atlas/League/BigPic/TXWDH_Panel_09", typeof (Texture), 0, string.Empty) as Texture;
            if (tex != null)
            {
                m_BgTexture.mainTexture = tex;
            }
            CommonTools.SetRenderActive(m_StepTran, true);

            PlayBGM(4001901);
        }
        else
        {
            m_CurStepLabel.text = "膜拜阶段";
            m_CountDownLabel.text = "距离下一次[ff0000]报名开始[-]还有";
            m_StepSlider.value = 1;

            CommonTools.SetRenderActive(m_StepsLabelLight[m_StepsLabelLight.Length - 1], true);
            CommonTools.SetRenderActive(m_StepsBall[m_StepsLabelLight.Length - 1], true);

            Texture tex = CoreEntry.gResLoader.Load("UI/Atlas/League/BigPic/TXWDH_Panel_08", typeof(Texture), 0, string.Empty) as Texture;
            if (tex != null)
            {
                m_BgTexture.mainTexture = tex;
            }
            CommonTools.SetRenderActive(m_StepTran, false);

            PlayBGM(4001902);
        }

        // Picks the centre sub-panel: worship for step 12, trial up to step 3, round of 16 during
        // BEFOREROUND16 or at step 5, and the final panel for any later step.
        if (step == 12)
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.WORSHIP);
        }
        else if (step <= 3)//海选赛
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.TRIAL);
        }
        else if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ZHANBAO)
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.TRIAL);
        }
        else if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.BEFOREROUND16)
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.ROUND16);
        }
        else if (step == 5)//16进8
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.ROUND16);
        }
        else
        {
            m_CurPanel = AddSubPanel(SUBPANELTYPE.FINAL);
        }
        if (m_CurPanel != null)
        {
            m_CurPanel.Show();
        }

        // CheckFight is cancelled first so repeated Init calls never leave two polling loops. It
        // restarts only for the steps where a fight can happen, and those same steps disable and
        // gray the team button.
        CancelInvoke("CheckFight");
        if (LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ZHANBAO ||
            LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ROUND16 ||
            LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.ROUND8 ||
            LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.SEMIFINAL ||
            LeagueMgr.Intance.CurrentStep == LeagueMgr.LEAGUESTEP.FINAL)
        {
            m_TeamBtn.GetComponent<BoxCollider>().enabled = false;
            m_TeamBtn.GetComponent<UIWidget>().color = Color.gray;
            if (LeagueMgr.Intance.CurrentStep != LeagueMgr.LEAGUESTEP.TRIAL)
            {
                CheckFight();
            }
        }
        else
        {
            m_TeamBtn.GetComponent<BoxCollider>().enabled = true;
            m_TeamBtn.GetComponent<UIWidget>().color = Color.white;
        }

        // The team and prize-pool dialogs close each time the step view is rebuilt, including
        // rebuilds started by CountDownTime.
        MainPanelMgr.Instance.HideDialog("LeagueTeamPanel", true);
        MainPanelMgr.Instance.HideDialog("LeaguePoolPanel", true);

        // The pending tick is cancelled before rescheduling. Init also runs from inside
        // CountDownTime, so this leaves a single pending tick.
        CancelInvoke("CountDownTime");
        ShowTime();
        Invoke("CountDownTime", 1);
    }

    private void CountDownTime()
    {
        // When the seconds run out, the old sub-panel is hidden and Init reloads the step. Init
        // has already scheduled the next tick, so the IsInvoking check below stops a second one.
        // If the new step reports no time left, the loop stops.
        leftSeoncd--;
        if (leftSeoncd <= 0)
        {
            if (m_CurPanel != null)
            {
                m_CurPanel.Hide();
            }
            m_CurPanel = null;
            Init();
        }
        ShowTime();
        if (leftSeoncd > 0 && !IsInvoking("CountDownTime"))
        {

            Invoke("CountDownTime", 1);
        }
    }

    private void ShowTime()
    {
        // Splits the seconds into h:m:s; for example, 3725 gives 01:02:05. Hours are not wrapped
        // at 24, so 90000 seconds shows as 25:00:00.
        int h = leftSeoncd / 3600;
        int m = leftSeoncd % 3600 / 60;
        int s = leftSeoncd % 60;
        m_CountDownTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
        if (trialpanel != null)
        {
            trialpanel.m_FirstTime.text = m_CountDownTime.text;
        }
    }

    private Dictionary<SUBPANELTYPE, OptionItem> m_SubPanels = new Dictionary<SUBPANELTYPE, OptionItem>();
    private OptionItem AddSubPanel(SUBPANELTYPE type)
    {
        // Sub-panels are cached per type and instantiated once under m_CenterRoot; later calls
        // return the same instance. If a prefab has no OptionItem, null is cached for that type.
        if (m_SubPanels.ContainsKey(type))
        {
            return m_SubPanels[type];
        }

        OptionItem ret = null;
        if (type == SUBPANELTYPE.TRIAL)
        {
            ret = NGUITools.AddChild(m_CenterRoot, TrialSubPanel).GetComponent<OptionItem>();
        }
        else if (type == SUBPANELTYPE.FINAL)
        {
            ret = NGUITools.AddChild(m_CenterRoot, FinalSubPanel).GetComponent<OptionItem>();
        }
        else if (type == SUBPANELTYPE.ROUND16)
        {
            ret = NGUITools.AddChild(m_CenterRoot, Round16SubPanel).GetComponent<OptionItem>();
        }
        else if (type == SUBPANELTYPE.WORSHIP)
        {
            ret = NGUITools.AddChild(m_CenterRoot, WorshipSubPanel).GetComponent<OptionItem>();
        }
        m_SubPanels.Add(type, ret);
        return ret;
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);

        SetRendereActive(false);

        // Clearing m_CurPanel means the next Show rebuilds the view through Init.
        if (m_CurPanel != null)
        {
            m_CurPanel.Hide();
        }
        m_CurPanel = null;
        // Both Invoke loops stop here; without this, CountDownTime and CheckFight would keep
        // firing on a hidden panel.
        CancelInvoke("CheckFight");
        CancelInvoke("CountDownTime");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, null);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FAIL, OnInfoFail);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_TEAMSTATE, onTeamState);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_NOADMIRE, onNoAdmire);
        // Stops the league music and resumes the main scene music that Show stopped.
        m_Bgm.Stop();
        SetMainBGM(true);
    }

    public void OnClickBackBtn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))//不能返回上一界面
        {
            MainPanelMgr.Instance.ShowPanel(string.Empty, true, null);
        }
    }

    /// <summary>
    /// A league failure message returns to the previous panel, or opens the PK panel when there is
    /// none.
    /// </summary>
    private void OnInfoFail(GameEvent ge, EventParameter parameter)
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))//不能返回上一界面
        {
            MainPanelMgr.Instance.ShowPanel("PKPanel", true, null);
        }
    }

    private void onNoAdmire(GameEvent ge, EventParameter parameter)
    {
        // Forces the sign-up view: the step is set to BEFORESIGN, every highlight and ball is off,
        // the slider sits at 1/12 as for step 0, and the trial sub-panel is shown. Keeping that
        // panel in trialpanel makes ShowTime mirror the countdown into it.
        LeagueMgr.Intance.CurrentStep = LeagueMgr.LEAGUESTEP.BEFORESIGN;
        for (int i = 0; i < m_StepsLabelLight.Length; i++)
        {
            CommonTools.SetRenderActive(m_StepsLabelLight[i], false);
            CommonTools.SetRenderActive(m_StepsBall[i], false);
        }
        Texture tex = CoreEntry.gResLoader.Load("UI/Atlas/League/BigPic/TXWDH_Panel_09", typeof(Texture), 0, string.Empty) as Texture;
        if (tex != null)
        {
            m_BgTexture.mainTexture = tex;
        }
        m_CurStepLabel.text = "报名阶段";
        m_CountDownLabel.text = "距离[ff0000]报名开始[-]还有";
        m_StepSlider.value = 1.0f/12;
        CommonTools.SetRenderActive(m_StepTran, true);

        PlayBGM(4001901);

        if (m_CurPanel != null)
        {
            m_CurPanel.Hide();
        }
        m_CurPanel = null;
        m_CurPanel = AddSubPanel(SUBPANELTYPE.TRIAL);
        if (m_CurPanel != null)
        {
            m_CurPanel.Show();
        }
        trialpanel = m_CurPanel as TrialSubPanel;
        m_TeamBtn.GetComponent<BoxCollider>().enabled = true;
        m_TeamBtn.GetComponent<UIWidget>().color = Color.white;

        // The countdown restarts from the leftSeoncd already held, because this handler does not
        // query a new step.
        CancelInvoke("CountDownTime");
        ShowTime();
        Invoke("CountDownTime", 1);
    }

    private void onTeamState(GameEvent ge, EventParameter parameter)
    {
        // Any positive intParameter enables the team button; zero or a negative value disables and
        // grays it.
        bool show = parameter.intParameter > 0;
        m_TeamBtn.GetComponent<BoxCollider>().enabled = show;
        m_TeamBtn.GetComponent<UIWidget>().color = !show ? Color.gray : Color.white;
    }

    public void OnClickTeamBtn()
    {
        MainPanelMgr.Instance.ShowDialog("LeagueTeamPanel", true, 0);
    }

    private void OnPressJongxunBtn(GameObject obj, bool state)
    {
        // Pressing shows the item tip at the button's position and releasing hides it, so the tip
        // lasts only while the button is held.
        if (state)
        {
            ItemTips tips = (ItemTips) MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
            tips.SetDetail(obj.transform.position, 6655);
        }
        else // Up
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }

    public void OnClickRuleBtn()
    {
    }

    public void OnClickChampionPoolBtn()
    {
        MainPanelMgr.Instance.ShowDialog("LeaguePoolPanel", true, 0);
    }

    public void OnClickScoreMallBtn()
    {
        MainPanelMgr.Instance.ShowPanel("WakeupMall", true, null);
    }

    private void OnDisable()
    {
        // Drops the league listeners and stops the countdown when the component is disabled.
        CancelInvoke("CountDownTime");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, null);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FAIL, OnInfoFail);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_TEAMSTATE, onTeamState);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_NOADMIRE, onNoAdmire);
    }

    private void CheckFight()
    {
        // EnterState 2 or 3 ends the polling, because returning here schedules no next call. State
        // 0 raises the check event, which LeagueEnterGameMgr handles once its RegisterNetMsg has
        // run. Any other state just waits. In every case that gets past these checks, the loop
        // repeats after five seconds.
        if (LeagueEnterGameMgr.Instance.EnterState == 2)
        {
            return;
        }
        if (LeagueEnterGameMgr.Instance.EnterState == 3)
        {
            return;
        }


        CancelInvoke("CheckFight");
        if (LeagueEnterGameMgr.Instance.EnterState == 0)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_CHECKFIGHT, null);
        }
        Invoke("CheckFight", 5);
    }

    private void PlayBGM(int id)
    {
        // Does nothing when music is off or the id has no audio record. The running clip stops
        // before loading, so a failed load leaves silence and logs an error.
        if (!CoreEntry.cfg_bMusicToggle)
        {
            return;
        }
        AudioDesc audiodesc = Configs.CsvLoader.GetRecordAudioDesc(id);
        if (audiodesc == null)
        {
            return;
        }

        m_Bgm.Stop();
        AudioClip tmpAudio = (AudioClip)CoreEntry.gResLoader.Load(audiodesc.fileName[0], typeof(AudioClip), 0, string.Empty);
        if (tmpAudio == null)
        {
            LogMgr.UnityError("音效配置错误 路径:" + audiodesc.fileName[0]);
            return;
        }
        m_Bgm.clip = tmpAudio;
        m_Bgm.Play();
    }

    private void SetMainBGM(bool isOpen)
    {
        if (!CoreEntry.cfg_bMusicToggle)
        {
            return;
        }

        // The main scene music is the AudioSource on the object named logic. Opening resumes it
        // unless it is muted, and closing stops it. Nothing happens when music is off or the
        // object or source is missing.
        GameObject tmp = GameObject.Find("logic");
        if (tmp == null)
        {
            return;
        }
        AudioSource source = tmp.GetComponent<AudioSource>();
        if (source == null)
        {
            return;
        }
        if (isOpen)
        {
            if (!source.mute)
            {
                source.Play();
            }
        }
        else
        {
            source.Stop();
        }
    }
}
