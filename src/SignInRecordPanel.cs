/*
 * Lays out the monthly sign-in calendar in a fixed pool of 31 cells. It fills one cell per
 * SignMonth record that belongs to the sign month and whose day fits in the server's current
 * month, and hides the unused cells. OnRequestSignInfo stores new sign info and reruns the layout
 * while shown. A click signs today, or prices a make-up day and asks for confirmation before
 * sending. Sign results of type 0 report currency gains, clear the cells' items and show the
 * received items.
 */
using System;
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

public class SignInRecordPanel : BaseActivitySinglePanel
{
	public UIGrid m_GridSignInRecord;
	private MsgData_sSignInfo m_SignInfo;
	public UILabel mSignCount;

    /// <summary>
    /// Filled in Awake from children named SignInAwardItem1 through SignInAwardItem31, at indices 0
    /// to 30, and used in that order.
    /// </summary>
    public List<SignInAwardItem> mCacheItem = new List<SignInAwardItem>();

    void Awake()
    {
        for (int i = 1; i < 32; i++)
        {
            mCacheItem.Add(m_GridSignInRecord.transform.FindChild("SignInAwardItem" + i).GetComponent<SignInAwardItem>());
        }
    }
	/// <summary>
	/// Does nothing until sign info has arrived; otherwise stops any earlier layout run so two
	/// coroutines never write the same cells.
	/// </summary>
	void OnEnable()
    {
        if (m_SignInfo == null)
		{
			return ;
		}
        StopAllCoroutines();
        StartCoroutine(InitForFram());
	}

    IEnumerator InitForFram()
    {
        CsvTable signTable = CsvMgr.Instance.getTable("SignMonth");
        int nSignCount = 0;
        int posIndex = 0;
        int count = 0;
        DateTime severdate = MainRole.Instance.GetServerCurTime();
        // In a 30-day month this is 30, so a record for day 31 is skipped.
        int days = DateTime.DaysInMonth(severdate.Year, severdate.Month);
        int mActiveIndex = 0;
        for (int i = 0; i < signTable.Count; i++)
        {
            Configs.SignMonth tempRecord = signTable.mList[i] as Configs.SignMonth;
            if (tempRecord.month != m_SignInfo.monthno || tempRecord.day > days)
            {
                continue;
            }
            // mActiveIndex counts only kept records, so cells fill in order with no gaps.
            SignInAwardItem script = mCacheItem[mActiveIndex++];
            CommonTools.SetRenderActive(script.transform, true);
            // Five columns: posIndex 7 gives column 2, row 1, so the cell sits at (280, -143).
            int posX = posIndex % 5;
            int posY = posIndex / 5;
            posIndex++;
            script.transform.localPosition = new Vector3(posX * 140, posY * -143);
            // Yields at the start of each grid row, so one row is filled per frame.
            if (posX == 0)
            {
                yield return null;
            }
            script.m_LabelDay.text = string.Format("第{0}天", tempRecord.day);
            if (tempRecord.vip != 0)
            {
                script.m_LabelVipLevel.gameObject.SetActive(true);
                script.m_LabelVipLevel.text = string.Format("V{0}翻倍", tempRecord.vip);
            }
            else
            {
                script.m_LabelVipLevel.gameObject.SetActive(false);
            }
            script.m_BagItem.mHit.gameObject.SetActive(false);
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(tempRecord.itemid);
            ItemCommonFunc.SetIconBySplitName(ref script.m_BagItem.icon, itemDesc.itemIcon);
            script.m_BagItem.m_LabelNumber.text = tempRecord.itemcnt.ToString();
            script.m_BagItem.chipSprite.gameObject.SetActive(itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
            script.m_BagItem.m_TextureQualityfang.gameObject.SetActive(itemDesc.itemQuality > (int)ITEM_COMMON_QUALITY.BLUE);
            // Colours are set only for qualities inside the enum range used to index the colour
            // map.
            if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
            {
                script.m_BagItem.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
                script.m_BagItem.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            }
            if (itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                script.m_BagItem.Quarity.spriteName = itemDesc.itemQuality.ToString();
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref script.m_BagItem.Quarity, itemDesc, "");
            }
            script.mItemId = itemDesc.itemID;
            script.m_SpriteHint.gameObject.SetActive(false);
            script.m_Getted.SetActive(false);
            script.m_Retroactive.SetActive(false);
            script.m_Type = SignRecordItemType.INVALID;
            // Later checks override earlier ones: the signable day, then the make-up day, then
            // signed days, so the last match sets m_Type. A value of 0 disables each check.
            if (m_SignInfo.monthcansignday != 0 && m_SignInfo.monthcansignday == tempRecord.day)
            {
                script.m_Type = SignRecordItemType.CAN_SIGN;
                script.m_SpriteHint.gameObject.SetActive(true);
            }
            if (m_SignInfo.monthcanbuqianday != 0 && m_SignInfo.monthcanbuqianday == tempRecord.day)
            {
                script.m_Type = SignRecordItemType.CAN_RET;
                script.m_Retroactive.SetActive(true);
            }
            // A monthsignedday of 5 marks days 1 to 5 as signed and adds each to the count shown
            // in mSignCount.
            if (m_SignInfo.monthsignedday != 0 && m_SignInfo.monthsignedday >= tempRecord.day)
            {
                script.m_Type = SignRecordItemType.REGISTED;
                script.m_Getted.SetActive(true);
                nSignCount++;
            }
            UIEventListener.Get(script.gameObject).onClick = OnItemClick;
        }
        // Hides every pool cell that no record used.
        while (mActiveIndex < mCacheItem.Count)
        {
            CommonTools.SetRenderActive(mCacheItem[mActiveIndex++].transform, false);
        }
        mSignCount.text = nSignCount.ToString();
    }
	
	void OnDisable()
	{
		CleanUpActiveItem();
	}
	
	/// <summary>
	/// Holds the make-up price between the click and the confirmation callback.
	/// </summary>
	private int userYuanbao;
	public void OnItemClick( GameObject obj )
	{		
		SignInAwardItem script = obj.GetComponent<SignInAwardItem>();
        if (script.m_Type == SignRecordItemType.CAN_SIGN)
        {
            NetLogicGame.Instance.sendReqSign(0, 0);
        }
        else if (script.m_Type == SignRecordItemType.CAN_RET)
        {
            // Price grows with make-up count and is capped: with a unit of 10 and a limit of 50, 2
            // earlier make-ups cost 30 and 6 cost 70, which is capped to 50.
            int value = (m_SignInfo.monthsignbuqiantimes + 1) * CsvMgr.GetGlobalConfig().monthbuqianyuanbao1;
            if (value > CsvMgr.GetGlobalConfig().monthbuqianlimit)
            {
                value = CsvMgr.GetGlobalConfig().monthbuqianlimit;
            }
            // A short balance shows a tip and sends nothing.
            if (MainRole.Instance.yuanbao < value)
            {
                Tips.SetTipsText(string.Format("本次补签消耗{0}元宝,您的元宝不足", value), "singLeOnItemClick");
                return;
            }
            userYuanbao = value;
            string strText = string.Format("是否花费{0}元宝进行补签?", value);
            ConfirmTips.SetTips(strText, OnRetroactiveConfirm);
        }
	}

    /// <summary>
    /// Reports the spend with the expected balance afterwards, closes the dialog, then requests a
    /// make-up sign with second argument 1, where a plain sign uses 0.
    /// </summary>
    private void OnRetroactiveConfirm(GameObject obj)
    {
        //消耗元宝
        DataAnalyser.instance.Coin_Use("月签到补签", DataEvent.DE_YUANBAO, userYuanbao, MainRole.Instance.yuanbao - userYuanbao);
		ConfirmTips.CloseTips();
        NetLogicGame.Instance.sendReqSign(0, 1);		
    }

	public void OnRequestSignInfo(GameEvent ge, EventParameter paramter)
	{
		m_SignInfo = paramter.msgParameter as MsgData_sSignInfo;
		if( IsShow )
		{
			// Calls OnEnable directly to rerun the layout with the new info.
			OnEnable(); 
		}
	}
	
	public void OnRequestSignResult(GameEvent ge, EventParameter paramter)
	{
		MsgData_sSignResult data = paramter.msgParameter as MsgData_sSignResult;
		// Only sign type 0 is handled here.
		if(data.signtype != 0)
		{
			return ;
		}
        if (!IsShow)
        {
            return;
        }
        if (data.result == 0)
        {
            if (data.signtype == 1)
            {
                Dictionary<string, string> eventData;
                eventData = new Dictionary<string, string>();
                eventData["actorId"] = MainRole.Instance.actorid.ToString();      // actor id  
                eventData["角色名"] = MainRole.Instance.name;                  // （String类型）角色名
                eventData["日期"] = MainRole.Instance.GetServerCurTime().ToString();
                eventData["是否补签"] = data.signtype.ToString();
                DataAnalyser.instance.OnEvent(DataEvent.DE_SIGN_MONTH, eventData);
            }

            CleanUpActiveItem();

            for (int i = 0; i < data.items.Count; i++)
            {
                if (data.items[i].itemid == 2)
                {
                    DataAnalyser.instance.Coin_Get("月签到", DataEvent.DE_YUANBAO, data.items[i].itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (data.items[i].itemid == 1)
                {
                    DataAnalyser.instance.Coin_Get("月签到", DataEvent.DE_GOLD, data.items[i].itemcnt, 0, MainRole.Instance.money);
                }
            }
            RENNOTIA.GetItemTips.SetTipsItem(data.items, "获得物品", null);
            
        }
    }
}
