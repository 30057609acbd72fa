/*
 * Static lookup tables that turn item quality and sub-type numbers into display labels, hex colour
 * strings, Unity Color values and a UI prefab path. Equipment quality runs from 1 to 15 and folds
 * into five tiers, while common quality runs from 1 to 6. A key outside these ranges is absent, so
 * an indexer lookup on it throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
namespace RENNOTIA
{
	public class ItemConstNameMap
	{
		public ItemConstNameMap ()
		{
		}

		/// <summary>
		/// Exposes the card chip item type under a category name, with the same integer value.
		/// </summary>
		public enum ITEM_CATEGORY
		{
			CATEGORY_CHIP = (int)ITEMTYPE.ITEMTYPE_CARDCHIP,
		}

		/// <summary>
		/// Common qualities (1 to 6, the keys of cQuartyCommonNameColorMap): 3 is blue, and the
		/// highest, 6, is the last one the colour maps hold.
		/// </summary>
		public enum ITEM_QUAITY_TYPE
		{
			ITEM_QUAITY_TYPE_BLUE = (int)ITEM_COMMON_QUALITY.BLUE,
			ITEM_QUAITY_TYPE_CHIP = (int)ITEM_COMMON_QUALITY.RED,
		}

		/// <summary>
		/// Maps equipment quality 1..15 to a tier string: qualities 1, 2-3, 4-6, 7-10 and 11-15
		/// give tiers 1 to 5, the same grouping as the colours in cQuartyeEquipNameColorMap;
		/// quality 8 gives tier 4.
		/// </summary>
		public static Dictionary<sbyte,string> cQuartyeEquipNameMap = new Dictionary<sbyte,string>()
			{
					{1,"1"},{2,"2"},{3,"2"},{4,"3"},{5,"3"},
					{6,"3"},{7,"4"},{8,"4"},{9,"4"},{10,"4"},
					{11,"5"},{12,"5"},{13,"5"},{14,"5"},{15,"5"}
			};

		/// <summary>
		/// Keyed by the strings 1 to 6, so a tier string from cQuartyeEquipNameMap works as a key;
		/// every key gives the same prefab path.
		/// </summary>
		public static Dictionary<string,string> cEffectQuartyeEquipNameMap = new Dictionary<string, string>()
		{
			{"1","UI/Prefabs/commonPrefab/quality_yuan"},{"2","UI/Prefabs/commonPrefab/quality_yuan"},{"3","UI/Prefabs/commonPrefab/quality_yuan"},
			{"4","UI/Prefabs/commonPrefab/quality_yuan"},{"5","UI/Prefabs/commonPrefab/quality_yuan"},{"6","UI/Prefabs/commonPrefab/quality_yuan"}
		};

		/// <summary>
		/// Each quality gets its own label, the tier colour plus a step within the tier.
		/// </summary>
		public static Dictionary<sbyte,string> cQuartyeEquipDescMap = new Dictionary<sbyte,string>()
			{
				{1,"白色"},{2,"绿色"},{3,"绿色+1"},{4,"蓝色"},{5,"蓝色+1"},
				{6,"蓝色+2"},{7,"紫色"},{8,"紫色+1"},{9,"紫色+2"},{10,"紫色+3"},
				{11,"橙色"},{12,"橙色+1"},{13,"橙色+2"},{14,"橙色+3"},{15,"橙色+4"}
			};

		/// <summary>
		/// Hex RGB strings without a leading '#', one per quality and shared within each tier.
		/// </summary>
		public static Dictionary<sbyte,string> cQuartyeEquipNameColorMap = new Dictionary<sbyte,string>()
		{
			{1,"FFFFFF"},{2,"00cd12"},{3,"00cd12"},{4,"138de3"},{5,"138de3"},
			{6,"138de3"},{7,"d016ff"},{8,"d016ff"},{9,"d016ff"},{10,"d016ff"},
			{11,"f69f13"},{12,"f69f13"},{13,"f69f13"},{14,"f69f13"},{15,"f69f13"}
		};


		public static Dictionary<sbyte,string> cQuartyCommonNameMap = new Dictionary<sbyte,string>()
		{
			{1,"1"},{2,"2"},{3,"3"},{4,"4"},{5,"5"},{6,"6"}
		};

		public static Dictionary<sbyte,string> cQuartyCommonNameDescMap = new Dictionary<sbyte,string>()
		{
				{1,"一般"},{2,"一般"},{3,"精良"},{4,"稀有"},{5,"极品"},{6,"传说"}
		};

		

		public static Dictionary<sbyte,string> cEquipNameMap = new Dictionary<sbyte,string>()
		{
			{(sbyte)ITEMTYPE_SUB_EQUIP.ITEMTYPE_SUB_WEAPON,"武器"},{(sbyte)ITEMTYPE_SUB_EQUIP.ITEMTYPE_SUB_CAP,"头盔"},
			{(sbyte)ITEMTYPE_SUB_EQUIP.ITEMTYPE_SUB_CLOTHES,"衣服"},{(sbyte)ITEMTYPE_SUB_EQUIP.ITEMTYPE_SUB_BELT,"腰带"}
		};

		public static Dictionary<sbyte,string> cBingshuNameMap = new Dictionary<sbyte,string>()
		{
			{(sbyte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON,"神兵"},{(sbyte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES, "宝甲"},
			{(sbyte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE, "饰品"},{(sbyte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK, "兵书"},
			{(sbyte)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP,"经验"}
		};


		/// <summary>
		/// Components are divided by 255 because Unity Color takes floats in 0..1; key 2 becomes
		/// about (0.56, 0.96, 0.58).
		/// </summary>
		public static Dictionary<sbyte, Color> cQuartyCommonNameColorMap = new Dictionary<sbyte, Color>()
		{
			{1, new Color(1.0f, 1.0f, 1.0f)}, {2, new Color(143f/255f, 246f/255f, 148f/255f)}, {3, new Color(129f/255f, 179f/255f, 248f/255f)}, 
			{4, new Color(237f/255f, 148f/255f, 251f/255f)}, {5, new Color(253f/255f, 168f/255f, 114f/255f)}, {6, new Color(255f/255f, 167f/255f, 167f/255f)},
		};
	}
}
