/*
 * Shows the first-recharge reward pack and a button to top up or claim it. Awake wires the button
 * and the background mask, and Start builds one shouchongItem per item in the Libao record named
 * by global configure record 1. OnEnable subscribes to reward-result and role-property events,
 * plays the open tween and a UI sound. The button's label text doubles as its state: OnEventBtn
 * opens the recharge flow when it reads 储值, and otherwise requests the reward only if it is
 * unclaimed and the bag has room. The reward result then relabels the button and shows the reward
 * list.
 */
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine; 
using Configs;

public class shouchongPanel : PanelBase 
{
	public 	UIScrollView   scrollview;

	private const string mScrollView = "ScaleContainer/Scroll View";
	private const string mTable      = "ScaleContainer/Scroll View/Table"; 
	private const string mEventBtn   = "ScaleContainer/eventButton";
	/// <summary>
	/// A full-screen mask; tapping it closes the panel.
	/// </summary>
	private const string mMask		 = "mask";
	private UITable    table;
	private UIButton   eventbtn;  

	private	GameObject mMaskobj;
	
	private GameObject InstantiateResource(string strPrefab)
	{
		GameObject prefab = CoreEntry.gResLoader.Load(strPrefab, 0f, string.Empty, true) as GameObject;
		if (null == prefab)
		{
			return prefab;
		}
		
		prefab = GameObject.Instantiate(prefab) as GameObject;
		return prefab;
	}
	
	private GameObject LoadItem(GameObject grid)
	{
		string itemName = string.Format("item");
		GameObject newObj = InstantiateResource("UI/Prefabs/viprecharge/shouchongItem");
		if (null != newObj)
		{
			newObj.transform.parent = grid.transform;
			newObj.transform.localPosition = Vector3.zero;
			newObj.transform.localScale = Vector3.one;
			newObj.name = itemName;
		}
		
		return newObj;
	}
	
	void Awake()
	{	
		Transform evbtn    = transform.Find(mEventBtn);
		eventbtn    = evbtn.GetComponent<UIButton>();
		EventDelegate.Add(eventbtn.onClick, OnEventBtn);

		Transform btm_tatate = transform.Find(mTable);
		table       = btm_tatate.GetComponent<UITable>();

		mMaskobj      = transform.FindChild(mMask).gameObject;
		UIEventListener.Get(mMaskobj).onClick = OnClose;
	}

	// Use this for initialization
	void Start () 
	{	
		// If the configured pack has no Libao record, the panel builds no items and Start leaves
		// the button label as it was.
		Configs.Libao libao = Configs.CsvLoader.GetRecordLibao(CsvLoader.GetRecordGlobalConfigure(1).shouchongId);
		if (libao == null)
		{
			LogMgr.UnityError("首充检查libao配表!!");
			return;
		}
		
		// 添加图标
		for (int i = 0, iMax = libao.itemid.Length; i < iMax; ++i)
		{
			// itemid and itemcnt are parallel arrays read by the same index; ids unknown to the
			// item config are logged and skipped.
			int itemid = libao.itemid[i];
			ItemDataInfo itemData = BagMgr.GetItemFromItemDescConfig(itemid);
			if (itemData == null)
			{
				LogMgr.UnityError("首充检查libao配表!!");
				continue;
			}
			
			GameObject go = LoadItem(table.gameObject);
			if (go != null)
			{
				shouchongItem item = go.GetComponent<shouchongItem>();
				
				item.m_Id = itemData.ItemID;
				ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemData.ItemIcon);
				ItemCommonFunc.setQuartyByItemDataInfo(ref item.m_SpriteQuality, itemData, string.Empty);
				item.m_LabelName.text = itemData.ItemName;
	            // The chip sprite and the square quality texture appear only for debris items.
	            item.m_SpirteChip.gameObject.SetActive(itemData.Category == (int)EItemType.DEBRIS);
                item.m_TextureQualityfang.gameObject.SetActive(itemData.Category == (int)EItemType.DEBRIS);
                item.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemData.ItemQuality];
				item.m_LabelNumber.text = libao.itemcnt[i].ToString();
			}
		}
		
		table.Reposition();

		UILabel label;
		label = eventbtn.transform.Find("Label").GetComponent<UILabel>();
		if(RechargeMgr.Instance.GetChouChongReward())
		{
			label.text = "已领取";
		}else
		{
			label.text = "领取";
		}

	}
	
	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FIRST_RECHARGE_PRIZE, OnEventFirstRechargeAwardResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);
		StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
		
		CoreEntry.gAudioMgr.PlayUISound(200063, gameObject);
	}
	
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FIRST_RECHARGE_PRIZE, OnEventFirstRechargeAwardResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnEventMainRoleProperty);
	}

    /// <summary>
    /// Reapplies the button state whenever role properties change: claimed disables it with 已领取,
    /// unclaimed enables it with 领取.
    /// </summary>
    public void OnEventMainRoleProperty(GameEvent ge, EventParameter paramter)
    {
        if (eventbtn != null)
        {
            GameObject go = eventbtn.transform.Find("Label").gameObject;
            UILabel btnlable = go.GetComponent<UILabel>();
            if (RechargeMgr.Instance.GetChouChongReward())
            {
                if (btnlable != null)
                {
                    btnlable.text = "已领取";
                }
                eventbtn.isEnabled = false;
            }
            else
            {
                if (btnlable != null)
                {
                    btnlable.text = "领取";
                }
                eventbtn.isEnabled = true;
            }
        }
    }
	
	/// <summary>
	/// 首充返回领取结果
	/// </summary>
	public void OnEventFirstRechargeAwardResult(GameEvent ge, EventParameter paramter)
	{
        MsgData_sRetFirstRechargeResult msg = paramter.msgParameter as MsgData_sRetFirstRechargeResult;
        // A result of 1 leaves the button and the reward tips unchanged.
        if (msg.result == 1) return;

        UILabel text = eventbtn.transform.Find("Label").GetComponent<UILabel>();
        if (RechargeMgr.Instance.GetChouChongReward())
        {
            text.text = "已领取";
            eventbtn.isEnabled = false;
        }
        else
        {
            text.text = "领取";
            eventbtn.isEnabled = true;
        }


		int libaoId = CsvLoader.GetRecordGlobalConfigure(1).shouchongId;
		Configs.Libao libao = Configs.CsvLoader.GetRecordLibao(libaoId);
		if (libao == null)
		{
			LogMgr.UnityError("首充检查libao配表!!");
			return;
		}
		
		// The reward list is built from the pack config, not from the message, pairing each item
		// id with its count.
		MsgData_sUseItemResult itemMsg = new MsgData_sUseItemResult();
		itemMsg.items = new List<MsgData_sAwardItem>();
		
		// 添加图标
		for (int i = 0, iMax = libao.itemid.Length; i < iMax; ++i)
		{
			MsgData_sAwardItem itemData = new MsgData_sAwardItem();
            itemData.itemid = libao.itemid[i];
            itemData.itemcnt = libao.itemcnt[i];
			
			itemMsg.items.Add(itemData);
			
			// Item id 2 is reported as yuanbao and id 1 as gold, each together with the role's
			// current balance.
			if(itemData.itemid == 2)
			{
				DataAnalyser.instance.Coin_Get("首冲奖励", DataEvent.DE_YUANBAO, itemData.itemcnt, 0f, MainRole.Instance.yuanbao);
			}
			else if(itemData.itemid == 1)
			{
				DataAnalyser.instance.Coin_Get("首冲奖励", DataEvent.DE_GOLD, itemData.itemcnt, 0f, MainRole.Instance.money);
			}
		}
		
		GetItemTips.SetTipsItem(itemMsg.items, "获得物品", null);
	}
	
	private void OnEventBtn()
	{
		UILabel lable;
		lable = eventbtn.transform.Find("Label").GetComponent<UILabel>();

		// The action depends on the label text, so this string must match the one set in
		// OnWindowShowFinish.
		if (lable.text == "储值")
		{
            TipsBuyMgr.Inistance.goChongzhi();
            return;
		}

        // An already claimed reward does nothing; otherwise a full bag shows a tip instead of
        // sending the request.
        if (!RechargeMgr.Instance.GetChouChongReward())
        {
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            NetLogicGame.Instance.sendReqGetFristRechargePrize();
        }
	}
	
	/// <summary>
	/// After the open tween the label is chosen: 已领取 when claimed, 储值 when nothing has been
	/// recharged yet, otherwise 领取.
	/// </summary>
	private void OnWindowShowFinish(GameObject obj)
	{
		UILabel lable;
		lable = eventbtn.transform.Find("Label").GetComponent<UILabel>();
		if(RechargeMgr.Instance.GetChouChongReward())
		{
			lable.text = "已领取";
		}else
		{
            if (MainRole.Instance.firstrechargecount == 0)
            {
                lable.text = "储值";
            }
            else
            {
                lable.text = "领取";
            }
			
		}
	}
	
	/// <summary>
	/// Turns renderers back on for the whole panel, deactivates it, and then raises
	/// GE_MSG_AV_FINISH carrying this GameObject.
	/// </summary>
	private void OnHideFinish(GameObject obj)
	{
        CommonTools.SetRenderActive(transform, true);
        gameObject.SetActive(false);

		EventParameter eventparm = new EventParameter();
		eventparm.goParameter = this.gameObject;
		CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_AV_FINISH, eventparm);
	}
	
	public void OnClose(GameObject obj)
	{
		// Plays the hide tween; OnHideFinish deactivates the panel when it ends.
		StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
	}
}
