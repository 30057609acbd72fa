/*
 * Gives the flat bonus that an equipment enhancement level adds to five base stats, taken from
 * Configs.EquipUp rows keyed by level. Each cast method returns 0 when item.ItemConfig has no such
 * stat. Otherwise it reads the row for item.ItemEquipAttr.mLevel and rounds its value to an int.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENNOTIA{
//=================================
//装备强化配置
public class EquipUpDataInfo{
	//=================================
	public System.Collections.Generic.Dictionary<int, Configs.EquipUp> mEquipDataInfo = 
		new Dictionary<int, Configs.EquipUp>();
	//=================================	
	public int castMaxHP(ref ItemDataInfo item)
	{
		// A base stat of 0 yields no enhancement bonus at any level.
		if(0 == item.ItemConfig.maxHP)
		{
			return 0;
		}
		int level = item.ItemEquipAttr.mLevel;
		float value = 0f;
		if(level>0 && level <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[level].maxHP;
			// The row value is the result itself, not a factor. Levels outside 1 to Count give 0,
			// and Mathf.RoundToInt rounds halves to even, so 12.5 gives 12 and 13.5 gives 14.
			value = percent;
		}
		return Mathf.RoundToInt(value);
	}
	//=================================
	public int castPAtk(ref ItemDataInfo item)
	{
		if(0 == item.ItemConfig.pAtk)
		{
			return 0;
		}
		int level = item.ItemEquipAttr.mLevel;
		float value = 0f;
		if(level>0 && level <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[level].pAtk;
			value = percent;
		}
		return Mathf.RoundToInt(value);		
	}
	//=================================
	public int castPDef(ref ItemDataInfo item)
	{
		if(0 == item.ItemConfig.pDef)
		{
			return 0;
		}

		int level = item.ItemEquipAttr.mLevel;
		float value = 0f;
		if(level>0 && level <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[level].pDef;
			value = percent;
		}
		return Mathf.RoundToInt(value);		
	}
	//=================================
	public int castMAtk(ref ItemDataInfo item)
	{
		if(0 == item.ItemConfig.mAtk)
		{
			return 0;
		}
		int level = item.ItemEquipAttr.mLevel;
		float value = 0f;
		if(level>0 && level <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[level].mAtk;
			value = percent;
		}
		return Mathf.RoundToInt(value);		
	}
	//=================================
	public int castMDef(ref ItemDataInfo item)
	{
		if(0 == item.ItemConfig.mDef)
		{
			return 0;
		}
		int level = item.ItemEquipAttr.mLevel;
		float value = 0f;
		if(level>0 && level <= mEquipDataInfo.Count)
		{
			float percent = mEquipDataInfo[level].mDef;
			value = percent;
		}
		return Mathf.RoundToInt(value);		
	}
};


}//end namespace
