/*
 * A dialog for editing the three-member team of one kingdom, chosen by the static m_StateType.
 * Show registers two listeners and draws the team slots. When the open tween ends, the ShowHero
 * coroutine lays out the matching cards one per frame. Clicking a card puts it in the first empty
 * slot, and clicking a slot or a card already in the team takes it out; each change recomputes the
 * power total and sends a team-save request. The OK button asks the server to start challenge
 * m_lastFightID, and the enter-scene reply then sets up and loads the battle scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Configs;
using RENNOTIA;


/// <summary>
/// One card or team-slot view. A null attr leaves the icon and level as they were and updates only
/// the arrow and selection markers.
/// </summary>
public class WangZheTeamItem : MonoBehaviour
{
    public UISprite m_SpriteQuality;
    public UILabel m_LabelLevel;
    public UISprite m_SpriteIcon;
    public Transform m_TranArrow;
    public Transform m_TranSelect;

    public UILabel m_JuexingLevel;


    public void InitData(BaseAttr attr, bool bInTeam)
    {
        if (attr != null)
        {
            m_SpriteQuality.spriteName = attr.StarLevelView;
            m_SpriteIcon.spriteName = attr.StarLevelView;
            m_LabelLevel.text = attr.Level.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
            if (m_JuexingLevel!=null)
            {
                // The awakening-level label is visible only from star level 8 upward.
                CommonTools.SetRenderActive(m_JuexingLevel.transform, attr.StarLevel >=8);
                m_JuexingLevel.text = attr.WakeupLevel.ToString();
            }
        }
        
        if (m_TranArrow != null)
        {
            CommonTools.SetRenderActive(m_TranArrow, bInTeam);
        }
        if (m_TranSelect != null)
        {
            CommonTools.SetRenderActive(m_TranSelect, bInTeam);
        }
    }
}

public class WangZheTeamUI : PanelBase
{
    
    public GameObject m_TweenBg;
    public Transform m_ItemParent;
    public UIToggle[] m_Toggles;
    public WangZheTeamItem[] m_WangZheTeam; //竖阵3个
    public UILabel m_TeamFightPower; // 战斗力
    public UILabel m_TeamNotice; //文字提示
    /// <summary>
    /// Indexed by StateType minus 1; for example, ST_WEI (1) gives index 0.
    /// </summary>
    private string[] statesName = { "魏国","蜀国","吴国","群雄"};
    /// <summary>
    /// The filter toggles' object names parse to these values. HT_ALL (0) turns off the job filter;
    /// the other values are compared with cardJob.
    /// </summary>
    public enum HeroType
    {
        HT_ALL,
        HT_WARRIOR,
        HT_TANK,
        HT_MAGE,
        HT_SUPPORT
    }

    /// <summary>
    /// Numbering starts at 1 so the values match cardRecord.cardCamp and the statesName offset.
    /// </summary>
    public enum StateType
    {
        ST_WEI = 1,
        ST_SHU,
        ST_WU,
        ST_QUN
    }

    /// <summary>
    /// Challenge id sent by OnClickOKBtn. While it is negative, OnNetEnterScene does not enter a
    /// battle.
    /// </summary>
    public static int m_lastFightID = -1;
    public static StateType m_StateType;
    TeamType m_CurTeamType;
    HeroType m_CurType;
    Action m_Callback;
    public Action Callback
    {
        get { return m_Callback; }
        set { m_Callback = value; }
    }

    TeamData m_TeamData;
    /// <summary>
    /// Pool of card items reused by display index; items are hidden, never destroyed, between
    /// layouts.
    /// </summary>
    List<GameObject> m_CacheItem = new List<GameObject>();

    #region panel method

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);
        InitUI();
        TweenShowDialogAnim(m_TweenBg, TweenShowFinish);
    }

    /// <summary>
    /// Resets the filter to toggle 0 and HT_ALL. The team type is the camp value plus 1; for
    /// example, ST_SHU (2) gives TeamType 3, and the notice uses statesName[1].
    /// </summary>
    void InitUI()
    {
        m_CurType = HeroType.HT_ALL;
        for (int i = 1; i < m_Toggles.Length; i++)
        {
            m_Toggles[i].value = false;
            m_Toggles[i].startsActive = false;
        }
        m_Toggles[0].value = true;
        m_Toggles[0].startsActive = true;

        for (int i = 0; i < m_WangZheTeam.Length; i++)
        {
            UIEventListener.Get(m_WangZheTeam[i].gameObject).onClick = OnClickTeamSlot;
        }

        m_CurTeamType = (TeamType)((int)m_StateType+1);
        m_TeamData = MainRole.Instance.GetTeamByType(m_CurTeamType);
        m_TeamNotice.text = string.Format("{0}武将才可上阵", statesName[((int)m_StateType) - 1]);
        ShowTeam();
        ShowPower();
    }

    private void TweenShowFinish()
    {
        StartCoroutine("ShowHero");
    }

    /// <summary>
    /// Fills the slots in team-list order. A member whose card is not found leaves its slot hidden.
    /// Slots past the list are hidden. Each slot is named after its ResID so that OnClickTeamSlot
    /// can parse it back.
    /// </summary>
    private void ShowTeam()
    {
        int i = 0;
        for (; i < m_TeamData.m_TeamList.Count && i < m_WangZheTeam.Length; i++)
        {
            PlayerAttr attr = CardMgr.Instance.getCard(m_TeamData.m_TeamList[i].ID);
            if (attr == null)
            {
                CommonTools.SetRenderActive(m_WangZheTeam[i].transform, false);
                continue;
            }
            m_WangZheTeam[i].InitData(attr, true);
            m_WangZheTeam[i].name = attr.ResID.ToString();
            CommonTools.SetRenderActive(m_WangZheTeam[i].transform, true);
        }

        for (; i < m_WangZheTeam.Length; i++)
        {
            CommonTools.SetRenderActive(m_WangZheTeam[i].transform, false);
        }
    }

    /// <summary>
    /// j counts only the cards that pass the camp and job filters, and it sets both the pool index
    /// and the grid position: six per row, 127 units apart. For example, j = 7 gives (127, -127).
    /// One card is added per frame. A card counts as in the team when the search finds its ResID
    /// before the end of the list.
    /// </summary>
    IEnumerator ShowHero()
    {
        for (int i = 0, j = 0; i < CardMgr.Instance.CardList.Count; i++)
        {
            BaseAttr attr = CardMgr.Instance.CardList[i];
            if (attr.CardRecord.cardCamp != (int)m_StateType)
            {
                continue;
            }
            if (m_CurType != HeroType.HT_ALL && (int)m_CurType != attr.CardRecord.cardJob)
            {
                continue;
            }
            int teamIndex = 0;
            while (teamIndex < m_TeamData.m_TeamList.Count)
            {
                if (m_TeamData.m_TeamList[teamIndex].ID == attr.ResID)
                {
                    break;
                }
                teamIndex++;
            }

            GameObject obj = GetItemByIndex(j);
            CommonTools.SetRenderActive(obj.transform, true);
            obj.name = attr.ResID.ToString();
            WangZheTeamItem script = obj.GetComponent<WangZheTeamItem>();
            script.InitData(attr, teamIndex < m_TeamData.m_TeamList.Count);

            obj.transform.localPosition = new Vector3((j % 6) * 127, -127 * (j / 6), 0);
            UIEventListener.Get(obj).onClick = OnClickHero;
            j++;

            yield return null;
        }
    }

    /// <summary>
    /// Returns the pooled item at index, or creates one from the prefab when the pool is shorter.
    /// </summary>
    GameObject GetItemByIndex(int index)
    {
        if (index < m_CacheItem.Count)
        {
            return m_CacheItem[index];
        }
        GameObject obj = NGUITools.AddChild(m_ItemParent.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/WangZheBaYe/WangZheTeamItem") as GameObject);
        m_CacheItem.Add(obj);
        return obj;
    }

    /// <summary>
    /// Sums GetPower over the team members whose cards are found; empty or unknown members add
    /// nothing.
    /// </summary>
    void ShowPower()
    {
        int total = 0;
        for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
        { 
            PlayerAttr attr = CardMgr.Instance.getCard(m_TeamData.m_TeamList[i].ID);
            if (attr == null)
            {
                continue;
            }
            total += attr.GetPower();
        }
        m_TeamFightPower.text = total.ToString();
    }

    #endregion

    #region ui method

    /// <summary>
    /// A card already in the team is removed instead. Otherwise it fills the first entry with ID 0;
    /// for example, team [5, 0, 0] plus card 9 gives [5, 9, 0]. If no entry is empty, the click is
    /// ignored. The clicked card keeps its look but shows the in-team markers.
    /// </summary>
    void OnClickHero(GameObject obj)
    {
        int resid = int.Parse(obj.name);
        int i = -1;
        int tempPos = -1;
        for (i = 0; i < m_TeamData.m_TeamList.Count; i++)
        {
            if (resid == m_TeamData.m_TeamList[i].ID)
            {
                LeaveTeam(resid);
                return;
            }

            if (m_TeamData.m_TeamList[i].ID == 0 && tempPos < 0)
            {
                tempPos = i;
            }
        }

        if (tempPos < 0)
        {
            return;
        }

        WangZheTeamItem script = obj.GetComponent<WangZheTeamItem>();
        TeamMember mem = m_TeamData.m_TeamList[tempPos];
        mem.ID = resid;
        PlayerAttr attr = CardMgr.Instance.getCard(resid);
        m_WangZheTeam[tempPos].name = attr.ResID.ToString();
        m_WangZheTeam[tempPos].InitData(attr, true);
        script.InitData(null, true);
        CommonTools.SetRenderActive(m_WangZheTeam[tempPos].transform, true);
        ShowPower();
        SendTeamSet();
    }

    void OnClickTeamSlot(GameObject obj)
    {
        int resid = int.Parse(obj.name);
        LeaveTeam(resid);
    }

    /// <summary>
    /// Removes the member and appends an empty one, so the list keeps its length and later members
    /// move forward: [5, 9, 7] without 5 becomes [9, 7, 0]. It then clears the markers on the
    /// matching card and redraws the slots.
    /// </summary>
    void LeaveTeam(int resID)
    {
        for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
        {
            if (resID == m_TeamData.m_TeamList[i].ID)
            {
                TeamMember temp = new TeamMember();
                temp.ID = 0;
                m_TeamData.m_TeamList.RemoveAt(i);
                m_TeamData.m_TeamList.Add(temp);
                break;
            }
        }
        for (int i = 0; i < m_CacheItem.Count; i++)
        {
            WangZheTeamItem script = m_CacheItem[i].GetComponent<WangZheTeamItem>();
            if (m_CacheItem[i].name.Equals(resID.ToString()))
            {
                script.InitData(null, false);
                break;
            }
        }

        ShowTeam();
        ShowPower();
        SendTeamSet();            
    }

    /// <summary>
    /// Reads entries 0 to 2, so the team list must hold at least three members.
    /// </summary>
    private void SendTeamSet()
    {
        MsgData_TeamItem team = new MsgData_TeamItem();
        team.pos1 = m_TeamData.m_TeamList[0].ID;
        team.pos2 = m_TeamData.m_TeamList[1].ID;
        team.pos3 = m_TeamData.m_TeamList[2].ID;
        NetLogicGame.Instance.sendReqTeamSave((uint)m_CurTeamType, team);
    }

    /// <summary>
    /// Hides the pooled items and moves them to the origin without destroying them, so
    /// GetItemByIndex can reuse them.
    /// </summary>
    void ClearItems()
    {
        for (int i = 0; i < m_CacheItem.Count; i++)
        {
            m_CacheItem[i].transform.localPosition = Vector3.zero;
            CommonTools.SetRenderActive(m_CacheItem[i].transform, false);
        }
    }

    #endregion

    #region base ui class methods

    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);
        TweenHideDialogAnim(m_TweenBg, TweenHideFinish);
    }

    private void TweenHideFinish()
    {
        ClearItems();
    }

    /// <summary>
    /// Selecting the active filter again does nothing. The layout coroutine is started by name
    /// because StopCoroutine with a string stops only coroutines started that way.
    /// </summary>
    public void OnCilckToggle(GameObject obj)
    {
        HeroType sel = (HeroType)int.Parse(obj.name);
        if (m_CurType == sel)
        {
            return;
        }

        m_CurType = sel;
        StopCoroutine("ShowHero");
        ClearItems();
        StartCoroutine("ShowHero");
    }

    private void OnTeamSaveResult(GameEvent ge, EventParameter parameter)
    {
        MsgData_sCreateTeam data = parameter.msgParameter as MsgData_sCreateTeam;
    }

    /// <summary>
    /// The connect-success event is raised first, so the waiting state started by OnClickOKBtn ends
    /// even when the message is ignored. The map id comes from the global config. The challenge id
    /// and team type are stored on WangZheMgr before the scene load starts.
    /// </summary>
    void OnNetEnterScene(GameEvent ge, EventParameter parameter)
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

        if (m_lastFightID < 0)
        {
            return;
        }

        MsgData_sEnterScene enterScene = parameter.msgParameter as MsgData_sEnterScene;
        if (enterScene == null)
        {
            return;
        }
        GlobalConfigure gdata = CsvMgr.GetGlobalConfig();
        int mapid = gdata.wzbyMapId;
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(mapid);
        MainRole.Instance.mapid = mapid;
        CoreEntry.WangZheMgr.setChallengeID(m_lastFightID);
        CoreEntry.WangZheMgr.LastTeamType = this.m_CurTeamType;
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "PanelWangZheBaYe";
        LoadingWindowImpl.LoadScene(mapDesc.sceneName);
        // The dialog is leaving for the battle scene, so it stops listening here as well as in
        // Hide.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnTeamSaveResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);


        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["actorId"] = MainRole.Instance.actorid.ToString();
        dict["actorName"] = MainRole.Instance.name;
        dict["mapId"] = mapDesc.iD.ToString();
        dict["mapName"] = mapDesc.name;
        dict["state"] = "开始";
        DataAnalyser.instance.OnEvent("王者霸业闯关", dict);
    }

    /// <summary>
    /// Requires at least one member with a nonzero ID. Otherwise it shows a tip and sends nothing.
    /// The connect-start event is ended in OnNetEnterScene.
    /// </summary>
    public void OnClickOKBtn()
    {
        int i = 0;
        for (; i < m_TeamData.m_TeamList.Count; i++)
        {
            if (m_TeamData.m_TeamList[i].ID != 0)
            {
                break;
            }
        }
        if (i >= m_TeamData.m_TeamList.Count)
        {
            Tips.SetTipsText("请至少选择一个上阵武将", "OnClickOKBtn");
            return;
        }
        NetLogicGame.Instance.sendReqWangzhebaye(m_lastFightID);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
    }

    public void OnClickCancelBtn()
    {
        MainPanelMgr.Instance.HideDialog("WangZheTeamUI", true);
    }

    #endregion

}
