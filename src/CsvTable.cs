using System.Collections.Generic;

/// <summary>
/// One loaded config table: its rows in file order (mList) and the same rows by key, in mIntMap
/// when the key column is a number and in mStringMap when it is text. CsvMgr builds it from the
/// table's data file (see the format at the top of CsvMgr), or a &lt;name&gt;DataBase builds it in
/// GetTable.
/// </summary>
public class CsvTable
{
    public Dictionary<int, object> mIntMap = new Dictionary<int, object>();
    public Dictionary<string, object> mStringMap = new Dictionary<string, object>();
    public List<object> mList = new List<object>();

    public int Count
    {
        get { return mList.Count; }
    }

    /// <summary>The row with this number key, or null when the table has none.</summary>
    public T getRecord<T>(int id) where T : class
    {
        object record;
        mIntMap.TryGetValue(id, out record);
        return record as T;
    }

    /// <summary>The row with this text key, or null when the table has none.</summary>
    public T getRecord<T>(string id) where T : class
    {
        object record = null;
        if (id != null)
        {
            mStringMap.TryGetValue(id, out record);
        }
        return record as T;
    }
}
