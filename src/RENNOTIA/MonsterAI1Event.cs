/*
 * Monster skill trigger with no cooldown or sequence: every Update asks the agent's ChooseSkillOld
 * and stores any real result in parent.nSkillID.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class MonsterAI1Event : AIEventObj
    {
        protected IActorObject m_actorObject;
        protected ActorBase m_actorBase;

        public MonsterAI1Event()
        {

        }

        public override void Init(AIBehaviorDesc _desc, AIEvent _parent)
        {
            m_actorObject = _parent.agent.gameObject.GetComponent<IActorObject>();
            m_actorBase = m_actorObject.actorBase;
        }

        public override void Update(float fElapsed)
        {
            int allSkillID = parent.agent.ChooseSkillOld();
            // 0 and -1 mean no choice, so the previous nSkillID stays.
            if (allSkillID != 0 && allSkillID != -1)
            {
                parent.nSkillID = allSkillID;
            }
        }
    }

}
