/*
 * Groups suit config rows by suit id and works out which suit bonus rows apply to the Bingshu
 * items a character has equipped. InitData fills mData from the "suit" CSV table and fills the
 * shared g_AttrMapping. AnalyzeAttrStr uses that mapping to turn a suit row's attribute fields
 * into localized text lines. GetSuit picks the row whose activate count equals a piece count, and
 * getProperty and getChangeProperty count equipped Bingshu pieces per suit id and pass those
 * counts to GetSuit. Instance builds and loads the object on first access, so callers do not call
 * InitData themselves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Configs;
using RENNOTIA;
using UnityEngine;

public class BingshuSuitMgr
{
    /// <summary>
    /// Holds, for each suit id, every row of the suit table with that id in table-key order; each
    /// row's activate field is the piece count that unlocks it.
    /// </summary>
    private Dictionary<int, List<suit>> mData = new Dictionary<int, List<suit>>();

    private static BingshuSuitMgr s_instance = null;
    /// <summary>
    /// Maps a public field name on suit to the localization key for its label. AnalyzeAttrStr reads
    /// fields by these names through reflection, so each key must match a suit field exactly.
    /// </summary>
    public static Dictionary<string, string> g_AttrMapping = new Dictionary<string, string>();

    public static BingshuSuitMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new BingshuSuitMgr();
                // Runs once, on first access; a second InitData call would throw because
                // g_AttrMapping.Add rejects keys that are already present.
                s_instance.InitData();
            }
            return s_instance;
        }
    }

    public void InitData()
    {
        CsvTable table = CsvMgr.Instance.getTable("suit");
        List<int> ResIDs = new List<int>(table.mIntMap.Keys);
        for (int i = 0; i < ResIDs.Count; ++i)
        {
            suit data = table.getRecord<suit>(ResIDs[i]);
            List<suit> list = null;
            // Rows are grouped under the suit id rather than stored one per id because one suit
            // has several tiers, for example rows for 2, 3 and 4 pieces.
            if (!mData.TryGetValue(data.suitid, out list))
            {
                list = new List<suit>();
                mData[data.suitid] = list;
            }
            list.Add(data);
        }

        g_AttrMapping.Add("maxHP", "Item_maxHP");
        g_AttrMapping.Add("maxHpPercent", "Item_maxHpPercent");
        g_AttrMapping.Add("pAtk", "Item_attack");
        g_AttrMapping.Add("pAtkPercent", "Item_attackPercent");
        g_AttrMapping.Add("pDef", "Item_pDef");
        g_AttrMapping.Add("pDefPercent", "Item_pDefPercent");
        g_AttrMapping.Add("mDef", "Item_mDef");
        g_AttrMapping.Add("mDefPercent", "Item_mDefPercent");
        g_AttrMapping.Add("speed", "Item_speed");
        g_AttrMapping.Add("speedPercent", "Item_speedPercent");
        g_AttrMapping.Add("cRIRate", "Item_cRIRate");
        g_AttrMapping.Add("freeCRIRate", "Item_freeCRIRate");
        g_AttrMapping.Add("cRIDmgRate", "Item_cRIDmgRate");
        g_AttrMapping.Add("dmgRatePercent", "Item_dmgRatePercent");
        g_AttrMapping.Add("dmgResistRatePercent", "Item_dmgResistRatePercent");
        g_AttrMapping.Add("atkSpeed", "Item_atkSpeed");
        g_AttrMapping.Add("atkSpeedPercent", "Item_atkSpeedPercent");
        g_AttrMapping.Add("suckPercent", "Item_suckPercent");
        g_AttrMapping.Add("pBouncePercent", "Item_pBouncePercent");
        g_AttrMapping.Add("mBouncePercent", "Item_mBouncePercent");
        g_AttrMapping.Add("heal", "Item_heal");
        g_AttrMapping.Add("hit", "Item_hit");
        g_AttrMapping.Add("evade", "Item_evade");
        g_AttrMapping.Add("evadeRecover", "Item_evadeRecover");
        g_AttrMapping.Add("ignore", "Item_ignore");
    }

    public List<string> AnalyzeAttrStr(suit desc)
    {
        List<string> _attr_list = new List<string>();

        List<string> attr_keys = new List<string>(g_AttrMapping.Keys);
        for (int i = 0; i < attr_keys.Count; ++i)
        {
            // Reads the field named by the key through reflection and parses its text form back to
            // float, so int and float fields are handled the same way. GetField returns null for a
            // name with no public field, and this line then throws.
            float attr_value = float.Parse(desc.GetType().GetField(attr_keys[i]).GetValue(desc).ToString());

            // Zero and negative values produce no line, so the result lists only the stats the row
            // actually grants.
            if (attr_value > 0)
            {
                // Flat stats are shown as whole numbers, so 12.6 becomes "+13"; every other stat
                // is formatted through ItemCommonFunc.Decimal2Pt.
                if (attr_keys[i].Equals("maxHP") || attr_keys[i].Equals("mAtk") || attr_keys[i].Equals("pAtk") || attr_keys[i].Equals("pDef") || attr_keys[i].Equals("mDef") || attr_keys[i].Equals("speed") || attr_keys[i].Equals("atkSpeed"))
                    _attr_list.Add(Localization.Get(g_AttrMapping[attr_keys[i]]) + " +" + Mathf.RoundToInt(attr_value));
                else
                    _attr_list.Add(Localization.Get(g_AttrMapping[attr_keys[i]]) + " +" + ItemCommonFunc.Decimal2Pt(attr_value));
            }
        }

        return _attr_list;
    }

    /// <summary>
    /// Returns the first row of the suit whose activate equals num exactly. Returns null if the
    /// suit id is unknown or no tier matches that count.
    /// </summary>
    public suit GetSuit(int suitid, int num)
    {
        List<suit> list = null;
        if (!mData.TryGetValue(suitid, out list))
            return null;

        suit _suit = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].activate == num)
            {
                _suit = list[i];
                break;
            }
        }

        return _suit;
    }
    /// <summary>
    /// Builds a piece count per suit id from the equipped Bingshu items and returns only the tier
    /// that matches each exact count. For example, three pieces of suit 7 look up GetSuit(7, 3); if
    /// suit 7 defines only 2-piece and 4-piece tiers, nothing is added for it.
    /// </summary>
    public List<suit> getProperty(RENNOTIA.BaseAttr eqdInfo)
    {
        List<suit> _suit_list = new List<suit>();

        Dictionary<int, int> _suit_type = new Dictionary<int, int>();
        for (int i = 0; i < eqdInfo.AllEquipInfo.Count; i++)
        {
            if (eqdInfo.AllEquipInfo[i].Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
            {
                if (_suit_type.ContainsKey(eqdInfo.AllEquipInfo[i].ItemConfig.suitid))
                {
                    int _suit_num = _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid];
                    _suit_num++;
                    _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid] = _suit_num;
                }
                else
                {
                    _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid] = 1;
                }
            }
        }

        List<int> keys = new List<int>(_suit_type.Keys);
        for (int i = 0; i < keys.Count; i ++)
        {
            suit _suit = GetSuit(keys[i], _suit_type[keys[i]]);
            if (_suit != null)
            {
                _suit_list.Add(_suit);
            }
        }

        return _suit_list;
    }

    /// <summary>
    /// Unlike getProperty, returns every tier from 2 pieces up to the equipped count, so four
    /// pieces of one suit add the rows for 2, 3 and 4 where they exist. The inner loop starts at 2,
    /// so a single piece never yields a row.
    /// </summary>
    public List<suit> getChangeProperty(RENNOTIA.BaseAttr eqdInfo)
    {
        List<suit> _suit_list = new List<suit>();

        Dictionary<int, int> _suit_type = new Dictionary<int, int>();
        for (int i = 0; i < eqdInfo.AllEquipInfo.Count; i++)
        {
            if (eqdInfo.AllEquipInfo[i].Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
            {
                if (_suit_type.ContainsKey(eqdInfo.AllEquipInfo[i].ItemConfig.suitid))
                {
                    int _suit_num = _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid];
                    _suit_num++;
                    _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid] = _suit_num;
                }
                else
                {
                    _suit_type[eqdInfo.AllEquipInfo[i].ItemConfig.suitid] = 1;
                }
            }
        }

        List<int> keys = new List<int>(_suit_type.Keys);
        for (int i = 0; i < keys.Count; ++i)
        {
            for (int j = 2; j <= _suit_type[keys[i]]; ++j)
            {
                suit _suit = GetSuit(keys[i], j);
                if (_suit != null)
                {
                    _suit_list.Add(_suit);
                }
            }
        }

        return _suit_list;
    }

    /// <summary>
    /// Returns how many pieces of the item's suit are counted when the item is included. It starts
    /// at 1 for the item and adds each equipped Bingshu with the same suit id and a different
    /// Index, so an item that is already worn is not counted twice. Two other matching pieces
    /// equipped give 3.
    /// </summary>
    public int getProperty(RENNOTIA.BaseAttr eqdInfo, RENNOTIA.ItemDataInfo item)
    {
        int count = 1;
        for (int i = 0; i < eqdInfo.AllEquipInfo.Count; ++i)
        {
            if (eqdInfo.AllEquipInfo[i].Category == (int)ITEMTYPE.ITEMTYPE_BINGSHU && eqdInfo.AllEquipInfo[i].ItemConfig.suitid == item.ItemConfig.suitid
                && eqdInfo.AllEquipInfo[i].Index != item.Index)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the list stored in mData itself, or null for an unknown suit id, so callers must
    /// check for null and must not modify the list.
    /// </summary>
    public List<suit> GetAllSuit(int suitid)
    {
        List<suit> list = null;
        mData.TryGetValue(suitid, out list);
        return list;
    }
}
