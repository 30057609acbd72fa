using System;

namespace Configs
{
    /// <summary>
    /// One hero awakening level row, keyed by id (the level): the cost of reaching it, the talent
    /// holes it opens and its base stats.
    /// </summary>
    [Serializable]
    public class Awakenlevel
    {
        public int id;
        public int itemid1;
        public int count1;
        public int itemid2;
        public int count2;
        public int chipcount;
        public int holeNumber;
        public int baseMaxHP;
        public int basePAtk;
        public int basePDef;
        public int baseMAtk;
        public int baseMDef;
    }
}
