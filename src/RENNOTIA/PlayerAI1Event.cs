/*
 * Player version of the boss skill picker: it walks the same configured sequence but skips skills
 * the actor cannot use right now, and falls back to PlayerChooseSkill.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class PlayerAI1Event : BossAI1Event
    {
        public PlayerAI1Event()
        {

        }

        public override void Init(AIBehaviorDesc _desc, AIEvent _parent)
        {
            base.Init(_desc, _parent);
        }

        public override void Update(float fElapsed)
        {
            if (m_CurSkilSort != -1)
            {
                for (int i = m_CurSkilSort; i < m_SkillSort.Length; i++)
                {
                    if (m_SkillSort[i] != 0)
                    {
                        // A skipped entry is lost once a later one is chosen; if none is usable
                        // the sequence is marked done for good.
                        if (m_actorBase.CanUseSkill(m_SkillSort[i]) == false)
                        {
                            continue;
                        }
                        m_CurSkilSort = i + 1;
                        parent.nSkillID = m_SkillSort[i];
                        return;
                    }
                }
                m_CurSkilSort = -1;
            }
            int allSkillID = parent.agent.PlayerChooseSkill();
            if (allSkillID != 0 && allSkillID != -1)
            {
                parent.nSkillID = allSkillID;
            }
        }

    }
}
