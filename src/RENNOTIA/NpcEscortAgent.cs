/*
 * Runs an escort NPC's behavior tree each frame after the game starts, and every 3 seconds shows a
 * tip when the NPC is more than 15 units from the main player. Setup happens in OnEnable, with
 * InitData in Start.
 */
using UnityEngine;
using behaviac;

namespace RENNOTIA
{
    [TypeMetaInfo("NpcEscortAgent", "")]
    public class NpcEscortAgent : ActorAgent
    {
        private bool m_btLoadResult = false;

        public string m_behaviorTree = "npc_escort";

        /// <summary>
        /// Starts at 0, so the first distance check runs once game time passes 3 seconds.
        /// </summary>
        private float m_lastCheckDistanceTime = 0;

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

        private void CheckPlayerDistance()
        {
            if ((this.transform.position - CoreEntry.gTeamMgr.MainPlayer.transform.position).magnitude > 15.0f)
            {
                Tips.SetTipsText("距离任务目标太远!", "CheckPlayerDistance");
            }
        }

        public void InitNpc()
        {
            Init();
            SetIdFlag(1);

            if (m_behaviorTree.Length > 0)
            {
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
                // The distance check only runs while the tree is loaded, so it stops once the tree
                // finishes.
                if (Time.time - m_lastCheckDistanceTime > 3.0f)
                {
                    m_lastCheckDistanceTime = Time.time;
                    CheckPlayerDistance();
                }

                EBTStatus status = this.btexec();
                // A finished tree is unloaded and not run again until OnEnable calls InitNpc.
                if (status != EBTStatus.BT_RUNNING)
                {
                    this.btunload(m_behaviorTree);
                    m_btLoadResult = false;
                }
            }
        }
    }
}
