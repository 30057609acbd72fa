using RENNOTIA;

/// <summary>
/// The call to a league finals fight: LeagueEnterGameMgr shows it when the server's fight check names the opponent of the
/// role's next room. While it is up the league screen sends no more checks (EnterState 1); its OK enters the fight
/// (EnterState 2, RequestEnterGame asks for the opponent's lineups and loads the league's map); its close turns the call
/// down until the league screen is shown again (EnterState 3).
/// </summary>
public class LeagueDialog : PanelBase
{
    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);
        LeagueEnterGameMgr.Instance.EnterState = 1;
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);
    }

    public void OnClickOkBtn()
    {
        LeagueEnterGameMgr.Instance.EnterState = 2;
        MainPanelMgr.Instance.HideDialog("LeagueDialog", true);
        LeagueEnterGameMgr.Instance.RequestEnterGame();
    }

    public void OnClickCloseBtn()
    {
        LeagueEnterGameMgr.Instance.EnterState = 3;
        MainPanelMgr.Instance.HideDialog("LeagueDialog", true);
    }
}
