/*
 * Loads a key/value text asset through the resource loader into a string dictionary when the
 * lazily created singleton is first built. Typed getters then read that dictionary and fall back
 * to fixed defaults when a key is missing or its text does not parse.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class ClientSetting
{
    public ClientSetting()
    {
        ReLoadClientSettingData();
    }

    public void ReLoadClientSettingData()
    {
        // If the asset does not load, mData keeps its previous contents, so a failed reload leaves
        // the current settings in place.
        TextAsset data = CoreEntry.gResLoader.Load("Data/ClientSetting", typeof(TextAsset), 0, string.Empty) as TextAsset;
        if (data != null)
        {
            ByteReader reader = new ByteReader(data);
            mData = reader.ReadDictionary();
        }
    }

    static ClientSetting sInstance;
    public static ClientSetting Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ClientSetting();
            }
            return sInstance;
        }
    }

    private Dictionary<string, string> mData = new Dictionary<string, string>();

    /// <summary>
    /// True only when the stored text parses as a nonzero integer: "1" or "-5" gives true, while
    /// "0", "true" or a missing key gives false.
    /// </summary>
    public bool GetBoolValue(string key)
    {
        string value = null;
        int outValue = 0;
        return mData != null
            && mData.TryGetValue(key, out value)
            && int.TryParse(value, out outValue)
            && (outValue != 0);
    }

    /// <summary>
    /// Returns -1 only when the key is absent. A key whose text does not parse gives 0, because
    /// int.TryParse writes 0 to its out value when it fails.
    /// </summary>
    public int GetIntValue(string key)
    {
        int intValue = -1;
        if (mData != null)
        {
            string strValue = null;
            if (mData.TryGetValue(key, out strValue))
            {
                int.TryParse(strValue, out intValue);
            }
        }
        return intValue;
    }

    public string GetStringValue(string key)
    {
        string strValue = string.Empty;
        if (mData != null)
        {
            if (!mData.TryGetValue(key, out strValue))
            {
                strValue = string.Empty;
            }
        }
        return strValue;
    }

    /// <summary>
    /// Same defaults as GetIntValue: -1 for a missing key, and 0 for text that does not parse.
    /// </summary>
    public float GetFloatValue(string key)
    {
        float fltValue = -1;
        if (mData != null)
        {
            string strValue = null;
            if (mData.TryGetValue(key, out strValue))
            {
                float.TryParse(strValue, out fltValue);
            }
        }
        return fltValue;
    }
}
