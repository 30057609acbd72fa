/*
 * Static helpers for item UI. They test bag counts against the global config limits and show a
 * tip, and they set NGUI sprites for currencies, item qualities and split-name icons. They also
 * map quality values to colour tags and Unity colours, and build the text that lists an item's
 * attributes. Most attribute builders append, for each stat, a colour prefix, a localized label, a
 * value colour and a number, passing fractional stats through Decimal2Pt and optionally adding
 * GetChangeIcon's token. Values come from ItemDataInfo properties or from the manager Instance
 * cast methods, which take the item by ref. The class has no fields, so calls share no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 一些通用函数的集合
    /// </summary>
    public class ItemCommonFunc
    {
        /// <summary>
        /// 判断背包是否满
        /// </summary>
        /// <returns></returns>
        public static bool IsFullBag()
        {
            // GetBagItemsCount returns a count for each BAG_TYPE. The dictionary indexers below
            // throw KeyNotFoundException if any of the four keys JEWEL, BAOWU, EQUIP or OTHER is
            // missing, so the returned dictionary must contain all four.
            Dictionary<BAG_TYPE, int> res = BagMgr.Instance.GetBagItemsCount();
            // Logs all four counts on every call, before any comparison runs, so the log shows the
            // counts even when the method returns false.
            LogMgr.UnityLog("背包item数量：JEWEL:" + res[BAG_TYPE.JEWEL] + " BAOWU: " + res[BAG_TYPE.BAOWU] + " EQUIP:" + res[BAG_TYPE.EQUIP] + " OTHER:" + res[BAG_TYPE.OTHER]);
            // A bag counts as full once it holds more than its configured limit minus 5, so the
            // check trips five slots early. With BagCountLimitJewel = 100, 95 jewels passes and 96
            // returns true. The || stops at the first full bag, and GetGlobalConfig is read again
            // for each comparison it reaches.
            if (res[BAG_TYPE.JEWEL] > CsvMgr.GetGlobalConfig().BagCountLimitJewel - 5
                || res[BAG_TYPE.BAOWU] > CsvMgr.GetGlobalConfig().BagCountLimitBaoWu - 5
                || res[BAG_TYPE.EQUIP] > CsvMgr.GetGlobalConfig().BagCountLimitEquip - 5
                || res[BAG_TYPE.OTHER] > CsvMgr.GetGlobalConfig().BagCountLimitOther - 5)
            {
                // True as soon as any one of the four bags is over its threshold; the caller is
                // not told which one.
                return true;
            }
            // Reached only when every bag is at or below its limit minus 5.
            return false;
        }
        /// <summary>
        /// 背包满Tips
        /// </summary>
        public static void FullBagTips()
        {
            // Uses the same limit-minus-5 test as IsFullBag. Changing the margin in only one of
            // the two methods would let the check and the tip disagree about which bags are full.
            Dictionary<BAG_TYPE, int> res = BagMgr.Instance.GetBagItemsCount();
            // Bags are tested in the fixed order JEWEL, BAOWU, EQUIP, OTHER, and only the first
            // full one produces a tip. If none is over its threshold, no tip is shown and the
            // method returns silently.
            if (res[BAG_TYPE.JEWEL] > CsvMgr.GetGlobalConfig().BagCountLimitJewel - 5)
            {
                // Every branch passes the same "FullBagTips" string as the second argument to
                // Tips.SetTipsText, with only the message text differing.
                Tips.SetTipsText("您的宝石背包满了!", "FullBagTips");
            }
            else if (res[BAG_TYPE.BAOWU] > CsvMgr.GetGlobalConfig().BagCountLimitBaoWu - 5)
            {
                // Reached only when the jewel bag is not over its threshold, so at most one
                // message is shown per call.
                Tips.SetTipsText("您的宝物背包满了!", "FullBagTips");
            }
            else if (res[BAG_TYPE.EQUIP] > CsvMgr.GetGlobalConfig().BagCountLimitEquip - 5)
            {
                Tips.SetTipsText("您的物品背包满了!", "FullBagTips");
            }
            else if (res[BAG_TYPE.OTHER] > CsvMgr.GetGlobalConfig().BagCountLimitOther - 5)
            {
                Tips.SetTipsText("您的物品背包满了!", "FullBagTips");
            }
        }

        /// <summary>
        /// 宝石背包满了！
        /// </summary>
        public static void FullJewelTips()
        {
            // Unlike FullBagTips, the text comes from Localization.Get("TIPS_BAGJEWELFULL") and no
            // bag count is read, so the caller decides when to show it.
            Tips.SetTipsText(Localization.Get("TIPS_BAGJEWELFULL"), "FullBagTips");
        }

        /// <summary>
        /// 用于将货币转化为对应的图标，将图标绑定给UISprite
        /// </summary>
        public static void SetMoneyType(ref UISprite icon, MoneyType mt)
        {
            // Each of the four listed MoneyType values sets a fixed sprite name on the sprite's
            // current atlas. Any other value leaves spriteName untouched, so a reused icon keeps
            // its previous picture. The atlas is never changed here, so these names must exist in
            // whatever atlas the icon already uses.
            if (mt == MoneyType.MT_SILVER)
                icon.spriteName = "tb_icon";
            else if (mt == MoneyType.MT_GOLD)
                icon.spriteName = "jb_icon";
            else if (mt == MoneyType.MT_SHENGWANG)
                icon.spriteName = "JJC_lp_icon";
            else if (mt == MoneyType.MT_XIYUBI)
                icon.spriteName = "Prop_xiyubi";
        }

        /// <summary>
        /// 根据Item所有的数据设置相应的Icon
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="itemdesc"></param>
        public static void setQuartyByItemDesc(ref UISprite icon, Configs.ItemDesc itemdesc, string pre = "")
        {
            // Wraps a bare config row in a new ItemDataInfo with only ItemConfig assigned. The
            // Category and ItemQuality that setQuartyByItemDataInfo reads are then whatever
            // ItemDataInfo reports for that wrapper.
            ItemDataInfo item = new ItemDataInfo();
            item.ItemConfig = itemdesc;
            // pre is passed through unchanged and ends up as the start of the sprite name.
            setQuartyByItemDataInfo(ref icon, item, pre);
        }

        /// <summary>
        /// 根据Item所有的数据设置相应的Icon
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="item"></param>
        public static void setQuartyByItemDataInfo(ref UISprite icon, ItemDataInfo item, string pre = "")
        {
            // Selects which quality-to-sprite-name table to use. The EQUIP category has its own
            // map, and every other category shares the common one.
            Dictionary<sbyte, string> dcName = null;

            //使用不同的品质
            if (item.Category == (sbyte)RENNOTIA.ResourceItemType.EQUIP)
            {
                // Equipment qualities are looked up only in this map, so an equipment quality that
                // appears only in the common map is treated as unknown.
                dcName = ItemConstNameMap.cQuartyeEquipNameMap;
            }
            else
            {
                dcName = ItemConstNameMap.cQuartyCommonNameMap;
            }

            // The sprite is enabled before the lookup, so even an unknown quality leaves the icon
            // visible, only with an empty sprite name.
            icon.enabled = true;
            // ItemQuality is the sbyte key into the chosen map. A quality missing from the map
            // falls through to the else branch.
            if (dcName.ContainsKey(item.ItemQuality))
            {
                // Loads the common atlas prefab through CoreEntry.gResLoader on every call with a
                // known quality. The direct cast throws InvalidCastException if the loaded
                // resource is not a GameObject.
                GameObject goAtlas = (GameObject)CoreEntry.gResLoader.LoadResource("UI/Atlas/common/common");
                // If loading returns null, the sprite keeps its current atlas and that atlas
                // object's name is set to "commonAtlas". This renames the assigned atlas rather
                // than replacing it, and it needs icon.atlas to be already set.
                if (goAtlas == null)
                {
                    icon.atlas.name = "commonAtlas";
                }
                else
                {
                    // The UIAtlas component on the loaded prefab becomes the sprite's atlas, so
                    // every name in both quality maps, with any prefix, must exist in that atlas.
                    UIAtlas atlas = goAtlas.GetComponent<UIAtlas>();
                    icon.atlas = atlas;
                }

                // The prefix goes in front of the table value. With pre = "s_" and a table entry
                // "abc", the sprite name becomes "s_abc"; with the default empty pre, it is the
                // table entry alone.
                icon.spriteName = pre + dcName[item.ItemQuality];
            }
            else
            {
                // Unknown quality: the assigned atlas is renamed as in the failed-load case and
                // the sprite name is cleared, so the sprite draws nothing while staying enabled.
                icon.atlas.name = "commonAtlas";
                icon.spriteName = string.Empty;
            }
        }


        /// <summary>
        /// 通过分割字符 设置UISprite
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="strName"></param>
        public static void SetIconBySplitName(ref UISprite icon, string strName)
        {
            // A null name returns before anything changes, leaving the icon's enabled state, atlas
            // and sprite as they were. An empty string is not caught here and fails the part-count
            // check instead.
            if (null == strName)
                return;

            // Enabled before the format check, so a malformed name still leaves the icon enabled
            // with its previous sprite.
            icon.enabled = true;

            // The expected form is "atlasPath|spriteName". The part before '|' selects the atlas
            // through CommonTools.GetAtlas, and the part after becomes the sprite name.
            string[] strSplit = strName.Split('|');
            // Exactly two parts are required. "a|b|c" or a name with no '|' is logged and returns
            // with the icon otherwise untouched. An empty part, as in "path|", still passes this
            // check.
            if (2 != strSplit.Length)
            {
                // The whole raw name is logged, so the offending config value can be found from
                // the log line.
                LogMgr.UnityLog("请检查配置 : " + strName);
                return;
            }

            string strAtlasSpliteName = "UI/ItemIcon/" + strSplit[0].Substring(strSplit[0].LastIndexOf("/") + 1) + "_" + strSplit[1];
            // GetAtlas receives the full first part; for "UI/Atlas/items/icons|sword" that is
            // "UI/Atlas/items/icons".
            UIAtlas atlas = CommonTools.GetAtlas(strSplit[0]);
            // When no atlas is found, the sprite keeps its current atlas and that atlas object's
            // name is overwritten with the path string, which needs icon.atlas to be non-null.
            if (atlas == null)
            {
                icon.atlas.name = strSplit[0];
            }
            else
            {
                // A found atlas replaces the sprite's atlas, so the sprite name set next is
                // resolved against it.
                icon.atlas = atlas;
            }

            // The sprite name is the text after '|' exactly, with no prefix or trimming, so stray
            // spaces in the config end up in the name.
            icon.spriteName = strSplit[1];
            // Deactivating and then reactivating the GameObject runs Unity's OnDisable and then
            // OnEnable on its components within this call, after both the atlas and the sprite
            // name are set.
            icon.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
        }

        /// <summary>
        /// An iterator coroutine: it runs only when passed to StartCoroutine on an active
        /// MonoBehaviour. Being private, it can be started only from inside this class.
        /// </summary>
        private static IEnumerator SetGameObjActiveForFrame(GameObject go)
        {
            // yield return null suspends the coroutine until the next frame, so the activation
            // happens one frame after it is started.
            yield return null;
            // Unity's overloaded null check also catches an object destroyed during the wait, so a
            // destroyed target is skipped instead of throwing.
            if(go != null) go.SetActive(true);
        }
        
        /// <summary>
        /// Maps a BingShuSmallType value, passed as int, to a fixed name string. The four checks
        /// are independent ifs, so their order matters only if two enum members share a value.
        /// </summary>
        public static string GetItemTypeString(int itemSmallType)
        {
            if (itemSmallType == (int)BingShuSmallType.BINGSHU)
            {
                // Returned for BINGSHU; each branch returns immediately, so no later comparison
                // runs.
                return "Tips_Font_03";
            }
            if(itemSmallType == (int)BingShuSmallType.FUSHOU)
            {
                return "Tips_Font_01";
            }
            if (itemSmallType == (int)BingShuSmallType.ZHEXUE)
            {
                return "Tips_Font_02";
            }
            if (itemSmallType == (int)BingShuSmallType.JINGANG)
            {
                return "Tips_Font_04";
            }
            // Any other value, including types from outside BingShuSmallType, gives an empty
            // string, which callers can test for with string.IsNullOrEmpty.
            return string.Empty;
        }

        /// <summary>
        /// Casts both enums to int and delegates, so both overloads share one colour table.
        /// </summary>
        public static string GetItemColorString(ITEM_TYPE itemType, ITEM_COMMON_QUALITY quality)
        {
            // ITEM_TYPE is cast to int and compared against ResourceItemType.EQUIP in the int
            // overload, so the two enums must agree on that numeric value for equipment colours to
            // apply.
            return GetItemColorString((int)itemType, (int)quality);
        }

        /// <summary>
        /// Returns a bracketed colour tag for an item type and quality. Equipment reads its colour
        /// from a map, while all other types use the fixed chain below.
        /// </summary>
        public static string GetItemColorString(int itemType, int Quality)
        {
            if (itemType == (int)RENNOTIA.ResourceItemType.EQUIP)
            {
                string temp = string.Empty;
                // Quality is narrowed to sbyte for the map key, and an int outside -128..127 wraps
                // in the default unchecked context. If the key is missing, TryGetValue sets temp
                // to null and the result is "[]".
                ItemConstNameMap.cQuartyeEquipNameColorMap.TryGetValue((sbyte)Quality, out temp);
                // The map value is wrapped in square brackets, the same bracketed form the
                // non-equip branch returns.
                return "[" + temp + "]";
            }
            else
            {
                // Default for any non-equip quality not matched below.
                string cStrColor = "[EEEEEE]";
                // Each enum value is cast to sbyte and then compared as an int, so a Quality of
                // 300 matches nothing and gets the default tag.
                if (Quality == (sbyte)ResourceItemQuality.GREEN)
                {
                    cStrColor = "[00cd12]";
                }
                else if (Quality == (sbyte)ResourceItemQuality.BLUE)
                {
                    cStrColor = "[138de3]";
                }
                else if (Quality == (sbyte)ResourceItemQuality.PURPLE)
                {
                    cStrColor = "[d016ff]";
                }
                else if (Quality == (sbyte)ResourceItemQuality.ORANGE)
                {
                    cStrColor = "[f69f16]";
                }
                else if (Quality == (sbyte)ResourceItemQuality.RED)
                {
                    cStrColor = "[b30000]";
                }
                // Always a non-empty tag on this branch, unlike the equip branch, which can return
                // "[]".
                return cStrColor;
            }

        }

        /// <summary>
        /// Returns a Unity Color for a quality value. It uses the same quality enum and order as
        /// the non-equip branch of GetItemColorString, but its RGB values are a separate table, so
        /// editing one does not change the other.
        /// </summary>
        public static Color GetWidgetColor(int Quality)
        {
            // Default for qualities not matched below. The three-argument Color constructor sets
            // alpha to 1, so every returned colour is opaque.
            Color c = new Color(0.588f, 0.588f, 0.588f);
            // Quality is an int compared against sbyte casts, so equipment qualities that exist
            // only in the equip map get the default colour here.
            if (Quality == (sbyte)ResourceItemQuality.GREEN)
            {
                c = new Color(0.039f, 0.537f, 0f);
            }
            else if (Quality == (sbyte)ResourceItemQuality.BLUE)
            {
                c = new Color(0f, 0.211f, 0.823f);
            }
            else if (Quality == (sbyte)ResourceItemQuality.PURPLE)
            {
                c = new Color(0.56f, 0f, 0.682f);
            }
            else if (Quality == (sbyte)ResourceItemQuality.ORANGE)
            {
                c = new Color(0.674f, 0.674f, 0f);
            }
            else if (Quality == (sbyte)ResourceItemQuality.RED)
            {
                c = new Color(0.674f, 0f, 0f);
            }
            return c;
        }
        /// <summary>
        /// Builds a white colour prefix followed by the literal token "&lt;up&gt;" or
        /// "&lt;down&gt;", which callers append after a value.
        /// </summary>
        public static string GetChangeIcon(float f)
        {
            // The prefix sets the colour for the token itself, so the token does not take on the
            // value colour written before it.
            string cStr = "[FFFFFF]";
            // Only strictly positive values get "<up>". Zero, negatives and NaN all get "<down>".
            // Callers in this class pass either 2, giving a fixed "<up>", or a difference whose
            // sign picks the token.
            if (f > 0)
            {
                cStr += "<up>";
            }
            else
            {
                cStr += "<down>";
            }
            return cStr;
        }
        /// <summary>
        /// Turns a fraction into a percent string with at most two decimals. 0.1234 scales to 1234,
        /// rounds to 1234, divides to 12.34 and returns "12.34%".
        /// </summary>
        public static string Decimal2Pt(float f)
        {
            // The sign is dropped first, so -0.05 and 0.05 both give "5%"; a caller cannot tell
            // from the string which way a difference went.
            f = Math.Abs(f);
            // Scaling by 10000 before rounding keeps two decimal places of the percentage;
            // dividing by 100 afterwards turns the count of hundredths back into percent.
            f *= 10000;
            // Math.Round works on the value widened to double and, by default, rounds exact halves
            // to the nearest even integer. The result is cast back to float before the divide.
            f = (float)Math.Round(f);
            f /= 100;
            // float.ToString uses the current culture, so the decimal separator can differ by
            // locale, and trailing zeros are not kept: 0.5 gives "50%", not "50.00%".
            return f.ToString() + "%";
        }
        /// <summary>
        /// Lists the gain from descItem to selfItem under BingshuTupoMgr's calculations. The value
        /// on each row is selfItem's computed stat minus descItem's.
        /// </summary>
        public static string MakeBingshuTupoAttrString(ItemDataInfo selfItem, ItemDataInfo descItem, string attrColor = "", string valColor = "")
        {
            // Each block adds attrColor, the localized label, valColor, " +", the value and a
            // newline. The colours are raw prefixes, so passing "" yields plain text.
            string attrString = string.Empty;
            // Rows are gated on selfItem's config field, not on the computed value, so a stat the
            // config defines is listed even when the difference is zero.
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // Both computed values come from BingshuTupoMgr and are subtracted as numbers
                // before being appended. With 1500 for selfItem and 1200 for descItem, the row
                // ends " +300".
                attrString += BingshuTupoMgr.Instance.castMaxHP(ref selfItem) - BingshuTupoMgr.Instance.castMaxHP(ref descItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                // Same subtraction for attack, gated on the config's pAtk.
                attrString += BingshuTupoMgr.Instance.castPAtk(ref selfItem) - BingshuTupoMgr.Instance.castPAtk(ref descItem);
                attrString += "\n";
            }
            // The percent rows reuse the flat-stat config fields as gates and add a SmallCategory
            // filter: max HP percent appears only for the CLOTHES and COLUMNBOOK sub-types.
            if (selfItem.ItemConfig.maxHP != 0)
            {
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_maxHpPercent");
                    attrString += valColor;
                    attrString += " +";
                    // The percent difference is formed before Decimal2Pt, which then scales it and
                    // drops its sign: 0.015 minus 0.01 shows as "0.5%".
                    attrString += Decimal2Pt(BingshuTupoMgr.Instance.castmaxHpPercent(ref selfItem) - BingshuTupoMgr.Instance.castmaxHpPercent(ref descItem));
                    attrString += "\n";
                }
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                // Attack percent appears only for the WEAPON and FIGURE sub-types, and only when
                // the config has a flat attack value.
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_attackPercent");
                    attrString += valColor;
                    attrString += " +";
                    attrString += Decimal2Pt(BingshuTupoMgr.Instance.castpAtkPercent(ref selfItem) - BingshuTupoMgr.Instance.castpAtkPercent(ref descItem));
                    attrString += "\n";
                }
            }
            // Empty string when both config gates are zero; otherwise each row, including the
            // last, ends with a newline.
            return attrString;
        }

        /// <summary>
        /// Single-item form of the BingshuTupoMgr builder. It has the same four rows, gates and
        /// sub-type filters, but each value is selfItem's own computed stat rather than a
        /// difference.
        /// </summary>
        public static string MakeBingshuTupoAttrString(ItemDataInfo selfItem, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // selfItem's computed max HP is appended as-is, e.g. " +1500".
                attrString += BingshuTupoMgr.Instance.castMaxHP(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += BingshuTupoMgr.Instance.castPAtk(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.maxHP != 0)
            {
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_maxHpPercent");
                    attrString += valColor;
                    attrString += " +";
                    // The computed max HP percent is shown as a percentage; a value of 0.08 prints
                    // "8%".
                    attrString += Decimal2Pt(BingshuTupoMgr.Instance.castmaxHpPercent(ref selfItem));
                    attrString += "\n";
                }
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_attackPercent");
                    attrString += valColor;
                    attrString += " +";
                    // Attack percent as a percentage, again only for WEAPON and FIGURE sub-types
                    // with a non-zero config attack.
                    attrString += Decimal2Pt(BingshuTupoMgr.Instance.castpAtkPercent(ref selfItem));
                    attrString += "\n";
                }
            }
            return attrString;
        }

        /// <summary>
        /// Refine rows showing both the current value and the gain. After attrColor and the label
        /// comes selfItem's BingshuStrongMgr value, then valColor and the change from selfItem to
        /// desItem. With castMaxHP giving 500 for selfItem and 560 for desItem, the row reads the
        /// label, " +500", then " +60".
        /// </summary>
        public static string MakeBingshuRefineAttrStringStyle1(ItemDataInfo selfItem, ItemDataInfo desItem, string attrColor = "", string valColor = "")
        {
            // All eight rows are gated on selfItem's config fields only; desItem is read solely
            // through the manager casts.
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += " +";
                // The current value is written before valColor, so it keeps attrColor while the
                // gain takes valColor.
                attrString += BingshuStrongMgr.Instance.castMaxHP(ref selfItem);
                attrString += valColor;
                attrString += " +";
                // The gain here is desItem minus selfItem, the reverse order of the other two-item
                // builders in this class, which subtract the second item from the first.
                attrString += BingshuStrongMgr.Instance.castMaxHP(ref desItem) - BingshuStrongMgr.Instance.castMaxHP(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += " +";
                attrString += BingshuStrongMgr.Instance.castPAtk(ref selfItem);
                attrString += valColor;
                attrString += " +";
                attrString += BingshuStrongMgr.Instance.castPAtk(ref desItem) - BingshuStrongMgr.Instance.castPAtk(ref selfItem);
                attrString += "\n";
            }
            // From this row on, the stats are rates, so both the current value and the gain go
            // through Decimal2Pt.
            if (selfItem.ItemConfig.cRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += " +";
                // A current crit rate of 0.05 prints " +5%".
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIRate(ref selfItem));
                attrString += valColor;
                attrString += " +";
                // The difference is computed before conversion, so 0.05 rising to 0.08 prints "
                // +3%" after the current value.
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIRate(ref desItem) - BingshuStrongMgr.Instance.castcRIRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.freeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castfreeCRIRate(ref selfItem));
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castfreeCRIRate(ref desItem) - BingshuStrongMgr.Instance.castfreeCRIRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.cRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate");
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIDmgRate(ref selfItem));
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIDmgRate(ref desItem) - BingshuStrongMgr.Instance.castcRIDmgRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.casthit(ref selfItem));
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.casthit(ref desItem) - BingshuStrongMgr.Instance.casthit(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevade(ref selfItem));
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevade(ref desItem) - BingshuStrongMgr.Instance.castevade(ref selfItem));
                attrString += "\n";
            }

            // evadeRecover is the last row, and the order of the blocks sets the display order.
            if (selfItem.ItemConfig.evadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover");
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevadeRecover(ref selfItem));
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevadeRecover(ref desItem) - BingshuStrongMgr.Instance.castevadeRecover(ref selfItem));
                attrString += "\n";
            }
            return attrString;
        }
        
        /// <summary>
        /// Lists selfItem's own refine values from BingshuStrongMgr: max HP and attack as integers,
        /// then six rate stats through Decimal2Pt. There are no percent-of-stat rows and no
        /// SmallCategory filter.
        /// </summary>
        public static string MakeBingshuRefineAttrString(ItemDataInfo selfItem, string attrColor = "", string valColor = "")
        {
            // Each row is attrColor, label, valColor, " +", value and a newline; rows appear only
            // for config fields that are non-zero.
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // The integer value is appended directly, e.g. " +820".
                attrString += BingshuStrongMgr.Instance.castMaxHP(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += BingshuStrongMgr.Instance.castPAtk(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.cRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += valColor;
                attrString += " +";
                // A rate is converted from a fraction, so 0.03 prints "3%".
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.freeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castfreeCRIRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.cRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate");
                attrString += valColor;
                attrString += " +";
                // Crit damage rate uses the same conversion, so 0.5 prints "50%".
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIDmgRate(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.casthit(ref selfItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevade(ref selfItem));
                attrString += "\n";
            }

            // The last rate row; an item whose config has none of these eight fields set returns
            // an empty string.
            if (selfItem.ItemConfig.evadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevadeRecover(ref selfItem));
                attrString += "\n";
            }
            return attrString;
        }

        /// <summary>
        /// Two-item refine builder. It has the same eight config-gated rows as the single-item
        /// form, each showing selfItem's BingshuStrongMgr value minus descItem's.
        /// </summary>
        public static string MakeBingshuRefineAttrString(ItemDataInfo selfItem, ItemDataInfo descItem, string attrColor = "", string valColor = "")
        {
            // descItem is never checked against its own config, so its computed value counts as a
            // subtrahend even for stats it does not define.
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // With 900 for selfItem and 820 for descItem, the row ends " +80".
                attrString += BingshuStrongMgr.Instance.castMaxHP(ref selfItem) - BingshuStrongMgr.Instance.castMaxHP(ref descItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += BingshuStrongMgr.Instance.castPAtk(ref selfItem) - BingshuStrongMgr.Instance.castPAtk(ref descItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.cRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += valColor;
                attrString += " +";
                // Subtraction comes before the percent conversion: rates 0.12 and 0.10 give 0.02
                // and print "2%".
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIRate(ref selfItem) - BingshuStrongMgr.Instance.castcRIRate(ref descItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.freeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castfreeCRIRate(ref selfItem) - BingshuStrongMgr.Instance.castfreeCRIRate(ref descItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.cRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castcRIDmgRate(ref selfItem) - BingshuStrongMgr.Instance.castcRIDmgRate(ref descItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.casthit(ref selfItem) - BingshuStrongMgr.Instance.casthit(ref descItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevade(ref selfItem) - BingshuStrongMgr.Instance.castevade(ref descItem));
                attrString += "\n";
            }
            if (selfItem.ItemConfig.evadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover");
                attrString += valColor;
                attrString += " +";
                // Evade recovery follows the same subtract-then-convert rule as the other rate
                // rows.
                attrString += Decimal2Pt(BingshuStrongMgr.Instance.castevadeRecover(ref selfItem) - BingshuStrongMgr.Instance.castevadeRecover(ref descItem));
                attrString += "\n";
            }
            return attrString;
        }

        /// <summary>
        /// Two-item builder over BingshuUpMgr with only max HP and attack rows, each showing
        /// selfItem's value minus descItem's.
        /// </summary>
        public static string MakeBingshuStrongAttrString(ItemDataInfo selfItem, ItemDataInfo descItem, string attrColor = "", string valColor = "")
        {
            // Gates are selfItem's config fields maxHP and pAtk; both rows are omitted, giving an
            // empty string, when neither is set.
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // With castMaxHP at 1200 for selfItem and 1000 for descItem, the row ends " +200".
                attrString += BingshuUpMgr.Instance.castMaxHP(ref selfItem) - BingshuUpMgr.Instance.castMaxHP(ref descItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += BingshuUpMgr.Instance.castPAtk(ref selfItem) - BingshuUpMgr.Instance.castPAtk(ref descItem);
                attrString += "\n";
            }
            return attrString;
        }

        /// <summary>
        /// Single-item BingshuUpMgr builder: selfItem's own computed max HP and attack, gated on
        /// the same two config fields.
        /// </summary>
        public static string MakeBingshuStrongAttrString(ItemDataInfo selfItem, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // The computed value is appended without any conversion, since max HP and attack
                // are integers here.
                attrString += BingshuUpMgr.Instance.castMaxHP(ref selfItem);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += BingshuUpMgr.Instance.castPAtk(ref selfItem);
                attrString += "\n";
            }
            return attrString;
        }

        /// <summary>
        /// Builds one line rather than a list. Rows are separated by four spaces instead of
        /// newlines, and values come from selfItem's stored properties rather than from a manager.
        /// </summary>
        public static string MakeBingshuAttrString(ItemDataInfo selfItem, string attrColor = "", string valColor = "")
        {
            // Each row is gated on selfItem's config field, but the value shown is the stored
            // property, which may differ from the config value.
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // Flat values are appended as-is; the rate rows below pass through Decimal2Pt.
                attrString += selfItem.MaxHP;
                attrString += "    ";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += selfItem.PAtk;
                attrString += "    ";
            }
            if (selfItem.ItemConfig.cRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += valColor;
                attrString += " +";
                // A stored crit rate of 0.05 appears as " +5%" followed by four spaces.
                attrString += Decimal2Pt(selfItem.CRIRate);
                attrString += "    ";
            }
            if (selfItem.ItemConfig.freeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(selfItem.FreeCRIRate);
                attrString += "    ";
            }
            if (selfItem.ItemConfig.cRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(selfItem.CRIDmgRate);
                attrString += "    ";
            }
            if (selfItem.ItemConfig.hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(selfItem.Hit);
                attrString += "    ";
            }
            if (selfItem.ItemConfig.evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(selfItem.Evade);
                attrString += "    ";
            }

            if (selfItem.ItemConfig.evadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(selfItem.EvadeRecover);
                attrString += "    ";
            }
            // The percent rows need both the config field and the stored percent to be non-zero,
            // plus the sub-type filter the Tupo builders use, so a zero percent never shows as
            // "+0%".
            if (selfItem.ItemConfig.maxHP != 0 && selfItem.MaxHpPercent != 0)
            {
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_maxHpPercent");
                    attrString += valColor;
                    attrString += " +";
                    attrString += Decimal2Pt(selfItem.MaxHpPercent);
                    attrString += "    ";
                }
            }
            if (selfItem.ItemConfig.pAtk != 0 && selfItem.PAtkPercent != 0)
            {
                // Attack percent follows the same two conditions and the WEAPON or FIGURE sub-type
                // filter.
                if (selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON || selfItem.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE)
                {
                    attrString += attrColor;
                    attrString += Localization.Get("Item_attackPercent");
                    attrString += valColor;
                    attrString += " +";
                    attrString += Decimal2Pt(selfItem.PAtkPercent);
                    attrString += "    ";
                }
            }
            // Ends with four trailing spaces when any row was added, and is empty when none were.
            return attrString;
        }
        
        /// <summary>
        /// Lists every non-zero stored stat of selfItem, one per line, as colour, label, " : ",
        /// value colour and value. Gating is on the stored value, not on the config.
        /// </summary>
        public static string MakeAttrString(ItemDataInfo selfItem, string attrColor = "", string valColor = "", bool bUP=false)
        {
            // About two dozen stats are checked in a fixed order; each appears only when its
            // stored value is non-zero, so an item with no stats returns an empty string.
            string attrString = string.Empty;
            if (selfItem.MaxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP") + " : ";
                attrString += valColor;
                attrString += "+";
                // With MaxHP 1500, the row reads the label, " : ", the value colour, then "+1500"
                // and a newline.
                attrString += selfItem.MaxHP;
                // With bUP, the literal 2 makes GetChangeIcon always return the "<up>" token,
                // placed two spaces after the value.
                if (bUP)attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MaxHpPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHpPercent") + " : ";
                attrString += valColor;
                // Fractions become percentages, so a MaxHpPercent of 0.1 prints "10%".
                attrString += Decimal2Pt(selfItem.MaxHpPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.PAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += selfItem.PAtk;
                if (bUP)attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PAtkPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attackPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.PAtkPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            //宝石
            if (selfItem.Category != (int)ResourceItemType.BAOSHI && selfItem.MAtk != 0)
            {
                // This row is skipped for items whose Category is BAOSHI, even when MAtk is
                // non-zero; every other category shows it whenever MAtk is non-zero.
                attrString += attrColor;
                attrString += Localization.Get("Item_attack") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += selfItem.MAtk;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MaTkPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("maTkPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                // MaTkPercent is appended as its raw number, without passing through Decimal2Pt,
                // and its label key "maTkPercent" has no "Item_" prefix.
                attrString += selfItem.MaTkPercent;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.PDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += selfItem.PDef;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PDefPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDefPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                // Percent defence values go through Decimal2Pt, so 0.15 prints "+15%".
                attrString += Decimal2Pt(selfItem.PDefPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.MDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += selfItem.MDef;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MDefPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDefPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.MDefPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Speed != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_speed") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += selfItem.Speed;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.SpeedPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_speedPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.SpeedPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.CRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.CRIRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.FreeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.FreeCRIRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.CRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.CRIDmgRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.DmgRatePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_dmgRatePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.DmgRatePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.DmgResistRatePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_dmgResistRatePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.DmgResistRatePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.AtkSpeed != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_atkSpeed") + " : ";
                attrString += valColor;
                attrString += "+";
                // Attack speed is a flat value appended as-is, while AtkSpeedPercent in the next
                // block is converted.
                attrString += selfItem.AtkSpeed;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.AtkSpeedPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_atkSpeedPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.AtkSpeedPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.SuckPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_suckPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.SuckPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PBouncePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pBouncePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.PBouncePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MBouncePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mBouncePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.MBouncePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Heal != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_heal") + " : ";
                attrString += valColor;
                attrString += "+";
                // Heal is treated as a fraction and converted, so 0.2 prints "+20%".
                attrString += Decimal2Pt(selfItem.Heal);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Hit);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Evade);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.EvadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.EvadeRecover);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Ignore != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_ignore") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Ignore);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // Empty when every checked stat is zero.
            return attrString;
        }

        /// <summary>
        /// Diff version of MakeAttrString. For each stat that selfItem has non-zero, it shows
        /// selfItem minus desItem; a stat that only desItem has is not listed.
        /// </summary>
        public static string MakeAttrDiffString(ItemDataInfo selfItem, ItemDataInfo desItem, string attrColor = "", string valColor = "", bool bUP = false)
        {
            // desItem must be non-null whenever any of selfItem's stats is non-zero, since every
            // row reads it.
            string attrString = string.Empty;
            if (selfItem.MaxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP") + " : ";
                attrString += valColor;
                attrString += "+";
                // Integer stats subtract directly: MaxHP 800 against 650 prints "+150".
                attrString += selfItem.MaxHP - desItem.MaxHP;
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MaxHpPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHpPercent") + " : ";
                attrString += valColor;
                // Percent stats are subtracted first and then converted. Decimal2Pt returns the
                // magnitude, so the string alone does not show which item is higher.
                attrString += Decimal2Pt(selfItem.MaxHpPercent - desItem.MaxHpPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.PAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += (selfItem.PAtk - desItem.PAtk);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PAtkPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attackPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.PAtkPercent - desItem.PAtkPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // Unlike MakeAttrString, this row has no Category check.
            if (selfItem.MAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += (selfItem.MAtk - desItem.MAtk);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MaTkPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("maTkPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                // MaTkPercent is subtracted and appended as a raw number, matching how
                // MakeAttrString shows it.
                attrString += (selfItem.MaTkPercent - desItem.MaTkPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.PDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += (selfItem.PDef - desItem.PDef);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PDefPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDefPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.PDefPercent - desItem.PDefPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }

            if (selfItem.MDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += (selfItem.MDef - desItem.MDef);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MDefPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDefPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.MDefPercent - desItem.MDefPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Speed != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_speed") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += (selfItem.Speed - desItem.Speed);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.SpeedPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_speedPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.SpeedPercent - desItem.SpeedPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.CRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate") + " : ";
                attrString += valColor;
                attrString += "+";
                // Crit rates 0.10 and 0.07 give a difference of 0.03, printed "+3%".
                attrString += Decimal2Pt(selfItem.CRIRate - desItem.CRIRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.FreeCRIRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.FreeCRIRate - desItem.FreeCRIRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.CRIDmgRate != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIDmgRate") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.CRIDmgRate - desItem.CRIDmgRate);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.DmgRatePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_dmgRatePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.DmgRatePercent - desItem.DmgRatePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.DmgResistRatePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_dmgResistRatePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.DmgResistRatePercent - desItem.DmgResistRatePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.AtkSpeed != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_atkSpeed") + " : ";
                attrString += valColor;
                attrString += "+";
                // Attack speed is a flat stat, so the raw difference is appended.
                attrString += (selfItem.AtkSpeed - desItem.AtkSpeed);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.AtkSpeedPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_atkSpeedPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.AtkSpeedPercent - desItem.AtkSpeedPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.SuckPercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_suckPercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.SuckPercent - desItem.SuckPercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.PBouncePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pBouncePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.PBouncePercent - desItem.PBouncePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.MBouncePercent != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mBouncePercent") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.MBouncePercent - desItem.MBouncePercent);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Heal != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_heal") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Heal - desItem.Heal);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Hit != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Hit - desItem.Hit);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Evade != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.Evade - desItem.Evade);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.EvadeRecover != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evadeRecover") + " : ";
                attrString += valColor;
                attrString += "+";
                attrString += Decimal2Pt(selfItem.EvadeRecover - desItem.EvadeRecover);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.Ignore != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_ignore") + " : ";
                attrString += valColor;
                attrString += "+";
                // The last row; with bUP, every row ends in the same "<up>" token regardless of
                // the difference's sign.
                attrString += Decimal2Pt(selfItem.Ignore - desItem.Ignore);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            return attrString;
        }
        /// <summary>
        /// Lists an equipment item's EquipStrongMgr values. Each row's presence is decided on a
        /// copy whose star level is forced to at least 1.
        /// </summary>
        public static string MakeEquipStrongAttrString(ItemDataInfo selfItem, bool bUP = false, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            // The star-level adjustment below is made on the object BagMgr.copyTo returns, and
            // that object is used only for the gates.
            ItemDataInfo selfClone = BagMgr.copyTo(selfItem);
            if (selfClone.ItemEquipAttr.mStarLevel == 0)
                selfClone.ItemEquipAttr.mStarLevel = 1;
            // Each gate reads selfClone, whose star level 0 was raised to 1, while the printed
            // number is computed from selfItem. A stat whose cast is zero at level 0 can therefore
            // still get a row.
            if (EquipStrongMgr.Instance.castMaxHP(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // EquipStrongMgr is called twice for each row, once for the gate on the copy and
                // once for the printed value on selfItem.
                attrString += EquipStrongMgr.Instance.castMaxHP(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castPAtk(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipStrongMgr.Instance.castPAtk(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castMAtk(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipStrongMgr.Instance.castMAtk(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // Same gate-on-copy, print-from-original pattern for physical defence.
            if (EquipStrongMgr.Instance.castPDef(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipStrongMgr.Instance.castPDef(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castMDef(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipStrongMgr.Instance.castMDef(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // Rate stats go through Decimal2Pt, so a computed 0.05 prints " +5%".
            if (EquipStrongMgr.Instance.castcRIRate(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castcRIRate(ref selfItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castfreeCRIRate(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castfreeCRIRate(ref selfItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // Hit and evade are the last two rate rows; crit damage is not part of this builder.
            if (EquipStrongMgr.Instance.casthit(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.casthit(ref selfItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castevade(ref selfClone) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castevade(ref selfItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            return attrString;
        }
        /// <summary>
        /// Two-item EquipStrongMgr builder. Rows are gated on selfItem's computed value, and each
        /// shows selfItem's value minus desItem's.
        /// </summary>
        public static string MakeEquipStrongAttrDiffString(ItemDataInfo selfItem, ItemDataInfo desItem, bool bUP = false, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            if (EquipStrongMgr.Instance.castMaxHP(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // With 1100 for selfItem and 950 for desItem, the row ends " +150".
                attrString += (EquipStrongMgr.Instance.castMaxHP(ref selfItem) - EquipStrongMgr.Instance.castMaxHP(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            else if (selfItem.ItemConfig.maxHP != 0)
            {
                // Fallback when the computed max HP is zero but the config defines one: a fixed "
                // +0" row keeps the stat listed.
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +0";
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castPAtk(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += (EquipStrongMgr.Instance.castPAtk(ref selfItem) - EquipStrongMgr.Instance.castPAtk(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            else if (selfItem.ItemConfig.pAtk != 0)
            {
                // Same " +0" fallback for attack when the computed value is zero but the config's
                // pAtk is set.
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +0";
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castMAtk(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += (EquipStrongMgr.Instance.castMAtk(ref selfItem) - EquipStrongMgr.Instance.castMAtk(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            else if (selfItem.ItemConfig.mAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +0";
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castPDef(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef");
                attrString += valColor;
                attrString += " +";
                attrString += (EquipStrongMgr.Instance.castPDef(ref selfItem) - EquipStrongMgr.Instance.castPDef(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            else if (selfItem.ItemConfig.pDef != 0)
            {
                // Physical defence fallback, gated on the config's pDef.
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef");
                attrString += valColor;
                attrString += " +0";
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castMDef(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef");
                attrString += valColor;
                attrString += " +";
                attrString += (EquipStrongMgr.Instance.castMDef(ref selfItem) - EquipStrongMgr.Instance.castMDef(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            else if (selfItem.ItemConfig.mDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef");
                attrString += valColor;
                attrString += " +0";
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            // The four rate rows have no config fallback, so a rate that computes to zero for
            // selfItem is left out.
            if (EquipStrongMgr.Instance.castcRIRate(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_cRIRate");
                attrString += valColor;
                attrString += " +";
                // The difference is formed first and then converted: 0.08 and 0.05 print " +3%".
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castcRIRate(ref selfItem) - EquipStrongMgr.Instance.castcRIRate(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castfreeCRIRate(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_freeCRIRate");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castfreeCRIRate(ref selfItem) - EquipStrongMgr.Instance.castfreeCRIRate(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.casthit(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_hit");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.casthit(ref selfItem) - EquipStrongMgr.Instance.casthit(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (EquipStrongMgr.Instance.castevade(ref selfItem) != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_evade");
                attrString += valColor;
                attrString += " +";
                attrString += Decimal2Pt(EquipStrongMgr.Instance.castevade(ref selfItem) - EquipStrongMgr.Instance.castevade(ref desItem));
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            return attrString;
        }
        /// <summary>
        /// Lists selfItem's EquipUpMgr values for the five flat stats, gated on the config fields;
        /// there are no rate rows.
        /// </summary>
        public static string MakeEquipUpgradeAttrString(ItemDataInfo selfItem, bool bUP = false, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // The computed value is appended as an integer, e.g. " +640".
                attrString += EquipUpMgr.Instance.castMaxHP(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castPAtk(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.mAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castMAtk(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castPDef(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.mDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castMDef(ref selfItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            return attrString;
        }

        /// <summary>
        /// Two-item EquipUpMgr builder with the same five config-gated rows, each showing
        /// selfItem's value minus desItem's.
        /// </summary>
        public static string MakeEquipUpgradeAttrDiffString(ItemDataInfo selfItem, ItemDataInfo desItem, bool bUP = false, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            if (selfItem.ItemConfig.maxHP != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_maxHP");
                attrString += valColor;
                attrString += " +";
                // With 1200 for selfItem and 1000 for desItem, the row ends " +200".
                attrString += EquipUpMgr.Instance.castMaxHP(ref selfItem) - EquipUpMgr.Instance.castMaxHP(ref desItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castPAtk(ref selfItem) - EquipUpMgr.Instance.castPAtk(ref desItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.mAtk != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_attack");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castMAtk(ref selfItem) - EquipUpMgr.Instance.castMAtk(ref desItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.pDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_pDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castPDef(ref selfItem) - EquipUpMgr.Instance.castPDef(ref desItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            if (selfItem.ItemConfig.mDef != 0)
            {
                attrString += attrColor;
                attrString += Localization.Get("Item_mDef");
                attrString += valColor;
                attrString += " +";
                attrString += EquipUpMgr.Instance.castMDef(ref selfItem) - EquipUpMgr.Instance.castMDef(ref desItem);
                if (bUP) attrString += "  " + ItemCommonFunc.GetChangeIcon(2);
                attrString += "\n";
            }
            return attrString;
        }
        /// <summary>
        /// Compares item against selfItem stat by stat and emits a row only where they differ. The
        /// row shows item's own value, not the difference, and GetChangeIcon picks "&lt;up&gt;" or
        /// "&lt;down&gt;" from the difference's sign.
        /// </summary>
        public static string MakeAttrStringStyle5(ItemDataInfo selfItem, ItemDataInfo item, string attrColor = "", string valColor = "")
        {
            string attrString = string.Empty;
            // val holds integer differences and cirate holds rate differences; both are
            // overwritten for each stat in turn.
            int val = 0;
            float cirate = 0.0f;
            val = item.MaxHP - selfItem.MaxHP;
            if (val != 0)
            {
                // With selfItem.MaxHP at 500 and item.MaxHP at 450, val is -50, so the row ends
                // "+450  [FFFFFF]<down>" and a newline; Math.Abs applies to item's value, not to
                // val.
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_maxHP"), valColor, Math.Abs(item.MaxHP), GetChangeIcon(val));
            }
            // Rate differences compare floats exactly, so any non-zero difference, however small,
            // produces a row.
            cirate = item.MaxHpPercent - selfItem.MaxHpPercent;
            if (cirate != 0)
            {
                // The shown percent is item's value, so 0.1 prints "10%", while the token follows
                // cirate.
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_maxHpPercent"), valColor, Decimal2Pt(item.MaxHpPercent), GetChangeIcon(cirate));
            }

            val = item.PAtk - selfItem.PAtk;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_attack"), valColor, Math.Abs(item.PAtk), GetChangeIcon(val));
            }
            cirate = item.PAtkPercent - selfItem.PAtkPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_attackPercent"), valColor, Decimal2Pt(item.PAtkPercent), GetChangeIcon(cirate));
            }

            val = item.PDef - selfItem.PDef;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pDef"), valColor, Math.Abs(item.PDef), GetChangeIcon(val));
            }
            cirate = item.PDefPercent - selfItem.PDefPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pDefPercent"), valColor, Decimal2Pt(item.PDefPercent), GetChangeIcon(cirate));
            }

            val = item.MDef - selfItem.MDef;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mDef"), valColor, Math.Abs(item.MDef), GetChangeIcon(val));
            }
            cirate = item.MDefPercent - selfItem.MDefPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mDefPercent"), valColor, Decimal2Pt(item.MDefPercent), GetChangeIcon(cirate));
            }
            val = item.Speed - selfItem.Speed;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_speed"), valColor, Math.Abs(item.Speed), GetChangeIcon(val));
            }
            cirate = item.SpeedPercent - selfItem.SpeedPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_speedPercent"), valColor, Decimal2Pt(item.SpeedPercent), GetChangeIcon(cirate));
            }
            // Crit rate: when selfItem has 0.05 and item has 0.08, cirate is positive and the row
            // shows "+8%" with "<up>".
            cirate = item.CRIRate - selfItem.CRIRate;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_cRIRate"), valColor, Decimal2Pt(item.CRIRate), GetChangeIcon(cirate));
            }
            cirate = item.FreeCRIRate - selfItem.FreeCRIRate;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_freeCRIRate"), valColor, Decimal2Pt(item.FreeCRIRate), GetChangeIcon(cirate));
            }

            cirate = item.CRIDmgRate - selfItem.CRIDmgRate;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_cRIDmgRate"), valColor, Decimal2Pt(item.CRIDmgRate), GetChangeIcon(cirate));
            }
            cirate = item.DmgRatePercent - selfItem.DmgRatePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_dmgRatePercent"), valColor, Decimal2Pt(item.DmgRatePercent), GetChangeIcon(cirate));
            }
            cirate = item.DmgResistRatePercent - selfItem.DmgResistRatePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_dmgResistRatePercent"), valColor, Decimal2Pt(item.DmgResistRatePercent), GetChangeIcon(cirate));
            }

            // Attack speed is an integer stat, so its absolute value is shown without conversion.
            val = item.AtkSpeed - selfItem.AtkSpeed;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_atkSpeed"), valColor, Math.Abs(item.AtkSpeed), GetChangeIcon(val));
            }
            cirate = item.AtkSpeedPercent - selfItem.AtkSpeedPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_atkSpeedPercent"), valColor, Decimal2Pt(item.AtkSpeedPercent), GetChangeIcon(cirate));
            }
            cirate = item.SuckPercent - selfItem.SuckPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_suckPercent"), valColor, Decimal2Pt(item.SuckPercent), GetChangeIcon(cirate));
            }
            cirate = item.PBouncePercent- selfItem.PBouncePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pBouncePercent"), valColor, Decimal2Pt(item.PBouncePercent), GetChangeIcon(cirate));
            }
            cirate = item.MBouncePercent - selfItem.MBouncePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mBouncePercent"), valColor, Decimal2Pt(item.MBouncePercent), GetChangeIcon(cirate));
            }
            cirate = item.Heal - selfItem.Heal;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_heal"), valColor, Decimal2Pt(item.Heal), GetChangeIcon(cirate));
            }

            cirate = item.Hit - selfItem.Hit;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_hit"), valColor, Decimal2Pt(item.Hit), GetChangeIcon(cirate));
            }

            cirate = item.Evade - selfItem.Evade;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_evade"), valColor, Decimal2Pt(item.Evade), GetChangeIcon(cirate));
            }

            cirate = item.EvadeRecover - selfItem.EvadeRecover;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_evadeRecover"), valColor, Decimal2Pt(item.EvadeRecover), GetChangeIcon(cirate));
            }
            cirate = item.Ignore - selfItem.Ignore;
            if (cirate != 0)
            {
                // The last row; an empty string means the two items match on every checked stat.
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_ignore"), valColor, Decimal2Pt(item.Ignore), GetChangeIcon(cirate));
            }
            return attrString;
        }
        /// <summary>
        /// Returns one plain string per changed stat, with no colour prefixes and no change token;
        /// the array follows the order of the checks.
        /// </summary>
        public static string[] MakeAttrStringStyle4(ItemDataInfo selfItem, ItemDataInfo item)
        {
            List<string> attrString = new List<string>();
            int val = 0;
            float cirate = 0.0f;
            // A null item gives an empty array before any stat is read; selfItem must be non-null.
            if (item == null)
            {
                return attrString.ToArray();
            }
            val = item.MaxHP - selfItem.MaxHP;
            if (val != 0)
            {
                // The difference is shown as its absolute value after "+": MaxHP 650 against 500,
                // or 500 against 650, both give the label followed by ":  +150".
                attrString.Add(Localization.Get("Item_maxHP") + ":  +" + Math.Abs(val));
            }
            cirate = item.MaxHpPercent - selfItem.MaxHpPercent;
            if (cirate != 0)
            {
                // Rate differences use Decimal2Pt, which also drops the sign: 0.12 against 0.1
                // gives "2%".
                attrString.Add(Localization.Get("Item_maxHpPercent") + ":  +" + Decimal2Pt(cirate));
            }

            val = item.PAtk - selfItem.PAtk;
            if (val != 0)
            {
                attrString.Add(Localization.Get("Item_attack") + ":  +" + Math.Abs(val));
            }
            cirate = item.PAtkPercent - selfItem.PAtkPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_attackPercent") + ":  +" + Decimal2Pt(cirate));
            }

            val = item.PDef - selfItem.PDef;
            if (val != 0)
            {
                attrString.Add(Localization.Get("Item_pDef") + ":  +" + Math.Abs(val));
            }
            cirate = item.PDefPercent - selfItem.PDefPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_pDefPercent") + ":  +" + Decimal2Pt(cirate));
            }

            val = item.MDef - selfItem.MDef;
            if (val != 0)
            {
                attrString.Add(Localization.Get("Item_mDef") + ":  +" + Math.Abs(val));
            }
            cirate = item.MDefPercent - selfItem.MDefPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_mDefPercent") + ":  +" + Decimal2Pt(cirate));
            }
            val = item.Speed - selfItem.Speed;
            if (val != 0)
            {
                attrString.Add(Localization.Get("Item_speed") + ":  +" + Math.Abs(val));
            }
            cirate = item.SpeedPercent - selfItem.SpeedPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_speedPercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.CRIRate - selfItem.CRIRate;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_cRIRate") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.FreeCRIRate - selfItem.FreeCRIRate;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_freeCRIRate") + ":  +" + Decimal2Pt(cirate));
            }

            cirate = item.CRIDmgRate - selfItem.CRIDmgRate;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_cRIDmgRate") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.DmgRatePercent - selfItem.DmgRatePercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_dmgRatePercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.DmgResistRatePercent - selfItem.DmgResistRatePercent;
            if (cirate != 0)
            {
                // This row's label key is "Item_DmgResistRatePercent", with a capital D, while the
                // other builders use "Item_dmgResistRatePercent".
                attrString.Add(Localization.Get("Item_DmgResistRatePercent") + ":  +" + Decimal2Pt(cirate));
            }
            val = item.AtkSpeed - selfItem.AtkSpeed;
            if (val != 0)
            {
                attrString.Add(Localization.Get("Item_atkSpeed") + ":  +" + Math.Abs(val));
            }
            cirate = item.AtkSpeedPercent - selfItem.AtkSpeedPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_atkSpeedPercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.SuckPercent - selfItem.SuckPercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_suckPercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.PBouncePercent- selfItem.PBouncePercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_pBouncePercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.MBouncePercent - selfItem.MBouncePercent;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_mBouncePercent") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.Heal - selfItem.Heal;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_heal") + ":  +" + Decimal2Pt(cirate));
            }

            cirate = item.Hit - selfItem.Hit;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_hit") + ":  +" + Decimal2Pt(cirate));
            }

            cirate = item.Evade - selfItem.Evade;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_evade") + ":  +" + Decimal2Pt(cirate));
            }

            cirate = item.EvadeRecover - selfItem.EvadeRecover;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_evadeRecover") + ":  +" + Decimal2Pt(cirate));
            }
            cirate = item.Ignore - selfItem.Ignore;
            if (cirate != 0)
            {
                attrString.Add(Localization.Get("Item_ignore") + ":  +" + Decimal2Pt(cirate));
            }
            // The returned array's length equals the number of stats that differ, and is zero when
            // none do.
            return attrString.ToArray();
        }
        /// <summary>
        /// Builds two parallel columns. Index 0 collects each label with selfItem's current value,
        /// index 1 the matching "+" and the size of the change, so both gain one line per row and
        /// stay aligned.
        /// </summary>
        public static string[] MakeAttrStringStyle3(ItemDataInfo selfItem, ItemDataInfo item)
        {
            string[] attrString = new string[2];
            attrString[0] = string.Empty;
            attrString[1] = string.Empty;
            int val = 0;
            // Only MaxHP, PAtk, PDef and MDef are compared, and both items must be non-null.
            val = item.MaxHP - selfItem.MaxHP;
            if (val != 0)
            {
                // With selfItem.MaxHP at 500 and item.MaxHP at 560, column 0 gets the label and "
                // : 500", and column 1 gets "+60"; a drop to 440 also gives "+60".
                attrString[0] += Localization.Get("Item_maxHP") + " : " + selfItem.MaxHP + "\n";
                attrString[1] += "+";
                attrString[1] += Math.Abs(val);
                attrString[1] += "\n";
            }
            val = item.PAtk - selfItem.PAtk;
            if (val != 0)
            {
                attrString[0] += Localization.Get("Item_attack") + " : " + selfItem.PAtk + "\n";
                attrString[1] += "+";
                attrString[1] += Math.Abs(val);
                attrString[1] += "\n";
            }
            val = item.PDef - selfItem.PDef;
            if (val != 0)
            {
                attrString[0] += Localization.Get("Item_pDef") + " : " + selfItem.PDef + "\n";
                attrString[1] += "+";
                attrString[1] += Math.Abs(val);
                attrString[1] += "\n";
            }
            val = item.MDef - selfItem.MDef;
            if (val != 0)
            {
                attrString[0] += Localization.Get("Item_mDef") + " : " + selfItem.MDef + "\n";
                attrString[1] += "+";
                attrString[1] += Math.Abs(val);
                attrString[1] += "\n";
            }
            // Both entries are empty strings when none of the four stats differ.
            return attrString;
        }
        /// <summary>
        /// Compares item against selfItem and emits a coloured row for each changed stat, showing
        /// the absolute difference and a change token; the colours default when the caller omits
        /// them.
        /// </summary>
        public static string MakeAttrStringStyle2(ItemDataInfo selfItem, ItemDataInfo item , string attrColor = "[FCE2B1]", string valColor = "[00FF36]")
        {
            string attrString = string.Empty;
            int val = 0;
            float cirate = 0.0f;
            val = item.MaxHP - selfItem.MaxHP;
            if (val != 0)
            {
                // With the stat going from 100 on selfItem to 120 on item, val is 20 and the row
                // ends "+20  [FFFFFF]<up>"; from 120 to 100 it ends "+20  [FFFFFF]<down>".
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n",attrColor, Localization.Get("Item_maxHP"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.MaxHpPercent - selfItem.MaxHpPercent;
            if (cirate != 0)
            {
                // Rate rows show the difference itself through Decimal2Pt, whereas
                // MakeAttrStringStyle5 shows item's value.
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_maxHpPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            val = item.PAtk - selfItem.PAtk;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_attack"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.PAtkPercent - selfItem.PAtkPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_attackPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            val = item.PDef - selfItem.PDef;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pDef"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.PDefPercent - selfItem.PDefPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pDefPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            val = item.MDef - selfItem.MDef;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mDef"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.MDefPercent - selfItem.MDefPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mDefPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            val = item.Speed - selfItem.Speed;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_speed"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.SpeedPercent - selfItem.SpeedPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_speedPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.CRIRate - selfItem.CRIRate;
            if (cirate != 0)
            {
                // Crit rate rising from 0.05 to 0.07 prints "+2%" with "<up>".
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_cRIRate"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.FreeCRIRate - selfItem.FreeCRIRate;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_freeCRIRate"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            cirate = item.CRIDmgRate - selfItem.CRIDmgRate;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_cRIDmgRate"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.DmgRatePercent - selfItem.DmgRatePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_dmgRatePercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.DmgResistRatePercent - selfItem.DmgResistRatePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_dmgResistRatePercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            val = item.AtkSpeed - selfItem.AtkSpeed;
            if (val != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_atkSpeed"), valColor, Math.Abs(val), GetChangeIcon(val));
            }
            cirate = item.AtkSpeedPercent - selfItem.AtkSpeedPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_atkSpeedPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.SuckPercent - selfItem.SuckPercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_suckPercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.PBouncePercent- selfItem.PBouncePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_pBouncePercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.MBouncePercent - selfItem.MBouncePercent;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_mBouncePercent"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.Heal- selfItem.Heal;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_heal"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }

            cirate = item.Hit - selfItem.Hit;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_hit"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            
            cirate = item.Evade - selfItem.Evade;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_evade"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            
            cirate = item.EvadeRecover - selfItem.EvadeRecover;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_evadeRecover"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            cirate = item.Ignore - selfItem.Ignore;
            if (cirate != 0)
            {
                attrString += string.Format("{0}{1} : {2}+{3}  {4}\n", attrColor, Localization.Get("Item_ignore"), valColor, Decimal2Pt(cirate), GetChangeIcon(cirate));
            }
            // Returns an empty string when every checked stat matches.
            return attrString;
        }
        /// <summary>
        /// Splits selfItem's non-zero stats across two columns in order, alternating between index
        /// 0 and index 1.
        /// </summary>
        public static string[] MakeAttrStringStyle1(ItemDataInfo selfItem)
        {
            string[] attrString = new string[2];
            attrString[0] = string.Empty;
            attrString[1] = string.Empty;
            // i counts the rows already placed, and i % 2 picks the column: with MaxHP, PAtk and
            // PDef non-zero, MaxHP and PDef go to column 0 and PAtk to column 1.
            int i = 0;
            string attrTemp = string.Empty;
            if (selfItem.MaxHP != 0)
            {
                // Each entry is built in attrTemp first, so a whole line of label, value and
                // newline lands in one column.
                attrTemp = Localization.Get("Item_maxHP") + " : +";
                attrTemp += selfItem.MaxHP;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.MaxHpPercent != 0)
            {
                attrTemp = Localization.Get("Item_maxHpPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.MaxHpPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.PAtk != 0)
            {
                attrTemp = Localization.Get("Item_attack") + " : +";
                attrTemp += selfItem.PAtk;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.PAtkPercent != 0)
            {
                attrTemp = Localization.Get("Item_attackPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.PAtkPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.PDef != 0)
            {
                attrTemp = Localization.Get("Item_pDef") + " : +";
                attrTemp += selfItem.PDef;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.PDefPercent != 0)
            {
                attrTemp = Localization.Get("Item_pDefPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.PDefPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.MDef != 0)
            {
                attrTemp = Localization.Get("Item_mDef") + " : +";
                attrTemp += selfItem.MDef;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.MDefPercent != 0)
            {
                attrTemp = Localization.Get("Item_mDefPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.MDefPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.Speed != 0)
            {
                attrTemp = Localization.Get("Item_speed") + " : +";
                attrTemp += selfItem.Speed;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.SpeedPercent != 0)
            {
                attrTemp = Localization.Get("Item_speedPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.SpeedPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.CRIRate != 0)
            {
                attrTemp = Localization.Get("Item_cRIRate") + " : +";
                attrTemp += Decimal2Pt(selfItem.CRIRate);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.FreeCRIRate != 0)
            {
                attrTemp = Localization.Get("Item_freeCRIRate") + " : +";
                attrTemp += Decimal2Pt(selfItem.FreeCRIRate);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            
            if (selfItem.CRIDmgRate != 0)
            {
                attrTemp = Localization.Get("Item_cRIDmgRate") + " : +";
                attrTemp += Decimal2Pt(selfItem.CRIDmgRate);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.DmgRatePercent != 0)
            {
                attrTemp = Localization.Get("Item_dmgRatePercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.DmgRatePercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.DmgResistRatePercent != 0)
            {
                attrTemp = Localization.Get("Item_dmgResistRatePercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.DmgResistRatePercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.AtkSpeed != 0)
            {
                attrTemp = Localization.Get("Item_atkSpeed") + " : +";
                attrTemp += selfItem.AtkSpeed;
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.AtkSpeedPercent != 0)
            {
                attrTemp = Localization.Get("Item_atkSpeedPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.AtkSpeedPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.SuckPercent != 0)
            {
                attrTemp = Localization.Get("Item_suckPercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.SuckPercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.PBouncePercent != 0)
            {
                attrTemp = Localization.Get("Item_pBouncePercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.PBouncePercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.MBouncePercent != 0)
            {
                attrTemp = Localization.Get("Item_mBouncePercent") + " : +";
                attrTemp += Decimal2Pt(selfItem.MBouncePercent);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            if (selfItem.Heal != 0)
            {
                attrTemp = Localization.Get("Item_heal") + " : +";
                attrTemp += Decimal2Pt(selfItem.Heal);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.Hit != 0)
            {
                // The label key here is "Item_Hit", while the other builders use "Item_hit".
                attrTemp = Localization.Get("Item_Hit") + " : +";
                attrTemp += Decimal2Pt(selfItem.Hit);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            
            if (selfItem.Evade != 0)
            {
                attrTemp = Localization.Get("Item_evade") + " : +";
                attrTemp += Decimal2Pt(selfItem.Evade);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            
            if (selfItem.EvadeRecover != 0)
            {
                attrTemp = Localization.Get("Item_evadeRecover") + " : +";
                attrTemp += Decimal2Pt(selfItem.EvadeRecover);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }

            if (selfItem.Ignore != 0)
            {
                attrTemp = Localization.Get("Item_ignore") + " : +";
                attrTemp += Decimal2Pt(selfItem.Ignore);
                attrTemp += "\n";
                attrString[i % 2] += attrTemp;
                i++;
            }
            // Column 0 holds one more line than column 1 when the number of rows is odd, and both
            // are empty strings when every stat is zero.
            return attrString;
        }
    }
}
