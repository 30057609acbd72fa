/*
 * Keeps BeautyTravelPrize rows beside parallel int and string key lists and builds a CsvTable from
 * them. GetTable joins key i to row i, fills the int and string maps, and lists each keyed row
 * once, so mDataGroup must be at least as long as either key list.
 */
using UnityEngine;
using System.Collections.Generic;
using Table.Common;
using Configs;

[System.Serializable]
public class BeautyTravelPrizeDataBase : ScriptDataBase {
    public List<int> mDataKeyGroup = new List<int>();
    public List<string> mDataStringKeyGroup = new List<string>();
    public List<BeautyTravelPrize> mDataGroup = new List<BeautyTravelPrize>();
    
    public List<System.Object> mDataObjGroup {
        // The setter appends each cast row to mDataGroup without clearing it first, and a row of
        // another type throws InvalidCastException.
        set { CommonTools.ApplyAllItem(value, C =>
                {
                    mDataGroup.Add((BeautyTravelPrize)C) ;
                });
        }
    }
	public override CsvTable GetTable() {
    	CsvTable csvTable = new CsvTable();
        
        if(this.mDataKeyGroup.Count > 0) {
            for(int i = 0; i < mDataKeyGroup.Count; ++i)
            {
                var instance = mDataGroup[i];
	        	csvTable.mIntMap[this.mDataKeyGroup[i]] = instance;
                csvTable.mList.Add(instance);
            }
        }

        if(this.mDataStringKeyGroup.Count > 0) {
            for(int i = 0; i < mDataStringKeyGroup.Count; ++i)
            {
                // Rows are matched by position again; a row already added by the number keys
                // does not enter mList a second time.
                var instance = mDataGroup[i];
                csvTable.mStringMap[this.mDataStringKeyGroup[i]] = instance;
                // With 3 int keys and 5 string keys, only rows 3 and 4 are added here.
                if(i >= this.mDataKeyGroup.Count)
                    csvTable.mList.Add(instance);
            }            
        }
	
    	return csvTable;
    }

}
