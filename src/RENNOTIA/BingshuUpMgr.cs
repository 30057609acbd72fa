/*
 * Loads the BingshuUp table grouped by quality and then by levelUp, and returns the flat maxHP,
 * pAtk and mAtk an item gains at its current level. BingshuUpMgr.GetUpDataInfo picks the group for
 * item.ItemQuality, and BingshuUpDataInfo reads the row for item.ItemEquipAttr.mLevel. Each stat
 * is 0 when the item's base config lacks it, the level is out of range, or no group exists.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
	public class BingshuUpDataInfo
	{
		public System.Collections.Generic.Dictionary<int, BingshuUp> mEquipDataInfo = new System.Collections.Generic.Dictionary<int, BingshuUp>();
		
		public BingshuUpDataInfo()
		{

		}
		
		public int castMaxHP(ref ItemDataInfo item)
		{
			if (item.ItemConfig.maxHP == 0) return (0);
			int _lv = item.ItemEquipAttr.mLevel;
			float _value = 0f; 	
			// Levels are treated as running 1 to Count without gaps; a key missing inside that
			// range makes the indexer throw, and level 0 gives 0.
			if(_lv > 0 && _lv <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_lv].maxHP;
				_value = _star_value;
			}
			// The table value is rounded to the nearest int, so 45.7 gives 46.
			return (Mathf.RoundToInt(_value));
		}
		
		public int castPAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.pAtk == 0) return (0);
			int _lv = item.ItemEquipAttr.mLevel;
			float _value = 0; 	
			if(_lv > 0 && _lv <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_lv].pAtk;
				_value = _star_value;
			}
			return (Mathf.RoundToInt(_value));
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.mAtk == 0) return (0);
			int _lv = item.ItemEquipAttr.mLevel;
			float _value = 0; 	
			if(_lv > 0 && _lv <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_lv].mAtk;
				_value = _star_value;
			}
			return (Mathf.RoundToInt(_value));
		}
	}
	
	public class BingshuUpMgr
    {
		private static bool bInited;
		private static BingshuUpMgr mEquipMgr;

        public System.Collections.Generic.Dictionary<int, BingshuUpDataInfo> mDataDic = new System.Collections.Generic.Dictionary<int, BingshuUpDataInfo>();

		public static BingshuUpMgr Instance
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
			mEquipMgr = new BingshuUpMgr();
			mEquipMgr.InitData();
		}

		public void InitData()
		{
			CsvTable table = CsvMgr.Instance.getTable("BingshuUp");

			// The BingshuUp table must already be loaded when Instance is first read, because
			// mIntMap is read here directly.
			List<int> ResIDs = new List<int>(table.mIntMap.Keys);
			
			for (int i = 0; i < ResIDs.Count; ++i)
			{
				Configs.BingshuUp Record = Configs.CsvLoader.GetRecordBingshuUp(ResIDs[i]);
				BingshuUpDataInfo _data_info = null;
				if(!mDataDic.TryGetValue(Record.quality, out _data_info)) 
				{
					_data_info = new BingshuUpDataInfo();
					mDataDic[Record.quality] = _data_info;
				}
				// Add throws on a duplicate quality and levelUp pair.
				mDataDic[Record.quality].mEquipDataInfo.Add(Record.levelUp, Record);
			}
		}
		
		public int castMaxHP(ref ItemDataInfo item)
		{
			int _value = 0;
			BingshuUpDataInfo _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.castMaxHP(ref item);
			}
			return (_value);
		}

		public int castPAtk(ref ItemDataInfo item)
		{
			int _value = 0;
			BingshuUpDataInfo _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.castPAtk(ref item);
			}
			return (_value);
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			int _value = 0;
			BingshuUpDataInfo _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.castMAtk(ref item);
			}
			return (_value);
		}
		
		/// <summary>
		/// Chooses the group by quality alone and returns null for a quality with no rows; the cast
		/// wrappers turn that into 0.
		/// </summary>
		public BingshuUpDataInfo GetUpDataInfo(RENNOTIA.ItemDataInfo item)
		{
			BingshuUpDataInfo _data_info = null;
			mDataDic.TryGetValue (item.ItemQuality, out _data_info);
			return (_data_info);
		}
	}
}
