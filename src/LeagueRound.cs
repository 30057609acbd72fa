/*
 * Shows the League/LeagueRound frame for one second with the next round number when the
 * NEXT_LEAGUE_ROUND UI event fires. StaticEventRegister must run first to hook the static handler.
 */
using System;
using Extension;
using RENNOTIA;
using UnityEngine;

public class LeagueRound : MonoBehaviour
{
    public UILabel m_CurRoundLabel;

    public static void StaticEventRegister()
    {
        EventToUI.RegisterEvent("NEXT_LEAGUE_ROUND", OnStaticEvent);
    }

    public static void OnStaticEvent()
    {
        // The callback takes no arguments, so the event name is read back from EventToUI.sEvent.
        if (EventToUI.sEvent.CompareTo("NEXT_LEAGUE_ROUND") == 0) 
        {
            GameObject prefab = null;
            if (FrameManager.FM.QueryFrameWithName("League/LeagueRound", out prefab))
            {
                FrameManager.FM.ShowUIByName("League/LeagueRound");
                LeagueRound uistart = prefab.GetComponent<LeagueRound>();
                uistart.TweenStart();
            }
        }
    }

    public void TweenStart()
    {
        // Round is shown plus one, so Round 0 displays "1".
        m_CurRoundLabel.text = (LeagueEnterGameMgr.Instance.Round + 1).ToString();
        Invoke("End", 1.0f);
    }

    private void End()
    {
        FrameManager.FM.HideUIByName("League/LeagueRound");
    }
}
