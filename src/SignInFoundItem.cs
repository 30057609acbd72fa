/*
 * One reward row whose take button reports its level through mCallClick, so the owning panel
 * chooses the request. AddItem adds reward icons at 0.9 scale.
 */
using RENNOTIA;
using Configs;
using UnityEngine;

public class SignInFoundItem : MonoBehaviour
{
    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelYuanbao;
    public UILabel m_LabelLevel;
    public UILabel m_LabelButtonTitle;
    public UIButton m_ButtonTake;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;

    public int level;
    /// <summary>
    /// While this is null, a click does nothing, because OnGetClick checks it before invoking.
    /// </summary>
    public OnCallClick mCallClick;
    public delegate void OnCallClick(int level);
    void Start()
    {

    }

    public void AddItem(int id, int num)
    {
        GameObject itemObj = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)) as GameObject);
        itemObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        CommonItem script = itemObj.GetComponent<CommonItem>();
        ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);
        script.m_LabelNumber.text = num.ToString();
        script.m_SpriteHit.gameObject.SetActive(false);
        script.m_LabelNumber.color = Color.white;
        script.m_TextureQuality.gameObject.SetActive(false);
        script.m_TextureQualityfang.gameObject.SetActive(true);
        // The colour map is indexed by quality, so colours are set only inside the enum range;
        // otherwise the prefab colour stays.
        if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            script.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            script.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }
        // Card chips use the raw quality number as the sprite name; other items go through
        // setQuartyByItemDesc.
        if (itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            script.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref script.m_SpriteQuality, itemDesc);
        }

        // The name label is filled, and its visibility is left as the prefab sets it.
        script.m_LabelName.text = itemDesc.itemName;
        script.m_Id = id;
        // Asks the grid to lay out its children again so the new icon takes a slot.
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
