using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Agent of a player's hero in the levels: it runs the player tree (auto fight, following the
    /// main player, escaping and going home) while the hero is under AI control, and feeds the
    /// hero's AI event triggers, which ChooseSkillWithEvent reads.
    /// </summary>
    [behaviac.TypeMetaInfo("PlayerAgent", "")]
    public class PlayerAgent : ActorAgent
    {
        private bool m_btLoadResult;
        public string m_behaviorTree = "player";
        private PlayerObject m_playerObject;

        void Start()
        {
            InitData();
        }

        void OnEnable()
        {
            InitPlayer();
        }

        public void InitPlayer()
        {
            Init();
            SetIdFlag(1u);
            m_playerObject = GetComponent<PlayerObject>();
            if (m_behaviorTree.Length > 0)
            {
                m_btLoadResult = btload(m_behaviorTree, true);
                if (m_btLoadResult)
                {
                    btsetcurrent(m_behaviorTree);
                }
                else
                {
                    Debug.LogError("load bt tree failed! " + m_behaviorTree);
                }
            }
        }

        void Update()
        {
            if (!CoreEntry.GameStart)
            {
                return;
            }
            if (m_AIEventObjID == 0 && m_actorBase != null)
            {
                m_AIEventObjID = m_actorBase.m_resID;
                m_AIEventSkill = AIEvent.CreatAIEvent(m_AIEventObjID, this);
            }
            if (m_AIEventSkill != null)
            {
                m_AIEventSkill.Update();
            }
            // A touch on the joystick hands the hero to the player until the touch ends.
            if (m_playerObject != null && !m_playerObject.m_bUseAI)
            {
                return;
            }
            if (m_btLoadResult)
            {
                behaviac.EBTStatus status = btexec();
                if (status != behaviac.EBTStatus.BT_RUNNING)
                {
                    btunload(m_behaviorTree);
                    m_btLoadResult = false;
                }
            }
        }
    }
}
