/*
 * Builds a CsvTable from serialized Configs.kuangdong rows and two parallel key lists: row i is
 * stored under number key i and string key i. mDataGroup therefore needs at least as many rows as
 * either key list.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System;

[System.Serializable]
public class kuangdongDataBase : ScriptDataBase {
	public List<int> mDataKeyGroup = new List<int>();
	public List<string> mDataStringKeyGroup = new List<string>();
	public List<Configs.kuangdong> mDataGroup = new List<Configs.kuangdong>();

	public List<object> mDataObjGroup{
		set{
			value.ApplyAllItem(C=>{
				mDataGroup.Add((Configs.kuangdong)C);
			});
		}
	}
	
	public override CsvTable GetTable(){
		CsvTable lReturnTable = new CsvTable();

		if(mDataKeyGroup.Count>0){
			for(int i=0;i<mDataKeyGroup.Count;i++){
				var lData = mDataGroup[i];
				lReturnTable.mIntMap[mDataKeyGroup[i]] = lData;
				lReturnTable.mList.Add(lData);
			}
		}
		// A row already added by the number keys does not enter mList a second time.
		if(mDataStringKeyGroup.Count>0){
			for(int i=0;i<mDataStringKeyGroup.Count;i++){
				var lData = mDataGroup[i];
				lReturnTable.mStringMap[mDataStringKeyGroup[i]] = lData;
				// With 2 number keys and 3 string keys, only row 2 joins mList here.
				if(i>=mDataKeyGroup.Count)
					lReturnTable.mList.Add(lData);
			}
		}

		return lReturnTable;
	}
}
