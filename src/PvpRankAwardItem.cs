/*
 * Fills one row of the weekly PVP award list. Init takes an AreaRankItemData wrapping a
 * PvpWeekAward record, writes the rank or rank range to the label, and calls AddItem for each
 * nonzero item ID. AddItem instantiates a shared item prefab under the grid and styles it from the
 * item's description record, returning early at whichever lookup fails.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class PvpRankAwardItem : BaseDragChild
{
    public class AreaRankItemData
    {
        public PvpWeekAward m_cfg;
    }

    public UILabel m_rankLabel;
    public UIGrid m_AwardGrid;

    void Awake()
    {
    }

    public override void Init(object data)
    {
        AreaRankItemData rankdata = data as AreaRankItemData;

        // Clears icons from any earlier Init so repeated calls do not accumulate them.
        m_AwardGrid.DestroyAll();

        // Equal bounds show one rank, e.g. 1 and 1 give "第1名"; otherwise a range, e.g. 4 and 10
        // give "第4-10名".
        if (rankdata.m_cfg.activityidS == rankdata.m_cfg.activityidE)
        {
            m_rankLabel.text = string.Format("第{0}名", rankdata.m_cfg.activityidS);
        }
        else
        {
            m_rankLabel.text = string.Format("第{0}-{1}名", rankdata.m_cfg.activityidS, rankdata.m_cfg.activityidE);
        }

        // itemID and itemCount are read as parallel arrays at the same index; an ID of 0 marks an
        // empty slot and is skipped.
        for (int i = 0; i < rankdata.m_cfg.itemID.Length; i++)
        {
             if(rankdata.m_cfg.itemID[i] == 0)
                 continue;
             AddItem(rankdata.m_cfg.itemID[i], rankdata.m_cfg.itemCount[i]);
        }

        base.gameObject.SetActive(true);
    }
    public void AddItem(int id, int num)
    {
        GameObject item = NGUITools.AddChild(m_AwardGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AcitiveBox/CommonItem", typeof(GameObject)));
        if (item == null)
        {
            return;
        }
        // Award icons are shown at 70% of the prefab's size.
        item.transform.localScale = 0.7f * Vector3.one;

        CommonItem comItem = item.GetComponent<CommonItem>();
        if (comItem == null)
        {
            return;
        }

        var itemDesc = Configs.CsvLoader.GetRecordItemDesc(id);
        if (itemDesc == null)
        {
            return;
        }
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref comItem.m_SpriteIcon, itemDesc.itemIcon);
        comItem.m_LabelNumber.text = "x" + num;
        comItem.m_SpriteHit.gameObject.SetActive(false);
        comItem.m_TextureQuality.gameObject.SetActive(false);
        comItem.m_TextureQualityfang.gameObject.SetActive(false);
        // The colour map is indexed only when the quality lies between QUALITY_WHITE and
        // QUALITY_MAX inclusive.
        if (itemDesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            comItem.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            comItem.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }
        // Card chips use the quality number itself as the sprite name, e.g. quality 3 selects
        // sprite "3".
        if (itemDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            comItem.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        }
        else
        {
            RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref comItem.m_SpriteQuality, itemDesc);
        }

        comItem.m_LabelName.text = string.Empty;
        comItem.m_Id = id;

        // Asks the NGUI grid to lay out its children again on its next update, placing the new
        // icon.
        m_AwardGrid.repositionNow = true;
    }
}
