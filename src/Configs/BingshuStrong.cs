using System;

namespace Configs
{
    /// <summary>One book refine row, keyed by id, for the refine level levelUp: the exp it needs and its stat bonuses.</summary>
    [Serializable]
    public class BingshuStrong
    {
        public int id;
        public int levelUp;
        public int exp;
        public float maxHP;
        public float pAtk;
        public float mAtk;
        public float cRIRate;
        public float freeCRIRate;
        public float cRIDmgRate;
        public float hit;
        public float evade;
        public float evadeRecover;
    }
}
