/*
 * Confirmation dialog that shows one store item with a purchase count and a message. ShowTips
 * picks the panel through the frame manager in fight scenes, or through MainPanelMgr otherwise. It
 * then calls ShowPurchaseTips, which stores the store id, count and text and wires the OK button.
 * The item icon is built only after the open tween finishes, from m_PurchaseStoreId, so that id
 * must be set by then.
 */
using UnityEngine;
using RENNOTIA;
public class FastPurchaseTips : PanelBase
{
    public UIGrid m_GridItems;

    public GameObject m_SmallBG;

    public UIButton m_ButtonOK;

    public UILabel m_LabelText;

    public int m_PurchaseStoreId;
    public int m_PurchaseNum;
    
    string m_TipsText;
    
    UIEventListener.VoidDelegate m_ConfirmCallback;
    void OnEnable()
    {
        // Clears items from any previous showing before the open tween starts.
        Transform[] itemChildren = m_GridItems.GetChildList().ToArray();
        if (itemChildren != null)
        {
            for (int i = 0; i < itemChildren.Length; i++)
            {
                Destroy(itemChildren[i].gameObject);
            }
        }
        StartTweenScaleShow(m_SmallBG,OnShowFinish);
    }

    void OnShowFinish(GameObject obj)
    {
        // Reads the store record and its item description without null checks, so the store id
        // must exist in both tables.
        Configs.Store record_store = Configs.CsvLoader.GetRecordStore(m_PurchaseStoreId);
        Configs.ItemDesc recordItem = Configs.CsvLoader.GetRecordItemDesc(record_store.itemid);
        GameObject childItem = NGUITools.AddChild(m_GridItems.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem",0,string.Empty,true) as GameObject);

        CommonItem item = childItem.GetComponent<CommonItem>();
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, recordItem.itemIcon);
        item.m_SpriteQuality.spriteName = recordItem.itemQuality.ToString();
        item.m_SpriteHit.gameObject.SetActive(false);
        // Shows the purchase count rather than how many the bag holds.
        item.m_LabelNumber.text = m_PurchaseNum.ToString();
        item.m_LabelName.text = recordItem.itemName;
        item.m_Id = record_store.itemid;
    }
    void Start ()
    {
	
	}
	
    /// <summary>
    /// Defaults to a count of 1, a generic message and no confirm action.
    /// </summary>
    public static void ShowTips(int storeId,int num = 1,string text = "是否消耗X购买?",UIEventListener.VoidDelegate confirmCallback = null)
    {
        if (RENNOTIA.CoreEntry.InFightScene)
        {
            GameObject purchaseTipsObject = null;
            if (RENNOTIA.FrameManager.FM.QueryFrameWithName("Tips/FastPurchaseTips", out purchaseTipsObject))
            {
                FastPurchaseTips f = purchaseTipsObject.GetComponent<FastPurchaseTips>();
                RENNOTIA.FrameManager.FM.ShowUIByName("Tips/FastPurchaseTips");
                f.ShowPurchaseTips(storeId, num, text, confirmCallback);
            }
        }
        else
        {
            FastPurchaseTips f = MainPanelMgr.Instance.ShowDialog("FastPurchaseTips") as FastPurchaseTips;
            f.ShowPurchaseTips(storeId,num, text, confirmCallback);
        }
    }
    public void ShowPurchaseTips(int storeId,int num,string text, UIEventListener.VoidDelegate confirmCallback)
    {
        m_PurchaseStoreId = storeId;
        m_PurchaseNum = num;
        m_TipsText = text;
        m_ConfirmCallback = confirmCallback;
        // Replaces any earlier OK handler; a null callback leaves OK with no click handler.
        UIEventListener.Get(m_ButtonOK.gameObject).onClick = confirmCallback;
        m_LabelText.text = text;
    }

    public void OnClose()
    {
        // Destroys item children before the close tween; Hide runs once that tween finishes.
        Transform[] itemChildren = m_GridItems.GetChildList().ToArray();
        if (itemChildren != null)
        {
            for (int i = 0; i < itemChildren.Length; i++)
            {
                Destroy(itemChildren[i].gameObject);
            }
        }

        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        Hide();
    }
}
