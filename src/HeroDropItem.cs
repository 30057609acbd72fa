/*
 * Shows one reward slot. SetItem stores the item id, writes the count, and uses the item's
 * description record to set the quality frame, the icon and the chip marker. Start wires a press
 * handler that opens the ItemTips dialog for the stored id on press and hides it again on release.
 */
using UnityEngine;
using RENNOTIA;

public class HeroDropItem : MonoBehaviour {
    public UISprite m_quality;
    public UISprite m_icon;
    public UISprite m_chip;
    public UILabel m_number;
	// Use this for initialization
    private int m_itemId = 0;
	void Start () {
        UIEventListener.Get(this.gameObject).onPress = OnItemPress;
	}

    public void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tipsPanel = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
            Vector3 pos = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
            tipsPanel.SetDetail(obj.transform.position, m_itemId);
            tipsPanel.m_LabelNumber.text = "1";
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }

    public void SetItem(int item, int itemcnt, string pre = "cir")
    {
        m_itemId = item;
        m_number.text = itemcnt.ToString();
        //1.根据ID去判断是什么物品 2.设置物品ID
        ItemDataInfo info = BagMgr.GetItemFromItemDescConfig(item);
        ItemCommonFunc.setQuartyByItemDataInfo(ref m_quality, info);
        //3.物品立绘
        ItemCommonFunc.SetIconBySplitName(ref m_icon, info.ItemIcon);
        m_chip.gameObject.SetActive(info.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
    }

}
