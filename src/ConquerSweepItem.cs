/*
 * Builds one sweep-result row. It labels the battle number and adds one goods icon per reward
 * under the grid. Gold comes first when it is nonzero. Then comes each item that has a record. The
 * grid is repositioned once at the end.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class ConquerSweepItem : MonoBehaviour
{
	public UILabel m_SequeneLabel;
    public UIGrid m_ItemGrid;

    public void InitData(MsgData_sSynFuBenResult data, int sequence)
    {
        // sequence is 1-based and is written into the battle-number text.
        m_SequeneLabel.text = string.Format("第{0}战", sequence);
        if (data.gold != 0)
        {
            // Gold has no record of its own and is drawn with the item record of ID 1, showing the
            // gold amount.
            ItemDesc itemtDesc = CsvLoader.GetRecordItemDesc(1);
            var itemObj = (GameObject)NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepGoodsItem", typeof(GameObject)) as GameObject);
            var item = itemObj.GetComponent<SweepGoodsItem>();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemtDesc.itemIcon);
            ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, itemtDesc);
            item.m_LabelNumber.text = data.gold.ToString();
            item.m_Id = itemtDesc.itemID;
        }
        for (int i = 0; i < data.item.Count; i++)
        {
            ItemDesc itemtDesc = CsvLoader.GetRecordItemDesc(data.item[i].itemid);
            // Items without a record are skipped, so they add no icon.
            if (itemtDesc == null)
            {
                continue;
            }
            var itemObj = (GameObject)NGUITools.AddChild(m_ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepGoodsItem", typeof(GameObject)) as GameObject);
            var item = itemObj.GetComponent<SweepGoodsItem>();
            ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, itemtDesc.itemIcon);
            // Card chips take their quality sprite straight from itemQuality; other items go
            // through setQuartyByItemDesc.
            if (itemtDesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                item.m_SpriteQuality.spriteName = itemtDesc.itemQuality.ToString();
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, itemtDesc);
            }
            item.m_LabelNumber.text = data.item[i].count.ToString();
            item.m_Id = data.item[i].itemid;
        }
        // Setting the flag makes the grid lay out all the added children on its next update.
        m_ItemGrid.repositionNow = true;
    }
}
