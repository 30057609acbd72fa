/*
 * Lets the player pick up to six heroes for the conquest team, working on a local list of ids.
 * Show subscribes to the save result, copies ConquerMgr's saved ids into m_TeamIDs and draws the
 * slots and the power total. When the show tween ends, ShowHero lays out the eligible heroes one
 * frame at a time. Clicks change only m_TeamIDs. OK sends the whole list, and only a successful
 * reply copies it back into ConquerMgr, resets HP, calls Callback and closes the dialog.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using RENNOTIA;

public class ConquerTeamUI : PanelBase
{
    public enum HeroType
    {
        HT_ALL,
        HT_WARRIOR,
        HT_TANK,
        HT_MAGE,
        HT_SUPPORT,
    }

   
    public UnityEngine.GameObject m_TweenBg;
    public UnityEngine.Transform m_ItemParent;
    public UIToggle[] m_Toggles;
    public ConquerTeamItem[] m_ConquerTeam;

    public UILabel m_TeamFightPower;
    public UILabel m_LeftPerson;

    /// <summary>
    /// Pool of hero cells reused by index across redraws. ClearItems hides and re-centres them
    /// instead of destroying them.
    /// </summary>
    private List<UnityEngine.GameObject> m_CacheItem = new List<UnityEngine.GameObject>();

    /// <summary>
    /// Ordered ResIDs of the working lineup. Positions 0 to 2 fill m_ConquerTeam and are flagged
    /// bInTeam; positions 3 to 5 are flagged bInReplace.
    /// </summary>
    private List<int> m_TeamIDs = new List<int>();

    private HeroType m_CurType;

    private Action m_Callback;
    public Action Callback
    {
      get { return m_Callback; }
      set { m_Callback = value; }
    }
    /// <summary>
    /// Set when the show tween ends so that only the first full ShowHero pass sends the guide
    /// message; cleared after that pass and on hide.
    /// </summary>
    public bool bFirstShow;

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_TEAMSETRESULT, OnConquerTeamSetResult);

        InitUI();

        TweenShowDialogAnim(m_TweenBg, TweenShowFinish);
    }

    void InitUI()
    {
        m_CurType = HeroType.HT_ALL;
        // Resets the filter to all heroes: toggle 0 on and every other toggle off.
        for (int i = 1; i < m_Toggles.Length; ++i )
        {
            m_Toggles[i].value = false;
            m_Toggles[i].startsActive = false;
        }

        m_Toggles[0].value = true;
        m_Toggles[0].startsActive = true;

        for (int i = 0; i < m_ConquerTeam.Length;++i )
        {
            UIEventListener.Get(m_ConquerTeam[i].gameObject).onClick = OnClickTeamSlot;
        }

        // The ids are copied rather than shared, so cancelling leaves ConquerMgr's saved list
        // unchanged.
        m_TeamIDs.Clear();

        for (int i = 0; i < ConquerMgr.Instance.CardIdList.Count; ++i )
        {
            m_TeamIDs.Add(ConquerMgr.Instance.CardIdList[i]);
        }

        ShowTeam();


        ShowPower();
    }

    void TweenShowFinish()
    {
      bFirstShow = true;
      StartCoroutine("ShowHero");
    }

    /// <summary>
    /// Fills slots in id order and hides the unused ones. getCard must return a card for each id,
    /// since attr.ResID is read. The remaining count is 6 minus the id count: 4 ids show 2.
    /// </summary>
    void ShowTeam()
    {
        int i = 0;
        for (;i<m_TeamIDs.Count && i < m_ConquerTeam.Length; ++i )
        {
            BaseAttr attr = CardMgr.Instance.getCard(m_TeamIDs[i]);
            m_ConquerTeam[i].InitData(attr, false, false);
            m_ConquerTeam[i].name = attr.ResID.ToString();
            CommonTools.SetRenderActive(m_ConquerTeam[i].transform, true);
        }

        for (; i < m_ConquerTeam.Length; ++i )
        {
            CommonTools.SetRenderActive(m_ConquerTeam[i].transform, false);
        }

        m_LeftPerson.text = string.Format("{0}", 6 - m_TeamIDs.Count);
    }

    /// <summary>
    /// Skips heroes below level 20 and heroes whose job differs from the filter. It yields one
    /// frame for each hero it shows.
    /// </summary>
    IEnumerator ShowHero()
    {
        // 刷卡
        for (int i = 0, j = 0; i < CardMgr.Instance.CardList.Count; ++i)
        {
            BaseAttr attr = CardMgr.Instance.CardList[i];
            //过滤小于20级的卡
			if (attr.Level < 20)
			{
				continue;
			}

            if (m_CurType != HeroType.HT_ALL && m_CurType != (HeroType)attr.CardRecord.cardJob)
                continue;
            
            // teamIndex is the hero's position in m_TeamIDs, or Count when absent. Below 3 it sets
            // bInTeam; from 3 up to Count-1 it sets bInReplace; otherwise neither is set.
            int teamIndex = 0;
            while (teamIndex < m_TeamIDs.Count )
            {
                if (m_TeamIDs[teamIndex] == attr.ResID)
                {
                    break;
                }

                teamIndex++;
            }

            UnityEngine.GameObject item = GetItemByIndex(j);
            CommonTools.SetRenderActive(item.transform, true);
            item.name = attr.ResID.ToString();
            ConquerTeamItem script = item.GetComponent<ConquerTeamItem>();
            script.InitData(attr, teamIndex < 3 && teamIndex < m_TeamIDs.Count, 2 < teamIndex && teamIndex < m_TeamIDs.Count, teamIndex + 1);
            // j counts shown heroes only and places them six per row, 127 units apart: j = 7 goes
            // to (127, -127).
            item.transform.localPosition = new UnityEngine.Vector3((j % 6) * 127, -127 * (j / 6), 0);

            UIEventListener.Get(item).onClick = OnClickHero;
            j++;

            yield return null;
        }

	    if (bFirstShow)
	    {
		    GuidDataMgr.SendMsgToGuideMgr("ConquerTeamUI");
			bFirstShow = false;
	    }
    }

    /// <param name="index">从0开始</param>
    UnityEngine.GameObject GetItemByIndex(int index)
    {
        // Returns the pooled cell or creates a new one. Because ShowHero asks for indexes 0, 1, 2,
        // ..., creation only happens at index equal to Count.
        if (index < m_CacheItem.Count)
            return m_CacheItem[index];

        UnityEngine.GameObject itemObj = NGUITools.AddChild(m_ItemParent.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/ConquerTeamItem", 
            0, string.Empty, true) as UnityEngine.GameObject);

        m_CacheItem.Add(itemObj);

        return itemObj;
    }

    /// <summary>
    /// Sums GetPower over the ids that map to a card.
    /// </summary>
    void ShowPower()
    {
        int totalPower = 0;

        for(int i = 0; i < m_TeamIDs.Count; ++i)
        {
            PlayerAttr attr = CardMgr.Instance.getCard(m_TeamIDs[i]);
            if (attr == null)
                continue;

            totalPower += attr.GetPower();
        }
        m_TeamFightPower.text = totalPower.ToString();
    }

    /// <summary>
    /// Clicking a member removes it. Otherwise the hero is added when fewer than six are chosen. A
    /// new count of 1 to 3 fills slot count-1 and marks the cell in-team; a count of 4 to 6 marks
    /// it bInReplace. Passing null keeps the cell's visuals.
    /// </summary>
    void OnClickHero(UnityEngine.GameObject obj)
    {
       int resId = int.Parse(obj.name);
        if (m_TeamIDs.Contains(resId))
        {
            LeaveTeam(resId);
            return;
        }

        if (m_TeamIDs.Count > 5)
            return;

        ConquerTeamItem script = obj.GetComponent<ConquerTeamItem>();
        m_TeamIDs.Add(resId);

        int teamIndex = m_TeamIDs.Count;
        if(teamIndex < 4)
        {
            BaseAttr attr = CardMgr.Instance.getCard(resId);
            m_ConquerTeam[teamIndex - 1].name = attr.ResID.ToString();
            m_ConquerTeam[teamIndex - 1].InitData(attr, false, false);

            script.InitData(null, true, false, teamIndex);
            CommonTools.SetRenderActive(m_ConquerTeam[teamIndex - 1].transform, true);
        }
        else
        {
            script.InitData(null, false, true, teamIndex);
        }

        m_LeftPerson.text = string.Format("{0}", 6 - teamIndex);

        ShowPower();
        ShowTeam();
    }

    void OnClickTeamSlot(UnityEngine.GameObject obj)
    {
        var cardId = int.Parse(obj.name);
        LeaveTeam(cardId);
    }

    /// <summary>
    /// Removes the first matching id, then re-marks every pooled cell by its name. The removed
    /// hero's cell is cleared; every other cell gets its new position, so later members move up.
    /// Removing B from [A,B,C,D] moves D from replace into the lineup. Cells for heroes outside the
    /// team get teamIndex equal to Count, which turns both flags off.
    /// </summary>
    void LeaveTeam(int resID)
    {
        for(int i = 0; i <  m_TeamIDs.Count; ++i)
        {
            if(m_TeamIDs[i] == resID )
            {
                m_TeamIDs.RemoveAt(i);
                break;
            }
        }

        for(int i = 0; i < m_CacheItem.Count; ++i)
        {
            ConquerTeamItem script = m_CacheItem[i].GetComponent<ConquerTeamItem>();
            if(m_CacheItem[i].name.Equals(resID.ToString()))
            {
                script.InitData(null, false, false);
            }
            else
            {
                int teamIndex = 0;
                for (; teamIndex < m_TeamIDs.Count; ++teamIndex)
                {
                    if (m_TeamIDs[teamIndex].ToString().Equals(m_CacheItem[i].name))
                        break;
                }

                script.InitData(null, teamIndex < 3 && teamIndex < m_TeamIDs.Count, 2 < teamIndex && teamIndex < m_TeamIDs.Count, teamIndex + 1);
            }
        }

        ShowTeam();

        ShowPower();
    }

    /// <summary>
    /// Each id is cast to byte as petuid and sent with the card's MaxHP.
    /// </summary>
    void SendTeamSet()
    {
        List<MsgData_sC2SBushidoTeamInfo> list = new List<MsgData_sC2SBushidoTeamInfo>();
        for (int i = 0; i < m_TeamIDs.Count; ++i)
        {
            MsgData_sC2SBushidoTeamInfo teamInfo = new MsgData_sC2SBushidoTeamInfo();
            teamInfo.petuid = (byte)m_TeamIDs[i];
            BaseAttr attr = CardMgr.Instance.getCard(m_TeamIDs[i]);
            teamInfo.hp = (UInt32)attr.MaxHP;
            list.Add(teamInfo);
        }

        NetLogicGame.Instance.sendReqConquerTeamSet(0, 0, (byte)list.Count, list);
    }

    void ClearItems()
    {
        for( int i = 0;i < m_CacheItem.Count; ++i)
        {
            m_CacheItem[i].transform.localPosition = UnityEngine.Vector3.zero;
            CommonTools.SetRenderActive(m_CacheItem[i].transform, false);
        }
    }
    
    public override void Hide(bool disable)
    {
        // The base call always receives false, whatever disable is. Pooled cells are hidden only
        // when the hide tween finishes.
        base.Hide(false);

        SetRendereActive(false);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CONQUER_TEAMSETRESULT, OnConquerTeamSetResult);
      
        TweenHideDialogAnim(m_TweenBg, TweenHideFinish);
    }
	
	void TweenHideFinish()
    {
      bFirstShow = false;
      ClearItems();
    }

    public void OnCilckToggle(UnityEngine.GameObject obj)
    {
        // The toggle's object name is parsed as the HeroType number.
        HeroType type = (HeroType)int.Parse(obj.name);
        if (m_CurType == type)
            return;

        m_CurType = type;
        // Stopping the running pass by name before clearing keeps two passes from writing to the
        // same pooled cells.
        StopCoroutine("ShowHero");
        ClearItems();

        StartCoroutine("ShowHero");
    }

    void OnConquerTeamSetResult(GameEvent ge, EventParameter parameter)
    {
      // Ends the wait started by ConnectStart in OnClickOKBtn. A result of 0 means success. On
      // failure a tip shows and the dialog stays open with the edits kept.
      ConnectSuccess();

      var msg = (parameter.msgParameter as MsgData_sBushidoTeamSetResult);
      if (msg.result == 0)
      {
        ConquerMgr.Instance.CardIdList.Clear();
        for (int i = 0; i < m_TeamIDs.Count; ++i)
        {
          ConquerMgr.Instance.CardIdList.Add(m_TeamIDs[i]);
        }

        ConquerMgr.Instance.ResetHP();

        if (Callback != null)
          Callback();
      }
      else
      {
        Tips.SetTipsText("设置阵容失败", "OnConquerTeamSetResult");
        return;
      }

      MainPanelMgr.Instance.HideDialog("ConquerTeamUI");
    }

    #region Button Click
    public void OnClickOKBtn()
    {
      ConnectStart();

      SendTeamSet();
    }

    public void OnClickCancelBtn()
    {
        MainPanelMgr.Instance.HideDialog("ConquerTeamUI");
    }
    #endregion
}
