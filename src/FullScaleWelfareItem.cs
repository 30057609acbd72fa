/*
 * One reward row: item icons added to a grid, a take button that passes the row's level to the
 * owner's callback, and an icon that opens item details for m_Id. The owner sets level, mCallClick
 * and m_Id and calls AddItem once per reward.
 */
using UnityEngine;
using RENNOTIA;

public class FullScaleWelfareItem : MonoBehaviour
{
    public delegate void OnCallClick(int level);

    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelLevel;
    public UILabel m_LabelButtonTitle;
    public UIButton m_ButtonTake;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;
    public UISprite m_quality;
    public UISprite m_icon;
    public UILabel m_name;
    public UILabel m_number;

    public int level;
    public OnCallClick mCallClick;
    public int m_Id;

    void Start()
    {
        UIEventListener.Get(m_quality.gameObject).onClick = OnIconClick;
    }

    void OnIconClick(GameObject obj)
    {
        if (m_Id == 0)
        {//---0就是无效道具
            return;
        }
        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog(UIWindowString.ItemDetailDynamicTips);
        tips.SetDetail(m_Id);
    }

    /// <summary>
    /// Each call loads the CommonItem prefab, adds a copy to the grid at 0.9 scale, and fills it
    /// from the item's config record.
    /// </summary>
    public void AddItem(int id, int num)
    {
        GameObject obj = NGUITools.AddChild(m_AwardGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)));
        obj.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        CommonItem script = obj.GetComponent<CommonItem>();
        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);

        script.m_LabelNumber.text = num.ToString();
        script.m_SpriteHit.gameObject.SetActive(false);
        script.m_LabelNumber.color = Color.white;
        script.m_TextureQuality.gameObject.SetActive (false);
		script.m_TextureQualityfang.gameObject.SetActive(true);
        // Colors are applied only for qualities within the enum's range; other values leave the
        // quality textures with their prefab colors.
        if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            script.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
			script.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }
        // The quality sprite is named by the quality number, e.g. quality 3 uses sprite "3".
        script.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        script.m_LabelName.gameObject.SetActive(false);
        // The name is filled in but its label stays hidden.
        script.m_LabelName.text = itemDesc.itemName;

        script.m_Id = id;
        // Asks the grid to lay out its children again so the new icon takes its place.
        m_AwardGrid.repositionNow = true;
    }
    public void OnGetClick()
    {
        // Without an assigned callback the take button does nothing.
        if (mCallClick != null)
        {
            mCallClick(level);
        }
    }
}
