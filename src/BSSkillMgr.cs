/*
 * Groups the rows of the bingshuSkill table by Itemid inside a singleton that fills itself on
 * first access. It then answers two questions: which skill rows belong to an item, and which rows
 * are in effect for a card's equipped items. GetEffectiveSkill reads equip slots 4 to 7 and drops
 * items below a quality setting. It then keeps only the rows whose tupolevel the item's star level
 * has reached.
 */
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class BSSkillMgr 
{
    public Dictionary<int, List<bingshuSkill>> mDataDic  = new Dictionary<int, List<bingshuSkill>>();

    static BSSkillMgr sInstance = null;
    public static BSSkillMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new BSSkillMgr();
                // InitData appends to existing lists, so it runs once here, when the instance is
                // created.
                sInstance.InitData();
            }
            return sInstance;
        }
    }
    
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        CsvTable table = CsvMgr.Instance.getTable("bingshuSkill");
        for (int i = 0; i < table.mList.Count; i++)
        {
            bingshuSkill row = table.mList[i] as bingshuSkill;
            if (row == null)
                continue;
            List<bingshuSkill> list;
            if (!mDataDic.TryGetValue(row.Itemid, out list))
            {
                list = new List<bingshuSkill>();
                mDataDic[row.Itemid] = list;
            }
            list.Add(row);            
        }
    }

    public List<bingshuSkill> GetAllSkillList(ItemDataInfo item)
    {
        List<bingshuSkill> list;
        if (!mDataDic.TryGetValue(item.ItemID, out list))
        {
            // An unknown item ID gets a fresh empty list that is not stored, so callers get an
            // empty result instead of null.
            list = new List<bingshuSkill>();
        }
        return list;
    }

    /// <summary>
    /// 通过名人列表获取所有生效的被动技能
    /// </summary>
    public List<bingshuSkill> GetEffectiveSkill(BaseAttr attr)
    {
        sbyte minQuanlity = (sbyte)ClientSetting.Instance.GetIntValue("bingshuqQuality");
        List<bingshuSkill> list = new List<bingshuSkill>();
        List<ItemDataInfo> bingshuList = new List<ItemDataInfo>();
        // Only slots 4 through 7 of EquipArray are read, and a slot value of 0 is treated as
        // nothing equipped.
        for (int i = 4; i < 8; i++)
        {
            ulong index = attr.EquipArray[i];
            if(index == 0)
                continue;
            ItemDataInfo temp = BagMgr.Instance.GetItemByIndex(index);
            if (temp != null && temp.ItemQuality >= minQuanlity)
                bingshuList.Add(temp);
        }

        for (int i = 0; i < bingshuList.Count; i++)
        {
            var curItem = bingshuList[i];
            List<bingshuSkill> csvList = GetAllSkillList(curItem);
            foreach (var csvRow in csvList)
            {
                // Example: an item at star level 3 keeps rows with tupolevel 0 to 3 and skips a
                // row with tupolevel 4.
                if (curItem.ItemEquipAttr.mStarLevel >= csvRow.tupolevel)
                {
                    list.Add(csvRow);
                }
            }
        }
        return list;
    }
}
