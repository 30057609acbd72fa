/*
 * Shows the guild-war city map. Awake creates one CorpsCityItem per GuildFight CSV record at its
 * configured coordinates. It names each item's GameObject with the city ID and each level label's
 * GameObject with the required guild level, and later handlers parse those names back. OnEnable
 * resets the markers, registers five server-event handlers, requests base info and troop info, and
 * starts a one-second TipsShow timer; OnDisable removes the listeners and stops the timer. The
 * base-info reply marks the signed-up city, level requirements, the award button and the join
 * button, while the troop reply labels each city's occupant.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENNOTIA;
using Configs;

public class CorpsBattleMapUI : PanelBase
{
	UnityEngine.GameObject m_MapRoot;
	UIButton m_Button;
	private UILabel m_LabelButtonText;
	UIButton m_ButtonAward;
	UIButton m_ButtonReturn;
	GameObject m_BoxEffect;
	UILabel m_LabelCountDown;
	UISprite m_ButtonPoints;

	/// <summary>
	/// A standalone city item, separate from m_ItemList, that shows the city the guild is signed up
	/// for; GetBaseInfo fills or hides it.
	/// </summary>
	CorpsCityItem m_SignCorpsCityItem;

	private UILabel m_LabelTips;

	/// <summary>
	/// Holds one item per CSV record, in table order. Each item's GameObject name is its city ID,
	/// which GetBaseInfo, GetTroopsInfo and OnCityClick parse back.
	/// </summary>
	List<CorpsCityItem> m_ItemList = new List<CorpsCityItem>();

	void Awake()
	{
		m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
		m_MapRoot = FindComponentDeepSearch<UITexture>("Texture").gameObject;
		m_Button = FindComponentDeepSearch<UIButton>("Button");
		m_LabelButtonText = FindComponentDeepSearch<UILabel>("LabelButtonText");
		m_ButtonAward = FindComponentDeepSearch<UIButton>("ButtonAward");
		m_BoxEffect = FindComponentDeepSearch<Transform>("BoxEffect").gameObject;
		m_LabelCountDown = FindComponentDeepSearch<UILabel>("LabelCountDown");
		m_ButtonPoints = FindComponentDeepSearch<UISprite>("ButtonPoints");
		m_SignCorpsCityItem = FindComponentDeepSearch<CorpsCityItem>("SignCorpsCityItem");
		m_LabelTips = FindComponentDeepSearch<UILabel>("LabelTips");
		
		m_ItemList.Clear();
		CsvTable table = CsvMgr.Instance.loadFile("GuildFight");
		for (int j = 0; j < table.Count; ++ j)
		{
			GuildFight record = table.mList[j] as GuildFight;

			GameObject tmpObj = NGUITools.AddChild(m_MapRoot, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsCityItem", 0.0f) as GameObject);
			// The name is the only link from a map item back to its city record, and other
			// handlers parse it with uint.Parse and int.Parse.
			tmpObj.name = record.ID.ToString();
			UIEventListener.Get(tmpObj).onClick = OnCityClick;
			// X and Y come from the record and are local to the map texture the item is parented
			// to; Z is fixed at 1.
			tmpObj.transform.localPosition = new Vector3(record.Xaxis, record.Yaxis, 1f);
			CorpsCityItem script = tmpObj.GetComponent<CorpsCityItem>();
			m_ItemList.Add(script);
			script.m_SpriteCityIcon.spriteName = record.CityIcon;
			// Only the first prize entry is shown. If no item description is found, the icon and
			// quality keep their prefab defaults, but the count is still set.
			ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(record.PrizeID[0]);
			if (itemDesc != null)
			{
				ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteAwardIcon, itemDesc.itemIcon);
				script.m_SpriteAwardQuality.spriteName = itemDesc.itemQuality.ToString();
			}
			script.m_LabelAward.text = record.PrizeNum[0].ToString();
			script.m_LabelCorpsName.text = string.Empty;

			string color = ItemCommonFunc.GetItemColorString(12, record.CityLevel);
			script.m_LabelCityName.text = color + record.CityName;
			script.m_Effect.SetActive(false);
			// Storing the required level in the label object's name lets GetBaseInfo compare it
			// with the guild level without reloading the table.
			script.m_LabelCorpsLevel.name = record.CityLevel.ToString();
			script.m_LabelCorpsLevel.text = "需要军团" + record.CityLevel + "级";
		}
	}

	void Start ()
	{
		UIEventListener.Get(m_Button.gameObject).onClick = OnButtonClick;
		UIEventListener.Get(m_ButtonAward.gameObject).onClick = OnAwardClick;
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonPoints.gameObject).onClick = OnButtonPoints;
	}

	void OnButtonClick(GameObject obj)
	{
		MainPanelMgr.Instance.ShowDialog("CorpsBattleFightUI");
	}
	
	void OnAwardClick(GameObject obj)
	{
		// The award comes back through GE_MSG_GUILD_WAR_GET_AWARD, which onGetGuildWarAward
		// handles.
		RENNOTIA.NetLogicGame.Instance.sendTakeGuildWarAward();
	}

	void OnButtonPoints(GameObject obj)
	{
		MainPanelMgr.Instance.ShowDialog("CorpsBattlePointUI");
	}
	void onGetGuildWarAward(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		RENNOTIA.MsgData_sRetGetGuildWarPrizeResult msg = paramter.msgParameter as RENNOTIA.MsgData_sRetGetGuildWarPrizeResult;

		// Base info is requested again right after the award reply, so GetBaseInfo re-evaluates
		// the award button and box effect from the new prize flag.
		RENNOTIA.NetLogicGame.Instance.sendGuildWarBaseInfo();
		if (msg.items.Count < 1)
		{
			Tips.SetTipsText("没有获得奖励", "onGetGuildWarAward");
			return;
		}

		// Each reward is copied into a new list for the popup. Item ids 2 and 1 are also logged as
		// yuanbao and gold gains, together with the role's current balance; any other id only
		// reaches the popup.
		List<RENNOTIA.MsgData_sAwardItem> itemList = new List<MsgData_sAwardItem>();
		for (int i = 0; i < msg.items.Count; ++ i)
		{
			RENNOTIA.MsgData_sAwardItem tmpItem = new MsgData_sAwardItem();
			tmpItem.itemid = msg.items[i].itemid;
			tmpItem.itemcnt = msg.items[i].itemcnt;
			itemList.Add(tmpItem);

			if (tmpItem.itemid == 2)
			{
				DataAnalyser.instance.Coin_Get("军团战奖励", DataEvent.DE_YUANBAO, tmpItem.itemcnt, 0.0f, MainRole.Instance.yuanbao);
			}
			else if (tmpItem.itemid == 1)
			{
				DataAnalyser.instance.Coin_Get("军团战奖励", DataEvent.DE_GOLD, tmpItem.itemcnt, 0.0f, MainRole.Instance.money);
			}
		}

		GetItemTips.SetTipsItem(itemList, "获得奖励");
	}

	void OnEnable()
	{
		CorpsBattleMgr.GetNextBattleTimeSeconds();

		// The join button, the award button and the tip label start hidden each time. GetBaseInfo,
		// GetCitySignUpList and TipsShow turn them on when the data and the war state allow it.
		m_Button.gameObject.SetActive(false);
		m_ButtonAward.gameObject.SetActive(false);
		m_LabelTips.gameObject.SetActive(false);

		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, GetBaseInfo);
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_TROOPS_INFO, GetTroopsInfo);
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_CLOSE, onGuildWarClose);
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_GET_AWARD, onGetGuildWarAward);
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);

		for (int i = 0; i < m_ItemList.Count; ++i)
		{
			// All city markers are cleared before the replies arrive, so markers from a previous
			// opening are not shown.
			m_ItemList[i].m_SpriteSign.gameObject.SetActive(false);
			m_ItemList[i].m_LabelCorpsLevel.gameObject.SetActive(false);
			m_ItemList[i].m_SpriteSelftCapture.gameObject.SetActive(false);
		}

		m_SignCorpsCityItem.gameObject.SetActive(false);

		// The listeners above are registered before these requests go out, so the replies handled
		// by GetBaseInfo and GetTroopsInfo find their handlers in place.
		RENNOTIA.NetLogicGame.Instance.sendGuildWarBaseInfo();
		RENNOTIA.NetLogicGame.Instance.sendRequestCityTroopsInfo();

		// Cancelling first keeps a single repeating TipsShow. The first call comes one second
		// after enabling, and later calls follow every second.
		CancelInvoke("TipsShow");
		InvokeRepeating("TipsShow", 1f, 1f);
	}
	
	void OnDisable()
	{
		CancelInvoke("TipsShow");

		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, GetBaseInfo);
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_TROOPS_INFO, GetTroopsInfo);
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_CLOSE, onGuildWarClose);
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_GET_AWARD, onGetGuildWarAward);
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);
	}

	void onGuildWarClose(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		// On war close, base info and troop info are requested again, the fight dialog is hidden,
		// and the result dialog is filled from the closing message.
		RENNOTIA.NetLogicGame.Instance.sendGuildWarBaseInfo();
		RENNOTIA.NetLogicGame.Instance.sendRequestCityTroopsInfo();
		RENNOTIA.MsgData_sGuildWarClosingAccount close = paramter.msgParameter as RENNOTIA.MsgData_sGuildWarClosingAccount;
		MainPanelMgr.Instance.HideDialog("CorpsBattleFightUI");

		GuildWarCloseUI ui = MainPanelMgr.Instance.ShowDialog("GuildWarCloseUI") as GuildWarCloseUI;
		ui.m_LabelSelfName.text = "军团: " + GuildDataMgr.Instance.GuildInfo.guildname;
		ui.m_LabelSelfStars.text = "积分: " + close.selfstar;
		ui.m_LabelOtherName.text = "军团: " + close.tarname;
		ui.m_LabelOtherStars.text = "积分: " + close.tarstar;
		// A result of 0 shows the win effect and hides the tag sprite; any other value does the
		// opposite.
		if (close.result == 0)
		{
			ui.m_SpriteTag.gameObject.SetActive(false);
			ui.m_WinEffect.SetActive(true);
		}
		else
		{
			ui.m_SpriteTag.gameObject.SetActive(true);
			ui.m_WinEffect.SetActive(false);
		}
	}

	void GetBaseInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		// Both buttons are reset on every reply, so a button shown by an earlier reply stays
		// hidden unless this reply turns it on again.
		m_Button.gameObject.SetActive(false);
		m_ButtonAward.gameObject.SetActive(false);

		RENNOTIA.MsgData_sRetGuildWarBaseInfo baseInfo = paramter.msgParameter as RENNOTIA.MsgData_sRetGuildWarBaseInfo;
		
		for (int i = 0; i < m_ItemList.Count; ++ i)
		{
			// baseInfo.state is compared with each city ID, so only the city whose ID equals state
			// gets the sign marker. A state matching no city marks none.
			if (uint.Parse(m_ItemList[i].gameObject.name) == baseInfo.state)
			{
				m_ItemList[i].m_SpriteSign.gameObject.SetActive(true);
			}
			else
			{
				m_ItemList[i].m_SpriteSign.gameObject.SetActive(false);
			}
		}

		// 报名城池
		GuildFight cityRecord = CsvLoader.GetRecordGuildFight((int)baseInfo.state);
		// The same state value selects the CSV record for the sign item. If no record matches, for
		// example when state is 0, the sign item is hidden.
		if (cityRecord != null)
		{
			m_SignCorpsCityItem.gameObject.SetActive(true);
			m_SignCorpsCityItem.m_SpriteAwardQuality.gameObject.SetActive(false);
			m_SignCorpsCityItem.m_LabelCorpsName.gameObject.SetActive(false);
			m_SignCorpsCityItem.m_Effect.gameObject.SetActive(false);
			m_SignCorpsCityItem.m_LabelCorpsLevel.gameObject.SetActive(false);
			m_SignCorpsCityItem.m_SpriteSelftCapture.gameObject.SetActive(false);
			m_SignCorpsCityItem.m_SpriteCityIcon.spriteName = cityRecord.CityIcon;
			m_SignCorpsCityItem.m_LabelCityName.text = string.Empty;
			
			string color = ItemCommonFunc.GetItemColorString(12, cityRecord.CityLevel);
			m_SignCorpsCityItem.m_LabelCityName.text = color + cityRecord.CityName;
		}
		else
		{
			m_SignCorpsCityItem.gameObject.SetActive(false);
		}

		// 城池军团等级满足
		int level = 0;
		if (GuildDataMgr.Instance.GuildInfo != null)
		{
			level = GuildDataMgr.Instance.GuildInfo.level;
		}
		for (int i = 0; i < m_ItemList.Count; ++ i)
		{
			// A requirement label is shown only when the required level exceeds the guild's level.
			// For example, a required level of 3 is shown for a level 2 guild and hidden for a
			// level 3 guild.
			if (int.Parse(m_ItemList[i].m_LabelCorpsLevel.name) > level)
			{
				m_ItemList[i].m_LabelCorpsLevel.gameObject.SetActive(true);
			}
			else
			{
				m_ItemList[i].m_LabelCorpsLevel.gameObject.SetActive(false);
			}
		}

		// The award button is shown only when the id list is non-empty. A prize value of 0 means
		// claimable and lights the box; any other value hides the button and the box again.
		if (baseInfo.id.Count > 0)
		{
			m_ButtonAward.gameObject.SetActive(true);
			
			if (baseInfo.prize == 0)
			{
				m_BoxEffect.SetActive(true);
				m_LabelCountDown.text = "当前可领取奖励";
			}
			else
			{
				m_ButtonAward.gameObject.SetActive(false);
				m_BoxEffect.SetActive(false);
			}
		}
		
		// The join button needs a signed-up state above 0 and the BATTLE slot. A pending challenge
		// result closes all dialogs, reopens the fight dialog, and is then cleared so this happens
		// once.
		if (baseInfo.state > 0 && CorpsBattleMgr.GetGuildBattleState() == CorpsBattleMgr.GUILDSBATTLE_SLOT.BATTLE)
		{
			m_Button.gameObject.SetActive(true);
			m_LabelButtonText.text = "加入战斗";
			if (CorpsBattleMgr.Instance.GuildWarChallengeResult != null)
			{
				MainPanelMgr.Instance.HideAllDialog();
				MainPanelMgr.Instance.ShowDialog("CorpsBattleFightUI");
				CorpsBattleMgr.Instance.ClearResult();
			}
		}

		// Entry info is requested for the first id in the list only.
		if (baseInfo.id.Count > 0)
		{
			RENNOTIA.NetLogicGame.Instance.sendRequestCityEnteredInfo((int)baseInfo.id[0]);
		}
	}

	void GetCitySignUpList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		// The check uses the base info cached in CorpsBattleMgr rather than this event. The early
		// return keeps the id[0] read below in range.
		if (CorpsBattleMgr.Instance.BaseInfo.id.Count < 1)
		{
			return;
		}
		RENNOTIA.MsgData_sRetGuildWarSignUpList signUpList = paramter.msgParameter as RENNOTIA.MsgData_sRetGuildWarSignUpList;
		// The join button is shown only when the list is for the guild's first id, has at least
		// one entry, and the slot is BATTLE. Unlike GetBaseInfo, the fight dialog opens here
		// without closing the other dialogs.
		if (CorpsBattleMgr.Instance.BaseInfo.id[0] == signUpList.id && signUpList.info.Count > 0
		    && CorpsBattleMgr.GetGuildBattleState() == CorpsBattleMgr.GUILDSBATTLE_SLOT.BATTLE)
		{
			m_Button.gameObject.SetActive(true);
			m_LabelButtonText.text = "加入战斗";
			if (CorpsBattleMgr.Instance.GuildWarChallengeResult != null)
			{
				MainPanelMgr.Instance.ShowDialog("CorpsBattleFightUI");
				CorpsBattleMgr.Instance.ClearResult();
			}
		}
	}

	void GetTroopsInfo(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		// The name stays empty when there is no guild, and the non-empty check below stops an
		// empty occupant name from matching it.
		string guildName = string.Empty;
		if (GuildDataMgr.Instance.GuildInfo != null)
		{
			guildName = GuildDataMgr.Instance.GuildInfo.guildname;
		}
		for (int i = 0; i < m_ItemList.Count; ++ i)
		{
			// Each city starts with its name label visible and the self-capture sprite hidden;
			// entries in GuildTroopsDict then override that.
			int cityID = int.Parse(m_ItemList[i].gameObject.name);
			m_ItemList[i].m_LabelCorpsName.gameObject.SetActive(true);
			m_ItemList[i].m_SpriteSelftCapture.gameObject.SetActive(false);
			if (CorpsBattleMgr.Instance.GuildTroopsDict.ContainsKey(cityID))
			{
				RENNOTIA.MsgData_stGuildTroopsInfoItem troopItem = CorpsBattleMgr.Instance.GuildTroopsDict[cityID];
				// A positive id means a guild holds the city. If that guild is the player's own,
				// the self-capture sprite replaces the name label.
				if (troopItem.id > 0)
				{
					m_ItemList[i].m_LabelCorpsName.text = "[00CD12]" + troopItem.guildname + "[AECCFF]军团占领";

					if (troopItem.guildname != string.Empty && troopItem.guildname == guildName)
					{
						m_ItemList[i].m_LabelCorpsName.gameObject.SetActive(false);
						m_ItemList[i].m_SpriteSelftCapture.gameObject.SetActive(true);
					}
				}
				else
				{
					m_ItemList[i].m_LabelCorpsName.text = "[AECCFF]未被占领";
				}

				// A state of 1 turns the city's effect on. Cities missing from the dictionary keep
				// whatever effect state they already had.
				if (troopItem.state == 1)
				{
					m_ItemList[i].m_Effect.SetActive(true);
				}
				else
				{
					m_ItemList[i].m_Effect.SetActive(false);
				}
			}
			else
			{
				m_ItemList[i].m_LabelCorpsName.text = "[AECCFF]未被占领";
			}
		}
	}

	void OnCityClick(GameObject obj)
	{
		// The clicked item's name is the city ID passed to the entered-guilds dialog.
		CorpsBattleEnteredUI ui = MainPanelMgr.Instance.ShowDialog("CorpsBattleEnteredUI") as CorpsBattleEnteredUI;
		ui.InitData(int.Parse(obj.name));
	}

	/// <summary>
	/// Remaining countdown in seconds; each CountDownTick call takes one off.
	/// </summary>
	public float notwarlefttime;

	/// <summary>
	/// Formats the remaining time after the decrement as optional days, then hours, minutes and
	/// seconds. Example: 90061 becomes 90060, which is 1 day with 3660 left, giving "1天1:01:00"
	/// after the prefix; hours are not zero-padded.
	/// </summary>
	void CountDownTick()
	{
		if (notwarlefttime > 0)
		{
			notwarlefttime--;
			
			// A fractional value that drops to or below zero is clamped to 0, so the label never
			// shows a negative time.
			if (notwarlefttime < Mathf.Epsilon)
			{
				notwarlefttime = 0;
			}
			
			int total = (int)notwarlefttime;
			
			m_LabelCountDown.text = "领取倒计时:";
			string d = string.Empty;
			if (total >= 3600 * 24)
			{
				int day = total / (3600 * 24);
				d = day.ToString();
				m_LabelCountDown.text += d + "天";
			}
			
			total = total % (3600 * 24);
			string h = string.Empty;
			if (total >= 3600)
			{
				int hour = total / 3600;
				h = hour.ToString();
				m_LabelCountDown.text += h + ":";
			}
			else
			{
				m_LabelCountDown.text += "00:";
			}
			
			
			total = total % 3600;
			string m = string.Empty;
			if (total >= 60)
			{
				if (total / 60 < 10)
				{
					m = "0" + (total / 60).ToString();
				}
				else
				{
					int minute = total / 60;
					m = minute.ToString();
				}
				m_LabelCountDown.text += m + ":";
			}
			else if (m_LabelCountDown.text != string.Empty)
			{
				m_LabelCountDown.text += "00:";
			}
			
			string s = string.Empty;
			if (total % 60 < 10)
			{
				s = "0" + (total % 60).ToString();
			}
			else
			{
				s = (total % 60).ToString();
			}
			m_LabelCountDown.text += s;
		}
		else
		{
			// Once the countdown is over, the box effect is turned on and the label shows the
			// claimable text.
			if (m_BoxEffect.activeInHierarchy == false)
				m_BoxEffect.SetActive(true);
			m_LabelCountDown.text = "当前可领取奖励";
		}
	}

	/// <summary>
	/// Shows how long the current war phase has left. It uses the server's time of day and activity
	/// records 20 (war) and 21 (war sign-up).
	/// </summary>
	private void TipsShow()
	{
		float result = 0f;
		//军团战
		Configs.Activity configNow = CsvLoader.GetRecordActivity(20);		
		//军团战报名
		Configs.Activity configNow2 = CsvLoader.GetRecordActivity(21);		
		
		DateTime time = MainRole.Instance.GetServerCurTime();
		int timed = (int)time.TimeOfDay.TotalSeconds;		
		// Start and end are in seconds after midnight, taken from the first start and close
		// entries of record 21. For example, 20:30 gives 73800.
		int timeStart = configNow2.startHour[0] * 3600 + configNow2.startMin[0] * 60;
		int timeEnd = configNow2.closeHour[0] * 3600 + configNow2.closeMin[0] * 60;

		string str = string.Empty;
		CorpsBattleMgr.GUILDSBATTLE_SLOT state = CorpsBattleMgr.GetGuildBattleState();
		// The tip label is hidden in the REST slot and shown in every other slot.
		m_LabelTips.gameObject.SetActive(state != CorpsBattleMgr.GUILDSBATTLE_SLOT.REST);
		switch (state)
		{
		case CorpsBattleMgr.GUILDSBATTLE_SLOT.GUILD_SIGN:
			str = "后军团战报名结束";
			// The week index is tomorrow, since Sunday is 0 and Saturday wraps to 0. If the war
			// runs tomorrow, sign-up ends at tomorrow's midnight, otherwise at tonight's. At
			// 10:00, that gives 136800 or 50400 seconds.
			if (configNow.week[(((int)time.DayOfWeek) + 1) % 7] == 1)
			{
				result = 172800 - timed;
			}
			else
			{
				result = 86400 - timed;
			}
			break;
		case CorpsBattleMgr.GUILDSBATTLE_SLOT.MEMBER_SIGN:
			str = "后军团战开始";
			result = timeStart - timed;
			break;
		case CorpsBattleMgr.GUILDSBATTLE_SLOT.BATTLE:
			str = "后军团战结束";
			result = timeEnd - timed;
			break;
		}

		// Any other slot leaves result at 0, so the label text is not updated on that tick.
		int totalTime = (int)result;
		if (totalTime > 0)
		{
			string day = string.Empty;
			string hour = string.Empty;
			string minute = string.Empty;
			string second = string.Empty;
			// The strict comparisons move exact boundaries down one unit. For example, exactly
			// 86400 shows as "24小时" and exactly 60 shows as "60秒".
			if (totalTime > 86400)
			{
				day = (totalTime / 86400).ToString() + "天";
				totalTime = totalTime % 86400;
			}
			if (totalTime > 3600)
			{
				hour = (totalTime / 3600).ToString() + "小时";
				totalTime = totalTime % 3600;
			}
			if (totalTime > 60)
			{
				minute = (totalTime / 60).ToString() + "分钟";
				totalTime = totalTime % 60;
			}
			if (totalTime > 0)
			{
				second = totalTime.ToString() + "秒";
			}
			// Uses NGUI colour tags: the time parts are green and the phase text that follows is
			// yellow.
			m_LabelTips.text = string.Format("[00cd12]{0}{1}{2}{3}[ffd668]{4}", day, hour, minute, second, str);
		}
	}
	
	public override string getPanelName()
	{
		return "军团战";
	}

	/// <summary>
	/// Set by DelayShowTopBar; OnReturnPrePanel plays its leave animation only when it is set.
	/// </summary>
	private CommonTopBar m_CommonTopBar;
	private void DelayShowTopBar() {
		m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;	
	}
	
	public override void OnReturnPrePanel(bool hasEffect)
	{
		if (m_CommonTopBar != null)
		{
			m_CommonTopBar.playLeaveAnimation();
		}
		// The return waits PanelMainUI.ANIM_TIME so the top bar's leave animation can play before
		// the panel changes.
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);		
	}

	void DelayReturn() {
		// Falls back to the guild panel when ReturnPrePanel reports there is no previous panel.
		if (!MainPanelMgr.Instance.ReturnPrePanel())
		{
			MainPanelMgr.Instance.ShowPanel("GuildPanel");
		}
	}

	void OnReturnClick(GameObject obj)
	{
		// The return button goes straight to the guild panel, without the delayed previous-panel
		// path.
		MainPanelMgr.Instance.ShowPanel("GuildPanel");
	}
}
