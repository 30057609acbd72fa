/*
 * Holds one ItemDataInfo per equipment subtype, keyed by ITEMTYPE_SUB_EQUIP.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
	public class EquipDataInfo
	{
		public System.Collections.Generic.Dictionary<ITEMTYPE_SUB_EQUIP, ItemDataInfo> mEquipDataInfo = new System.Collections.Generic.Dictionary<ITEMTYPE_SUB_EQUIP, ItemDataInfo>();
		
		public EquipDataInfo()
		{
			
		}
	}
}
