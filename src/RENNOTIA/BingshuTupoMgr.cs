/*
 * Holds the BingshuTupo table grouped by item quality and then by levelUp, and returns the bonus
 * an item's star level grants. BingshuTupoMgr.GetUpDataInfo picks the group for item.ItemQuality,
 * and that BingshuTupoDataInfo reads the row for item.ItemEquipAttr.mStarLevel. Flat stats require
 * the base config stat and are rounded to int. Percent stats also require particular
 * subcategories. The manager's cast methods return 0 when there is no group for the quality.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
	public class BingshuTupoDataInfo
	{
		/// <summary>
		/// Holds the rows of one quality, keyed by levelUp, which the cast methods treat as the
		/// star level.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, BingshuTupo> mEquipDataInfo = new System.Collections.Generic.Dictionary<int, BingshuTupo>();

		public BingshuTupoDataInfo()
		{

		}

		public int castMaxHP(ref ItemDataInfo item)
		{
			if (item.ItemConfig.maxHP == 0) return (0);
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			// The range check relies on levels being numbered 1 to Count with no gaps; a key
			// missing inside that range makes the indexer throw. A star of 0 or below gives 0.
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				_value = mEquipDataInfo[_star].maxHP;
			}
			// Rounding happens after the lookup, so a missing level still returns 0.
			return (Mathf.RoundToInt(_value));
		}

		public float castmaxHpPercent(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			// The HP percent bonus needs both a nonzero base maxHP and one of the two
			// subcategories checked here. Any other subcategory returns 0 even when the table
			// holds a value.
			if (item.ItemConfig.maxHP != 0 && (item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES || item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK))
			{
				if(_star > 0 && _star <= mEquipDataInfo.Count)
				{
					_value = mEquipDataInfo[_star].maxHpPercent;
				}
			}
			return (_value);
		}

		public int castPAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.pAtk == 0) return (0);
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				_value = mEquipDataInfo[_star].pAtk;
			}
			return (Mathf.RoundToInt(_value));
		}

		public float castpAtkPercent(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			// Uses the same kind of check as castmaxHpPercent, but on base pAtk and the weapon and
			// figure subcategories.
			if (item.ItemConfig.pAtk != 0 && (item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON || item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE))
			{
				if(_star > 0 && _star <= mEquipDataInfo.Count)
				{
					_value = mEquipDataInfo[_star].pAtkPercent;
				}
			}
			return (_value);
		}

		public int castMAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.mAtk == 0) return (0);
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				_value = mEquipDataInfo[_star].mAtk;
			}
			return (Mathf.RoundToInt(_value));
		}

		public float castmaTkPercent(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0;
			// Percent magic attack applies only to slots 0 and 2 with base mAtk.
			if (item.ItemConfig.mAtk != 0 && (item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON || item.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE))
			{
				if(_star > 0 && _star <= mEquipDataInfo.Count)
				{
					_value = mEquipDataInfo[_star].maTkPercent;
				}
			}
			return (_value);
		}
	}

	public class BingshuTupoMgr
	{
		private static bool bInited;
		private static BingshuTupoMgr mEquipMgr;

		public System.Collections.Generic.Dictionary<int, BingshuTupoDataInfo> mDataDic = new System.Collections.Generic.Dictionary<int, BingshuTupoDataInfo>();

		public static BingshuTupoMgr Instance
		{
			get
			{
				if (!bInited)
				{
					Init();
				}
				return mEquipMgr;
			}
		}

		private static void Init()
		{
			bInited = true;
			mEquipMgr = new BingshuTupoMgr();
			mEquipMgr.InitData();
		}

		public void InitData()
		{
			CsvTable table = CsvMgr.Instance.getTable("BingshuTupo");

			if (table != null && table.mIntMap != null)
			{
				List<int> ResIDs = new List<int>(table.mIntMap.Keys);
				
				for (int i = 0; i < ResIDs.Count; ++i)
				{
					Configs.BingshuTupo Record = Configs.CsvLoader.GetRecordBingshuTupo(ResIDs[i]);
					BingshuTupoDataInfo _data_info = null;
					// The first row of a quality creates its group, and later rows reuse it.
					if(!mDataDic.TryGetValue(Record.quality, out _data_info)) 
					{
						_data_info = new BingshuTupoDataInfo();
						mDataDic[Record.quality] = _data_info;
					}
					// Add throws on a second row with the same quality and levelUp, so each pair
					// must be unique in the table.
					mDataDic[Record.quality].mEquipDataInfo.Add(Record.levelUp, Record);
				}
			}
		}

		/// <summary>
		/// Each manager cast method finds the quality group and hands the item to it. An item whose
		/// quality has no rows gets 0.
		/// </summary>
		public int castMaxHP(ref ItemDataInfo item)
		{
			int add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castMaxHP(ref item);
			}
			
			return (add_value);
		}

		public float castmaxHpPercent(ref ItemDataInfo item)
		{
			float add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castmaxHpPercent(ref item);
			}
			
			return (add_value);
		}

		public int castPAtk(ref ItemDataInfo item)
		{
			int add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castPAtk(ref item);
			}
			
			return (add_value);
		}
		
		public float castpAtkPercent(ref ItemDataInfo item)
		{
			float add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castpAtkPercent(ref item);
			}
			
			return (add_value);
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			int add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castMAtk(ref item);
			}
			
			return (add_value);
		}

		public float castmaTkPercent(ref ItemDataInfo item)
		{
			float add_value = 0;
			BingshuTupoDataInfo _card_info = GetUpDataInfo(item);
			if(_card_info != null)
			{
				add_value = _card_info.castmaTkPercent(ref item);
			}
			
			return (add_value);
		}
		
		/// <summary>
		/// Chooses the group by quality only; the star level is read later, inside
		/// BingshuTupoDataInfo.
		/// </summary>
		public BingshuTupoDataInfo GetUpDataInfo(RENNOTIA.ItemDataInfo item)
		{
			BingshuTupoDataInfo _data_info = null;
            mDataDic.TryGetValue(item.ItemQuality, out _data_info);
			return (_data_info);
		}
	}
}
