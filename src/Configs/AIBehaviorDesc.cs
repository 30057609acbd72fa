using System;

namespace Configs
{
    /// <summary>
    /// One AI trigger row, keyed by id: aitype picks the trigger (AitypeEnum) and evParInt its
    /// parameters, evCoolTime its cooldown; betype picks what it does (BetypeEnum) and beParInt /
    /// beParStr that behaviour's parameters.
    /// </summary>
    [Serializable]
    public class AIBehaviorDesc
    {
        public int id;
        public int aitype;
        public int[] evParInt;
        public float evCoolTime;
        public int betype;
        public int[] beParInt;
        public string beParStr;

        public enum AitypeEnum
        {
            BOOS_AI1 = 0,
            PLAYER_AI1,
            MONSTER_AI1,
            BLOOD,
            DIS,
            TIME,
        }

        public enum BetypeEnum
        {
            STORY = 0,
            TALK,
            SKILL,
        }
    }
}
