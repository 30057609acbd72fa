/*
 * Shows the recharge shop: the player's VIP level, progress toward the next level, and one
 * RechargeItem row per listed recharge entry. Init registers the child widget paths, and Start
 * looks up those same paths, wires the close and tiequan buttons and builds the rows, storing each
 * by its UI index. OnEnable subscribes to recharge info and success events and plays the open
 * tween. The table is pushed out of view until the tween ends, then laid out and refreshed.
 * ShowShopInfo is the one refresh routine; Start, both events and the tween's end all call it, and
 * it rewrites every stored row from the recharge config.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Configs;

public class RechargePanel : PanelBase
{    
	private const string mScrollView = "ScaleContainer/Scroll View";
	private const string mTable = "ScaleContainer/Scroll View/Table";
	private const string mCurVip = "ScaleContainer/curVip";
	private const string mNextVip = "ScaleContainer/nextVip";
	private const string mNextVIPDesc = "ScaleContainer/nextVip/desc";
	private const string mTiequanButton = "ScaleContainer/tiequanButton";
	private const string mVipProgress = "ScaleContainer/vipProgress Bar";
    private UILabel  curVip;
	private UILabel  nextVip;				// 下一级VIP
	private UILabel  nextVIPDesc;			//下级vip等级奖励
	private UISlider vipProgress;			// VIP：进度条
	private UIScrollView scrollview;
	private UITable	 table;					// 充值条目
	private GameObject closeBtn;

	/// <summary>
	/// Rows are keyed by the UI index they were built for, not by recharge id, so indices skipped
	/// in Start leave gaps in the keys.
	/// </summary>
	Dictionary<int, RechargeItem> mContainItems = new Dictionary<int, RechargeItem>();

	public RechargePanel()
	{ 
	}
     
	public override void Init()
    {
		base.Init();

		AddSubObject<UIScrollView>(mScrollView);	// 滑动窗口
		AddSubObject<UITable>(mTable);				// 表格
		AddSubObject<UILabel>(mCurVip);				// VIP
		AddSubObject<UILabel>(mNextVip);			// 下一级VIP
		AddSubObject<UILabel>(mNextVIPDesc);		// 下级vip等级奖励
		AddSubObject<UIButton>(mTiequanButton);
		AddSubObject<UISlider>(mVipProgress);		// VIP进度条
    }

	/// <summary>
	/// Returns a new instance of the loaded prefab, or null when the loader yields no GameObject.
	/// </summary>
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

	/// <summary>
	/// Puts one RechargeItem instance under the given parent with zero local offset and unit scale
	/// so the table can lay it out; returns null if loading failed.
	/// </summary>
	private GameObject LoadItem(GameObject grid)
    {
        string itemName = string.Format("item");
        GameObject newObj = InstantiateResource("UI/Prefabs/viprecharge/RechargeItem");
        if (null != newObj)
        {
            newObj.transform.parent = grid.transform;
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localScale = Vector3.one;
            newObj.name = itemName;
        }

        return newObj;
    }
	
	// Use this for initialization
	void Start ()
    {
		curVip				= FindSubObject<UILabel>(mCurVip);
		nextVip				= FindSubObject<UILabel>(mNextVip);
		vipProgress			= FindSubObject<UISlider>(mVipProgress);
		scrollview			= FindSubObject<UIScrollView>(mScrollView);
		table				= FindSubObject<UITable>(mTable);
		nextVIPDesc			= FindSubObject<UILabel>(mNextVIPDesc);

		closeBtn = transform.FindChild("ScaleContainer/BtnClose").gameObject;
		UIEventListener.Get(closeBtn).onClick = OnReturn;

		Transform tiequanButton = FindSubObject<Transform>(mTiequanButton);
		UIEventListener.Get(tiequanButton.gameObject).onClick = OnTiequan;
		// The tiequan button is shown only when the global HaremSwitch setting is 1.
		tiequanButton.gameObject.SetActive(CsvMgr.GetGlobalConfig().HaremSwitch == 1);

        // 初始化充值列表
		int count = RechargeMgr.Instance.Count();
        // UI indices run from 1 to Count inclusive; an entry that is missing or has order 0 gets
        // no row.
        for (int i = 1; i <= count; ++i)
		{
			Recharge rechargeCvs = RechargeMgr.Instance.GetRechargeByUIIndex(i);
			if (rechargeCvs == null || rechargeCvs.order == 0)
			{
				continue;
			}

			GameObject grid = this.LoadItem(table.gameObject);

			RechargeItem item = grid.GetComponent<RechargeItem>();
			// Only the recharge id is stored here; price, icon and text are filled in later by
			// ShowShopInfo.
			mContainItems[i] = item;
			item.mRechargeID = rechargeCvs.id;
		}
		
		// 显示商店列表
		ShowShopInfo();
	}
	
	void OnEnable()
	{
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnEventRechargeSuccess);
		StartTweenScale();	
	}
	
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_SUCCESS, OnEventRechargeSuccess);
  	}
	
	/// <summary>
	/// 充值列表信息，收到后刷新界面
	/// </summary>
	public void OnEventRechargeInfo(GameEvent ge, EventParameter paramter)
	{
		ShowShopInfo();
	}

	public void OnEventRechargeSuccess(GameEvent ge, EventParameter paramter)
	{
		ShowShopInfo();
	}

	public void StartTweenScale()
	{	
		// The table is hidden by its z offset while the container scales up; OnWindowShowFinish
		// brings it back.
		SetShowEnable(transform.FindChild(mTable),false);
		StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
	}
	
	/// <summary>
	/// Runs when the open tween ends: shows the table again, lays out its rows, resets the scroll
	/// view and refreshes all text.
	/// </summary>
	private void OnWindowShowFinish(GameObject obj)
	{
		SetShowEnable(table.transform,true);
		table.Reposition();
		scrollview.ResetPosition();
		ShowShopInfo();
	}

	private void OnHideFinish(GameObject obj)
	{
		gameObject.SetActive(false);
	}

	private void OnReturn(GameObject obj)
	{
		Hide(true);
	}

	private void OnTiequan(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("RechargePanel", true);
		MainPanelMgr.Instance.ShowPanel("vipPanel", true, null);
	}

	/// 显示商店信息：Vip等级、进度条
	private void ShowShopInfo()
	{
		if (curVip != null)
		{
			curVip.text = string.Format("VIP{0}", MainRole.Instance.viplevel);
		}

		// If there is no VIP record for the next level, the player is treated as max level: the
		// bar is full and the reward text is hidden.
		VIP nextVipObj = CsvLoader.GetRecordVIP(MainRole.Instance.viplevel + 1);
		if (nextVipObj == null)
		{
			LogMgr.UnityError("vip");
			if (nextVip != null)
			{
				nextVip.text = "VIP达到满级";
			}

			if (vipProgress != null)
			{
				vipProgress.value = 1f;
			}

			if (nextVIPDesc != null)
			{
				SetShowEnable(nextVIPDesc.transform,false);
			}
		}
		else
		{
			if (nextVIPDesc != null)
			{
				// Shows what is still needed: next level price minus total recharged. For example,
				// a price of 1000 with 300 recharged shows 700 toward the next VIP level.
				nextVIPDesc.text = string.Format("[adcbfe]{0}元宝,即可成为：[-][ffd800]VIP{1}[-]", nextVipObj.price - MainRole.Instance.totalrechargecount, MainRole.Instance.viplevel + 1);
				SetShowEnable(nextVIPDesc.transform,true);
			}

			if (vipProgress != null)
			{
				// The share of the next level's price already recharged; 300 of 1000 gives 0.3.
				vipProgress.value = MainRole.Instance.totalrechargecount / (float)nextVipObj.price;
			}
		}

		//更新充值信息
		List<int> keys = new List<int>(mContainItems.Keys);
		for (int i = 0; i < keys.Count; ++i)
		{
			RechargeItem item = mContainItems[keys[i]];
			//屏蔽领取过月卡
			if (item.mRechargeID == CsvMgr.GetGlobalConfig().monthcardpZhongShenBuyId)
			{
				int dailyTaskId = CsvMgr.GetGlobalConfig().monthcardpZhongShenId;
				DailyTask mDailyTask = CsvLoader.GetRecordDailyTask(dailyTaskId);
				bool get = DailyTaskMgr.Instance.GetAward(mDailyTask.id);
				bool open = DailyTaskMgr.Instance.GetFlag(mDailyTask.id);
				if (!open && !get)
				{
					item.gameObject.SetActive(true);
				}
				else
				{
					item.gameObject.SetActive(false);
					continue;
				}
			}
			
			Recharge rechargeCvs = RechargeMgr.Instance.GetRechargeByID(item.mRechargeID);
			bool isSC = RechargeMgr.Instance.IsSC(item.mRechargeID);

			item.price.text = string.Format("${0}", rechargeCvs.usdprice);
			item.icon.spriteName = rechargeCvs.icon;
			item.icon.MakePixelPerfect();
			
			// Type 1 rows show the first flag sprite only when IsSC holds, type 2 rows always show
			// the second, and every other case hides the flag.
			if (rechargeCvs.tp == 1 && isSC != false)
			{
				item.flag.spriteName = "CZ_Icon_01";
				SetShowEnable(item.flag.transform,true);
			}
			else if (rechargeCvs.tp == 2)
			{
				item.flag.spriteName = "CG_GK_Icon_02";
				SetShowEnable(item.flag.transform,true);
			}
			else
			{
				SetShowEnable(item.flag.transform,false);
			}
			
			string descStr = null;
			if (isSC)
			{
				descStr = rechargeCvs.desc;
			}
			else
			{
				descStr = rechargeCvs.desc2;
			}

			item.desc.text = descStr;
			
			// Type 1 rows are named by their item count and type 2 rows by their config name;
			// other types keep the label's current text.
			if (rechargeCvs.tp == 1)
			{
				item.name.text = string.Format("{0}元宝", rechargeCvs.rechargeitemcnt);
			}
			else if (rechargeCvs.tp == 2)
			{
				item.name.text = rechargeCvs.name;
			}
		
			// The effect texture renders only for type 2 rows.
			CommonTools.SetRenderActive(item.effectTex.transform,(rechargeCvs.tp == 2));
		}
	}

	/// <summary>
	/// Shows or hides by setting local z to 0 or 5000 instead of deactivating, so the object and
	/// its components stay active.
	/// </summary>
	private void SetShowEnable(Transform go,bool isShow)
	{
		Vector3 position = go.localPosition;
		position.z = isShow ? 0 : 5000;
		go.localPosition = position;
	}
}
