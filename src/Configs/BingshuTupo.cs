using System;

namespace Configs
{
    /// <summary>
    /// One book breakthrough row, keyed by id, for a levelUp (star) and quality pair: the cost
    /// (itemcnt0 of itemid0, samecnt spare copies, gold) and the stat bonuses.
    /// </summary>
    [Serializable]
    public class BingshuTupo
    {
        public int id;
        public int levelUp;
        public int quality;
        public int itemid0;
        public int itemcnt0;
        public int samecnt;
        public int gold;
        public float maxHP;
        public float maxHpPercent;
        public float pAtk;
        public float pAtkPercent;
        public float mAtk;
        public float maTkPercent;
    }
}
