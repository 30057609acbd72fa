/*
 * Runs the match screen for this mode: each enable sends a challenge request, lists the player's
 * team and the opponent's lineup, and then loads the battle scene once the player has challenged.
 * The challenge reply goes to onChallenge and then SendGetEnemyData, which either fills the
 * opponent from the robot table or asks the server for a real player's view data, answered in
 * onGetEnemyContext. OnChallengeClick starts CountDown, which clears m_Matching and plays the exit
 * animation. onEnterScene loads the scene only after that. An enter-scene event that arrives
 * earlier is cached and replayed by CountDown. The listeners added in OnEnable are removed in
 * OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using UnityEngine;

//街亭
public class LolGongChengUI : PanelBase
{
	public UIButton m_ButtonChallenge;
	public UIButton m_ButtonReturn;
	public UIGrid m_GridTeam;
	public UIGrid m_GridEnemy;
	public UIButton m_ButtonAjust;
	public UIButton m_ButtonChangeBatch;

	public UILabel m_LabelMyName;
	public UILabel m_LabelMyPower;
	public UILabel m_LabelEnemyName;
	public UILabel m_LabelEnemyPower;
	public UILabel m_LabelSearch;
	public GameObject m_LeftPanel;
	public GameObject m_RightPanel;
	public GameObject m_Effect;

	/// <summary>
	/// Latest challenge reply, read by SendGetEnemyData and onEnterScene. It is null before a reply
	/// arrives and reset after the scene load starts, so stray enter-scene events are ignored.
	/// </summary>
	MsgData_sZhanchangChallenge m_ChallengeResult = null;
	MsgData_sActorViewActorData m_EnemyContext;

	/// <summary>
	/// Last enter-scene event and its parameter, kept so CountDown can replay onEnterScene if the
	/// event came while m_Matching was still true.
	/// </summary>
	GameEvent m_EnterSceneGE;
	EventParameter m_EnterSceneParam;

	/// <summary>
	/// True from the start of a search until the player challenges; onEnterScene does nothing while
	/// it is set.
	/// </summary>
	bool m_Matching;

	private CommonTopBar m_CommonTopBar;

	/// <summary>
	/// Slots that are null are skipped, but the order label uses the slot index: with slots 0 and 2
	/// filled the items show 1 and 3. The power label is the sum of PowerCount over filled slots
	/// only.
	/// </summary>
	void UpdateMyTeam()
	{
		m_LabelMyName.text = "等级:"+MainRole.Instance.level+" "+MainRole.Instance.name;
		m_GridTeam.DestroyAll ();
		BaseAttr[] tempTeam = CardMgr.Instance.TeamDict[(int)CARD_DATASOURCE.TEAM];
		int MyPower = 0;
		for(int i = 0; i < tempTeam.Length; ++i)
		{
			BaseAttr tempCard = tempTeam [i];
			if (tempCard == null)
				continue;
			GameObject tempGameObject = NGUITools.AddChild (m_GridTeam.gameObject, CoreEntry.gResLoader.Load ("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject)) as GameObject);
			MatchBattleItem tempBattleItem = tempGameObject.GetComponent<MatchBattleItem> () as MatchBattleItem;
			tempBattleItem.m_SpriteQuality.spriteName = tempCard.StarLevelView.ToString();
			ItemCommonFunc.SetIconBySplitName (ref tempBattleItem.m_SpriteIcon, tempCard.CreatureDisplayDesc.headIcon);
			// Own cards use a star scale of 8, while enemy entries use 5; the awakening label
			// appears only at star level 8 or above.
			tempBattleItem.m_SliderStar.MaxValue = 8;
			tempBattleItem.m_SliderStar.CurValue = tempCard.StarLevel;
            tempBattleItem.m_LabelName.text = tempCard.CreatureDesc.RoleName;
            tempBattleItem.m_LabelLevel.text = tempCard.Level.ToString();
            tempBattleItem.m_LabelScore.gameObject.SetActive(false);
            tempBattleItem.m_LabelScoreDead.gameObject.SetActive(false);
			tempBattleItem.m_LabelOrder.gameObject.SetActive(true);
			tempBattleItem.m_LabelOrder.text = (i+1).ToString();
			tempBattleItem.m_LabelJuexingLevel.gameObject.SetActive(tempCard.StarLevel >= 8);
			tempBattleItem.m_LabelJuexingLevel.text = tempCard.WakeupLevel.ToString();
			MyPower += tempCard.PowerCount;
		}

		m_GridTeam.Reposition ();
		m_LabelMyPower.text = MyPower.ToString();
	}

	/// <summary>
	/// Button handlers are bound once here rather than in OnEnable, so re-enabling the panel does
	/// not rebind them.
	/// </summary>
	void Start () {
		UIEventListener.Get(m_ButtonAjust.gameObject).onClick = OnAjustClick;
		UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeClick;
		UIEventListener.Get (m_ButtonChangeBatch.gameObject).onClick = this.OnChangeBatch;
	}

	/// <summary>
	/// Every enable starts a fresh search: it registers the listeners, arms the MatchOverTime call
	/// for 10 s, and hides the buttons until an opponent is shown. It then sends the request and
	/// rebuilds the player's team.
	/// </summary>
	void OnEnable()
	{
		Invoke ("DelayShowTopBar", 0.1f);

		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, onChallenge);
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene); 
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_VIEWACTOR, onGetEnemyContext);
		m_Matching = true;
		Invoke ("MatchOverTime", 10.0f);

		m_ButtonChallenge.gameObject.SetActive (false);
		m_ButtonChangeBatch.gameObject.SetActive (false);
		m_LabelSearch.gameObject.SetActive (true);
		m_ButtonAjust.gameObject.SetActive (false);


		m_LabelSearch.GetComponent<TweenScale> ().enabled = true;

		m_LabelEnemyName.gameObject.SetActive (false);

		m_LabelSearch.text = "正在匹配对手";
		NetLogicGame.Instance.sendReqZhanchangChallenge(3);
		UpdateMyTeam ();
		m_GridEnemy.DestroyAll ();
		// Restores the on-screen positions, because CountDown slides both panels out to x = ±1200.
		m_LeftPanel.transform.localPosition = new Vector3(-217,24,0);
		m_RightPanel.transform.localPosition = new Vector3(217,-4,0);
		m_Effect.SetActive (false);
	}

	/// <summary>
	/// Both the OK and return buttons of the adjust dialog rebuild the team grid, so team edits
	/// appear when the dialog closes.
	/// </summary>
	void OnAjustClick(GameObject obj)
	{
		CommonTeamAjustUI tempPanel = MainPanelMgr.Instance.ShowDialog ("CommonTeamAjustUI", true) as CommonTeamAjustUI;
		tempPanel.PrePanelName = "LolGongChengUI";

		UIEventListener.Get(tempPanel.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
		UIEventListener.Get(tempPanel.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
	}

	/// <summary>
	/// The first non-null team slot starts the countdown and returns. Only a fully empty team
	/// reaches the tip.
	/// </summary>
	void OnChallengeClick(GameObject obj)
	{
		for (int i = 0; i < CardMgr.Instance.TeamDict [(int)CARD_DATASOURCE.TEAM].Length; ++i) {
			if (CardMgr.Instance.TeamDict [(int)CARD_DATASOURCE.TEAM] [i] != null) {
				m_ButtonChallenge.gameObject.SetActive (false);
				m_ButtonAjust.gameObject.SetActive (false);
				m_LabelSearch.gameObject.SetActive (true);
				m_LabelSearch.GetComponent<TweenScale> ().enabled = false;
				m_LabelSearch.transform.localScale = new Vector3 (1, 1, 1);
				StartCoroutine (CountDown ());
				return;
			}
		}
		Tips.SetTipsText ("请设置上阵武将", "OnChallengeClick");
	}

	/// <summary>
	/// Repeats the search reset from OnEnable, except that listeners stay registered and the team
	/// grid and panel positions are left as they are.
	/// </summary>
	void OnChangeBatch(GameObject obj)
	{
		m_Matching = true;
		Invoke ("MatchOverTime", 10.0f);
		m_ButtonChallenge.gameObject.SetActive (false);
		m_ButtonChangeBatch.gameObject.SetActive (false);
		m_LabelSearch.gameObject.SetActive (true);
		m_ButtonAjust.gameObject.SetActive (false);


		m_LabelSearch.GetComponent<TweenScale> ().enabled = true;

		m_LabelEnemyName.gameObject.SetActive (false);

		m_LabelSearch.text = "正在匹配对手";
		NetLogicGame.Instance.sendReqZhanchangChallenge(3);
		m_GridEnemy.DestroyAll ();
	}

	void SendGetEnemyData()
	{
		CsvTable tCsvtable = CsvMgr.Instance.loadFile ("robot");
		// An id below the robot row count plus one is read as a robot record. With 50 rows, ids up
		// to 50 take this branch, and anything larger is asked from the server as a real actor.
		if (m_ChallengeResult.targetActorId < tCsvtable.mList.Count + 1)
		{
			robot tRobot = CsvLoader.GetRecordrobot (m_ChallengeResult.targetActorId);
			BattlefieldMgr.Instance.IsRealPlayer = false;
			BattlefieldMgr.Instance.RobotPlayerDesc = tRobot;
			m_LabelSearch.GetComponent<TweenScale> ().enabled = false;
			m_LabelSearch.transform.localScale = new Vector3 (1, 1, 1);
			m_LabelEnemyName.gameObject.SetActive (true);
			m_ButtonAjust.gameObject.SetActive (true);
			m_ButtonChallenge.gameObject.SetActive (true);
			m_LabelSearch.gameObject.SetActive (false);
			m_ButtonChangeBatch.gameObject.SetActive (true);
			m_LabelEnemyName.text = "等级:"+tRobot.robotLevel+" "+tRobot.name;

			m_GridEnemy.DestroyAll ();
			// Card ids of 0 are skipped, but the order label still uses index i, so gaps in the
			// lineup show as gaps in numbering.
			for (int i = 0; i < tRobot.cardId.Length; ++i) {
				if (tRobot.cardId [i] == 0)
					continue;
				Card tempCard = CsvLoader.GetRecordCard (tRobot.cardId [i]);
				CreatureDisplayDesc tempDesc = CsvLoader.GetRecordCreatureDisplayDesc (tempCard.creatureID);
				GameObject tempGameObject = NGUITools.AddChild (m_GridEnemy.gameObject, CoreEntry.gResLoader.Load ("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject)) as GameObject);
				MatchBattleItem tempBattleItem = tempGameObject.GetComponent<MatchBattleItem> () as MatchBattleItem;

				tempBattleItem.m_SpriteQuality.spriteName = (tempCard.quality + 1).ToString();
				ItemCommonFunc.SetIconBySplitName (ref tempBattleItem.m_SpriteIcon, tempDesc.headIcon);
				tempBattleItem.m_SliderStar.MaxValue = 5;
				tempBattleItem.m_SliderStar.CurValue = tRobot.starlevel [i];
				tempBattleItem.m_LabelName.text = tempCard.name;
				tempBattleItem.m_LabelScore.gameObject.SetActive(false);
				tempBattleItem.m_LabelScoreDead.gameObject.SetActive(false);
				tempBattleItem.m_LabelLevel.text = tRobot.cardlev [i].ToString();
				tempBattleItem.m_LabelOrder.gameObject.SetActive(true);
				tempBattleItem.m_LabelOrder.text = (i+1).ToString();
				tempBattleItem.m_LabelJuexingLevel.gameObject.SetActive(tRobot.starlevel [i] >= 8);
				tempBattleItem.m_LabelJuexingLevel.text = "0";
			}

			m_GridEnemy.Reposition ();
			m_LabelEnemyPower.text = tRobot.score.ToString();
			// An opponent is on screen, so the pending timeout is dropped.
			CancelInvoke ("MatchOverTime");
		}
		else
		{
			// The reply arrives as GE_MSG_VIEWACTOR and is handled by onGetEnemyContext.
			NetLogicGame.Instance.sendReqActorViewData ((uint)m_ChallengeResult.targetActorId, eActorViewActorDataReqType.OnClickLook);
		}
	}

	void onChallenge(GameEvent ge, EventParameter parameter)
	{
		m_ChallengeResult = parameter.msgParameter as MsgData_sZhanchangChallenge;
		m_LabelSearch.text = "获取对手详细数据";
		SendGetEnemyData ();
	}

	/// <summary>
	/// m_Matching is cleared first, so an enter-scene event arriving during the animation is
	/// accepted. The coroutine waits 0.5 s for the effect, then tweens both panels off screen over
	/// 0.3 s and waits 1 s more.
	/// </summary>
	IEnumerator CountDown()
	{
		m_Matching = false;
		m_Effect.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		TweenPosition.Begin (m_LeftPanel, 0.3f, new Vector3(-1200,24,0));
		TweenPosition.Begin (m_RightPanel, 0.3f, new Vector3(1200,-4,0));
		yield return new WaitForSeconds (1);
		// Replays an event that was rejected earlier because matching was still in progress;
		// without a cached event, onEnterScene runs when the event arrives.
		if (m_EnterSceneParam != null)
			onEnterScene (m_EnterSceneGE, m_EnterSceneParam);
	}

	void onEnterScene(GameEvent ge, EventParameter parameter)
	{
		// The event is cached before any check, so a call rejected below can still be replayed by
		// CountDown.
		m_EnterSceneGE = ge;
		m_EnterSceneParam = parameter;

		if (m_ChallengeResult == null)
			return;
		// Only a reply with result 0 may start the battle.
		if (m_ChallengeResult.result != 0)
			return;
		
		if (m_Matching)
			return;	

		// Hands the opponent chosen during matching, robot or real player, over to the data source
		// the battle reads.
		PvpPlayerDataSource.Instance.RobotPlayerDesc = BattlefieldMgr.Instance.RobotPlayerDesc;
		PvpPlayerDataSource.Instance.ViewActorData = BattlefieldMgr.Instance.ViewActorData;
		PvpPlayerDataSource.Instance.IsRealPlayer = BattlefieldMgr.Instance.IsRealPlayer;
		PvpPlayerDataSource.Instance.GongChengType = PvpPlayerDataSource.GONGCHENG_TYPE.LOL;
		PvpPlayerDataSource.Instance.FightStart = false;
		CoreEntry.GameStart = false;

		MsgData_sEnterScene tReplyEnterScene = parameter.msgParameter as MsgData_sEnterScene;

		CoreEntry.SetGamePage (CoreEntry.GAME_PAGE.GAME);
		CoreEntry.CoreInit ();
		CoreEntry.enterFight();
		CoreEntry.PanelNameBeforeEnterGame = "GongChengUI";

		// Clearing the reply makes any later enter-scene event return early instead of loading the
		// scene again.
		m_ChallengeResult = null;
		MapDesc tMapDesc = CsvLoader.GetRecordMapDesc(579);
		LoadingWindowImpl.LoadScene(tMapDesc.sceneName);
	}

	void OnAjustPanelClose(GameObject obj)
	{
		UpdateMyTeam ();
	}

	/// <summary>
	/// Undoes OnEnable: it stops the pending timeout and removes all three listeners, so a hidden
	/// panel does not react to replies.
	/// </summary>
	void OnDisable()
	{
		m_Matching = false;
		CancelInvoke ("MatchOverTime");
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, onChallenge);
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterScene); 
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_VIEWACTOR, onGetEnemyContext);
	}

	/// <summary>
	/// Real-player path: pets without a card record, or whose first team position byte is below 1,
	/// are skipped. Numbering uses ShownCount, so gaps close up: team pets at indexes 0 and 2 show
	/// as 1 and 2, unlike the robot path.
	/// </summary>
	void onGetEnemyContext(GameEvent ge, EventParameter parameter)
	{
		m_EnemyContext = parameter.msgParameter as MsgData_sActorViewActorData;

		// Marks the opponent as a real player and stores the view data for onEnterScene to pass
		// on.
		BattlefieldMgr.Instance.IsRealPlayer = true;
		BattlefieldMgr.Instance.ViewActorData = parameter.msgParameter as MsgData_sActorViewActorData;
		m_ButtonAjust.gameObject.SetActive (true);
		m_ButtonChallenge.gameObject.SetActive (true);
		m_LabelSearch.gameObject.SetActive (false);
		m_ButtonChangeBatch.gameObject.SetActive (true);
		m_LabelEnemyName.gameObject.SetActive (true);
		m_LabelEnemyName.text = "等级:"+m_EnemyContext.level+" "+m_EnemyContext.actorname;

		Card tempCard = null; 
		CreatureDesc desc;
		CreatureDisplayDesc tempDesc;

		int ShownCount = 0;
		m_GridEnemy.DestroyAll ();
		for (int i = 0; i < m_EnemyContext.pets.Count; ++i) {
			MsgData_stPetData data = m_EnemyContext.pets [i];
			tempCard = CsvLoader.GetRecordCard(data.petid);
			if (tempCard == null)
				continue;
			desc = CsvLoader.GetRecordCreatureDesc (tempCard.creatureID);
			tempDesc = CsvLoader.GetRecordCreatureDisplayDesc (tempCard.creatureID);
			byte[] teamPos = NetLogicGame.Instance.getTeamPos(data.teamlist);
			if(teamPos[0] < 1)
				continue;
			GameObject tempGameObject = NGUITools.AddChild (m_GridEnemy.gameObject, CoreEntry.gResLoader.Load ("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject)) as GameObject);
			MatchBattleItem tempBattleItem = tempGameObject.GetComponent<MatchBattleItem> () as MatchBattleItem;

			tempBattleItem.m_SpriteQuality.spriteName = (tempCard.quality + 1).ToString();
			ItemCommonFunc.SetIconBySplitName (ref tempBattleItem.m_SpriteIcon, tempDesc.headIcon);
			tempBattleItem.m_SliderStar.MaxValue = 5;
			tempBattleItem.m_SliderStar.CurValue = data.star;
            tempBattleItem.m_LabelName.text = tempCard.name;
            tempBattleItem.m_LabelScore.gameObject.SetActive(false);
            tempBattleItem.m_LabelScoreDead.gameObject.SetActive(false);
			tempBattleItem.m_LabelLevel.text = data.level.ToString();
			tempBattleItem.m_LabelOrder.gameObject.SetActive(true);
			tempBattleItem.m_LabelOrder.text = (ShownCount+1).ToString();
			tempBattleItem.m_LabelJuexingLevel.gameObject.SetActive(data.star >= 8);
			tempBattleItem.m_LabelJuexingLevel.text = data.juexinglevel.ToString();
			ShownCount++;
		}

		m_GridEnemy.Reposition ();
		m_LabelEnemyPower.text = m_EnemyContext.power.ToString();
		CancelInvoke ("MatchOverTime");
	}

	public override string getPanelName()
	{
		return "街亭";
	}

	/// <summary>
	/// Runs 0.1 s after enable; the stored bar is used by OnReturnPrePanel.
	/// </summary>
	void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog ("CommonTopBar", true) ;
	}

	/// <summary>
	/// Plays the top bar's leave animation first, then shows GongChengUI after
	/// PanelMainUI.ANIM_TIME.
	/// </summary>
	override public void OnReturnPrePanel(bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation ();
		Invoke ("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	void DelayReturn()
	{
		PanelMgr.ShowPanel ("GongChengUI", true);
	}
}
