/*
 * Lets the player pick up to six heroes for the team boss lineup. Enabling the panel registers two
 * network listeners, requests the current lineup and clears both grids; the GE_MSG_TEAMBOSS_INFO
 * reply is stored in m_Info and drives FillData and RefreshTeam. The tbjoins list in m_Info is the
 * working lineup: clicks in either grid edit it in place and rebuild the team grid, and OK sends
 * it to the server, padded to six entries. The panel closes when the GE_MSG_TEAMBOSS_ADJUST_TEAM
 * reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class TeamBossAdjustUI : PanelBase {
    private UIGrid m_GridHeroes;
    private UIGrid m_GridTeam;
    private UILabel m_LabelPower;
    private GameObject m_ButtonOK;
    private GameObject m_ButtonReturn;

    /// <summary>
    /// One item per owned card in the hero grid, kept so a removal from the team grid can clear
    /// that card's in-team flag.
    /// </summary>
    List<TeamSetItemEx> m_AllCardItems = new List<TeamSetItemEx>();

    /// <summary>
    /// Set only by OnGetInfo; the click and save handlers depend on it having arrived.
    /// </summary>
    MsgData_sGetTeamBossInfo m_Info;

    TeamSetItemEx AddItemToGrid(GameObject gridObj, RENNOTIA.BaseAttr attr, bool showInTeam = false, UIEventListener.VoidDelegate clickCallback = null) {
        GameObject obj = NGUITools.AddChild(gridObj, CoreEntry.gResLoader.Load("UI/Prefabs/CardTeam/TeamSetItemEx", typeof(GameObject), 0.0f, string.Empty) as GameObject);
        obj.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        // The click handlers parse this name back into a card id with int.Parse, so it must stay
        // numeric.
        obj.name = attr.ResID.ToString();

        TeamSetItemEx item = obj.GetComponent<TeamSetItemEx>();

        item.m_SpriteQuality.spriteName = "level_" + attr.StarLevelView;
        ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
        item.m_ProgressStar.CurValue = attr.StarLevel;
        item.m_LabelName.text = attr.CreatureDesc.RoleName;
        item.m_LabelLevel.text = "Lv." + attr.Level;
        item.m_SpriteTeamFlag.SetActive(showInTeam);
        // The wakeup level label is shown only from star level 8.
        item.m_LabelWakeupLevel.gameObject.SetActive(attr.StarLevel >= 8);
        item.m_LabelWakeupLevel.text = attr.WakeupLevel.ToString();
        item.m_Attr = attr;
        UIEventListener.Get(obj).onClick = clickCallback;
        return item;
    }

    void Awake() {
        m_GridHeroes = this.FindComponentDeepSearch<UIGrid>("GridHeroes");
        m_GridTeam = this.FindComponentDeepSearch<UIGrid>("GridTeam");
        m_LabelPower = this.FindComponentDeepSearch<UILabel>("LabelPower");
        m_ButtonOK = this.FindComponentDeepSearch<Transform>("ButtonOK").gameObject;
        m_ButtonReturn = this.FindComponentDeepSearch<Transform>("ButtonReturn").gameObject;
    }

    void Start() {
        UIEventListener.Get(m_ButtonReturn).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonOK).onClick = OnSaveTeamClick;
    }

    void OnReturnClick(GameObject obj) {
        MainPanelMgr.Instance.HideDialog("TeamBossAdjustUI", true);
    }

    void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_ADJUST_TEAM, OnTeamAdjust);
    }

    void OnEnable() {
        // Listeners are added before the request is sent so they are in place when the reply
        // arrives.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_ADJUST_TEAM, OnTeamAdjust);

        NetLogicGame.Instance.sendTeamBossInfo();

        // Old items are cleared at once; the grids are refilled when the info reply arrives.
        m_GridHeroes.DestroyAll();
        m_GridTeam.DestroyAll();
    }

    void OnGetInfo(GameEvent ge, EventParameter paramter) {
        m_Info = paramter.msgParameter as MsgData_sGetTeamBossInfo;
        FillData();
        RefreshTeam();
    }

    void FillData(TeamSetItem.HeroType type = TeamSetItem.HeroType.HT_ALL) {
        TeamSetItem.HeroType showType = TeamSetItem.HeroType.HT_ALL;

        m_GridHeroes.DestroyAll();
        m_AllCardItems.Clear();

        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; i++) {
            RENNOTIA.BaseAttr baseAttr = RENNOTIA.CardMgr.Instance.CardList[i];

            if (showType != TeamSetItem.HeroType.HT_ALL && (int)showType != baseAttr.CardRecord.cardJob)
                continue;

            if (baseAttr == null)
                continue;

            // Cards already in the lineup get the in-team flag in the hero grid.
            m_AllCardItems.Add(AddItemToGrid(m_GridHeroes.gameObject, baseAttr, m_Info.tbjoins.Contains(baseAttr.CardRecord.id), OnAllCardClick));
        }

        m_GridHeroes.Reposition();
    }

    void RefreshTeam() {
        int teamPower = 0;

        // The team grid is rebuilt from tbjoins each time, and the power total covers only ids
        // that CardMgr still returns a card for.
        m_GridTeam.DestroyAll();
        for (int i = 0; i < m_Info.tbjoins.Count; i++) {
            RENNOTIA.BaseAttr item = RENNOTIA.CardMgr.Instance.getCard(m_Info.tbjoins[i]);
            if (item == null)
                continue;

            teamPower += item.PowerCount;

            AddItemToGrid(m_GridTeam.gameObject, item, false, OnTeamCardClick);
        }

        m_GridTeam.Reposition();

        m_LabelPower.text = teamPower.ToString();
    }

    void OnAllCardClick(GameObject obj) {
        TeamSetItemEx item = obj.GetComponent<TeamSetItemEx>();
        int cardID = int.Parse(obj.name);

        if (m_Info.tbjoins.Contains(cardID))
        {
            m_Info.tbjoins.Remove(cardID);
            item.m_SpriteTeamFlag.SetActive(false);
        }
        else {
            // Adding is refused when the team grid has more than five children, matching the
            // six-hero limit in the tip.
            if (m_GridTeam.transform.childCount > 5) {
                Tips.SetTipsText("最多上阵6名武将", "OnAllCardClick");
                return;
            }

            m_Info.tbjoins.Add(cardID);
            item.m_SpriteTeamFlag.SetActive(true);
        }

        RefreshTeam();
    }

    void OnTeamCardClick(GameObject obj) {
        TeamSetItemEx item = obj.GetComponent<TeamSetItemEx>();
        int cardID = int.Parse(obj.name);

        if (m_Info.tbjoins.Contains(cardID)) {
            m_Info.tbjoins.Remove(cardID);

            item.m_SpriteTeamFlag.SetActive(false);
            for (int i = 0; i < m_AllCardItems.Count; i++) {
                // Matches by BaseAttr reference to find the same card in the hero grid.
                if (item.m_Attr == m_AllCardItems[i].m_Attr) {
                    m_AllCardItems[i].m_SpriteTeamFlag.SetActive(false);
                    break;
                }
            }

            RefreshTeam();
        }
    }

    void OnSaveTeamClick(GameObject obj) {
       

        List<uint> m_tbjoins = new List<uint>();

        for (int i = 0; i < m_Info.tbjoins.Count; i++) {
            // Zero or negative ids are dropped, then zeros are appended up to six; four members
            // give two trailing zeros, and more than six are sent as they are.
            if (m_Info.tbjoins[i] > 0) {
                m_tbjoins.Add((uint)m_Info.tbjoins[i]);
            }
        }

        int tryIndex = 6 - m_tbjoins.Count;

        for (int i = 0; i < tryIndex; i++) {
            m_tbjoins.Add(0);
        }

        NetLogicGame.Instance.sendTeamBossAdjustTeam(m_tbjoins);
    }

    void OnTeamAdjust(GameEvent ge, EventParameter paramter) {
        MsgData_sSetTeamInfoByTeamBoss msgParameter = paramter.msgParameter as MsgData_sSetTeamInfoByTeamBoss;

        // The reply contents are not read; its arrival alone closes the dialog.
        MainPanelMgr.Instance.HideDialog("TeamBossAdjustUI", true);
    }
}
