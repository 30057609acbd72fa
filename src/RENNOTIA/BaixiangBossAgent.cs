#if UNITY_5_1 || UNITY_5_0_1 || UNITY_5_0 || UNITY_4_6 || UNITY_4_5 || UNITY_4_7
#define UNITY
#endif

using System.Collections.Generic;//for list
using UnityEngine;

namespace RENNOTIA
{
[behaviac.TypeMetaInfo("BaixiangBossAgent", "")]
public class BaixiangBossAgent : ActorAgent
{
    private bool m_btLoadResult;
    private int m_huiMieSkillDone;
    private float m_fDefenceBeginTime;
    private bool m_bInDefence;
    private bool m_bTriggerDefence;
    private bool m_bTriggerCombo;
    public string m_behaviorTree = "baixiang_boss";
    private float m_fStageChangeHp = 0.7f;
    private float m_fDefenceEndureTime = 9f;

    void Awake()
    {
        InitBaixiangBoss();
    }

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        InitBaixiangBoss();
    }

    public void InitBaixiangBoss()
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
        m_huiMieSkillDone = 0;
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

	[behaviac.MethodMetaInfo("白象BOSS选择攻击技能", " ")]
	public int BaixiangBossChooseSkill()
	{
        int nSkillID = -1;
        int randnum = 0;
        int curSkillIndex = 0;
        m_actorBase.FaceTo(m_AttackObj.transform.position);
        CoreEntry.gNavManger.AddNavMonster(m_actorObject);
        int specialSkillNum = m_actorBase.actorCreatureInfo.SpecialSkillNum;
        if (specialSkillNum < 4)
        {
            Debug.LogWarning("Baixiang boss skill num is not enough!");
        }

        float battletime = -1f;
        if (this.BattleBeginTimeIsValid())
        {
            battletime = Time.time - m_fBattleBeginTime;
        }

        if (battletime >= 0f && battletime <= 5f)
        {
            curSkillIndex = Random.Range(0, 2);
            if (curSkillIndex == 0)
            {
                nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
            }
            else
            {
                nSkillID = m_actorBase.actorCreatureInfo.normalAttID2;
                if (nSkillID == 0)
                    nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
            }
            return nSkillID;
        }

        bool bCanCastHuimie = QueryHuimieSkillCanCast();
        if (bCanCastHuimie == true)
        {
            nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[0];
            return nSkillID;
        }

        if (m_bTriggerCombo == true
            && m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[2]) == false)
        {
            nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[2];
            return nSkillID;
        }

        if (m_bTriggerDefence == true
            && m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]) == false)
        {
            nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1];
            return nSkillID;
        }

        if (m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[2]) == false)
        {
            nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[2];
            return nSkillID;
        }
        for (int nCurIndex = 1; nCurIndex < 3; nCurIndex++)
        {
            if (m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nCurIndex]) == true)
            {
                continue;
            }
            UnityEngine.Random.seed = System.Guid.NewGuid().GetHashCode();
            randnum = m_actorBase.actorCreatureInfo.SpecialSkillDescRatio[nCurIndex];
            curSkillIndex = Random.Range(1, 100);
            if (randnum >= curSkillIndex)
            {
                nSkillID = nCurIndex;
                break;
            }
        }
        if (nSkillID != -1)
        {
            nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nSkillID];
            return nSkillID;
        }
        curSkillIndex = Random.Range(0, 2);
        if (curSkillIndex == 0)
        {
            nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
        }
        else
        {
            nSkillID = m_actorBase.actorCreatureInfo.normalAttID2;
            if (nSkillID == 0)
                nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
        }
        return nSkillID;
	}

    private int QueryBattleStageByHp()
    {
        int stage = 1;
        float curHpRatio = 1.0f;
        if (m_actorBase.maxHp > 0)
        {
            curHpRatio = (m_actorBase.curHp / (float)m_actorBase.maxHp);
        }
        if (curHpRatio <= m_fStageChangeHp)
        {
            stage = 2;
        }
        return stage;
    }

    private bool QueryHuimieSkillCanCast()
    {
        int battleStage = QueryBattleStageByHp();
        if (battleStage == 2)
        {
            int nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[0];
            if (m_actorBase.IsInCoolDownTime(nSkillID) == false)
            {
                float curHpRatio = 1.0f;
                if (m_actorBase.maxHp > 0)
                {
                    curHpRatio = (m_actorBase.curHp / (float)m_actorBase.maxHp);
                }
                if (m_huiMieSkillDone == 0 && curHpRatio <= m_fStageChangeHp)
                {
                    return true;
                }
                else if (m_huiMieSkillDone == 1 && curHpRatio <= 0.3)
                {
                    return true;
                }
                else if (m_huiMieSkillDone == 2 && curHpRatio <= 0.1)
                {
                    return true;
                }
            }
        }
        return false;
    }

	[behaviac.MethodMetaInfo("白象boss移动到攻击位置", "")]
	public behaviac.EBTStatus BaixiangBossRunToAttackPos(int nSkillID)
	{
        if(nSkillID == 101801)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }
        Vector3  pos;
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
        bool ret = m_actorObject.MoveToPos(pos, true);
        if (ret == true)
        {
            m_movePos = pos;
        }
        return behaviac.EBTStatus.BT_RUNNING;
	}

	[behaviac.MethodMetaInfo("白象boss释放技能", "")]
	public behaviac.EBTStatus BaixiangBossCastSkill(int nSkillID)
	{
        if (CastSkill(nSkillID) == behaviac.EBTStatus.BT_FAILURE)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        if (nSkillID == m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[0])
        {
            m_huiMieSkillDone++;
        }
        return behaviac.EBTStatus.BT_SUCCESS;
	}
}
}
