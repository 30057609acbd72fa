/*
 * Loads the EquipStrong table into groups keyed by card type and slot position, and returns the
 * strengthening bonus an equipment item gets at its star level. EquipStrongMgr.GetStrongDataInfo
 * builds the same composite key from item.CardJob and item.SmallCategory. The chosen
 * EquipStrongDataInfo then reads the row for item.ItemEquipAttr.mStarLevel. Unlike the Bingshu
 * managers, no cast method here checks the item's base config stat, and integer stats are
 * truncated rather than rounded.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
	public class EquipStrongDataInfo
	{
		/// <summary>
		/// Holds the rows of one card type and position, keyed by levelStrong, which the cast
		/// methods index with the item's star level.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, EquipStrong> mEquipDataInfo = new System.Collections.Generic.Dictionary<int, EquipStrong>();
		
		public EquipStrongDataInfo()
		{
			
		}
		
		public int castMaxHP(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			// Star levels are treated as running 1 to Count without gaps; a key missing in that
			// range makes the indexer throw, and star 0 gives 0.
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].maxHP;
				_value = _star_value;
			}
			// The cast to int truncates toward zero, so 12.9 becomes 12, whereas the Bingshu
			// managers would round it to 13.
			return ((int)_value);
		}
		
		public int castPAtk(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].pAtk;
				_value = _star_value;
			}
			return ((int)_value);
		}
		
		public int castPDef(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].pDef;
				_value = _star_value;
			}
			return ((int)_value);
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].mAtk;
				_value = _star_value;
			}
			return ((int)_value);
		}
		
		public int castMDef(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].mDef;
				_value = _star_value;
			}
			return ((int)_value);
		}
		
		public float castcRIRate(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].cRIRate;
				_value = _star_value;
			}
			// Rate stats are returned as stored, without truncation.
			return (_value);
		}
		
		public float castfreeCRIRate(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].freeCRIRate;
				_value = _star_value;
			}
			return (_value);
		}
		
		public float casthit(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].hit;
				_value = _star_value;
			}
			return (_value);
		}
		
		public float castevade(ref ItemDataInfo item)
		{
			int _star = item.ItemEquipAttr.mStarLevel;
			float _value = 0; 	
			if(_star > 0 && _star <= mEquipDataInfo.Count)
			{
				float _star_value = mEquipDataInfo[_star].evade;
				_value = _star_value;
			}
			return (_value);
		}
	}
	
	public class EquipStrongMgr
	{
		private static bool bInited;
		private static EquipStrongMgr mEquipMgr;

		public System.Collections.Generic.Dictionary<int, EquipStrongDataInfo> mDataDic = new System.Collections.Generic.Dictionary<int, EquipStrongDataInfo>();

		public static EquipStrongMgr Instance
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
			// The flag is set before InitData runs, so a nested Instance access during loading
			// returns the same object instead of loading again.
			bInited = true;
			mEquipMgr = new EquipStrongMgr();
			mEquipMgr.InitData();
		}

		public void InitData()
		{
            CsvTable table = CsvMgr.Instance.getTable("EquipStrong");
            // A missing table leaves mDataDic empty, so every stat comes back 0.
            if (table != null && table.mIntMap != null)
            {
                List<int> ResIDs = new List<int>(table.mIntMap.Keys);

                for (int i = 0; i < ResIDs.Count; ++i)
                {
                    Configs.EquipStrong Record = CsvLoader.GetRecordEquipStrong(ResIDs[i]);
                    EquipStrongDataInfo _data_info = null;
                    // Builds the composite key cardtype * 10 + position; card type 3 in position 4
                    // gives 34. GetStrongDataInfo rebuilds the key from CardJob and SmallCategory,
                    // so both sides must use the same layout.
                    if (!mDataDic.TryGetValue(Record.cardtype * 10 + Record.position, out _data_info))
                    {
                        _data_info = new EquipStrongDataInfo();
                        mDataDic[Record.cardtype * 10 + Record.position] = _data_info;
                    }
                    // Add throws if two rows share card type, position and levelStrong.
                    mDataDic[Record.cardtype * 10 + Record.position].mEquipDataInfo.Add(Record.levelStrong, Record);
                }
            }
		}
		
		/// <summary>
		/// Each wrapper finds the group for the item and hands the item to it; when no group
		/// matches, the stat is 0.
		/// </summary>
		public int castMaxHP(ref ItemDataInfo item)
		{
			int _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castMaxHP(ref item);
			}
			return (_value);
		}

		public int castPAtk(ref ItemDataInfo item)
		{
			int _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castPAtk(ref item);
			}
			return (_value);
		}
		
		public int castPDef(ref ItemDataInfo item)
		{
			int _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castPDef(ref item);
			}
			return (_value);
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			int _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castMAtk(ref item);
			}
			return (_value);
		}
		
		public int castMDef(ref ItemDataInfo item)
		{
			int _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castMDef(ref item);
			}
			return (_value);
		}
		
		public float castcRIRate(ref ItemDataInfo item)
		{
			float _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castcRIRate(ref item);
			}
			return (_value);
		}
		
		public float castfreeCRIRate(ref ItemDataInfo item)
		{
			float _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castfreeCRIRate(ref item);
			}
			return (_value);
		}
		
		public float casthit(ref ItemDataInfo item)
		{
			float _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.casthit(ref item);
			}
			return (_value);
		}
		
		public float castevade(ref ItemDataInfo item)
		{
			float _value = 0;
			EquipStrongDataInfo _card_strong_info = GetStrongDataInfo(item);
			if(_card_strong_info != null)
			{
				_value = _card_strong_info.castevade(ref item);
			}
			return (_value);
		}
		
		public EquipStrongDataInfo GetStrongDataInfo(RENNOTIA.ItemDataInfo item)
		{
			EquipStrongDataInfo _data_info = null;
			// A CardJob of -1 skips the lookup, so every stat for that item comes back 0.
			if(item.CardJob != -1)
			{
				// CardJob 2 with SmallCategory 5 looks up key 25.
				mDataDic.TryGetValue (item.CardJob*10+item.SmallCategory, out _data_info);
			}
			return (_data_info);
		}
	}
}
