/*
 * Runs the PvP HUD for up to three player health frames, plus power labels and a fight clock.
 * Start picks the player list from the league, league-replay or challenge-team manager, depending
 * on the current map's function system. Later player-list events refill the same three slots.
 * While enabled, it listens to game events and runs a once-per-second Invoke loop that updates the
 * clock and, on league maps, broadcasts the elapsed count.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class PvpPlayerBloodMgr : MonoBehaviour {

    /// <summary>
    /// Holds three slots; SetPlayerList indexes 0..2 and expects each entry to be assigned.
    /// </summary>
    public PvpPlayerBlood[] m_PlayerBloodArray = new PvpPlayerBlood[3];

    public UILabel m_LabelPower0;
    public UILabel m_LabelPower1;
    public UILabel m_LabelTime;

    private int nCurCalTime;

	void Awake () {
	}

	void Start () {
        if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == GameFunctionSystem.League)
        {
            LeagueGameMgr mgr = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(GameFunctionSystem.League) as LeagueGameMgr;
            SetPlayerList(mgr.playerList);
        }
        else
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == GameFunctionSystem.LeagueReplay)
            {
                LeagueReplayGameMgr mgr = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(GameFunctionSystem.LeagueReplay) as LeagueReplayGameMgr;
                SetPlayerList(mgr.PlayerList2);
            }
            else
            {
                SetPlayerList(CoreEntry.gChallengeTeamMgr.playerList);
            }
	}

    public void SetPlayerList(List<GameObject> playerList)
    {
        for (int i = 0; i < 3;i++ )
        {
            // A slot with no player is hidden, whether the list is shorter or the entry is null;
            // list entries past index 2 are ignored.
            if (i < playerList.Count && playerList[i] != null)
            {
                m_PlayerBloodArray[i].gameObject.SetActive(true);
                m_PlayerBloodArray[i].Player = playerList[i];
            }
            else
            {
                m_PlayerBloodArray[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnUpdatePower(GameEvent ge, EventParameter paramter)
    {
        m_LabelPower0.text = paramter.intParameter.ToString();
    }

    private void OnUpdateChallengePower(GameEvent ge, EventParameter paramter)
    {
        m_LabelPower1.text = paramter.intParameter.ToString();
    }

    public void OnUpdataPlayerList(GameEvent ge, EventParameter paramter)
    {
        // GE_BATTLE_KILLED and GE_UPDATE_CHALLENGE_PLAYER_LIST both carry the new list in
        // objParameter; any other type arrives here as null.
        List<GameObject> playerList = paramter.objParameter as List<GameObject>;
        SetPlayerList(playerList);
    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_BATTLE_KILLED, OnUpdataPlayerList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UPDATE_TEAM_POWER, OnUpdatePower);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UPDATE_CHALLENGE_TEAM_POWER, OnUpdateChallengePower);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UPDATE_CHALLENGE_PLAYER_LIST, OnUpdataPlayerList);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_NEXT_ROUND, GE_MSG_LEAGUE_NEXT_ROUND);

        m_LabelTime.text = "00:00";

        nCurCalTime = 0;
        CalculateTime();
    }
	
	void OnDisable () {
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_BATTLE_KILLED, OnUpdataPlayerList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UPDATE_TEAM_POWER, OnUpdatePower);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UPDATE_CHALLENGE_TEAM_POWER, OnUpdateChallengePower);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UPDATE_CHALLENGE_PLAYER_LIST, OnUpdataPlayerList);


        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_NEXT_ROUND, GE_MSG_LEAGUE_NEXT_ROUND);

        base.CancelInvoke("CalculateTime");
	}

    public void CalculateTime()
    {
        nCurCalTime++;
        // The label shows one more than the counter. The first call after a reset sets nCurCalTime
        // to 1 and displays "00:02", and at nCurCalTime 60 it shows "01:01". Minutes have no cap,
        // only a two-digit minimum width.
        int nTemp = nCurCalTime;
        nTemp++;
        int nSecond = nTemp % 60;
        int nMinite = nTemp / 60;
        string strTime = string.Format("{0:d2}", nMinite) + ":" + string.Format("{0:d2}", nSecond);
        m_LabelTime.text = strTime;
        // Each call schedules the next one, so the one-second chain keeps running until
        // CancelInvoke in OnDisable or a next-round reset.
        base.Invoke("CalculateTime", 1);

        if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == GameFunctionSystem.League)
        {
            EventParameter param = new EventParameter();
            param.intParameter = nCurCalTime;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FIGHT_TIME,param);
        }

    }

    private void GE_MSG_LEAGUE_NEXT_ROUND(GameEvent ge, EventParameter parameter)
    {
        // Cancelling first leaves exactly one pending chain after the restart below; otherwise two
        // chains would advance the clock twice per second.
        base.CancelInvoke("CalculateTime");

        m_LabelTime.text = "00:00";

        nCurCalTime = 0;
        CalculateTime();
    }
}
