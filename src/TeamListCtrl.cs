/*
 * Manages the card team list. loadTeam fetches a team's three-slot array from CardMgr.TeamDict and
 * has PanelCardTeam reload. addCard places a card into the selected slot and sends the change-team
 * messages to the server. Team-change completion events are merged into one reload 0.1 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class TeamListCtrl : MonoBehaviour {

	private int mCurIndex = 0;
	private int mCurSelTeamID = (int)TeamType.TEAM_RESERVER;
	private PanelCardTeam m_PanelCardTeam;
	public BaseAttr[] mCurSelTeam;

	public int CurIndex {
		get { return mCurIndex; }
		set {
			mCurIndex = value;
			if (value >= 3 || value < 0) {
				return;
			}
		}
	}
	private void Start() {
		// -1 marks no slot selected; addCard needs CurIndex between 0 and 2 when it is called.
		CurIndex = -1;
	}

	private bool bDelayReloadTeam = false;

	private void OnEnable() {
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);

		m_PanelCardTeam = this.GetComponent<PanelCardTeam>();
		m_PanelCardTeam.showHighLights(false);
	}

	private void OnDisable() {
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeTeamOpOver);
	}

	private void OnChangeTeamOpOver(GameEvent ge, EventParameter parameter) {
		// The flag merges bursts: three events within 0.1 s cause one reload.
		if (!bDelayReloadTeam) {
			Invoke("delayReloadTeam", 0.1f);
			bDelayReloadTeam = true;
		}
	}

	private void delayReloadTeam() {
		loadTeam(mCurSelTeamID);
		bDelayReloadTeam = false;
	}

	private IEnumerator resetUI() {
		yield return new WaitForSeconds(0.001f);

		// Coming from the arena panel opens team 4, the same team as onBtnTeamDefend; any other
		// panel opens team 1.
		if (MainPanelMgr.Instance.GetPrePanelName() == "ArenaUI") {
			loadTeam(4);
		} else {
			loadTeam(1);
		}

		m_PanelCardTeam.showHighLights(false);
	}

	public void loadTeam(int teamID) {
		// TeamDict must contain teamID, and the array must have at least three slots.
		mCurSelTeam = CardMgr.Instance.TeamDict[teamID];
		mCurSelTeamID = teamID;
		for (int i = 0; i < 3; i++) {
			BaseAttr attr = mCurSelTeam[i];
			if (attr != null) {
			}
		}

		m_PanelCardTeam.reloadByJob();
	}


	BaseAttr mCardAttr = null;
	GameObject mCardItem = null;
	BaseAttr[] mCardAttrArray = new BaseAttr[3];



	public void addCard(BaseAttr cardAttr, int index) {
		// The same card is first removed from any slot it already holds, telling the server that
		// slot i + 1 of this team is emptied.
		for (int i = 0; i < 3; i++) {
			BaseAttr temp = mCurSelTeam[i];
			if (temp != null && temp.ResID == cardAttr.ResID) {
				mCardAttrArray[i] = null;
				NetLogicGame.Instance.sendPetChangeTeam((byte)mCurSelTeam[i].ServerID, (byte)mCurSelTeamID, (byte)(i + 1), 0, 0);
				mCurSelTeam[i] = null;
			}
		}
		mCurSelTeam[mCurIndex] = cardAttr;
		// Slots go to the server 1-based, so mCurIndex 0 is sent as slot 1; zeros fill the source
		// team and slot.
		NetLogicGame.Instance.sendPetChangeTeam((byte)mCurSelTeam[mCurIndex].ServerID, 0, 0, (byte)mCurSelTeamID, (byte)(mCurIndex + 1));
		CurIndex = -1;
	}

	public void onBtnPlayer(int index) {
		LogMgr.UnityLog("   onBtnPlayer:" + index);
		int selIndex = index;
		BaseAttr mCardAttr = mCurSelTeam[selIndex];
	}

	public void onBtnTeam1() {
		LogMgr.UnityLog("   onBtnTeam1:");
		loadTeam(1);
	}

	public void onBtnTeam2() {
		LogMgr.UnityLog("   onBtnTeam2:");

		loadTeam(2);
	}

	public void onBtnTeam3() {
		LogMgr.UnityLog("   onBtnTeam3:");
		loadTeam(3);
	}

	public void onBtnTeamDefend() {
		loadTeam(4);
	}
}
