/*
 * Runs the end-of-battle results panel. Enabling it hides, enlarges or moves off screen every
 * element, listens for the finish message and schedules DelayShow three seconds later. DelayShow
 * fills one grid per team from the two team managers and the shared per-hero score table. It then
 * reports the outcome to the server and analytics, totals the scores and starts the entry
 * animation. Award slots are filled separately whenever the finish message arrives, and the return
 * button hides the panel and quits the game.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System.Collections.Generic;
using Configs;

public class GongChengResult : PanelBase
{
	public UISprite m_SpriteTag;
	public UIButton m_ButtonReturn;
	
	public UIGrid m_GridMine;
	public UIGrid m_GridEnemy;
	
	public UILabel m_LabelMyScore;
	public UILabel m_LabelEnemyScore;
	public UILabel m_LabelTime;

	public GameObject m_parentObj;

	public GameObject m_LeftPanel;
	public GameObject m_RightPanel;

	/// <summary>
	/// A fixed set of award slots; rewards beyond its length are dropped by the loop below.
	/// </summary>
	public SimpleItem[] m_AwardItem;
	
	void Start()
	{
	}

	public void OnReturnClick()
	{
		this.gameObject.SetActive(false);
		RENNOTIA.GameMgr.QuitGame();
	}

	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_FINISH, OnZhanChangFinish);
	}

	void OnZhanChangFinish(GameEvent ge, EventParameter parameter)
	{
		MsgData_sZhanchangFinish msgData = parameter.msgParameter as MsgData_sZhanchangFinish;

		// Slots are filled by position i. An item with no description leaves its slot hidden, and
		// the next item does not move up into it.
		for (int i=0; i<msgData.items.Count; i++)
		{
			if (i > m_AwardItem.Length-1)
			{
				break;
			}
			
			ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(msgData.items[i].itemid);
			
			if (itemDesc == null)
			{
				continue;
			}
			
			m_AwardItem[i].gameObject.SetActive(true);
			
			m_AwardItem[i].Init(msgData.items[i].itemid, msgData.items[i].itemcnt);
		}
	}

	void DelayShow()
	{
		m_parentObj.SetActive(true);
		m_GridMine.DestroyAll();

		for (int i=0; i<CoreEntry.gTeamMgr.playerList.Count; i++)
		{
			// Entries without an ActorBase are skipped, so the grid can hold fewer items than
			// playerList.
			ActorBase actor = CoreEntry.gTeamMgr.playerList[i].GetComponent<ActorBase>();

			if (actor != null)
			{
				GameObject obj = NGUITools.AddChild(m_GridMine.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemMine", typeof(GameObject)));

				MatchBattleItem item = obj.GetComponent<MatchBattleItem>();

				item.m_SpriteQuality.spriteName = actor.CardAttr.StarLevelView.ToString();

				ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, actor.CardAttr.CreatureDisplayDesc.headIcon);

				// The star slider is given a maximum of 8 and the current star level, but it is
				// then hidden.
				item.m_SliderStar.MaxValue = 8;
				item.m_SliderStar.CurValue = actor.CardAttr.StarLevel;
				item.m_SliderStar.gameObject.SetActive(false);

				item.m_LabelName.text = actor.CardAttr.CreatureDesc.RoleName;
				item.m_LabelLevel.text = actor.CardAttr.Level.ToString();

				// Heroes missing from g_AllHeroScore show 0 kills and 0 deaths.
				if (FightUIKillInfo.g_AllHeroScore.ContainsKey(actor))
				{
					item.m_LabelScore.text = FightUIKillInfo.g_AllHeroScore[actor].Kill.ToString();
					item.m_LabelScoreDead.text = FightUIKillInfo.g_AllHeroScore[actor].Dead.ToString();
				}
				else
				{
					item.m_LabelScore.text = "0";
					item.m_LabelScoreDead.text = "0";
				}

				// The awakening level label appears only at 8 stars or more.
				item.m_LabelJuexingLevel.gameObject.SetActive(actor.CardAttr.StarLevel >= 8);
				item.m_LabelJuexingLevel.text = actor.CardAttr.WakeupLevel.ToString();
			}
			
		}
		m_GridMine.Reposition();


		m_GridEnemy.DestroyAll();
		// Same row layout as the grid above, built from the challenge team manager with the enemy
		// prefab.
		for (int i=0; i<CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
		{
			ActorBase actor = CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<ActorBase>();
			
			if (actor != null)
			{
				GameObject obj = NGUITools.AddChild(m_GridEnemy.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/MatchBattleItemEnemy", typeof(GameObject)));
				
				MatchBattleItem item = obj.GetComponent<MatchBattleItem>();
				
				item.m_SpriteQuality.spriteName = actor.CardAttr.StarLevelView.ToString();
				
				ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, actor.CardAttr.CreatureDisplayDesc.headIcon);
				
				item.m_SliderStar.MaxValue = 8;
				item.m_SliderStar.CurValue = actor.CardAttr.StarLevel;
				item.m_SliderStar.gameObject.SetActive(false);
				
				item.m_LabelName.text = actor.CardAttr.CreatureDesc.RoleName;
				item.m_LabelLevel.text = actor.CardAttr.Level.ToString();
				
				if (FightUIKillInfo.g_AllHeroScore.ContainsKey(actor))
				{
					item.m_LabelScore.text = FightUIKillInfo.g_AllHeroScore[actor].Kill.ToString();
					item.m_LabelScoreDead.text = FightUIKillInfo.g_AllHeroScore[actor].Dead.ToString();
				}
				else
				{
					item.m_LabelScore.text = "0";
					item.m_LabelScoreDead.text = "0";
				}

				item.m_LabelJuexingLevel.gameObject.SetActive(actor.CardAttr.StarLevel >= 8);
				item.m_LabelJuexingLevel.text = actor.CardAttr.WakeupLevel.ToString();
			}
			
		}
		m_GridEnemy.Reposition();


		// Grade 0 is shown and sent as a loss with argument 0. Any other grade counts as a win
		// with argument 1.
		if (JiesuanMgr.sResultAndLevel.award.grade == 0)
		{
			m_SpriteTag.spriteName = "DZ_sb_word";
			NetLogicGame.Instance.sendReqZhanchangFinish(0);

			// Any type other than NORMAL, SOLO and LOL sends no analytics event.
			if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL)
			{
				DataAnalyser.instance.OnEvent("3V3攻城战结束", "失败");
			}
			else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO)
			{
				DataAnalyser.instance.OnEvent("1V1攻城战结束", "失败");
			}
			else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.LOL)
			{
				DataAnalyser.instance.OnEvent("3路攻城战结束", "失败");
			}
		}
		else 
		{
			m_SpriteTag.spriteName = "DZ_sl_word";
			NetLogicGame.Instance.sendReqZhanchangFinish(1);

			if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.NORMAL)
			{
				DataAnalyser.instance.OnEvent("3V3攻城战结束", "胜利");
			}
			else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO)
			{
				DataAnalyser.instance.OnEvent("1V1攻城战结束", "胜利");
			}
			else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.LOL)
			{
				DataAnalyser.instance.OnEvent("3路攻城战结束", "胜利");
			}
		}

		int myKillNumber = 0, enemyKillNumber = 0;

		// Totals deaths, not kills. Deaths of local-player actors go to the other side's score,
		// and deaths of every other actor go to this side's. For example, if the local hero died 2
		// times and two other actors died 1 and 3 times, this side shows 4 and the other side 2.
		foreach (KeyValuePair<ActorBase, FightUIKillInfo.HeroScore> kp in FightUIKillInfo.g_AllHeroScore)
		{
			ActorBase actor = kp.Key;
			FightUIKillInfo.HeroScore heroScore = kp.Value;

			if (actor.actorType == ActorType.AT_LOCAL_PLAYER)
			{
				enemyKillNumber += heroScore.Dead;
			}
			else
			{
				myKillNumber += heroScore.Dead;
			}
		}
		
		m_LabelMyScore.text = myKillNumber.ToString();
		m_LabelEnemyScore.text = enemyKillNumber.ToString();

		m_LabelTime.text = "游戏时长: " + PvpPlayerDataSource.Instance.FinishTimeStr;

		StartCoroutine(AnimateStart());
	}

	/// <summary>
	/// Panels slide from the ±1200 offsets set in OnEnable to ±217 in 0.3 seconds. After 1 second
	/// the result tag shrinks from scale 5 to 1, and 0.3 seconds later both score labels do the
	/// same.
	/// </summary>
	IEnumerator AnimateStart()
	{
		TweenPosition.Begin(m_LeftPanel, 0.3f, new Vector3(-217, 24, 0));
		TweenPosition.Begin(m_RightPanel, 0.3f, new Vector3(217, -4, 0));

		yield return new WaitForSeconds(1f);

		m_SpriteTag.gameObject.SetActive(true);
		TweenScale.Begin(m_SpriteTag.gameObject, 0.2f, new Vector3(1f, 1f, 1f));

		yield return new WaitForSeconds(0.3f);

		m_LabelMyScore.gameObject.SetActive(true);
		m_LabelEnemyScore.gameObject.SetActive(true);
		TweenScale.Begin(m_LabelMyScore.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
		TweenScale.Begin(m_LabelEnemyScore.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
	}
	
	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_FINISH, OnZhanChangFinish);

		// These starting values are what AnimateStart tweens from, so changing them moves where
		// the slide and the shrink begin.
		m_parentObj.SetActive(false);
		m_LabelMyScore.gameObject.SetActive(false);
		m_LabelEnemyScore.gameObject.SetActive(false);
		m_SpriteTag.gameObject.SetActive(false);

		for (int i=0; i<m_AwardItem.Length; i++)
		{
			m_AwardItem[i].gameObject.SetActive(false);
		}

		m_LabelMyScore.gameObject.transform.localScale = new Vector3(5, 5, 1);
		m_LabelEnemyScore.gameObject.transform.localScale = new Vector3(5, 5, 1);
		m_SpriteTag.gameObject.transform.localScale = new Vector3(5, 5, 1);

		m_LeftPanel.transform.localPosition = new Vector3(-1200, 24, 0);
		m_RightPanel.transform.localPosition = new Vector3(1200, -4, 0);

		// Delay before the team lists and scores appear; the finish listener is already active
		// during this wait.
		Invoke("DelayShow", 3f);
	}
}
