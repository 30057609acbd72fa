using UnityEngine;
using RENNOTIA;

/// <summary>
/// A finalist's place on the league's knockout board (Round16SubPanel): it shows the player at
/// FinalData.Notices[index], or info when one is given, and a click opens the battles of its room
/// (LeagueBattlePanel reads LeagueMgr.CurRoomID); a click on its head shows the player's finals teams (LeagueEnemyTeamPanel
/// reads LeagueEnemyTeam.ActorID). An empty place (actorid 0) shows no name and no teams.
/// </summary>
public class FinalPlayerItem : MonoBehaviour
{
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelPower;
    public UILabel m_LabelWinCount;
    public GameObject m_BtnTeam;

    private int m_RoundId;
    private int m_RoomId;
    private uint m_ActorId;

    public void InitPlayer(int roundId, int index, int state, int roomId, MsgData_LiansaiJuesaiItem info)
    {
        m_RoundId = roundId;
        m_RoomId = roomId;
        if (info == null)
        {
            info = LeagueMgr.Intance.FinalData.Notices[index];
        }
        bool isEmpty = info.actorid == 0;
        m_LabelName.text = isEmpty ? string.Empty : info.name;
        m_LabelLevel.text = isEmpty ? string.Empty : info.level.ToString();
        m_LabelPower.text = isEmpty ? string.Empty : info.power.ToString();
        m_LabelWinCount.text = isEmpty ? string.Empty : info.wincount.ToString();
        UIEventListener.Get(gameObject).onClick = OnClickPlayer;
        m_ActorId = info.actorid;
        UIEventListener.Get(m_BtnTeam).onClick = isEmpty ? null : (UIEventListener.VoidDelegate)OnClickTeam;
    }

    private void OnClickTeam(GameObject go)
    {
        LeagueEnemyTeam.ActorID = (int)m_ActorId;
        MainPanelMgr.Instance.ShowDialog("LeagueEnemyTeamPanel", true);
    }

    private void OnClickPlayer(GameObject go)
    {
        LeagueMgr.Intance.CurRoomID = (byte)m_RoomId;
        LeagueMgr.Intance.RoundId = m_RoundId;
        MainPanelMgr.Instance.ShowDialog("LeagueBattlePanel", true);
    }
}
