/*
 * Runs the world_boss behavior tree and exposes two checks it can call: a battle time limit and a
 * rotating skill picker. InitWorldBoss resets the battle clock, the skill timer and the rotation
 * index on Awake and on each enable. TeamBossChooseSkill steps through a per-resid list of skills,
 * moving on when one cools down or its time slot ends. WorldBossTimeOut plays closing animations
 * on named scene objects and then holds them in a stand loop via PlayStandAnim.
 */
using System.Xml.Serialization;
using UnityEngine;
using behaviac;
using Configs;

namespace RENNOTIA
{
    [TypeMetaInfo("WorldBossAgent", "")]
    public class WorldBossAgent : ActorAgent
    {
        private bool m_btLoadResult = false;

        public string m_behaviorTree = "world_boss";

        /// <summary>
        /// Position in the TeamBossAI skill list; wrapped to 0 when it passes the end.
        /// </summary>
        private int m_nCurAIIndex = 0;

        float startSkillTime;
        /// <summary>
        /// Static, so it is shared by every instance: once any boss starts the repeating stand
        /// loop, no later call starts another.
        /// </summary>
        static bool m_bPlayStandAnim = false;

        void Awake()
        {
            InitWorldBoss();
        }

        void Start()
        {
            InitData();
        }

        void OnEnable()
        {
            InitWorldBoss();
        }

        public void InitWorldBoss()
        {
            Init();
            SetIdFlag(1);
            m_fBattleBeginTime = Time.time;
            startSkillTime = Time.time;
            m_nCurAIIndex = 0;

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
            Workspace.LogFrames();
            Workspace.HandleRequests();
            Workspace.HotReload();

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
                    m_btLoadResult = false;
                }
            }
        }

        [MethodMetaInfo("是否时间截至", " ")]
        public bool WorldBossTimeOut()
        {
            // Every call past the 901.5 second limit returns true and replays the animations,
            // scheduling another PlayStandAnim each time.
            if (Time.time - m_fBattleBeginTime > 901.5f)
            {
                GameObject bossObj1 = GameObject.Find("hql102_pre(Clone)");
                if (bossObj1)
                {
                    Animation anim01 = bossObj1.animation;
                    if (anim01)
                    {
                        anim01.Play("skill002");

                        GameObject bossObj2 = GameObject.Find("boss001_001_pre");
                        if (bossObj2)
                        {
                            Animation anim02 = bossObj2.animation;
                            if (anim02)
                            {
                                anim02.Play("skill002");
                            }
                        }

                        Invoke("PlayStandAnim", 4.1f);
                    }
                }

                return true;
            }
            return false;
        }


        [MethodMetaInfo("组队BOSS选择攻击技能", " ")]
        public int TeamBossChooseSkill()
        {
            // With no attack target the boss picks 0, meaning no skill; without a config row it
            // returns -1.
            if (m_AttackObj == null)
                return 0;

            int curSkillID = -1;
            if(m_actorBase.actorCreatureDisplayDesc.chIsAttackNotLookAtTarget == 0)
            {
                m_actorBase.FaceTo(m_AttackObj.transform.position);
            }

            TeamBossAI teamBossAI = CsvLoader.GetRecordTeamBossAI(m_actorBase.resid);
            if (teamBossAI != null)
            {
                if (m_nCurAIIndex >= teamBossAI.evParInt.Length)
                {
                    m_nCurAIIndex = 0;
                }

                curSkillID = teamBossAI.evParInt[m_nCurAIIndex];
                bool bChange = false;
                if (m_actorBase.IsInCoolDownTime(curSkillID))
                {
                    bChange = true; 
                }
                if (Time.time - startSkillTime >= teamBossAI.duration[m_nCurAIIndex])
                {
                    bChange = true;
                }

                // The current skill is still returned when the index moves on. Example: list {101,
                // 102}, durations {5, 8}: calls return 101 until 5 seconds pass, that call also
                // returns 101, and the next returns 102.
                if (bChange)
                {
                    m_nCurAIIndex++;
                    startSkillTime = Time.time;
                }

               
            }

            return curSkillID;
        
        }

        void PlayStandAnim()
        {
            GameObject bossObj2 = GameObject.Find("hql102_pre(Clone)");
            if (bossObj2)
            {
                Animation anim02 = bossObj2.animation;
                if (anim02)
                {
                    anim02.Play("atstand001");

                    if (m_bPlayStandAnim == false)
                    {
                        // The first successful play starts a repeat every 0.2 seconds, which
                        // replays the stand animation from then on.
                        InvokeRepeating("PlayStandAnim", 0.0f, 0.2f);
                        m_bPlayStandAnim = true;
                    }
                }
            }
        }


    }
}
