/*
 * Drives the friends dialog, which has three tabbed lists: current friends, recommended players
 * and incoming friend requests. Each list is backed by a pool of item objects named with the actor
 * id, so a refresh reuses a pooled item by its name and creates a new one only when none matches.
 * Opening plays a scale tween whose completion selects the first tab, and every tab click re-runs
 * the Updating coroutine, which rebuilds all three lists from FriendMgr and waits for each actor's
 * view data. Game events registered in OnEnable are removed in OnDisable, and button clicks send
 * network requests through NetLogicGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class FriendUI : PanelBase
{
	public UIButton m_ButtonReturn;

	/// <summary>
	/// The GameObject names of these toggles must parse as integers, because OnToggleClick uses the
	/// parsed name as an index into m_BottomBars.
	/// </summary>
	public UIToggle[] m_Toggles;

	public GameObject[] m_ToggleHints;

	/// <summary>
	/// The order is fixed: index 0 holds friends, 1 holds recommendations and 2 holds requests.
	/// </summary>
	public UIGrid[] m_Grids;

	public GameObject[] m_BottomBars;

	public GameObject m_SmallBG;

	public UILabel m_LabelGetTimes;

	public UIButton m_ButtonAdd;

	public UIButton m_ButtonSend;

	public UIButton m_ButtonGet;

	public UIButton m_ButtonChangeBatch;

	public UILabel m_LabelChangeBatchTimes;

	public UILabel m_LabelFriendNumber;

	public UILabel m_LabelJingLiNumber;

	public UIButton m_ButtonRefuse;

	/// <summary>
	/// Last known huoli value, kept so a property update can report only the gain since the
	/// previous one.
	/// </summary>
	private int m_JingLi;

	/// <summary>
	/// Pooled items are named with the actor id and are never destroyed; a refresh hides them all
	/// and reactivates those still listed.
	/// </summary>
	private List<GameObject> m_FriendItemPool = new List<GameObject>();

	private List<GameObject> m_RecommendItemPool = new List<GameObject>();

	private List<GameObject> m_RequestItemPool = new List<GameObject>();

	/// <summary>
	/// Handles the server event that an add-friend request failed.
	/// </summary>
	private void onAddFriendFail(GameEvent ge, EventParameter parameter)
	{
		CoreEntry.gAudioMgr.PlayUISound(300003, null);
		Tips.SetTipsText("此玩家不存在", "onAddFriendFail");
	}

	/// <summary>
	/// Reports only increases. For example, with m_JingLi 10 and huoli 15, it shows a +5 tip and
	/// logs 5 with a total of 15. A drop shows nothing but still updates the stored value.
	/// </summary>
	private void onMainRoleProperty(GameEvent ge, EventParameter parameter)
	{
		if (m_JingLi < MainRole.Instance.huoli)
		{
			Tips.SetTipsText("精力 + " + (MainRole.Instance.huoli - m_JingLi), "onMainRoleProperty");
			DataAnalyser.instance.Coin_Get("好友赠送", DataEvent.DE_JINLI, MainRole.Instance.huoli - m_JingLi, 0f, MainRole.Instance.huoli);
		}
		m_JingLi = MainRole.Instance.huoli;
	}

	private void Start()
	{
		// Handlers are bound once here, while event listeners are added and removed on every
		// enable and disable.
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonChangeBatch.gameObject).onClick = OnChangeBatchClick;
		UIEventListener.Get(m_ButtonAdd.gameObject).onClick = OnAddClick;
		UIEventListener.Get(m_ButtonSend.gameObject).onClick = OnSendToAllClick;
		UIEventListener.Get(m_ButtonGet.gameObject).onClick = OnGetAllClick;
		UIEventListener.Get(m_ButtonRefuse.gameObject).onClick = OnRefuseClick;
		for (int i = 0; i < m_Toggles.Length; i++)
		{
			UIEventListener.Get(m_Toggles[i].gameObject).onClick = OnToggleClick;
		}
	}

	private void OnEnable()
	{
		// Snapshotting the value here means a gain is measured only from the moment the dialog
		// opened.
		m_JingLi = MainRole.Instance.huoli;
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_ADD, onReqAddFriend);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_ADD_FAIL, onAddFriendFail);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_ADDASK, onGetAddAsk);
		// OnShowFinishParam runs when the tween completes, and it loads the first tab.
		StartTweenScaleShow(m_SmallBG, OnShowFinishParam);
		// Restores the change-batch button, because OnDisable cancels the pending ResetButtonState
		// and could leave the button dimmed.
		m_ButtonChangeBatch.GetComponent<BoxCollider>().enabled = true;
		m_ButtonChangeBatch.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		// The labels stay empty until Updating fills them in.
		m_LabelFriendNumber.text = string.Empty;
		m_LabelJingLiNumber.text = string.Empty;
	}

	private void onReqAddFriend(GameEvent ge, EventParameter parameter)
	{
		// The event is ignored while the change-batch button is not active in the hierarchy.
		if (!m_ButtonChangeBatch.gameObject.activeInHierarchy)
		{
			return;
		}
		MsgData_sAddFriend msgData_sAddFriend = parameter.msgParameter as MsgData_sAddFriend;
		CoreEntry.gAudioMgr.PlayUISound(300002, null);
		// Hides the recommended item whose name matches the added actor, then repositions grid 1
		// so the gap closes.
		for (int i = 0; i < m_RecommendItemPool.Count; i++)
		{
			if (m_RecommendItemPool[i].name == msgData_sAddFriend.actorid.ToString())
			{
				m_RecommendItemPool[i].SetActive(false);
			}
		}
		m_Grids[1].Reposition();
	}

	private void OnShowFinishParam(GameObject obj)
	{
		OnShowFinish();
	}

	private void OnShowFinish()
	{
		OnToggleClick(m_Toggles[0].gameObject);
	}

	private void OnReturnClick(GameObject obj)
	{
		StartTweenScaleHide(m_SmallBG, OnHideFinishParam);
	}

	private void OnHideFinishParam(GameObject obj)
	{
		OnHideFinish();
	}

	private void OnHideFinish()
	{
		MainPanelMgr.Instance.HideDialog("FriendUI", true);
	}

	private void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FRIEND_ADD, onReqAddFriend);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FRIEND_ADD_FAIL, onAddFriendFail);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FRIEND_ADDASK, onGetAddAsk);
		CancelInvoke("ResetButtonState");
	}

	private void onGetAddAsk(GameEvent ge, EventParameter parameter)
	{
		// An actorid of 0 in the reply marks the case where the other side's friend list is full;
		// other values show nothing here.
		MsgData_sAddFriendAsk msgData_sAddFriendAsk = parameter.msgParameter as MsgData_sAddFriendAsk;
		if (msgData_sAddFriendAsk.actorid == 0)
		{
			Tips.SetTipsText("对方好友已满", "onGetAddAsk");
		}
	}

	/// <summary>
	/// Lets outside code refresh the dialog by replaying the click of the first toggle whose value
	/// is set.
	/// </summary>
	public void UpdatingByCall()
	{
		for (int i = 0; i < m_Toggles.Length; i++)
		{
			if (m_Toggles[i].value)
			{
				OnToggleClick(m_Toggles[i].gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// Loads the item prefab and adds it to the grid, then fills the same fields as UpdateItem plus
	/// the VIP label, which UpdateItem leaves unchanged.
	/// </summary>
	private FriendItem AddItemToGrid(GameObject grid, MsgData_sActorViewActorData viewData)
	{
		GameObject itemObject = NGUITools.AddChild(grid, CoreEntry.gResLoader.Load("UI/Prefabs/Mail/FriendItem", typeof(GameObject), 0f, string.Empty) as GameObject);
		FriendItem friendItem = itemObject.GetComponent<FriendItem>();
		if (viewData.sex == 0)
		{
			friendItem.m_SpriteIcon.spriteName = "ZY_tx2";
		}
		else
		{
			friendItem.m_SpriteIcon.spriteName = "ZY_tx1";
		}
		friendItem.m_LabelLevel.text = "LV " + viewData.level;
		friendItem.m_LabelName.text = viewData.actorname;
		friendItem.m_LabelPower.text = "战力:" + viewData.attackpower;
		if (viewData.guildname == string.Empty)
		{
			friendItem.m_LabelArmyGroup.text = "未加入军团";
		}
		else
		{
			friendItem.m_LabelArmyGroup.text = "军团:" + viewData.guildname;
		}
		friendItem.m_LabelVip.text = "VIP" + viewData.viplevel;
		return friendItem;
	}

	private void UpdateItem(FriendItem script, MsgData_sActorViewActorData viewData)
	{
		if (viewData.sex == 0)
		{
			script.m_SpriteIcon.spriteName = "ZY_tx2";
		}
		else
		{
			script.m_SpriteIcon.spriteName = "ZY_tx1";
		}
		script.m_LabelLevel.text = "LV " + viewData.level;
		script.m_LabelName.text = viewData.actorname;
		script.m_LabelPower.text = "战力:" + viewData.attackpower;
		if (viewData.guildname == string.Empty)
		{
			script.m_LabelArmyGroup.text = "未加入军团";
		}
		else
		{
			script.m_LabelArmyGroup.text = "军团:" + viewData.guildname;
		}
	}

	private void OnToggleClick(GameObject obj)
	{
		// Throws if the name is not an integer. Only the bottom bar with the matching index is
		// shown.
		int tabIndex = int.Parse(obj.name);
		for (int i = 0; i < m_BottomBars.Length; i++)
		{
			if (i == tabIndex)
			{
				m_BottomBars[i].SetActive(true);
			}
			else
			{
				m_BottomBars[i].SetActive(false);
			}
		}
		// Every click starts a new coroutine, and one that is already running keeps going.
		StartCoroutine(Updating());
	}

	/// <summary>
	/// Rebuilds all three lists, whatever tab is selected. For each listed actor it polls every 0.1
	/// s until FriendMgr.ViewDict holds that actor's view data, and it stops entirely if the dialog
	/// becomes inactive while waiting, leaving later lists unrefreshed.
	/// </summary>
	private IEnumerator Updating()
	{
		FriendItem script = new FriendItem();
		for (int j = 0; j < m_FriendItemPool.Count; j++)
		{
			m_FriendItemPool[j].SetActive(false);
		}
		for (int i = 0; i < FriendMgr.Instance.FriendList.items.Count; i++)
		{
			MsgData_stFriendItem ft = FriendMgr.Instance.FriendList.items[i];
			while (!FriendMgr.Instance.ViewDict.ContainsKey(ft.actorid))
			{
				if (!base.gameObject.activeInHierarchy)
				{
					yield break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			MsgData_sActorViewActorData viewData = FriendMgr.Instance.ViewDict[ft.actorid];
			bool found = false;
			// The search does not break, so if two pooled items had the same name, the last one
			// would be the one configured below.
			for (int j2 = 0; j2 < m_FriendItemPool.Count; j2++)
			{
				if (m_FriendItemPool[j2].name == ft.actorid.ToString())
				{
					m_FriendItemPool[j2].SetActive(true);
					script = m_FriendItemPool[j2].GetComponent<FriendItem>();
					UpdateItem(script, viewData);
					found = true;
				}
			}
			if (!found)
			{
				script = AddItemToGrid(m_Grids[0].gameObject, viewData);
				script.gameObject.name = ft.actorid.ToString();
				m_FriendItemPool.Add(script.gameObject);
				// The head sprite is renamed to the actor id, so that OnHeadClick can look the
				// actor up from the clicked object.
				UIEventListener.Get(script.m_SpriteIcon.gameObject).onClick = OnHeadClick;
				script.m_SpriteIcon.gameObject.name = ft.actorid.ToString();
			}
			if (ft.online == 1)
			{
				script.m_LabelState.text = "[AECCFF]在线";
			}
			else
			{
				DateTime systemCurTime = MainRole.Instance.GetServerCurTime();
				DateTime now = DateTime.Now;
				// logouttime is taken as seconds and added to the base moment parsed from the
				// string produced by this format.
				DateTime dateTime = DateTime.Parse(now.ToString("2010-01-01 00:00:00")).AddSeconds(ft.logouttime);
				TimeSpan timeSpan = systemCurTime.Subtract(dateTime);
				// The largest unit above 1 wins, and its value is truncated. For example, 90000 s
				// (1.04 days) shows 1 day, 5000 s (1.39 hours) shows 1 hour, and 30 s falls
				// through to the final text.
				if (timeSpan.TotalDays > 1.0)
				{
					script.m_LabelState.text = "[6983B0]" + (int)timeSpan.TotalDays + "天";
				}
				else if (timeSpan.TotalHours > 1.0)
				{
					script.m_LabelState.text = "[6983B0]" + (int)timeSpan.TotalHours + "小时";
				}
				else if (timeSpan.TotalMinutes > 1.0)
				{
					script.m_LabelState.text = "[6983B0]" + (int)timeSpan.TotalMinutes + "分钟";
				}
				else
				{
					script.m_LabelState.text = "[6983B0]刚刚";
				}
			}
			// Only one of the three controls stays visible: pick when a present is waiting and
			// daily pick counts remain, send when sending is allowed, and the sent marker
			// otherwise.
			script.m_ButtonGet.gameObject.SetActive(false);
			script.m_ButtonSend.gameObject.SetActive(false);
			script.m_SpriteSent.gameObject.SetActive(false);
			if (ft.canpickpresent == 1 && FriendMgr.Instance.FriendList.counts > 0)
			{
				script.m_ButtonGet.gameObject.SetActive(true);
				script.m_ButtonGet.gameObject.name = ft.actorid.ToString();
				UIEventListener.Get(script.m_ButtonGet.gameObject).onClick = OnPickClick;
			}
			else if (ft.cansendpresent == 1)
			{
				script.m_ButtonSend.gameObject.SetActive(true);
				script.m_ButtonSend.gameObject.name = ft.actorid.ToString();
				UIEventListener.Get(script.m_ButtonSend.gameObject).onClick = OnPresentClick;
			}
			else
			{
				script.m_SpriteSent.gameObject.SetActive(true);
			}
		}
		for (int j3 = 0; j3 < m_RecommendItemPool.Count; j3++)
		{
			m_RecommendItemPool[j3].SetActive(false);
		}
		for (int i = 0; i < FriendMgr.Instance.RecommendList.items.Count; i++)
		{
			MsgData_stFriendRecommendItem ft2 = FriendMgr.Instance.RecommendList.items[i];
			while (!FriendMgr.Instance.ViewDict.ContainsKey(ft2.actorid))
			{
				if (!base.gameObject.activeInHierarchy)
				{
					yield break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			MsgData_sActorViewActorData viewData2 = FriendMgr.Instance.ViewDict[ft2.actorid];
			bool found = false;
			for (int j2 = 0; j2 < m_RecommendItemPool.Count; j2++)
			{
				if (m_RecommendItemPool[j2].name == ft2.actorid.ToString())
				{
					m_RecommendItemPool[j2].SetActive(true);
					script = m_RecommendItemPool[j2].GetComponent<FriendItem>();
					UpdateItem(script, viewData2);
					found = true;
				}
			}
			if (!found)
			{
				script = AddItemToGrid(m_Grids[1].gameObject, viewData2);
				script.gameObject.name = ft2.actorid.ToString();
				m_RecommendItemPool.Add(script.gameObject);
				// The state text and the add button are set only when an item is created, so a
				// reused item keeps them as they were.
				script.m_LabelState.text = string.Empty;
				script.m_ButtonAdd.gameObject.SetActive(true);
				script.m_ButtonAdd.gameObject.name = ft2.actorid.ToString();
				UIEventListener.Get(script.m_ButtonAdd.gameObject).onClick = OnItemAddClick;
			}
		}
		for (int j4 = 0; j4 < m_RequestItemPool.Count; j4++)
		{
			m_RequestItemPool[j4].SetActive(false);
		}
		for (int i = 0; i < FriendMgr.Instance.FriendList.ivts.Count; i++)
		{
			MsgData_stFriendItem ft3 = FriendMgr.Instance.FriendList.ivts[i];
			while (!FriendMgr.Instance.ViewDict.ContainsKey(ft3.actorid))
			{
				if (!base.gameObject.activeInHierarchy)
				{
					yield break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			MsgData_sActorViewActorData viewData3 = FriendMgr.Instance.ViewDict[ft3.actorid];
			bool found = false;
			for (int j2 = 0; j2 < m_RequestItemPool.Count; j2++)
			{
				if (m_RequestItemPool[j2].name == ft3.actorid.ToString())
				{
					m_RequestItemPool[j2].SetActive(true);
					script = m_RequestItemPool[j2].GetComponent<FriendItem>();
					UpdateItem(script, viewData3);
					found = true;
				}
			}
			if (!found)
			{
				script = AddItemToGrid(m_Grids[2].gameObject, viewData3);
				script.gameObject.name = ft3.actorid.ToString();
				m_RequestItemPool.Add(script.gameObject);
				// The agree button is set up only at creation, but the online state below is
				// refreshed on each pass.
				script.m_ButtonAgree.gameObject.SetActive(true);
				script.m_ButtonAgree.gameObject.name = ft3.actorid.ToString();
				UIEventListener.Get(script.m_ButtonAgree.gameObject).onClick = OnAgreeClick;
			}
			if (ft3.online == 1)
			{
				script.m_LabelState.text = "[AECCFF]在线";
			}
			else
			{
				script.m_LabelState.text = "[6983B0]离线";
			}
		}
		for (int i = 0; i < m_Grids.Length; i++)
		{
			m_Grids[i].Reposition();
		}
		// The friend cap of 30 shown here matches the checks in OnItemAddClick and OnAddClick.
		m_LabelFriendNumber.text = "[AECCFF]好友数量:[86FF30]" + FriendMgr.Instance.FriendList.items.Count + "/30";
		m_LabelJingLiNumber.text = "[AECCFF]剩余精力领取次数:[86FF30]" + FriendMgr.Instance.FriendList.counts;
		// The request-tab hint shows only when requests are pending and there is still room for
		// another friend.
		if (FriendMgr.Instance.FriendList.items.Count < 30 && FriendMgr.Instance.FriendList.ivts.Count > 0)
		{
			m_ToggleHints[2].SetActive(true);
		}
		else
		{
			m_ToggleHints[2].SetActive(false);
		}
	}

	private void OnAgreeClick(GameObject obj)
	{
		// The second argument is 0 for accepting, while OnRefuseClick sends 1 for every request.
		NetLogicGame.Instance.sendReqAddFriendAsk(uint.Parse(obj.name), 0);
	}

	private void OnPresentClick(GameObject obj)
	{
		uint uId = uint.Parse(obj.name);
		NetLogicGame.Instance.sendReqPresentTili(uId, string.Empty);
		CoreEntry.gAudioMgr.PlayUISound(300004, null);
		Tips.SetTipsText("精力已发送", "OnPresentClick");
		// Requests a fresh friend list so that the item's send button state can be updated.
		NetLogicGame.Instance.sendReqFriendList();
	}

	private void OnPickClick(GameObject obj)
	{
		// Checks the remaining daily pick count locally before sending, as OnGetAllClick also
		// does.
		if (FriendMgr.Instance.FriendList.counts < 1)
		{
			Tips.SetTipsText("今日领取已达上限", "OnPickClick");
			return;
		}
		uint uId = uint.Parse(obj.name);
		NetLogicGame.Instance.sendReqGiveAsPhysicalAsk(uId, string.Empty);
	}

	private void OnItemAddClick(GameObject obj)
	{
		if (FriendMgr.Instance.FriendList.items.Count >= 30)
		{
			Tips.SetTipsText("好友数量已达上限", "OnItemAddClick");
			return;
		}
		uint key = uint.Parse(obj.name);
		// The button was renamed to the actor id at creation, and ViewDict already holds that
		// actor because Updating waited for it.
		MsgData_sActorViewActorData msgData_sActorViewActorData = FriendMgr.Instance.ViewDict[key];
		Tips.SetTipsText("已发送好友请求", "OnItemAddClick");
		NetLogicGame.Instance.sendReqAddFriend(key, msgData_sActorViewActorData.actorname);
	}

	private void OnHeadClick(GameObject obj)
	{
		uint key = uint.Parse(obj.name);
		MsgData_sActorViewActorData viewData = FriendMgr.Instance.ViewDict[key];
		// The returned dialog is cast to FriendViewUI and filled with the clicked actor's data.
		FriendViewUI friendViewUI = MainPanelMgr.Instance.ShowDialog("FriendViewUI", true, 0) as FriendViewUI;
		friendViewUI.InitData(viewData);
	}

	private void OnChangeBatchClick(GameObject obj)
	{
		NetLogicGame.Instance.sendReqFriendRecommend();
		// Dims the button and ignores clicks for 1 s; ResetButtonState restores it, unless
		// OnDisable cancels the call first.
		FriendMgr.Instance.ShowRecommendTips = true;
		m_ButtonChangeBatch.GetComponent<BoxCollider>().enabled = false;
		m_ButtonChangeBatch.GetComponent<UISprite>().color = new Color(0.1f, 0.1f, 0.1f, 0.5f);
		Invoke("ResetButtonState", 1f);
	}

	private void ResetButtonState()
	{
		m_ButtonChangeBatch.GetComponent<BoxCollider>().enabled = true;
		m_ButtonChangeBatch.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	private void OnAddClick(GameObject obj)
	{
		if (FriendMgr.Instance.FriendList.items.Count >= 30)
		{
			Tips.SetTipsText("好友数量已达上限", "OnItemAddClick");
		}
		else
		{
			MainPanelMgr.Instance.ShowDialog("AddFriendUI", true, 0);
		}
	}

	private void OnSendToAllClick(GameObject obj)
	{
		NetLogicGame.Instance.sendFriendPresentOnkey();
	}

	private void OnGetAllClick(GameObject obj)
	{
		if (FriendMgr.Instance.FriendList.counts < 1)
		{
			Tips.SetTipsText("今日领取已达上限", "OnPickClick");
		}
		else
		{
			NetLogicGame.Instance.sendFriendGetPresentOnkey();
		}
	}

	/// <summary>
	/// Sends a refusal for every pooled request item, whether or not it is currently shown, then
	/// clears the local request list and count so the hint and the next refresh agree.
	/// </summary>
	private void OnRefuseClick(GameObject obj)
	{
		for (int i = 0; i < m_RequestItemPool.Count; i++)
		{
			NetLogicGame.Instance.sendReqAddFriendAsk(uint.Parse(m_RequestItemPool[i].name), 1);
			m_RequestItemPool[i].SetActive(false);
		}
		CoreEntry.gAudioMgr.PlayUISound(300007, null);
		FriendMgr.Instance.FriendList.ivtcnt = 0;
		FriendMgr.Instance.FriendList.ivts.Clear();
		m_ToggleHints[2].SetActive(false);
	}
}
