/*
 * Loads the BingshuStrong table keyed by its levelUp column and returns the refinement bonus for a
 * Bingshu item at its current refine level. Each cast method returns 0 when the item's base config
 * lacks that stat. Otherwise it looks up the row for item.ItemEquipAttr.mRefineLevel through
 * GetUpDataInfo and reads one column. Integer stats are rounded with Mathf.RoundToInt, rate stats
 * are returned as stored, and a missing row also gives 0.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
	public class BingshuStrongMgr
	{
		private static bool bInited;
		private static BingshuStrongMgr mEquipMgr;

		public System.Collections.Generic.Dictionary<int, BingshuStrong> mDataDic = new System.Collections.Generic.Dictionary<int, BingshuStrong>();

		public static BingshuStrongMgr Instance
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
			// The flag is set and the instance assigned before InitData runs, so a nested Instance
			// access during loading returns the same, still-loading object instead of starting a
			// second load.
			bInited = true;
			mEquipMgr = new BingshuStrongMgr();
			mEquipMgr.InitData();
		}

		public void InitData()
		{
			CsvTable table = CsvMgr.Instance.getTable("BingshuStrong");

			// A missing table or key map leaves mDataDic empty, so every lookup returns null and
			// every cast method returns 0.
			if (table != null && table.mIntMap != null)
			{
				List<int> ResIDs = new List<int>(table.mIntMap.Keys);
				
				for (int i = 0; i < ResIDs.Count; ++i)
				{
					BingshuStrong Record = CsvLoader.GetRecordBingshuStrong(ResIDs[i]);
					// Assigning through the indexer means two rows with the same levelUp do not
					// throw; the later row in key order replaces the earlier one.
					mDataDic[Record.levelUp] = Record;
				}
			}
		}
		
		public int castMaxHP(ref ItemDataInfo item)
		{
			// The bonus depends only on whether the base stat is present: an item with no base
			// maxHP gains nothing from refining. The returned value is the row's figure itself,
			// not added to or scaled by the base.
			if (item.ItemConfig.maxHP == 0) return (0);
			int _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				// Mathf.RoundToInt sends halves to the even neighbour, so 120.5 gives 120 and
				// 121.5 gives 122.
				_value = Mathf.RoundToInt(_card_up_info.maxHP);
			}
			return (_value);
		}
		
		public int castPAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.pAtk == 0) return (0);
			int _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = Mathf.RoundToInt(_card_up_info.pAtk);
			}
			return (_value);
		}
		
		public int castMAtk(ref ItemDataInfo item)
		{
			if (item.ItemConfig.mAtk == 0) return (0);
			int _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = Mathf.RoundToInt(_card_up_info.mAtk);
			}
			
			return (_value);
		}
		
		public float castcRIRate(ref ItemDataInfo item)
		{
			if (item.ItemConfig.cRIRate==0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				// Rate stats skip rounding, so fractional table values reach the caller unchanged.
				_value = _card_up_info.cRIRate;
			}
			return (_value);
		}
		
		public float castfreeCRIRate(ref ItemDataInfo item)
		{
			if (item.ItemConfig.freeCRIRate == 0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.freeCRIRate;
			}
			return (_value);
		}
		
		public float castcRIDmgRate(ref ItemDataInfo item)
		{
			if (item.ItemConfig.cRIDmgRate == 0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.cRIDmgRate;
			}
			return (_value);
		}
		
		public float casthit(ref ItemDataInfo item)
		{
			if (item.ItemConfig.hit == 0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.hit;
			}
			return (_value);
		}
		
		public float castevade(ref ItemDataInfo item)
		{
			if (item.ItemConfig.evade == 0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.evade;
			}
			return (_value);
		}
		
		public float castevadeRecover(ref ItemDataInfo item)
		{
			if (item.ItemConfig.evadeRecover == 0) return (0);
			float _value = 0;
			BingshuStrong _card_up_info = GetUpDataInfo(item);
			if(_card_up_info != null)
			{
				_value = _card_up_info.evadeRecover;
			}
			return (_value);
		}
		
		/// <summary>
		/// Finds the row by the item's refine level alone; quality and slot play no part, so every
		/// Bingshu item reads the same table rows. Returns null for a level with no row.
		/// </summary>
		public BingshuStrong GetUpDataInfo(RENNOTIA.ItemDataInfo item)
		{
			BingshuStrong _data_info = null;
			mDataDic.TryGetValue (item.ItemEquipAttr.mRefineLevel, out _data_info);
			return (_data_info);
		}

		/// <summary>
		/// Does the same lookup as GetUpDataInfo, for callers that hold only a level number.
		/// </summary>
		public BingshuStrong GetUpDataInfoByRefineLevel(int RefineLevel)
		{
			BingshuStrong _data_info = null;
			mDataDic.TryGetValue (RefineLevel, out _data_info);
			return _data_info;
		}
	}
}
