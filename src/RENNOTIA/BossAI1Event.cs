/*
 * Picks a boss's skills: first through a fixed opening sequence built from config, then by asking
 * the agent each time. Init turns the config's index lists into skill IDs; Update hands out the
 * next nonzero one into parent.nSkillID per call until the list runs out.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class BossAI1Event : AIEventObj
    {
        protected IActorObject m_actorObject;
        protected ActorBase m_actorBase;
        protected int[] m_SkillSort = null;//等于0:普通攻击; 1:第一普通技能 2:第二... 3:第三... 4:第四...
        protected int m_CurSkilSort = 0;//下一次应该使用的技能

        public BossAI1Event()
        {

        }

        public override void Init(AIBehaviorDesc _desc, AIEvent _parent)
        {
            desc = _desc;
            m_actorObject = _parent.agent.gameObject.GetComponent<IActorObject>();
            m_actorBase = m_actorObject.actorBase;

            CreatureDesc info = m_actorBase.actorCreatureInfo;
            // Slot 0 is a fixed 0, so config index 0 yields no skill; indexes 1 to 4 pick normal
            // attacks, 5 to 7 the special skills.
            int[] allSkillID = { 0, info.normalAttID1, info.normalAttID2, info.normalAttID3, info.normalAttID4, info.SpecialSkillDescSkillID[0], info.SpecialSkillDescSkillID[1], info.SpecialSkillDescSkillID[2] };
            int nLen = 0;
            if (desc.evParInt != null)
            {
                nLen += desc.evParInt.Length;
            }
            if (desc.beParInt != null)
            {
                nLen += desc.beParInt.Length;
            }
            m_SkillSort = new int[nLen];
            int index = 0;

            if (desc.evParInt != null)
            {
                for (int i = 0; i < desc.evParInt.Length; i++)
                {
                    // Indexes of 8 or more also become 0. Example: evParInt {1,5} and beParInt {0}
                    // give {normalAttID1, SpecialSkillDescSkillID[0], 0}.
                    if (desc.evParInt[i] != 0 && allSkillID.Length > desc.evParInt[i])
                    {
                        m_SkillSort[index++] = allSkillID[desc.evParInt[i]];
                    }
                    else
                    {
                        m_SkillSort[index++] = 0;
                    }
                }
            }

            if (desc.beParInt != null)
            {
                for (int i = 0; i < desc.beParInt.Length; i++)
                {
                    if (desc.beParInt[i] != 0 && allSkillID.Length > desc.beParInt[i])
                    {
                        m_SkillSort[index++] = allSkillID[desc.beParInt[i]];
                    }
                    else
                    {
                        m_SkillSort[index++] = 0;
                    }
                }
            }
        }

        public override void Update(float fElapsed)
        {
            // -1 marks the sequence as used up; zero entries are passed over, and the call that
            // exhausts it falls through to BossChooseSkill at once.
            if (m_CurSkilSort != -1)
            {
                for (int i = m_CurSkilSort; i < m_SkillSort.Length; i++)
                {
                    if (m_SkillSort[i] != 0)
                    {
                        m_CurSkilSort = i + 1;
                        parent.nSkillID = m_SkillSort[i];
                        return;
                    }
                }
                m_CurSkilSort = -1;
            }
            int allSkillID = parent.agent.BossChooseSkill();
            // 0 and -1 mean no choice, so nSkillID keeps its last value.
            if (allSkillID != 0 && allSkillID != -1)
            {
                parent.nSkillID = allSkillID;
            }
        }
    }

}
