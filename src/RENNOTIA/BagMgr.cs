/*
 * Holds the client's bag as one in-memory list of ItemDataInfo entries behind a lazily created
 * singleton, and builds filtered or sorted views of it for display. Entries enter through AddItem,
 * which ignores an entry whose Index is already present. They leave through DeleteItemByIndex or
 * ClearData. Every query walks the whole list and returns a fresh list that still shares the
 * stored entry objects. Item configuration comes from CsvLoader: ItemDesc records give standalone
 * items, and EquipCompose records decide which equipment chips are ready. Sorting is done by hand
 * with quality buckets and bubble sorts, so entries that compare equal keep their bag order.
 */
using System;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    public class BagMgr
    {
        /// <summary>
        /// Created by Init on the first Instance access and null until then.
        /// </summary>
        static BagMgr m_bagMgr;
        List<ItemDataInfo> m_ItemsList = new List<ItemDataInfo>();
        /// <summary>
        /// Guards Init so that Instance builds the singleton only on its first call; Init sets it
        /// before creating the manager.
        /// </summary>
        static bool bInited = false;

        public BagMgr()
        {
        }

        static BagMgr()
        {
        }

        public static BagMgr Instance
        {
            get
            {
                if(!bInited)
                {
                    Init();
                }

                return m_bagMgr;
            }
        }

        /// <summary>
        /// Rebuilds the display list through GetBagDisplayAllItem on every read, so each access
        /// costs a full pass over the bag and returns a new list whose changes do not touch the
        /// bag.
        /// </summary>
        public List<ItemDataInfo> ItemList
        {
            get
            {
                return GetBagDisplayAllItem();
            }
        }


        static void Init()
        {
            bInited = true;
            m_bagMgr = new BagMgr();
        }

        /// <summary>
        /// 从ItemDesc表中获取一个物品模拟一个ItemDataInfo数据
        /// </summary>
        /// <param name="itemid"></param>
        /// <returns></returns>
        public static ItemDataInfo GetItemFromItemDescConfig(int itemid)
        {
            // The result is a standalone entry with Count 0 built from the ItemDesc record and is
            // not added to the bag; when CsvLoader has no record for itemid the method returns
            // null instead.
            ItemDataInfo ret = new ItemDataInfo();
            ret.Count = 0;
            ret.ItemConfig = CsvLoader.GetRecordItemDesc(itemid);
            if (ret.ItemConfig == null)
            {
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// 根据类型返回物品列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ItemDataInfo> GetItemListByType(ITEMTYPE type)
        {
            // Keeps bag order; Category is compared against the enum's byte value.
            List<ItemDataInfo> resultList = new List<ItemDataInfo>();
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                ItemDataInfo item = m_ItemsList[i];
                if (item.Category == (byte)type)
                {
                    resultList.Add(item);
                }
            }

            return resultList;
        }

        //兵书返回除经验书之外的兵书
        public List<ItemDataInfo> GetBingShuOther()
        {
            List<ItemDataInfo> resultList = new List<ItemDataInfo>();
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                ItemDataInfo item = m_ItemsList[i];
                // Keeps every book-type item except those whose SmallCategory is the EXP sub-type,
                // in bag order.
                if (item.Category == (byte)ITEMTYPE.ITEMTYPE_BINGSHU && item.SmallCategory != (byte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    resultList.Add(item);
                }
            }

            return resultList;
        }

        //兵书返回所有兵书，按品质排序
        public List<ItemDataInfo> GetBingShu()
        {
            List<ItemDataInfo> resultList = new List<ItemDataInfo>();
            int i;
            ItemDataInfo item;

            for (i = 0; i < m_ItemsList.Count; i++)
            {
                item = m_ItemsList[i];
                if (item.Category == (byte)ITEMTYPE.ITEMTYPE_BINGSHU)
                {
                    resultList.Add(item);
                }
            }

            //兵书排序
            List<ItemDataInfo> resultList1 = new List<ItemDataInfo>();
            // Buckets by quality from 6 down to 1, keeping bag order inside each bucket; a book
            // whose ItemQuality lies outside 1..6 matches no k and is left out of the result.
            // Example: qualities [2,5,5,3] come out as [5,5,3,2].
            for (int k = 6; k > 0; k--)
            {
                for (int j = 0; j < resultList.Count; j++)
                {

                    if (resultList[j].ItemQuality == k)
                    {
                        resultList1.Add(resultList[j]);
                    }
                }
            }
            return resultList1;
        }

        //获取已解锁碎片列表
        public List<ItemDataInfo> GetItemItemEquipChip()
        {
            List<ItemDataInfo> itemList = new List<ItemDataInfo>();
            int i;
            ItemDataInfo item;
            //把碎片存放在列表中
            for (i = 0; i < m_ItemsList.Count; i++)
            {
                item = m_ItemsList[i];
                if (item.Category == (byte)ITEMTYPE.ITEMTYPE_EQUIP_CHIP)
                {
                    itemList.Add(item);
                }
            }

            List<ItemDataInfo> itemList1 = new List<ItemDataInfo>();
            //从列表中移出已解锁碎片 延时显示
            EquipCompose con;
            // A chip counts as ready when its count reaches the itemNum of its EquipCompose
            // record, e.g. itemNum 10 with Count 12 qualifies and Count 9 does not. Ready chips
            // are gathered in itemList1 and later placed first in the result.
            for (i = 0; i < itemList.Count; i++)
            {
                con = CsvLoader.GetRecordEquipCompose(itemList[i].ItemID);
                if (con.itemNum <= itemList[i].Count)
                {
                    itemList1.Add(itemList[i]);
                }
            }

            for (i = 0; i < itemList1.Count; i++)
            {
                // Takes the ready chips out of itemList so that only the not-yet-ready ones go
                // through the quality sort below.
                itemList.Remove(itemList1[i]);
            }

            //按品质排序
            List<ItemDataInfo> itemList2 = new List<ItemDataInfo>();
            // Not-ready chips are grouped by quality from 11 down to 1; a chip whose quality is
            // outside that range matches no bucket and is dropped from the result.
            for (int j = 11; j > 0; j--)
            {
                List<ItemDataInfo> itemList3 = new List<ItemDataInfo>();
                for (int k = 0; k < itemList.Count; k++)
                {
                    if (itemList[k].ItemQuality == j)
                    {
                        itemList3.Add(itemList[k]);
                    }
                }

                //冒泡排序大到小 武将碎片和装备碎片一起排序
                for (int m = 0; m < itemList3.Count - 1; m++)
                {
                    for (int n = 0; n < itemList3.Count - 1 - m; n++)
                    {
                        // Swaps only on a strictly smaller Count, so chips with equal counts keep
                        // their order; counts [3,8,5] end as [8,5,3].
                        if (itemList3[n].Count < itemList3[n + 1].Count)
                        {
                            ItemDataInfo temp = new ItemDataInfo();
                            temp = itemList3[n];
                            itemList3[n] = itemList3[n + 1];
                            itemList3[n + 1] = temp;
                        }
                    }
                }

                //添加有序的碎片列表
                for (int l = 0; l < itemList3.Count; l++)
                {
                    itemList2.Add(itemList3[l]);
                }
            }

            //已解锁碎片列表和未解锁碎屏两个列表切换成队列
            itemList = new List<ItemDataInfo>();

            // Final order is the ready chips in bag order, followed by the quality-then-count
            // sorted rest.
            for (int l = 0; l < itemList1.Count; l++)
            {
                itemList.Add(itemList1[l]);
            }
            for (int l = 0; l < itemList2.Count; l++)
            {
                itemList.Add(itemList2[l]);
            }
            return itemList;
        }

        //获取列表中所有道具，飞宠碎片除外
        public List<ItemDataInfo> GetBagDisplayAllItem()
        {
            List<ItemDataInfo> list = new List<ItemDataInfo>();

            List<ItemDataInfo> itemList = null;

            // Card chips are added first, ahead of every other type, and the loop below skips that
            // type so they are not added twice.
            itemList = GetItemListByType(ITEMTYPE.ITEMTYPE_CARDCHIP);
            for (int j = 0; j < itemList.Count; j++)
            {
                list.Add(itemList[j]);
            }

            // Queries each type value from 1 up to but excluding ITEMTYPE_MAX, so entries with
            // type 0 never appear in the display list.
            for (int i = 1; i < (int)ITEMTYPE.ITEMTYPE_MAX; i++)
            {
                //这些道具不在背包中显示
                if (i == (int)ITEMTYPE.ITEMTYPE_CARDCHIP || i == (int)ITEMTYPE.ITEMTYPE_PEIFANG)
                {
                    continue;
                }

                // These types are kept out of the general display list; chips and books have their
                // own views in GetItemItemEquipChip and GetBingShu.
                if (i == (int)ITEMTYPE.ITEMTYPE_EQUIP_CHIP || i == (int)ITEMTYPE.ITEMTYPE_LECTION || i == (int)ITEMTYPE.ITEMTYPE_METRAIAL || i == (int)ITEMTYPE.ITEMTYPE_EXPEND || i == (int)ITEMTYPE.ITEMTYPE_BINGSHU || i == (int)ITEMTYPE.ITEMTYPE_EXP || i == (int)ITEMTYPE.ITEMTYPE_SOUL || i == (int)ITEMTYPE.ITEMTYPE_DRAGONBALL)

                {
                    continue;
                }

                itemList = GetItemListByType((ITEMTYPE)i);


                // Props with a non-zero mRoleID are left out, and a wing-type entry is left out
                // when its Index appears in any of the first six ItemArray slots of any wing in
                // the bag.
                for (int j = 0; j < itemList.Count; j++)
                {
                    //同类型道具装备上的或者飞宠道具，不显示
                    if (itemList[j].ItemEquipAttr.mRoleID != 0 && i == (int)ITEMTYPE.ITEMTYPE_PROPS)
                    {
                        continue;
                    }

                    if (i == (int)ITEMTYPE.ITEMTYPE_WING)
                    {
                        //翅膀上镶嵌的宝石不显示在背包里
                        List<ItemDataInfo> list1 = GetItemListByType(ITEMTYPE.ITEMTYPE_WING);
                        bool bIsInList1 = false;
                        for (int pp = 0; pp < list1.Count; pp++)
                        {
                            if (bIsInList1)
                            {
                                break;
                            }
                            // Only slots 0 to 5 are read, so every wing's ItemArray needs at least
                            // six elements or indexing throws.
                            for (int k = 0; k < 6; k++)
                            {
                                if (list1[pp].ItemArray[k] == itemList[j].Index)
                                {
                                    bIsInList1 = true;
                                    break;
                                }
                            }
                        }

                        if (bIsInList1)
                        {
                            continue;
                        }

                    }

                    list.Add(itemList[j]);
                }
            }

            return list;
        }

    
        /// <summary>
        /// 根据品质和类型返回道具列表
        /// </summary>
        /// <returns></returns>
        public List<ItemDataInfo> GetListByTypeAndQuality(ITEMTYPE type, ITEM_COMMON_QUALITY quality)
        {
            // Quality and type are compared through sbyte casts; for book items only those with
            // mRoleID 0 are kept, while other types are kept whatever their mRoleID.
            List<ItemDataInfo> resultList = new List<ItemDataInfo>();
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                ItemDataInfo item = m_ItemsList[i];
                if (item.ItemQuality == (sbyte)quality && item.Category == (sbyte)type)
                {
                    //存在dress里的装备不能加入到列表中
                    if (item.Category == (byte)ITEMTYPE.ITEMTYPE_BINGSHU)
                    {
                        if (item.ItemEquipAttr.mRoleID == 0)
                        {
                            resultList.Add(item);
                        }
                    }
                    else
                    {
                        resultList.Add(item);
                    }
                }
            }

            return resultList;
        }/// <summary>
        /// 根据类型和小类别返回物品列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ItemDataInfo> GetItemListByTypeAndSubType(ITEMTYPE type, ITEMTYPE_SUB_EQUIP subType)
        {
            List<ItemDataInfo> resultList = new List<ItemDataInfo>();
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                ItemDataInfo item = m_ItemsList[i];
                if (item.Category == (byte)type && item.SmallCategory == (sbyte)subType)
                {
                    resultList.Add(item);
                }
            }

            // Bubble sort by GetPower, highest first; equal powers keep bag order, and GetPower is
            // called again on every comparison.
            for (int i = 0; i < resultList.Count - 1; i++)
            {
                for (int j = 0; j < resultList.Count - 1 - i; j++)
                {
                    if (resultList[j].GetPower() < resultList[j + 1].GetPower())
                    {
                        ItemDataInfo a = resultList[j + 1];
                        resultList[j + 1] = resultList[j];
                        resultList[j] = a;
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// 根据index查找道具在背包中的数据
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Item.</param>
        public void GetItemByIndex(ulong index, out ItemDataInfo item)
        {
            // Sets item to null first so a miss leaves the out value null; with several matches
            // the first in bag order wins.
            item = null;
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i].Index == index)
                {
                    item = m_ItemsList[i];
                    return;
                }
            }
        }

        /// <summary>
        /// 根据index删除道具
        /// </summary>
        public bool DeleteItemByIndex(ulong index)
        {
            // Removes only the first entry with this Index and reports whether one was found.
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i].Index == index)
                {
                    m_ItemsList.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        public void AddItem(ItemDataInfo item)
        {
            // An entry whose Index is already present is ignored rather than replacing the stored
            // one, which keeps Index unique within the list.
            if (!m_ItemsList.Exists(param => param.Index == item.Index))
            {
                m_ItemsList.Add(item);
            }
            
        }


        /// <summary>
        /// 根据index查找道具
        /// </summary>
        /// <param name="index">Index.</param>
        public ItemDataInfo GetItemByIndex(ulong index)
        {
            // Same search as the out overload: the first match by Index, or null.
            ItemDataInfo result = null;
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i].Index == index)
                {
                    result = m_ItemsList[i];
                    return result;
                }
            }
            return result;
        }
        /// <summary>
        /// 根据ID查找道具
        /// </summary>
        /// <param name="itemid">Item I.</param>
        public ItemDataInfo GetItemByItemID(int itemid)
        {
            // Returns only the first stack with this ItemID; GetItemCountByItemID gives the total
            // over all stacks.
            ItemDataInfo result = null;
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i].ItemID == itemid)
                {
                    result = m_ItemsList[i];
                    return result;
                }
            }
            return result;
        }
        /// <summary>
        /// 获取相同ID道具个数
        /// </summary>
        /// <returns>The item count by item I.</returns>
        /// <param name="itemid">Itemid.</param>
        public int GetItemCountByItemID(int itemid)
        {
            // Sums Count over every entry with the ItemID, e.g. stacks of 5 and 3 give 8; no match
            // gives 0.
            int count = 0;
            ItemDataInfo item = null;
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                if (m_ItemsList[i].ItemID == itemid)
                {
                    item = m_ItemsList[i];
                    count += item.Count;
                }
            }

            return count;
        }

        public static ItemDataInfo copyTo(ItemDataInfo item)
        {
            // Copies the config reference and five equipment attributes; Count and Index are not
            // set, so they keep the values a new ItemDataInfo starts with.
            ItemDataInfo copy = new ItemDataInfo();
            copy.ItemConfig = item.ItemConfig;
            copy.ItemEquipAttr.mLevel = item.ItemEquipAttr.mLevel;
            copy.ItemEquipAttr.mRefineExp = item.ItemEquipAttr.mRefineExp;
            copy.ItemEquipAttr.mRefineLevel = item.ItemEquipAttr.mRefineLevel;
            copy.ItemEquipAttr.mRoleID = item.ItemEquipAttr.mRoleID;
            copy.ItemEquipAttr.mStarLevel = item.ItemEquipAttr.mStarLevel;
            return copy;
        }

        public Dictionary<BAG_TYPE, int> GetBagItemsCount()
        {
            Dictionary<BAG_TYPE, int> DictBag = new Dictionary<BAG_TYPE, int>();
            // Every tab from JEWEL up to NUMBER gets a zero entry first, so the increments below
            // never hit a missing key. This assumes the tab values are contiguous.
            for (BAG_TYPE i = BAG_TYPE.JEWEL; i < BAG_TYPE.NUMBER; i = i + 1)
            {
                DictBag[i] = 0;
            }

            // Each entry adds one to its tab whatever its Count; categories not named in the
            // switch, such as wings, are counted in no tab.
            for (int i = 0; i < m_ItemsList.Count; i++)
            {
                ItemDataInfo item = m_ItemsList[i];
                switch ((ITEMTYPE)item.Category)
                {
                    case ITEMTYPE.ITEMTYPE_OTHER:
                    case ITEMTYPE.ITEMTYPE_LECTION:
                    case ITEMTYPE.ITEMTYPE_METRAIAL:
                    case ITEMTYPE.ITEMTYPE_EXPEND:
                    case ITEMTYPE.ITEMTYPE_COIN:
                    case ITEMTYPE.ITEMTYPE_EXP:
                    case ITEMTYPE.ITEMTYPE_CARDCHIP:
                    case ITEMTYPE.ITEMTYPE_EQUIP_CHIP:
                    case ITEMTYPE.ITEMTYPE_PROPS:
                    case ITEMTYPE.ITEMTYPE_DRAGONBALL:
                        DictBag[BAG_TYPE.OTHER]++;
                        break;
                    case ITEMTYPE.ITEMTYPE_EQUIP:
                        DictBag[BAG_TYPE.EQUIP]++;
                        break;
                    case ITEMTYPE.ITEMTYPE_JEWEL:
                        DictBag[BAG_TYPE.JEWEL]++;
                        break;
                    case ITEMTYPE.ITEMTYPE_BINGSHUCHIP:
                    case ITEMTYPE.ITEMTYPE_BINGSHU:
                        DictBag[BAG_TYPE.BAOWU]++;
                        break;

                }
            }

            return DictBag;
        }
        /// <summary>
        /// 排列返回
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        static int SortItemDataInfo(ItemDataInfo a, ItemDataInfo b)
        {
            int value = 0;
            if (a.ItemID < b.ItemID)
            {
                value = 1;
            }
            else
            {
                value = 0;
            }
            return value;
        }
        public void ClearData()
        {
            // Empties the list but keeps the singleton, so later Instance reads return the same,
            // now empty, manager.
            if (m_ItemsList != null)
            {
                m_ItemsList.Clear();
            }
        }
    }
}
