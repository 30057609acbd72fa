using System;

namespace Configs
{
    /// <summary>One AI row, keyed by id: evParInt lists the AIBehaviorDesc ids it runs (0 is an empty slot).</summary>
    [Serializable]
    public class AIEventDesc
    {
        public int id;
        public int[] evParInt;
    }
}
