/*
 * Shows the ladder challenge list and the player's fame. Each enable refreshes role stats and the
 * fame label, then opens the shared top bar 0.1 seconds later. Going back waits for the bar's
 * leave animation before navigating.
 */
using UnityEngine;

 public class KofUI :PanelBase
 {
	public SubKofPK m_SubKofPK;
	
	CommonTopBar m_CommonTopBar;
	
	public UIButton m_ButtonRule;
	
	public UILabel m_LabelShengWang;
	
	public ArenaViewWindow m_ViewWindow;
	
	
	void Start () 
	{
		m_SubKofPK.UpdataChallengeList();
	}
	
	void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		// Relies on DelayShowTopBar having already run after an enable.
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	void DelayReturn()
	{
		// If no earlier panel can be restored, this falls back to the main UI panel.
		if (!PanelMgr.ReturnPrePanel(true))
		MainPanelMgr.Instance.ShowPanel("PanelMainUI");
	}
	
	void OnEnable()
	{
		Invoke("DelayShowTopBar", 0.1f);
		m_SubKofPK.UpdateMainRoleProperty();
		UpdateShengWang();
	}
	void OnDisable()
    {
        m_ViewWindow.gameObject.SetActive(false);
    }
	
	public void UpdateShengWang()
	{
		m_LabelShengWang.text = RENNOTIA.MainRole.Instance.skyladderFame.ToString();
	}
	
	public override string getPanelName()
	{
		return "拳皇";
	}
 }
