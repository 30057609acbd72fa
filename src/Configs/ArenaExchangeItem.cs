using System;

namespace Configs
{
    /// <summary>One arena shop row, keyed by id, selling itemid.</summary>
    [Serializable]
    public class ArenaExchangeItem
    {
        public int id;
        public int itemid;
    }
}
