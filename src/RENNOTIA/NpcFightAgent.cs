/*
 * Loads the npc_fight behavior tree when enabled and runs it every frame once the game has
 * started, dropping it when it stops returning running.
 */
using UnityEngine;
using behaviac;

namespace RENNOTIA
{
    [TypeMetaInfo("NpcFightAgent", "")]
    public class NpcFightAgent : ActorAgent
    {
        private bool m_btLoadResult = false;

        public string m_behaviorTree = "npc_fight";

        void Awake()
        {
        }

        void Start()
        {
            InitData();
        }

        void OnEnable()
        {
            InitNpc();
        }

        public void InitNpc()
        {
            // Init and SetIdFlag run on every enable, before the tree is loaded.
            Init();
            SetIdFlag(1);

            if (m_behaviorTree.Length > 0)
            {
                // A failed load is logged and leaves m_btLoadResult false, so Update never
                // executes a tree.
                m_btLoadResult = this.btload(m_behaviorTree, true);
                if (m_btLoadResult)
                {
                    this.btsetcurrent(m_behaviorTree);
                }
                else
                {
                    UnityEngine.Debug.LogError("load bt tree failed! " + m_behaviorTree);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (CoreEntry.GameStart == false)
            {
                return;
            }

            if (m_btLoadResult)
            {
                EBTStatus status = this.btexec();
                // Any result other than running ends the tree until the next OnEnable.
                if (status != EBTStatus.BT_RUNNING)
                {
                    this.btunload(m_behaviorTree);
                    m_btLoadResult = false;
                }
            }
        }
    }
}
