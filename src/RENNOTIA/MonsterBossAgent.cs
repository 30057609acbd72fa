#if UNITY_5_1 || UNITY_5_0_1 || UNITY_5_0 || UNITY_4_6 || UNITY_4_5 || UNITY_4_7
#define UNITY
#endif

using System.Collections.Generic;//for list
using UnityEngine;

namespace RENNOTIA
{
	[behaviac.TypeMetaInfo("MonsterBossAgent", "")]
public class MonsterBossAgent : ActorAgent
{
    private bool m_btLoadResult;
    private float m_fDefenceBeginTime;
    private bool m_bInDefence;
    private bool m_bTriggerDefence;
    private float m_fLastPublicCDTime;
    protected int m_nSkillIndex;
    public string m_behaviorTree = "monster_boss";
    private float m_fDefenceEndureTime = 10f;
    private float m_fPublicCDTime = 10f;

    void Awake()
    {
        InitMonsterBoss();
    }

    void Start()
    {
        InitData();
    }

    void OnEnable()
    {
        InitMonsterBoss();
    }

    public void InitMonsterBoss()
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
        }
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
        if (m_AIEventObjID == 0 && m_actorBase != null && !m_actorBase.m_bSummonMonster)
        {
            m_AIEventObjID = m_actorBase.m_resID;
            if (m_AIEventSkill == null)
            {
                m_AIEventSkill = AIEvent.CreatAIEvent(m_AIEventObjID, this);
            }
        }
        if (m_AIEventSkill != null)
        {
            m_AIEventSkill.Update();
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

    [behaviac.MethodMetaInfo("头陀BOSS选择攻击技能", " ")]
    public int ToutuoBossChooseSkill()
    {
        int nSkillID = 0;
        if (m_bTriggerDefence)
        {
            float fDistance = Vector3.Distance(m_actorBase.m_transform.position, m_AttackObj.transform.position);
            if (fDistance < 2f)
            {
                if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]))
                {
                    nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1];
                }
                else
                {
                    int nIndex = SpecialSkillRandWithoutCoolDown();
                    if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nIndex]))
                    {
                        nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nIndex];
                    }
                }
            }
            else
            {
                int nIndex = SpecialSkillRandWithoutCoolDown();
                nSkillID = m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nIndex];
            }
        }

        if (m_nSkillIndex > 0 && nSkillID == 0)
        {
            nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
            m_nSkillIndex++;
            if (m_nSkillIndex == 1)
            {
                nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
            }
            if (m_nSkillIndex == 2)
            {
                nSkillID = m_actorBase.actorCreatureInfo.normalAttID2;
            }
        }

        if (nSkillID == 0)
        {
            nSkillID = ToutuoBossChooseNonDefenceSkill();
        }

        if (nSkillID == 0)
        {
            m_nSkillIndex++;
            nSkillID = m_actorBase.actorCreatureInfo.normalAttID1;
        }
        return nSkillID;
    }

    private int ToutuoBossChooseNonDefenceSkill()
    {
        int nSkillID = -1;
        int curSkillIndex = 0;
        m_actorBase.FaceTo(m_AttackObj.transform.position);
        CoreEntry.gNavManger.AddNavMonster(m_actorObject);
        int specialSkillNum = m_actorBase.actorCreatureInfo.SpecialSkillNum;

        float battletime = -1f;
        if (BattleBeginTimeIsValid())
        {
            battletime = Time.time - m_fBattleBeginTime;
        }

        if (specialSkillNum == 0 || (battletime >= 0f && battletime <= 5f))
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

        float fDistance = Vector3.Distance(m_actorBase.m_transform.position, m_AttackObj.transform.position);
        if (m_bHitDown)
        {
            bool bHitDownState = m_actorBase.IsHitDownState();
            if (!bHitDownState)
            {
                m_bHitDown = false;
                if (fDistance < 2f)
                {
                    if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]))
                    {
                        return m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1];
                    }
                    int nNearIndex = SpecialSkillRandWithoutCoolDown();
                    return m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nNearIndex];
                }
                int nFarIndex = SpecialSkillRandWithoutCoolDown();
                return m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nFarIndex];
            }
        }

        if (fDistance < 2f)
        {
            if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]))
            {
                return m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1];
            }
        }
        else
        {
            int nIndex = SpecialSkillRandWithCoolDown();
            if (nIndex != -1)
            {
                return m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[nIndex];
            }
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

    private int SpecialSkillRandWithoutCoolDown()
    {
        int nIndex = -1;
        int randnum = m_actorBase.actorCreatureInfo.SpecialSkillDescRatio[0];
        int curRand = Random.Range(1, 100);
        if (randnum < curRand)
        {
            nIndex = 0;
        }
        else
        {
            nIndex = 1;
        }
        return nIndex;
    }

    private int SpecialSkillRandWithCoolDown()
    {
        int nIndex = -1;
        float fElapsed = Time.time - m_fLastPublicCDTime;
        if (fElapsed < m_fPublicCDTime)
        {
            return nIndex;
        }

        if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[0]))
        {
            if (!m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]))
            {
                nIndex = SpecialSkillRandWithoutCoolDown();
            }
            else
            {
                nIndex = 0;
            }
        }
        else if (m_actorBase.IsInCoolDownTime(m_actorBase.actorCreatureInfo.SpecialSkillDescSkillID[1]))
        {
            nIndex = -1;
        }
        else
        {
            nIndex = 1;
        }
        return nIndex;
    }

    [behaviac.MethodMetaInfo("Boss移动到攻击位置", "")]
    public behaviac.EBTStatus BossRunToAttackPos(int nSkillID)
    {
        if (m_actorBase == null || m_AttackObj == null)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        Vector3 pos;
        float fAttackDist = m_actorBase.GetSkillAttackDist(nSkillID, m_AttackObj.actorBase);
        if (!m_AttackObj || m_AttackObj.actorBase.IsInStealthState(m_actorBase) || m_AttackObj.actorBase.IsDeath())
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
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
        if (dis < 0.2f)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        if (m_movePos.Equals(pos) && m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
            return behaviac.EBTStatus.BT_RUNNING;

        if (m_movePos.Equals(pos) && m_actorBase.curActorState == ACTOR_STATE.AS_STAND && dis < 0.2f)
        {
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        if (!m_bInDefence)
        {
            m_bInDefence = true;
            m_fDefenceBeginTime = Time.time;
        }
        else
        {
            float fDefenceTime = Time.time - m_fDefenceBeginTime;
            if (fDefenceTime >= m_fDefenceEndureTime && !m_bTriggerDefence)
            {
                m_bTriggerDefence = true;
                return behaviac.EBTStatus.BT_FAILURE;
            }
        }

        m_actorBase.FaceTo(pos);
        if (m_actorObject.MoveToPos(pos, true))
        {
            m_movePos = pos;
        }
        return behaviac.EBTStatus.BT_RUNNING;
    }

    [behaviac.MethodMetaInfo("头陀Boss释放技能", "")]
    public behaviac.EBTStatus ToutuoBossCastSkill(int nSkillID)
    {
        if (CastSkill(nSkillID) == behaviac.EBTStatus.BT_FAILURE)
        {
            return behaviac.EBTStatus.BT_FAILURE;
        }
        switch (nSkillID)
        {
            case 101201:
            case 101301:
                m_bTriggerDefence = false;
                m_bInDefence = false;
                m_fLastPublicCDTime = Time.time;
                break;
        }
        return behaviac.EBTStatus.BT_SUCCESS;
    }
}
}
