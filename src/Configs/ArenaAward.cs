using System;

namespace Configs
{
    /// <summary>One arena daily award row, keyed by id, for the ranks rank_down to rank.</summary>
    [Serializable]
    public class ArenaAward
    {
        public int id;
        public int rank;
        public int rank_down;
        public int dayitemid1;
        public int dayitemcount1;
        public int dayitemid2;
        public int dayitemcount2;
        public int dayitemid3;
        public int dayitemcount3;
    }
}
