/*
 * Scales an item's base stats by a breakthrough factor chosen by the item's quality and star
 * level, with factors loaded from the "EquipTupo" CSV table. EquipTupoMgr is a lazily created
 * singleton. Its InitData sorts every row into one EquipTupoDataInfo per quality from 1 to 6,
 * keyed by the row's tupolevel. Each cast method on the manager picks the bucket from
 * item.ItemQuality and passes the call on. The bucket then looks up item.ItemEquipAttr.mStarLevel
 * and multiplies the given value by the matching column. The int variants truncate the product,
 * and the float variants return it as is.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENNOTIA{
//=================================
//装备突破配置
public class EquipTupoDataInfo{
	//=================================
	public System.Collections.Generic.Dictionary<int, Configs.EquipTupo> mEquipDataInfo = 
		new Dictionary<int, global::Configs.EquipTupo>();
	//=================================
	public int castMaxHP(ref ItemDataInfo item, int v)
	{
		// The star level is the row key, so star 3 reads the row whose tupolevel is 3 within this
		// quality's bucket.
		int star = item.ItemEquipAttr.mStarLevel;
		float value = v;
		// The check assumes keys 1 to Count with no gaps. Star 0, a negative star or one above
		// Count skips scaling and returns v as given, and a gap in the keys would make the indexer
		// throw KeyNotFoundException.
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].maxHP;
			// The column is a multiplier, not an addend: v = 200 with a factor of 1.5 becomes 300.
			value *= percent;
		}
		// The cast drops the fraction toward zero, so v = 101 with factor 1.5 gives 151.5 and
		// returns 151.
		return (int)value;
	}
	//=================================
	public int castPAtk(ref ItemDataInfo item, int v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].pAtk;
			value *= percent;
		}
		return (int)value;
	}
	//=================================
	public int castPDef(ref ItemDataInfo item, int v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].pDef;
			value *= percent;
		}
		return (int)value;
	}
	//=================================
	public int castMAtk(ref ItemDataInfo item, int v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].mAtk;
			value *= percent;
		}
		return (int)value;
	}
	//=================================
	public int castMDef(ref ItemDataInfo item, int v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].mDef;
			value *= percent;
		}
		return (int)value;
	}
	//=================================
	public float castSpeedPercent(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].speedPercent;
			value *= percent;
		}
		// Float variants skip the truncation, so v = 0.2 with factor 2 returns about 0.4.
		return value;
	}
	//=================================
	public float castCRIRate(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].cRIRate;
			value *= percent;
		}
		return value;
	}
	//=================================
	public float castFreeCRIRate(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].freeCRIRate;
			value *= percent;
		}
		return value;
	}
	//=================================
	public float castCRIDmgRate(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].cRIDmgRate;
			value *= percent;
		}
		return value;
	}
	//=================================
	public float castDmgRatePercent(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].dmgRatePercent;
			value *= percent;
		}
		return value;
	}
	//=================================
	public float castDmgResistRatePercent(ref ItemDataInfo item, float v)
	{
		int star = item.ItemEquipAttr.mStarLevel;
		float value = (float)v;
		if(star>0 && star <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[star].dmgResistRatePercent;
			value *= percent;
		}
		return value;
	}
};

public class EquipTupoMgr
{
	#region SingleTon
	private static bool bInited = false;
	private static EquipTupoMgr mEquipMgr;
	//=================================
	static EquipTupoMgr()
	{
	}
	//=================================
	public static EquipTupoMgr Instance
	{
		get
		{
			if(!bInited)
			{
				// Raised before Init runs, so Init and the CSV load happen only on the first
				// access, and later accesses return the same instance.
				bInited = true;
				Init();
			}
			return mEquipMgr;
		}
	}
	//=================================
	static void  Init()
	{
		mEquipMgr = new EquipTupoMgr();
		mEquipMgr.InitData();
	}
	#endregion
	
	#region methods
	public Dictionary<int, EquipTupoDataInfo> mDataDic = new Dictionary<int, EquipTupoDataInfo>();
	//=================================
	public void InitData()
	{
		// Buckets 1 to 6 exist even when the table has no rows for them. Calling InitData again on
		// the same object throws ArgumentException because these keys are already present.
		for(int i=1; i<7; ++i)
		{
			mDataDic.Add(i, new EquipTupoDataInfo());
		}		
		CsvTable table = CsvMgr.Instance.getTable("EquipTupo");
		// With no "EquipTupo" table the buckets stay empty, so every star check fails and each
		// cast method returns its input unchanged.
		if(table != null && table.mIntMap!= null)
		{
			
			foreach (int key in table.mIntMap.Keys)
			{
				Configs.EquipTupo v = Configs.CsvLoader.GetRecordEquipTupo(key);
				// Rows are grouped by quality and keyed by tupolevel. A quality outside 1 to 6
				// throws KeyNotFoundException, and a repeated quality and tupolevel pair throws
				// ArgumentException, stopping the load at that row.
				mDataDic[v.quality].mEquipDataInfo.Add(v.tupolevel, v);
			}
		}
	}
	#endregion

	#region casting process
	//=================================
	public int castMaxHP(ref ItemDataInfo item, int v)
	{
		int quality = item.ItemQuality;
		// An item quality outside 1 to 6 throws KeyNotFoundException here, before any star check
		// runs.
		return mDataDic[quality].castMaxHP(ref item, v);
	}
	//=================================
	public int castPAtk(ref ItemDataInfo item, int v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castPAtk(ref item, v);
	}
	//=================================
	public int castPDef(ref ItemDataInfo item, int v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castPDef(ref item, v);
	}
	//=================================
	public int castMAtk(ref ItemDataInfo item, int v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castMAtk(ref item, v);
	}
	//=================================
	public int castMDef(ref ItemDataInfo item, int v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castMDef(ref item, v);
	}
	//=================================
	public float castSpeedPercent(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castSpeedPercent(ref item, v);
	}
	//=================================
	public float castCRIRate(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castCRIRate(ref item, v);
	}
	//=================================
	public float castFreeCRIRate(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castFreeCRIRate(ref item, v);
	}
	//=================================
	public float castCRIDmgRate(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castCRIDmgRate(ref item, v);
	}
	//=================================
	public float castDmgRatePercent(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		return mDataDic[quality].castDmgRatePercent(ref item, v);
	}
	//=================================
	public float castDmgResistRatePercent(ref ItemDataInfo item, float v)
	{
		int quality = item.ItemQuality;
		// As with the other float casts, the bucket's scaled rate comes back without rounding.
		return mDataDic[quality].castDmgResistRatePercent(ref item, v);
	}
	#endregion

};

} //end namespace
