/*
 * Shows the player's 免战牌 items and lets the player use one or buy one. `OnEnable` resets to the
 * list view, wires each row's click, and shows bag counts, with row `i` matching `DuobaoMianzhan`
 * record `i + 1`. Clicking an owned item sends `sendReqDuoBaoBuyNotWarItem` with 1 and plays the
 * tip. Otherwise the buy view opens, showing that item's price. `OnBuy` reuses the item id saved
 * by `OnItem` and the price shown in `godLabel`, and sends the request with 0.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

// 免战牌说明
public class IndianaMianZhan : MonoBehaviour {
    
    public GameObject MianZhanDlg;
    
    // 买东西对话框
    public GameObject MianZhanBuy;

    // 免战牌1/2/3/4/5/6
    public BagItem[] itemlist;
    public BagItem[] itemBuylist;
    
    /// <summary>
    /// Set by `OnItem`. While it is 0, `OnBuy` does nothing.
    /// </summary>
    protected int curItemID;
	/// <summary>
	/// `OnBuy` parses this label back into the price it checks.
	/// </summary>
	public UILabel godLabel;
    private GameObject PanelTips;

    public IndianaMianZhan()
    {
    }

    public void OnEnable()
	{
        MianZhanDlg.SetActive(true);
		MianZhanBuy.SetActive(false);

        for (int i = 0; i < itemlist.Length; ++i)
        {
            // This index comes back to `OnItem`, which reads record `index + 1`.
            itemlist[i].index = (ulong)i;
            itemlist[i].registerItemOnClick(OnItem);
            
            DuobaoMianzhan dataTable = CsvLoader.GetRecordDuobaoMianzhan(i + 1);
            // 数目
            int num = BagMgr.Instance.GetItemCountByItemID(dataTable.itemID);
            UILabel count = itemlist[i].transform.FindChild("count").GetComponent<UILabel>();
            count.text = num.ToString();
        }
        
        // The loop bound is `itemlist.Length`, so `itemBuylist` must be at least that long.
        for (int i = 0; i < itemlist.Length; ++i)
        {
            itemBuylist[i].index = (ulong)i;
            itemBuylist[i].registerItemOnClick(OnItemBuy);
        }

        // Looked up again on each enable and hidden until a request plays the tip.
        PanelTips = transform.FindChild("PanelTips").gameObject ;
        PanelTips.SetActive(false) ;
	}

	public void OnExit()
	{
        RENNOTIA.NetLogicGame.Instance.sendReqDuoBaoData() ;

        MianZhanDlg.SetActive(true);
		MianZhanBuy.SetActive(false);
		gameObject.SetActive(false);

        PanelTips.SetActive(false) ;
    }

    public void OnCloseBuy()
    {
        MianZhanDlg.SetActive(true);
        MianZhanBuy.SetActive(false);
    }

    public void OnItem(ulong index)
    {
        if ((int)index >= itemlist.Length)
        {
            return;
        }
        DuobaoMianzhan dataTable = CsvLoader.GetRecordDuobaoMianzhan((int)index + 1);
        curItemID = dataTable.itemID;
        
        int num = BagMgr.Instance.GetItemCountByItemID(curItemID);
        // When at least one is owned, the request is sent with 1. Otherwise the buy view opens
        // with only the matching buy entry visible.
        if (num > 0)
        {
            NetLogicGame.Instance.sendReqDuoBaoBuyNotWarItem(curItemID, 1);
            StartCoroutine(PanelTipsAnimation());
        }
        else
        {
            MianZhanDlg.SetActive(false);
            MianZhanBuy.SetActive(true);
            PanelTips.SetActive(false);

            for (int i = 0; i < itemBuylist.Length; ++i)
            {
                itemBuylist[i].gameObject.SetActive(false);
            }
            // `index` is used directly, so `itemBuylist` must have an entry at every row index.
            itemBuylist[index].gameObject.SetActive(true);
            godLabel.text = dataTable.price.ToString();
        }
    }
    
    public void OnItemBuy(ulong index)
    {
    }

    public void goChongzhi()
    {
    }
    // 购买道具
    public void OnBuy()
    {
        if (curItemID == 0)
        {
            return;
        }
        // Defaults to 10 when the label is empty. Otherwise `Convert.ToInt32` reads the label, and
        // it throws if the text is not an integer.
        int need = 10;
        if (godLabel.text != string.Empty)
        {
            need = System.Convert.ToInt32(godLabel.text);
        }
        if (MainRole.Instance.yuanbao < need)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
        }
        else
        {
            // The logged balance is computed locally as the current yuanbao minus the price.
            DataAnalyser.instance.Coin_Use("夺宝免战购买", DataEvent.DE_YUANBAO, need, MainRole.Instance.yuanbao - need);
            NetLogicGame.Instance.sendReqDuoBaoBuyNotWarItem(curItemID, 0);
            StartCoroutine(PanelTipsAnimation());
        }
    }


    /// <summary>
    /// Shows the tip and fades its alpha from 0 to 1 over 0.3 s. The tip is not hidden here, only
    /// by `OnEnable`, `OnExit` or the buy view.
    /// </summary>
    private IEnumerator PanelTipsAnimation()
    {
        PanelTips.SetActive(true);
        TweenAlpha alpha = TweenAlpha.Begin(PanelTips, 0.3f, 1);
        alpha.value = 0;
        yield return new WaitForSeconds(0.3f);
    }
}
