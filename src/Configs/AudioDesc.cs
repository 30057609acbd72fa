using System;

namespace Configs
{
    /// <summary>One sound row, keyed by id; fileName holds the clip paths, the first is played.</summary>
    [Serializable]
    public class AudioDesc
    {
        public int id;
        public string[] fileName;
    }
}
