/*
 * Skill upgrade panel for a card. It binds each skill item to a big skill, starting at index 1,
 * and shows the bag count of the first skill's upgrade item. While enabled it listens for upgrade
 * replies and purchases. A successful reply sets the skill level, notifies the items, redraws
 * after the end of the frame, and shows a power tip 0.5 s later against the baseline taken in
 * OnBtnAdd. IsCanUp reports whether any unlocked skill could be upgraded now.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

public class CUSkill : CUPanelBase
{

	public UILabel m_remainStone;
	public CuSkillItem [] m_skillItems;
	private int m_lastFightPower;

	void Start () {

	}

	private void OnEnable() {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SKILLUPGRADE, OnNetSkillUpgrade);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PURCHASE_FINISH, GE_MSG_PURCHASE_FINISH);
		if (CardAttr != null) {
			OnRefreshData(CardAttr);
		}
	}

    private void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_SKILLUPGRADE, OnNetSkillUpgrade);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_PURCHASE_FINISH, GE_MSG_PURCHASE_FINISH);
    }

    private void OnNetSkillUpgrade(GameEvent ge, EventParameter parameter) {
		// The card is reloaded by ResID before the result is checked, so the reference is replaced
		// even on failure.
		CardAttr = CardMgr.Instance.getCard(CardAttr.ResID);
        MsgData_sPetSkillUpgrade msg = parameter.msgParameter as MsgData_sPetSkillUpgrade;
        if (msg.result != 0) {
            LogMgr.UnityError("技能升级失败 result:" + msg.result);
            return;
        }
		
		BaseAttr attr = CardMgr.Instance.getCardByUID(msg.petuid);
		attr.SetSkillLevel(msg.skillid,  msg.skilllevel);
		for (int i = 0; i < m_skillItems.Length; i++) {
			m_skillItems [i].OnSkillLevelUp(msg.skillid);
		}
		CardAttr.refreshAttrs();
		StartCoroutine(delayInit());
		CoreEntry.gAudioMgr.PlayUISound(AUDIO_SOUND_COMMON_ID.ASCI_UI_WUJIANGUP);
		// Restarting the timer means quick successive upgrades produce a single tip.
		CancelInvoke("showFightPowerEffect");
		Invoke("showFightPowerEffect", 0.5f);
    }

    private void GE_MSG_PURCHASE_FINISH(GameEvent ge, EventParameter ep) {
		OnRefreshData(CardAttr);
    }

    void showFightPowerEffect() {
		int curFighterPower = CardAttr.PowerCount;
		Tips.SetTipsPowerChangeValue(m_lastFightPower, curFighterPower);
	}

	public void OnBtnAdd() {
		// This only records the baseline power for the next tip.
		m_lastFightPower = CardAttr.PowerCount;
	}


    private IEnumerator delayInit() {
        yield return new WaitForEndOfFrame();
        OnRefreshData(CardAttr);
        NGUITools.FindInParents<PanelCardUpgrade>(gameObject).OnDateChange();
    }

    public override void OnRefreshData(BaseAttr attr) {
        CardAttr = (PlayerAttr)attr;
        if (!gameObject.activeSelf) {
            return;
        }

        LogMgr.UnityLog(" CUSkill   OnRefreshData");
        CardAttr = (PlayerAttr)attr;
        // Item i shows BigSkillIdArray[i + 1], skipping index 0; with three items, indices 1 to 3
        // are read, so the array needs one more entry than there are items.
        for (int i = 0; i < m_skillItems.Length; i++) {
            m_skillItems[i].SetSkillID(CardAttr.BigSkillIdArray[i + 1], CardAttr);
        }

        // The stone count comes from the first big skill's upgrade row at its current level.
        int level = attr.GetSkillLevel(CardAttr.BigSkillIdArray[1]);
		Configs.SkillUpgrade skillConfig = CardMgr.Instance.getSkillUpgrade(CardAttr.BigSkillIdArray[1], level);
		int count = BagMgr.Instance.GetItemCountByItemID(skillConfig.itemid);
		m_remainStone.text = string.Empty + count;

    }

    public static bool IsCanUp(BaseAttr cardAttr) {

		bool ret = false;
		// Index 0 is skipped as in OnRefreshData, as are empty ids and skills locked by star
		// level. A missing next-level row is logged and skipped. The loop keeps going after a
		// match, but the answer stays true.
		for (int i = 1; i < cardAttr.BigSkillIdArray.Length; i++) {

			int skillID = cardAttr.BigSkillIdArray [i];
			if (skillID == 0) {
				continue;
			}
			int level = cardAttr.GetSkillLevel (skillID);

			SkillDesc skillConfig = CsvLoader.GetRecordSkillDesc (skillID);
			if (cardAttr.StarLevel < skillConfig.openStarLevel) {
				continue;
			}


			SkillUpgrade skillUpConfig = CardMgr.Instance.getSkillUpgrade (skillID, level + 1);
			if (skillUpConfig == null) {
				LogMgr.UnityError ("SkillUpgrade 表 找不到 SkillID:" + skillID + "   等级:" + (level + 1));
				continue;
			}


			int count = BagMgr.Instance.GetItemCountByItemID (skillUpConfig.itemid);
			if (count >= skillUpConfig.itemcnt &&
			              cardAttr.Level >= skillUpConfig.requireLevel &&
			              MainRole.Instance.level >= UIConfig.LVL_CARD_SkillUp) {
				ret = true; 
			}

		}

		return ret;
	}

}
