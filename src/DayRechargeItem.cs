/*
 * One row of the single recharge list. It holds labels, a claim button and an award grid, and
 * reports a click back to its panel together with its level. The panel sets level and mCallClick,
 * then calls AddItem once per reward item.
 */
using UnityEngine;
using RENNOTIA;

/// <summary>
/// 单笔充值
/// </summary>
public class DayRechargeItem : MonoBehaviour
{

    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelYuanbao;
    public UILabel m_LabelLevel;
    public UILabel m_LabelButtonTitle;

    public UIButton m_ButtonTake;

    public GameObject m_NoFinish;
    public GameObject m_GetAward;

    /// <summary>
    /// Set by the panel from the config entry's index and passed unchanged to mCallClick.
    /// </summary>
    public int level;

    public delegate void OnCallClick(int level);
    public OnCallClick mCallClick;
    // Use this for initialization
    void Start()
    {

    }
    public void AddItem(int id, int num)
    {
        // Each call adds a new CommonItem child under the grid. The panel clears the grid with
        // DestroyAll before it adds items.
        GameObject gridItem = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject), 0, string.Empty) as GameObject);
        gridItem.transform.localScale = Vector3.one;


        CommonItem item = gridItem.GetComponent<CommonItem>();
        Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(id);

        //添加图标
        ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, desc.itemIcon);

        item.m_LabelNumber.text = num.ToString();
        item.m_SpriteHit.gameObject.SetActive(false);
        item.m_LabelNumber.color = Color.white;
        item.m_TextureQuality.gameObject.SetActive(false);
        item.m_TextureQualityfang.gameObject.SetActive(true);


        //设置品质颜色
        if (desc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && desc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            item.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
            item.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
        }


        // Card chip items name the quality sprite directly after the number, so quality 3 uses
        // sprite "3".
        if (desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            item.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, desc,string.Empty);
        }

        // The name is stored in the label, but the label stays hidden.
        item.m_LabelName.gameObject.SetActive(false);
        item.m_LabelName.text = desc.itemName;

        item.m_Id = id;

        // Asks the grid to lay out its children again after the new item.
        m_AwardGrid.repositionNow = true;
    }

    public void OnGetClick()
    {
        // With no callback set, the click does nothing.
        if (mCallClick != null)
        {
            mCallClick(level);
        }
    }
}
