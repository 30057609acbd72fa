namespace RENNOTIA
{
    /// <summary>Which kind of actor an actor is, for the skills' choice of targets and the modes' rules.</summary>
    public class SkillTargetSelector
    {
        public static bool IsPlayer(ActorBase actor)
        {
            return actor != null && (actor.actorType == ActorType.AT_LOCAL_PLAYER || actor.actorType == ActorType.AT_REMOTE_PLAYER || actor.actorType == ActorType.AT_PVP_PLAYER);
        }

        /// <summary>A hero of either side (not a summon).</summary>
        public static bool IsHero(ActorBase actor)
        {
            return IsPlayer(actor) && !actor.m_bSummonMonster;
        }

        public static bool IsBoss(ActorBase actor)
        {
            return actor != null && actor.actorType == ActorType.AT_BOSS;
        }

        public static bool IsCommonMonster(ActorBase actor)
        {
            return actor != null && actor.actorType == ActorType.AT_MONSTER;
        }

        public static bool IsMechanics(ActorBase actor)
        {
            return actor != null && actor.actorType == ActorType.AT_MECHANICS;
        }
    }
}
