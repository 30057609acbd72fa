/*
 * Team setup panel for a team kept in YuanZhengMgr.CardIdList. OnEnable rebuilds two grids: the
 * current team, and every card of level 20 or more, with those already on the team marked.
 * Clicking a team item or a marked card removes it; clicking an unmarked card adds it if the team
 * has fewer than three and the card is not at zero HP in SelfHPDict. Each change rewrites
 * CardIdList and refreshes the summed power label, and the type toggles filter the card grid by
 * job.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 设置队伍UI
/// </summary>
public class TeamSetUI : PanelBase
{
    // 已上阵英雄Grid
    public UIGrid m_GridTeam = null;

    public UILabel m_LabelPower = null;

    public UIGrid m_GridAllHeroes = null;

    public UIButton m_ButtonReturn = null;

    public UIButton m_ButtonOK = null;

    public UIToggle[] m_ToggleType = null;

    /// <summary>
    /// Panel shown again when this one closes; the caller must set it through PrePanelName.
    /// </summary>
    private string m_PrePanelName = null;
    public string PrePanelName
    {
        get
        {
            return m_PrePanelName;
        }

        set
        {
            m_PrePanelName = value;
        }
    }

    void Start()
    {
        
    }

    void OnEnable()
    {
        // Rebuilt on every enable so the grids match CardIdList and the HP data as they are now.
        m_GridTeam.DestroyAll();
        for (int i = 0; i < m_ToggleType.Length; ++i)
        {
            UIEventListener.Get(m_ToggleType[i].gameObject).onClick = OnTypeClick;
        }

        // Both the return and OK buttons go through OnOKClick.
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnOKClick;
        UIEventListener.Get(m_ButtonOK.gameObject).onClick = OnOKClick;

        for (int i = 0; i < RENNOTIA.YuanZhengMgr.Instance.CardIdList.Count; ++i)
        {
            RENNOTIA.PlayerAttr card = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.YuanZhengMgr.Instance.CardIdList[i]);
            // Team ids with no owned card are skipped here.
            if (card == null) continue;
            RENNOTIA.YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridTeam.gameObject, card, RENNOTIA.YuanZhengMgr.Instance.SelfHPDict, false, OnTeamCardClick);
        }
        m_GridTeam.Reposition();

        m_GridAllHeroes.DestroyAll();

        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; ++i)
        {
            RENNOTIA.BaseAttr cardItem = RENNOTIA.CardMgr.Instance.CardList[i];

            // Cards under level 20 are never listed.
            if (cardItem.Level < 20) continue;

            RENNOTIA.YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridAllHeroes.gameObject, cardItem, RENNOTIA.YuanZhengMgr.Instance.SelfHPDict, RENNOTIA.YuanZhengMgr.Instance.CardIdList.Contains(cardItem.ResID), OnAllCardClick);
        }
        m_GridAllHeroes.Reposition();

        UpdateTeamPower();
    }

    private void OnTeamCardClick(GameObject obj)
    {
        // Items are looked up by their object name, which must be the card id; a non-numeric name
        // makes int.Parse throw.
        int cardId = int.Parse(obj.name);
        LeaveTeamByCardId(cardId);
    }

    /// <summary>
    /// Unmarks every card-grid item named with this id, removes the first matching id from
    /// CardIdList, then destroys the first matching team item and refreshes the power label.
    /// </summary>
    void LeaveTeamByCardId(int cardId)
    {
        Transform[] childTable = m_GridAllHeroes.GetChildList().ToArray();
        if (childTable != null)
        {
            for (int i = 0; i < childTable.Length; ++i)
            {
                if (childTable[i].name == cardId.ToString())
                {
                    childTable[i].GetComponent<TeamSetItem>().m_SpriteTag.gameObject.SetActive(false);
                }
            }
        }

        for (int i = 0; i < RENNOTIA.YuanZhengMgr.Instance.CardIdList.Count; ++i)
        {
            if (RENNOTIA.YuanZhengMgr.Instance.CardIdList[i] == cardId)
            {
                RENNOTIA.YuanZhengMgr.Instance.CardIdList.RemoveAt(i);
                break;
            }
        }

        childTable = m_GridTeam.GetChildList().ToArray();
        if (childTable != null)
        {
            for (int i = 0; i < childTable.Length; ++i)
            {
                if (childTable[i].name == cardId.ToString())
                {
                    GameObject.Destroy(childTable[i].gameObject);
                    break;
                }
            }
        }
        m_GridTeam.Reposition();
        UpdateTeamPower();
    }


    private void OnAllCardClick(GameObject obj)
    {
        int cardId = int.Parse(obj.name);

        // A card already on the team toggles back off.
        if (RENNOTIA.YuanZhengMgr.Instance.CardIdList.Contains(cardId))
        {
            LeaveTeamByCardId(cardId);
            return;
        }

        // At most three cards: once three ids are listed, further adds are ignored.
        if (RENNOTIA.YuanZhengMgr.Instance.CardIdList.Count > 2) return;

        RENNOTIA.PlayerAttr card = RENNOTIA.CardMgr.Instance.getCard(cardId);


        // HP is keyed by the card id cast to byte; a card whose entry is zero or below is refused,
        // while a card with no entry may join.
        if (RENNOTIA.YuanZhengMgr.Instance.SelfHPDict.ContainsKey((byte)cardId) && RENNOTIA.YuanZhengMgr.Instance.SelfHPDict[(byte)cardId] <= 0)
        {
            RENNOTIA.Tips.SetTipsText("该武将已阵亡", "OnAllCardClick");
            return;
        }


        TeamSetItem item = obj.GetComponent<TeamSetItem>();
        item.m_SpriteTag.gameObject.SetActive(true);

        RENNOTIA.YuanZhengMgr.Instance.CardIdList.Add(cardId);

        RENNOTIA.YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridTeam.gameObject, card, RENNOTIA.YuanZhengMgr.Instance.SelfHPDict, false, OnTeamCardClick);
        m_GridTeam.repositionNow = true;
        UpdateTeamPower();
    }


    void UpdateTeamPower()
    {
        int sumPower = 0;
        for (int i = 0; i < RENNOTIA.YuanZhengMgr.Instance.CardIdList.Count; ++i)
        {
            RENNOTIA.PlayerAttr card = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.YuanZhengMgr.Instance.CardIdList[i]);
            if (card == null) continue;
            sumPower += card.GetPower();
        }

        m_LabelPower.text = sumPower.ToString();
    }


    private void OnTypeClick(GameObject obj)
    {
        // Toggle objects are named with their HeroType number; type 0 shows all jobs, and any
        // other value keeps only cards whose cardJob equals it.
        TeamSetItem.HeroType type = (TeamSetItem.HeroType)int.Parse(obj.name);
        m_GridAllHeroes.DestroyAll();

        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; ++i)
        {
            RENNOTIA.BaseAttr cardItem = RENNOTIA.CardMgr.Instance.CardList[i];

            if (cardItem.Level < 20) continue;

            if (type != 0 && (int)type != cardItem.CardRecord.cardJob) continue;

            RENNOTIA.YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridAllHeroes.gameObject, cardItem, RENNOTIA.YuanZhengMgr.Instance.SelfHPDict, RENNOTIA.YuanZhengMgr.Instance.CardIdList.Contains(cardItem.ResID), OnAllCardClick);
        }
        m_GridAllHeroes.Reposition();
    }

    /// <summary>
    /// Hides this panel and reopens m_PrePanelName; OnReturnClick does the same for callers that
    /// bind it directly.
    /// </summary>
    private void OnOKClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("TeamSetUI", true);

        MainPanelMgr.Instance.ShowDialog(m_PrePanelName, true);
    }

    public void OnReturnClick()
    {
        MainPanelMgr.Instance.HideDialog("TeamSetUI", true);

        MainPanelMgr.Instance.ShowDialog(m_PrePanelName, true);
    }
}
