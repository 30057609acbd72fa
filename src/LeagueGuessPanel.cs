using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

/// <summary>
/// The guess of the last sixteen (Round16SubPanel's guess button, open before the last sixteen fight): each room of the
/// sixteen (1-8) with its two players (LeagueMgr.GetFinalInfoByRoomId) and the support each side has (the board's rooms);
/// a touch on a side picks it for that room (rooms with an empty side take no guess), BtnOk sends the picks (45,18) and
/// the board that the server sends back shows the support with them.
/// </summary>
public class LeagueGuessPanel : PanelBase
{
    public GameObject m_BG;
    /// <summary>Per room, from room 1: each side's name, its support and the mark of the side picked.</summary>
    public UILabel[] m_Name1;
    public UILabel[] m_Name2;
    public UILabel[] m_Support1;
    public UILabel[] m_Support2;
    public GameObject[] m_Picked1;
    public GameObject[] m_Picked2;

    private byte[] m_Picks;

    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnGetFinalInfo);
        TweenShowDialogAnim(m_BG, null);
        m_Picks = new byte[m_Name1.Length];
        ShowInfo();
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, OnGetFinalInfo);
    }

    private void OnGetFinalInfo(GameEvent ge, EventParameter parameter)
    {
        ShowInfo();
    }

    private void ShowInfo()
    {
        MsgData_sLiansaiJuesaiInfo data = LeagueMgr.Intance.FinalData;
        for (int i = 0; i < m_Name1.Length; i++)
        {
            MsgData_LiansaiJuesaiItem info1, info2;
            LeagueMgr.Intance.GetFinalInfoByRoomId((byte)(i + 1), out info1, out info2);
            m_Name1[i].text = info1.actorid == 0 ? string.Empty : info1.name;
            m_Name2[i].text = info2.actorid == 0 ? string.Empty : info2.name;
            bool hasRoom = i < data.rooms.Count;
            m_Support1[i].text = hasRoom ? data.rooms[i].zhichicount1.ToString() : "0";
            m_Support2[i].text = hasRoom ? data.rooms[i].zhichicount2.ToString() : "0";
            int room = i;
            UIEventListener.Get(m_Name1[i].gameObject).onClick = info1.actorid == 0 || info2.actorid == 0 ? null : (UIEventListener.VoidDelegate)(go => Pick(room, 1));
            UIEventListener.Get(m_Name2[i].gameObject).onClick = info1.actorid == 0 || info2.actorid == 0 ? null : (UIEventListener.VoidDelegate)(go => Pick(room, 2));
            m_Picked1[i].SetActive(m_Picks[i] == 1);
            m_Picked2[i].SetActive(m_Picks[i] == 2);
        }
    }

    private void Pick(int room, byte side)
    {
        m_Picks[room] = side;
        m_Picked1[room].SetActive(side == 1);
        m_Picked2[room].SetActive(side == 2);
    }

    public void OnClickOkBtn()
    {
        List<MsgData_LiansaiJuesaiJincaiItem> items = new List<MsgData_LiansaiJuesaiJincaiItem>();
        for (int i = 0; i < m_Picks.Length; i++)
        {
            if (m_Picks[i] != 0)
            {
                items.Add(new MsgData_LiansaiJuesaiJincaiItem { roomid = (byte)(i + 1), whowin = m_Picks[i] });
            }
        }
        if (items.Count == 0)
        {
            return;
        }
        NetLogicGame.Instance.sendReqLeagueGuess(items);
        m_Picks = new byte[m_Name1.Length];
    }

    public void OnClickCloseBtn()
    {
        MainPanelMgr.Instance.HideDialog("LeagueGuessPanel", true);
    }
}
