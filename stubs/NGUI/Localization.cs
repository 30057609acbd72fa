// Stand-in for NGUI: Localization, the texts by key, read from Resources/Localization ("key,text" lines).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> mDictionary;

    /// <summary>The text of the key; a key that has none comes back as it is.</summary>
    public static string Get(string key)
    {
        if (key == null) return null;
        if (mDictionary == null) Load();
        string val;
        return mDictionary.TryGetValue(key, out val) ? val : key;
    }

    public static bool Exists(string key)
    {
        if (mDictionary == null) Load();
        return key != null && mDictionary.ContainsKey(key);
    }

    /// <summary>Reads each "key,text" line (the text runs to the end of the line; "\n" in it is a line break).</summary>
    static void Load()
    {
        mDictionary = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        using (StringReader reader = new StringReader(asset.text))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int comma = line.IndexOf(',');
                if (comma <= 0) continue;
                mDictionary[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).Replace("\\n", "\n");
            }
        }
    }
}
