/*
 * One sign-in reward row. AddItem fills the row's grid with full-size item icons, and the take
 * button sends the sign request directly rather than through a callback to the owning panel.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class SignIn7AwardItem : MonoBehaviour
{
    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelButtonTitle;
    public UIButton m_ButtonTake;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;

    void Start()
    {
        
    }

    public void AddItem(int id, int num)
    {
        GameObject itemObj = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)) as GameObject);
        itemObj.transform.localScale = Vector3.one;
        CommonItem script = itemObj.GetComponent<CommonItem>();
        ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);
        script.m_LabelNumber.text = num.ToString();
        script.m_LabelNumber.color = UnityEngine.Color.white;
        script.m_SpriteHit.gameObject.SetActive(false);
        script.m_TextureQuality.gameObject.SetActive(false);
        script.m_TextureQualityfang.gameObject.SetActive(true);
        // Colours are set only for an in-range quality, because the quality indexes the colour
        // map.
        if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            script.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            script.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }
        // Card chips get a quality sprite named by the raw quality number; other items get theirs
        // from setQuartyByItemDesc.
        if (itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            script.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref script.m_SpriteQuality, itemDesc);
        }
        
        // The name label is left empty, so only the icon and count show.
        script.m_LabelName.text = string.Empty;
        script.m_Id = id;
        m_AwardGrid.repositionNow = true;
    }

    public void OnGetClick()
    {
        // Sends sendReqSign with the fixed arguments 1 and 0, no matter which row's button was
        // pressed.
        NetLogicGame.Instance.sendReqSign(1, 0);
    }
}
