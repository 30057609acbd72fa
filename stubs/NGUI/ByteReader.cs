// Stand-in for NGUI: ByteReader, reads "key = value" lines of a text asset into a dictionary.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ByteReader
{
    readonly string mText;

    public ByteReader(byte[] bytes) { mText = bytes != null ? Encoding.UTF8.GetString(bytes) : ""; }
    public ByteReader(TextAsset asset) : this(asset.bytes) { }

    /// <summary>
    /// Every "key = value" line, trimmed; blank lines, "//" comments and lines without '=' are
    /// skipped, and "\n" in a value becomes a line break.
    /// </summary>
    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        using (StringReader reader = new StringReader(mText.TrimStart('\uFEFF')))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("//")) continue;
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
                dict[key] = value;
            }
        }
        return dict;
    }
}
