/*
 * Entry panel of the 1V1 mode: Show requests to leave the current dungeon and shows the top bar
 * 0.1 s later.
 */
using UnityEngine;
using RENNOTIA;

public class KofPanel : PanelBase
{

    CommonTopBar m_CommonTopBar;

    public override string getPanelName() { return "1V1竞技"; }
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // The main UI is shown only after the top bar's leave animation time.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("PanelMainUI", true);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Show(bool enable)
    {
        base.Show(enable);

        if (enable == true)
        {
            Invoke("DelayShowTopBar", 0.1f);
            NetLogicGame.Instance.sendExitFuben();
        }
    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);
    }
    void Awake()
    {

    }

    /// <summary>
    /// Opens the matching panel, whose Show sends the sign-up.
    /// </summary>
    public void On1V1BGBtn()
    {
        PanelMgr.ShowPanel("KofMatching", true);

    
    }

    public void OnTeamBossBG()
    {
        PanelMgr.ShowPanel("TeamBossPanel", true);
    }

 

}
