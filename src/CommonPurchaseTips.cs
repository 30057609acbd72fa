/*
 * Runs a quantity picker dialog for buying one store entry. The static FastPurchase checks the buy
 * limits, shows the dialog and fills its fields. The dialog's buttons change the chosen count, and
 * UpdateNumAndMoney turns that count into a count label, a remaining label and a total price.
 * OnBuyClick hands the id, the count and the displayed total to m_BuyCallback. FastPurchase sets
 * that callback to OnBuyCallback, which checks currency and jewel bag space before sending the buy
 * request. m_GoodsId, m_GoodsPrice, m_MaxBuyNum and m_AlreadyBuyTimes must all be set before
 * UpdateNumAndMoney runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonPurchaseTips : PanelBase
{
	public UISprite m_SpriteIcon;
	public UISprite m_SpriteQuality;
	public UILabel m_LabelName;
	public UILabel m_LabelNumber;
	public UILabel m_LabelDetail;
	public UILabel m_LabelBuyNumber;

	public UISprite m_SpriteMoneyType;
	public UILabel m_LabelTotalMoney;

	public UILabel m_LabelLeftTimes;

	public GameObject m_SmallBG;

	[HideInInspector]
	public BuyCallback m_BuyCallback;
	[HideInInspector]
	public int m_GoodsId;

	[HideInInspector]
	public int m_MaxBuyNum;

	[HideInInspector]
	public int m_GoodsPrice;

	IntSwith m_CurrentBuyNum = new IntSwith();

	[HideInInspector]
	public int m_AlreadyBuyTimes;

	int m_LastBuyNum = 1;

	private void Start()
	{
		m_CurrentBuyNum.Set(1);
	}

	private void OnEnable()
	{
		// Every showing starts the count back at 1.
		m_LastBuyNum = 1;

		m_CurrentBuyNum.Set(1);

		StartTweenScaleShow(m_SmallBG);
	}

	private void OnDisable()
	{
		m_CurrentBuyNum.Set(1);

		m_BuyCallback = null;
	}

	public void OnClose()
	{
		StartTweenScaleHide(m_SmallBG, OnHideFinish);
	}

	void OnHideFinish(GameObject obj)
	{
		Hide();
	}

	public void OnBuyClick()
	{
		if(m_BuyCallback != null)
		{
			// The price passed on is parsed back from the total label, so it is whatever
			// UpdateNumAndMoney last wrote there.
			m_BuyCallback(m_GoodsId, m_CurrentBuyNum.Get(), int.Parse(m_LabelTotalMoney.text));
		}
		OnClose();
	}

	public void OnAddClick()
	{
		 
		
		m_LastBuyNum = m_CurrentBuyNum.Get();

		m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() + 1);
		
		// Clamped first to m_MaxBuyNum and then to 999, so the count never passes the smaller of
		// the two.
		if (m_CurrentBuyNum.Get() > m_MaxBuyNum)
		{
			m_CurrentBuyNum.Set(m_MaxBuyNum);
		}

		if (m_CurrentBuyNum.Get() > 999)
		{
			m_CurrentBuyNum.Set(999);
		}

		UpdateNumAndMoney();
	}

	public void OnReduceClick()
	{
		m_LastBuyNum = m_CurrentBuyNum.Get();
		m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() - 1);
		
		
		if (m_CurrentBuyNum.Get() < 1)
		{
			m_CurrentBuyNum.Set(1);
		}
		
		
		UpdateNumAndMoney();
	}

	public void OnMaxClick()
	{
		m_LastBuyNum = m_CurrentBuyNum.Get();
		// Steps up by 10 with the same two caps as OnAddClick; for example, a count of 5 with 8
		// remaining becomes 8.
		m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() + 10);
		if (m_CurrentBuyNum.Get() > m_MaxBuyNum)
		{
			m_CurrentBuyNum.Set(m_MaxBuyNum);
		}

		if (m_CurrentBuyNum.Get() > 999)
		{
			m_CurrentBuyNum.Set(999);
		}

		UpdateNumAndMoney();
	}

	public void OnMinClick()
	{
		m_LastBuyNum = m_CurrentBuyNum.Get();

		// Steps down by 10 but never below 1; for example, 7 becomes 1.
		m_CurrentBuyNum.Set(m_CurrentBuyNum.Get() - 10);
		
		
		if (m_CurrentBuyNum.Get() < 1)
		{
			m_CurrentBuyNum.Set(1);
		}
		
		
		UpdateNumAndMoney();
	}

	//更新数字和总价
	public void UpdateNumAndMoney()
	{
		// Shows how many more could still be bought after this count; for example, a max of 8 and
		// a count of 3 shows 5.
		m_LabelLeftTimes.text = (m_MaxBuyNum - m_CurrentBuyNum.Get()).ToString();
		m_LabelBuyNumber.text = string.Format("{0}", m_CurrentBuyNum.Get());

		Configs.Store store = Configs.CsvLoader.GetRecordStore(m_GoodsId);
		// When change is 0 the price is flat: count times m_GoodsPrice.
		if(store.change == 0)
		{
			m_LabelTotalMoney.text = (m_CurrentBuyNum.Get() * m_GoodsPrice).ToString();
		}
		else
		{
			// Tiered pricing: each list entry covers purchase numbers leftinterval..rightinterval
			// at one price, and the entries are walked in list order. The first loop sums the cost
			// of the purchases already made, and the second sums the cost including this batch.
			// The difference is this batch's price. Example: tiers 1-2 at 10 and 3-5 at 20, 1
			// already bought, buying 3: first sum 10, second sum 2*10 + 2*20 = 60, so the total is
			// 50.
			System.Collections.Generic.List<Configs.storeprice> priceList = StorePriceMgr.Instance.GetPriceList(m_GoodsId);

			int totalMoney1 = 0;
			int totalMoney2 = 0;

			int tmpCount = m_AlreadyBuyTimes;
			for (int i = 0; i < priceList.Count; i++)
			{
				Configs.storeprice tmpPrice = priceList[i];
				// If the remaining count fits inside this tier, it is charged here and the loop
				// stops. Otherwise the whole tier is charged and the count shrinks by the tier's
				// width.
				if (tmpCount <= (tmpPrice.rightinterval - tmpPrice.leftinterval + 1))
				{
					totalMoney1 += tmpCount * tmpPrice.price;
					break;
				}
				else
				{
					totalMoney1 += (tmpPrice.rightinterval - tmpPrice.leftinterval + 1) * tmpPrice.price;
				}

				tmpCount -= (tmpPrice.rightinterval - tmpPrice.leftinterval + 1);
			}

			tmpCount = m_AlreadyBuyTimes + m_CurrentBuyNum.Get();
			for (int i = 0; i < priceList.Count; i++)
			{
				Configs.storeprice tmpPrice = priceList[i];
				if (tmpCount <= tmpPrice.rightinterval - tmpPrice.leftinterval + 1)
				{
					totalMoney2 += tmpCount * tmpPrice.price;
					break;
				}
				else
				{
					totalMoney2 += (tmpPrice.rightinterval - tmpPrice.leftinterval + 1) * tmpPrice.price;
				}

				tmpCount -= tmpPrice.rightinterval - tmpPrice.leftinterval + 1;
			}

			m_LabelTotalMoney.text = (totalMoney2 - totalMoney1).ToString();
		}
		
	}

	/// <summary>
	/// Receives the store id, the chosen count and the total price shown in the dialog.
	/// </summary>
	public delegate void BuyCallback(int goodsId, int num, int price);

	public static void FastPurchase(int id)
	{
		// The item id is mapped to a store id; an unmapped item gives 0, and the record lookup
		// then returns early when nothing is found.
		int storeId = RENNOTIA.StoreMgr.Instance.GetStoreIdByItemId(id);
		Configs.Store record_store = Configs.CsvLoader.GetRecordStore(storeId);
		if (record_store == null)
		{
			return;
		}

		Configs.ItemDesc recordItem = Configs.CsvLoader.GetRecordItemDesc(record_store.itemid);
		if (recordItem == null)
		{
			return;
		}

		RENNOTIA.GoodsData goodsData = RENNOTIA.StoreMgr.Instance.GetGoodData(storeId);
		// A MaxBuyTimes of 0 or less means no daily cap, so only a positive cap can block the
		// purchase here.
		if (goodsData != null && goodsData.MaxBuyTimes > 0 && goodsData.MaxBuyTimes - goodsData.AlreadyBuyTimes < 1)
		{
			RENNOTIA.Tips.SetTipsText("今日购买次数达到上限","FastPurchase");
			return;
		}

		// 检测商店道具购买等级
		if (RENNOTIA.MainRole.Instance.level < record_store.buylevel)
		{
			RENNOTIA.Tips.SetTipsText("未达到购买等级", "OnGoodsIconClick");
			
			return;
		}

		if (RENNOTIA.ItemCommonFunc.IsFullBag())
		{
			RENNOTIA.ItemCommonFunc.FullBagTips();
			return;
		}
		
		CommonPurchaseTips dialog = MainPanelMgr.Instance.ShowDialog("CommonPurchaseTips") as CommonPurchaseTips;
		
		RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref dialog.m_SpriteIcon, recordItem.itemIcon);
		RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref dialog.m_SpriteQuality, recordItem);
		dialog.m_LabelName.text = RENNOTIA.ItemCommonFunc.GetItemColorString(recordItem.category, recordItem.itemQuality) + recordItem.itemName;
		dialog.m_LabelNumber.text = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(record_store.itemid).ToString();
		dialog.m_LabelDetail.text = recordItem.description;
		
		RENNOTIA.ItemCommonFunc.SetMoneyType(ref dialog.m_SpriteMoneyType, RENNOTIA.MoneyType.MT_GOLD);
		


		
		// Without goods data the cap stays 999, and the price and already-bought count keep
		// whatever values the dialog already held.
		dialog.m_MaxBuyNum = 999;
		if (goodsData != null)
		{
			dialog.m_GoodsPrice = goodsData.Price;
			if (goodsData.MaxBuyTimes > 0)
			{
				dialog.m_MaxBuyNum = goodsData.MaxBuyTimes - goodsData.AlreadyBuyTimes;
			}
			dialog.m_AlreadyBuyTimes = goodsData.AlreadyBuyTimes;
		}
		// The store id must be set before UpdateNumAndMoney, which looks up the store record by
		// it.
		dialog.m_GoodsId = storeId;
		dialog.UpdateNumAndMoney();
		dialog.m_BuyCallback = OnBuyCallback;
	}

	public static void OnBuyCallback(int storeId, int num, int price)
	{
		// Checks the yuanbao balance against the total; a shortfall opens the recharge prompt
		// instead of buying.
		if (RENNOTIA.MainRole.Instance.yuanbao < price)
		{
			TipsBuyMgr.Inistance.preGoChongzhiDialog();
			return;
		}
		Configs.Store store = Configs.CsvLoader.GetRecordStore(storeId);

		RENNOTIA.ItemDataInfo item = RENNOTIA.BagMgr.GetItemFromItemDescConfig(store.itemid);
		
		if(item != null)
		{
			DataAnalyser.instance.OnEvent(RENNOTIA.DataEvent.ItemType[item.Category],item.ItemName);
		}


		if(item != null && item.Category  == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_JEWEL)
		{
			Dictionary<RENNOTIA.BAG_TYPE, int> bagItemsCount = RENNOTIA.BagMgr.Instance.GetBagItemsCount();
			// Jewel purchases are refused when the jewel bag would come within 5 of its configured
			// limit.
			if (bagItemsCount[RENNOTIA.BAG_TYPE.JEWEL] + num > CsvMgr.GetGlobalConfig().BagCountLimitJewel- 5)
			{
				RENNOTIA.ItemCommonFunc.FullJewelTips();
				return;
			}
		}



		RENNOTIA.NetLogicGame.Instance.sendReqBuyStoreItem(storeId, num);
		
		// Logs the spend together with a balance computed locally as the current balance minus the
		// price.
		DataAnalyser.instance.Coin_Use("商城购买",RENNOTIA.DataEvent.DE_YUANBAO, (long) price,(long) (RENNOTIA.MainRole.Instance.yuanbao - price));
	}

   
	
}
