/*
 * Builds a grid of buyable items from the "DuobaoMianzhan" CSV table once the scale-in tween of
 * m_SmallBG finishes, with one prefab row for each record that has an item description. Each row's
 * button is named with its config id, and OnButtonClick parses that id back to look up the price.
 * The price is checked against the player's yuanbao before a buy request is sent. While enabled,
 * the panel listens for GE_MSG_DUOBAO_NOTWARITEM and gives sound and tip feedback when the reply's
 * result is 0. Closing clears the grid and requests fresh DuoBao data before the scale-out tween
 * hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;


public class DuoBaoMianZhanUI : PanelBase
{
	/// <summary>
	/// Container that the show and hide tweens scale, and that the grid rows appear inside.
	/// </summary>
	public GameObject m_SmallBG;
	public UIGrid m_Grid;
	
	/// <summary>
	/// Found by name in Awake, and Start makes a click on it close the panel.
	/// </summary>
	private GameObject m_BlackBG;
	/// <summary>
	/// Holds the price between OnItemClick and OnBuyAndUse, because the confirm callback only
	/// receives the clicked button object.
	/// </summary>
	private int costYuanbao = 0;

    private void Awake()
    {
        m_BlackBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }
	
	private void Start () 
	{
		// The grid is cleared here and again in OnEnable, so reopening the panel does not stack a
		// second set of rows on the first.
		m_Grid.DestroyAll();
        UIEventListener.Get(m_BlackBG).onClick = OnReturnClick;
	}

    void OnEnable()
    {
        // Paired with the RemoveListener in OnDisable so a hidden panel gets no replies.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_NOTWARITEM, OnUseItem);
        m_Grid.DestroyAll();

        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_NOTWARITEM, OnUseItem);
    }

    void OnShowFinish(GameObject obj)
    {
        CsvTable table = CsvMgr.Instance.loadFile("DuobaoMianzhan");
        for (int i = 0; i < table.Count; i++)
        {
            Configs.DuobaoMianzhan cfgData = table.mList[i] as Configs.DuobaoMianzhan;
            // Records that do not cast to DuobaoMianzhan, or whose item has no description,
            // produce no row.
            if (cfgData == null) continue;
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(cfgData.itemID);
            if (itemDesc == null) continue;

            GameObject objChild = NGUITools.AddChild(m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoMianZhanItem"));
            objChild.name = cfgData.id.ToString();
            DuoBaoMianZhanItem itemScript = objChild.GetComponent<DuoBaoMianZhanItem>();
            ItemCommonFunc.SetIconBySplitName(ref itemScript.m_SpriteIcon, itemDesc.itemIcon);
            itemScript.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
            itemScript.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
            itemScript.m_LabelPrice.text = cfgData.price.ToString();
            // The button's name carries the config id, which OnButtonClick recovers with
            // int.Parse.
            itemScript.m_Button.name = cfgData.id.ToString();
            UIEventListener.Get(itemScript.m_Button.gameObject).onClick = OnButtonClick;
        }
        // Lays the rows out once, after all of them have been added.
        m_Grid.Reposition();
    }
	
    void OnButtonClick(GameObject obj)
    {
        int id = int.Parse(obj.name);	
        Configs.DuobaoMianzhan oneData = Configs.CsvLoader.GetRecordDuobaoMianzhan(id);
        int itemId = oneData.itemID;
        // Example: with 50 yuanbao and a price of 80 the recharge prompt opens; with 100 the spend
        // is logged with 20 remaining and the request is sent.
        if (RENNOTIA.MainRole.Instance.yuanbao < oneData.price)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
        }
        else
        {
            DataAnalyser.instance.Coin_Use("夺宝免战购买", DataEvent.DE_YUANBAO, oneData.price, RENNOTIA.MainRole.Instance.yuanbao - oneData.price);
            // The second argument is 0 on this buy path and 1 in OnUse, which is the only
            // difference between the two requests.
            NetLogicGame.Instance.sendReqDuoBaoBuyNotWarItem(itemId, 0);
        }
    }

    void OnItemClick(CommonItem commonItem)
    {
        int itemId = commonItem.m_Id;
        int itemInId = int.Parse(commonItem.gameObject.name);
        // If the item is owned, a confirm dialog offers to use it; otherwise, when affordable, a
        // dialog offers to buy and use it.
        if (BagMgr.Instance.GetItemCountByItemID(itemId) > 0)
        {
            List<RENNOTIA.MsgData_sAwardItem> lstSG = new List<RENNOTIA.MsgData_sAwardItem>();
            RENNOTIA.MsgData_sAwardItem itemInfoSG = new RENNOTIA.MsgData_sAwardItem();
            itemInfoSG.itemid = itemId;
            itemInfoSG.itemcnt = 1; 
            lstSG.Add(itemInfoSG);
            
            GetItemTipsEx getItemTipsEx = GetItemTipsEx.SetTipsItem(lstSG, "是否使用免战牌?", OnUse);
            // The OK button is renamed to the item id so that the OnUse callback can parse the id
            // from it.
            getItemTipsEx.m_ButtonOK.name = itemId.ToString();
        }
        else
        {
            Configs.DuobaoMianzhan oneData = Configs.CsvLoader.GetRecordDuobaoMianzhan(itemInId);
            if (RENNOTIA.MainRole.Instance.yuanbao < oneData.price)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
            }
            else
            {
                costYuanbao = oneData.price;
                List<RENNOTIA.MsgData_sAwardItem> lstSG = new List<RENNOTIA.MsgData_sAwardItem>();
                RENNOTIA.MsgData_sAwardItem itemInfoSG = new RENNOTIA.MsgData_sAwardItem();
                itemInfoSG.itemid = itemId;
                itemInfoSG.itemcnt = 1;
                lstSG.Add(itemInfoSG);
                
                GetItemTipsEx getItemTipsEx = GetItemTipsEx.SetTipsItem(lstSG, "是否花费 " + oneData.price + "元宝 购买使用免战牌?", OnBuyAndUse);
                getItemTipsEx.m_ButtonOK.name = itemId.ToString();
            }
        }
    }

    void OnBuyAndUse(GameObject obj)
    {
        // Logs the price saved in costYuanbao by OnItemClick, not a fresh lookup.
        DataAnalyser.instance.Coin_Use("夺宝免战购买", DataEvent.DE_YUANBAO, costYuanbao, RENNOTIA.MainRole.Instance.yuanbao - costYuanbao);
        int id = int.Parse(obj.name);	
        NetLogicGame.Instance.sendReqDuoBaoBuyNotWarItem(id, 0);
    }

    void OnUse(GameObject obj)
    {
        int id = int.Parse(obj.name);	
        NetLogicGame.Instance.sendReqDuoBaoBuyNotWarItem(id, 1);
    }
	
	void OnUseItem(GameEvent ge, EventParameter paramter)
	{
        RENNOTIA.MsgData_sDuoBaoNotWarItem data = paramter.msgParameter as RENNOTIA.MsgData_sDuoBaoNotWarItem;
        // Only result 0 gives feedback; any other result is ignored silently.
        if (data.result == 0)
        {
            CoreEntry.gAudioMgr.PlayUISound(300036);
            RENNOTIA.Tips.SetTipsText("进入免战状态");
        }
	}

	void OnHideFinish(GameObject obj)
	{
		PanelMgr.HideDialog("DuoBaoMianZhanUI");
	}
    public void OnReturnClick(GameObject obj)
    {
        m_Grid.DestroyAll();
        // Asks for fresh DuoBao data before the hide tween starts.
        NetLogicGame.Instance.sendReqDuoBaoData();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }
}
