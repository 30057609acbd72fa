using System;

namespace Configs
{
    /// <summary>One awakening stone row, keyed by id: the stone Itemid grants the buff Buffid.</summary>
    [Serializable]
    public class Awakenskill
    {
        public int id;
        public int Itemid;
        public int Buffid;
    }
}
