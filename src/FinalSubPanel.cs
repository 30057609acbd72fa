using RENNOTIA;

/// <summary>
/// The league's board from the eight's hours to the final (LeagueMainPanel's FinalSubPanel): the last sixteen's board
/// (Round16SubPanel) and both sides of each later room, 9 to 15, as LeagueMgr.GetFinalInfoByRoomId gives them; a side
/// shows its player once that player won the rooms before, and a touch opens the room's fights.
/// </summary>
public class FinalSubPanel : Round16SubPanel
{
    /// <summary>The sides of rooms 9 to 15, two a room in order.</summary>
    public FinalPlayerItem[] m_RoomPlayers;

    public override void Show()
    {
        base.Show();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnRoomsInfo);
    }

    public override void Hide()
    {
        base.Hide();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnRoomsInfo);
    }

    /// <summary>Rooms 9-12 are the eight's (level 1), 13-14 the semi-finals' (2), 15 the final (3); a level's room is reached with as many wins.</summary>
    private void OnRoomsInfo(GameEvent ge, EventParameter parameter)
    {
        if (LeagueMgr.Intance.FinalData.Notices.Count < 16)
        {
            return;
        }
        for (byte room = 9; room <= 15; room++)
        {
            MsgData_LiansaiJuesaiItem info1, info2;
            LeagueMgr.Intance.GetFinalInfoByRoomId(room, out info1, out info2);
            int level = room < 13 ? 1 : room < 15 ? 2 : 3;
            m_RoomPlayers[(room - 9) * 2].InitPlayer(level + 1, 0, 0, room, info1.wincount >= level ? info1 : new MsgData_LiansaiJuesaiItem());
            m_RoomPlayers[(room - 9) * 2 + 1].InitPlayer(level + 1, 0, 0, room, info2.wincount >= level ? info2 : new MsgData_LiansaiJuesaiItem());
        }
    }
}
