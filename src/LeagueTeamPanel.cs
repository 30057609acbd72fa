/*
 * Shows the player's league lineups in one of two modes: a three-slot trial team, or five final
 * teams that each hold one card. The mode comes from the league step on Show, and a toggle can
 * switch it. ShowCurrenTeam picks the mode, GetTeamData copies card IDs from the cached MainRole
 * teams into m_TeamID, and ShowTeamInfo draws them. In reorder mode, clicking two items swaps
 * their IDs, redraws and sends save requests. OnTeamSaveResult counts replies down in snedTeamCnt
 * and, at zero, writes m_TeamID back into the cached teams and reloads. The change button hands
 * off to LeagueTeamSetUI through that panel's static team type.
 */
using System;
using UnityEngine;

using RENNOTIA;

public class LeagueTeamPanel : PanelBase
{
    public GameObject m_BG;

    public Transform m_TrialSelected;
    public Transform m_FinalSelected;
    public Transform m_TrialTran;
    public LeagueTeamItem[] m_TrialTeam;
    public UILabel m_TrialFightLabel;
    public Transform[] m_TrailLights;

    public Transform m_FinalTran;
    public LeagueTeamItem[] m_FinalTeam;
    public Transform[] m_FianlEmpty;
    public Transform[] m_FinalLights;

    public Transform m_SeqNoticeLabel;

    public enum TEAMTYPE
    {
        TRIAL = 0,
        FINALS = 1
    }

    /// <summary>
    /// Static, so the last mode outlives this instance; ShowCurrenTeam sets it again on every Show,
    /// and OnClickChangeBtn reads it to pick the editor's mode.
    /// </summary>
    public static TEAMTYPE m_CurTeamType = TEAMTYPE.TRIAL;

    /// <summary>
    /// Card IDs in display order: trial uses indices 0 to 2, finals use 0 to 4 with one card per
    /// final team, and 0 marks an empty final slot.
    /// </summary>
    int[] m_TeamID = new int[5];
    /// <summary>
    /// True while reorder mode is on; item clicks do nothing otherwise, and a mode switch, a swap
    /// or a Show turns it off.
    /// </summary>
    bool isSequence = false;

    /// <summary>
    /// Index of the first item picked for a swap, or -1 when none is picked; GetTeamData resets it
    /// after every load.
    /// </summary>
    int m_SelIndex;

    /// <summary>
    /// Save replies still awaited before the cache is rewritten: 1 for trial, the number of
    /// non-zero IDs for finals.
    /// </summary>
    int snedTeamCnt = 0;

    /// <summary>
    /// The loops index three trial items and five final items, so the inspector arrays need at
    /// least that many entries.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            UIEventListener.Get(m_TrialTeam[i].gameObject).onClick = OnClickItemCallback;
        }

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(m_FinalTeam[i].gameObject).onClick = OnClickItemCallback;
        }
    }

    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);

        // Added on every Show and removed in Hide and OnDisable, so replies reach OnTeamSaveResult
        // while the panel is shown.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);

        isSequence = false;
        CommonTools.SetRenderActive(m_SeqNoticeLabel, false);

        ShowCurrenTeam();

        StartTweenScaleShow(m_BG, null);
    }

    void ShowCurrenTeam()
    {
        int step = (int)LeagueMgr.Intance.CurrentStep;
        // Steps below 4 show the trial team and 4 or above show the finals, e.g. step 3 gives
        // TRIAL and step 4 gives FINALS.
        if (step < 4)
        {
            CommonTools.SetRenderActive(m_TrialSelected, true);
            CommonTools.SetRenderActive(m_FinalSelected, false);

            CommonTools.SetRenderActive(m_TrialTran, true);
            CommonTools.SetRenderActive(m_FinalTran, false);

            m_CurTeamType = TEAMTYPE.TRIAL;
        }
        else
        {
            CommonTools.SetRenderActive(m_TrialSelected, false);
            CommonTools.SetRenderActive(m_FinalSelected, true);

            CommonTools.SetRenderActive(m_TrialTran, false);
            CommonTools.SetRenderActive(m_FinalTran, true);

            m_CurTeamType = TEAMTYPE.FINALS;
        }

        isSequence = false;
        CommonTools.SetRenderActive(m_SeqNoticeLabel, false);

        GetTeamData();
    }

    void GetTeamData()
    {
        if (m_CurTeamType == TEAMTYPE.TRIAL)
        {
            // A card that getCard can't find adds nothing to the power sum, so the label shows the
            // total of the found cards only.
            TeamData teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_TRIAL);
            int fightPower = 0;
            for (int i = 0; i < 3; i++)
            {
                m_TeamID[i] = teamData.m_TeamList[i].ID;
                PlayerAttr attr = CardMgr.Instance.getCard(teamData.m_TeamList[i].ID);
                if (attr == null)
                {
                    continue;
                }
                fightPower += attr.GetPower();
            }

            m_TrialFightLabel.text = fightPower.ToString();
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                // Relies on TEAM_LEAGUE_1 through TEAM_LEAGUE_1 + 4 being the five final team
                // types; each keeps its card in list slot 0.
                TeamData teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_1 + i);
                m_TeamID[i] = teamData.m_TeamList[0].ID;
            }
        }

        ShowTeamInfo();

        // Set after the redraw, so a half-made pick is dropped whenever the data is reloaded.
        m_SelIndex = -1;
    }

    void ShowTeamInfo()
    {
        if (m_CurTeamType == TEAMTYPE.TRIAL)
        {
            for (int i = 0; i < 3; i++)
            {
                m_TrialTeam[i].InitData(m_TeamID[i], i, "level_{0}");
                m_TrialTeam[i].SelectItem(false);

                // Lights follow isSequence so they match reorder mode after each redraw.
                CommonTools.SetRenderActive(m_TrailLights[i], isSequence);
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                m_FinalTeam[i].InitData(m_TeamID[i], i, "level_{0}");
                // The empty marker is shown exactly when the final slot's ID is 0.
                CommonTools.SetRenderActive(m_FianlEmpty[i], m_TeamID[i] == 0);

                m_FinalTeam[i].SelectItem(false);

                CommonTools.SetRenderActive(m_FinalLights[i], isSequence);
            }
        }
    }

    void OnClickItemCallback(GameObject obj)
    {
        if (!isSequence)
        {
            return;
        }

        LeagueTeamItem script = obj.GetComponent<LeagueTeamItem>();
        if (script == null)
        {
            return;
        }

        // First click only remembers and highlights the item; the swap waits for a second,
        // different item.
        if (m_SelIndex == -1)
        {
            m_SelIndex = script.Index;
            script.SelectItem(true);

            return;
        }

        //取消选择
        if (m_SelIndex == script.Index)
        {
            m_SelIndex = -1;
            script.SelectItem(false);
            return;
        }

        // Swaps the two IDs, e.g. m_TeamID {11,22,33} with item 0 picked and then item 2 clicked
        // becomes {33,22,11}.
        int tmepTD = m_TeamID[m_SelIndex];
        m_TeamID[m_SelIndex] = m_TeamID[script.Index];
        m_TeamID[script.Index] = tmepTD;

        m_SelIndex = -1;

        // Reorder mode ends after one swap, and the view is redrawn from m_TeamID before any reply
        // arrives.
        isSequence = false;
        CommonTools.SetRenderActive(m_SeqNoticeLabel, false);

        ShowTeamInfo();

        // Paired with ConnectSuccess in OnTeamSaveResult, which runs only once the awaited count
        // reaches zero.
        ConnectStart();

        // Send Msg
        if (m_CurTeamType == TEAMTYPE.TRIAL)
        {
            MsgData_TeamItem teamItem = new MsgData_TeamItem();

            teamItem.pos1 = m_TeamID[0];
            teamItem.pos2 = m_TeamID[1];
            teamItem.pos3 = m_TeamID[2];

            NetLogicGame.Instance.sendReqTeamSave((uint)TeamType.TEAM_LEAGUE_TRIAL, teamItem);

            snedTeamCnt = 1;
        }
        else
        {
            // Five requests are sent, but the server answers only a team that holds a card, so
            // one reply is counted per non-empty team before the cache is rewritten.
            snedTeamCnt = 0;
            for (int i = 0; i < 5; i++)
            {
                if (m_TeamID[i] != 0)
                {
                    snedTeamCnt++;
                }
            }

            // All five teams are sent, empty ones with pos1 0, each under its own team type; pos2
            // and pos3 are unused for finals.
            for (int i = 0; i < 5; i++)
            {
                MsgData_TeamItem teamItem = new MsgData_TeamItem();

                teamItem.pos1 = m_TeamID[i];
                teamItem.pos2 = 0;
                teamItem.pos3 = 0;

                NetLogicGame.Instance.sendReqTeamSave((uint)TeamType.TEAM_LEAGUE_1 + (uint)i, teamItem);
            }
        }
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);

        // Removing the listener here stops replies from touching m_TeamID or the cache while the
        // panel is hidden.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);
    }

    void OnTeamSaveResult(GameEvent ge, EventParameter parameter)
    {
        // Each reply counts down whatever team it answers; e.g. finals {5,0,7,0,0} await 2
        // replies, and the second one writes m_TeamID into the cache.
        snedTeamCnt--;
        if (snedTeamCnt == 0)
        {
            if (m_CurTeamType == TEAMTYPE.TRIAL)
            {

                TeamData teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_TRIAL);
                for (int i = 0; i < 3; i++)
                {
                    teamData.m_TeamList[i].ID = m_TeamID[i];
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    TeamData teamData = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_1 + i);
                    teamData.m_TeamList[0].ID = m_TeamID[i];
                    // Slots 1 and 2 are cleared to match the pos2 and pos3 of 0 that were sent.
                    teamData.m_TeamList[1].ID = 0;
                    teamData.m_TeamList[2].ID = 0;
                }
            }

            // Reloading from the updated cache redraws the items and clears the pick.
            GetTeamData();

            ConnectSuccess();
        }
    }

    public void OnClickToggleBtn(GameObject obj)
    {
        // The toggle's object name is its index: 0 selects trial and any other number selects
        // finals; a name that is not a number makes int.Parse throw.
        int index = int.Parse(obj.name);
        if (index == 0)
        {
            // Clicking the mode already shown returns early, leaving reorder mode and the view as
            // they are.
            if (m_CurTeamType == TEAMTYPE.TRIAL)
            {
                return;
            }

            CommonTools.SetRenderActive(m_TrialSelected, true);
            CommonTools.SetRenderActive(m_FinalSelected, false);

            CommonTools.SetRenderActive(m_TrialTran, true);
            CommonTools.SetRenderActive(m_FinalTran, false);

            m_CurTeamType = TEAMTYPE.TRIAL;
        }
        else
        {
            if (m_CurTeamType == TEAMTYPE.FINALS)
            {
                return;
            }

            CommonTools.SetRenderActive(m_TrialSelected, false);
            CommonTools.SetRenderActive(m_FinalSelected, true);

            CommonTools.SetRenderActive(m_TrialTran, false);
            CommonTools.SetRenderActive(m_FinalTran, true);

            m_CurTeamType = TEAMTYPE.FINALS;
        }

        isSequence = false;
        CommonTools.SetRenderActive(m_SeqNoticeLabel, false);

        GetTeamData();
    }

    public void OnClickChangeBtn()
    {
        MainPanelMgr.Instance.HideDialog("LeagueTeamPanel");

        // LeagueTeamSetUI reads its static m_TeamType during its Show, so it must be set before
        // ShowDialog below.
        if (m_CurTeamType == TEAMTYPE.TRIAL)
        {
            LeagueTeamSetUI.m_TeamType = LeagueTeamSetUI.TeamType.TRIAL;
        }
        else
        {
            LeagueTeamSetUI.m_TeamType = LeagueTeamSetUI.TeamType.FINAL;
        }

        MainPanelMgr.Instance.ShowDialog("LeagueTeamSetUI");
    }

    public void OnClickSeqBtn()
    {
        // Flips reorder mode and sets every light in both arrays, including those of the hidden
        // mode, so both stay in step with the flag.
        isSequence = !isSequence;
        CommonTools.SetRenderActive(m_SeqNoticeLabel, isSequence);

        for (int i = 0; i < m_TrailLights.Length; i++)
        {
            CommonTools.SetRenderActive(m_TrailLights[i], isSequence);
        }

        for (int i = 0; i < m_FinalLights.Length; i++)
        {
            CommonTools.SetRenderActive(m_FinalLights[i], isSequence);
        }
    }

    public void OnClickCloseBtn()
    {
        MainPanelMgr.Instance.HideDialog("LeagueTeamPanel"); 
    }

    void OnDisable()
    {
        // Also drops the listener if the object is disabled without Hide being called.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);
    }
}
