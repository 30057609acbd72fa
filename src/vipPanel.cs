/*
 * Shows VIP levels, their gift packs and their rights list. When enabled, it listens for the
 * gift-pack purchase result and later opens the common top bar. `ShowShopInfo` then sets the
 * browsed level `nVip` to the player's level and shows progress toward the next level, and
 * `ShowVipInfo` renders that browsed level. The previous and next buttons move `nVip` within the
 * VIP table. Buying sends a request; a zero result marks that level's pack as bought and redraws.
 */
using UnityEngine;
using System;
using RENNOTIA;
using System.Collections.Generic;
using Configs;

public class vipPanel : PanelBase
{
	//*****************************Single UIPanel*******************************
	public UILabel curVip;
	public UILabel nextvipDesc;
	public UISlider vipProgress;
	public UILabel viptitle;
	public UIButton preVipBtn;
	public UIButton nextVipBtn;
	public UIButton m_ButtonRecharge;
	public UIButton m_ButtonReturn;

    public UILabel m_LabelInfoVip;//vip信息
    public UIScrollView scrollview;//vip礼包显示
	public UILabel mLabelBuylibao;
	public GameObject mBtnBuyLibaio;
	public GameObject mSpriteHintLibao;
	public UISprite mSpriteHasBuyLibao;

    private CommonTopBar m_CommonTopBar;

	/// <summary>
	/// The pools reuse item instances between redraws; `ShowVipInfo` clears the active items before
	/// refilling the pools.
	/// </summary>
	private TempListItemPool<VipGoodsItem> mGridItemsGroup = new TempListItemPool<VipGoodsItem>( );
	private TempListItemPool<VipRightsItem> VipRightsItemGroup = new TempListItemPool<VipRightsItem>( );



    /// <summary>
    /// The level being browsed, which may differ from the player's own level. `OnBuyLibao` and
    /// `OnEventVipBagResult` both read it.
    /// </summary>
    int nVip=0;
    public UILabel mCurPrice;
    public UILabel mOldPrice;
    public GameObject mMaskBg;//遮挡物
    public GameObject mZhouyu;//周瑜
    public GameObject mShunshangxiang;//顺尚香
    public UIGrid m_GridItems;
    public UIGrid m_GridRights;
    /// <summary>
    /// Suppresses the scroll-view reset on the first render only.
    /// </summary>
    bool bFirst = true;

    public vipPanel()
	{

	}

	public override void Init()
	{
		base.Init();
    }
    /// <summary>
    /// Returns null when the load fails; otherwise returns a new, unparented instance.
    /// </summary>
    GameObject InstantiateResource(string strPrefab)
    {
        GameObject itemPrefab = CoreEntry.gResLoader.Load(strPrefab, typeof(GameObject), LoadResType.TYPE_GENERAL) as GameObject;
        if (null == itemPrefab) {
            return itemPrefab;
        }
        itemPrefab = Instantiate(itemPrefab) as GameObject;
        return itemPrefab;
    }
    /// <summary>
    /// Parents the item under the grid and resets its local position and scale.
    /// </summary>
    GameObject LoadItem(GameObject grid)
    {
        string itemName = "item";
        GameObject item = InstantiateResource("UI/Prefabs/viprecharge/RechargeItem");
        if (null != item) {
            item.transform.parent = grid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.name = itemName;
        }
        return item;
    }
    void Awake()
    {
    }
    GameObject AddObjToGrid( string path, UIGrid grid )
    {
        return NGUITools.AddChild( grid.gameObject, CoreEntry.gResLoader.Load( path, typeof( GameObject ), LoadResType.TYPE_GENERAL ) as GameObject );
    }
    void Start()
    {
		UIEventListener.Get (m_ButtonRecharge.gameObject).onClick = OnRecharge;
		UIEventListener.Get (preVipBtn.gameObject).onClick = OnPreVipBtn;
		UIEventListener.Get (nextVipBtn.gameObject).onClick = OnNextVipBtn;
    }

	void OnEnable()
	{
        // When this config value is 0, the panel returns to the previous panel and never registers
        // the result listener.
        if (CsvMgr.GetGlobalConfig().HaremSwitch == 0)// 后宫开关 0为关1为开
        {
            OnReturnPrePanel(false);
            return;
        }
        CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_VIPBAG_RESULT, OnEventVipBagResult);
        // Defers filling the panel to a later call of `DelayShowTopBar`, which opens the top bar
        // and then populates both views.
        Invoke("DelayShowTopBar", 0.001f);
	}

	void OnDisable()
	{
        // Pairs with the listener added in `OnEnable`, so re-enabling does not stack handlers.
        CoreEntry.gEventMgr.RemoveListener ( GameEvent.GE_MSG_VIPBAG_RESULT, OnEventVipBagResult );
	}


	public void OnEventVipBagResult( GameEvent ge, EventParameter paramter )
	{
		MsgData_sVIPBagResult msg = paramter.msgParameter as MsgData_sVIPBagResult;

		// Only a result of 0 is handled; any other value leaves the UI unchanged.
		if ( msg.result == 0 )
		{
			// Marks the level currently browsed, not the level that was requested. For example,
			// level 3 sets bit 8.
			RechargeMgr.Instance.vipbag |= ((uint)1 << nVip);

			Configs.VIP vip = CsvLoader.GetRecordVIP( nVip );
			if ( vip == null )
			{
				LogMgr.UnityError ("检查vip表");
				return;
			}
			Configs.Libao libao = CsvLoader.GetRecordLibao( vip.itemid );
			if ( libao == null )
			{
				LogMgr.UnityError ("没有找到礼包 id: " + vip.itemid );
				return;
			}

			int n = libao.itemid.Length;
			List<MsgData_sAwardItem> award = new List<MsgData_sAwardItem> ();

			for ( int i = 0; i < n; i++ )
			{
				int type = libao.itemid[i];
				MsgData_sAwardItem data = new MsgData_sAwardItem();
				data.itemid = type;
				data.itemcnt = libao.itemcnt[i];
				award.Add(data);
				// Item id 2 is reported as yuanbao and id 1 as gold; other items are only shown in
				// the tip.
				if (data.itemid == 2) {
				    DataAnalyser.instance.Coin_Get("VIP礼包", DataEvent.DE_YUANBAO, data.itemcnt, 0f, MainRole.Instance.yuanbao);
				} else if (data.itemid == 1) {
				    DataAnalyser.instance.Coin_Get("VIP礼包", DataEvent.DE_GOLD, data.itemcnt, 0f, MainRole.Instance.money);
				}
			}

			GetItemTips.SetTipsItem (award, "获得奖励", null );

			ShowVipInfo( );
		}
	}

	void OnWindowShowFinish( GameObject obj )
	{
		ShowShopInfo ();
		ShowVipInfo( );
	}

	void OnHideFinish( GameObject obj )
	{
		gameObject.SetActive (false);
	}

	void OnReturn( GameObject obj )
	{
		Hide (true);
	}

	void OnRecharge( GameObject obj )
	{
		TipsBuyMgr.Inistance.goChongzhi( );
	}

	public void OnBuyLibao( )
	{
        // Does nothing if this level's pack is already bought.
        if (!RechargeMgr.Instance.ISVipBag(nVip)) {
            Configs.VIP vip = CsvLoader.GetRecordVIP(nVip);
            if (vip == null) {
                LogMgr.UnityError("检查vip表");
                return;
            }

            // For example, a discount of 300 with 250 yuanbao shows the tip and sends no request.
            if (vip.discount > MainRole.Instance.yuanbao) {
                Tips.SetTipsText("元宝不足", "onbuylibao");
                return;
            }

            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }

		    // The spend is logged before the server replies, using the expected remaining balance.
		    DataAnalyser.instance.Coin_Use("购买VIP礼包", DataEvent.DE_YUANBAO, vip.discount, MainRole.Instance.yuanbao - vip.discount);

            NetLogicGame.Instance.sendReqTakeVipLevelBag((byte)nVip);
        }
	}

	void OnPreVipBtn( GameObject obj)
	{
		nVip--;
		// Clamps at level 0.
		if ( nVip < 0 )
		{
			nVip = 0;
		}

		ShowVipInfo( );
	}

	void OnNextVipBtn (GameObject obj)
	{
		nVip++;

		CsvTable table = CsvMgr.Instance.getTable("VIP");
		// Clamps to the last row index. For example, with 16 rows the maximum is 15.
		if ( nVip > table.Count-1)
		{
			nVip = table.Count-1;
		}
		ShowVipInfo( );
	}

    void ShowShopInfo()
    {
        // Each time the panel is shown, browsing restarts at the player's own level.
        nVip = MainRole.Instance.viplevel;
        curVip.text = string.Format("{0}", MainRole.Instance.viplevel);
        Configs.VIP vipNext = CsvLoader.GetRecordVIP(MainRole.Instance.viplevel + 1);

        // No record for the next level means the player is at the top level, so the bar is shown
        // full.
        if (vipNext == null)
        {
            LogMgr.UnityError("vip");
            nextvipDesc.text = "VIP达到满级";
            vipProgress.value = 1f;
        }


        if (vipNext != null)
        {
            // Example: next price 1000 with 400 recharged gives "再储值600元宝".
            nextvipDesc.text = string.Format("再储值{0}元宝,你将成为VIP{1}", vipNext.price - MainRole.Instance.totalrechargecount, MainRole.Instance.viplevel + 1);
        }

        if (vipNext != null)
        {
            // Continuing that example, the value is 400/1000 = 0.4 and the thumb shows "400/1000".
            vipProgress.value = MainRole.Instance.totalrechargecount * 1f / vipNext.price;
            vipProgress.transform.FindChild("Thumb").GetComponent<UILabel>().text = MainRole.Instance.totalrechargecount + "/" + vipNext.price;
        }
    }

    void ShowVipInfo()
    {
        mSpriteHintLibao.SetActive(RechargeMgr.Instance.ISVipHint(nVip));
        viptitle.text = string.Format("{0}", nVip);

        // One model is shown above level 5 and the other at level 5 and below.
        mZhouyu.transform.SetRenderActive(nVip > 5);
        mShunshangxiang.transform.SetRenderActive(nVip <= 5);
        Configs.VIP vip = CsvLoader.GetRecordVIP( nVip );
        if ( vip == null )
        {
            LogMgr.UnityError ("检查vip表");
            return;
        }

        // Both buttons are re-enabled first, so the state from an earlier call does not stick.
        // Each end of the table then disables one of them.
        preVipBtn.isEnabled = true;
        nextVipBtn.isEnabled = true;

        CsvTable table = CsvMgr.Instance.getTable("VIP");
        if ( nVip == table.Count-1)
        {
            nextVipBtn.isEnabled = false;
        }

        if ( nVip == 0)
        {
            preVipBtn.isEnabled = false;
        }

        m_LabelInfoVip.text = string.Format("VIP{0}特权", nVip);

        Configs.Libao libao = CsvLoader.GetRecordLibao( vip.itemid );
        if ( libao == null )
        {
            LogMgr.UnityError ("没有找到礼包 id: " + vip.itemid );
            return;
        }

        int n = libao.itemid.Length;

        mGridItemsGroup.CleanUpActiveItem( false );

        int nIndex = 0;

        // Items with no `ItemDesc` are skipped without using a grid slot, because `nIndex` only
        // advances for items that are shown.
        for ( int i = 0; i < n; i++ )
        {
            int nItemId = libao.itemid[i];
            ItemDesc desc = CsvLoader.GetRecordItemDesc( nItemId );
            if ( desc == null )
            {
                continue;
            }

            VipGoodsItem goodItem = mGridItemsGroup.GetActiveItem( m_GridItems.gameObject, CommonTools.LoadResouce<GameObject>("UI/Prefabs/viprecharge/VipGoodsItem") );

            // The grid has two columns. For example, `nIndex` 3 gives c=1, r=1, which places the
            // item at (120, -120).
            int c = nIndex % 2;
            int r = nIndex / 2;
            goodItem.transform.localPosition = new Vector3( 120*c, -120*r );

            goodItem.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
            ItemCommonFunc.SetIconBySplitName(ref goodItem.m_SpriteIcon, desc.itemIcon );
            goodItem.m_LabelNumber.text = libao.itemcnt[i].ToString();
            goodItem.m_LabelName.text = desc.itemName;
            goodItem.mItemId = nItemId;

			ItemDataInfo data = new ItemDataInfo();
			data.ItemConfig = desc;

			goodItem.m_textureYuan.color = ItemConstNameMap.cQuartyCommonNameColorMap[data.ItemQuality];
			goodItem.m_textureFang.color = ItemConstNameMap.cQuartyCommonNameColorMap[data.ItemQuality];

			ItemCommonFunc.setQuartyByItemDataInfo( ref goodItem.m_SpriteQuality, data, string.Empty );

			// After both textures are tinted by quality, only the square one is shown.
			goodItem.m_textureYuan.transform.gameObject.SetActive( false );
			goodItem.m_textureFang.transform.gameObject.SetActive( true );

			nIndex++;
        }

        mCurPrice.text = vip.discount.ToString();
        mOldPrice.text = vip.yuanbao.ToString();

		// `ISVipBag` decides between the buy button and the bought sprite, and sets the label
		// text.
		mBtnBuyLibaio.SetActive (!RechargeMgr.Instance.ISVipBag( nVip ));
		mSpriteHasBuyLibao.gameObject.SetActive ( RechargeMgr.Instance.ISVipBag( nVip ) );
		mLabelBuylibao.text = !RechargeMgr.Instance.ISVipBag( nVip )?("购买"):("已购买");
		UIButton btn = mLabelBuylibao.transform.parent.GetComponent<UIButton>(); 
		// The button is reset to Normal first, so browsing back from a higher level re-enables it.
		btn.SetState(UIButtonColor.State.Normal,true);
		BoxCollider boxCollider = btn.GetComponent<BoxCollider> ();
		boxCollider.enabled = true;
		// Levels above the player's own are shown with the button disabled and its collider off,
		// so that pack cannot be clicked.
		if ( MainRole.Instance.viplevel < nVip )
		{
			btn.SetState ( UIButtonColor.State.Disabled ,true);
			boxCollider.enabled = false;
		}

        //VIP特权列表
        string text = vip.desc.Replace('\\',' ');
        // Backslashes become spaces and the text is split on the letter 'n', so a literal "\n" in
        // the table text acts as a line break. For example, "a\nb" becomes "a " and "b".
        string[] ds = text.Split('n');

		VipRightsItemGroup.CleanUpActiveItem( false );
        n = 0;
        for (int i = 0; i < ds.Length; i++)
        {
			string line = ds[i];
			// Lines shorter than 3 characters are skipped. Rows are placed 36 units apart by `n`,
			// which counts only the lines shown.
			if ( line.Length < 3 )
			{
				continue;
			}

			VipRightsItem item = VipRightsItemGroup.GetActiveItem( m_GridRights.gameObject, CommonTools.LoadResouce<GameObject>("UI/Prefabs/viprecharge/VipRightsItem") );
			item.transform.localPosition = new Vector3(0, -36 * n);

			string[] sd = line.Split( '#' );
			// A line of the form "sprite#text" sets its own icon. Any other line uses the default
			// icon and the whole line as text.
			if ( sd.Length >= 2 )
			{
				item.m_SpriteFlag.spriteName = sd[0];
				item.m_LabelText.text = (i + 1) + " " +  sd[1]; 
			}
			else
			{
				item.m_SpriteFlag.spriteName = "VIP_jt_icon";
				item.m_LabelText.text = (i + 1) + " " +  ds[i]; 
			}

            n ++;
        }
        // The scroll view resets only on calls after the first one.
        if (!bFirst)
        {
            scrollview.ResetPosition();
        }
        if (bFirst)
        {
            bFirst = false;
        }
    }

	public override void OnReturnPrePanel(bool hasEffect = true) 
	{
		// Falls back to the main UI panel when there is no previous panel to return to.
		if( !MainPanelMgr.Instance.ReturnPrePanel(true) )
			MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);	
	}

	void DelayShowTopBar()
	{
		// Keeps the top bar reference, then fills the shop and VIP views.
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
		OnWindowShowFinish (null);
	}
		
	public override string getPanelName() {
		return "VIP特权";
	}


}
