/*
 * Runs the player_PVP behavior tree every frame once the game has started, unloading it once it
 * stops returning running.
 */
using UnityEngine;
using behaviac;



namespace RENNOTIA
{
    [TypeMetaInfo("PlayerPVPAgent", "")]
    public class PlayerPvpAgent : ActorAgent
    {
        private PlayerObject mPlayerObj;

        private bool m_btLoadResult = false;

        [MemberMetaInfo()]
        public string m_behaviorTree = "player_PVP";

        void Awake()
        {
        }

        void Start()
        {
            // On first activation OnEnable runs before Start, so InitPlayer runs twice before the
            // first Update.
            InitPlayer();
            InitData();
        }


        /// <summary>
        /// Looks up the main player's PlayerObject on first access and caches it; it is not this
        /// agent's own object.
        /// </summary>
        public PlayerObject PlayerObject
        {
            get
            {
                if (mPlayerObj == null)
                {
                    mPlayerObj = mPlayerObj = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>();
                }
                return mPlayerObj;
            }
        }


        void OnEnable()
        {
            InitPlayer();
        }

        public void InitPlayer()
        {
            Init();
            SetIdFlag(1);

            if (m_behaviorTree.Length > 0)
            {
                // A failed load is logged and leaves the tree off for all later frames.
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
                if (status != EBTStatus.BT_RUNNING)
                {
                    this.btunload(m_behaviorTree);
                    // The unloaded tree stays off until OnEnable calls InitPlayer again.
                    m_btLoadResult = false;
                }
            }
        }
    };
}
