/*
 * Decides whether the bingshu items equipped on a card, in equipment slots 4 through 7, can be
 * strengthened, refined, broken through or swapped, so the UI can show a hint marker. Each check
 * has up to three forms. An item-level form reads the item's level and star level, the bag's
 * materials and the player's level and money. A (card, slot) form looks up the item index stored
 * in the card's EquipArray and hands the item to the item-level form. A card-wide form loops over
 * slots 4 to 7 and stops at the first true. IsCardInfoHint, ISCardTermHint and ISMainUIHint
 * combine these checks in a fixed order, return on the first pass, and reach everything through
 * the lazily created Instance.
 */
using System.Collections.Generic;

/// <summary>
/// 兵书检查 单例类 检查兵书升级 突破 洗炼是否完成
/// </summary>
public class BingShuCheck
{
    /// <summary>
    /// Created on the first read of Instance and reused for every later call.
    /// </summary>
    private static BingShuCheck s_instance;

    public static BingShuCheck Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new BingShuCheck();
            }
            return BingShuCheck.s_instance;
        }
    }

    /// <summary>
    /// 检查兵书是否可以提攻做红点提示
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    // 1 强化
    // 2 洗炼
    // 3 突破
    public bool IsCardInfoHint(int  resId , int num)
    {
        // Checks a single slot in the order strengthen, refine, breakthrough, swap and returns on
        // the first pass. num is used directly as the EquipArray index, and IsCanChange maps it to
        // lock slot num - 4, so the values 4 to 7 line up with the card-wide loops.
        bool ret = false;
        if (BingShuCheck.Instance.IsCanStrong(resId, num))
        {
            ret = true;
            return ret;
        }
        if (BingShuCheck.Instance.IsCanRefine(resId, num))
        {
            ret = true;
            return ret;
        }
        if (BingShuCheck.Instance.IsCanTupo(resId, num))
        {
            ret = true;
            return ret;
        }
        if(BingShuCheck.Instance.IsCanChange(resId, num))
        {
            ret = true;
            return ret;
        }
        return ret;
    }

    // 1 强化
    // 2 洗炼
    // 3 突破
    public bool ISCardTermHint(int resId)
    {
        // Uses the card-wide forms, so every slot is tried for one check before the next check
        // starts. A strengthen on slot 7 is therefore found before a refine on slot 4.
        bool ret = false;
        if (IsCanStrong(resId))
        {
            ret = true;
            return ret;
        }
        if (IsCanRefine(resId))
        {
            ret = true;
            return ret;
        }
        if (IsCanTupo(resId))
        {
            ret = true;
            return ret;
        }
        if (IsCanChange(resId))
        {
            ret = true;
            return ret;
        }
        return ret;
    }

    public bool ISMainUIHint()
    {

        // The default team is copied into a new list before the scan, and null entries are
        // skipped.
        List<RENNOTIA.BaseAttr> myZhenXing = new List<RENNOTIA.BaseAttr> (RENNOTIA.CardMgr.Instance.GetDefaultTeam());
        bool bCankusen = false;
        for (int i =0; i<myZhenXing.Count; i++)
        {
            RENNOTIA.BaseAttr item = myZhenXing[i];
            if (item == null)
            {
                continue;
            }
            bool bHaveBingShu = false;
            // A card is considered only if at least one of EquipArray[4] to EquipArray[7] is
            // non-zero, that is, it has something in a bingshu slot.
            for (int j = 4; j < 8; j++)
            {
                if (item.EquipArray[j] != 0)
                {
                    bHaveBingShu = true;
                }
            }
            if (!bHaveBingShu)
            {
                continue;
            }
            // Only strengthen, refine and breakthrough are tried here, not swap. The first hit on
            // any card ends the whole team scan.
            if (BingShuCheck.Instance.IsCanStrong(item.ResID))
            {
                bCankusen = true;
                break;
            }
            if (BingShuCheck.Instance.IsCanRefine(item.ResID))
            {
                bCankusen = true;
                break;
            }
            else if (BingShuCheck.Instance.IsCanTupo(item.ResID))
            {
                bCankusen = true;
                break;
            }
        }
        return bCankusen;
    }

    public bool IsCanStrong(int ResID)
    {
        // Slots 4 to 7 are tried in order, returning on the first slot that can be strengthened.
        for (int i = 4; i < 8; i++)
        {
            if(IsCanStrong(ResID, i))
            {
                return true;
            }
        }
        return false;
    }




    public bool IsCanStrong(int resDI, int num)
    {
        // Player level gate: below LVL_Bingshu_Uprade nothing can be strengthened, and the card is
        // not looked up at all.
        if (RENNOTIA.UIConfig.LVL_Bingshu_Uprade > RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }
        RENNOTIA.BaseAttr baseAttr = RENNOTIA.CardMgr.Instance.getCard(resDI);
        ulong itemId = baseAttr.EquipArray[num];     

        // Starts as null. The item-level overload returns false for a null item, so a slot the bag
        // lookup does not resolve gives no hint.
        RENNOTIA.ItemDataInfo itemDataInfo = null;
        RENNOTIA.BagMgr.Instance.GetItemByIndex(itemId, out itemDataInfo);
        return IsCanStrong(itemDataInfo);
    }

    public bool IsCanStrong(RENNOTIA.ItemDataInfo item)
    {


        // Passes only if all of these hold: an upgrade table exists for the item; its level is
        // below both the table's entry count and the player's level; the table has an entry for
        // level + 1; the bag holds at least itemcnt of that entry's itemid; and money covers its
        // gold.
        if (item == null)
        {
            return false;
        }
        RENNOTIA.BingshuUpDataInfo up_DataInfo = RENNOTIA.BingshuUpMgr.Instance.GetUpDataInfo(item);
        if (up_DataInfo == null)
        {
            return false;
        }
        // The table's entry count acts as the level cap. With 10 entries, an item at level 10 is
        // already maxed.
        if (item.ItemEquipAttr.mLevel >= up_DataInfo.mEquipDataInfo.Count)
        {
            return false;
        }
        // An item may not pass the player's level. At player level 30, an item at level 29 can
        // still go to 30, but one at level 30 cannot.
        if (item.ItemEquipAttr.mLevel >= RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }

        Configs.BingshuUp baseData = null;
        // The cost of the next step is stored under key mLevel + 1, so an item at level 3 reads
        // entry 4.
        up_DataInfo.mEquipDataInfo.TryGetValue(item.ItemEquipAttr.mLevel + 1, out baseData);
        if (baseData == null)
        {
            return false;
        }
      

        int itemCount = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(baseData.itemid);
        // Owning exactly itemcnt is enough. Only a shortfall blocks the upgrade.
        if (baseData.itemcnt > itemCount)
        {
            return false;
        }
        if (baseData.gold > RENNOTIA.MainRole.Instance.money)
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// 是否可以洗炼
    /// </summary>
    /// <param name="ResID">指定resid</param>
    /// <returns></returns>
    public bool IsCanRefine(int ResID)
    {
        for (int i = 4; i < 8; i++)
        {
            if (IsCanRefine(ResID , i))
            {
                return true;
            }
        }
        return false;
    }
    public bool IsCanRefine(int resDI, int num)
    {
        // Player level gate for refining, checked before anything else.
        if (RENNOTIA.UIConfig.LVL_Bingshu_JinLian > RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }
        // A resDI of 0 skips the card and slot lookup entirely and turns the call into a bag-wide
        // question. BingshuItem calls IsCanRefine(0, 0) this way.
        if (resDI != 0)
        {
            RENNOTIA.BaseAttr baseAttr = RENNOTIA.CardMgr.Instance.getCard(resDI);
            ulong itemId = baseAttr.EquipArray[num];
            // An empty slot on a real card cannot be refined.
            if (itemId == 0)
            {
                return false;
            }
        }

        // From here the result depends only on the bag: true if any bingshu item qualifies as
        // refine material, whichever item sits in the slot.
        List<RENNOTIA.ItemDataInfo> itemList = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_BINGSHU);
        for (int i = 0; i < itemList.Count; i++)
        {
            RENNOTIA.ItemDataInfo itemInfo = itemList[i];
            // Material must be unequipped, with mRoleID 0.
            if (itemInfo.ItemEquipAttr.mRoleID != 0)
            {
                continue;
            }
            // Material must be untouched: level 1, no refine level or refine exp, and no stars.
            if (itemInfo.ItemEquipAttr.mLevel != 1 ||
                itemInfo.ItemEquipAttr.mRefineLevel != 0 ||
                itemInfo.ItemEquipAttr.mRefineExp != 0 ||
                itemInfo.ItemEquipAttr.mStarLevel != 0)
            {
                continue;
            }
            // Items above blue quality are skipped unless they are of the EXP subcategory. So
            // blue-or-lower pieces and EXP pieces of any quality both count.
            if (itemInfo.ItemQuality > (int)RENNOTIA.ITEM_COMMON_QUALITY.BLUE  && itemInfo.SmallCategory !=  (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
            {
                continue;
            }
            // The item currently being operated on, BSDataMgr.mOperatorIndex, cannot count as
            // material for itself.
            if (itemInfo.Index == BSDataMgr.mOperatorIndex)
            {
                continue;
            }
            return true;
        }
        return false; ;
    }

    public bool IsCanTupo(int ResID)
    {
        for (int i = 4; i < 8; i++)
        {
            if (IsCanTupo(ResID,i))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 兵书是否可以突破
    /// </summary>
    /// <param name="resDI"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsCanTupo(int resDI , int num)
    {

        // Player level gate for breakthrough. The item-level overload repeats it, so direct
        // callers of that overload are gated too.
        if (RENNOTIA.UIConfig.LVL_Bingshu_TuPo > RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }
        RENNOTIA.BaseAttr baseAttr = RENNOTIA.CardMgr.Instance.getCard(resDI);
        ulong itemId = baseAttr.EquipArray[num];
        RENNOTIA.ItemDataInfo itemDataInfo = null;
        RENNOTIA.BagMgr.Instance.GetItemByIndex(itemId, out itemDataInfo);
        return IsCanTupo(itemDataInfo);
    }

    public bool IsCanTupo(RENNOTIA.ItemDataInfo item)
    {
        if (item == null)
        {
            return false;
        }

        if (RENNOTIA.UIConfig.LVL_Bingshu_TuPo > RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }
  
        RENNOTIA.BingshuTupoDataInfo tuPo_DataInfo = RENNOTIA.BingshuTupoMgr.Instance.GetUpDataInfo(item);
        // The star level must be below the number of breakthrough entries. With 5 entries an item
        // at 5 stars returns false, and one at 3 stars reads the costs under key 4.
        if (tuPo_DataInfo != null && tuPo_DataInfo.mEquipDataInfo.Count > item.ItemEquipAttr.mStarLevel)
        {
            Configs.BingshuTupo baseData = null;
            tuPo_DataInfo.mEquipDataInfo.TryGetValue(item.ItemEquipAttr.mStarLevel + 1, out baseData);

            // First cost: at least itemcnt0 of itemid0 in the bag.
            int itemCount =  RENNOTIA.BagMgr.Instance.GetItemCountByItemID(baseData.itemid0);
            if (baseData.itemcnt0 > itemCount)
            {
                return false;
            }
            // Second cost: samecnt items taken from BSSubTupo.GetCanTuPoItemList for the same
            // ItemID.
            List<RENNOTIA.ItemDataInfo> itemList = BSSubTupo.GetCanTuPoItemList(item.ItemID);
            int count = itemList.Count;
            if (baseData.samecnt > count)
            {
                return false;
            }
            // Third cost: enough money for gold.
            if (baseData.gold > RENNOTIA.MainRole.Instance.money)
            {
                return false;
            }
            return true;
        }

        return false;
    }


    public bool IsCanChange(int ResID)
    {
        for (int i = 4; i < 8; i++)
        {
            if (IsCanChange(ResID, i))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否可以替换兵书
    /// </summary>
    /// <param name="resDI"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsCanChange(int resDI, int num)
    {

        // Each bingshu slot has its own unlock level. Slot 4 reads lock index 0 and slot 7 reads
        // lock index 3.
        if (BSDataMgr.Instance.GetLockLevel(num - 4) > RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }

        RENNOTIA.BaseAttr baseAttr = RENNOTIA.CardMgr.Instance.getCard(resDI);
        ulong itemId = baseAttr.EquipArray[num];
        RENNOTIA.ItemDataInfo itemDataInfo = null;
        RENNOTIA.BagMgr.Instance.GetItemByIndex(itemId, out itemDataInfo);
        // The bingshu list is fetched once because both branches scan it.
        List<RENNOTIA.ItemDataInfo> itemList = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_BINGSHU);
        // Empty slot: true if any unequipped, non-EXP bingshu matches the slot's subcategory. Slot
        // 4 takes weapon, 5 clothes, 6 figure and 7 column book.
        if (itemDataInfo == null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                RENNOTIA.ItemDataInfo itemInfo = itemList[i];
                if (itemInfo.SmallCategory == (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    continue;
                }
                if (itemInfo.ItemEquipAttr.mRoleID != 0)
                {
                    continue;
                }
                if ((num == 4) && (itemInfo.SmallCategory != (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON))
                {
                    continue;
                }
                if ((num == 6) && (itemInfo.SmallCategory != (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE))
                {
                    continue;
                }
                if ((num == 5) && (itemInfo.SmallCategory != (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES))
                {
                    continue;
                }
                if ((num == 7) && (itemInfo.SmallCategory != (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK))
                {
                    continue;
                }
                return true;
            }
            return false;
        }
        else
        {
            // Occupied slot: true only if an unequipped, non-EXP item of the same subcategory has
            // strictly higher quality. Equal quality is not offered as a swap.
            for (int i = 0; i < itemList.Count; i++)
            {
                RENNOTIA.ItemDataInfo itemInfo = itemList[i];
                if (itemInfo.SmallCategory == (int)RENNOTIA.ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    continue;
                }
                if (itemInfo.ItemEquipAttr.mRoleID != 0)
                {
                    continue;
                }
                if (itemInfo.SmallCategory != itemDataInfo.SmallCategory)
                {
                    continue;
                }
                if (itemInfo.ItemQuality <= itemDataInfo.ItemQuality)
                {
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
