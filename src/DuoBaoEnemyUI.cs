/*
 * Shows the targets the player can raid for the item in m_WantItemId and starts raids or sweeps
 * against them. After the show tween it requests the target list and splits the reply into real
 * players and robots. Robot rows are built from config and player rows from view-data replies,
 * each row a DuoBaoEnemyItem named by its actor id. Row clicks check stamina, ownership and
 * protection, then either open DuoBaoSweepUI or send a raid request; a raid whose success is
 * followed by a scene-enter message launches the fight. Listeners are added in OnEnable and
 * removed in OnDisable, so replies only reach an active panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Configs;
using RENNOTIA;
using UnityEngine;

public class DuoBaoEnemyUI : PanelBase
{
	public GameObject		m_SmallBG;
	public UIGrid			m_Grid;
	public UILabel			m_LabelCurrentJingLi;
	public UILabel			m_LabelCostJingLi;
	
	/// <summary>
	/// Id of the wanted item, read by the target requests, every chance lookup and each raid or
	/// sweep request. Nothing in this class assigns it, so it must hold the right id before the
	/// panel is enabled.
	/// </summary>
	[HideInInspector]
	public int				m_WantItemId;
	
	/// <summary>
	/// Link to the main raid panel; when it is set and its notwarlefttime is nonzero, challenges
	/// and sweeps ask for confirmation first.
	/// </summary>
	public DuoBaoUI			m_duobao;
	
	/// <summary>
	/// Minimum role level for the sweep button, read from global config on every access.
	/// </summary>
	int m_SweepLevel
	{
		get{
			return CsvMgr.GetGlobalConfig().Duobao5timesLvl;
		}
	}
	/// <summary>
	/// Minimum VIP level that also unlocks sweeping; either this or the role level is enough (see
	/// IsSweepBtnOn).
	/// </summary>
	int m_SweepVipLevel
	{
		get{
			return CsvMgr.GetGlobalConfig().Duobao5timesVip;
		}
	}
	
	/// <summary>
	/// Row last clicked; the confirmation callbacks take no arguments, so they read the target from
	/// here.
	/// </summary>
	private DuoBaoEnemyItem m_script;
	
	// Use this for initialization
	void Start ()
	{
		CsvTable table = CsvMgr.Instance.loadFile("DuobaoRate");
		
		GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);
		
		// Shows the stamina price of one raid from global configure record 1, the same value the
		// click handlers check against.
		m_LabelCostJingLi.text = cfg.duobaohuoli.ToString();
	}
	
	/// <summary>
	/// Set only by a successful start result and consumed by the next OnEnterScene, so a scene
	/// change with no accepted raid launches no fight.
	/// </summary>
	bool	m_CanEnterFuben = false;
	
	void OnDisable()
	{
		// Also called here, so a ConnectStart from OnShowFinish or from a raid request is matched
		// even when the panel closes before the reply arrives.
		ConnectSuccess();
		m_Grid.DestroyAll();
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_TARGETLIST, OnGetTargetList);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, OnGetEnemyContext);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_STARTRESULT, OnChallengeResult);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE,OnEnterScene);
		// Clears the refresh throttle so the next opening is not blocked by a wait left over from
		// this one.
		ChanngeBatchReset();
	}
	void OnEnable()
	{
		m_Grid.DestroyAll();
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_TARGETLIST, OnGetTargetList);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, OnGetEnemyContext);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_STARTRESULT, OnChallengeResult);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE,OnEnterScene);
		
		m_LabelCurrentJingLi.text = MainRole.Instance.huoli.ToString();
		// The target request is sent from OnShowFinish, after the scale tween, not here.
		StartTweenScaleShow(m_SmallBG,OnShowFinish);
		ChanngeBatchReset();
	}
	
	public void RefreshJingLi()
	{
		m_LabelCurrentJingLi.text = MainRole.Instance.huoli.ToString();
	}
	
	void OnShowFinish(GameObject obj)
	{
		NetLogicGame.Instance.sendReqDuoBaoTarget(m_WantItemId);
		ConnectStart();
	}
	
	void OnHideFinish(GameObject obj)
	{
		PanelMgr.HideDialog("DuoBaoEnemyUI",true);
	}
	
	public void OnReturnClick()
	{
		// Requests raid data from the server; the dialog itself is hidden only when the hide tween
		// calls OnHideFinish.
		NetLogicGame.Instance.sendReqDuoBaoData();
		StartTweenScaleHide(m_SmallBG, OnHideFinish);
	}
	
	void ChanngeBatchReset()
	{
		m_bChanngeBatch = true;
	}
	
	/// <summary>
	/// True while a new target batch may be requested; ChangeBatchClick clears it, and it is
	/// restored by the delayed Invoke or on enable and disable.
	/// </summary>
	bool m_bChanngeBatch = true;
	
	
	/// <summary>
	/// Throttles refreshes. A click at 0 s sends a request, one at 1 s is ignored, and one at 1.6 s
	/// goes through because the 1.5 s Invoke has reset the flag.
	/// </summary>
	public void ChangeBatchClick()
	{		
		if(!m_bChanngeBatch)
		{
			return;
		}
		
		m_bChanngeBatch = false;
		
		Invoke("ChanngeBatchReset",1.5f);
		
		NetLogicGame.Instance.sendReqDuoBaoTarget(m_WantItemId);
	}
	
	/// <summary>
	/// Clears the old rows first, so a refreshed list does not stack on the previous one.
	/// </summary>
	void OnGetTargetList(GameEvent ge,EventParameter paramter)
	{
		m_Grid.DestroyAll();
		
		MsgData_sDuoBaoTarget readMsg = paramter.msgParameter as MsgData_sDuoBaoTarget;
			
		// add all real players and robot players
		var playerIds = new List<int>();
		var robotIds = new List<int>();
		CsvTable robotTable = CsvMgr.Instance.loadFile("robot");
		for(int i = 0; i < readMsg.items.Count; i++)
		{
			MsgData_stDuoBaoTargetInfo data = readMsg.items[i];
			// Actor ids above the robot table's row count count as real players, the rest as robot
			// config ids. With 50 robot rows, id 37 is a robot and id 10001 a player.
			if( data.actorid > robotTable.Count ){
				//player
				playerIds.Add(data.actorid);
			}else{
				//robot
				robotIds.Add(data.actorid);
			}
		}
		
		// With any player present, one view request is sent per player, and robot rows wait in
		// UpdateEnemyList until the player rows exist; otherwise robot rows are built at once.
		if( playerIds.Count >= 1 ){
			for( int i = 0; i < playerIds.Count; i++){
				NetLogicGame.Instance.sendReqActorViewData((uint)playerIds[i],(int)ACTORVIEWTYPE.ACTORVIEWTYPE_DUOBAO);
			}
			
			StartCoroutine(UpdateEnemyList(playerIds,robotIds));
		}else{
			//no player
			for( int i = 0; i < robotIds.Count; i++){
				int robotId = robotIds[i];
				
				// Robots always show the first chance text of the rate row for the wanted item's
				// quality; players get the second or third in OnGetEnemyContext.
				ItemDesc itemDesc = CsvLoader.GetRecordItemDesc( m_WantItemId );
				DuobaoRate rate = CsvLoader.GetRecordDuobaoRate(itemDesc.itemQuality);
				string chance = rate.desc1;
				
				robot robotPlayerDesc = CsvLoader.GetRecordrobot(robotId);
				
				GameObject obj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoEnemyItem",0,string.Empty,true) as GameObject);
				
				// UpdateEnemyList matches rows on this name, and the challenge and sweep handlers
				// parse it back as the target id.
				obj.name = robotId.ToString();
				
				DuoBaoEnemyItem script = obj.GetComponent<DuoBaoEnemyItem>();
				
				script.m_LabelName.text = robotPlayerDesc.name;
				script.m_LabelLevel.text = "等级: " + robotPlayerDesc.robotLevel.ToString();
				script.m_LabelGuild.text = string.Empty;
				script.m_LabelChance.text = chance;
				script.RobotPlayerDesc = robotPlayerDesc;
				script.IsRealPlayer = false;
				script.mPower = robotPlayerDesc.score;
				// The sweep button shows only when IsSweepBtnOn holds for the robot's score. The
				// button label changes when IsPowerOn holds, because a challenge then runs a
				// single sweep instead of a fight.
				script.m_ButtonSweep.gameObject.SetActive(IsSweepBtnOn(robotPlayerDesc.score));
				CommonTools.SetText(script.mBtnLabel, !IsPowerOn(robotPlayerDesc.score) ? "抢夺" : "一键抢夺");
				for( int j = 0; j < robotPlayerDesc.cardId.Length; j++)
				{
					Card card = CsvLoader.GetRecordCard(robotPlayerDesc.cardId[j]);
					
					CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
					
					GameObject heroObj = NGUITools.AddChild(script.m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/CommonHeroItem",0,string.Empty,true) as GameObject);
					heroObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
						
					TeamSetItem heroScript = heroObj.GetComponent<TeamSetItem>();
						
					ItemCommonFunc.SetIconBySplitName(ref heroScript.m_SpriteIcon,creatureDisplay.headIcon);
						
					// Quality sprite names are the card quality plus one, so quality 2 shows
					// sprite "3".
					heroScript.m_SpriteQuality.spriteName = ( card.quality + 1).ToString();
					heroScript.m_SliderStars.MaxValue = 5;
					// Star and level arrays are indexed in step with cardId, so each needs at
					// least as many entries.
					heroScript.m_SliderStars.CurValue = robotPlayerDesc.starlevel[j];
					heroScript.m_LabelLevel.text = robotPlayerDesc.carddisplaylev[j].ToString();
					
					heroScript.m_SpriteTag.gameObject.SetActive(false);
				}
				
				script.RegisterCallback(OnChallengeClick, OnSweepClick);			
			}
			// Repositions once after all rows exist, then ends the waiting state begun in
			// OnShowFinish.
			m_Grid.Reposition();
			ConnectSuccess();
		}
	}
	
	/// <summary>
	/// Polls the grid every 0.1 s until a row exists for every requested player, then appends the
	/// robot rows and repositions the grid.
	/// </summary>
	IEnumerator UpdateEnemyList(List<int> readlPlayerActorIds,List<int> robotPlayerActorIds){
		
		while(readlPlayerActorIds.Count > 0){
			// If the panel was hidden in the meantime, it stops without adding robots, ending the
			// waiting state first.
			if( !this.gameObject.activeSelf ){
				ConnectSuccess();
				yield break;
			}
			// Every grid child name is parsed as an int, so rows must keep their actor-id names.
			// Each player id found is removed from the pending list, which empties once all
			// replies are in.
			Transform[] childList = m_Grid.GetChildList().ToArray();
			if( childList != null){
				for( int i = 0; i < childList.Length; i++ )
				{
					int id = int.Parse(childList[i].gameObject.name);
					if(readlPlayerActorIds.Contains(id)){
						readlPlayerActorIds.Remove(id);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		for( int i = 0; i < robotPlayerActorIds.Count; i++){
			int actorId = robotPlayerActorIds[i];
			
			ItemDesc itemDesc = CsvLoader.GetRecordItemDesc( m_WantItemId );
			DuobaoRate rate = CsvLoader.GetRecordDuobaoRate(itemDesc.itemQuality);
			string chance = rate.desc1;
			
			robot robotPlayerDesc = CsvLoader.GetRecordrobot(actorId);
			
			GameObject obj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoEnemyItem",0,string.Empty,true) as GameObject);
			
			obj.name = actorId.ToString();
			
			DuoBaoEnemyItem script = obj.GetComponent<DuoBaoEnemyItem>();
			
			script.m_LabelName.text = robotPlayerDesc.name;
			script.m_LabelLevel.text = "等级: " + robotPlayerDesc.robotLevel.ToString();
			script.m_LabelGuild.text = string.Empty;
			script.m_LabelChance.text = chance;
			script.RobotPlayerDesc = robotPlayerDesc;
			script.IsRealPlayer = false;
			script.mPower = robotPlayerDesc.score;
			script.m_ButtonSweep.gameObject.SetActive(IsSweepBtnOn(robotPlayerDesc.score));
			CommonTools.SetText(script.mBtnLabel, !IsPowerOn(robotPlayerDesc.score) ? "抢夺" : "抢夺一次");
			
			for( int j = 0; j < robotPlayerDesc.cardId.Length; j++)
			{
				Card card = CsvLoader.GetRecordCard(robotPlayerDesc.cardId[j]);
				// Cards or display rows missing from config are skipped, leaving that hero out of
				// the row.
				if (card == null)
				{
					continue;
				}
				
				CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
				if (creatureDisplay == null)
				{
					continue;	
				}
				
				GameObject heroObj = NGUITools.AddChild(script.m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/CommonHeroItem",0,string.Empty,true) as GameObject);
				heroObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					
				TeamSetItem heroScript = heroObj.GetComponent<TeamSetItem>();
					
				ItemCommonFunc.SetIconBySplitName(ref heroScript.m_SpriteIcon,creatureDisplay.headIcon);
					
				heroScript.m_SpriteQuality.spriteName = ( card.quality + 1).ToString();
				heroScript.m_SliderStars.MaxValue = 5;
				heroScript.m_SliderStars.CurValue = robotPlayerDesc.starlevel[j];
				heroScript.m_LabelLevel.text = robotPlayerDesc.carddisplaylev[j].ToString();
				
				heroScript.m_SpriteTag.gameObject.SetActive(false);
			}
			
			script.RegisterCallback(OnChallengeClick, OnSweepClick);
		}	
		
		m_Grid.Reposition();
		
		ConnectSuccess();
	}
	
	
	/// <summary>
	/// Builds one player row from each view-data reply, showing level, guild, chance and the heroes
	/// in that player's team.
	/// </summary>
	void OnGetEnemyContext(GameEvent ge,EventParameter paramter)
	{
		MsgData_sActorViewActorData readMsg = paramter.msgParameter as MsgData_sActorViewActorData;

		GameObject obj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoEnemyItem",0,string.Empty,true) as GameObject);
			
		obj.name = readMsg.actorid.ToString();
			
		DuoBaoEnemyItem script = obj.GetComponent<DuoBaoEnemyItem>();
		ItemDesc itemDesc = CsvLoader.GetRecordItemDesc( m_WantItemId );
		DuobaoRate rate = CsvLoader.GetRecordDuobaoRate(itemDesc.itemQuality);
		int power = CardMgr.Instance.getFightPower();
		// With own power 1000, an enemy of 1300 exceeds 1200 and gets the third chance text; an
		// enemy of 1200 gets the second.
		bool isHighPower = (readMsg.power > power * 1.2f);
		string chance = isHighPower ? rate.desc3 : rate.desc2;
		script.m_LabelName.text = readMsg.actorname;
		script.m_LabelLevel.text = "等级: " + readMsg.level.ToString();
		script.m_LabelChance.text = chance;
		script.ViewActorData = readMsg;
		script.IsRealPlayer = true;
		script.mPower = (int)readMsg.power;
				
		if( readMsg.guildname == string.Empty )
		{
			script.m_LabelGuild.text = string.Empty;
		}
		else
		{
			script.m_LabelGuild.text = "军团: "+ readMsg.guildname;
		}
		script.m_ButtonSweep.gameObject.SetActive(IsSweepBtnOn((int)readMsg.power));
		CommonTools.SetText(script.mBtnLabel, !IsPowerOn((int)readMsg.power) ? "抢夺" : "一键抢夺");
		for( int i = 0; i < readMsg.pets.Count; i++ )
		{
			MsgData_stPetData petData = readMsg.pets[i];
			byte[] teamPos = NetLogicGame.Instance.getTeamPos(petData.teamlist);
			// Pets whose first team-position byte is 0 are left out of the row.
			if( teamPos[0] == 0 )
			{
				continue;
			}
			
			Card card = CsvLoader.GetRecordCard(petData.petid);
			if( card == null )
			{
				Debug.LogError("Card表不存在id:"+petData.petid);
				continue ;
			}
			CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
			if (creatureDisplay == null)
			{
				Debug.LogError("CreatureDisplayDesc表不存在id:"+card.creatureID+",武将:"+card.name);
				continue;
			}
			GameObject heroObj = NGUITools.AddChild(script.m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamSet/CommonHeroItem",0,string.Empty,true) as GameObject);
			
			heroObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				
			TeamSetItem heroScript = heroObj.GetComponent<TeamSetItem>();
				
			ItemCommonFunc.SetIconBySplitName(ref heroScript.m_SpriteIcon,creatureDisplay.headIcon);
				
			heroScript.m_SpriteQuality.spriteName = ( card.quality + 1).ToString();
			heroScript.m_SliderStars.MaxValue = 5;
			heroScript.m_SliderStars.CurValue = petData.star;
			heroScript.m_LabelLevel.text = petData.level.ToString();
				
			heroScript.m_SpriteTag.gameObject.SetActive(false);
		}
		
		script.gameObject.name = readMsg.actorid.ToString();
		
		script.RegisterCallback(OnChallengeClick, OnSweepClick);
		
		m_Grid.Reposition();
	}
	
	/// <summary>
	/// Sweeping needs a clear power advantage plus either the configured role level or the
	/// configured VIP level.
	/// </summary>
	bool IsSweepBtnOn(int targetPower)
	{
		return IsPowerOn(targetPower) && (IsLevelOn() || IsVipOn()); 
	}
	
	bool IsPowerOn(int targetPower)
	{
		int basePercent = 100;
		int baselvAddValue = 5;
		// Required power grows by one percent per five role levels. At level 50 the factor is
		// 1.10, so a target of 10000 needs own power above 11000; at level 0 own power need only
		// exceed the target.
		float need = targetPower * (basePercent + MainRole.Instance.level / (float)baselvAddValue) / 100f;
		return CardMgr.Instance.getFightPower() > need;
	}
	
	bool IsLevelOn()
	{
		return MainRole.Instance.level >=  m_SweepLevel;
	}
	
	bool IsVipOn()
	{
		return MainRole.Instance.viplevel >=  m_SweepVipLevel;
	}

	/// <summary>
	/// Checks run in order: stamina against the configured cost (opening the buy flow if short),
	/// ownership of the wanted item, then protection time, which hands the rest to
	/// ChallengeClickSecondaryConfirmation through a dialog.
	/// </summary>
	void OnChallengeClick(DuoBaoEnemyItem script)
	{
		m_script = script;
		
		GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);
		
		if( MainRole.Instance.huoli < cfg.duobaohuoli )
		{
			Tips.SetTipsText("精力不足","OnChallengeClick");
			TipsBuyMgr.Inistance.goTobuyJinLi();
			return;
		}
		
		if( BagMgr.Instance.GetItemCountByItemID(m_WantItemId) > 0)
		{
			Tips.SetTipsText("你已拥有该碎片","OnSweepClick");
			return;
		}
		
		if(m_duobao != null && m_duobao.notwarlefttime != 0)
		{
			TipsDialog.SetTipsText("处于保护状态，抢夺将会解除保护!\n是否继续抢夺？",ChallengeClickSecondaryConfirmation);
			return;
		}
		
		// When IsPowerOn holds, the raid is resolved as one sweep with no fight; otherwise a real
		// raid request is sent.
		if( IsPowerOn(script.mPower) )
		{
			DuoBaoSweepUI sweep = MainPanelMgr.Instance.ShowDialog("DuoBaoSweepUI",true)as DuoBaoSweepUI;
			// call batch operation , only one time
			sweep.StartSweep(m_WantItemId, int.Parse(script.gameObject.name), 1);	
		}
		else
		{
			// Target data is stored in DuoBaoMgr so OnEnterScene can pass it to the fight once the
			// server accepts the raid.
			DuoBaoMgr.Instance.RobotPlayerDesc = script.RobotPlayerDesc;
			DuoBaoMgr.Instance.ViewActorData = script.ViewActorData;
			DuoBaoMgr.Instance.IsRealPlayer = script.IsRealPlayer;
			// The target id comes from the row name, and ConnectStart stays open until
			// OnChallengeResult calls ConnectSuccess.
			NetLogicGame.Instance.sendReqDuoBao(m_WantItemId, int.Parse(script.gameObject.name));
			//在延时后或者获取返回后将re-enable
			ConnectStart();
		}
	}
	
	/// <summary>
	/// Runs after the protection dialog is accepted and repeats the final steps of OnChallengeClick
	/// for the row saved in m_script, relying on the checks already done there.
	/// </summary>
	void ChallengeClickSecondaryConfirmation()
	{
		var script = m_script;
		
		if( IsPowerOn(script.mPower) )
		{
			DuoBaoSweepUI sweep = MainPanelMgr.Instance.ShowDialog("DuoBaoSweepUI",true)as DuoBaoSweepUI;
			// call batch operation , only one time
			sweep.StartSweep(m_WantItemId, int.Parse(script.gameObject.name), 1);	
		}
		else
		{
			DuoBaoMgr.Instance.RobotPlayerDesc = script.RobotPlayerDesc;
			DuoBaoMgr.Instance.ViewActorData = script.ViewActorData;
			DuoBaoMgr.Instance.IsRealPlayer = script.IsRealPlayer;
			NetLogicGame.Instance.sendReqDuoBao(m_WantItemId, int.Parse(script.gameObject.name));
			//在延时后或者获取返回后将re-enable
			ConnectStart();
		}
	}
	
	/// <summary>
	/// Confirmed path of OnSweepClick: opens the sweep dialog for five attempts against the saved
	/// row.
	/// </summary>
	void SweepSecondaryConfirmation()
	{
		var script = m_script;
		
		DuoBaoSweepUI sweep = MainPanelMgr.Instance.ShowDialog("DuoBaoSweepUI",true)as DuoBaoSweepUI;
		sweep.StartSweep(m_WantItemId, int.Parse(script.gameObject.name), 5);	
	}
	
	/// <summary>
	/// Runs the same stamina, ownership and protection checks as OnChallengeClick, but always asks
	/// for five sweep attempts and never starts a fight.
	/// </summary>
	void OnSweepClick(DuoBaoEnemyItem script)
	{
		m_script = script;
		
		GlobalConfigure cfg = CsvLoader.GetRecordGlobalConfigure(1);
		
		if( MainRole.Instance.huoli < cfg.duobaohuoli )
		{
			Tips.SetTipsText("精力不足","OnSweepClick");
			TipsBuyMgr.Inistance.goTobuyJinLi();
			return;
		}
		
		if( BagMgr.Instance.GetItemCountByItemID(m_WantItemId) > 0)
		{
			Tips.SetTipsText("你已拥有该碎片","OnSweepClick");
			return;
		}
		
		if(m_duobao != null && m_duobao.notwarlefttime != 0)
		{
			TipsDialog.SetTipsText("处于保护状态，抢夺将会解除保护!\n是否继续抢夺？",SweepSecondaryConfirmation);
			return;
		}
		// sweep
		DuoBaoSweepUI sweep = MainPanelMgr.Instance.ShowDialog("DuoBaoSweepUI",true) as DuoBaoSweepUI;
		sweep.StartSweep(m_WantItemId, int.Parse(script.gameObject.name), 5);	
	}
	
	
	/// <summary>
	/// Ends the waiting state for any reply; only result 0 arms m_CanEnterFuben.
	/// </summary>
	void OnChallengeResult(GameEvent ge,EventParameter paramter)
	{
		ConnectSuccess();
		
		MsgData_sDuoBaoStartResult readMsg = paramter.msgParameter as MsgData_sDuoBaoStartResult;
		if( readMsg.result == 0 )
		{
			m_CanEnterFuben = true;	
		}
	}
	
	void OnEnterScene(GameEvent ge,EventParameter paramter)
	{
		// Does nothing unless a DuoBaoEnemyUI is found in the scene.
		DuoBaoEnemyUI ui = FindObjectOfType<DuoBaoEnemyUI>();
		
		if( ui == null )
		{
			return;
		}
		
		MsgData_sEnterScene readMsg = paramter.msgParameter as MsgData_sEnterScene;
		
		if( readMsg == null )
		{
			return;
		}
		
		if( !m_CanEnterFuben )
		{
			return;
		}
				
		// Cleared before the map check, so entering a non-raid scene also uses up the accepted
		// raid.
		m_CanEnterFuben = false;
		
		MapDesc mapDesc = CsvLoader.GetRecordMapDesc(readMsg.mapid);
		
		if (mapDesc.functionSystem != FUBENTYPE.FUBENTYPE_DUOBAO)
		{
			return;
		}
		
		// Calls RecordLastBookId on the main raid panel, if one exists, before the scene changes.
		DuoBaoUI duobao = FindObjectOfType<DuoBaoUI>();
		if(duobao != null)
		{
			duobao.RecordLastBookId();
		}
		
		// The opponent stored by OnChallengeClick is copied into the PvP data source, with
		// FightStart false, before the game page is switched and the scene loaded.
		PvpPlayerDataSource.Instance.RobotPlayerDesc = DuoBaoMgr.Instance.RobotPlayerDesc;
		PvpPlayerDataSource.Instance.ViewActorData = DuoBaoMgr.Instance.ViewActorData;
		PvpPlayerDataSource.Instance.IsRealPlayer = DuoBaoMgr.Instance.IsRealPlayer;
		PvpPlayerDataSource.Instance.FightStart = false;
		CoreEntry.GameStart = false;
		CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
		CoreEntry.CoreInit();
		CoreEntry.enterFight();
		// Sets DuoBaoUI as the panel to return to and the raid PvP type before LoadScene.
		CoreEntry.PanelNameBeforeEnterGame = "DuoBaoUI";
		CoreEntry.GameStart = false;
		CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_DUOBAO;
		LoadingWindowImpl.LoadScene(mapDesc.sceneName);

		// Reports a raid event with the role's id and name to the analytics service.
		var dataAnalyser = new System.Collections.Generic.Dictionary<string, string>();
		dataAnalyser["actorId"] = MainRole.Instance.actorid.ToString();
		dataAnalyser["actorName"] = MainRole.Instance.name;
		dataAnalyser["state"] = "挑战";
		DataAnalyser.instance.OnEvent("夺宝", dataAnalyser);
	}
}
