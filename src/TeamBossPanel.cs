/*
 * Serves as the entry screen of the team boss mode. Showing it asks the server to exit the current
 * instance and brings up the shared top bar 0.1 s later. The challenge button opens the matching
 * panel, and going back plays the top bar's leave animation before returning to the PK panel after
 * PanelMainUI.ANIM_TIME.
 */
using RENNOTIA;
using UnityEngine;

public class TeamBossPanel : PanelBase
{
	private CommonTopBar m_CommonTopBar;

	public override string getPanelName()
	{
		return "神兽殿";
	}

	void DelayShowTopBar()
	{
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

    void DelayReturn()
    {
        PanelMgr.ShowPanel("PKPanel");
    }

	public override void Init()
	{
		base.Init();
	}

	public override void Show(bool enable)
	{
		base.Show(enable);
		if (enable)
		{
			Invoke("DelayShowTopBar", 0.1f);
			NetLogicGame.Instance.sendExitFuben();
		}
	}

	public override void Hide(bool disable)
	{
		base.Hide(disable);
		if (disable) 
		{
			
		}
	}

    void Awake()
    {
		
    }

    public void OnTiaoZhanBtn()
    {
        PanelMgr.ShowPanel("TeamBossMatching");
    }
}
