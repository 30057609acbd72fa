/*
 * Prebuilds a pool of twenty CorpsBattleJoinItem rows from a prefab under the grid when the panel
 * wakes, then hides every row and plays a scale-in tween on the small background each time the
 * panel is enabled. The member-list and kick-result listeners are added in OnEnable and removed in
 * OnDisable. Closing plays a scale-out on the same background and hides the dialog when the tween
 * completes.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using Mono.Xml;

public class CorpsBattleJoinUI : PanelBase
{
	UIButton m_ButtonReturn;
	UIButton m_ButtonJoin;

	UIGrid m_Grid;
	GameObject m_SmallBG;
	GameObject m_BigBG;

	List<CorpsBattleJoinItem> m_ScriptList = new List<CorpsBattleJoinItem>();

	void Awake()
	{
		m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
		m_ButtonJoin = FindComponentDeepSearch<UIButton>("ButtonJoin");

		m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
		m_SmallBG = FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
		m_BigBG =  FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
		
		// The list is cleared and the grid emptied before the rows are added, so the list holds
		// exactly the twenty rows created below, in creation order.
		m_ScriptList.Clear();
		m_Grid.DestroyAll();
		
		for (int i = 0; i < 20; ++i)
		{
			GameObject tmpObj = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsBattleJoinItem", 0.0f) as GameObject);
			m_ScriptList.Add(tmpObj.GetComponent<CorpsBattleJoinItem>());
		}
	}
	void Start ()
	{
		// The big background and the return button share one handler, so clicking either starts
		// the same animated close.
		UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
	}

	void OnEnable()
	{
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_SELF_MEMBER_LIST, GetMemberList);
		RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_GUILD_KICK_RESULT, OnKickResult);

		// Every pooled row is hidden on each enable, so rows shown during an earlier opening do
		// not carry over.
		for (int i = 0; i < m_ScriptList.Count; ++i)
		{
			m_ScriptList[i].gameObject.SetActive(false);
		}
		
		StartTweenScaleShow(m_SmallBG, null);
	}

	void GetMemberList(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{

	}

	void OnKickClick(GameObject obj)
	{
		// The member id comes from the clicked object's name, so a kick button must be named with
		// a plain integer, or int.Parse throws.
		RENNOTIA.NetLogicGame.Instance.sendGuildWarKickMember(int.Parse(obj.name));
	}

	void OnKickResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		RENNOTIA.MsgData_sRetGuildWarKickoutMember msg = paramter.msgParameter as RENNOTIA.MsgData_sRetGuildWarKickoutMember;
	}

	void OnDisable()
	{
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_WAR_SELF_MEMBER_LIST, GetMemberList);
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_GUILD_KICK_RESULT, OnKickResult);
	}

	void OnReturnClick(GameObject obj)
	{
		// OnHideFinish is handed to the tween as its completion callback, so the dialog is removed
		// only after the scale-out has played.
		StartTweenScaleHide(m_SmallBG, OnHideFinish);
	}

	void OnHideFinish(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("CorpsBattleJoinUI");
	}
}
