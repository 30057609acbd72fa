/*
 * Box-opening panel built around two bag items, ids 1862 and 1863. Opening needs at least one of
 * each; if either is missing, the panel offers a quick store purchase instead. On enable it
 * subscribes to three game events, requests the recent-winners list and shows both item counts; on
 * disable it unsubscribes again. A batch open sets m_LeftTimes and sends one open request after
 * 0.5 seconds. Each result event decrements the counter and queues the next request until the
 * counter reaches zero. The button label shows the smaller of the two counts, capped at 10.
 */
using RENNOTIA;
using UnityEngine;

public class ShopBoxPanel : MonoBehaviour
{
    public UIGrid m_GridItemsShow;//主页面开启时展示物品
    public UITextList m_TextList;//滚动展示中奖扩展信息

    public CommonItem[] m_CommonItems;
    public UILabel m_LabelButtonText;
    public UIScrollView m_ScrollView;
    
    /// <summary>
    /// Open requests still to send in the current batch. It is decremented on every result event,
    /// failed ones included.
    /// </summary>
    private int m_LeftTimes;    
    void Start()
    {
        // Fills the showcase grid with one CommonItem per row of the OpenBoxBroadcast table. Each
        // row's id is used as an item description id.
        CsvTable table = CsvMgr.Instance.loadFile("OpenBoxBroadcast");
        for (int i = 0; i < table.mList.Count;i++ )
        {
            GameObject obj = NGUITools.AddChild(m_GridItemsShow.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject), 0f, string.Empty) as GameObject);
            Configs.OpenBoxBroadcast broadcast = table.mList[i] as Configs.OpenBoxBroadcast;
            CommonItem commonItem = obj.GetComponent<CommonItem>();

            Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(broadcast.id);
            ItemCommonFunc.SetIconBySplitName(ref commonItem.m_SpriteIcon, desc.itemIcon);
            commonItem.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
            commonItem.m_SpriteHit.gameObject.SetActive(false);
            commonItem.m_LabelNumber.gameObject.SetActive(false);
            commonItem.m_LabelName.text = desc.itemName;
        }
        // Asks the grid to lay out the newly added children on its next update.
        m_GridItemsShow.repositionNow = true;
        m_GridItemsShow.onReposition = new UIGrid.OnReposition(this.OnReposition);

        // The two fixed slots show items 1862 and 1863. Their counts are filled on enable and
        // refreshed after each purchase or open.
        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(1862);
        ItemCommonFunc.SetIconBySplitName(ref m_CommonItems[0].m_SpriteIcon, itemDesc.itemIcon);
        m_CommonItems[0].m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        m_CommonItems[0].m_SpriteHit.gameObject.SetActive(false);
        m_CommonItems[0].m_LabelName.text = itemDesc.itemName;
        itemDesc = Configs.CsvLoader.GetRecordItemDesc(1863);
        ItemCommonFunc.SetIconBySplitName(ref m_CommonItems[1].m_SpriteIcon, itemDesc.itemIcon);
        m_CommonItems[1].m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        m_CommonItems[1].m_SpriteHit.gameObject.SetActive(false);
        m_CommonItems[1].m_LabelName.text = itemDesc.itemName;
    } 

    void OnOpenBoxMsgList(GameEvent ge, EventParameter paramter)
    { 
        MsgData_sLotteryMsgList sBuyItemResult = paramter.msgParameter as MsgData_sLotteryMsgList;
        // The list is rebuilt from scratch on every message.
        m_TextList.Clear();
        for (int i = 0; i < sBuyItemResult.msgList.Count; i++)
        {
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(sBuyItemResult.msgList[i].itemid);
            string content = itemDesc.itemName;
            // Quality 2 to 5 selects a color tag; any other quality stays white.
            string itemQualityColor = "[FFFFFF]";
            switch (itemDesc.itemQuality)
            {
                case 2:
                    itemQualityColor = "[00FF00]";
                    break;
                case 3:
                    itemQualityColor = "[0000FF]";
                    break;
                case 4:
                    itemQualityColor = "[DB26F0]";
                    break;
                case 5:
                    itemQualityColor = "[EFC63C]";
                    break;
                default:
                    break;
            }              
            // The player name and item name are placed between color tags that the text list
            // renders.
            m_TextList.Add(string.Format("[FFFFFF]恭喜玩家[1B3D64]{0}[FFFFFF]获得{1}{2}", sBuyItemResult.msgList[i].actorname, itemQualityColor, content));
        }
    }

    void OnOpenBoxResult(GameEvent ge, EventParameter paramter)
    {
        // The counter is decremented before the result is checked, so a failed open still uses up
        // one step of the batch.
        m_LeftTimes--;
        MsgData_sOpenBoxResult sBuyItemResult = paramter.msgParameter as MsgData_sOpenBoxResult;
        // A non-zero result shows the tips dialog with its OK button and ends the batch, because
        // no further request is queued.
        if (sBuyItemResult.result != 0)
        {
            ContinuousGetItemTips failTips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips", true) as ContinuousGetItemTips;
            failTips.m_ButtonOK.gameObject.SetActive(true);
            return;
        }  
        m_CommonItems[0].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1862).ToString();
        m_CommonItems[1].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1863).ToString();
     	//加入物品列表
	    ContinuousGetItemTips.AddItemToTips(sBuyItemResult.szItemList[0]);   
        // Each result adds only szItemList[0] to the tips. While opens remain, the next request
        // goes out after 0.5 seconds. The last result shows the OK button and refreshes the label.
        if (m_LeftTimes > 0)
        {            
            Invoke("SendOpenBoxMsg", 0.5f);
        }
        else
        {
            ContinuousGetItemTips tips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips", true) as ContinuousGetItemTips;
            tips.m_ButtonOK.gameObject.SetActive(true);  
            int numA = BagMgr.Instance.GetItemCountByItemID(1862);
            int numB = BagMgr.Instance.GetItemCountByItemID(1863);
            int tempNum = 0;
            // Gives the same number as the button label. For example, counts of 14 and 23 take the
            // smaller, 14, which is capped to 10. If either count is 0, the result is 0.
            if (numA>0 && numB > 0)
            {
                tempNum = numA >= numB ? numB : numA;
                if (tempNum > 10)
                {
                    tempNum = 10;
                }
            }
            m_LabelButtonText.text = string.Format("{0}连开", tempNum);
        }
    }

    void OnBuyStoreItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSendBuyStoreItem buyItemResult = paramter.msgParameter as MsgData_sSendBuyStoreItem;
        // A failed purchase leaves both counts and the label unchanged.
        if (buyItemResult.result != 0)
        {
            return;
        }
        m_CommonItems[0].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1862).ToString();
        m_CommonItems[1].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1863).ToString();   

        int numA = BagMgr.Instance.GetItemCountByItemID(1862);
        int numB = BagMgr.Instance.GetItemCountByItemID(1863);
        int tempNum = 0;
        if (numA > 0 && numB > 0)
        {
            tempNum = numA >= numB ? numB : numA;
            if (tempNum > 10)
            {
                tempNum = 10;
            }
        }
        m_LabelButtonText.text = string.Format("{0}连开", tempNum);
    }
  
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OPENBOX_MSGLIST, OnOpenBoxMsgList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OPENBOX_RESULT, OnOpenBoxResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyStoreItem);

        // The listeners are registered before this request, so the handler is in place when the
        // list reply arrives.
        NetLogicGame.Instance.sendReqOpenBoxMsgList();
        m_CommonItems[0].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1862).ToString();
        m_CommonItems[1].m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(1863).ToString();
         
        int numA = BagMgr.Instance.GetItemCountByItemID(1862);
        int numB = BagMgr.Instance.GetItemCountByItemID(1863);
        int tempNum = 0;
        if (numA > 0 && numB > 0)
        {
            tempNum = numA >= numB ? numB : numA;
            if (tempNum > 10)
            {
                tempNum = 10;
            }
        }
        m_LabelButtonText.text = string.Format("{0}连开", tempNum);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_OPENBOX_MSGLIST, OnOpenBoxMsgList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_OPENBOX_RESULT, OnOpenBoxResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_STORE_BUYITEM, OnBuyStoreItem);       
    }
    private void OnReposition()
    {
    }


    void Update()
    {
        // Scrolls the view left by 0.1 × Time.deltaTime every frame, so the speed does not depend
        // on the frame rate.
        m_ScrollView.MoveAbsolute(new Vector3(-0.1f * Time.deltaTime, 0, 0));		
    }



    //按键显示   
    public void OnOpen()
    {
        // Single open. When both items are present, it shows the tips dialog sized for one cell
        // (121 by 139) and schedules one request.
        int numA = BagMgr.Instance.GetItemCountByItemID(1862);
        int numB = BagMgr.Instance.GetItemCountByItemID(1863);
        if (numA > 0 && numB > 0)
        {
            //打开一次，显示为一格
            m_LeftTimes = 1;
            ContinuousGetItemTips tips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips", true) as ContinuousGetItemTips;
            tips.Show(true);
            tips.m_ButtonOK.gameObject.SetActive(false);
            UIPanel panel = tips.m_ScrollView.GetComponent<UIPanel>();
            Debug.Log(panel.baseClipRegion);
            panel.SetRect(0, 0, 121, 139);
            Invoke("SendOpenBoxMsg", 0.5f);
        }
        else
        {
            // The store entry offered depends on which item is missing: 7 when only 1862 is
            // lacking, 8 when only 1863 is lacking, and 9 when both are. The price in the prompt
            // is that entry's discount.
            int iStoreId = 9;
            if (numA < 1 && numB < 1)
            {
                iStoreId = 9;
            }
            else if (numA < 1 && numB > 0)
            {
                iStoreId = 7;
            }
            else if (numA > 0 && numB < 1)
            {
                iStoreId = 8;
            }
            Configs.Store editData = Configs.CsvLoader.GetRecordStore(iStoreId);
            int price = editData.discount;
            FastPurchaseTips.ShowTips(iStoreId, 1, string.Format("是否消耗{0}元宝购买?", price), OnPurchase);
        }       
    }

    void SendOpenBoxMsg()
    {
        // This method is called by name through Invoke, so renaming it would break the delayed
        // calls.
        NetLogicGame.Instance.sendReqOpenBox(0);
    }
    //按键显示
    public void OnOpen10() 
    {
        int numA = BagMgr.Instance.GetItemCountByItemID(1862);
        int numB = BagMgr.Instance.GetItemCountByItemID(1863);
        if (numA>0 && numB>0)
        {
           
            // The batch size is the smaller count capped at 10. For example, counts of 3 and 7
            // give 3 opens.
            int openNum = numA >= numB ? numB : numA;
            if (openNum > 10)
            {
                openNum = 10;
            }
            m_LeftTimes = openNum;
            ContinuousGetItemTips tips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips", true) as ContinuousGetItemTips;
            tips.Show(true);
            tips.m_ButtonOK.gameObject.SetActive(false);
            UIPanel panel = tips.m_ScrollView.GetComponent<UIPanel>();
            // For up to five opens, the tips panel is one row of 121 per cell, so 3 opens give 363
            // by 139. Above five, it is five cells wide and two high: 605 by 278.
            if(m_LeftTimes <= 5)
            {
              
                panel.SetRect(0, 0, 121*m_LeftTimes, 139);
            }
            else
            {
                panel.SetRect(0, 0, 605, 278);
            }
            Invoke("SendOpenBoxMsg", 0.5f);
        }
        else
        {
            int iStoreId = 9;
            if (numA < 1 && numB < 1)
            {
                iStoreId = 9;
            }
            else if (numA < 1 && numB > 0)
            {
                iStoreId = 7;
            }
            else if (numA > 0 && numB < 1)
            {
                iStoreId = 8;
            }

            Configs.Store editData = Configs.CsvLoader.GetRecordStore(iStoreId);
            int price = editData.discount;
            FastPurchaseTips.ShowTips(iStoreId, 1, string.Format("是否消耗{0}元宝购买?", price), OnPurchase);
        }        
    }


    void OnPurchase(GameObject obj)
    {
        // The store id and quantity are read from the FastPurchaseTips above the clicked button.
        // The yuanbao check compares against that entry's discount.
        FastPurchaseTips tips = NGUITools.FindInParents<FastPurchaseTips>(obj);

        Configs.Store storeEntry = Configs.CsvLoader.GetRecordStore(tips.m_PurchaseStoreId);
        if (MainRole.Instance.yuanbao < storeEntry.discount)
        {
            TipsDialog.SetTipsText("元宝数量不够，去储值吗?", GoRecharge);
        }
        else
        {
            DataAnalyser.instance.Coin_Use("商场购买", DataEvent.DE_YUANBAO, storeEntry.discount, MainRole.Instance.yuanbao - storeEntry.discount);
            NetLogicGame.Instance.sendReqBuyStoreItem(tips.m_PurchaseStoreId, tips.m_PurchaseNum);
        }
    }
	
	//弹出充值提示框
	public void GoRecharge()
	{
        // Callback for the not-enough-yuanbao tip shown in OnPurchase.
        TipsBuyMgr.Inistance.preGoChongzhiDialog();
	}
}
