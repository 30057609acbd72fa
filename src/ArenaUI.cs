/*
 * On enable, the arena panel requests the challenge list and shows a wait dialog. It also arms a
 * ten-second timeout and shows the top bar 0.1 s later. DelayHideWaitDialog cancels the timeout,
 * then after 0.5 s hides the dialog and notifies the guide manager. If the timeout fires first,
 * OverTime changes the dialog text and, a second later, hides it and shows PKPanel.
 */
using UnityEngine;

public class ArenaUI : PanelBase
{
    private CommonTopBar m_CommonTopBar;
    public UILabel m_LabelShengWang;

	void Awake()
	{
        m_LabelShengWang = transform.FindChild("比武背景/左边背景/声望底/LabelShengWang").GetComponent<UILabel>();
	}

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
            // Relies on DelayShowTopBar having already set m_CommonTopBar.
            m_CommonTopBar.playLeaveAnimation();
            Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        // Falls back to PanelMainUI when there is no earlier panel to return to.
        if (!PanelMgr.ReturnPrePanel(true))
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

	// Use this for initialization
	void Start ()
	{
	
	}

    void OnEnable()
    {
        RENNOTIA.NetLogicGame.Instance.sendReqSkyLadderChallengeList();
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx");
        Invoke("OverTime", 10);
        Invoke("DelayShowTopBar", 0.1f);
        UpdateShengWang();
    }

    void OverTime()
    {
        // Acts only if a WaitDialog still exists in the scene.
        WaitDialog waitDlg = FindObjectOfType< WaitDialog>();
        if(waitDlg != null)
        {
            waitDlg.m_LabelText.text = "获取数据失败";
            Invoke("HideWaitDialogAndExit", 1);
        }
    }
    void HideWaitDialogAndExit()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        MainPanelMgr.Instance.ShowPanel("PKPanel");
    }

    public void UpdateShengWang()
    {
        m_LabelShengWang.text = RENNOTIA.MainRole.Instance.skyladderFame.ToString();
    }

	void OnDisable()
	{
        // Cancels the timeout so that it cannot fire after the panel is hidden.
        CancelInvoke("OverTime");
	}

    void OnDestroy()
    {
    }

    public override string getPanelName()
    {
        return "比武场";
    }

	public void DelayHideWaitDialog()
	{
		CancelInvoke ("OverTime");
		Invoke ("HideWaitDialog",0.5f);
	}
	
	void HideWaitDialog()
	{
		MainPanelMgr.Instance.HideDialog ("WaitDialogEx");
		GuidDataMgr.SendMsgToGuideMgr ("ArenaUI");
	}
}
