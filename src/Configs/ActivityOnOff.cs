using System;

namespace Configs
{
    /// <summary>One row of the ActivityOnOff table, keyed by id.</summary>
    [Serializable]
    public class ActivityOnOff
    {
        public int id;
    }
}
