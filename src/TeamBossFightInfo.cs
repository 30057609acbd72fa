/*
 * Shows the team-boss battle panel: a live damage ranking, a timer with award tier, and a paid
 * revive countdown. Damage reports arrive through the "TEAMBOSS_DAMAGE" UI event and are kept as
 * one rank row per player name. A static "TEAMBOSS_COUNTDOWN" handler finds the open panel and
 * starts a countdown that shows a card model and the revive button. The countdown ends either when
 * it reaches zero or when a revive reply arrives; both paths send "TEAMBOSS_COUNT_FINISH".
 * CountDownTick runs once a second while the panel is enabled and drives the timer and award
 * labels.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class TeamBossFightInfo : PanelBase
{
	UILabel[] m_LabelName = new UILabel[3];
	/// <summary>
	/// One rank row per player name; it is cleared in OnEnable, while the rows themselves are
	/// destroyed with the grid.
	/// </summary>
	Dictionary<string, TeamBossRankItem> m_DamageMap = new Dictionary<string, TeamBossRankItem>();
	UILabel m_LabelPrice;
	GameObject m_ButtonRevive;
	GameObject m_ModelParent;
	UILabel m_LabelCountDown;
	UIGrid m_Grid;
	int m_AlreadyReviveTimes;
	UILabel m_LabelTime;
	UILabel m_LabelAward;
	UILabel m_LabelTips;
	/// <summary>
	/// The Teamboss row whose mapId matches the current map; it supplies the KillMin award
	/// thresholds.
	/// </summary>
	Configs.Teamboss m_TeamBossDesc;
	/// <summary>
	/// Seconds left in the revive countdown, read from zuduibossfuhuoTime.
	/// </summary>
	int m_LeftSeconds;
	/// <summary>
	/// Slot index passed to StartCountDown; it is sent back to the server with the revive request.
	/// </summary>
	private int m_Index;

	/// <summary>
	/// Seconds left in the battle timer; it starts at KillMin[2] and drops by one each tick.
	/// </summary>
	float notwarlefttime;

	/// <summary>
	/// The registration is static, so the event is handled whether or not the panel exists;
	/// OnStaticEvent checks for the panel itself.
	/// </summary>
	public static void StaticEventRegister()
	{
		EventToUI.RegisterEvent("TEAMBOSS_COUNTDOWN", OnStaticEvent);
	}

	public static void OnStaticEvent()
	{

		if (EventToUI.sEvent.CompareTo("TEAMBOSS_COUNTDOWN") == 0)
		{
			GameObject obj = null;

			// If the panel is not open, the countdown request is dropped.
			if (FrameManager.FM.QueryFrameWithName("TeamBoss/TeamBossFightInfo", out obj))
			{
				TeamBossFightInfo panel = obj.GetComponent<TeamBossFightInfo>();
				int index = (int)EventToUI.GetArg(UIEventArg.Arg1);
				int cardId = (int)EventToUI.GetArg(UIEventArg.Arg2);
				panel.StartCountDown(index, cardId);
			}
		}
	}
	void Awake()
	{
		m_LabelPrice = FindComponentDeepSearch<UILabel>("LabelPrice");
		m_ButtonRevive = FindComponentDeepSearch<Transform>("ButtonRevive").gameObject;
		m_ModelParent = FindComponentDeepSearch<Transform>("ModelParent").gameObject;
		m_LabelCountDown = FindComponentDeepSearch<UILabel>("LabelCountDown");
		m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
		m_LabelTime = FindComponentDeepSearch<UILabel>("LabelTime");
		m_LabelAward = FindComponentDeepSearch<UILabel>("LabelAward");
		m_LabelTips = FindComponentDeepSearch<UILabel>("LabelTips");
	}

	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_REVIVE,new EventMgr.EventFunction(OnRevive));

		// The map and the grid are reset together, so that no stale name points to a destroyed
		// row.
		m_DamageMap.Clear();
		EventToUI.RegisterEvent("TEAMBOSS_DAMAGE", OnDamage);
		m_Grid.DestroyAll();
		
		//根据地图获取时间参数
		CsvTable m_teamboss= CsvMgr.Instance.loadFile("Teamboss");
		int count = m_teamboss.Count;

		for(int i=0;i<count;i++)
		{
			Configs.Teamboss team = m_teamboss.mList[i] as Configs.Teamboss;

			// Picks the first row for the current map. If none matches, m_TeamBossDesc and
			// notwarlefttime keep their previous values.
			if(CoreEntry.gCurrentMapDesc.iD == team.mapId)
			{
				m_TeamBossDesc = team;
				notwarlefttime = team.KillMin[2];
				break;
			}
		}

		m_LabelTips.text = string.Empty;
		m_LabelAward.text = "白金奖";
		// The first tick comes one second after enabling, so the time label is first written with
		// KillMin[2] - 1.
		InvokeRepeating("CountDownTick",1f,1f);
	}

	void OnDisable()
	{
		CancelInvoke("CountDownTick");
		CancelInvoke("ClearTips");
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_REVIVE,new EventMgr.EventFunction(OnRevive));
		EventToUI.UnRegisterEvent("TEAMBOSS_DAMAGE", OnDamage);
	}

	void Start()
	{
		// This clears any model left under ModelParent before the first countdown. Destroy is
		// deferred, so childCount stays stable during the loop.
		if (m_ModelParent.transform.childCount > 0)
		{
			for(int i = 0; i < m_ModelParent.transform.childCount; i++)
			{
				Destroy(m_ModelParent.transform.GetChild(i).gameObject);
			}
		}
		m_AlreadyReviveTimes = 0;
		m_ButtonRevive.SetActive(false);
		UIEventListener.Get(m_ButtonRevive).onClick = OnReviveClick;
	}
	void OnDamage()
	{
		// Damage replaces the stored value for that name; it is not added to it.
		string name = (string)EventToUI.GetArg(UIEventArg.Arg1);
		int damage = (int)EventToUI.GetArg(UIEventArg.Arg2);
		if (!m_DamageMap.ContainsKey(name))
		{
			GameObject obj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamBoss/TeamBossRankItem") as GameObject);
			TeamBossRankItem item = obj.GetComponent<TeamBossRankItem>();
			item.m_LabelName.text = name;
			m_DamageMap.Add(name,item);
		}
		m_DamageMap[name].Damage = damage;
		// A bubble sort puts names in descending damage order. The strict < means equal damages
		// are not swapped. For example, with A=50 and B=80, B becomes No.1 and A becomes No.2.
		List<string> NameList = new List<string>(m_DamageMap.Keys); 
		
		for(int j = NameList.Count; j > 0; j--)
		{
			for(int i = 0; i < j - 1; i++)
			{
				if (m_DamageMap[NameList[i]].Damage < m_DamageMap[NameList[i+1]].Damage)
				{
					string temp = NameList[i];
					NameList[i] = NameList[i+1];
					NameList[i+1] = temp;
				}
			}
		}

		for(int j = 0; j < NameList.Count; j++)
		{
			// Setting the parent away and back moves each row to the end of the grid's children,
			// so the sibling order follows the ranking.
			m_DamageMap[NameList[j]].transform.parent = m_Grid.transform.parent;
			m_DamageMap[NameList[j]].transform.parent = m_Grid.transform;
			m_DamageMap[NameList[j]].m_LabelRank.text = "No." + (j + 1);
		}	
		m_Grid.Reposition();
	}

	public void StartCountDown(int index, int cardId)
	{
		m_Index = index;
			
		m_ButtonRevive.SetActive(true);
			
		// Revive time and price come from record 1, not m_TeamBossDesc, and both are indexed by
		// the slot index.
		Configs.Teamboss m_teamboss = Configs.CsvLoader.GetRecordTeamboss(1);
			m_LeftSeconds = m_teamboss.zuduibossfuhuoTime[index];
			m_LabelCountDown.text = m_LeftSeconds.ToString();
			// OnReviveClick parses this label back with int.Parse, so it must hold only the plain
			// number.
			m_LabelPrice.text = m_teamboss.zuduibossfuhuoMoney[index].ToString();

		Card card = CsvLoader.GetRecordCard(cardId);
		if(card != null)
		{
			CreatureDisplayDesc desc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
			if(desc != null)
			{
				// The UI variant of the creature model is loaded by appending "_UI" to its model
				// path.
				string path = desc.modelPath + "_UI";
				GameObject obj = CoreEntry.gResLoader.Load(path,0,string.Empty,true) as GameObject;
				if(obj != null)
				{
					GameObject model = Instantiate(obj) as GameObject;
					model.transform.parent = m_ModelParent.transform;
					model.transform.localPosition = Vector3.zero;
					model.transform.localScale = new Vector3(1f, 1f, 1f);
					model.transform.localRotation = Quaternion.Euler(Vector3.zero);
					Animation anim = model.gameObject.GetComponent<Animation>();
					// This assumes the UI model prefab has an Animation component with a "standby"
					// clip.
					anim.PlayQueued("standby");
				}
			}
		}
		// Each call to CountDown schedules the next one, so the display ticks once a second until
		// zero.
		Invoke("CountDown",1f);
	}

	void CountDown()
	{
		m_LeftSeconds --;
		// The first tick replaces the bare number set in StartCountDown with the prefixed text.
		m_LabelCountDown.text = "出征倒计时:" + m_LeftSeconds;
		if (m_LeftSeconds > 0)
		{
			Invoke("CountDown",1f);
		}
		else
		{
			// When the countdown runs out, it does the same cleanup as a successful revive:
			// removes the model, sends the finish event and hides the button.
			if (m_ModelParent.transform.childCount > 0)
			{
				for(int i = 0; i < m_ModelParent.transform.childCount; i++)
				{
					Destroy(m_ModelParent.transform.GetChild(i).gameObject);
				}
			}
			EventToUI.SendEvent("TEAMBOSS_COUNT_FINISH");
			m_ButtonRevive.SetActive(false);
		}
	}

	void OnReviveClick(GameObject obj)
	{
		// The price is checked on the client against yuanbao before the request is sent.
		int price = int.Parse(m_LabelPrice.text);
		if (MainRole.Instance.yuanbao < price)
		{
			Tips.SetTipsText("元宝不足","OnReviveClick");
			return ;
		}
		NetLogicGame.Instance.sendTeamBossRevive(m_Index);
	}

	void OnRevive(GameEvent ge,EventParameter paramter)
	{
		// A reply that arrives while no countdown is showing is ignored.
		if (!m_ButtonRevive.activeInHierarchy)
		{
			return;
		}
		MsgData_sTeamBossFuhuo irevive = paramter.msgParameter as MsgData_sTeamBossFuhuo;
		// A ret of zero leaves the countdown running.
		if(irevive.ret == 0)
		{
			return;
		}
		m_AlreadyReviveTimes ++;
		// This stops the pending CountDown chain, so the finish event is not sent a second time.
		CancelInvoke("CountDown");
		if (m_ModelParent.transform.childCount > 0)
		{
			for(int i = 0; i < m_ModelParent.transform.childCount; i++)
			{
				Destroy(m_ModelParent.transform.GetChild(i).gameObject);
			}
		}
		EventToUI.SendEvent("TEAMBOSS_COUNT_FINISH");
		m_ButtonRevive.SetActive(false);
	}

	void ClearTips()
	{
		m_LabelTips.text = string.Empty;
	}

	void CountDownTick()
	{
		if(notwarlefttime > 0)
		{
			if (m_TeamBossDesc != null)
			{
				// The thresholds are measured as time elapsed since the start. With KillMin
				// {60,120,300}, the label shows platinum while more than 240 s remain, gold while
				// more than 180 s remain, and silver after that.
				if (notwarlefttime > (m_TeamBossDesc.KillMin[2] - m_TeamBossDesc.KillMin[0]))
					m_LabelAward.text = "白金奖";
				else if (notwarlefttime > (m_TeamBossDesc.KillMin[2] - m_TeamBossDesc.KillMin[1]))
				{
					// The text check means each tip shows only once, on the tick the tier changes;
					// ClearTips removes it after 3 s.
					if (m_LabelAward.text != "黄金奖")
					{
						m_LabelTips.text = "抓紧时间，你们已经错过了白金奖励，不要让胜利的果实白白溜走！集中火力猛攻吧！";
						m_LabelAward.text = "黄金奖";
						Invoke("ClearTips",3f);
					}
				}
				else if (m_LabelAward.text != "白银奖")
				{
					m_LabelTips.text = "抓紧时间，你们已经错过了黄金奖励，不要让胜利的果实白白溜走！集中火力猛攻吧！";
					m_LabelAward.text = "白银奖";
					Invoke("ClearTips",3f);
				}
			
			}
			
			else
			{
				m_LabelAward.text = string.Empty;
			}
			
			
			notwarlefttime -- ;
			// This clamps the timer at zero, so a fractional start value cannot leave it negative.
			if(notwarlefttime < float.Epsilon)
				notwarlefttime = 0;
			
			// Despite its name, this holds seconds; after % 3600 it is split into MM:SS. For
			// example, 125 becomes "02:05".
			int restMinute = (int)notwarlefttime ;
			
			m_LabelTime.text = string.Empty;
			
			restMinute %= 3600;
			
			
			//设置分钟
			string strMinute = string.Empty;
			if(restMinute >= 60)
			{
				if(restMinute / 60 < 10)
				{
					strMinute = "0"+ (restMinute / 60).ToString();
				}
				else
				{
					int tempMinute = restMinute / 60;
					strMinute = tempMinute.ToString();
				}
				m_LabelTime.text = m_LabelTime.text + strMinute +":";
			}
			else
			{
				m_LabelTime.text = m_LabelTime.text + "00" +":";  //首先显示分钟
			}
			
			//获取当前剩余时间的 秒
			string strSeconds = string.Empty;
			if(restMinute % 60 < 10)
			{
				strSeconds = "0" + (restMinute%60).ToString();
			}
			else
			{
				strSeconds = (restMinute%60).ToString();
			}
			m_LabelTime.text = m_LabelTime.text + strSeconds;   //添加秒钟
		}
		else
		{
			// Once the timer reaches zero, the branch above is skipped and the award label stays
			// at its last tier.
			m_LabelTime.text = "00:00";
		}
	}
}
