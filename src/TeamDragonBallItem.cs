/*
 * One team slot in PanelJinNangChangeTeam, which reads m_index as the slot position it sends to
 * the server. setJinNangData shows the frame and icon for a record or hides both for null. Each
 * enable turns the selection light off.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class TeamDragonBallItem : MonoBehaviour
{

    public UISprite m_frame;
    public UISprite m_itemIcon;
    public UISprite m_spriteLight;

    public int m_index;

    public UILabel m_info;



    public ItemDesc m_itemRecord;
    void Start()
    {
        //注册Item点击
        UIEventListener.Get(gameObject).onClick += OnItemClick;
    }
    void OnEnable()
    {
        // Clears the highlight whenever the slot is re-enabled, so a reopened panel starts with no
        // lit slot.
        m_spriteLight.gameObject.SetActive(false);
    }
    public void OnItemClick(GameObject obj)
    {
        if (m_itemRecord == null) return;
        ItemDataInfo nowItem = BagMgr.GetItemFromItemDescConfig(m_itemRecord.itemID);
        // Opens ChipPanel only for items BagMgr resolves as material category with small category
        // 1. Other items and empty slots ignore the click.
        if(nowItem!=null && nowItem.Category == (int)ITEMTYPE.ITEMTYPE_METRAIAL &&nowItem.SmallCategory == 1 )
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
            m_frame.spriteName = itemRecord.itemQuality.ToString();
            ItemCommonFunc.SetIconBySplitName(ref m_itemIcon, itemRecord.itemIcon);
        }
    }
}
