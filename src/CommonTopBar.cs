/*
 * Drives the shared top bar. It shows the main role's name, level, VIP, fight power, exp, actor
 * id, huoli, tili, money and yuanbao, plus either a head icon or the current panel's name. Each
 * enable, Show or playEnterAnimation runs DelayInit. DelayInit picks a layout by whether the
 * current panel is PanelMainUI, parks the bar at its height, turns renderers on, slides the bar to
 * zero, then refreshes the data and the head icon. Listeners for main-role property changes and
 * for enabling the return button are added in OnEnable and removed in OnDisable. When the slide
 * ends, the guide manager is told which layout is visible.
 */
using RENNOTIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonTopBar : PanelBase
{
    const string mRoleIcon = "Container - Top/roleIcon";
    public UILabel lableRoleName;
    public UILabel lableFightPower;
    public UILabel lableHuoLi;
    public UILabel lableTiLi;
    public UILabel lableJinBi;
    public UILabel lableYuanBao;
    public UILabel lableLevel;
    public UILabel lableVIP;
    public UILabel lableExp;
    public UILabel labelActorID;
    public GameObject m_RoleIcon; 
    public GameObject m_HeadIconBG;
    public GameObject m_iconParent;
    public GameObject m_commbigbackground;
    public GameObject m_btnReturn;
    /// <summary>
    /// Cached in Start and toggled by the return-enable event handler.
    /// </summary>
    private UIButton m_btnReturn_Button;
    public enum BuyType
    {
        tili,
        huoli,
        jingbi,
        laili
    }
    protected BuyType nBuyCur;

    /// <summary>
    /// Stays true until the first DoEff call, so the first refresh writes huoli and tili directly
    /// instead of animating from whatever text the labels held.
    /// </summary>
    bool bInit = true;

    public UIWidget m_animTop;

    public UILabel m_panelName;

    /// <summary>
    /// The money and yuanbao labels keep their last shown value in their GameObject name. Seeding
    /// it here gives DoEff a number to parse and compare on the first refresh.
    /// </summary>
    void Awake()
    {
        lableJinBi.name = MainRole.Instance.money.ToString();
        lableYuanBao.name = MainRole.Instance.yuanbao.ToString();
    }

    // Use this for initialization
    void Start()
    {
        m_btnReturn_Button = m_btnReturn.GetComponent<UIButton>();
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, GE_UI_COMMONTOPBAR_ENABLE_RETURN);


        StartCoroutine(DelayInit());
    }

    /// <summary>
    /// Hides by switching renderers off instead of deactivating the object, so OnDisable does not
    /// run and the event listeners stay registered.
    /// </summary>
    public override void Hide(bool disable = true)
    {
        LastShowTime = Time.time;
        if (m_closeCB != null)
        {
            m_closeCB();
        }
        isShown = false;
        CommonTools.SetRenderActive(transform, false);
        showRoleIcon(false);
    }

    /// <summary>
    /// Replays the full DelayInit enter sequence rather than just toggling visibility.
    /// </summary>
    public override void Show(bool enable)
    {
        LastShowTime = Time.time;
        StartCoroutine(DelayInit());
    }

    //使用面板的，调用该函数显示或隐藏头像
    public void showRoleIcon(bool show)
    {
        // The head icon group and the panel name label are always shown opposite each other.
        CommonTools.SetRenderActive(m_iconParent.transform, show);
        CommonTools.SetRenderActive(m_panelName.transform, !show);
    }

    void OnDisable()
    {
        // 图片返回初始位置
        m_animTop.transform.localPosition = new Vector3(0f,m_animTop.height, 0f);
        // Removes the same handlers OnEnable adds, keeping registration paired with enable and
        // disable.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnChangeTeamOpOver); //解除关注主角数据改变的事件

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_COMMONTOPBAR_ENABLE_RETURN, GE_UI_COMMONTOPBAR_ENABLE_RETURN);
    }

    public void playEnterAnimation()
    {
        StartCoroutine(DelayInit());
    }

    public void playLeaveAnimation()
    {
        // Slides the bar up to y = height over PanelMainUI.ANIM_TIME; the object itself stays
        // active.
        TweenPosition.Begin(m_animTop.gameObject, PanelMainUI.ANIM_TIME, new Vector3(0, m_animTop.height, 0));
    }

    IEnumerator DelayInit()
    {
        // On PanelMainUI the bar shows the head icon with no return button or big background. Any
        // other current panel, or a null name, gets the panel name, the return button and the
        // background.
        if (mPanelMgr.CurPanelName != null && mPanelMgr.CurPanelName.Equals("PanelMainUI"))
        {
            showRoleIcon(true);
            m_btnReturn.SetActive(false);
            m_commbigbackground.SetActive(false);
        }
        else
        {
            showRoleIcon(false);
            m_btnReturn.SetActive(true);
            m_commbigbackground.SetActive(true);
        }
        yield return new WaitForEndOfFrame();
        //先让界面归位
         m_animTop.transform.localPosition = new Vector3(0f, m_animTop.height, 0f); 
        //再激活激活
        CommonTools.SetRenderActive(transform, true);

       
        //被其它面板借用时，加载延迟下效果更明显
        yield return new WaitForSeconds(0.02f);
        //开始动画
        TweenPosition tweePosition=TweenPosition.Begin(m_animTop.gameObject, PanelMainUI.ANIM_TIME * 0.6f, Vector3.zero);
        // When the slide down ends, tweePositionFinish notifies the guide manager.
        EventDelegate.Add(tweePosition.onFinished,tweePositionFinish);

        // Labels are refreshed in the same frame the slide starts, so they already hold new values
        // while the bar moves in.
        resetUIData();
        PanelBase panel = MainPanelMgr.Instance.getCurPanelObj();
        if (panel != null)
        {
            m_panelName.text = panel.getPanelName();
        }


        // Clicking m_HeadIconBG opens the role options dialog through onRoleiconClick.
        if (m_RoleIcon != null)
        {
            UIEventListener.Get(m_HeadIconBG).onClick = onRoleiconClick;
        }

        //更改头像，先搜索主角面板
        BaseAttr playerData = null;
        // Uses the first non-null entry of CurTeam. If every slot is null or the array is empty,
        // playerData stays null and the default sprite below is used.
        for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
        {
            playerData = CardMgr.Instance.CurTeam[i];
            if (playerData != null)
                break;
        }
        if (playerData != null)
        {
            // If no display record matches the creature id, the icon keeps its previous sprite.
            var displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(playerData.CardRecord.creatureID);
            if (displayDesc != null)
            {
                var icon = m_RoleIcon.GetComponent<UISprite>();

                ItemCommonFunc.SetIconBySplitName(ref icon, displayDesc.headIcon);
                // CirleTexture is added on first use and reused on later refreshes.
                CirleTexture ct = m_RoleIcon.GetComponent<CirleTexture>();
                if (ct==null)
                    ct=m_RoleIcon.AddComponent<CirleTexture>();
                ct.SetSpriteName();
            }
        }
        else
        {
            // Default head sprite chosen by GetSex: 0 gives ZY_tx2, any other value gives ZY_tx1.
            if (CardMgr.Instance.GetSex() == 0)
            {
                m_RoleIcon.GetComponent<UISprite>().spriteName = "ZY_tx2";
            }
            else
            {
                m_RoleIcon.GetComponent<UISprite>().spriteName = "ZY_tx1";
            }
        }
    }

    void tweePositionFinish()
    {
        // A visible head icon means the PanelMainUI layout is up, so the guide manager gets that
        // panel's name; otherwise it gets CommonTopBar.
        if (CommonTools.IsRenderActive(m_iconParent.transform))
        {
            GuidDataMgr.SendMsgToGuideMgr("PanelMainUI");
        }
        else
        {
            GuidDataMgr.SendMsgToGuideMgr("CommonTopBar");
        }
    }

    void resetUIData()
    {
        DoEff();

        lableLevel.text = "Lv." + MainRole.Instance.level.ToString();
        lableVIP.text = MainRole.Instance.viplevel.ToString();
        lableRoleName.text = MainRole.Instance.name.ToString() + " Lv." + MainRole.Instance.level.ToString();
        lableFightPower.text = CardMgr.Instance.getFightPower().ToString();
        // Exp is shown as current/required, using the ExpChar record keyed by level. If the table
        // or that level's record is missing, the label keeps its old text.
        CsvTable t = CsvMgr.Instance.loadFile("ExpChar");
        if (null != t)
        {
            Configs.ExpChar r = t.getRecord<Configs.ExpChar>(MainRole.Instance.level);
            if (null != r)
                lableExp.text = string.Format("{0}/{1}", MainRole.Instance.exp, r.Exp);
        }
        labelActorID.text = string.Format("{0}", MainRole.Instance.actorid);
    }

    #region Properties
    //作数据动态表现
    public void DoEff()
    {
        // Huoli and tili labels hold text such as cur/max, and the part before the slash is the
        // old value. When that differs and bInit is false, the label pulses; if the text had
        // exactly two parts, the number also animates from old to new. Example: label 40/100 with
        // huoli now 55 calls StarAnimation(40, 55, "/100").
        if (null != lableHuoLi)
        {
            string strcur = lableHuoLi.text;
            string[] strindex = strcur.Split('/');
            if (int.Parse(strindex[0]) == MainRole.Instance.huoli || bInit)
            {
                lableHuoLi.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max;
            }
            else
            {
                LabelEffScale labelEffScale = lableHuoLi.GetComponent<LabelEffScale>();
                if (strindex != null && strindex.Length == 2)
                {
                    LabelEffChangeNumber labelEffChangeNumber = lableHuoLi.GetComponent<LabelEffChangeNumber>();
                    labelEffChangeNumber.StarAnimation(int.Parse(strindex[0]), MainRole.Instance.huoli, "/" + MainRole.Instance.huoli_max.ToString());
                }
                else
                {
                    lableHuoLi.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max;
                }
                labelEffScale.StartAnimation();
            }
        }
        if (null != lableTiLi)
        {
            string strcur = lableTiLi.text;
            string[] strindex = strcur.Split('/');
            if (int.Parse(strindex[0]) == MainRole.Instance.tili || bInit)
            {
                lableTiLi.text = MainRole.Instance.tili.ToString() + "/" + MainRole.Instance.tili_max;
            }
            else
            {
                LabelEffScale labelEffScale = lableTiLi.GetComponent<LabelEffScale>();
                if (strindex != null && strindex.Length == 2)
                {
                    LabelEffChangeNumber labelEffChangeNumber = lableTiLi.GetComponent<LabelEffChangeNumber>();
                    labelEffChangeNumber.StarAnimation(int.Parse(strindex[0]), MainRole.Instance.tili, "/" + MainRole.Instance.tili_max.ToString());
                }
                else
                {
                    lableTiLi.text = MainRole.Instance.tili.ToString() + "/" + MainRole.Instance.tili_max;
                }
                labelEffScale.StartAnimation();
            }
        }
        if (null != lableJinBi)
        {
            // Values under 100000 are shown in full; larger ones as whole ten-thousands followed
            // by 万, so 123456 shows as 12万.
            if (MainRole.Instance.money < 100000)
            {
                lableJinBi.text = MainRole.Instance.money.ToString();
            }
            else
            {
                lableJinBi.text = MainRole.Instance.money / 10000 + "万";
            }

            // Compares against the value saved in the label's name, pulses on a change, then saves
            // the new value for the next refresh.
            if (int.Parse(lableJinBi.name) != MainRole.Instance.money)
            {
                LabelEffScale labelEffScale = lableJinBi.GetComponent<LabelEffScale>();
                labelEffScale.StartAnimation();
            }
            lableJinBi.name = MainRole.Instance.money.ToString();
        }
        if (null != lableYuanBao)
        {
            if (MainRole.Instance.yuanbao < 100000)
            {
                lableYuanBao.text = MainRole.Instance.yuanbao.ToString();
            }
            else
            {
                lableYuanBao.text = MainRole.Instance.yuanbao / 10000 + "万";
            }

            if (int.Parse(lableYuanBao.name) != MainRole.Instance.yuanbao)
            {
                LabelEffScale labelEffScale = lableYuanBao.GetComponent<LabelEffScale>();
                labelEffScale.StartAnimation();
            }
            lableYuanBao.name = MainRole.Instance.yuanbao.ToString();
        }

        if (bInit)
        {
            bInit = false;
        }
    }

    /// <summary>
    /// Sets GameOptions to the INFO type and records PanelMainUI as the parent panel before showing
    /// the GameOptions dialog.
    /// </summary>
    void onRoleiconClick(GameObject obj)
    {
        LogMgr.UnityLog("角色");
        GameOptions.m_CurrentType = GameOptions.OPTIONTYPE.INFO;
        CurrencyLisItem.ParentPanel = "PanelMainUI";
        MainPanelMgr.Instance.ShowDialog("GameOptions", true);
    }
    #endregion

    #region CallBack function
    /// <summary>
    /// Any main-role property event redraws every label through resetUIData.
    /// </summary>
    void OnChangeTeamOpOver(GameEvent ge, EventParameter parameter)
    {
        resetUIData();
    }

    void GE_UI_COMMONTOPBAR_ENABLE_RETURN(GameEvent ge, EventParameter parameter)
    {
        if (m_btnReturn != null)
        {
            // An intParameter of 0 disables the return button; any other value enables it.
            if (parameter.intParameter == 0)
            {
                m_btnReturn_Button.isEnabled = false;
            }
            else
            {
                m_btnReturn_Button.isEnabled = true;
            }
        }
    }
    #endregion

    #region On Button Click

    /// <summary>
    /// Ignored while GuidMgr.Instance.WuJiang is true, as are OnBtnAddTiLi and goChongzhi.
    /// </summary>
    public void OnBtnAddHuoLi()
    {
        if(GuidMgr.Instance.WuJiang)
            return;
        LogMgr.UnityLog("OnBtnAddHuoLi 活力加号");

		TipsBuyMgr.Inistance.goTobuyJinLi();
    }

    public void OnBtnAddTiLi()
    {
        if (GuidMgr.Instance.WuJiang)
            return; 
        LogMgr.UnityLog("OnBtnAddTiLi 体力加号");
		TipsBuyMgr.Inistance.goTobuyTili();
    }

    public void goChongzhi()
    {
        if (GuidMgr.Instance.WuJiang)
            return;

		TipsBuyMgr.Inistance.goChongzhi();

    }

    public void OnBtnAddJingBi()
    {
        // Below the level UIConfig.LVL_DianJingShou only a tip is shown and nothing is bought.
        if (MainRole.Instance.level < UIConfig.LVL_DianJingShou)
        {
            Tips.SetTipsText(string.Format("{0}级开放!", UIConfig.LVL_ZhanYi));
            return;
        }
        TipsBuyMgr.Inistance.goTobuyJinBi();
    }

    public void OnBtnAddYuanBao()
    {
        LogMgr.UnityLog("OnBtnAddYuanBao 元宝");
        // Routes through goChongzhi, so the WuJiang check applies here too.
        goChongzhi();
    }

    public void OnSysConfig()
    {
        // Only writes a log line.
        LogMgr.UnityLog("系统设置");
    }
    #endregion

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnBtnReturn()
    {
        // 根据显示的面板进行返回
        PanelBase curPanel = mPanelMgr.GetPanel(mPanelMgr.CurPanelName);
        // Does nothing when no panel is registered under the current name; otherwise that panel
        // handles the return with the effect flag set.
        if (curPanel == null)
            return;


        curPanel.OnReturnPrePanel(true);

    }
}
