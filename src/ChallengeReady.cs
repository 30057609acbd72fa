/*
 * Drives the pre-battle panel for a YuanZheng challenge. On enable it fills one grid with the
 * player's surviving cards and the other with the opponent's team, then shows the current buff
 * choices and the price of the next reroll. The opponent's team is built either from a real
 * player's ViewActorData or from a robot config. A reroll is sent to the server, and the reply
 * arrives through GE_MSG_YUANZHENG_BUFFREFRESH, which copies the new buffs into YuanZhengMgr and
 * redraws them. Toggles store the chosen buff in YuanZhengMgr.ChallengeBuffId, which the challenge
 * button checks before it sends its request.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using System;

public class ChallengeReady : PanelBase
{
	public UIGrid m_GridEnemy;
	public UIGrid m_GridMine;

	public GameObject m_ButtonAjust;
	public UILabel m_LabelPrice;
	public UIButton m_ButtonUse;

	public UIButton m_ButtonReturn;
	public UIButton m_ButtonChallenge;

	public GameObject m_SmallBG;

	/// <summary>
	/// The three buff arrays run in parallel with YuanZhengData.bufflist: RefreshBuff writes icon
	/// and description i for list entry i, and OnBuffToggleStateChange uses the toggle's GameObject
	/// name as that same index.
	/// </summary>
	public UIToggle[] m_BuffToggles;
	public UISprite[] m_BuffIcons;
	public UILabel[] m_BuffDescs;
    /// <summary>
    /// The handlers are assigned with = rather than +=, so each button ends up with this one
    /// onClick delegate; m_ButtonUse triggers the buff reroll, not a card action.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = new UIEventListener.VoidDelegate(OnReturnClick);
        UIEventListener.Get(m_ButtonAjust.gameObject).onClick = new UIEventListener.VoidDelegate(OnAjustClick);
        UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = new UIEventListener.VoidDelegate(OnPKClick);
        UIEventListener.Get(m_ButtonUse.gameObject).onClick = new UIEventListener.VoidDelegate(OnRefreshClick);
    }

    /// <summary>
    /// The price is checked locally before the server is asked. The next attempt is
    /// buffrefreshtimes + 1, capped at 15, so the last price row is reused: after 20 refreshes the
    /// lookup still uses row 15. The spend is logged before the request, and the buff list only
    /// changes when onBuffRefresh gets the reply.
    /// </summary>
    private void OnRefreshClick(GameObject obj)
    {
        int refreshtimes = YuanZhengMgr.Instance.YuanZhengData.buffrefreshtimes + 1;
        if (refreshtimes > 15)
        {
            refreshtimes = 15;
        }
        int yuanbao = Configs.CsvLoader.GetRecordYuanzhengBuffRefresh(refreshtimes).yuanbao;
        if (RENNOTIA.MainRole.Instance.yuanbao < yuanbao)
        {
            Tips.SetTipsText("元宝不足", "OnSkillClick");
            return;
        }

        DataAnalyser.instance.Coin_Use("过关斩将消耗", DataEvent.DE_YUANBAO, (long)yuanbao, (long)(RENNOTIA.MainRole.Instance.yuanbao - yuanbao));

        RENNOTIA.NetLogicGame.Instance.sendReqYuanZhengBuffRefresh();
    }

    void OnEnable()
    {
        // The listener is added on every enable and removed in OnDisable, so a reroll reply is
        // handled only while the panel is active.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_BUFFREFRESH,onBuffRefresh);
        

        StartTweenScaleShow(m_SmallBG, null);

        // The own-team grid is rebuilt from scratch each time the panel opens.
        m_GridMine.DestroyAll();

        // Cards whose SelfHPDict entry is 0 or below are skipped and collected, then removed from
        // CardIdList after the loop, because removing them inside the indexed loop would shift
        // later entries. A card with no HP entry counts as alive.
        List<int> deadCardIdlist = new List<int>();
        for (int i = 0; i < YuanZhengMgr.Instance.CardIdList.Count; ++i)
        {
            int cardId = YuanZhengMgr.Instance.CardIdList[i];
            RENNOTIA.BaseAttr attr = RENNOTIA.CardMgr.Instance.getCard(cardId);
            if (YuanZhengMgr.Instance.SelfHPDict.ContainsKey((byte)cardId) && YuanZhengMgr.Instance.SelfHPDict[(byte)cardId] <= 0)
            {
                deadCardIdlist.Add(cardId);
                continue;
            }
            YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridMine.gameObject, attr, YuanZhengMgr.Instance.SelfHPDict);
        }
        for (int i = 0; i < deadCardIdlist.Count; ++i)
        {
            YuanZhengMgr.Instance.CardIdList.Remove(deadCardIdlist[i]);
        }
        m_GridMine.repositionNow = true;

        m_GridEnemy.DestroyAll();
        Configs.Card tmpCd;
        if (YuanZhengMgr.Instance.IsRealPlayer)
        {
            List<PlayerAttr> paList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(YuanZhengMgr.Instance.ViewActorData);
            for (int i = 0; i < YuanZhengMgr.Instance.ViewActorData.pets.Count; ++i)
            {
                MsgData_stPetData data = YuanZhengMgr.Instance.ViewActorData.pets[i];
                tmpCd = Configs.CsvLoader.GetRecordCard(data.petid);
                if (tmpCd == null)
                    continue;
                // Pets whose first team-position byte is below 1 are skipped, so only pets placed
                // in a team slot are shown.
                byte[] pos = NetLogicGame.Instance.getTeamPos(data.teamlist);
                if (pos[0] < 1)
                    continue;
                PlayerAttr pa = null;
                // The pet is matched to a PlayerAttr by ResID. If several match, the last one
                // wins; if none match, the pet is skipped.
                for (int j = 0; j < paList.Count; ++j)
                {
                    if (paList[j].ResID == data.petid)
                        pa = paList[j];
                }
                if (pa == null)
                    continue;
                pa.SetQingYuanHeroes(paList);
                YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridEnemy.gameObject, pa, YuanZhengMgr.Instance.TargetHPDict);
            }
        }
        else
        {
            int id;
            Configs.robot robotConf = YuanZhengMgr.Instance.RobotPlayerDesc;
            // The arrays cardId, cardlev and starlevel are read with the same index i, so they
            // have to line up entry for entry.
            for (int i = 0; i < robotConf.cardId.Length; ++i)
            {
                id = YuanZhengMgr.Instance.RobotPlayerDesc.cardId[i];
                tmpCd = Configs.CsvLoader.GetRecordCard(id);
                if (tmpCd == null)
                    continue;
                PlayerAttr pa = new PlayerAttr(id);
                pa.SetLevel(robotConf.cardlev[i]);
                pa.SetStarLevel(robotConf.starlevel[i]);
                pa.setExp(1);
                pa.setServerID(id);

                // 处理兵书 和 装备
                List<ItemDataInfo> equipList = new List<ItemDataInfo>();
                for (int j = 0; j < tmpCd.initequip.Length; ++j)
                {
                    int itemId = tmpCd.initequip[j];
                    // Every robot item gets the config-wide equiplevel and star level 0.
                    int lv = robotConf.equiplevel;
                    int starLv = 0;
                    ItemDataInfo useItem = new ItemDataInfo();
                    useItem.ItemID = itemId;
                    useItem.ItemConfig = CsvLoader.GetRecordItemDesc(itemId);

                    // Equipment and bingshu items get the same level and star values. Items of
                    // other categories keep their default ItemEquipAttr but are still added to the
                    // list.
                    if (useItem.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                    {
                        useItem.ItemEquipAttr.mLevel = lv;
                        useItem.ItemEquipAttr.mStarLevel = starLv;
                    }
                    else if (useItem.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
                    {
                        useItem.ItemEquipAttr.mLevel = lv;
                        useItem.ItemEquipAttr.mStarLevel = starLv;
                    }
                    equipList.Add(useItem);
                }
                pa.setAllEquipInfo(equipList);
                YuanZhengMgr.Instance.AddTeamSetItemToGrid(m_GridEnemy.gameObject, pa, YuanZhengMgr.Instance.TargetHPDict);
            }
        }
        m_GridEnemy.repositionNow = true;
        RefreshBuff();

        // Invoke calls DelayShowTopBar by its name string after 0.35 seconds, so renaming that
        // method silently stops the guide message.
        Invoke("DelayShowTopBar", 0.35f);
    }

    public void DelayShowTopBar()
    {
        GuidDataMgr.SendMsgToGuideMgr("ChallengeReady");
    }

    /// <summary>
    /// Only a toggle that turns on records its buff; turning one off leaves ChallengeBuffId as it
    /// was. The GameObject name must parse as an int, otherwise int.Parse throws.
    /// </summary>
    public void OnBuffToggleStateChange(GameObject obj)
    {
        int index = int.Parse(obj.name);
        if (m_BuffToggles[index].value)
        {
            YuanZhengMgr.Instance.ChallengeBuffId = YuanZhengMgr.Instance.YuanZhengData.bufflist[index];
        }
    }

    public void RefreshBuff()
    {
        // The selection is cleared on every redraw, so after each reroll the player has to pick a
        // buff again before OnPKClick lets the challenge through.
        YuanZhengMgr.Instance.ChallengeBuffId = 0;

        for (int i = 0; i < m_BuffToggles.Length; ++i)
        {
            if (m_BuffToggles[i].value)
                m_BuffToggles[i].curValue = false;
        }

        // Every slot is blanked first, so slots with no list entry, or with a buff id not found in
        // the table, stay empty.
        for (int i = 0; i < m_BuffIcons.Length; ++i)
        {
            m_BuffIcons[i].spriteName = string.Empty;
            m_BuffDescs[i].text = string.Empty;
        }

        for (int i = 0; i < YuanZhengMgr.Instance.YuanZhengData.bufflist.Count; ++i)
        {
            Configs.skillBuff buff = Configs.CsvLoader.GetRecordskillBuff(YuanZhengMgr.Instance.YuanZhengData.bufflist[i]);
            if (buff == null)
            {
                Debug.Log("ChallengeReady:无效的buff id " + YuanZhengMgr.Instance.YuanZhengData.bufflist[i]);
                continue;
            }
                
            m_BuffIcons[i].spriteName = buff.buffIcon;
            m_BuffDescs[i].text = buff.buffdesc;
        }

        // This uses the same capped formula as OnRefreshClick, so the label shows the cost of the
        // next reroll: with 3 refreshes done it shows row 4's yuanbao.
        int refreshtimes = YuanZhengMgr.Instance.YuanZhengData.buffrefreshtimes + 1;
        if (refreshtimes > 15)
        {
            refreshtimes = 15;
        }
        int yuanbao = Configs.CsvLoader.GetRecordYuanzhengBuffRefresh(refreshtimes).yuanbao;

        m_LabelPrice.text = yuanbao.ToString();
    }
    /// <summary>
    /// This is the server reply to sendReqYuanZhengBuffRefresh. It replaces count, list and counter
    /// in YuanZhengData, so the price lookup in RefreshBuff uses the new counter.
    /// </summary>
    private void onBuffRefresh(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanZhengBuffRefresh data = (MsgData_sYuanZhengBuffRefresh)parameter.msgParameter;

        YuanZhengMgr.Instance.YuanZhengData.buffcount = data.buffcount;
        YuanZhengMgr.Instance.YuanZhengData.bufflist = data.bufflist;
        YuanZhengMgr.Instance.YuanZhengData.buffrefreshtimes = data.buffrefreshtimes;

        RefreshBuff();
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_YUANZHENG_BUFFREFRESH, onBuffRefresh);
    }
	
	void OnReturnClick(GameObject obj)
	{
		// The dialog is hidden only in HideFinish, after the scale tween on m_SmallBG completes.
		StartTweenScaleHide(m_SmallBG, HideFinish);
	}

    //离开隐藏逻辑
	void HideFinish(GameObject obj)
	{

		MainPanelMgr.Instance.HideDialog("ChallengeReady");
	}

	void OnAjustClick(GameObject obj)
	{		
		StartTweenScaleHide(m_SmallBG, HideFinishAndGoToTeamSet);

	}
	/// <summary>
	/// TeamSetUI is opened with PrePanelName set to this panel's name, and then this dialog is
	/// hidden.
	/// </summary>
	void HideFinishAndGoToTeamSet(GameObject obj)
	{
        TeamSetUI panel = (TeamSetUI)MainPanelMgr.Instance.ShowDialog("TeamSetUI",true,0);
		panel.PrePanelName = "ChallengeReady";
		MainPanelMgr.Instance.HideDialog("ChallengeReady");
	}

	/// <summary>
	/// The checks run in order: at least one surviving card (if there is none, the player is sent
	/// to team setup), then a chosen buff, then a buff id found in the skillBuff table. Only then
	/// is the challenge sent, with ChallengeIndex cast to byte; the buff id is not part of this
	/// request.
	/// </summary>
	void OnPKClick(GameObject obj)
	{
		if (YuanZhengMgr.Instance.CardIdList.Count < 1)
		{
			Tips.SetTipsText("没有上阵武将", "OnPKClick");
			StartTweenScaleHide(m_SmallBG, HideFinishAndGoToTeamSet);
			return;
		}
		if (YuanZhengMgr.Instance.ChallengeBuffId == 0)
		{
			Tips.SetTipsText("请选择一项能力进入战斗", "OnPKClick");
			return;
		}

		Configs.skillBuff buff = Configs.CsvLoader.GetRecordskillBuff(YuanZhengMgr.Instance.ChallengeBuffId);
		if (buff == null)
		{
			Debug.Log("ChallengeReady:错误的 buff id "+ YuanZhengMgr.Instance.ChallengeBuffId);
			return;
		}

        RENNOTIA.NetLogicGame.Instance.sendReqYuanZhengChallenge((byte)YuanZhengMgr.Instance.ChallengeIndex);
	}
}
