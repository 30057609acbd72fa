/*
 * Builds a lookup of gem rows by gem ID and then level. It turns gem and gem-suit rows into
 * display lines and stat differences, using a shared table of stat field names. Both static tables
 * are filled only on the first read of Instance, so every instance method relies on that first
 * read. Suit rows are picked from the summed levels of the jewel items passed in. CheckHero
 * combines free bag gems, the hero's six gem slots and the main role's stats to decide whether a
 * hint should show.
 */
using UnityEngine;
using Configs;
using System.Collections.Generic;
using System;
using System.Reflection;

public class JewelMgr
{
    private static JewelMgr m_JewelMgr = null;
    /// <summary>
    /// Keys must match public field names on both gem and gemsuit, since they are read by
    /// reflection. The key enumeration order sets the order of the lines and differences produced
    /// below.
    /// </summary>
    public static Dictionary<string, string> g_AttrMapping = new Dictionary<string, string>();
    //key宝石的ID， value key:level value:gem配置表
    public static Dictionary<int, Dictionary<int, gem>> g_GemDict = new Dictionary<int, Dictionary<int, gem>>();

    public static JewelMgr Instance
    {
        get
        {
            if (m_JewelMgr == null)
            {
                m_JewelMgr = new JewelMgr();
                // A second gem row with the same gemid and level makes Dictionary.Add throw,
                // because each level must be unique within its gem ID.
                CsvTable fileDesc = CsvMgr.Instance.loadFile("gem");
                for (int i = 0; i < fileDesc.mList.Count; i++)
                {
                    gem desc = fileDesc.mList[i] as gem;
                    if (g_GemDict.ContainsKey(desc.gemid))
                    {
                        g_GemDict[desc.gemid].Add(desc.level, desc);
                    }
                    else
                    {
                        Dictionary<int, gem> dic = new Dictionary<int, gem>();
                        dic.Add(desc.level, desc);
                        g_GemDict.Add(desc.gemid, dic);

                    }
                }
                // Every label carries the [7EF02C] tag twice. AnalyzeAttrStr swaps each occurrence
                // for [D11D22] when red is set, so a new entry needs the same tag to be
                // recoloured.
                g_AttrMapping.Add("maxHP", "[7EF02C]生命 [7EF02C]+");
                g_AttrMapping.Add("maxHpPercent", "[7EF02C]生命百分比 [7EF02C]+");
                g_AttrMapping.Add("pAtk", "[7EF02C]物攻 [7EF02C]+");
                g_AttrMapping.Add("pAtkPercent", "[7EF02C]物攻百分比 [7EF02C]+");
                g_AttrMapping.Add("pDef", "[7EF02C]物防 [7EF02C]+");
                g_AttrMapping.Add("pDefPercent", "[7EF02C]物防百分比 [7EF02C]+");
                g_AttrMapping.Add("mAtk", "[7EF02C]法攻 [7EF02C]+");
                g_AttrMapping.Add("maTkPercent", "[7EF02C]法攻百分比 [7EF02C]+");
                g_AttrMapping.Add("mDef", "[7EF02C]法防 [7EF02C]+");
                g_AttrMapping.Add("mDefPercent", "[7EF02C]法防百分比 [7EF02C]+");
                g_AttrMapping.Add("speed", "[7EF02C]移动速度 [7EF02C]+");
                g_AttrMapping.Add("speedPercent", "[7EF02C]移速百分比 [7EF02C]+");
                g_AttrMapping.Add("cRIRate", "[7EF02C]暴击 [7EF02C]+");
                g_AttrMapping.Add("freeCRIRate", "[7EF02C]抗暴 [7EF02C]+");
                g_AttrMapping.Add("cRIDmgRate", "[7EF02C]暴伤加成 [7EF02C]+");
                g_AttrMapping.Add("dmgRatePercent", "[7EF02C]伤害加成 [7EF02C]+");
                g_AttrMapping.Add("dmgResistRatePercent", "[7EF02C]伤害减免 [7EF02C]+");
                g_AttrMapping.Add("atkSpeed", "[7EF02C]攻击速度值 [7EF02C]+");
                g_AttrMapping.Add("atkSpeedPercent", "[7EF02C]攻速百分比 [7EF02C]+");
                g_AttrMapping.Add("suckPercent", "[7EF02C]吸血 [7EF02C]+");
                g_AttrMapping.Add("pBouncePercent", "[7EF02C]物攻反弹 [7EF02C]+");
                g_AttrMapping.Add("mBouncePercent", "[7EF02C]法攻反弹 [7EF02C]+");
                g_AttrMapping.Add("heal", "[7EF02C]治疗效果 [7EF02C]+");
                g_AttrMapping.Add("hit", "[7EF02C]命中 [7EF02C]+");
                g_AttrMapping.Add("evade", "[7EF02C]闪避 [7EF02C]+");
                g_AttrMapping.Add("evadeRecover", "[7EF02C]闪避回血 [7EF02C]+");
                g_AttrMapping.Add("ignore", "[7EF02C]忽视 [7EF02C]+");
            }
            return m_JewelMgr;
        }

    }

    /// <summary>
    /// 获取套装属性
    /// </summary>
    /// <param name="itemList"></param>
    /// <returns></returns>
    public List<gemsuit> GetSuitDesc(List<RENNOTIA.ItemDataInfo> itemList)
    {
        // Only items whose config category is the jewel type add their mLevel; items with no
        // config are skipped. For example, jewels at levels 3, 4 and 5 give 12, and an empty list
        // gives 0.
        int sum = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            RENNOTIA.ItemDataInfo info = itemList[i];
            if (info.ItemConfig == null)
            {
                continue;
            }
            if (info.ItemConfig.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_JEWEL)
            {
                sum += info.ItemEquipAttr.mLevel;
            }
        }
        List<gemsuit> retList = new List<gemsuit>();
        CsvTable suitDesc = CsvMgr.Instance.loadFile("gemsuit");
        for (int i = 0; i < suitDesc.mList.Count; i++)
        {
            gemsuit desc = suitDesc.mList[i] as gemsuit;
            // With sum 12, suit rows needing 10 and 12 pass and a row needing 15 does not. Every
            // qualifying row is returned in table order, not just the highest.
            if (sum >= desc.totallevel)
            {
                retList.Add(desc);
            }
        }
        return retList;
    }

    public gem TryGetGemDesc(int id, int level)
    {
        // Returns null when either the gem ID or the level is absent, so callers can probe level +
        // 1 to test whether an upgrade exists.
        if (!g_GemDict.ContainsKey(id))
        {
            return null;
        }
        if (!g_GemDict[id].ContainsKey(level))
        {
            return null;
        }
        return g_GemDict[id][level];
    }

    public List<string> AnalyzeAttrStr(gem desc, bool red = false)
    {
        List<string> list = new List<string>();
        List<string> keys = new List<string>(g_AttrMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            // Each field value is formatted as a string and parsed back to float. A gem type
            // lacking a field named by a key gets null from GetField and fails here.
            float value = float.Parse(desc.GetType().GetField(keys[i]).GetValue(desc).ToString());
            if (value > 0)
            {
                string content;
                if (red)
                {
                    content = g_AttrMapping[keys[i]].Replace("[7EF02C]", "[D11D22]");
                }
                else
                {
                    content = g_AttrMapping[keys[i]];
                }

                // Values below 1 are shown as percentages and the rest as plain numbers. For
                // example, 0.05 becomes "5%", 12 becomes "12", and exactly 1 shows as "1". Zero
                // and negative values produce no line.
                if (value < 1)
                {
                    list.Add(content + (value * 100) + "%");
                }
                else
                {
                    list.Add(content + value);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same formatting as the gem overload, applied to a suit row's fields.
    /// </summary>
    public List<string> AnalyzeAttrStr(gemsuit desc, bool red = false)
    {
        List<string> list = new List<string>();
        List<string> keys = new List<string>(g_AttrMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            float value = float.Parse(desc.GetType().GetField(keys[i]).GetValue(desc).ToString());
            if (value > 0)
            {
                string content;
                if (red)
                {
                    content = g_AttrMapping[keys[i]].Replace("[7EF02C]", "[D11D22]");
                }
                else
                {
                    content = g_AttrMapping[keys[i]];
                }
                if (value < 1)
                {
                    list.Add(content + (value * 100) + "%");
                }
                else
                {
                    list.Add(content + value);
                }
            }
        }
        return list;
    }

    public List<float> AnalyzeAttr_D_Value(gem desc0, gem desc1)
    {
        List<float> list = new List<float>();
        List<string> keys = new List<string>(g_AttrMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            float value0 = float.Parse(desc0.GetType().GetField(keys[i]).GetValue(desc0).ToString());
            float value1 = float.Parse(desc1.GetType().GetField(keys[i]).GetValue(desc1).ToString());
            // A stat is compared only when both gems have it positive. The result carries no keys,
            // so its entries line up with g_AttrMapping order, skipping stats either side lacks.
            if (value0 > 0 && value1 > 0)
            {
                if (value0 < 1 && value1 < 1)
                {
                    // Both values are truncated to whole hundredths before subtracting. For
                    // example, 0.05 and 0.08 give (8 - 5) / 100 = 0.03, while values of 1 or more
                    // are subtracted directly.
                    list.Add(((int)(value1 * 100) - (int)(value0 * 100))/ 100f);
                }
                else
                {
                    list.Add(value1 - value0);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 检查某上阵的英雄身上的宝石是否有更高级的宝石，用作红点提示。
    /// </summary>
    /// <param name="attr"></param>
    public bool CheckHero(RENNOTIA.BaseAttr attr)
    {
        bool hasBetterGem = false;
        //检查宝石背包，是否有未使用的宝石，
        List<RENNOTIA.ItemDataInfo> jewelItemList = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_JEWEL);
        List<int> equipedJewelList = new List<int>();
        // EquipArray positions 8 to 13 are treated as the six gem slots. Slot position minus 8 is
        // also used below to index the global gem unlock levels.
        for (int i = 8; i < 14; i++)
        {
            ulong itemIndex = attr.EquipArray[i];
            RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.Instance.GetItemByIndex(itemIndex);
            if (itemInfo == null)
            {
                continue;
            }
            equipedJewelList.Add(itemInfo.SmallCategory);
        }

        for (int i = 0; i < jewelItemList.Count; i++)
        {
            RENNOTIA.ItemDataInfo bagInfo = jewelItemList[i];
            // Gems with a non-zero mRoleID are skipped, so only gems not worn by any role count.
            if (bagInfo.ItemEquipAttr.mRoleID != 0)
            {
                continue;
            }

            //有一个宝石位置没有宝石
            if (!equipedJewelList.Contains(bagInfo.SmallCategory))
            {
                // Set when a free gem's SmallCategory matches none of the equipped gems. It
                // matters only for empty slots in the last loop.
                hasBetterGem = true;
                break;
            }
        }
        //检查身上的宝石是否有高级的
        //检查英雄是否有属性槽未被装备的情况。
        for (int i = 8; i < 14; i++)
        {
            ulong itemIndex = attr.EquipArray[i];
            RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.Instance.GetItemByIndex(itemIndex);
            if (itemInfo != null)
            {
                // The required amount is the soul of the next level minus the soul of the current
                // level. For example, souls of 100 and 160 need reserved3 of at least 60.
                gem nowDesc = Instance.TryGetGemDesc(itemInfo.ItemID, itemInfo.ItemEquipAttr.mLevel);
                gem nextLevelDesc = Instance.TryGetGemDesc(itemInfo.ItemID, itemInfo.ItemEquipAttr.mLevel + 1);
                //如果突破需要的灵魂小于人物拥有的灵魂，则表示其能直接突破到下一级
                if (nextLevelDesc != null && RENNOTIA.MainRole.Instance.reserved3 >= (nextLevelDesc.soul - nowDesc.soul + 0))
                {
                    return true;
                }
                //检查宝石是否有更高级的，
                for (int j = 0; j < jewelItemList.Count; j++)
                {
                    RENNOTIA.ItemDataInfo bagInfo = jewelItemList[j];
                    // Gems worn by a role are skipped here as well, so the hero's own gems never
                    // count as upgrades.
                    if (bagInfo.ItemEquipAttr.mRoleID != 0)
                    {
                        continue;
                    }
                    //当宝石的部位与宝石栏孔位是同一个属性的时候，并且宝石的品质更高的时候，该英雄则为高级英雄。
                    if (itemInfo.SmallCategory == bagInfo.SmallCategory
                        && bagInfo.ItemConfig.itemQuality > itemInfo.ItemConfig.itemQuality)
                    {
                        return true;
                    }
                }
            }
            //检查是否有英雄属性孔未装备的情况
            else if (hasBetterGem && RENNOTIA.MainRole.Instance.level >= CsvMgr.GetGlobalConfig().gem[i - 8])
            {
                // An empty slot raises the hint only if some free gem has an unequipped
                // SmallCategory and the main role's level reaches the unlock entry gem[i - 8]. For
                // example, slot 10 reads gem[2].
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes into desc0 and returns that same object, taking id and totallevel from desc1 and
    /// adding every stat. Passing a table row as desc0 therefore changes that row object. A stat
    /// field added to gemsuit must be added here too, or merges will drop it.
    /// </summary>
    public static gemsuit MergeGemSuit(gemsuit desc0, gemsuit desc1)
    {
        desc0.id = desc1.id;
        desc0.totallevel = desc1.totallevel;
        desc0.maxHpPercent += desc1.maxHpPercent;
        desc0.pAtkPercent += desc1.pAtkPercent;
        desc0.pDefPercent += desc1.pDefPercent;
        desc0.maTkPercent += desc1.maTkPercent;
        desc0.mDefPercent += desc1.mDefPercent;
        desc0.speedPercent += desc1.speedPercent;
        desc0.atkSpeedPercent += desc1.atkSpeedPercent;
        desc0.maxHP += desc1.maxHP;
        desc0.pAtk += desc1.pAtk;
        desc0.pDef += desc1.pDef;
        desc0.mAtk += desc1.mAtk;
        desc0.mDef += desc1.mDef;
        desc0.speed += desc1.speed;
        desc0.atkSpeed += desc1.atkSpeed;
        desc0.cRIRate += desc1.cRIRate;
        desc0.freeCRIRate += desc1.freeCRIRate;
        desc0.cRIDmgRate += desc1.cRIDmgRate;
        desc0.dmgRatePercent += desc1.dmgRatePercent;
        desc0.dmgResistRatePercent += desc1.dmgResistRatePercent;
        desc0.pBouncePercent += desc1.pBouncePercent;
        desc0.mBouncePercent += desc1.mBouncePercent;
        desc0.suckPercent += desc1.suckPercent;
        desc0.heal += desc1.heal;
        desc0.evade += desc1.evade;
        desc0.hit += desc1.hit;
        desc0.evadeRecover += desc1.evadeRecover;
        desc0.ignore += desc1.ignore;
        return desc0;
    }
}
