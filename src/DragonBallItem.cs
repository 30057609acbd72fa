/*
 * A clickable slot that shows an item's quality frame and icon. setJinNangData stores the record
 * and hides both sprites for null. A click opens ChipPanel for the stored item only when BagMgr
 * resolves its item ID.
 */
using UnityEngine;
using Configs;
using RENNOTIA;


public class DragonBallItem : MonoBehaviour
{

    public UISprite m_frame;
    public UISprite m_itemIcon;

    public UILabel m_info;


    public ItemDesc m_itemRecord;
    void Start()
    {
        //注册Item点击
        UIEventListener.Get(gameObject).onClick += OnItemClick;
    }
    public void OnItemClick(GameObject obj)
    {
        // An empty slot, with no record, ignores clicks.
        if (m_itemRecord == null) return;
        ItemDataInfo nowItem = BagMgr.GetItemFromItemDescConfig(m_itemRecord.itemID);
        if(nowItem != null)
        {

             ChipPanel.ShowItem(m_itemRecord.itemID);
        }else
        {
            return;
        }
    }
    //设置数据
    public void setJinNangData(ItemDesc itemRecord)
    {
        m_itemRecord = itemRecord;
        if (itemRecord == null)
        {
            m_frame.gameObject.SetActive(false);
            m_itemIcon.gameObject.SetActive(false);
        }
        else
        {
            m_frame.gameObject.SetActive(true);
            m_itemIcon.gameObject.SetActive(true);
            // The frame sprite is named by the quality number as text; quality 4 selects sprite
            // "4".
            m_frame.spriteName = itemRecord.itemQuality.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_itemIcon, itemRecord.itemIcon);
        }
    }
}
