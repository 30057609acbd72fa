/*
 * Drives the upgrade panel for the selected equipment slot of the current card. OnEnable registers
 * for upgrade replies and main-role property changes. It then calls OnEquipChange, which finds the
 * slot's item index and passes it to ShowUpgradeInfo to draw current versus next-level attributes,
 * the icon and the next-level cost. OnOKClick raises one item by one level, and OnAutoUpgrade
 * plans raises across all worn equipment within the money available. Both send a request and lock
 * input through bCanClick for 1.5 seconds. onEventUpgrade handles the reply by playing an effect,
 * redrawing and opening a tips dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradePanel : MonoBehaviour
{
    private class PowNumber
    {
        public int fromValue;
        public int toValue;
    }

	public UILabel m_LabelMoney;
	public UIGrid m_gridCur;
	public UIGrid m_gridNext;
	/// <summary>
	/// Item index last drawn by ShowUpgradeInfo; the money refresh and the upgrade reply read the
	/// item back through it.
	/// </summary>
	ulong m_CurrentIndex;
	/// <summary>
	/// CheckUpBtnCD treats the button as cooling down while this timer reports fewer than 1500
	/// ticks; while it is null, the button stays enabled.
	/// </summary>
	NcTickTimerTool tickTimer = null;//CD用的道具tick

    void Awake()
    {
        // Awake caches the EquipItem found on the child "EquipItem", because ShowUpgradeInfo and
        // onEventUpgrade write into it. That child must exist.
        Transform eqipItemTs = transform.FindChild("EquipItem");
        mEquiItem = eqipItemTs.GetComponent<RENNOTIA.EquipItem>();
    }

    void Start()
	{

	}

    public void OnEquipChange()
    {
        int curCardId = EquipDataMgr.Instance.CurCardItemID;
        RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);
        // SelIndex picks which of the card's EquipArray slots the panel shows.
        ulong itemIndex = baseData.EquipArray[EquipDataMgr.SelIndex];
        ShowUpgradeInfo(itemIndex);
    }
	
	public void ShowUpgradeInfo(ulong index)
	{
		m_CurrentIndex = index;
		RENNOTIA.ItemDataInfo item = null;
		RENNOTIA.BagMgr.Instance.GetItemByIndex(index,out item);
		if (item != null)
		{
			// This preview copy takes only the config, level, role id and star level, then has its
			// level raised by one. It is used only for the next-level grid text, so its other
			// fields keep their defaults.
			RENNOTIA.ItemDataInfo nextInfo = new RENNOTIA.ItemDataInfo();
			nextInfo.ItemConfig = item.ItemConfig;
			nextInfo.ItemEquipAttr.mLevel = item.ItemEquipAttr.mLevel;
			nextInfo.ItemEquipAttr.mRoleID = item.ItemEquipAttr.mRoleID;
			nextInfo.ItemEquipAttr.mStarLevel = item.ItemEquipAttr.mStarLevel;

			nextInfo.ItemEquipAttr.mLevel += 1;

            // The current grid has no arrows; the next grid shows arrows and colours the values
            // green.
            SetGridAttr(m_gridCur,
                RENNOTIA.ItemCommonFunc.MakeEquipUpgradeAttrString(item, false, "[aeccff]", "[aeccff]"), false);

            SetGridAttr(m_gridNext,
                RENNOTIA.ItemCommonFunc.MakeEquipUpgradeAttrString(nextInfo, false, "[aeccff]", "[00cd12]"), true);

            //更新icon
            int curCardId = EquipDataMgr.Instance.CurCardItemID;
            RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);

            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mEquiItem.mIcon, item.ItemIcon);
            RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItem.mQuality, item);
            mEquiItem.mName.text = item.ItemName;
            mEquiItem.mName.color = NGUIText.ParseColor(RENNOTIA.ItemConstNameMap.cQuartyeEquipNameColorMap[item.ItemQuality]);
            mEquiItem.mLevel.text = "[fce2b1]等级:[fffc00]" + item.ItemEquipAttr.mLevel;
            mEquiItem.mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);

			//当前价格
            RENNOTIA.EquipUpDataInfo config = RENNOTIA.EquipUpMgr.Instance.mDataDic[baseData.CardRecord.cardJob];
            // The cost table is chosen by card job, and the next level's cost is read at index
            // mLevel + 1. For example, at level 4 with ten entries, entry 5 is read. If the table
            // has fewer than mLevel + 1 entries, the label shows 0 in white.
            if (config.mEquipDataInfo.Count >= (item.ItemEquipAttr.mLevel + 1))
			{
                m_LabelMoney.text = config.mEquipDataInfo[item.ItemEquipAttr.mLevel + 1].moneyConsumption.ToString();
				
				if(config.mEquipDataInfo[item.ItemEquipAttr.mLevel+1].moneyConsumption > RENNOTIA.MainRole.Instance.money)
				{
					m_LabelMoney.color = new Color(255,0,0);
				}
				else
				{
					m_LabelMoney.color = new Color(255,255,255);
				}
			}
			else
			{
				m_LabelMoney.text = "0";
				m_LabelMoney.color = new Color(255,255,255);
			}
		}
	}

	/// <summary>
	/// Rebuilds the grid from the item's own attribute string, adding one prefab row per line. up
	/// turns the arrow on or off. Unlike SetGridAttr, it keeps the prefab's label colour.
	/// </summary>
	public static void SetGridAttrValue(UIGrid grid,RENNOTIA.ItemDataInfo item, bool up = false)
	{
		grid.DestroyAll();
		string attr = item.MakeAttrString(string.Empty, string.Empty);
		string[] texts = attr.Split('\n');
		for (int i = 0; i < texts.Length; ++i)
		{
			// Lines of two characters or fewer are skipped, for example the empty piece left after
			// a trailing newline.
			if (texts[i].Length > 2)
			{
				GameObject tmpObj = NGUITools.AddChild(grid.gameObject,
                    (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Equip/attrLabel"));
				if (tmpObj != null)
				{
					tmpObj.transform.FindChild("attr").GetComponent<UILabel>().text = texts[i];
					tmpObj.transform.FindChild("arrow").gameObject.SetActive(up);
				}
			}
		}
		// Makes the grid lay out the new child rows on its next update.
		grid.repositionNow = true;
	}

	/// <summary>
	/// Does the same work from a string already built, and forces every row's text to white.
	/// </summary>
	public static void SetGridAttr(UIGrid grid, string desc, bool up)
	{
		grid.DestroyAll();
		
		string[] texts = desc.Split('\n');
		for (int i = 0; i < texts.Length; ++i)
		{
			if (texts[i].Length > 2)
			{
				GameObject tmpObj = NGUITools.AddChild(grid.gameObject,
                    (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Equip/attrLabel"));
				if (tmpObj != null)
				{
					tmpObj.transform.FindChild("attr").GetComponent<UILabel>().text = texts[i];
					tmpObj.transform.FindChild("attr").GetComponent<UILabel>().color = Color.white;

					tmpObj.transform.FindChild("arrow").gameObject.SetActive(up);
				}
			}
		}
		grid.repositionNow = true;
	}

    /// <summary>
    /// Runs when main-role properties change. It unlocks clicks, then recomputes the cost label for
    /// m_CurrentIndex by the same rules as ShowUpgradeInfo. It returns early if that item is no
    /// longer in the bag.
    /// </summary>
    void onEventMoneyChange(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
		ResetClick();
		RENNOTIA.ItemDataInfo item = null;
		RENNOTIA.BagMgr.Instance.GetItemByIndex(m_CurrentIndex, out item);
		if (item == null)
		{
			return;
		}
		//当前价格
		int curCardId = EquipDataMgr.Instance.CurCardItemID;
		RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);
		RENNOTIA.EquipUpDataInfo config = RENNOTIA.EquipUpMgr.Instance.mDataDic[baseData.CardRecord.cardJob];
		if(config.mEquipDataInfo.Count >= (item.ItemEquipAttr.mLevel + 1))
		{
			m_LabelMoney.text = config.mEquipDataInfo[item.ItemEquipAttr.mLevel + 1].moneyConsumption.ToString();

			if(config.mEquipDataInfo[item.ItemEquipAttr.mLevel+1].moneyConsumption > RENNOTIA.MainRole.Instance.money)
			{
				m_LabelMoney.color = new Color(255,0,0);
			}
			else
			{
				m_LabelMoney.color = new Color(255,255,255);
			}
		}
		else
		{
			m_LabelMoney.text = "0";
			m_LabelMoney.color = new Color(255,255,255);
		}
	}


	void OnDisable()
	{
        // Removes the same two handlers OnEnable added, so enabling the panel again doesn't
        // register them twice.
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_UI_EQUIP_UP, onEventUpgrade);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMoneyChange);
		ResetClick();
	}
	void OnEnable()
	{
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_UI_EQUIP_UP, onEventUpgrade);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMoneyChange);
        // Runs after the listeners are registered, so the panel redraws on each enable.
        OnEquipChange();

		ResetClick();
	}
    /// <summary>
    /// Reschedules itself every half second before doing any work, so once started it keeps
    /// polling. ResetClick cancels only ResetClick, not this.
    /// </summary>
    public void CheckUpBtnCD()
    {
        Invoke("CheckUpBtnCD", 0.5f);

        UIButton btnSend = transform.FindChild("UpgradeButtonOK").GetComponent<UIButton>();
        if (tickTimer != null && tickTimer.GetStartedTickCount() < 1500)
        {
            btnSend.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            btnSend.SetState(UIButtonColor.State.Normal, true);
        }
    }


    /// <summary>
    /// While true, OnOKClick and OnAutoUpgrade return at once. They set it after acting, and
    /// ResetClick clears it 1.5 s later, or at once on enable, on disable or on a money change.
    /// </summary>
    public bool bCanClick = false;
    public RENNOTIA.EquipItem mEquiItem;
	public void OnAutoUpgrade()
	{

		if (bCanClick)
		{
			return;
		}
        RENNOTIA.LogMgr.UnityLog("一键升级");
        
		int curCardId = EquipDataMgr.Instance.CurCardItemID;
		RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);

		// One work entry is made for each worn item of equipment category, with newlevel starting
		// at oldlevel. During planning, petuid serves as a "finished" flag (1); it is set to the
		// server id only when the send array is built.
		List<RENNOTIA.MsgData_petEquipUpLevelUnit> lsDatas = new List<RENNOTIA.MsgData_petEquipUpLevelUnit>();

        List<RENNOTIA.ItemDataInfo> lsInfos = baseData.AllEquipInfo;
        for (int i = 0; i < lsInfos.Count; i++)
        {
            if (lsInfos[i].Category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_EQUIP)
            {
                RENNOTIA.MsgData_petEquipUpLevelUnit temp = new RENNOTIA.MsgData_petEquipUpLevelUnit();
                temp.petuid = 0;
                temp.itemguid = lsInfos[i].Index;
                temp.equipindex = (byte)lsInfos[i].SmallCategory;
                temp.oldlevel = (byte)lsInfos[i].ItemEquipAttr.mLevel;
                temp.newlevel = temp.oldlevel;
                lsDatas.Add(temp);
            }
        }
		
		// With no equipment worn, a tip is shown and the method returns without locking clicks.
		if (lsDatas.Count == 0)
		{
			RENNOTIA.Tips.SetTipsText("还没有穿上装备哦");
			return;
		}

		int money = 0;
		// Each pass marks entries at role level or at the table's top as finished. It then picks
		// the unfinished entry with the lowest planned level, taking the earliest on a tie, and
		// adds that entry's next-level cost to the running total. If the total exceeds the role's
		// money, or the money is zero, the entry is marked finished; otherwise its planned level
		// rises by one. So items at levels 3 and 5 are raised low-first until both reach 5, and
		// then they alternate.
		while(true)
		{
			int fakecount = 0;
			RENNOTIA.MsgData_petEquipUpLevelUnit maxItem = null;
			// Start the search at 1000, above any level that fits in the byte casts used for these
			// fields.
			int max = 1000;

			for (int i = 0; i < lsDatas.Count; ++i)
			{
				RENNOTIA.ItemDataInfo nowEquipInfo = null;
				RENNOTIA.BagMgr.Instance.GetItemByIndex(lsDatas[i].itemguid, out nowEquipInfo);
				RENNOTIA.EquipUpDataInfo equipUpDataInfo = RENNOTIA.EquipUpMgr.Instance.mDataDic[baseData.CardRecord.cardJob];
				int maxlevel = equipUpDataInfo.mEquipDataInfo.Count;
				if(lsDatas[i].newlevel == RENNOTIA.MainRole.Instance.level || lsDatas[i].newlevel == maxlevel) //跳过主角等级的
				{
					lsDatas[i].petuid = 1;
				}
				else if(lsDatas[i].petuid != 1 && lsDatas[i].newlevel < max)
				{
					maxItem = lsDatas[i];
					max = maxItem.newlevel;
				}
				if(lsDatas[i].petuid == 1)
					++fakecount;
			}
			
			if(fakecount == lsDatas.Count)
				break;
            
			if(maxItem == null)
				break;
            
			RENNOTIA.ItemDataInfo tempItemInfo = null;
			RENNOTIA.BagMgr.Instance.GetItemByIndex(maxItem.itemguid,out tempItemInfo);
			RENNOTIA.EquipUpDataInfo mEquipUpDataInfo = RENNOTIA.EquipUpMgr.Instance.mDataDic[baseData.CardRecord.cardJob];
			// Stop once the chosen item has reached the table's top level.
			if(mEquipUpDataInfo.mEquipDataInfo.Count == maxItem.newlevel)
				break;
			money += mEquipUpDataInfo.mEquipDataInfo[maxItem.newlevel + 1].moneyConsumption;
			if(money > RENNOTIA.MainRole.Instance.money || RENNOTIA.MainRole.Instance.money == 0)
			{
				maxItem.petuid = 1;
			}
			else
			{
				maxItem.newlevel += 1;//升级钱够
			}
		}


		int num = 0;
		for (int i = 0; i < lsDatas.Count; ++i)
		{
            if (lsDatas[i].newlevel > lsDatas[i].oldlevel)
				num ++;
		}

        RENNOTIA.LogMgr.UnityLog("canupsum:" + num);

		// No item could be raised. If every item is already at or above role level, that tip is
		// shown; otherwise money ran short and the source window opens for item id 1.
		if (num == 0) //有不满足的
		{
			int fakecount = 0;
			for (int i = 0; i < lsDatas.Count; ++i)
			{
				if(lsDatas[i].oldlevel >= RENNOTIA.MainRole.Instance.level)
				{
					++fakecount;
				}
			}
			if(fakecount == lsDatas.Count)
			{
				RENNOTIA.Tips.SetTipsText("装备等级不能超过当前主公等级");
				return;
			}
			else
			{
				RENNOTIA.sourceWindow.ShowSourceItem(1);
			}
		}
		else
		{
			int validid = 0;
	        // The array is sized to the number of raised items, and petuid now carries the card's
	        // server id cast to byte.
	        RENNOTIA.MsgData_petEquipUpLevelUnit[] temppp = new RENNOTIA.MsgData_petEquipUpLevelUnit[num];
			for (int i = 0; i < lsDatas.Count; ++i)
			{
				if (lsDatas[i].newlevel > lsDatas[i].oldlevel)
				{
	                RENNOTIA.LogMgr.UnityLog(string.Format("i:{0}", i));
					temppp[validid] = new RENNOTIA.MsgData_petEquipUpLevelUnit();
					temppp[validid].petuid = (byte)baseData.ServerID;
					temppp[validid].equipindex = lsDatas[i].equipindex;
					temppp[validid].itemguid = lsDatas[i].itemguid;
					temppp[validid].oldlevel = lsDatas[i].oldlevel;
					temppp[validid].newlevel = lsDatas[i].newlevel;
					validid++;
				}
			}
	        RENNOTIA.NetLogicGame.Instance.sendPetEquipUpLevelAll(temppp);
	        // The connect-start event pairs with the connect-success event that onEventUpgrade
	        // raises when the reply arrives.
	        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
		}
		// The tip path above returns before this point, so only the send path and the
		// source-window path lock clicks.
		bCanClick = true;
		Invoke("ResetClick",1.5f);
	}

	public void ResetClick()
	{
		CancelInvoke("ResetClick");		
		bCanClick = false;
	}

	public void OnOKClick()
	{
		if (bCanClick)
		{
			return;
		}

		int curCardId = EquipDataMgr.Instance.CurCardItemID;
		RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);
		ulong index = baseData.EquipArray[EquipDataMgr.SelIndex];


        RENNOTIA.LogMgr.UnityLog("onUPTop");

		//得到itemdatainfo
		RENNOTIA.ItemDataInfo item = null;
		RENNOTIA.BagMgr.Instance.GetItemByIndex(index,out item);
		byte roledindex = (byte)item.ItemEquipAttr.mRoleID;
		byte equipindex = (byte)item.SmallCategory;
		
		//得到经济消费
        RENNOTIA.EquipUpDataInfo mEquipUpDataInfo = RENNOTIA.EquipUpMgr.Instance.mDataDic[baseData.CardRecord.cardJob];
		int maxlevel = mEquipUpDataInfo.mEquipDataInfo.Count;
		int curlevel = item.ItemEquipAttr.mLevel;
		
		int money = 0;
		// An item already at or above the role's level is refused with a tip.
		if(curlevel >= RENNOTIA.MainRole.Instance.level)
		{
			RENNOTIA.Tips.SetTipsText("装备等级不能超过当前主公等级");
			return ;
		}
		// The bounds let this loop run at most once, so the request is for a single level. It is
		// skipped when the next level is past the table. For example, at level 4 with ten entries
		// and enough money for entry 5, curlevel becomes 5 and change is 1.
		for (int i = item.ItemEquipAttr.mLevel + 1; i <= item.ItemEquipAttr.mLevel + 1 && i <= maxlevel; ++i)
		{
            money += mEquipUpDataInfo.mEquipDataInfo[i].moneyConsumption;
            
			if(money <= RENNOTIA.MainRole.Instance.money && curlevel < RENNOTIA.MainRole.Instance.level)//升级钱够
				curlevel += 1;
			else
				break;
		}
		
		int change = curlevel - item.ItemEquipAttr.mLevel;
		if (change > 0)
		{
			// Reports the spend, with the balance left after it, to the data analyser.
			DataAnalyser.instance.Coin_Use("装备升级", RENNOTIA.DataEvent.DE_GOLD, money, RENNOTIA.MainRole.Instance.money - money);

			//发送：武将id，装备类型(武器胸甲)，道具guid，当前等级，经济消费	发送
			RENNOTIA.MsgData_petEquipUpLevelUnit[] temppp = new RENNOTIA.MsgData_petEquipUpLevelUnit[1];
			temppp[0] = new RENNOTIA.MsgData_petEquipUpLevelUnit();
            // Here petuid is the item's mRoleID, whereas the auto path uses the card's server id.
            temppp[0].petuid = roledindex;
			temppp[0].equipindex = equipindex;
			temppp[0].itemguid = index;
			temppp[0].oldlevel = (byte)item.ItemEquipAttr.mLevel;
			temppp[0].newlevel = (byte)curlevel;
            RENNOTIA.NetLogicGame.Instance.sendPetEquipUpLevel(temppp);
            RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
		}
		else
		{
			// Not enough money or already at the table's top: the source window opens for item id
			// 1.
			RENNOTIA.sourceWindow.ShowSourceItem(1);
		}
		
		// Clicks are locked on both the send path and the source-window path.
		bCanClick = true;
		Invoke("ResetClick",1.5f);
	}

	//升级消息回执
    void onEventUpgrade(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
	{
        // Connect success is raised before anything else, so the waiting state ends even for a
        // null or failed reply.
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
		//缓存
		RENNOTIA.ItemDataInfo item = null;
		RENNOTIA.BagMgr.Instance.GetItemByIndex(m_CurrentIndex, out item);


		// A null parameter only trims the cost label to the text before the first '/', so
		// "1200/5000" becomes "1200".
		if (paramter == null)
		{
			if (m_LabelMoney)
			{
				string strMoney = m_LabelMoney.text;
				string[] strs  = strMoney.Split('/');
				m_LabelMoney.text = strs[0].ToString();
			}

			return;
		}

        RENNOTIA.MsgData_sPetEquipUpLevel datas = (RENNOTIA.MsgData_sPetEquipUpLevel)paramter.msgParameter;
		// A non-zero result means no effect, redraw or dialog.
		if (datas.result != 0)
		{
			return;
		}

		string[] effectNames = {
			"Effect/ui/uf_qianghua/uf_chuizi"
		};
		for (int i = 0; i < effectNames.Length; ++i)
		{
			// Each effect gets render queue 31000, is parented under the icon and destroys itself
			// through HideEffect after 2 s. The first effect also carries the power change from
			// intParameter1 to intParameter2 and shows it after 0.4 s.
			GameObject go = (GameObject)Object.Instantiate(RENNOTIA.CoreEntry.gResLoader.LoadResource(effectNames[i]));
			SetRanderQueue setQ = go.AddComponent<SetRanderQueue>();
			RENNOTIA.DestorySelfPwer exe = go.AddComponent<RENNOTIA.DestorySelfPwer>();
			exe.Invoke("HideEffect", 2.0f);
			if (i == 0)
			{
				exe.fromValue = paramter.intParameter1;
				exe.toValue = paramter.intParameter2;
                exe.Invoke("DelayTipsPower", 0.4f);	
			}
			setQ.renderQueue = 31000;
			go.transform.parent = mEquiItem.mIcon.transform;
			go.SetActive(true);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = new Vector3(1.0f, 1.0f, 1.0f);
		}


		// Each upgraded item is redrawn in turn, so m_CurrentIndex ends on the last one in the
		// reply.
		for (int i = 0; i < datas.count; ++i)
		{
			RENNOTIA.MsgData_petEquipUpLevelUnit itemInfo = datas.items[i];
			ShowUpgradeInfo(itemInfo.itemguid);
		}
		 NoBGTips tips = MainPanelMgr.Instance.ShowDialog("NoBGTips", true) as NoBGTips;
		 // item was fetched from m_CurrentIndex before the redraw. The diff text compares it with
		 // a copy set one level lower.
		 RENNOTIA.ItemDataInfo itemCopy = RENNOTIA.BagMgr.copyTo(item);
		 itemCopy.ItemEquipAttr.mLevel = item.ItemEquipAttr.mLevel - 1;
		 string attr = string.Empty;
		 attr += RENNOTIA.ItemCommonFunc.MakeEquipUpgradeAttrDiffString(item, itemCopy, false, "[ffa919]", "[00cd12]");
		 // When intParameter is 1, the diff text is replaced by a master-activation header plus
		 // the current card's suit properties from EquipSuitMgr, added only when EquipSuitMgr
		 // returns data.
		 if(paramter.intParameter == 1)
		 {
			 attr = "[ffaa1b]激活装备升级大师属性\n";
			 EquipSuitUpDesc itemSuitDesc = new EquipSuitUpDesc();
			 int curCardId = EquipDataMgr.Instance.CurCardItemID;
			 RENNOTIA.BaseAttr baseData = RENNOTIA.CardMgr.Instance.getCard(curCardId);
			 itemSuitDesc.mData = EquipSuitMgr.Instance.getNetUpMasterProperty((RENNOTIA.PlayerAttr)baseData);
			 if(itemSuitDesc.mData != null)
				attr += itemSuitDesc.MakeAttrString("[ffa919]", "[00cd12]");
		 }
		 tips.m_Label.text = attr;	
	}
}
