/*
 * Lazily created singleton holding the discount shop's state: the latest shop info, the refresh
 * counters and the per-currency lookup arrays. Items read it for prices and balances, and the
 * panel reads it for the list and the countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class RandomMallMgr
{
	/// <summary>
	/// Parallel arrays indexed by costid - 1: icon, display name and the MainRole field name read
	/// by reflection.
	/// </summary>
	public string[] m_MoneyTypeIconStr = { "tb_icon", "jb_icon" };
	public string[] m_MoneyNameStr = { "金币", "元宝" };
	public string[] m_PropStr = { "money", "yuanbao" };
	public int buyresfhtimes = 0;
	public int singlelefttime = 0;
	public int totallefttime = 0;
	public MsgData_sGetRandShopInfo mDataInfo;

	public void Inittestdata()
	{
		mDataInfo = new MsgData_sGetRandShopInfo();
		mDataInfo.items = new List<MsgData_RandShopItem>();
		for (int n = 0; n < 6; n++)
		{
			MsgData_RandShopItem d = new MsgData_RandShopItem();
			d.itemid = 6200;
			d.ncnt = 5;
			d.price = 500;
			d.costid = 1;
			d.bttype = 1;
			d.discount = 80;
			mDataInfo.items.Add(d);
		}
	}
	
	private static RandomMallMgr sInstance;
	public static RandomMallMgr Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = new RandomMallMgr();
			}
			return sInstance;
		}
	}
	
	/// <summary>
	/// Marks the first slot with a matching nindex as bought (bttype 1). It does nothing if no slot
	/// matches and needs mDataInfo set.
	/// </summary>
	public void OnEventDiscountStoresBuyItem(MsgData_sBuyRandShopItem data)
    {
		for (int i = 0; i < mDataInfo.items.Count; ++i)
		{
			if (mDataInfo.items[i].nindex == data.nindex)
			{
				mDataInfo.items[i].bttype = 1;
				break;
			}
		}
	}
	
	/// <summary>
	/// True while free refreshes remain.
	/// </summary>
	public bool SpriteHint()
    {
		return MainRole.Instance.discountstores > 0;
	}
}
