/*
 * One row of the power ranking list. The panel fills its labels and flags, and AddItem places
 * reward icons into the row's grid. A click on the take button goes back through mCallClick with
 * the row's level, so the owning panel decides which request to send.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class RankPowerItem : MonoBehaviour
{
    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelYuanbao;
    public UILabel m_LabelLevel;
    public UILabel m_LabelButtonTitle;
    public UIButton m_ButtonTake;
    public UISprite m_spriteIcon;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;

    /// <summary>
    /// Set by the owning panel: RankPowerPanel stores the record's rank start for ranked rows and
    /// 5000 for the power-threshold row.
    /// </summary>
    public int level;
    public OnCallClick mCallClick;

    public delegate void OnCallClick(int level);

    void Start()
    {
        
    }

    public void AddItem(int id, int num)
    {
        GameObject itemObj = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)) as GameObject);
        itemObj.transform.localScale = new Vector3(0.9f,0.9f,1);
        CommonItem script = itemObj.GetComponent<CommonItem>();
        ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon,itemDesc.itemIcon);
        script.m_LabelNumber.text = num.ToString();
        script.m_SpriteHit.gameObject.SetActive(false);
        script.m_LabelNumber.color = Color.white;
        script.m_SpirteChip.gameObject.SetActive(itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
        script.m_TextureQuality.gameObject.SetActive(false);
        script.m_TextureQualityfang.gameObject.SetActive(true);
        // Colours are set only for a quality inside the enum range, because the quality indexes
        // the colour map; otherwise the prefab colour stays.
        if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            script.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            script.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }
        script.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        // The name label is hidden, but its text is still filled.
        script.m_LabelName.gameObject.SetActive(false);
        script.m_LabelName.text = itemDesc.itemName;
        script.m_Id = id;
        m_AwardGrid.repositionNow = true;
    }

    public void OnGetClick()
    {
        if (mCallClick != null)
        {
            mCallClick(level);
        }
    }
}
