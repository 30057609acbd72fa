using System;

namespace Configs
{
    /// <summary>One row of the Awakenclear table, keyed by id.</summary>
    [Serializable]
    public class Awakenclear
    {
        public int id;
    }
}
