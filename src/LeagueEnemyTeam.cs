/*
 * Shows another player's five league finals teams in a panel that scales in. Show subscribes to
 * actor-view replies and calls CheckTeamInfo. CheckTeamInfo either reuses a reply cached in
 * LeagueMgr or sends a request behind a wait dialog with a ten-second timeout. A reply for ActorID
 * is cached with its time, drawn through ShowTeamInfo and ShowEnemyItem, and clears the wait
 * state. ActorID is static and must be set before Show.
 */
using UnityEngine;
using Configs;
using RENNOTIA;


public class LeagueEnemyTeam :PanelBase
{
	public GameObject m_BG;	//放大缩小用的
	public UILabel m_NameLabel;
	public LeagueTeamItem[] m_TeamItem;
	public Transform[] m_FianlEmpty;
	public static int ActorID;
	public override void Show(bool active)
	{
		base.Show(active);
        CommonTools.SetRenderActive(transform, true);

		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR,GE_MSG_VIEWACTOR);

		StartTweenScaleShow(m_BG,null);

		CheckTeamInfo();
	}

	public override void Hide(bool disable)
	{
		base.Hide(false);
        CommonTools.SetRenderActive(transform, false);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR,GE_MSG_VIEWACTOR);
	}
	
	/// <summary>
	/// Unsubscribes here too, so the handler is removed even when the object is deactivated without
	/// Hide.
	/// </summary>
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR,GE_MSG_VIEWACTOR) ;
	}

	void ConnectStart()
	{
		MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0);
		// If no matching reply arrives within 10 seconds, ConnectTimeOut closes this panel and the
		// wait dialog; ConnectSuccess cancels this pending call.
		Invoke("ConnectTimeOut", 10.0f);
	}

	void ConnectTimeOut()
	{
		//处理超时
		MainPanelMgr.Instance.HideDialog("LeagueEnemyTeamPanel", true);
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
		Tips.SetTipsText("获取数据失败","ConnectTimeOut");
	}

	void ConnectSuccess()
	{
		//处理成功
		MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
		CancelInvoke("ConnectTimeOut");
	}

	void CheckTeamInfo()
	{
		if(LeagueMgr.Intance.EnemyTeamData.ContainsKey(ActorID) && LeagueMgr.Intance.EnemyShowTime.ContainsKey(ActorID))
		{
			// The stored time is in whole seconds. For example, 105.7 is stored as 105; at 114.9
			// the gap is 9.9, which is under 10, so the cached reply is shown without a request.
			int t = LeagueMgr.Intance.EnemyShowTime[ActorID];
			if(Time.time - t < 10f)
			{
				ShowTeamInfo();
				return;
			}
		}
		
		ConnectStart();
		NetLogicGame.Instance.sendReqActorViewData((uint)ActorID,eActorViewActorDataReqType.OnClickLook) ;
	}

	void GE_MSG_VIEWACTOR( GameEvent ge , EventParameter parameter)
	{
		MsgData_sActorViewActorData data = parameter.msgParameter as MsgData_sActorViewActorData;
		if(data.actorid == ActorID)
		{
			LeagueMgr.Intance.EnemyTeamData[ActorID] = data;
			// Time.time is truncated to int here, and CheckTeamInfo compares against this value.
			LeagueMgr.Intance.EnemyShowTime[ActorID] = (int)Time.time;
			ShowTeamInfo();
			ConnectSuccess();
		}
	}

	void ShowTeamInfo()
	{
		MsgData_sActorViewActorData data = LeagueMgr.Intance.EnemyTeamData[ActorID];
		if(data == null)
		{
			return;
		}
		m_NameLabel.text = string.Format("[ADCBFE]{0}[-] [00FF00]Lv.{1}[-]", data.actorname, data.level);

		for(int i=0;i<5;++i)
		{
			// Finals teams sit in data.teams at their team type minus one, so slot i reads team
			// type TEAM_LEAGUE_FINALS_1 + i; pos1 is the team's only card.
			int cardID = data.teams[i + (int)TeamType.TEAM_LEAGUE_FINALS_1 - 1].pos1 ;
			// The placeholder shows for an empty team; ShowEnemyItem also turns it on when the
			// card has no pet data in the reply.
			CommonTools.SetRenderActive(m_FianlEmpty[i], cardID == 0);
			ShowEnemyItem(data ,m_TeamItem[i], cardID,i);
		}
	}

	void ShowEnemyItem(MsgData_sActorViewActorData data ,LeagueTeamItem item, int cardId,int index)
	{
		if (cardId == 0 ) {
			
            CommonTools.SetRenderActive(item.transform, false);
			CommonTools.SetRenderActive(m_FianlEmpty[index], true);
			return ;
		}
		
		CommonTools.SetRenderActive(item.transform, true);
		MsgData_stPetData petData = null;
		// Linear search of the reply's pets by card id; the first match wins.
		for(int i=0; i < data.pets.Count;++i)
		{
			if(data.pets[i].petid == cardId)
			{
				petData = data.pets[i];
				break;
			}
		}

		if(petData == null)
		{
			CommonTools.SetRenderActive(item.transform, false);
			CommonTools.SetRenderActive(m_FianlEmpty[index], true);
			return ;
		}
		Card card = CsvLoader.GetRecordCard (cardId);
		CreatureDesc creatureDesc = CsvLoader.GetRecordCreatureDesc(card.creatureID);
		CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
		
		// The quality frame name is 1-based: quality 0 gives "level_1".
		item.m_SpriteQuality.spriteName = string.Format ("level_{0}", card.quality + 1);

		if (item.m_LabelName != null) {
			item.m_LabelName.text = creatureDesc.RoleName;
		}

		item.m_LabelLevel.text = petData.level.ToString ();

        if (item.m_JuexingLabel != null)
        {
            // The awakening level label only appears for pets with star 8 or more.
            CommonTools.SetRenderActive(item.m_JuexingLabel.transform, petData.star >= 8);
	        item.m_JuexingLabel.text = petData.juexinglevel.ToString();
        }
        

		ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon,creatureDisplayDesc.headIcon);
		if (item.m_StarProgress != null) {
			item.m_StarProgress.CurValue = petData.star;
		}

		if(item.m_FightPower != null)
		{
			// Power is taken from the team entry, not from the pet.
			item.m_FightPower.text = data.teams[index + (int)TeamType.TEAM_LEAGUE_FINALS_1 - 1].power.ToString();
		}
	}

	public void OnClickCloseBtn()
	{
        MainPanelMgr.Instance.HideDialog("LeagueEnemyTeamPanel", true);
	}

}
