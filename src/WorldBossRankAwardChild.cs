/*
 * One row of the rank panel's reward tab: it shows a rank number and one item icon for each reward
 * in a WbDamageRank record.
 */
using UnityEngine;
using Configs;

public class WorldBossRankAwardChild : BaseRankChild
{
    public GameObject GridObj;

    GameObject ItemPrefab
    {
        get
        {
            return Bundle.AssetBundleLoadManager.Instance.Load<GameObject>("UI/Prefabs/WordBoss/WorldBossRanItemPrefab");
        }
    }

    public void Show(WbDamageRank mData)
    {
        CommonTools.CleanUpChild(GridObj.transform);     

        // itemid and itemcnt are read at the same index, so itemcnt needs at least as many entries
        // as itemid.
        int itemLen = mData.itemid.Length;

        ShowRankNum(mData.rank);
        for (int i = 0; i < itemLen; i++)
        {
            int itemid = mData.itemid[i];
            ItemDesc mItemDesc = CsvLoader.GetRecordItemDesc(itemid);
            // Ids with no item description are skipped, but their index still reserves a slot,
            // which leaves a gap in the row.
            if (mItemDesc != null)
            {
                GameObject childItem = GetChildItem(i);
                VipGoodsItem mVipGoodsItem = childItem.GetComponent<VipGoodsItem>();
                mVipGoodsItem.Init(mItemDesc, mData.itemcnt[i]);
            }
        }
    }

    GameObject GetChildItem(int index)
    {
        GameObject childItem = NGUITools.AddChild(GridObj, ItemPrefab);
        // Icons step 210 units to the right: index 3 goes to x = 630.
        childItem.transform.localPosition = new Vector3(index * 210, 0, 0);
        return childItem;
    }
}
