/*
 * Lets the player choose the cards of the league trial team (three slots) or of the five one-card
 * final teams, with the mode taken from the static m_TeamType. Show loads the level rule and the
 * current IDs into m_CurTD and draws the slots. After the open tween, a coroutine fills a
 * six-column grid with cards at or above the required level, filtered by the job toggle. Clicking
 * a free card puts it in the first empty slot, and clicking a team card or a slot removes it and
 * shifts later IDs left. Every change writes m_CurTD to the cached MainRole teams and sends save
 * requests straight away.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using Configs;
using RENNOTIA;

public class LeagueTeamSetUI : PanelBase
{
    public GameObject m_TweenBg;

    public Transform m_ItemParent;

    public UIToggle[] m_Toggles;

    public Transform[] m_LeagueItemSlot;
    public LeagueTeamItem[] m_LeagueTeam;
    public UILabel m_TeamFightPower;
    public UILabel m_FinalSelLabel;
    public UILabel m_FinalTeamLabel;
    public Transform m_FinalEmptyTran;

    public Transform m_NextTeamBtn;
    public Transform m_OKBtn;

    public UILabel m_LabelHeroLevel;

    /// <summary>
    /// Pooled grid items reused by index across refreshes; ClearItems hides them and parks them at
    /// the origin instead of destroying them.
    /// </summary>
    List<GameObject> m_CacheItem = new List<GameObject>();
    /// <summary>
    /// Current job filter: HT_ALL shows every card, and any other value is matched by number
    /// against CardRecord.cardJob.
    /// </summary>
    HeroType m_CurType = HeroType.HT_ALL;

    public enum HeroType
    {
        HT_ALL = 0,
        HT_WARRIOR = 1,
        HT_TANK,
        HT_MAGE,
        HT_SUPPORT,
    };

    public enum TeamType
    {
        TRIAL = 0,
        FINAL = 1,
    }

    public static TeamType m_TeamType = TeamType.TRIAL;

    /// <summary>
    /// Team card IDs: trial uses indices 0 to 2, finals use 0 to 4 with one ID per final team, and
    /// 0 marks an empty slot; OnClickHero fills the first 0 and LeaveTeam shifts later IDs left.
    /// </summary>
    int[] m_CurTD = new int[5];

    /// <summary>
    /// Which final team (0 to 4) the single middle slot shows; trial mode ignores it.
    /// </summary>
    int m_TeamIndex = 0;

    /// <summary>
    /// League award record 1, loaded once on the first Show; its heroleve is the lowest card level
    /// the grid lists.
    /// </summary>
    LeagueAward awardCfg = null;

    #region EVENT METHOD

    public void OnClicNextTeam()
    {
        if (m_TeamType == TeamType.TRIAL)
        {
            return;
        }

        // Wraps from 4 back to 0, so e.g. team 4 is followed by team 0, shown as round 1.
        m_TeamIndex++;
        if (m_TeamIndex > 4)
        {
            m_TeamIndex = 0;
        }

        m_FinalTeamLabel.text = string.Format("第{0}场", m_TeamIndex + 1);

        ShowTeam();
        ShowPower();
    }

    public void OnCilckToggle(GameObject obj)
    {
        // The toggle's object name is the HeroType number; the current type returns early, and any
        // other type hides the grid and refills it.
        HeroType curType = (HeroType)int.Parse(obj.name);
        if (m_CurType == curType)
        {
            return;
        }

        m_CurType = curType;
        ClearItems();

        StartCoroutine(ShowHero());
    }
    #endregion

    #region IInterface method
    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);

        // Registered on each Show and removed in Hide and OnDisable.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSetResult);

        InitUI();
        StartTweenScaleShow(m_TweenBg, TweenShowFinish);
    }

    void InitUI()
    {
        if (awardCfg == null)
        {
            awardCfg = CsvLoader.GetRecordLeagueAward(1);
        }
        m_LabelHeroLevel.text = string.Format("等级达到{0}级的武将才可上阵", awardCfg.heroleve);

        // INIT UI
        m_CurType = HeroType.HT_ALL;
        // Resets the filter to all cards and sets the toggles to match, toggle 0 being the "all"
        // toggle.
        for (int i = 1; i < m_Toggles.Length; i++)
        {
            m_Toggles[i].value = false;
            m_Toggles[i].startsActive = false;
        }

        m_Toggles[0].value = true;
        m_Toggles[0].startsActive = true;

        for (int i = 0; i < m_LeagueTeam.Length; i++)
        {
            // Slot clicks go to OnClickTeamSlot, which reads the card ID from the slot's object
            // name.
            UIEventListener.Get(m_LeagueTeam[i].gameObject).onClick = OnClickTeamSlot;
        }

        // GetTeamData must run first, because ShowTeam and ShowPower read m_CurTD and m_TeamIndex.
        GetTeamData();
        ShowTeam();
        ShowPower();
    }

    void GetTeamData()
    {
        if (m_TeamType == TeamType.TRIAL)
        {
            TeamData teamData = MainRole.Instance.GetTeamByType(RENNOTIA.TeamType.TEAM_LEAGUE_TRIAL);
            for (int i = 0; i < 3; i++)
            {
                m_CurTD[i] = teamData.m_TeamList[i].ID;
            }

            CommonTools.SetRenderActive(m_NextTeamBtn, false);
            CommonTools.SetRenderActive(m_OKBtn, true);
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                TeamData teamData = MainRole.Instance.GetTeamByType(RENNOTIA.TeamType.TEAM_LEAGUE_1 + i);
                m_CurTD[i] = teamData.m_TeamList[0].ID;
            }

            CommonTools.SetRenderActive(m_NextTeamBtn, true);
            CommonTools.SetRenderActive(m_OKBtn, false);
        }

        // Every load starts the finals view at team 0.
        m_TeamIndex = 0;
    }

    void ShowTeam()
    {
        if (m_TeamType == TeamType.TRIAL)
        {
            for (int i = 0; i < 3; i++)
            {
                m_LeagueTeam[i].InitData(m_CurTD[i], i, "{0}");
                // The slot is named after its card ID so OnClickTeamSlot can parse it back; an
                // empty slot is named "0".
                m_LeagueTeam[i].name = m_CurTD[i].ToString();
                CommonTools.SetRenderActive(m_LeagueItemSlot[i], true);
            }

            m_FinalSelLabel.text = "2";

            CommonTools.SetRenderActive(m_FinalEmptyTran, false);
            CommonTools.SetRenderActive(m_FinalTeamLabel.transform, false);
        }
        else
        {
            // Finals use only the middle slot (index 1) to show m_CurTD[m_TeamIndex], and the
            // outer two slots are hidden.
            m_LeagueTeam[1].InitData(m_CurTD[m_TeamIndex], 0, "{0}");
            m_LeagueTeam[1].name = m_CurTD[m_TeamIndex].ToString();

            CommonTools.SetRenderActive(m_LeagueItemSlot[0], false);
            CommonTools.SetRenderActive(m_LeagueItemSlot[1], true);
            CommonTools.SetRenderActive(m_LeagueItemSlot[2], false);

            m_FinalSelLabel.text = (m_TeamIndex + 1).ToString();

            // The empty marker shows when the displayed final team has no card.
            CommonTools.SetRenderActive(m_FinalEmptyTran, m_CurTD[m_TeamIndex] == 0);

            m_FinalTeamLabel.text = string.Format("第{0}场", m_TeamIndex + 1);
            CommonTools.SetRenderActive(m_FinalTeamLabel.transform, true);
        }
    }

    /// <summary>
    /// Trial sums the power of its three cards; finals show the one card of the displayed team, or
    /// 0 when getCard finds none.
    /// </summary>
    void ShowPower()
    {
        int fightPower = 0;
        if (m_TeamType == TeamType.TRIAL)
        {
            for (int i = 0; i < 3; i++)
            {
                PlayerAttr attr = CardMgr.Instance.getCard(m_CurTD[i]);
                if (attr == null)
                {
                    continue;
                }

                fightPower += attr.GetPower();
            }
        }
        else
        {
            PlayerAttr attr = CardMgr.Instance.getCard(m_CurTD[m_TeamIndex]);
            if (attr != null)
            {
                fightPower = attr.GetPower();
            }
        }

        m_TeamFightPower.text = fightPower.ToString();
    }

    void OnClickTeamSlot(GameObject obj)
    {
        // The slot's name holds its card ID, as set by ShowTeam.
        int resID = int.Parse(obj.name);
        LeaveTeam(resID);
    }

    /// <summary>
    /// Removes resID unless it is the only card left, then refreshes the grid marks, slots and
    /// power and sends the save. For example, {11,22,33} without 22 becomes {11,33,0}.
    /// </summary>
    void LeaveTeam(int resID)
    {
        int teamcount = 0;
        if (m_TeamType == TeamType.TRIAL)
        {
            teamcount = 3;
        }
        else
        {
            teamcount = 5;
        }

        // 找到Team 位置
        for (int i = 0; i < teamcount; i++)
        {
            if (m_CurTD[i] == resID)
            {
                // 满足一个人
                int needCheckIndex = 0;
                // Looks for another non-zero slot; if none exists, needCheckIndex reaches
                // teamcount and the removal is refused with a tip.
                for (; needCheckIndex < teamcount; needCheckIndex++)
                {
                    if ((needCheckIndex != i) && (m_CurTD[needCheckIndex] != 0))
                    {
                        break;
                    }
                }

                if (needCheckIndex == teamcount)
                {
                    Tips.SetTipsText("请保留至少一个武将", "LeaveTeam");
                    return;
                }

                // Shifts later IDs one place left and zeroes the last, keeping filled slots ahead
                // of the freed one.
                for (int j = i; j < teamcount; j++)
                {
                    m_CurTD[j] = 0;
                    if (j + 1 < teamcount)
                    {
                        m_CurTD[j] = m_CurTD[j + 1];
                    }
                }

                // Only the first matching slot is removed.
                break;
            }
        }

        //刷新;
        for (int i = 0; i < m_CacheItem.Count; i++)
        {
            // The removed card loses its team mark; every other card still in the team takes its
            // new slot index from GetTeam after the shift.
            LeagueTeamItem script = m_CacheItem[i].GetComponent<LeagueTeamItem>();
            if (script.ID == resID)
            {
                script.SelectItem(false);
                script.ShowTeam(false);
            }
            else
            {
                int teamIndex = GetTeam(script.ID);
                if (teamIndex >= 0)
                {
                    script.Index = teamIndex;
                    script.ShowTeam(true);
                }
            }
        }

        ShowTeam();
        ShowPower();

        //发送消息
        SendTeamSet();
    }

    void TweenShowFinish(GameObject obj)
    {
        // The grid is filled only after the open tween finishes.
        StartCoroutine(ShowHero());
    }

    /// <summary>
    /// Returns the slot holding resID among the first 3 or 5 IDs, or -1; a resID of 0 gives -1, so
    /// empty slots never count as a match.
    /// </summary>
    int GetTeam(int resID)
    {
        int teamcount = 0;
        if (m_TeamType == TeamType.TRIAL)
        {
            teamcount = 3;
        }
        else
        {
            teamcount = 5;
        }

        for (int i = 0; i < teamcount; i++)
        {
            if ((m_CurTD[i] == resID) && (resID != 0))
            {
                return i;
            }
        }

        return -1;
    }

    IEnumerator ShowHero()
    {
        // Yields a frame after each shown card, so items appear one per frame; showIndex counts
        // only cards that pass the level and job filters.
        for (int i = 0, showIndex = 0; i < CardMgr.Instance.CardList.Count; i++)
        {
            BaseAttr attr = CardMgr.Instance.CardList[i];
            if (attr.Level < awardCfg.heroleve)
            {
                continue;
            }

            if (m_CurType != HeroType.HT_ALL && (int)m_CurType != attr.CardRecord.cardJob)
            {
                continue;
            }

            // The team slot, or -1, decides whether the card is marked as selected.
            int teamIndex = GetTeam(attr.ResID);

            var go = GetItemByIndex(showIndex);
            go.name = attr.ResID.ToString();

            var script = go.GetComponent<LeagueTeamItem>();
            script.InitData(attr.ResID, teamIndex, "level_{0}");
            script.SelectItem(teamIndex != -1);

            script.ShowTeam(true);

            // Six per row, 170 units apart, rows going down; e.g. showIndex 7 is column 1, row 1,
            // at (170, -170).
            go.transform.localPosition = new Vector3((showIndex % 6) * 170f, -170f * (showIndex / 6), 0f);

            UIEventListener.Get(go).onClick = OnClickHero;

            showIndex++;

            yield return null;
        }
    }

    GameObject GetItemByIndex(int index)
    {
        // Reuses the pooled item at this index; otherwise it creates a LeagueTeamItem prefab under
        // m_ItemParent and adds it to the pool, so the pool grows by one each time.
        if (index < m_CacheItem.Count)
        {
            return m_CacheItem[index];
        }

        GameObject item = NGUITools.AddChild(m_ItemParent.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/League/LeagueTeamItem") as GameObject);
        m_CacheItem.Add(item);
        return item;
    }

    void OnClickHero(GameObject obj)
    {
        int resID = int.Parse(obj.name);
        // A card already in the team is removed instead of added.
        int teamIndex = GetTeam(resID);
        if (teamIndex >= 0)
        {
            LeaveTeam(resID);
            return;
        }

        int maxCount = 0;
        if (m_TeamType == TeamType.TRIAL)
        {
            maxCount = 3;
        }
        else
        {
            maxCount = 5;
        }

        // The team counts as full when its last slot is non-zero, e.g. trial {11,22,33}; further
        // clicks on free cards do nothing.
        if (m_CurTD[maxCount - 1] != 0)
        {
            return;
        }

        LeagueTeamItem script = obj.GetComponent<LeagueTeamItem>();
        // Places the card in the first empty slot and gives the item that slot as its index.
        for (int i = 0; i < maxCount; i++)
        {
            if (m_CurTD[i] == 0)
            {
                m_CurTD[i] = resID;
                script.Index = i;
                break;
            }
        }

        script.SelectItem(true);
        script.ShowTeam(true);

        ShowPower();
        ShowTeam();

        //发送消息
        SendTeamSet();
    }

    void ClearItems()
    {
        for (int i = 0; i < m_CacheItem.Count; i++)
        {
            // Hides every pooled item and moves it to the origin; ShowHero places each shown item
            // again.
            m_CacheItem[i].transform.localPosition = UnityEngine.Vector3.zero;
            CommonTools.SetRenderActive(m_CacheItem[i].transform, false);
        }
    }
    #endregion

    /// <summary>
    /// Writes m_CurTD into the cached MainRole teams right away and sends the requests without
    /// counting replies, unlike LeagueTeamPanel, which waits for replies first.
    /// </summary>
    void SendTeamSet()
    {
        if (m_TeamType == TeamType.TRIAL)
        {
            TeamData teamData = MainRole.Instance.GetTeamByType(RENNOTIA.TeamType.TEAM_LEAGUE_TRIAL);

            MsgData_TeamItem teamItem = new MsgData_TeamItem();
            teamItem.pos1 = m_CurTD[0];
            teamItem.pos2 = m_CurTD[1];
            teamItem.pos3 = m_CurTD[2];

            teamData.m_TeamList[0].ID = m_CurTD[0];
            teamData.m_TeamList[1].ID = m_CurTD[1];
            teamData.m_TeamList[2].ID = m_CurTD[2];

            NetLogicGame.Instance.sendReqTeamSave((uint)RENNOTIA.TeamType.TEAM_LEAGUE_TRIAL, teamItem);
        }
        else
        {
            // All five final teams are sent, each with its one ID as pos1 and zeros elsewhere.
            for (int i = 0; i < 5; i++)
            {
                TeamData teamData = MainRole.Instance.GetTeamByType(RENNOTIA.TeamType.TEAM_LEAGUE_1 + i);

                MsgData_TeamItem teamItem = new MsgData_TeamItem();
                teamItem.pos1 = m_CurTD[i];
                teamItem.pos2 = 0;
                teamItem.pos3 = 0;

                teamData.m_TeamList[0].ID = m_CurTD[i];

                NetLogicGame.Instance.sendReqTeamSave((uint)RENNOTIA.TeamType.TEAM_LEAGUE_1 + (uint)i, teamItem);
            }
        }
    }

    void OnTeamSetResult(GameEvent ge, EventParameter parameter)
    {
    }
    
    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);

        // Hiding the grid here means a reopened panel starts empty until ShowHero runs after the
        // tween.
        ClearItems();

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSetResult);
    }

    public void OnClickCancelBtn()
    {
        // Returns to LeagueTeamPanel; every change has already been sent, so nothing is undone.
        MainPanelMgr.Instance.HideDialog("LeagueTeamSetUI");
        MainPanelMgr.Instance.ShowDialog("LeagueTeamPanel");
    }

    void OnDisable()
    {
        // Also drops the listener if the object is disabled without Hide being called.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSetResult);
    }
}
