/*
 * Pulls nearby target actors toward a point in front of the skill's caster once the skill's hit
 * time is reached. Init supplies the skill and its damage data and must run before Start, which
 * exits early without a skill base and actor. OnEnable schedules Start, and Start either acts at
 * once or delays CalculateDamage until the current action time reaches the hit time scaled by
 * skill speed. DoFocusAction then picks the aim point, filters the manager's actor list, and
 * tweens every qualifying actor inside the radius to that point.
 */
namespace RENNOTIA
{
    public class FocusAttackCell : ISkillCell
    {
        //存储一次技能伤害的信息
        public OneDamageInfo m_oneDamageInfo;
        /// <summary>
        /// Set in Start from the skill base and read by DoFocusAction for the caster's position and
        /// facing.
        /// </summary>
        UnityEngine.Transform m_transform;
        SkillBase m_skillBase;
        GameLogicMgr m_gameManager;
        SkillMgr m_skillMgr;
        GameDBMgr m_gameDBMgr;

        //定格音乐
        FrameStopCellDesc m_frameStopCellDesc;

        //技能数据ID
        public int m_dataIndex;
        int m_repeateKeep;

        //是否已经加载了定格音效
        bool m_isHadLoadFrameStop;

        MovePosAttackDesc m_movePosAttackDesc;


        class objectMoveInfo
        {
            public UnityEngine.GameObject obj;
            public UnityEngine.Vector3 srcPos;
        }
        System.Collections.Generic.List<objectMoveInfo> m_aimObjectList = new System.Collections.Generic.List<objectMoveInfo>();
        void Awake()
        {
            // Manager references are cached once from CoreEntry when the component wakes.
            m_gameManager = CoreEntry.gGameMgr;
            m_skillMgr = CoreEntry.gSkillMgr;
            m_gameDBMgr = CoreEntry.gGameDBMgr;
        }
        public override void Init(ISkillCellData cellData, SkillBase skillBase)
        {
            m_skillBase = skillBase;
            // The cell data is cast directly, so any other ISkillCellData type throws
            // InvalidCastException here.
            m_oneDamageInfo = (OneDamageInfo)cellData;

            m_dataIndex = 0;
            m_repeateKeep = 0;
        }

        void OnDisable()
        {
            CancelInvoke("CalculateDamage");
            CancelInvoke("Start");
        }
        void OnEnable()
        {
            // Clearing pending invokes first keeps a re-enable from stacking a second pull, and
            // invoking Start by name reschedules the pull on every enable, not only on Unity's
            // first Start.
            CancelInvoke("CalculateDamage");
            CancelInvoke("Start");

            Invoke("Start", 0.000001f);
        }
        void Start()
        {
            // On first activation Unity also calls Start itself, so cancelling the queued call
            // keeps the pull from being scheduled twice.
            CancelInvoke("Start");

            if (m_skillBase == null || m_skillBase.m_actorBase == null)
            {
                return;
            }
            m_isHadLoadFrameStop = false;

            m_transform = m_skillBase.transform;

            // Example: hitTime 0.6 at speed 2 gives 0.3; with 0.1 already elapsed, CalculateDamage
            // is invoked after 0.2 seconds.
            float fMoveTime = m_oneDamageInfo.hitTime / m_skillBase.m_speed;
            float fOrgInvokeTime = m_oneDamageInfo.hitTime;

            float fCurCalTime = m_skillBase.GetCurActionTime();
            if (fCurCalTime >= fMoveTime)
            {
                CalculateDamage();

            }
            else
            {
                Invoke("CalculateDamage", fMoveTime - fCurCalTime);
            }
        }


        void EndDamage()
        {
            CancelInvoke("CalculateDamage");
        }
        void CalculateDamage()
        {
            // Cancelling here drops any invoke still queued when this is called directly from
            // Start.
            CancelInvoke("CalculateDamage");

            DoFocusAction();


        }

        /// <summary>
        /// 一次招式伤害结算
        /// </summary>
        void DoFocusAction()
        {
            bool bIsHitWall = false;


            FunDamageNode _aaa = m_oneDamageInfo.damageNode.funDamage;
            // The aim point lies offDistance ahead along the caster's normalized forward
            // direction.
            UnityEngine.Vector3 _aimPos = m_transform.position + m_transform.forward.normalized * _aaa.offDistance;
            UnityEngine.Vector3 _aimPos1 = CoreEntry.gBaseTool.GetWallHitPoint(m_transform.position, _aimPos);
            // When the returned point differs, the aim moves to 90% of the way to it and is
            // grounded; for offDistance 5 and a returned point 4 units away, it lands 3.6 units
            // ahead.
            if (_aimPos1.Equals(_aimPos) == false)
            {
                UnityEngine.Vector3 _aimPos2 = _aimPos1 - m_transform.position;
                _aimPos2 = _aimPos2 * 0.9f;
                UnityEngine.Vector3 _aimPos3 = CoreEntry.gBaseTool.GetGroundPoint(m_transform.position + _aimPos2);
                _aimPos = _aimPos3;
            }
            // A zero aim vector falls back to the caster's own position.
            if (_aimPos.Equals(UnityEngine.Vector3.zero))
            {
                _aimPos = m_transform.position;
            }


            //所有需要处理的目标

            UnityEngine.GameObject[] _gameobjectList = m_gameManager.actorGameObjectList;

            for (int i = 0; i < _gameobjectList.Length; i++)
            {
                if (!GameLogicMgr.checkValid(_gameobjectList[i]))
                {
                    continue;
                }
                UnityEngine.GameObject _obj = _gameobjectList[i];
                ActorBase _aimActorbase = _obj.GetComponent<ActorBase>();
                MonsterObject _aimActorbaseMonster = _obj.GetComponent<MonsterObject>();

                // Towers, actors of a type the caster does not aim at, actors whose move, back and
                // fly bases are all zero, and enduring actors are all skipped.
                if (_aimActorbaseMonster && _aimActorbaseMonster.m_bIsTower)
                {
                    continue;
                }

                bool _isAffect = false;
                
                if (!m_skillBase.m_actorBase.IsAimActorType(_aimActorbase))
                {
                    continue;
                }
                if (_aimActorbase.actorCreatureInfo.behitMoveBase == 0 && _aimActorbase.actorCreatureInfo.behitBackBase == 0 && _aimActorbase.actorCreatureInfo.behitFlyBase == 0)
                {
                    continue;
                }
                if (_aimActorbase.IsActorEndure())
                {
                    continue;
                }
                if (CoreEntry.gBaseTool.IsPointInCircleXZ(_aimPos, _obj.transform.position, _aaa.radius, 1f))
                {

                    _isAffect = true;


                    // Each actor inside the radius is tweened over 0.4 seconds to the same aim
                    // point.
                    Go.to(_obj.transform, 0.4f, new GoTweenConfig().position(_aimPos, false));
                }

            }
            StartCoroutine(destroyBox());
             
         }
         System.Collections.IEnumerator destroyBox()
         {
            yield return new UnityEngine.WaitForSeconds(1);

         }
        /// <summary>
        /// 判断目标是否在攻击对象类型
        /// </summary>
        /// <param name="actorType"></param>
        /// <returns></returns>
        static bool IsAimActorType(ActorType actorType, System.Collections.Generic.List<ActorType> aimActorTypeList)
        {
            return true;
        }
    }
}
