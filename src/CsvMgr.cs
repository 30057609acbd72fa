using System;
using System.Collections.Generic;
using UnityEngine;
using Configs;
using Table.Common;

/// <summary>
/// Loads the config tables by name, once each, and keeps them.
///
/// Data format: table &lt;Name&gt; is the text asset Config/&lt;Name&gt;, which the game's
/// AssetBundleLoadManager loads from the file Resources/Config/&lt;Name&gt;.txt: UTF-8, one row a
/// line, cells separated by a tab. The first line names the fields of the row class
/// Configs.&lt;Name&gt; that the columns fill; a field with no column, or an empty cell, keeps the
/// value the class gives it. The first column is the key (the class's first field, such as id):
/// a number key fills mIntMap, a text key mStringMap. Cells are parsed by the field's type (int,
/// float, sbyte, string, enums by name or number, bool as 1/0 or true/false ...); an array field
/// takes its elements separated by '|', e.g. 1|0|1 (give a fixed-size array, such as week[7], all
/// its elements). Blank lines are skipped; a cell cannot hold a tab or a line break.
/// When a class &lt;Name&gt;DataBase exists, the rows and keys go through it and its GetTable builds
/// the table; otherwise the table is built here the same way.
/// </summary>
public class CsvMgr
{
    const string TablePath = "Config/";

    static CsvMgr sInstance;
    public static CsvMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new CsvMgr();
            }
            return sInstance;
        }
    }

    Dictionary<string, CsvTable> mTables = new Dictionary<string, CsvTable>();

    /// <summary>Row 1 of GlobalConfigure, the game's global settings.</summary>
    public static GlobalConfigure GetGlobalConfig()
    {
        return CsvLoader.GetRecordGlobalConfigure(1);
    }

    public CsvTable getTable(string name)
    {
        return loadFile(name);
    }

    /// <summary>
    /// The table of that name, loaded on first use; null, with an error logged, when it has no
    /// data file.
    /// </summary>
    public CsvTable loadFile(string name)
    {
        CsvTable table;
        if (mTables.TryGetValue(name, out table))
        {
            return table;
        }
        TextAsset asset = Bundle.AssetBundleLoadManager.Instance.Load(TablePath + name, typeof(TextAsset), false) as TextAsset;
        if (asset == null)
        {
            RENNOTIA.LogMgr.UnityError("配置文件 " + name + " 不存在: " + TablePath + name);
            return null;
        }
        table = CreateTable(name, asset.text);
        mTables[name] = table;
        return table;
    }

    static CsvTable CreateTable(string name, string text)
    {
        Type rowType = typeof(CsvMgr).Assembly.GetType("Configs." + name, true);
        List<object> keys = new List<object>();
        List<object> rows = TableDataFile.Read(name, rowType, text, keys);

        Type dataBaseType = typeof(CsvMgr).Assembly.GetType(name + "DataBase");
        if (dataBaseType != null)
        {
            ScriptDataBase dataBase = (ScriptDataBase)Activator.CreateInstance(dataBaseType);
            dataBase.SetData(keys, rows);
            return dataBase.GetTable();
        }

        CsvTable table = new CsvTable();
        for (int i = 0; i < rows.Count; i++)
        {
            if (keys[i] is string)
            {
                table.mStringMap[(string)keys[i]] = rows[i];
            }
            else
            {
                table.mIntMap[(int)keys[i]] = rows[i];
            }
            table.mList.Add(rows[i]);
        }
        return table;
    }
}
