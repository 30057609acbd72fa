using System;

namespace Configs
{
    /// <summary>One row of the ArenaFanpai table, keyed by id.</summary>
    [Serializable]
    public class ArenaFanpai
    {
        public int id;
    }
}
