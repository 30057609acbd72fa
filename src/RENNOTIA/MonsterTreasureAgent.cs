/*
 * Drives a fleeing creature through a behaviac behavior tree that calls the methods exposed below.
 * Damage events addressed to this object set a hit state; NeedRun asks the tree to move when hit,
 * when the rest period ends or when the last target was unreachable. ChooseDesPos and
 * UpdateMoveSpeed pick a destination and speed from the hit state. MoveToDes walks there and
 * clears the state on a reachable target, and UpdateRestTime starts a new random rest.
 */
using UnityEngine;
using behaviac;

namespace RENNOTIA
{
    [TypeMetaInfo("MonsterTreasureAgent", "")]
    public class MonsterTreasureAgent : ActorAgent
    {
        private bool m_btLoadResult = false;

        public string m_behaviorTree = "monster_Treasure";

        public float LeisureDistance = 5.0f;
        public float LeisureSpeed = 10.0f;
        public float BehitDistance = 10.0f;
        public float BehitSpeed = 100.0f;

        /// <summary>
        /// Set by GE_DAMAGE_CHANGE for this object and cleared only when MoveToDes starts a
        /// reachable move; it selects the longer distance and faster speed.
        /// </summary>
        bool m_bInBehitState = false;
        float m_fRestBeginTime = 0.0f;
        /// <summary>
        /// Both start at 0, so NeedRun succeeds right away until UpdateRestTime sets a rest.
        /// </summary>
        float m_fRestContinueTime = 0.0f;

        bool m_bCanArrive = true;

        void Awake()
        {
            InitMonsterTreasure();
        }

        public void InitMonsterTreasure()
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

            // Awake and OnEnable both reach this method, so the handler is removed before it is
            // added.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_DAMAGE_CHANGE, new EventMgr.EventFunction(EventFunction));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_DAMAGE_CHANGE, new EventMgr.EventFunction(EventFunction));
        }

        void Start()
        {
            InitData();
        }

        void OnEnable()
        {
            InitMonsterTreasure();
        }

        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_DAMAGE_CHANGE, new EventMgr.EventFunction(EventFunction));
        }

        // Update is called once per frame
        void Update()
        {
            // These behaviac workspace calls run every frame, even before the game starts.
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
                // Once the tree returns anything but running it is unloaded and stays off until
                // OnEnable reloads it.
                if (status != EBTStatus.BT_RUNNING)
                {
                    this.btunload(m_behaviorTree);
                    m_btLoadResult = false;
                }
            }
        }

        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_DAMAGE_CHANGE:
                    {
                        int nInstanceID = parameter.intParameter;

                        ActorBase actor = CoreEntry.gGameMgr.GetActorObject(nInstanceID);
                        // Damage to other actors is ignored; only a match on this game object
                        // marks the hit state.
                        if (actor.gameObject == this.gameObject)
                        {
                            m_bInBehitState = true;
                        }
                    }
                    break;
            }
        }

        [MethodMetaInfo("盗宝小妖是否需要逃跑", " ")]
        public EBTStatus NeedRun()
        {
            if (m_bInBehitState == true)
                return EBTStatus.BT_SUCCESS;

            var timeDis = Time.time - m_fRestBeginTime;
            if (timeDis > m_fRestContinueTime)
            {
                return EBTStatus.BT_SUCCESS;
            }

            if (m_bCanArrive == false)
                return EBTStatus.BT_SUCCESS;

            return EBTStatus.BT_FAILURE;
        }

        [MethodMetaInfo("盗宝小妖选择逃跑位置", "")]
        public Vector3 ChooseDesPos()
        {
            // Random.Range with ints excludes 36, so the heading is one of 36 steps of 10 degrees,
            // 0 to 350, turned about the up axis.
            int tempAngle = UnityEngine.Random.Range(0, 36);
            tempAngle = tempAngle * 10;
            Quaternion rt = Quaternion.AngleAxis(tempAngle, Vector3.up);
            Vector3 vDis = rt * Vector3.forward;


            float dis = this.LeisureDistance;
            if (m_bInBehitState == true)
                dis = this.BehitDistance;

            Vector3 posDes = this.m_actorBase.m_transform.position + dis * vDis;

            return posDes;
        }

        [MethodMetaInfo("盗宝小妖调整速度", "")]
        public EBTStatus UpdateMoveSpeed()
        {
            if (m_bInBehitState == true)
            {
                m_actorObject.SetSpeed(this.BehitSpeed);
            }
            else
            {
                m_actorObject.SetSpeed(this.LeisureSpeed);
            }
            return EBTStatus.BT_SUCCESS;
        }

        [MethodMetaInfo("盗宝小妖移动", "")]
        public EBTStatus MoveToDes(Vector3 vDes)
        {
            float dis = 0.0f;
            Vector3 pos = this.m_actorBase.m_transform.position;

            // Distance is measured in the XZ plane, so height differences don't block arrival.
            dis = Vector2.Distance(new Vector2(pos.x, this.m_actorBase.m_transform.position.z), new Vector2(vDes.x, vDes.z));
            if (dis < 0.1f)
            {
                return EBTStatus.BT_SUCCESS;
            }

            // Same target again: keep running while the actor runs, and treat a stand as arrival.
            if (m_movePos.Equals(vDes) && m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
            {
                return EBTStatus.BT_RUNNING;
            }
            else if (m_movePos.Equals(vDes) && m_actorBase.curActorState == ACTOR_STATE.AS_STAND)
            {
                return EBTStatus.BT_SUCCESS;
            }


            m_actorBase.FaceTo(vDes);
            if (m_actorObject.MoveToPos(vDes, true))
            {
                if (m_actorObject.CanArrived(vDes))
                {
                    m_movePos = vDes;
                    m_bInBehitState = false;
                    m_bCanArrive = true;
                }

                else
                {
                    // Returning success with m_bCanArrive false makes NeedRun request a new
                    // destination.
                    m_bCanArrive = false;
                    return EBTStatus.BT_SUCCESS;
                }
            }

            return EBTStatus.BT_RUNNING;
        }

        [MethodMetaInfo("刷新盗宝小妖停顿数据", "")]
        public EBTStatus UpdateRestTime()
        {
            // The int overload excludes 11, so rests last 5 to 10 whole seconds.
            m_fRestContinueTime = UnityEngine.Random.Range(5, 11);
            m_fRestBeginTime = Time.time;
            return EBTStatus.BT_SUCCESS;
        }
    }
}
