#if UNITY_5_1 || UNITY_5_0_1 || UNITY_5_0 || UNITY_4_6 || UNITY_4_5 || UNITY_4_7
#define UNITY
#endif

using System.Collections.Generic;//for list
using UnityEngine;

namespace RENNOTIA
{
	[behaviac.TypeMetaInfo("MonsterPatrolAgent", "")]
public class MonsterPatrolAgent : ActorAgent
{
    private bool m_btLoadResult;
    private bool m_bNeedGoHome;
    private int m_iPatrolIndex;
    public Vector3[] m_patrolPathList;
    public string m_behaviorTree = "monster_Patrol";
    private Vector3 m_vHomePos = Vector3.zero;
    private Vector3 m_vPatrolDes = Vector3.zero;

    void Awake()
    {
        InitMonsterPatrol();
    }

    public void InitMonsterPatrol()
    {
        Init();
        SetIdFlag(1u);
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

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        InitMonsterPatrol();
    }

    void Update()
    {
        behaviac.Workspace.LogFrames();
        behaviac.Workspace.HandleRequests();
        behaviac.Workspace.HotReload();
        if (!CoreEntry.GameStart)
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

    [behaviac.MethodMetaInfo("巡逻怪是否进行攻击", " ")]
    public behaviac.EBTStatus PatrolCanAttack(ActorType aimActorType)
    {
        if (!m_bHitDown)
        {
            m_bHitDown = m_actorBase.IsHitDownState();
        }
        if (m_actorBase.curActorState == ACTOR_STATE.AS_ATTACK)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        if (m_actorBase.IsNonControl)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        m_AttackObj = m_actorBase.GetAttackObj(false);
        if (m_AttackObj)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        float fViewDist = m_actorBase.actorCreatureInfo.viewDist;
        GameObject[] actorList = m_gameMgr.actorGameObjectList;
        IActorObject actorObject = null;
        for (int i = 0; i < actorList.Length; i++)
        {
            actorObject = actorList[i].gameObject.GetComponent<IActorObject>();
            if (actorObject.actorBase.actorType != aimActorType)
            {
                continue;
            }
            float fDistance = Vector3.Distance(m_transform.position, actorList[i].transform.position);
            if (fDistance < fViewDist)
            {
                m_actorBase.AddAttackActor(actorObject.actorBase.entityid);
            }
        }

        if (m_AttackObj)
        {
            m_bNeedGoHome = true;
            m_vHomePos = m_actorBase.m_transform.position;
            return behaviac.EBTStatus.BT_SUCCESS;
        }
        return behaviac.EBTStatus.BT_FAILURE;
    }

    [behaviac.MethodMetaInfo("巡逻怪是否需要回到原地", " ")]
    public behaviac.EBTStatus IsNeedGoHome()
    {
        return behaviac.EBTStatus.BT_FAILURE;
    }

    [behaviac.MethodMetaInfo("巡逻怪非战斗移动", "")]
    public behaviac.EBTStatus MoveOnPatrolState(ActorType aimActorType)
    {
        if (m_patrolPathList.Length > 1 && m_vPatrolDes == Vector3.zero)
        {
            m_vPatrolDes = m_patrolPathList[0];
        }

        Vector3 curPos = m_actorBase.m_transform.position;
        float fDistance = Vector2.Distance(new Vector2(curPos.x, curPos.z), new Vector2(m_vPatrolDes.x, m_vPatrolDes.z));
        if (fDistance < 0.1f)
        {
            if (m_iPatrolIndex < m_patrolPathList.Length - 1)
            {
                m_iPatrolIndex++;
            }
            else
            {
                m_iPatrolIndex = 0;
            }
            m_vPatrolDes = m_patrolPathList[m_iPatrolIndex];
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        if (m_movePos.Equals(m_vPatrolDes) && m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
        {
            if (PatrolCanAttack(aimActorType) == behaviac.EBTStatus.BT_SUCCESS && !CoreEntry.gSceneMgr.IsPlayerOnElevator())
            {
                return behaviac.EBTStatus.BT_SUCCESS;
            }
            return behaviac.EBTStatus.BT_RUNNING;
        }

        m_actorBase.FaceTo(m_vPatrolDes);
        if (m_actorObject.MoveToPos(m_vPatrolDes, true))
        {
            m_movePos = m_vPatrolDes;
        }
        return behaviac.EBTStatus.BT_RUNNING;
    }

    [behaviac.MethodMetaInfo("巡逻怪回到原地", "")]
    public behaviac.EBTStatus GoHome()
    {
        return behaviac.EBTStatus.BT_SUCCESS;
    }

    [behaviac.MethodMetaInfo("巡逻怪移动到攻击位置", "")]
    public behaviac.EBTStatus PatrolRunToAttackPos(int nSkillID)
    {
        if (m_AttackObj == null)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        if (CoreEntry.gSceneMgr.IsPlayerOnElevator())
        {
            if (m_AttackObj)
            {
                m_actorBase.RemoveAttackObj(m_AttackObj.actorBase.entityid);
            }
            return behaviac.EBTStatus.BT_FAILURE;
        }

        Vector3 pos;
        float fAttackDist = m_actorBase.GetSkillAttackDist(nSkillID, m_AttackObj.actorBase);
        float fDistance = Vector3.Distance(m_transform.position, m_AttackObj.actorBase.transform.position);
        if (fDistance < fAttackDist)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        if (m_actorBase.NavIndex == -1)
        {
            pos = CoreEntry.gNavManger.GetMonsterPos(m_actorObject, fAttackDist);
        }
        else
        {
            pos = m_AttackObj.actorBase.GetCurNavPos(m_actorBase.NavIndex, fAttackDist);
        }

        float dis = Vector3.Distance(m_transform.position, pos);
        if (dis < 0.1f)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        if (m_movePos.Equals(pos) && m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
            return behaviac.EBTStatus.BT_RUNNING;

        if (m_movePos.Equals(pos) && m_actorBase.curActorState == ACTOR_STATE.AS_STAND)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        m_actorBase.FaceTo(pos);
        if (m_actorObject.MoveToPos(pos, true))
        {
            m_movePos = pos;
        }
        return behaviac.EBTStatus.BT_RUNNING;
    }
}
}
