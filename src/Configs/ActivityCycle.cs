using System;

namespace Configs
{
    /// <summary>One row of the ActivityCycle table, keyed by id.</summary>
    [Serializable]
    public class ActivityCycle
    {
        public int id;
    }
}
