using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// The fighting part of an actor, beside its body (IActorObject) on the same object: its
    /// kind and team, its hp (from the card attributes), its state (stand, run, attack, behit,
    /// dizzy, limit, fear, death ...) changed through RequestChangeState, its skills with their
    /// cooldowns (a cast makes a SkillBase), the buffs on it, and its hate list (AIInfo) that
    /// the agents read for their targets. Its death raises the death events of its kind and,
    /// through the game manager, the end of the wave. A local player's runs (GE_PLAYER_MOVE_BEGIN/STOP)
    /// and casts (the current online mode's AttackStateEnter) are what an online mode sends of it.
    /// </summary>
    public class ActorBase : MonoBehaviour
    {
        public ActorType m_actorType = ActorType.AT_NONE;
        /// <summary>The side the actor fights for: heroes 1, monsters 3 (a tower its camp, from its model); actors of the same side do not fight.</summary>
        public int m_TeamType;
        public int entityid;
        public int m_resID;
        public Transform m_transform;
        public IActorObject mainActorObject;
        public AIInfo m_AiInfo = new AIInfo();
        /// <summary>The last actor that hit this one (its killer once dead).</summary>
        public GameObject hitActorObject;
        public float SoundVolume = 1f;
        /// <summary>The place around its target the actor has taken (AIInfo); -1 for none.</summary>
        public int NavIndex = -1;
        public bool m_bFlee;
        public bool m_bIsTower;
        public bool m_bSummonMonster;
        /// <summary>While set, hits do not throw the actor out of what it does.</summary>
        public bool IsProtectedBeforeSkillWhenBeHit;
        /// <summary>A second hp bar (a shield) on top of curHp.</summary>
        public int secondHP;
        public float DamageScaleOfHitMaleScale = 1f;
        public float DamageScaleOfHitFemaleScale = 1f;
        public float DamageScaleOfBeHitByMale = 1f;
        public float DamageScaleOfBeHitByFemale = 1f;

        private CreatureDesc m_creatureDesc;
        private CreatureDisplayDesc m_creatureDisplayDesc;
        private int m_curHp;
        private ACTOR_STATE m_curState = ACTOR_STATE.AS_NONE;
        // When the timed state (behit, dizzy, limit, fear) ends; below 0 for none.
        private float m_fStateEndTime = -1f;
        private Vector3 m_vMoveTarget;
        private float m_fMoveSpeed;
        private int m_iLimitState;
        private bool m_bQiJue;
        private bool m_bEndure;
        private bool m_bStealth;
        private SkillBase m_curSkill;
        private float m_fRecoverEndTime = -1f;
        private float m_fRecoverPerSecond;
        private float m_fRecoverCarry;
        private Dictionary<int, float> m_skillCDBegin = new Dictionary<int, float>();
        private List<Buff> m_buffList = new List<Buff>();
        private List<ServerComparsion> m_comparsionList = new List<ServerComparsion>();

        private const float BehitTime = 0.2f;
        private const int MaxComparsionCount = 10;

        public ActorType actorType
        {
            get { return m_actorType; }
            set { m_actorType = value; }
        }

        public int TeamType
        {
            get { return m_TeamType; }
            set { m_TeamType = value; }
        }

        public int resid
        {
            get { return m_resID; }
        }

        public CreatureDesc actorCreatureInfo
        {
            get { return m_creatureDesc; }
        }

        public CreatureDisplayDesc actorCreatureDisplayDesc
        {
            get { return m_creatureDisplayDesc; }
        }

        /// <summary>The body's card attributes (a mode gives a hero the server's attributes through it).</summary>
        public BaseAttr CardAttr
        {
            get { return mainActorObject != null ? mainActorObject.CardAttr : null; }
            set
            {
                if (mainActorObject != null)
                {
                    mainActorObject.CardAttr = value;
                }
            }
        }

        public int curHp
        {
            get { return m_curHp; }
            set { m_curHp = Mathf.Max(0, value); }
        }

        public int maxHp
        {
            get { return CardAttr != null ? CardAttr.MaxHP : 0; }
        }

        public ACTOR_STATE curActorState
        {
            get { return m_curState; }
        }

        public EventMgr gEventMgr
        {
            get { return CoreEntry.gEventMgr; }
        }

        public HealthBase HealthFrame
        {
            get { return GetComponent<HealthBase>(); }
        }

        /// <summary>Stunned, frightened, or held where it stands: the actor's will does not count now.</summary>
        public bool IsNonControl
        {
            get
            {
                return m_curState == ACTOR_STATE.AS_DIZZY || m_curState == ACTOR_STATE.AS_FEAR
                    || m_curState == ACTOR_STATE.AS_STONE || m_curState == ACTOR_STATE.AS_SHEEP
                    || (m_curState == ACTOR_STATE.AS_LIMIT && (m_iLimitState & (2 | 16 | 64)) != 0);
            }
        }

        #region 初始化
        /// <summary>Sets the actor up for creature resID as entity entityID, at full hp and standing.</summary>
        public void Init(IActorObject actorObject, int resID, int entityID, string strEnterAction, bool isNpc)
        {
            mainActorObject = actorObject;
            m_transform = transform;
            m_resID = resID;
            entityid = entityID;
            m_creatureDesc = CsvLoader.GetRecordCreatureDesc(resID);
            m_creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(resID);
            m_actorType = actorObject.GetActorType(isNpc);
            // A tower fights for the camp its model gives it (a moba's, which MobaBaseMgr matches with the towers' appear messages).
            MonsterObject monster = actorObject as MonsterObject;
            if (monster == null || !monster.m_bIsTower)
            {
                m_TeamType = SkillTargetSelector.IsPlayer(this) ? 1 : 3;
            }
            m_curHp = maxHp;
            m_skillCDBegin.Clear();
            ClearBuff();
            m_AiInfo = new AIInfo();
            m_AiInfo.Init(gameObject);
            NavIndex = -1;
            m_bFlee = false;
            hitActorObject = null;
            m_curState = ACTOR_STATE.AS_NONE;
            ChangeState(ACTOR_STATE.AS_STAND);
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            if (mgr != null)
            {
                mgr.OnPostActorBaseInit(this);
            }
        }

        /// <summary>The skills of a creature are loaded with their tables; nothing more to load ahead.</summary>
        public static void PreloadSkill(int resID)
        {
            CreatureDesc desc = CsvLoader.GetRecordCreatureDesc(resID);
            if (desc == null)
            {
                return;
            }
            CsvLoader.GetRecordSkillDesc(desc.normalAttID1);
        }

        /// <summary>The objects all actors share (hit effects ...) are blank placeholders; nothing to load ahead.</summary>
        public void PreloadCommonObj()
        {
        }

        public GameObject GetOwnObject()
        {
            return gameObject;
        }
        #endregion

        #region 类型
        public bool IsDeath()
        {
            return m_curState == ACTOR_STATE.AS_DEATH;
        }

        public bool IsLocalPlayer()
        {
            return m_actorType == ActorType.AT_LOCAL_PLAYER;
        }

        public bool IsMainPlayer()
        {
            return TeamMgr.IsMainPlayer(gameObject);
        }

        /// <summary>Whether this actor fights the other: an actor of another side.</summary>
        public bool IsAimActorType(ActorBase other)
        {
            return other != null && other != this && other.m_TeamType != m_TeamType;
        }

        /// <summary>Hidden (a stealth buff) from the enemies that look for it.</summary>
        public bool IsInStealthState(ActorBase viewer)
        {
            return m_bStealth && (viewer == null || viewer.IsAimActorType(this));
        }

        /// <summary>In the super armour of a skill that uses it: it cannot be moved by hits.</summary>
        public bool IsActorEndure()
        {
            return m_bEndure;
        }

        public bool IsHitDownState()
        {
            return m_curState == ACTOR_STATE.AS_BEHIT && m_fStateEndTime - Time.time > BehitTime;
        }
        #endregion

        #region 状态
        /// <summary>Whether the actor may take the state now (it is alive, and no control holds it against it).</summary>
        public bool CanChangeState(StateParameter param)
        {
            if (IsDeath())
            {
                return false;
            }
            switch (param.state)
            {
                case ACTOR_STATE.AS_DEATH:
                    return true;
                case ACTOR_STATE.AS_ATTACK:
                    return !IsNonControl && (m_curState != ACTOR_STATE.AS_ATTACK || m_curSkill == null)
                        && (m_iLimitState & 8) == 0 && CanUseSkill(param.skillID);
                case ACTOR_STATE.AS_RUN:
                    return !IsNonControl && m_curState != ACTOR_STATE.AS_ATTACK && m_curState != ACTOR_STATE.AS_BEHIT && (m_iLimitState & 4) == 0;
                case ACTOR_STATE.AS_STAND:
                    return !IsNonControl;
                default:
                    return true;
            }
        }

        /// <summary>Changes state when the actor may (CanChangeState): an attack casts its skill, a death kills it.</summary>
        public bool RequestChangeState(StateParameter param)
        {
            if (!CanChangeState(param))
            {
                return false;
            }
            switch (param.state)
            {
                case ACTOR_STATE.AS_ATTACK:
                    return CastSkill(param.skillID);
                case ACTOR_STATE.AS_DEATH:
                    Die(param.hitActor);
                    return true;
                case ACTOR_STATE.AS_RUN:
                    if (m_fMoveSpeed <= 0)
                    {
                        m_fMoveSpeed = mainActorObject.GetSpeed();
                        m_vMoveTarget = m_transform.position + m_transform.forward * m_fMoveSpeed;
                    }
                    ChangeState(ACTOR_STATE.AS_RUN);
                    return true;
                default:
                    ChangeState(param.state);
                    return true;
            }
        }

        /// <summary>Sets the state as it is, with no check; standing ends a run and a timed state.</summary>
        public void ChangeState(ACTOR_STATE state)
        {
            if (m_curState == ACTOR_STATE.AS_RUN && state != ACTOR_STATE.AS_RUN)
            {
                RaisePlayerMove(GameEvent.GE_PLAYER_MOVE_STOP);
            }
            if (state != ACTOR_STATE.AS_RUN)
            {
                m_fMoveSpeed = 0f;
            }
            if (state == ACTOR_STATE.AS_STAND)
            {
                m_fStateEndTime = -1f;
                m_bEndure = false;
            }
            m_curState = state;
        }

        private void EnterTimedState(ACTOR_STATE state, float keepTime)
        {
            if (m_curState == ACTOR_STATE.AS_ATTACK)
            {
                EndSkill();
            }
            ChangeState(state);
            m_fStateEndTime = Time.time + Mathf.Max(0f, keepTime);
        }

        public void OnEnterDizzy(DizzyParam param)
        {
            if (!IsDeath())
            {
                EnterTimedState(ACTOR_STATE.AS_DIZZY, param.keepTime);
            }
        }

        public void OnEnterFear(FearParam param)
        {
            if (!IsDeath() && param.iState != 0)
            {
                EnterTimedState(ACTOR_STATE.AS_FEAR, param.keepTime);
                Vector2 dir = Random.insideUnitCircle.normalized;
                m_vMoveTarget = m_transform.position + new Vector3(dir.x, 0, dir.y) * 3f;
                m_fMoveSpeed = mainActorObject.GetSpeed() * 0.5f;
            }
        }

        /// <summary>A restriction of the LimitControlEffect bits; a state of 0 lifts it.</summary>
        public void OnEnterLimit(LimitParam param)
        {
            if (IsDeath())
            {
                return;
            }
            m_iLimitState = param.iState;
            if (param.iState == 0)
            {
                if (m_curState == ACTOR_STATE.AS_LIMIT)
                {
                    ChangeState(ACTOR_STATE.AS_STAND);
                }
                return;
            }
            if (param.bStopActor || (param.iState & 4) != 0)
            {
                EnterTimedState(ACTOR_STATE.AS_LIMIT, param.keepTime);
            }
        }

        public void PlayAction(string actionName, bool bForce = false, string nextAction = null)
        {
            Animation anim = GetComponent<Animation>();
            if (anim != null && !string.IsNullOrEmpty(actionName))
            {
                anim.CrossFade(actionName, 0.1f);
            }
        }

        /// <summary>Plays the sound at path (a voice) on the actor, at its volume; none for no path.</summary>
        public void PlaySound2(string path)
        {
            AudioClip clip = string.IsNullOrEmpty(path) ? null : CoreEntry.gResLoader.LoadResource(path) as AudioClip;
            if (clip == null)
            {
                return;
            }
            AudioSource source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
            source.volume = SoundVolume;
            source.clip = clip;
            source.Play();
        }

        /// <summary>The model's materials as they were before a material buff; the placeholder models have none to restore.</summary>
        public void RecoverShader()
        {
        }

        public void FaceTo(Vector3 pos)
        {
            Vector3 dir = pos - m_transform.position;
            dir.y = 0;
            if (dir.sqrMagnitude > 0.0001f)
            {
                m_transform.rotation = Quaternion.LookRotation(dir);
            }
        }

        /// <summary>Runs to pos at fSpeed units a second; false when it may not run now.</summary>
        public bool MoveTo(Vector3 pos, float fSpeed)
        {
            StateParameter param = new StateParameter();
            param.state = ACTOR_STATE.AS_RUN;
            if (!CanChangeState(param))
            {
                return false;
            }
            bool begin = m_curState != ACTOR_STATE.AS_RUN || m_vMoveTarget != pos;
            m_vMoveTarget = pos;
            m_fMoveSpeed = fSpeed;
            FaceTo(pos);
            ChangeState(ACTOR_STATE.AS_RUN);
            if (begin)
            {
                RaisePlayerMove(GameEvent.GE_PLAYER_MOVE_BEGIN);
            }
            return true;
        }

        /// <summary>
        /// A local player's run begun (a new destination) or ended: GE_PLAYER_MOVE_BEGIN/STOP with the object and the move
        /// (place, facing, destination on the ground's x/z), which the online modes send to the server (OnlineGameMgr.PlayerBeginToMove/PlayerEndMoving).
        /// </summary>
        private void RaisePlayerMove(GameEvent ge)
        {
            if (!IsLocalPlayer() || CoreEntry.gEventMgr == null)
            {
                return;
            }
            MsgData_sEntityMove move = new MsgData_sEntityMove();
            move.posx = m_transform.position.x;
            move.posy = m_transform.position.z;
            move.dir = m_transform.eulerAngles.y;
            move.destx = m_vMoveTarget.x;
            move.desty = m_vMoveTarget.z;
            EventParameter param = new EventParameter();
            param.goParameter = gameObject;
            param.msgParameter = move;
            CoreEntry.gEventMgr.TriggerEvent(ge, param);
        }

        public void StopMove(bool bStand)
        {
            if (m_curState == ACTOR_STATE.AS_RUN)
            {
                ChangeState(bStand ? ACTOR_STATE.AS_STAND : m_curState);
            }
            m_fMoveSpeed = 0f;
        }

        void Update()
        {
            if (IsDeath())
            {
                return;
            }
            float dt = Time.deltaTime;
            UpdateBuff(dt);
            UpdateRecover();
            if (m_fStateEndTime >= 0 && Time.time >= m_fStateEndTime)
            {
                m_iLimitState = m_curState == ACTOR_STATE.AS_LIMIT ? 0 : m_iLimitState;
                ChangeState(ACTOR_STATE.AS_STAND);
            }
            if ((m_curState == ACTOR_STATE.AS_RUN || m_curState == ACTOR_STATE.AS_FEAR) && m_fMoveSpeed > 0)
            {
                Vector3 pos = Vector3.MoveTowards(m_transform.position, m_vMoveTarget, m_fMoveSpeed * dt);
                m_transform.position = pos;
                if ((pos - m_vMoveTarget).sqrMagnitude < 0.0001f)
                {
                    m_fMoveSpeed = 0f;
                    if (m_curState == ACTOR_STATE.AS_RUN)
                    {
                        ChangeState(ACTOR_STATE.AS_STAND);
                    }
                }
            }
        }
        #endregion

        #region 技能
        public SkillDesc GetCurSkillDesc(int skillID)
        {
            return skillID > 0 ? CsvLoader.GetRecordSkillDesc(skillID) : null;
        }

        /// <summary>The skills the actor has: its creature's attacks and special skills, and its card's big and gift skills.</summary>
        public bool IsHadLearnSkill(int skillID)
        {
            if (skillID <= 0)
            {
                return false;
            }
            if (m_creatureDesc != null)
            {
                if (skillID == m_creatureDesc.normalAttID1 || skillID == m_creatureDesc.normalAttID2
                    || skillID == m_creatureDesc.normalAttID3 || skillID == m_creatureDesc.normalAttID4)
                {
                    return true;
                }
                if (System.Array.IndexOf(m_creatureDesc.SpecialSkillDescSkillID, skillID) >= 0)
                {
                    return true;
                }
            }
            BaseAttr attr = CardAttr;
            return attr != null && (System.Array.IndexOf(attr.BigSkillIdArray, skillID) >= 0 || System.Array.IndexOf(attr.GiftsSkillIdArray, skillID) >= 0);
        }

        /// <summary>The cooldown of a skill in milliseconds.</summary>
        public int GetSkillCDTime(SkillDesc desc)
        {
            return desc != null ? desc.CD : 0;
        }

        /// <summary>Time.time of the last cast of the skill; 0 when it was never cast.</summary>
        public float GetSkillCDBegin(int skillID)
        {
            float begin;
            return m_skillCDBegin.TryGetValue(skillID, out begin) ? begin : 0f;
        }

        public bool IsInCoolDownTime(int skillID)
        {
            float begin;
            if (!m_skillCDBegin.TryGetValue(skillID, out begin))
            {
                return false;
            }
            return (Time.time - begin) * 1000f < GetSkillCDTime(GetCurSkillDesc(skillID));
        }

        /// <summary>The skill's cooldown starts now.</summary>
        public void SetCoolDownTime(int skillID)
        {
            m_skillCDBegin[skillID] = Time.time;
        }

        public bool CanUseSkill(int skillID)
        {
            if (IsDeath() || GetCurSkillDesc(skillID) == null || IsInCoolDownTime(skillID))
            {
                return false;
            }
            // A silence (every skill) leaves the normal attacks.
            if ((m_iLimitState & 32) != 0 && m_creatureDesc != null && skillID != m_creatureDesc.normalAttID1 && skillID != m_creatureDesc.normalAttID2)
            {
                return false;
            }
            return true;
        }

        /// <summary>How near the skill must be to reach target: its attack distance and the target's size.</summary>
        public float GetSkillAttackDist(int skillID, ActorBase target)
        {
            SkillDesc desc = GetCurSkillDesc(skillID);
            float dist = desc != null && desc.attackdistance > 0 ? desc.attackdistance : 2f;
            if (target != null && target.mainActorObject != null)
            {
                dist += target.mainActorObject.GetColliderRadius();
            }
            return dist;
        }

        /// <summary>Starts the skill: the attack state, its cooldown, and a SkillBase that plays it.</summary>
        private bool CastSkill(int skillID)
        {
            SkillDesc desc = GetCurSkillDesc(skillID);
            if (desc == null)
            {
                return false;
            }
            StopMove(false);
            ChangeState(ACTOR_STATE.AS_ATTACK);
            m_fStateEndTime = -1f;
            m_bEndure = desc.isUseEndure != 0;
            SetCoolDownTime(skillID);
            GameObject skillObj = null;
            SkillClassDisplayDesc display = CoreEntry.gGameDBMgr != null ? CoreEntry.gGameDBMgr.GetSkillClassDisplayDesc(desc.skillDisplayID) : null;
            if (display != null && !string.IsNullOrEmpty(display.prefabPath) && CoreEntry.gGameObjPoolMgr != null)
            {
                skillObj = CoreEntry.gGameObjPoolMgr.InstantiateSkillBase(display.prefabPath);
            }
            if (skillObj == null)
            {
                skillObj = new GameObject("Skill" + skillID);
            }
            SkillBase skill = skillObj.GetComponent<SkillBase>();
            if (skill == null)
            {
                skill = skillObj.AddComponent<SkillBase>();
            }
            m_curSkill = skill;
            PlayAction(desc.attackAction, true);
            skill.Init(gameObject, skillID, false);
            OnlineGameMgr online = CoreEntry.GetCurrentOnlineGameMgr();
            if (online != null)
            {
                online.AttackStateEnter(mainActorObject, skillID);
            }
            return true;
        }

        /// <summary>Called by a cast's SkillBase when it is over: the actor stands again.</summary>
        public void OnSkillOver(SkillBase skill)
        {
            if (m_curSkill != skill)
            {
                return;
            }
            EndSkill();
            if (m_curState == ACTOR_STATE.AS_ATTACK)
            {
                ChangeState(ACTOR_STATE.AS_STAND);
            }
        }

        private void EndSkill()
        {
            m_curSkill = null;
            m_bEndure = false;
        }

        /// <summary>The skill button (GE_NOTIFY_CAST_SKILL): the actor turns to its target and casts.</summary>
        public void OnRunToAttack(int skillID)
        {
            IActorObject target = GetAttackObj();
            if (target != null)
            {
                FaceTo(target.transform.position);
            }
            StateParameter param = new StateParameter();
            param.state = ACTOR_STATE.AS_ATTACK;
            param.skillID = skillID;
            RequestChangeState(param);
        }

        /// <summary>A cast the server reports (online modes): played as it comes, whatever the actor does.</summary>
        public void OnCastSkill(int skillID)
        {
            if (IsDeath() || GetCurSkillDesc(skillID) == null)
            {
                return;
            }
            CastSkill(skillID);
        }

        /// <summary>Casts the skill whether the actor has it or not (a summon from the fight screen).</summary>
        public void CastAnySkill(int skillID)
        {
            StateParameter param = new StateParameter();
            param.state = ACTOR_STATE.AS_ATTACK;
            param.skillID = skillID;
            if (CanChangeState(param))
            {
                CastSkill(skillID);
            }
        }

        /// <summary>The range of a skill is drawn under the caster while the button is held; placeholders draw nothing.</summary>
        public void OnShowSkillScope(int skillID)
        {
        }

        public void OnHideSkillScope(int skillID)
        {
        }

        /// <summary>The qi state (QiJueZhi) is on while its buff is.</summary>
        public void SetQiJue(bool bOn)
        {
            m_bQiJue = bOn;
        }
        #endregion

        #region 仇恨
        public IActorObject GetAttackObj(bool bChangeTarget = false)
        {
            return m_AiInfo.GetHateActor(bChangeTarget);
        }

        public void AddAttackActor(int nEntityID)
        {
            m_AiInfo.AddHateActor(nEntityID);
        }

        public void RemoveAttackObj(int nEntityID)
        {
            m_AiInfo.RemoveAttackObj(nEntityID);
        }

        /// <summary>The attacker becomes the actor's target, where the game mode lets it.</summary>
        public void SetHateActor(IActorObject attackObj)
        {
            if (attackObj == null || attackObj.actorBase == null)
            {
                return;
            }
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            if (mgr != null && !mgr.CanSetAsHateActor(this, attackObj))
            {
                return;
            }
            m_AiInfo.AddHateActor(attackObj.actorBase.entityid);
            m_AiInfo.SetHateActor(attackObj);
        }

        public void ChangeHateValue(int nEntityID, int nValue)
        {
            m_AiInfo.ChangeHateValue(nEntityID, nValue);
        }

        public int InitNavPos(Vector3 vCurPos, float fDist)
        {
            return m_AiInfo.InitNav(vCurPos, fDist);
        }

        public Vector3 GetCurNavPos(int nIndex, float fDist)
        {
            return m_AiInfo.GetCurNavPos(nIndex, fDist);
        }
        #endregion

        #region 伤害
        /// <summary>A hit of a skill: the damage, and a short stagger unless the actor holds through hits.</summary>
        public void OnSkillBeHit(BehitParam behitParam)
        {
            if (IsDeath())
            {
                return;
            }
            bool bMainPlayer = behitParam.damgageInfo != null && behitParam.damgageInfo.attackActorBase != null && behitParam.damgageInfo.attackActorBase.IsMainPlayer();
            int skillID = behitParam.damgageInfo != null ? behitParam.damgageInfo.skillID : 0;
            OnDamage(behitParam.hp, skillID, bMainPlayer, behitParam);
            if (!IsDeath() && !m_bEndure && !IsProtectedBeforeSkillWhenBeHit
                && (m_curState == ACTOR_STATE.AS_STAND || m_curState == ACTOR_STATE.AS_RUN))
            {
                EnterTimedState(ACTOR_STATE.AS_BEHIT, BehitTime);
            }
        }

        /// <summary>Life drawn from a hit (negative hp: the actor gains it).</summary>
        public void DoSuck(BehitParam behitParam)
        {
            OnDamage(behitParam.hp, 0, false, behitParam);
        }

        /// <summary>Damage thrown back at the attacker.</summary>
        public void DoBonce(BehitParam behitParam)
        {
            OnDamage(behitParam.hp, 0, false, behitParam);
        }

        /// <summary>
        /// Takes hp (negative: gains it, up to the maximum); the shield (secondHP) takes damage
        /// first. The health bar follows, and at 0 hp the actor dies.
        /// </summary>
        public void OnDamage(int hp, int skillID, bool bIsMainPlayer, BehitParam behitParam)
        {
            if (IsDeath())
            {
                return;
            }
            ActorBase attacker = behitParam != null && behitParam.damgageInfo != null ? behitParam.damgageInfo.attackActorBase : null;
            if (attacker != null && attacker != this && hp > 0)
            {
                hitActorObject = attacker.gameObject;
            }
            int damage = hp;
            if (damage > 0 && secondHP > 0)
            {
                int absorbed = Mathf.Min(secondHP, damage);
                secondHP -= absorbed;
                damage -= absorbed;
            }
            m_curHp = Mathf.Clamp(m_curHp - damage, 0, Mathf.Max(maxHp, m_curHp));
            if (attacker != null && hp > 0)
            {
                ReportDamage(attacker, behitParam.damgageInfo.skillID, hp);
            }

            if (behitParam != null && attacker != null)
            {
                MonsterHeath monsterHeath = GetComponent<MonsterHeath>();
                if (monsterHeath != null)
                {
                    monsterHeath.Damage(hp, bIsMainPlayer, behitParam);
                }
                PlayerHeath playerHeath = GetComponent<PlayerHeath>();
                if (playerHeath != null)
                {
                    playerHeath.Damage(behitParam, bIsMainPlayer);
                }
            }

            if (m_curHp <= 0)
            {
                Die(hitActorObject);
            }
        }

        /// <summary>
        /// A hit told to the fight (GE_DAMAGE_CHANGE: the one hit and its object, the attacker and its object, the
        /// one hit's entity id, its hp left, the damage) and, when the role's own side struck, to the server's
        /// damage check (cDamageValidate), which keeps the blood of the bosses it holds.
        /// </summary>
        private void ReportDamage(ActorBase attacker, int skillID, int hp)
        {
            EventParameter hit = new EventParameter();
            hit.goParameter = gameObject;
            hit.goParameter1 = attacker.gameObject;
            hit.objParameter = this;
            hit.objParameter1 = attacker;
            hit.intParameter = entityid;
            hit.intParameter1 = m_curHp;
            hit.intParameter2 = hp;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_DAMAGE_CHANGE, hit);
            if (attacker.IsLocalPlayer() && CoreEntry.netMgr != null)
            {
                MsgData_damageValidateUnit unit = new MsgData_damageValidateUnit();
                unit.damage = hp;
                unit.skillid = skillID;
                unit.attacktype = (byte)attacker.m_actorType;
                unit.attackid = attacker.entityid;
                unit.behittype = (byte)m_actorType;
                unit.behitid = entityid;
                NetLogicGame.Instance.sendDamageValidate(new[] { unit });
            }
        }

        /// <summary>Heals, over keepTime seconds, the hp of the card's heal rate (a fraction of the maximum hp) a second.</summary>
        public void RecoverHealth(float keepTime)
        {
            BaseAttr attr = CardAttr;
            m_fRecoverPerSecond = attr != null ? Mathf.Max(0f, attr.Heal) * attr.MaxHP : 0f;
            m_fRecoverEndTime = Time.time + keepTime;
            m_fRecoverCarry = 0f;
        }

        public void ResetRecoverHealth()
        {
            m_fRecoverEndTime = -1f;
            m_fRecoverPerSecond = 0f;
            m_fRecoverCarry = 0f;
        }

        private void UpdateRecover()
        {
            if (m_fRecoverEndTime < 0)
            {
                return;
            }
            if (Time.time > m_fRecoverEndTime)
            {
                ResetRecoverHealth();
                return;
            }
            m_fRecoverCarry += m_fRecoverPerSecond * Time.deltaTime;
            int gain = (int)m_fRecoverCarry;
            if (gain > 0)
            {
                m_fRecoverCarry -= gain;
                m_curHp = Mathf.Min(maxHp, m_curHp + gain);
            }
        }

        /// <summary>
        /// The death: the state, the buffs that do not outlive it, the death event of its kind
        /// (the object, entity id and creature id in it), and then what the fight does with it
        /// (the team's death rule for a hero, the end of the wave for a monster).
        /// </summary>
        private void Die(GameObject killer)
        {
            if (IsDeath())
            {
                return;
            }
            m_curHp = 0;
            EndSkill();
            ChangeState(ACTOR_STATE.AS_DEATH);
            if (killer != null)
            {
                hitActorObject = killer;
            }
            for (int i = m_buffList.Count - 1; i >= 0; i--)
            {
                if (m_buffList[i].buffDesc.deathmove != 1)
                {
                    Buff buff = m_buffList[i];
                    m_buffList.RemoveAt(i);
                    buff.OnExit();
                }
            }
            DeathState deathState = GetComponent<DeathState>();
            if (deathState != null)
            {
                deathState.OnEnter(this);
            }
            else
            {
                PlayAction("die", true);
            }

            EventParameter param = new EventParameter();
            param.goParameter = gameObject;
            param.intParameter = entityid;
            param.intParameter1 = m_resID;
            param.objParameter = this;
            if (SkillTargetSelector.IsPlayer(this))
            {
                gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_DEATH, param);
                GameMgr mgr = CoreEntry.GetCurrentGameMgr();
                if (mgr != null)
                {
                    mgr.OnPlayerDeath(this);
                }
                if (CoreEntry.gTeamMgr != null && CoreEntry.gTeamMgr.InTeam(gameObject))
                {
                    CoreEntry.gTeamMgr.onPlayerDeath(this);
                }
                else if (CoreEntry.gChallengeTeamMgr != null && CoreEntry.gChallengeTeamMgr.playerList.Contains(gameObject))
                {
                    CoreEntry.gChallengeTeamMgr.onPlayerDeath(this);
                }
            }
            else if (m_bSummonMonster)
            {
                gEventMgr.TriggerEvent(GameEvent.GE_SUMMON_DEATH, param);
            }
            else
            {
                gEventMgr.TriggerEvent(GameEvent.GE_MONSTER_DEATH, param);
            }
            if (CoreEntry.gGameMgr != null)
            {
                CoreEntry.gGameMgr.OnActorDeath(this);
            }
        }

        /// <summary>Alive again at full hp, standing.</summary>
        public void Revive()
        {
            m_curHp = maxHp;
            hitActorObject = null;
            m_curState = ACTOR_STATE.AS_NONE;
            ChangeState(ACTOR_STATE.AS_STAND);
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            if (mgr != null)
            {
                mgr.OnActorRevive(this);
            }
        }
        #endregion

        #region Buff
        /// <summary>
        /// Adds the buff given by giver (through skillID): by the buff's chance unless
        /// bIgnoreChance; the same buff again only renews its time.
        /// </summary>
        public void Addbuff(int buffID, ActorBase giver, int skillID = 0, bool bIgnoreChance = false)
        {
            if (IsDeath() || buffID <= 0)
            {
                return;
            }
            for (int i = 0; i < m_buffList.Count; i++)
            {
                if (m_buffList[i].buffId == buffID)
                {
                    m_buffList[i].Replace(giver, skillID);
                    return;
                }
            }
            Buff buff = new Buff();
            if (!buff.Init(buffID, this, giver, skillID))
            {
                return;
            }
            if (!bIgnoreChance && buff.buffDesc.buffChance > 0 && Random.Range(0, 100) >= buff.buffDesc.buffChance)
            {
                return;
            }
            m_buffList.Add(buff);
            buff.OnEnter();
        }

        /// <summary>Ends the buff (whoever gave it).</summary>
        public void RemoveBuff(int buffID, ActorBase giver)
        {
            for (int i = m_buffList.Count - 1; i >= 0; i--)
            {
                if (m_buffList[i].buffId == buffID)
                {
                    Buff buff = m_buffList[i];
                    m_buffList.RemoveAt(i);
                    buff.OnExit();
                }
            }
        }

        /// <summary>Ends the buffs of a kind (skillBuff.bufftype) that hold a state (applyState; 0: any).</summary>
        public void RemoveBuff(int type, int state)
        {
            for (int i = m_buffList.Count - 1; i >= 0; i--)
            {
                skillBuff desc = m_buffList[i].buffDesc;
                if (desc.bufftype == type && (state == 0 || desc.applyState == state))
                {
                    Buff buff = m_buffList[i];
                    m_buffList.RemoveAt(i);
                    buff.OnExit();
                }
            }
        }

        public void ClearBuff()
        {
            List<Buff> buffs = new List<Buff>(m_buffList);
            m_buffList.Clear();
            for (int i = 0; i < buffs.Count; i++)
            {
                buffs[i].OnExit();
            }
        }

        public bool HasBuff(int buffID)
        {
            return m_buffList.Exists(b => b.buffId == buffID);
        }

        /// <summary>The buffs on the actor, for the server's check of a hit.</summary>
        public List<MsgData_cCheckBuffItem> GetCurrentBuffList()
        {
            List<MsgData_cCheckBuffItem> list = new List<MsgData_cCheckBuffItem>();
            for (int i = 0; i < m_buffList.Count; i++)
            {
                MsgData_cCheckBuffItem item = new MsgData_cCheckBuffItem();
                item.buffid = (uint)m_buffList[i].buffId;
                item.level = 1;
                item.count = 1;
                list.Add(item);
            }
            return list;
        }

        private void UpdateBuff(float dt)
        {
            for (int i = m_buffList.Count - 1; i >= 0 && i < m_buffList.Count; i--)
            {
                Buff buff = m_buffList[i];
                if (!buff.Update(dt) && m_buffList.Remove(buff))
                {
                    buff.OnExit();
                }
            }
        }
        #endregion

        #region 校验
        /// <summary>Keeps the hits with the highest damage (at most ten) for the server's check at the end of the stage.</summary>
        public void AddCompasionInfoAndSort(ServerComparsion info)
        {
            m_comparsionList.Add(info);
            m_comparsionList.Sort((a, b) => b.FinalDmg.CompareTo(a.FinalDmg));
            if (m_comparsionList.Count > MaxComparsionCount)
            {
                m_comparsionList.RemoveRange(MaxComparsionCount, m_comparsionList.Count - MaxComparsionCount);
            }
        }

        public List<ServerComparsion> ComparsionList
        {
            get { return m_comparsionList; }
        }
        #endregion

        #region 场景
        /// <summary>Back on the map: shown and fighting.</summary>
        public void EnableInWorld()
        {
            gameObject.SetActive(true);
            if (CoreEntry.gGameMgr != null)
            {
                CoreEntry.gGameMgr.AddObj(gameObject, this);
            }
        }

        /// <summary>Off the map for now (kept for later): hidden, and no longer a target.</summary>
        public void DisableInWorld()
        {
            if (CoreEntry.gGameMgr != null)
            {
                CoreEntry.gGameMgr.RemoveObj(gameObject);
            }
            gameObject.SetActive(false);
        }

        /// <summary>Leaves the map for good: out of the fight, and its object destroyed.</summary>
        public void SetToRecycle()
        {
            ClearBuff();
            if (CoreEntry.gGameMgr != null)
            {
                CoreEntry.gGameMgr.RemoveObj(gameObject);
            }
            Destroy(gameObject);
        }

        /// <summary>Leaves the map once its body has lain the game mode's time.</summary>
        public void SetToRecycleDelay()
        {
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            float delay = mgr != null ? mgr.GetDelayDestroyModleTime(this) : 19f;
            Invoke("SetToRecycle", delay);
        }
        #endregion
    }
}
