/*
 * Builds a CsvTable from serialized Configs.suit rows and two parallel key lists: row i is stored
 * under number key i and string key i. mDataGroup therefore needs at least as many rows as either
 * key list.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System;

[System.Serializable]
public class suitDataBase : ScriptDataBase {
	public List<int> mDataKeyGroup = new List<int>();
	public List<string> mDataStringKeyGroup = new List<string>();
	public List<Configs.suit> mDataGroup = new List<Configs.suit>();

	public List<object> mDataObjGroup{
		set{
			value.ApplyAllItem(C=>{
				mDataGroup.Add((Configs.suit)C);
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
				// With 3 number keys and 5 string keys, only rows 3 and 4 join mList here.
				if(i>=mDataKeyGroup.Count)
					lReturnTable.mList.Add(lData);
			}
		}

		return lReturnTable;
	}
}
