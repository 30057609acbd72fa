/*
 * Team order panel for a conquest stage. InitData decides whether the team-setup entry shows,
 * copies ConquerMgr's card list into m_TeamIDs, fills one card per ID and resets the rest.
 * Clicking two different cards swaps their IDs locally, shows a wait dialog with a 10 second
 * timeout, and sends the new order. The result event cancels the timeout, copies the order into
 * ConquerMgr on success, and redraws. m_IsReg keeps the result listener registered once. Disabling
 * the panel, UnInit, and opening ConquerTeamUI all remove it, and ConquerTeamUI's callback reruns
 * InitData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class ConquerTeamPanel : MonoBehaviour
{
	public Transform[] m_TeamItemTran;
	public ConquerTeamCard[] TeamCards;
	public Transform m_TeamSet;

	private int m_ConquerID;
	private int m_StageIndex;
	private List<int> m_TeamIDs = new List<int>();
	/// <summary>
	/// -1 means no card is selected.
	/// </summary>
	private int m_SelIndex = -1;
	private bool m_IsReg = false;

	void Start()
	{
		for(int i=0; i<TeamCards.Length; i++)
		{
			GameObject cardObj = TeamCards[i].gameObject;
			UIEventListener.Get(cardObj).onClick = OnClickItem;
		}
	}

	public void InitData(int conquerID, int stageIndex)
	{
		RegistEvent();

		m_ConquerID = conquerID;
		m_StageIndex = stageIndex;

		CsvTable conquerTable = CsvMgr.Instance.loadFile("ConquerTheWorld");
		// Team setup is offered only at stage 0 of a conquest ID within the table's row count, and
		// only while that stage's map has no pass record or zero passes. HP is then reset.
		if (m_ConquerID <= conquerTable.Count && m_StageIndex == 0) 
		{
			ConquerTheWorld recordConquer = CsvLoader.GetRecordConquerTheWorld(m_ConquerID);
			PassData passData = FbPassMgr.Instance.GetPassData(recordConquer.map[m_StageIndex]);
			if (passData == null || passData.times == 0) 
			{
				ConquerMgr.Instance.ResetHP();
				CommonTools.SetRenderActive(m_TeamSet, true);
			} 
			else 
			{
				CommonTools.SetRenderActive(m_TeamSet, false);
			}
		}
		else 
		{
			CommonTools.SetRenderActive(m_TeamSet, false);
		}

		m_SelIndex = -1;
		m_TeamIDs.Clear();
		int i = 0;
		bool isAllDead = true;
		// isAllDead stays true only if every card has HP of 0 or less; an empty list also leaves
		// it true, which the Count check below allows for.
		for(i=0; i<ConquerMgr.Instance.CardIdList.Count; i++)
		{
			m_TeamIDs.Add(ConquerMgr.Instance.CardIdList[i]);
			if (ConquerMgr.Instance.TeamHPDict[ConquerMgr.Instance.CardIdList[i]] > 0) 
			{
				isAllDead = false;
			}
		}

		// TeamCards and m_TeamItemTran need at least as many entries as there are team IDs.
		for(i=0; i<m_TeamIDs.Count; i++)
		{
			TeamCards[i].InitData(i);
			CommonTools.SetRenderActive(TeamCards[i].transform, true);
			CommonTools.SetRenderActive(m_TeamItemTran[i], true);
		}

		// i carries on from the team count; empty slot frames stay visible only at stage 0.
		for(; i<TeamCards.Length; i++)
		{
			TeamCards[i].Reset();
			CommonTools.SetRenderActive(m_TeamItemTran[i], stageIndex == 0);
		}

		if (stageIndex != 0 && isAllDead && ConquerMgr.Instance.CardIdList.Count > 0) 
		{
		    Tips.SetTipsText("上阵武将都已死亡，建议重新开始", "AllDead");
		}
	}

	public void UnInit()
	{
		UnRegistEvent();
	}

	void OnDisable()
	{
		UnRegistEvent();
	}

	void OnClickItem(GameObject obj)
	{
		ConquerTeamCard card = obj.GetComponent<ConquerTeamCard>();
		if (card == null) 
		{
			return;
		}
		// The first click selects a card, clicking it again deselects it, and a different card
		// swaps. Select index 0, then click index 2, and the IDs at 0 and 2 trade places, the
		// selection clears, and the order is sent.
		if (m_SelIndex == -1) 
		{
			m_SelIndex = card.Index;
			CommonTools.SetRenderActive(card.m_SelectArrow, true);
		}
		else if (m_SelIndex == card.Index) 
		{
			m_SelIndex = -1;
			CommonTools.SetRenderActive(card.m_SelectArrow, false);
		}
		else 
		{
			int id = m_TeamIDs[m_SelIndex];
			m_TeamIDs[m_SelIndex] = m_TeamIDs[card.Index];
			m_TeamIDs[card.Index] = id;
			m_SelIndex = -1;
			// The swap lives only in m_TeamIDs until the server confirms it.
			ConnectStart();
			SendTeamSet();
		}
	}

	void TeamSetCallback()
	{
		InitData(m_ConquerID, m_StageIndex);
	}

	public void OnClickBtn()
	{
		// The listener is dropped while ConquerTeamUI is open; its callback reruns InitData, which
		// registers it again.
		UnRegistEvent();
		ConquerTeamUI teamUI = MainPanelMgr.Instance.ShowDialog("ConquerTeamUI") as ConquerTeamUI;
		teamUI.Callback = TeamSetCallback;
	}

	private void RegistEvent()
	{
		// The flag stops a second AddListener when InitData runs again.
		if (!m_IsReg) 
		{
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_TEAMSETRESULT, OnConquerTeamSetResult);
		}
		m_IsReg = true;
	}
	
	private void UnRegistEvent()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CONQUER_TEAMSETRESULT, OnConquerTeamSetResult);
		m_IsReg = false;
	}

	private void SendTeamSet()
	{
		List<MsgData_sC2SBushidoTeamInfo> list = new List<MsgData_sC2SBushidoTeamInfo>();
		for (int i=0; i<m_TeamIDs.Count; i++)
		{
			MsgData_sC2SBushidoTeamInfo info = new MsgData_sC2SBushidoTeamInfo();
			// IDs are sent as a byte, so only values 0 to 255 pass unchanged.
			info.petuid = (byte)m_TeamIDs[i];
			info.hp = (uint)ConquerMgr.Instance.TeamHPDict[m_TeamIDs[i]];
			list.Add(info);
		}

		NetLogicGame.Instance.sendReqConquerTeamSet(1, 0, (byte)list.Count, list);
	}

	private void OnConquerTeamSetResult(GameEvent ge, EventParameter parameter)
	{
		// A null message returns early, leaving the wait dialog and its timeout running.
		if (CommonTools.IsEventMsgNull(parameter))
			return;

		ConnectSuccess();
		MsgData_sBushidoTeamSetResult msg = parameter.msgParameter as MsgData_sBushidoTeamSetResult;
		// On failure CardIdList is left as it was, and the InitData call below recopies it,
		// undoing the local swap.
		if (msg.result == 0) 
		{
			ConquerMgr.Instance.CardIdList.Clear();
			for(int i=0; i<m_TeamIDs.Count; i++)
			{
				ConquerMgr.Instance.CardIdList.Add(m_TeamIDs[i]);
			}
		}
		else
		{
		    Tips.SetTipsText("设置阵容失败", "OnConquerTeamSetResult");
		}
		InitData(m_ConquerID, m_StageIndex);
	}

	private void ConnectStart()
	{
		MainPanelMgr.Instance.ShowDialog("WaitDialog");
		// ConnectTimeOut fires by name after 10 seconds unless ConnectSuccess cancels it first.
		Invoke("ConnectTimeOut", 10);
	}

	private void ConnectTimeOut()
	{
		MainPanelMgr.Instance.HideDialog("WaitDialog");
        Tips.SetTipsText("获取数据失败", "ConnectTimeOut");
	}

	private void ConnectSuccess()
	{
		MainPanelMgr.Instance.HideDialog("WaitDialog");
		CancelInvoke("ConnectTimeOut");
	}
}
