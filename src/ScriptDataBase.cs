using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Base of the &lt;name&gt;DataBase classes. Each one holds a table's rows (mDataGroup, filled through
/// its mDataObjGroup setter) and keys (mDataKeyGroup for number keys, mDataStringKeyGroup for
/// text keys, by position), and GetTable builds the CsvTable from them. CsvMgr fills it from the
/// table's data file through SetData.
/// </summary>
[System.Serializable]
public abstract class ScriptDataBase
{
    public abstract CsvTable GetTable();

    /// <summary>
    /// Puts the rows through mDataObjGroup and each key into mDataKeyGroup when it is a number or
    /// mDataStringKeyGroup when it is text, so that GetTable fills only the map of the key's kind.
    /// </summary>
    public void SetData(List<object> keys, List<object> rows)
    {
        System.Type type = GetType();
        List<int> intKeys = (List<int>)type.GetField("mDataKeyGroup").GetValue(this);
        List<string> stringKeys = (List<string>)type.GetField("mDataStringKeyGroup").GetValue(this);
        for (int i = 0; i < keys.Count; i++)
        {
            if (keys[i] is string)
            {
                stringKeys.Add((string)keys[i]);
            }
            else
            {
                intKeys.Add((int)keys[i]);
            }
        }
        type.GetProperty("mDataObjGroup").SetValue(this, rows);
    }
}
