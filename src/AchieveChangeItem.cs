/*
 * Builds one row of an achievement-style task list: a grid of reward icons plus a description
 * label and state objects that the owning panel toggles. AddItem is called once per reward to add
 * an item cell, and the two click handlers pass this row's level or gotoName to delegates that the
 * panel assigns. If a delegate is unset, the click does nothing.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class AchieveChangeItem : MonoBehaviour
{
    /// <summary>
    /// Receives the row's level, which the panel sets from the task record id and later sends in
    /// the reward request.
    /// </summary>
    public delegate void OnCallClick(int level);
    public UIGrid m_AwardGrid;
    public UILabel m_LabelDay;
    public UILabel m_LabelButtonTitle;
    public UIButton m_ButtonTake;
    public GameObject m_NoFinish;
    public GameObject m_GetAward;
    public int level;

    public string gotoName;
    public delegate void OnCallClickGoTo(string gotoName);       

    public OnCallClick mCallClick;
    public OnCallClickGoTo mGotoClick;
    
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Instantiates a CommonItem under the award grid and fills it from the item description for
    /// id: icon, count text, chip marker, quality colours and quality sprite. The name label is
    /// cleared, so only the icon and count identify the reward.
    /// </summary>
    public void AddItem(int id, int num)
    {
        GameObject obj = NGUITools.AddChild(m_AwardGrid.gameObject,
               RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem",
               typeof(GameObject)) as GameObject);
        obj.transform.localScale = Vector3.one;
        CommonItem commonitem = obj.GetComponent<CommonItem>();
        ItemDesc Itemdesc = CsvLoader.GetRecordItemDesc(id);
        ItemCommonFunc.SetIconBySplitName(ref commonitem.m_SpriteIcon, Itemdesc.itemIcon);
        commonitem.m_LabelNumber.text = num.ToString();        
        commonitem.m_SpriteHit.gameObject.SetActive(false);        
        commonitem.m_LabelNumber.color = Color.white;
        commonitem.m_SpirteChip.gameObject.SetActive(Itemdesc.category == (int)RENNOTIA.ItemConstNameMap.ITEM_CATEGORY.CATEGORY_CHIP);
        commonitem.m_TextureQuality.gameObject.SetActive(false);
        commonitem.m_TextureQualityfang.gameObject.SetActive(true);
        // Colours are looked up only for qualities within the WHITE..MAX range, so a quality
        // outside it leaves the prefab's default colours.
        if (Itemdesc.itemQuality >= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_WHITE && Itemdesc.itemQuality <= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            commonitem.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[Itemdesc.itemQuality];
            commonitem.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[Itemdesc.itemQuality];
        }

        // Chip items use the raw quality number as the sprite name, for example quality 3 gives
        // sprite "3". Other categories go through the shared quality helper.
        if (Itemdesc.category == (int)RENNOTIA.ItemConstNameMap.ITEM_CATEGORY.CATEGORY_CHIP)
        {
            commonitem.m_SpriteQuality.spriteName = Itemdesc.itemQuality.ToString();//设置品质图片名称
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref commonitem.m_SpriteQuality, Itemdesc);//设置品质图片名
        }
        commonitem.m_LabelName.text = "";
        commonitem.m_Id = id;
        // Asks the grid to lay out its children again, including the cell just added.
        m_AwardGrid.repositionNow = true;
    }

    /// <summary>
    /// Bound to the row's go-to button and passes gotoName to the assigned callback.
    /// </summary>
    public void OnGoTo()
    {
        if (mGotoClick != null)
        {
            mGotoClick(gotoName);
        }
    }

    /// <summary>
    /// Bound to the take button and sends this row's level to the assigned callback.
    /// </summary>
    public void OnGetClick()
    {
        if (mCallClick != null)
        {
            mCallClick(level);
        }
    }


    
}
