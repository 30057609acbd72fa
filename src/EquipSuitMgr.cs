/*
 * Groups three equipment bonus tables (EquipUpMaster, EquipStrongMaster, EquipQualityMaster) by
 * cardtype once, on first use of Instance, and answers tier lookups for a card against them. Each
 * lookup takes the lowest value across the card's equipment items: mLevel for Up, mStarLevel for
 * Strong and ItemQuality for Quality. It then picks the list for the card's cardJob and scans it
 * for the tier already reached and the next one, which it returns as a two-element array. The
 * get…Property methods return only the reached tier. The Net variants take a PlayerAttr, can
 * return null when too few items are present, and skip the fallback of the minimum to 0 that the
 * BaseAttr variants apply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Configs;
using RENNOTIA;

//静态结构共享
public class EquipSuitMgr
{
    private static EquipSuitMgr s_instance = null;
    /// <summary>
    /// Each of the three maps is keyed by a record's cardtype and later looked up with a card's
    /// cardJob. Each list keeps records in the order table.mIntMap.Keys yielded them, and the tier
    /// scans assume that order rises by levelUp.
    /// </summary>
    private Dictionary<int, List<EquipUpMaster>> mUpData = new Dictionary<int, List<EquipUpMaster>>();
    private Dictionary<int, List<EquipStrongMaster>> mStrongData = new Dictionary<int, List<EquipStrongMaster>>();
    private Dictionary<int, List<EquipQualityMaster>> mQualityData = new Dictionary<int, List<EquipQualityMaster>>();

    /// <summary>
    /// Builds an empty manager; only the Instance getter also calls InitData, so code that creates
    /// one directly must call InitData before any lookup finds data.
    /// </summary>
    public EquipSuitMgr()
    {

    }
    public static EquipSuitMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new EquipSuitMgr();
                s_instance.InitData();
            }
            return s_instance;
        }
    } 
    /// <summary>
    /// Reads the three tables from CsvMgr and buckets every record by cardtype. Lists are appended
    /// to and never cleared, so a second call would hold each record twice.
    /// </summary>
    public void InitData()
    {
        CsvTable table = CsvMgr.Instance.getTable("EquipUpMaster");
        List<int> keyList = new List<int>(table.mIntMap.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            EquipUpMaster pInfo = table.getRecord<EquipUpMaster>(keyList[i]); ;
            List<EquipUpMaster> datalist = null;
            // The first record of a cardtype creates its list, and later records of the same
            // cardtype join it; three rows of cardtype 2 give mUpData[2] three entries.
            if (!this.mUpData.TryGetValue(pInfo.cardtype, out datalist))
            {
                datalist = new List<EquipUpMaster>();
                this.mUpData[pInfo.cardtype] = datalist;
            }
            datalist.Add(pInfo);
        }

        table = CsvMgr.Instance.getTable("EquipStrongMaster");
        keyList = new List<int>(table.mIntMap.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            EquipStrongMaster pInfo = table.getRecord<EquipStrongMaster>(keyList[i]); ;
            List<EquipStrongMaster> datalist = null;
            if (!this.mStrongData.TryGetValue(pInfo.cardtype, out datalist))
            {
                datalist = new List<EquipStrongMaster>();
                this.mStrongData[pInfo.cardtype] = datalist;
            }
            datalist.Add(pInfo);
        }

        table = CsvMgr.Instance.getTable("EquipQualityMaster");
        keyList = new List<int>(table.mIntMap.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            EquipQualityMaster pInfo = table.getRecord<EquipQualityMaster>(keyList[i]); ;
            List<EquipQualityMaster> datalist = null;
            if (!this.mQualityData.TryGetValue(pInfo.cardtype, out datalist))
            {
                datalist = new List<EquipQualityMaster>();
                this.mQualityData[pInfo.cardtype] = datalist;
            }
            datalist.Add(pInfo);
        }
    }
    /// <summary>
    /// Returns element 0 of getQualityMaster, the reached tier. It is null when the cardJob has no
    /// list or when the lowest quality is below the first levelUp.
    /// </summary>
    public EquipQualityMaster getQualityMasterProperty(BaseAttr eqdInfo)
    {
        EquipQualityMaster[] results = this.getQualityMaster(eqdInfo);
        return results[0];
    }
    /// <summary>
    /// Same as getQualityMasterProperty, but uses the mStarLevel-based lookup.
    /// </summary>
    public EquipStrongMaster getStrongMasterProperty(BaseAttr eqdInfo)
    {
        EquipStrongMaster[] results = this.getStrongMaster(eqdInfo);
        return results[0];
    }
    /// <summary>
    /// Same as getQualityMasterProperty, but uses the mLevel-based lookup.
    /// </summary>
    public EquipUpMaster getUpMasterProperty(BaseAttr eqdInfo)
    {
        EquipUpMaster[] results = this.getUpMaster(eqdInfo);
        return results[0];
    }

    /// <summary>
    /// A null array from the lookup is passed on as null; otherwise element 0, the reached tier, is
    /// returned, and it can itself be null.
    /// </summary>
    public EquipQualityMaster getNetQualityMasterProperty(PlayerAttr eqdInfo)
    {
        EquipQualityMaster[] results = this.getNetQualityMaster(eqdInfo);
        if (results == null)
            return null;
        return results[0];
    }
    public EquipStrongMaster getNetStrongMasterProperty(PlayerAttr eqdInfo)
    {
        EquipStrongMaster[] results = this.getNetStrongMaster(eqdInfo);
        if (results == null)
            return null;
        return results[0];
    }
    public EquipUpMaster getNetUpMasterProperty(PlayerAttr eqdInfo)
    {
        EquipUpMaster[] results = this.getNetUpMaster(eqdInfo);
        if (results == null)
            return null;
        return results[0];
    }
    /// <summary>
    /// Runs the same tier search as getQualityMaster over a PlayerAttr. It returns null if
    /// AllEquipInfo is empty and does not reset the minimum to 0. When every entry is null or not
    /// equipment, the minimum stays 10000, and element 0 becomes the last record whose levelUp is
    /// at most 10000.
    /// </summary>
    public EquipQualityMaster[] getNetQualityMaster(PlayerAttr eqdInfo)
    {
        if (eqdInfo.AllEquipInfo.Count == 0)
        {
            return null;
        } 
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        {
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            // Entries that are not ITEMTYPE_EQUIP do not count toward the minimum.
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            // The weakest item sets the tier: qualities 3, 5 and 4 give 3.
            minAttrIndex = Mathf.Min(minAttrIndex, (int)(pItemDataInfo.ItemQuality));
        }
        // Element 0 is the tier reached and element 1 the next tier; either can stay null.
        EquipQualityMaster[] cardArr = new EquipQualityMaster[2];
        List<EquipQualityMaster> pMasterDataInfoList = null;
        // For an unknown cardJob, TryGetValue leaves the list null, so the loop condition skips
        // the search and both elements stay null.
        this.mQualityData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipQualityMaster pMasterDataInfo = pMasterDataInfoList[i];
            // Example with levelUp values 10, 20, 30: minimum 25 passes 10 and 20 into element 0
            // and stops at 30, giving [20, 30]. Minimum 5 stops at once, giving [null, 10].
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                // An exact match is the reached tier and the following record is the next one, so
                // minimum 20 gives [20, 30]. On the last record, as with minimum 30, both elements
                // are that record.
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            // Reached only when levelUp is below the minimum. If the loop ends without a break, as
            // with minimum 40, the result is [30, null].
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
    /// <summary>
    /// Tier lookup for a BaseAttr card. Unlike the Net version it never returns null itself, and it
    /// scans even when the card has no equipment.
    /// </summary>
    public EquipQualityMaster[] getQualityMaster(BaseAttr eqdInfo)
    {
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        { 
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            minAttrIndex = Mathf.Min(minAttrIndex, (int)(pItemDataInfo.ItemQuality));
        }
        // With no counted items the minimum falls back to 0 instead of 10000, so a list whose
        // first levelUp is 10 yields [null, 10] rather than the top tier.
        if (minAttrIndex == 10000)
            minAttrIndex = 0;
        EquipQualityMaster[] cardArr = new EquipQualityMaster[2];
        List<EquipQualityMaster> pMasterDataInfoList = null;
        this.mQualityData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipQualityMaster pMasterDataInfo = pMasterDataInfoList[i];
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
    /// <summary>
    /// Star-level version of getNetQualityMaster. It returns null unless AllEquipInfo holds at
    /// least four entries, and null and non-equipment entries count toward those four.
    /// </summary>
    public EquipStrongMaster[] getNetStrongMaster(PlayerAttr eqdInfo)
    {
        if (eqdInfo.AllEquipInfo.Count == 0 || eqdInfo.AllEquipInfo.Count < 4)
        {
            return null;
        }
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        {
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            // Strong tiers follow the lowest mStarLevel among the equipment items.
            minAttrIndex = Mathf.Min(minAttrIndex, pItemDataInfo.ItemEquipAttr.mStarLevel);
        }
        EquipStrongMaster[] cardArr = new EquipStrongMaster[2];
        List<EquipStrongMaster> pMasterDataInfoList = null;
        this.mStrongData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipStrongMaster pMasterDataInfo = pMasterDataInfoList[i];
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
    /// <summary>
    /// Star-level tier search for a BaseAttr; the scan and result layout match getQualityMaster.
    /// </summary>
    public EquipStrongMaster[] getStrongMaster(BaseAttr eqdInfo)
    {
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        {
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            // Stars 2, 4, 4 and 3 give a minimum of 2, which is then compared with each levelUp.
            minAttrIndex = Mathf.Min(minAttrIndex, pItemDataInfo.ItemEquipAttr.mStarLevel);
        }
        if (minAttrIndex == 10000)
            minAttrIndex = 0;
        EquipStrongMaster[] cardArr = new EquipStrongMaster[2];
        List<EquipStrongMaster> pMasterDataInfoList = null;
        this.mStrongData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipStrongMaster pMasterDataInfo = pMasterDataInfoList[i];
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
    /// <summary>
    /// Level version of the Net lookups, with the same four-entry requirement as
    /// getNetStrongMaster.
    /// </summary>
    public EquipUpMaster[] getNetUpMaster(PlayerAttr eqdInfo)
    {
        if (eqdInfo.AllEquipInfo.Count == 0 || eqdInfo.AllEquipInfo.Count < 4)
        {
            return null;
        }
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        {
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            // Up tiers follow the lowest item level, mLevel.
            minAttrIndex = Mathf.Min(minAttrIndex, pItemDataInfo.ItemEquipAttr.mLevel);
        }
        EquipUpMaster[] cardArr = new EquipUpMaster[2];
        List<EquipUpMaster> pMasterDataInfoList = null;
        this.mUpData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipUpMaster pMasterDataInfo = pMasterDataInfoList[i];
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
    /// <summary>
    /// Level tier search for a BaseAttr; getUpMasterProperty takes element 0 of its result.
    /// </summary>
    public EquipUpMaster[] getUpMaster(BaseAttr eqdInfo)
    {
        int cardJob = eqdInfo.CardRecord.cardJob;
        int minAttrIndex = 10000;//最小属性值 
        List<ItemDataInfo> alllist = eqdInfo.AllEquipInfo;
        for (int i = 0; i < alllist.Count; ++i)
        {
            ItemDataInfo pItemDataInfo = alllist[i];
            if (pItemDataInfo == null)
                continue;
            if (pItemDataInfo.Category != (int)ITEMTYPE.ITEMTYPE_EQUIP)//补丁。加载的时候使用
            {
                continue;
            }
            // Levels 12, 9, 15 and 10 give 9; if no item counted, the reset below makes the
            // minimum 0.
            minAttrIndex = Mathf.Min(minAttrIndex, pItemDataInfo.ItemEquipAttr.mLevel);
        }
        if (minAttrIndex == 10000)
            minAttrIndex = 0;
        EquipUpMaster[] cardArr = new EquipUpMaster[2];
        List<EquipUpMaster> pMasterDataInfoList = null;
        this.mUpData.TryGetValue(cardJob, out pMasterDataInfoList);


        for (int i = 0; pMasterDataInfoList != null && i < pMasterDataInfoList.Count; i++)
        {
            EquipUpMaster pMasterDataInfo = pMasterDataInfoList[i];
            if (pMasterDataInfo.levelUp > minAttrIndex)
            {
                cardArr[1] = pMasterDataInfo;
                break;
            }
            else if (pMasterDataInfo.levelUp == minAttrIndex)
            {
                if (i != pMasterDataInfoList.Count - 1)
                {
                    cardArr[1] = pMasterDataInfoList[i + 1];
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
                else
                {
                    cardArr[1] = pMasterDataInfo;
                    cardArr[0] = pMasterDataInfo;
                    break;
                }
            }
            // Each record below the minimum overwrites element 0, so after the loop element 0
            // holds the highest tier not above the minimum.
            cardArr[0] = pMasterDataInfo;
        }
        return cardArr;
    }
}
