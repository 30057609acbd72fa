using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// The body of a monster (also bosses, mechanics, NPCs and towers): its attributes and its
    /// kind come from its creature row (IActorObject), and it fights for team 3.
    /// </summary>
    public class MonsterObject : IActorObject
    {
        public bool m_bIsTower = false;
        /// <summary>Which tower of its side a tower is (1: the main one).</summary>
        public int IndexAsTower;

        public override void Init(int resID, int entityID, string strEnterAction = "", bool isNpc = false)
        {
            base.Init(resID, entityID, strEnterAction, isNpc);
            actorBase.m_bIsTower = m_bIsTower;
            MonsterHeath health = GetComponent<MonsterHeath>();
            if (health != null)
            {
                health.initMonsterHealth(actorBase.m_actorType == ActorType.AT_BOSS);
            }
        }
    }
}
