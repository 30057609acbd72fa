/*
 * Adjusts a hero lineup. When CurrentAdjustTeam is TEAM_RESERVER it edits the main team in
 * CardMgr.Instance.TeamDict[1]; otherwise it edits the team MainRole returns for that type. On
 * enable it subscribes to the change and save events, clears both grids and plays a show tween.
 * When the tween ends, FillData rebuilds the team grid, the power total and the filtered list of
 * all heroes. Clicks never redraw directly: they send change or save requests, and the server's
 * reply raises a subscribed event that calls FillData again.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class CommonTeamAjustUI : PanelBase
{
    /// <summary>
    /// Read by FillData and every click handler to choose main-team or other-team mode. OnDisable
    /// resets it to TEAM_RESERVER, so any other value lasts for one opening of the panel.
    /// </summary>
    public static TeamType CurrentAdjustTeam = TeamType.TEAM_RESERVER;

    string m_PrePanelName;
    public string PrePanelName
    {
      get { return m_PrePanelName; }
      set { m_PrePanelName = value; }
    }

    public GameObject m_SmallBG;

    public UIToggle[] m_ToggleType;
    public UILabel m_LabelPower;
    public UIButton m_ButtonOK;
    public UIButton m_ButtonReturn;

    public UIGrid m_GridAllHeroes;

    public UIGrid m_GridTeam;

    public GameObject m_BigBG;

    /// <summary>
    /// Set only by FillData in other-team mode. OnAllCardClickEx, LeaveTeam and SendTeamSet read
    /// and edit its m_TeamList, so FillData must have run for that team before those clicks.
    /// </summary>
    TeamData m_TeamData;

    void Awake()
    {
      // Looked up by child name in Awake, which replaces any value assigned in the Inspector.
      m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }

    // Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnEnable()
    {
      // Both events go to OnChangeTeam. The grids are redrawn from current data each time the
      // server finishes a change or a save.
      CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeam);
      CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnChangeTeam);

      // Every type toggle gets the same handler. FillData reads which toggle is on, not which
      // object was clicked.
      for(int i = 0; i < m_ToggleType.Length; i++)
        UIEventListener.Get(m_ToggleType[i].gameObject).onClick = OnTypeClick;

      // Emptied before the show tween so items from the last opening don't appear; real content
      // comes from OnShowFinish.
      m_GridAllHeroes.DestroyAll();
      m_GridTeam.DestroyAll();

      m_LabelPower.text = string.Empty;

      StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }


    /// <summary>
    /// Instantiates the hero item prefab under gridObj and fills it from attr. The object name is
    /// set to attr.ResID so click handlers can parse it back with Int32.Parse. A non-negative index
    /// shows a 1-based order label: index 2 shows "3". The star slider always has a maximum of 8.
    /// </summary>
    void AddItemToGrid(GameObject gridObj, BaseAttr attr, bool showInTeam, int index, UIEventListener.VoidDelegate clickCallback = null)
    {
      GameObject itemObj = NGUITools.AddChild(gridObj, CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/CommonHeroItem",
        typeof(GameObject), 0.0f, string.Empty) as GameObject);
      itemObj.name = attr.ResID.ToString();

      TeamSetItem item = itemObj.GetComponent<TeamSetItem>();

      item.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();

      ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);

      item.m_SliderStars.MaxValue = 8;
      item.m_SliderStars.CurValue = attr.StarLevel;

      item.m_LabelName.text = attr.CreatureDesc.RoleName;
      item.m_LabelLevel.text = attr.Level.ToString();

      item.m_SpriteTag.gameObject.SetActive(showInTeam);

      if(index > -1)
      {
        item.m_LabelOrder.gameObject.SetActive(true);
        item.m_LabelOrder.text = (index + 1).ToString();
      }
      
      UIEventListener.Get(itemObj).onClick = clickCallback;
    }

    void OnShowFinish(GameObject obj)
    {
      FillData();
    }

    /// <summary>
    /// Removes a main-team card by reissuing the whole lineup. It refuses when one card or fewer is
    /// in the team. The first loop sends every occupied slot with its 1-based position, marked by
    /// the existing comment as a reset. The second loop sends the kept cards back to positions 1,
    /// 2, ... in their old order. For example, with [A,B,C] and B clicked, A, B and C are reset,
    /// then A goes to 1 and C to 2.
    /// </summary>
    void OnTeamCardClick(GameObject obj)
    {
      // Cancel Card to reserver
      // First fight Card cannot be cancel
      // If you cancel all cards , then Team would be null

      int perInTeam = 0;

      for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
      {
        if(CardMgr.Instance.TeamDict[1][i] != null)
          perInTeam++;
      }

      if (perInTeam <= 1)
      {
        Tips.SetTipsText("主阵容不能为空", "OnTeamCardClick");
        return;
      }

      // The item name holds ResID from AddItemToGrid, and here it is passed to getCard as the card
      // id.
      var cardId = Int32.Parse(obj.name);
      var card = CardMgr.Instance.getCard(cardId);

      var find = false;
      var preList = new List<BaseAttr>();
      for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
      {
        // Matched by reference. The clicked card sets find, and all other occupied slots are kept
        // in slot order in preList.
        if (CardMgr.Instance.TeamDict[1][i] == card)
          find = true;
        else if (CardMgr.Instance.TeamDict[1][i] != null)
        {
          preList.Add(CardMgr.Instance.TeamDict[1][i]);
        }
      }

      if (find)
      {
        // reset first

        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          if (CardMgr.Instance.TeamDict[1][i] != null)
            NetLogicGame.Instance.sendPetChangeTeam((byte)CardMgr.Instance.TeamDict[1][i].ServerID, 1,
              (byte)(i + 1), 0, 0);
        }

        // then set to fight second

        for (int i = 0; i < preList.Count; i++)
        {
          NetLogicGame.Instance.sendPetChangeTeam((byte)preList[i].ServerID, 0, 0,
              1, (byte)(i + 1));
        }
      }
    }

    void OnTypeClick(GameObject obj)
    {
      FillData();
    }

    /// <summary>
    /// The filter is the index of the first toggle whose value is on, cast to HeroType, so toggle
    /// order must follow the enum (HT_ALL, HT_WARRIOR, ...). If no toggle is on, the filter stays
    /// HT_ALL.
    /// </summary>
    void FillData(TeamSetItem.HeroType type = TeamSetItem.HeroType.HT_ALL)
    {
      var curType = TeamSetItem.HeroType.HT_ALL;
      for(int i = 0; i < m_ToggleType.Length; i++)
      {
        if (m_ToggleType[i].value)
        {
          curType = (TeamSetItem.HeroType)i;
          break;
        }
      }

      m_GridAllHeroes.DestroyAll();
      m_GridTeam.DestroyAll();

      int power = 0;

      // Main mode shows occupied TeamDict[1] slots at their own index, so a gap keeps later order
      // numbers unchanged. Other modes look members up by ID and skip any ID with no card.
      if (CurrentAdjustTeam == TeamType.TEAM_RESERVER)
      {
        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          var card = CardMgr.Instance.TeamDict[1][i];
          if (card == null)
            continue;

          AddItemToGrid(m_GridTeam.gameObject, card, false, i, OnTeamCardClick);
          // Power counts only the team members that were shown.
          power += card.PowerCount;
        }
      }
      else
      {
        m_TeamData = MainRole.Instance.GetTeamByType(CurrentAdjustTeam);
        for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
        {
          var card = CardMgr.Instance.getCard(m_TeamData.m_TeamList[i].ID);
          if (card == null)
            continue;

          AddItemToGrid(m_GridTeam.gameObject, card, false, i, OnTeamCardClickEx);
          power += card.PowerCount; 
        }
      }

      m_GridTeam.Reposition();

      m_LabelPower.text = power.ToString();

      for(int i = 0; i < CardMgr.Instance.CardList.Count; i++)
      {
        var card = CardMgr.Instance.CardList[i];
        // The toggle index is compared with the card's job value cast to the same enum.
        if (curType != TeamSetItem.HeroType.HT_ALL && curType != (TeamSetItem.HeroType)card.CardRecord.cardJob)
          continue;

        if(card == null)
          continue;

        bool inTeam = false;

        // Team members go into the full list tagged and with their team position. The break stops
        // a card from being added twice.
        if (CurrentAdjustTeam == TeamType.TEAM_RESERVER)
        {
          for (int j = 0; j < CardMgr.Instance.TeamDict[1].Length; j++)
          {
            if (CardMgr.Instance.TeamDict[1][j] == card)
            {
              AddItemToGrid(m_GridAllHeroes.gameObject, card, true, j, OnAllCardClick);
              inTeam = true;
              break;
            }
          }
        }
        else
        {
          for (int j = 0; j < m_TeamData.m_TeamList.Count; j++)
          {
            if (CardMgr.Instance.getCard(m_TeamData.m_TeamList[j].ID) == card)
            {
              AddItemToGrid(m_GridAllHeroes.gameObject, card, true, j, OnAllCardClickEx);
              inTeam = true;
              break;
            }
          }
        }

        if (inTeam)
          continue;

        // Heroes not in the team are added untagged and with no order label; only the click
        // handler depends on the mode.
        if (CurrentAdjustTeam == TeamType.TEAM_RESERVER)
          AddItemToGrid(m_GridAllHeroes.gameObject, card, false, -1, OnAllCardClick);
        else
          AddItemToGrid(m_GridAllHeroes.gameObject, card, false, -1, OnAllCardClickEx);
      }
      
      m_GridAllHeroes.Reposition();
    }

    #region RedAlert

    /// <summary>
    /// In other-team mode, clicking an item in the team grid removes that member.
    /// </summary>
    void OnTeamCardClickEx(GameObject obj)
    {
      var cardId = Int32.Parse(obj.name);
      LeaveTeam(cardId);
    }

    /// <summary>
    /// Toggles membership in a non-main team. An id already in the list leaves through LeaveTeam.
    /// Otherwise it is written into the first member whose ID is 0 and the team is saved. If no
    /// member has ID 0, nothing happens. The redraw waits for the save result event.
    /// </summary>
    void OnAllCardClickEx(GameObject obj)
    {
      var resId = Int32.Parse(obj.name);

      int emptyIndex = -1;
      for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
      {
        if (resId == m_TeamData.m_TeamList[i].ID)
        {
          LeaveTeam(resId);
          return;
        }

        if (m_TeamData.m_TeamList[i].ID == 0 && emptyIndex < 0)
          emptyIndex = i;
      }

      if (emptyIndex < 0)
        return;

      // Uses the empty member found in the scan above; its ID is set before SendTeamSet reads the
      // list.
      TeamMember mem = m_TeamData.m_TeamList[emptyIndex];
      mem.ID = resId;

      SendTeamSet();
    }

    /// <summary>
    /// Counts members that map to a card and refuses when one or fewer remain. Otherwise it removes
    /// the member and appends a new one with ID 0, so the list keeps its length and later members
    /// shift forward: [A,B,C] with B leaving becomes [A,C,0].
    /// </summary>
    void LeaveTeam(int cardId)
    {
      int teamCount = 0;

      for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
      {
        var card = CardMgr.Instance.getCard(m_TeamData.m_TeamList[i].ID);
        if(card == null)
          continue;

        teamCount++;
      }

      if (teamCount <= 1)
      {
        Tips.SetTipsText("防守队伍至少要有一个武将", "LeaveTeam");
        return;
      }

      for (int i = 0; i < m_TeamData.m_TeamList.Count; i++)
      {
        if(m_TeamData.m_TeamList[i].ID == cardId)
        {
          TeamMember mem = new TeamMember();
          mem.ID = 0;
          m_TeamData.m_TeamList.RemoveAt(i);
          m_TeamData.m_TeamList.Add(mem);
          SendTeamSet();

          break;
        }
      }
    }

    /// <summary>
    /// Sends the first three member IDs as pos1 to pos3, with the team type as the team number.
    /// m_TeamList must hold at least three entries; LeaveTeam keeps its length unchanged.
    /// </summary>
    void SendTeamSet()
    {
      var pos = new MsgData_TeamItem();
      pos.pos1 = m_TeamData.m_TeamList[0].ID;
      pos.pos2 = m_TeamData.m_TeamList[1].ID;
      pos.pos3 = m_TeamData.m_TeamList[2].ID;

      NetLogicGame.Instance.sendReqTeamSave((UInt32)CurrentAdjustTeam, pos);
    }

    void OnChangeTeam(GameEvent ge, EventParameter parameter)
    {
      FillData();
    }
    #endregion

    /// <summary>
    /// Main-mode handler for the full list. If the team has one card or fewer and the clicked card
    /// is that card, matched by CardRecord.id, it refuses. A card already in the team leaves using
    /// the same reset-then-refill sequence as OnTeamCardClick. Any other card goes to the first
    /// empty slot.
    /// </summary>
    void OnAllCardClick(GameObject obj)
    {
      var cardId = Int32.Parse(obj.name);

      int perInTeam = 0;

      for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
      {
        if (CardMgr.Instance.TeamDict[1][i] != null)
          perInTeam++;
      }

      if (perInTeam <= 1)
      {
        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          if (CardMgr.Instance.TeamDict[1][i] != null &&
            CardMgr.Instance.TeamDict[1][i].CardRecord.id == cardId)
          {
            Tips.SetTipsText("主阵容不能为空", "OnTeamCardClick");
            return;
          }
        }
      }

      var card = CardMgr.Instance.getCard(cardId);

      int fillCount = -1;
      var find = false;
      var preList = new List<BaseAttr>();
      for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
      {
        if (CardMgr.Instance.TeamDict[1][i] == card)
          find = true;
        else if(CardMgr.Instance.TeamDict[1][i] != null)
        {
          preList.Add(CardMgr.Instance.TeamDict[1][i]);
        }
      }

      if (find)
      {
        // reset first

        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          if (CardMgr.Instance.TeamDict[1][i] != null)
            NetLogicGame.Instance.sendPetChangeTeam((byte)CardMgr.Instance.TeamDict[1][i].ServerID, 1,
              (byte)(i + 1), 0, 0);
        }

        // then set to fight second

        for (int i = 0; i < preList.Count; i++)
        {
          NetLogicGame.Instance.sendPetChangeTeam((byte)preList[i].ServerID, 0, 0,
              1, (byte)(i + 1));
        }
      }
      else
      {
		// 只加到没有满的阵容里，而不是无限制的加进去
        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          // fillCount is the 1-based position of the first empty slot. It stays -1 when all slots
          // are full, and then no request is sent.
          if (CardMgr.Instance.TeamDict[1][i] == null)
          {
            fillCount = i + 1;
            break;
          }
        }

        // Filling the third main-team slot is refused until LockRoleMgr.LockRoleFubenPass returns
        // true.
        if (!LockRoleMgr.LockRoleFubenPass() && fillCount == 3 && CurrentAdjustTeam == TeamType.TEAM_RESERVER)
        {
          Tips.SetTipsText("冲破重围未通关", "OnAllCardClick");
          return;
        }

        if (fillCount > 0)
          NetLogicGame.Instance.sendPetChangeTeam((byte)card.ServerID, 0, 0,
              1, (byte)(fillCount));
      }
    }

    void OnDisable()
    {
      // The reset comes first, so the next opening starts in main-team mode. The close event is
      // raised last so listeners see this panel already unsubscribed.
      CommonTeamAjustUI.CurrentAdjustTeam = TeamType.TEAM_RESERVER;
      CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeam);
      CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAM_SAVE_RESULT, OnChangeTeam);
      CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAM_SET_CLOSE, null);
    }

    void OnHideFinish(GameObject obj)
    {
      gameObject.SetActive(false);
    }

    // Buttons
    public void OnReturnClick()
    {
      // In main-team mode, closing is refused while no slot is filled. Otherwise the hide tween
      // runs and OnHideFinish deactivates the object, which triggers OnDisable.
      if (CommonTeamAjustUI.CurrentAdjustTeam == TeamType.TEAM_RESERVER)
      {
        int perInTeam = 0;

        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          if (CardMgr.Instance.TeamDict[1][i] != null)
            perInTeam++;
        }

        if (perInTeam < 1)
        {
          Tips.SetTipsText("主阵容不能为空", "OnTeamCardClick");
          return;
        }
      }

      StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    /// <summary>
    /// Same check and close as OnReturnClick. No save is sent here, because each click has already
    /// sent its change.
    /// </summary>
    public void OnOKClick()
    {
      if (CommonTeamAjustUI.CurrentAdjustTeam == TeamType.TEAM_RESERVER)
      {
        int perInTeam = 0;

        for (int i = 0; i < CardMgr.Instance.TeamDict[1].Length; i++)
        {
          if (CardMgr.Instance.TeamDict[1][i] != null)
            perInTeam++;
        }

        if (perInTeam < 1)
        {
          Tips.SetTipsText("主阵容不能为空", "OnTeamCardClick");
          return;
        }
      }

      StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }
}
