using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Base of the behaviour-tree agents that sit on a fighting actor (monsters, bosses, NPCs,
    /// players). It holds the actor, its current attack target and its last move order, and gives
    /// the trees the actions and conditions they call: finding and approaching a target, choosing
    /// and casting a skill, standing, following, fleeing and going home. Wait times in the trees
    /// are milliseconds, so QuerySkillCDOverTime answers in milliseconds too.
    /// </summary>
    [behaviac.TypeMetaInfo("ActorAgent", "")]
    public class ActorAgent : behaviac.Agent
    {
        protected ActorBase m_actorBase;
        protected IActorObject m_actorObject;
        protected Transform m_transform;
        protected GameLogicMgr m_gameMgr;
        protected IActorObject m_AttackObj;
        protected Vector3 m_movePos;
        protected bool m_bHitDown;
        // Time.time when the actor first found a target; below 0 until then.
        protected float m_fBattleBeginTime = -1f;
        protected int m_AIEventObjID;
        protected AIEvent m_AIEventSkill;
        // Set while the actor retreats to where it started (HomeReset); cleared on arrival or when the AI is turned off.
        public bool m_bGoHome;
        private Vector3 m_vHomePos;

        // Distance kept to the main player when following, and how far an escape move goes.
        private const float FollowDist = 3f;
        private const float EscapeDist = 5f;

        /// <summary>Binds the agent to its actor and forgets the last fight; called on Awake/OnEnable before the tree loads.</summary>
        public void Init()
        {
            m_transform = transform;
            m_actorObject = GetComponent<IActorObject>();
            m_actorBase = GetComponent<ActorBase>();
            m_gameMgr = CoreEntry.gGameMgr;
            m_AttackObj = null;
            m_movePos = Vector3.zero;
            m_bHitDown = false;
            m_bGoHome = false;
            m_fBattleBeginTime = -1f;
        }

        /// <summary>Called on Start, once the actor is set up: takes its actor again and the place it starts from as home.</summary>
        public void InitData()
        {
            if (m_actorObject == null)
            {
                m_actorObject = GetComponent<IActorObject>();
            }
            if (m_actorBase == null && m_actorObject != null)
            {
                m_actorBase = m_actorObject.actorBase;
            }
            m_gameMgr = CoreEntry.gGameMgr;
            m_vHomePos = m_transform.position;
        }

        public bool BattleBeginTimeIsValid()
        {
            return m_fBattleBeginTime >= 0f;
        }

        public bool IsDeath()
        {
            return m_actorBase.IsDeath();
        }

        /// <summary>
        /// Succeeds when the actor is free to attack and has a live target: the one it already
        /// hates, else the nearest enemy within its view (FindNearest).
        /// </summary>
        public behaviac.EBTStatus CanAttack(ActorType aimActorType)
        {
            if (!m_bHitDown)
            {
                m_bHitDown = m_actorBase.IsHitDownState();
            }
            if (m_actorBase.curActorState == ACTOR_STATE.AS_ATTACK || m_actorBase.IsNonControl)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            m_AttackObj = m_actorBase.GetAttackObj(false);
            if (m_AttackObj != null && m_AttackObj.actorBase.IsDeath())
            {
                m_actorBase.RemoveAttackObj(m_AttackObj.actorBase.entityid);
                m_AttackObj = null;
            }
            if (m_AttackObj == null)
            {
                m_AttackObj = FindNearest(aimActorType, m_actorBase.actorCreatureInfo.viewDist);
                if (m_AttackObj == null)
                {
                    return behaviac.EBTStatus.BT_FAILURE;
                }
                m_actorBase.AddAttackActor(m_AttackObj.actorBase.entityid);
            }
            if (!BattleBeginTimeIsValid())
            {
                m_fBattleBeginTime = Time.time;
            }
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>Turns to the target for the chosen skill; fails without a skill or a live target.</summary>
        public behaviac.EBTStatus SetAttackTarget(ActorType aimActorType, int nSkillID)
        {
            if (m_AttackObj == null || m_AttackObj.actorBase.IsDeath())
            {
                m_AttackObj = FindNearest(aimActorType, m_actorBase.actorCreatureInfo.viewDist);
            }
            if (nSkillID <= 0 || m_AttackObj == null)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            m_actorBase.FaceTo(m_AttackObj.transform.position);
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>The skill for this attack: a monster also takes a place around its target.</summary>
        public int ChooseSkill()
        {
            if (m_AttackObj != null)
            {
                m_actorBase.FaceTo(m_AttackObj.transform.position);
                if (m_actorBase.actorType == ActorType.AT_MONSTER || m_actorBase.actorType == ActorType.AT_BOSS)
                {
                    CoreEntry.gNavManger.AddNavMonster(m_actorObject);
                }
            }
            return ChooseSkillOld();
        }

        /// <summary>A special skill out of cooldown, each tried by its configured chance, else a normal attack.</summary>
        public int ChooseSkillOld()
        {
            Configs.CreatureDesc info = m_actorBase.actorCreatureInfo;
            for (int i = 0; i < info.SpecialSkillNum && i < info.SpecialSkillDescSkillID.Length; i++)
            {
                int nSkillID = info.SpecialSkillDescSkillID[i];
                if (nSkillID == 0 || m_actorBase.IsInCoolDownTime(nSkillID))
                {
                    continue;
                }
                if (info.SpecialSkillDescRatio[i] >= Random.Range(1, 100))
                {
                    return nSkillID;
                }
            }
            return NormalAttackSkill();
        }

        /// <summary>Normal attacks only in the first 5 seconds of the battle, then as ChooseSkillOld.</summary>
        public int BossChooseSkill()
        {
            float battletime = BattleBeginTimeIsValid() ? Time.time - m_fBattleBeginTime : -1f;
            if (battletime >= 0f && battletime <= 5f)
            {
                return NormalAttackSkill();
            }
            return ChooseSkillOld();
        }

        /// <summary>The first special skill the player can use now, else a normal attack.</summary>
        public int PlayerChooseSkill()
        {
            Configs.CreatureDesc info = m_actorBase.actorCreatureInfo;
            for (int i = 0; i < info.SpecialSkillDescSkillID.Length; i++)
            {
                int nSkillID = info.SpecialSkillDescSkillID[i];
                if (nSkillID != 0 && m_actorBase.CanUseSkill(nSkillID))
                {
                    return nSkillID;
                }
            }
            return NormalAttackSkill();
        }

        /// <summary>The skill that the actor's AI event triggers pick, when there are any and it is out of cooldown; else ChooseSkill.</summary>
        public int ChooseSkillWithEvent()
        {
            if (m_AIEventSkill != null)
            {
                m_AIEventSkill.ChooseSkill();
                int nSkillID = m_AIEventSkill.nSkillID;
                if (nSkillID > 0 && !m_actorBase.IsInCoolDownTime(nSkillID))
                {
                    if (m_AttackObj != null)
                    {
                        m_actorBase.FaceTo(m_AttackObj.transform.position);
                    }
                    return nSkillID;
                }
            }
            return ChooseSkill();
        }

        private int NormalAttackSkill()
        {
            Configs.CreatureDesc info = m_actorBase.actorCreatureInfo;
            int nSkillID = Random.Range(0, 2) == 0 ? info.normalAttID1 : info.normalAttID2;
            return nSkillID != 0 ? nSkillID : info.normalAttID1;
        }

        /// <summary>Milliseconds until the skill's cooldown is over; 0 when it is ready.</summary>
        public float QuerySkillCDOverTime(int nSkillID)
        {
            if (!m_actorBase.IsInCoolDownTime(nSkillID))
            {
                return 0f;
            }
            int iCDTime = m_actorBase.GetSkillCDTime(m_actorBase.GetCurSkillDesc(nSkillID));
            return Mathf.Max(0f, iCDTime - (Time.time - m_actorBase.GetSkillCDBegin(nSkillID)) * 1000f);
        }

        /// <summary>Moves to a place around the target from which the skill reaches it; running until there.</summary>
        public behaviac.EBTStatus RunToAttackPos(int nSkillID)
        {
            if (m_AttackObj == null || m_AttackObj.actorBase.IsDeath())
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            float fAttackDist = m_actorBase.GetSkillAttackDist(nSkillID, m_AttackObj.actorBase);
            if (Vector3.Distance(m_transform.position, m_AttackObj.actorBase.transform.position) < fAttackDist)
            {
                return behaviac.EBTStatus.BT_SUCCESS;
            }
            Vector3 pos;
            if (m_actorBase.NavIndex == -1)
            {
                pos = CoreEntry.gNavManger.GetMonsterPos(m_actorObject, fAttackDist);
            }
            else
            {
                pos = m_AttackObj.actorBase.GetCurNavPos(m_actorBase.NavIndex, fAttackDist);
            }
            return MoveTo(pos);
        }

        /// <summary>A player runs straight at its target until the skill reaches it.</summary>
        public behaviac.EBTStatus PlayerRunToAttackPos(int nSkillID)
        {
            if (m_AttackObj == null || m_AttackObj.actorBase.IsDeath())
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            float fAttackDist = m_actorBase.GetSkillAttackDist(nSkillID, m_AttackObj.actorBase);
            if (Vector3.Distance(m_transform.position, m_AttackObj.actorBase.transform.position) < fAttackDist)
            {
                return behaviac.EBTStatus.BT_SUCCESS;
            }
            return MoveTo(m_AttackObj.actorBase.transform.position);
        }

        /// <summary>
        /// A ranged actor backs off while its target is nearer than half the skill's reach; succeeds
        /// in a good place, fails when the target is out of reach (the tree then closes in).
        /// The tree passes its par_fleeCount, which nothing sets.
        /// </summary>
        public behaviac.EBTStatus ResetAttackPos(int nSkillID, int nFleeCount)
        {
            if (m_AttackObj == null || m_AttackObj.actorBase.IsDeath())
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            float fAttackDist = m_actorBase.GetSkillAttackDist(nSkillID, m_AttackObj.actorBase);
            Vector3 aimPos = m_AttackObj.actorBase.transform.position;
            float fDistance = Vector3.Distance(m_transform.position, aimPos);
            if (fDistance >= fAttackDist)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            if (fDistance >= fAttackDist * 0.5f)
            {
                return behaviac.EBTStatus.BT_SUCCESS;
            }
            return MoveTo(AwayFrom(aimPos, fAttackDist * 0.75f - fDistance));
        }

        /// <summary>Starts casting the skill at the target; fails when the skill is cooling down or the actor cannot attack now.</summary>
        public behaviac.EBTStatus CastSkill(int nSkillID)
        {
            if (nSkillID <= 0 || m_actorBase.IsInCoolDownTime(nSkillID))
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            if (m_AttackObj != null)
            {
                m_actorBase.FaceTo(m_AttackObj.transform.position);
            }
            StateParameter param = new StateParameter();
            param.state = ACTOR_STATE.AS_ATTACK;
            param.skillID = nSkillID;
            if (!m_actorBase.RequestChangeState(param))
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            m_movePos = Vector3.zero;
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>The cast is over once the actor has left its attack state.</summary>
        public bool IsCastSkillOver(int nSkillID)
        {
            return m_actorBase.curActorState != ACTOR_STATE.AS_ATTACK;
        }

        /// <summary>Stops a run and stands.</summary>
        public behaviac.EBTStatus Stand()
        {
            if (m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
            {
                StateParameter param = new StateParameter();
                param.state = ACTOR_STATE.AS_STAND;
                m_actorBase.RequestChangeState(param);
            }
            m_movePos = Vector3.zero;
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>An NPC with nothing to fight keeps near the main player: a step towards it, or failure when close.</summary>
        public behaviac.EBTStatus NPCAutoMove()
        {
            return FollowMainPlayer();
        }

        /// <summary>A team member keeps near the main player: a step towards it, or failure when close (or when it is the main player).</summary>
        public behaviac.EBTStatus FollowPlayer()
        {
            return FollowMainPlayer();
        }

        /// <summary>An actor out of fight walks towards the nearest enemy on the map: a step, or failure when none is left.</summary>
        public behaviac.EBTStatus NPCMoveToPos()
        {
            return StepTowardsEnemy(ActorType.AT_NONE);
        }

        /// <summary>The auto-fighting player walks towards the nearest enemy on the map: a step, or failure when none is left.</summary>
        public behaviac.EBTStatus PlayerAutoMove()
        {
            return StepTowardsEnemy(ActorType.AT_MONSTER);
        }

        /// <summary>The player goes for its target only where it can get to it.</summary>
        public behaviac.EBTStatus PlayerGoToPos()
        {
            if (m_AttackObj == null || !m_actorObject.CanArrived(m_AttackObj.transform.position))
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// Runs out of the reach of a hostile boss that is casting near it: running until away,
        /// then success (the tree stands); failure when no boss threatens it.
        /// </summary>
        public behaviac.EBTStatus EscapeBoss()
        {
            for (int i = 0; i < m_gameMgr.ActorBaseList.Count; i++)
            {
                ActorBase boss = m_gameMgr.ActorBaseList[i];
                if (boss == null || boss.actorType != ActorType.AT_BOSS || boss.IsDeath() || boss.curActorState != ACTOR_STATE.AS_ATTACK)
                {
                    continue;
                }
                float fDistance = Vector3.Distance(m_transform.position, boss.transform.position);
                if (fDistance < EscapeDist)
                {
                    return MoveTo(AwayFrom(boss.transform.position, EscapeDist - fDistance));
                }
            }
            return behaviac.EBTStatus.BT_FAILURE;
        }

        /// <summary>Steps out of the view of a hostile tower; failure when no tower sees it.</summary>
        public behaviac.EBTStatus EscapeTower()
        {
            for (int i = 0; i < m_gameMgr.ActorBaseList.Count; i++)
            {
                ActorBase tower = m_gameMgr.ActorBaseList[i];
                if (tower == null || !tower.m_bIsTower || tower.IsDeath() || !m_actorBase.IsAimActorType(tower))
                {
                    continue;
                }
                float fView = tower.actorCreatureInfo.viewDist;
                float fDistance = Vector3.Distance(m_transform.position, tower.transform.position);
                if (fDistance < fView)
                {
                    MoveTo(AwayFrom(tower.transform.position, fView - fDistance + 0.5f));
                    return behaviac.EBTStatus.BT_SUCCESS;
                }
            }
            return behaviac.EBTStatus.BT_FAILURE;
        }

        /// <summary>Below 30% of its hp the actor gives up the fight and heads home (HomeReset).</summary>
        public behaviac.EBTStatus EscapeAttack()
        {
            if (!m_bGoHome && m_actorBase.maxHp > 0 && (float)m_actorBase.curHp / m_actorBase.maxHp < 0.3f)
            {
                m_bGoHome = true;
            }
            return m_bGoHome ? behaviac.EBTStatus.BT_SUCCESS : behaviac.EBTStatus.BT_FAILURE;
        }

        /// <summary>While heading home: running until back where it started, then success and the trip is over.</summary>
        public behaviac.EBTStatus HomeReset()
        {
            if (!m_bGoHome)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            behaviac.EBTStatus status = MoveTo(m_vHomePos);
            if (status == behaviac.EBTStatus.BT_SUCCESS)
            {
                m_bGoHome = false;
                m_AttackObj = null;
            }
            return status;
        }

        /// <summary>
        /// Below half its hp a fleeing boss runs from its attacker (and, fleeing, takes no new
        /// hate target): a step away, or failure while it still fights.
        /// </summary>
        public behaviac.EBTStatus BossFleeMove()
        {
            if (!m_actorBase.m_bFlee)
            {
                if (m_actorBase.maxHp <= 0 || (float)m_actorBase.curHp / m_actorBase.maxHp >= 0.5f)
                {
                    return behaviac.EBTStatus.BT_FAILURE;
                }
                m_actorBase.m_bFlee = true;
            }
            IActorObject threat = m_actorBase.GetAttackObj(false);
            if (threat == null)
            {
                threat = FindNearest(ActorType.AT_NONE, m_actorBase.actorCreatureInfo.viewDist);
            }
            if (threat == null)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            MoveTo(AwayFrom(threat.transform.position, EscapeDist));
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>
        /// The nearest live enemy nearer than fMaxDist that can be attacked (not AT_NON_ATTACK, such as the siege's camps).
        /// The trees' kinds name whom the tree fights, not a filter: the player tree's AT_MONSTER also takes the bosses and
        /// the challenged heroes (the arena's auto fight, ChallengeStart), the PVP tree's AT_PVP_PLAYER the role's heroes.
        /// </summary>
        private IActorObject FindNearest(ActorType aimActorType, float fMaxDist)
        {
            IActorObject nearest = null;
            float fNearest = fMaxDist;
            GameObject[] actorList = m_gameMgr.actorGameObjectList;
            for (int i = 0; i < actorList.Length; i++)
            {
                if (actorList[i] == null || actorList[i] == gameObject)
                {
                    continue;
                }
                IActorObject actorObject = actorList[i].GetComponent<IActorObject>();
                if (actorObject == null || actorObject.actorBase == null || actorObject.actorBase.IsDeath())
                {
                    continue;
                }
                bool bAim = m_actorBase.IsAimActorType(actorObject.actorBase) && actorObject.actorBase.actorType != ActorType.AT_NON_ATTACK;
                float fDistance = Vector3.Distance(m_transform.position, actorList[i].transform.position);
                if (bAim && fDistance < fNearest)
                {
                    fNearest = fDistance;
                    nearest = actorObject;
                }
            }
            return nearest;
        }

        private behaviac.EBTStatus FollowMainPlayer()
        {
            GameObject mainPlayer = CoreEntry.gTeamMgr.MainPlayer;
            if (mainPlayer == null || mainPlayer == gameObject)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            Vector3 playerPos = mainPlayer.transform.position;
            float fDistance = Vector3.Distance(m_transform.position, playerPos);
            if (fDistance <= FollowDist)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            MoveTo(playerPos + (m_transform.position - playerPos).normalized * FollowDist);
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        private behaviac.EBTStatus StepTowardsEnemy(ActorType aimActorType)
        {
            IActorObject enemy = FindNearest(aimActorType, float.MaxValue);
            if (enemy == null)
            {
                return behaviac.EBTStatus.BT_FAILURE;
            }
            MoveTo(enemy.transform.position);
            return behaviac.EBTStatus.BT_SUCCESS;
        }

        /// <summary>A point fDist further from pos than this actor, on the line through both.</summary>
        private Vector3 AwayFrom(Vector3 pos, float fDist)
        {
            Vector3 dir = m_transform.position - pos;
            dir.y = 0f;
            if (dir == Vector3.zero)
            {
                dir = -m_transform.forward;
            }
            return m_transform.position + dir.normalized * fDist;
        }

        /// <summary>
        /// Orders a run to pos, once: running while the order is carried out, success once there
        /// (or once the actor stands after it).
        /// </summary>
        private behaviac.EBTStatus MoveTo(Vector3 pos)
        {
            if (Vector3.Distance(m_transform.position, pos) < 0.1f)
            {
                return behaviac.EBTStatus.BT_SUCCESS;
            }
            if (m_movePos.Equals(pos) && m_actorBase.curActorState == ACTOR_STATE.AS_RUN)
            {
                return behaviac.EBTStatus.BT_RUNNING;
            }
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
