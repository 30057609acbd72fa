/*
 * A trap actor reads its timings and attack skill from the creature record for its resource ID,
 * then runs an endless coroutine. The coroutine waits for the game to start and a start delay,
 * then fires its normal attack repeatedly across a work window, plays "stand" and sleeps. Each
 * attack spawns a pooled skill object with the trap as caster, and a type 1 trap first moves onto
 * the main player. getSize copies shape and extent from the skill's first damage stage into fields
 * that showDecal uses to size a warning decal.
 */
using System;
using System.Collections.Generic;
using Configs;
using UnityEngine;
using LitJson;
namespace RENNOTIA
{
    public class Trap : IActorObject
    {
        public enum TrapShape
        {
            SHAPE_circel,
            SHAPE_rectangle,
        }
        /// <summary>
        /// Trap extent, used by showDecal to scale the decal and overwritten by getSize.
        /// </summary>
        public float m_widthX = 2; //范围X
        public float m_widthZ = 2; //范围Z
        public float m_startTime = 1; //启动时间
        public float m_sleepTime = 1; //休眠时间
        public float m_warningTime = 3; //警告时间
        public float m_workTime = 2; //持续攻击时间
        public float m_damageRepeatTime = 1; //攻击间隔
        /// <summary>
        /// A value of 1 makes damagePlayer move the trap to the main player before each attack.
        /// </summary>
        public int m_trapType = 0; //陷阱的类型，跟随 || 固定
        public TrapShape m_shape = TrapShape.SHAPE_rectangle; //区域类型

        Vector3 pos;
        public Vector3 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        void OnEnable()
        {

        }

        GameObject m_warningDecel = null; //警示区域
        Configs.CreatureDesc mCreatureDesc;
        Animation m_anim; //动画组件
        Configs.CreatureDisplayDesc mCreatureDisplayDesc;
        void Start()
        {
            m_anim = this.GetComponent<Animation>();

            // m_resID comes from Init, so Init must run before Start; if the record is missing,
            // the default timings are kept.
            mCreatureDesc = CsvLoader.GetRecordCreatureDesc(m_resID);
            mCreatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(m_resID);

            if (mCreatureDesc != null)
            {
                m_startTime = mCreatureDesc.startTime;
                m_sleepTime = mCreatureDesc.sleepTime;
                m_workTime = mCreatureDesc.workTime;
                m_damageRepeatTime = mCreatureDesc.repeatTime;
                m_trapType = mCreatureDesc.trapType;

                SkillDesc skillDesc = CsvLoader.GetRecordSkillDesc(mCreatureDesc.normalAttID1);
                if (skillDesc == null)
                {
                    LogMgr.UnityError("陷阱技能配置错误:   normalAttID1"+ mCreatureDesc.normalAttID1);
                    // Returning here skips StartCoroutine, so a trap with a bad skill
                    // configuration never attacks.
                    return;
                }

                m_skillClass = CoreEntry.gGameDBMgr.GetSkillClassDisplayDesc(skillDesc.skillDisplayID);
            }

            StartCoroutine(loopWork());
        }
        void playAction(string actionName)
        {
            if (m_anim != null)
            {
                try
                {
                    // A failed cross-fade is logged instead of being thrown out of the attack
                    // loop.
                    m_anim.CrossFade(actionName, 0.5f);
                }
                catch (Exception)
                {
                    LogMgr.UnityLog("陷阱没有找到动作名:"+actionName);
                }
            }
        }

        System.Collections.IEnumerator loopWork()
        {
            // After a half-second delay, it polls every 0.02 s until CoreEntry.GameStart is set.
            yield return new WaitForSeconds(0.5f);
            while (!CoreEntry.GameStart)
            {
                yield return new WaitForSeconds(0.02f);
            }

            yield return new WaitForSeconds(m_startTime);
            while (true)
            {
                // While the game is paused, it polls, then restarts a full attack cycle.
                if(!CoreEntry.GameStart)
                {
                    yield return new WaitForSeconds(0.02f);
                    continue;
                }
                // Splits the work window into attacks, e.g. workTime 2.5 and repeatTime 1 give
                // times 2 and remain 0.5, so attacks happen at 0, 1 and 2 s followed by a 0.5 s
                // wait.
                float remainTime = m_workTime % m_damageRepeatTime;
                int times = (int)(m_workTime / m_damageRepeatTime);

                damagePlayer();
                for (int i = 0; i < times; ++i)
                {
                    yield return new WaitForSeconds(m_damageRepeatTime);
                    damagePlayer();
                }
                yield return new WaitForSeconds(remainTime);
                playAction("stand");
                yield return new WaitForSeconds(m_sleepTime);
            }
        }

        public override void Init(int resID, int entityID, string strEnterAction = "", bool isNpc = false)
        {
            // CardAttr and m_resID are set before base.Init so that the base setup sees them.
            CardAttr = new MonsterAttr(resID);

            m_resID = resID;
            base.Init(resID, entityID, strEnterAction, isNpc);

            ActorType actorType = actorBase.actorType;

        }

        /// <summary>
        /// The returned vector is always (0, 0); the useful result is written to m_shape, m_widthX
        /// and m_widthZ, and only the first cast stage is read.
        /// </summary>
        Vector2 getSize(SkillClassDisplayDesc skillClass)
        {
            Vector2 tmpSize = new Vector2(0, 0);
            if (skillClass.castStageDataList.Count > 0)
            {
                OneDamageInfo castStageData = (OneDamageInfo)skillClass.castStageDataList[0];
                //长方形
                if (castStageData != null)
                {
                    if (castStageData.type == DamageTypeID.DTID_RECT)
                    {
                        m_shape = TrapShape.SHAPE_rectangle;
                        m_widthZ = castStageData.damageNode.rectDamage.length;
                        m_widthX = castStageData.damageNode.rectDamage.width;
                    }
                    else if (castStageData.type == DamageTypeID.DTID_FUN)
                    {
                        m_shape = TrapShape.SHAPE_circel;
                        // A fan stage uses its radius for both extents, so the later circle decal
                        // reads m_widthX as the radius.
                        m_widthZ = castStageData.damageNode.funDamage.radius;
                        m_widthX = castStageData.damageNode.funDamage.radius;
                    }

                }
            }
            return tmpSize;
        }

        SkillClassDisplayDesc m_skillClass;
        SkillBase m_curSkillBase;
        void damagePlayer()
        {
            playAction("attack001");
            if (m_trapType == 1)
            {
                // Fixed traps (any other type) attack from where they stand.
                this.transform.position = CoreEntry.gTeamMgr.MainPlayer.transform.position;
            }

            GameObject power = CoreEntry.gGameObjPoolMgr.InstantiateSkillBase(m_skillClass.prefabPath);
            if (null != power)
            {
                SkillBase powerSkill = power.GetComponent<SkillBase>();
                // The trap's own object is passed as caster with the creature's normalAttID1
                // skill.
                powerSkill.Init(this.gameObject, mCreatureDesc.normalAttID1, false);
            }
        }
        void showDecal()
        {
            // The decal is built once and then only toggled with SetActive.
            if (m_warningDecel != null)
            {
                m_warningDecel.gameObject.SetActive(true);
            }
            else
            {

                Vector3 point = this.transform.position;
                point = CoreEntry.gBaseTool.GetGroundPoint(point);

                //矩形
                if (m_shape == TrapShape.SHAPE_rectangle)
                {
                    UnityEngine.Object decal = CoreEntry.gResLoader.LoadResource("Effect/skill/remain/fx_yujing_changfang");
                    if (decal != null)
                    {
                        m_warningDecel = UnityEngine.GameObject.Instantiate(decal) as GameObject;
                        if (m_warningDecel != null)
                        {
                            // Lifting the decal 0.1 above the ground point keeps it visible on the
                            // ground.
                            point = point + Vector3.up * 0.1f;
                            m_warningDecel.transform.position = point;
                            // Shifts the decal back by half of m_widthX along z; with no parent,
                            // localPosition equals world position.
                            m_warningDecel.transform.localPosition = m_warningDecel.transform.localPosition - new Vector3(0, 0, m_widthX * 0.5f);
                            // The x scale is the width and the z scale the length, while a y scale
                            // of 0 flattens the decal.
                            m_warningDecel.transform.localScale = new Vector3(1 * m_widthX, 0, 1 * m_widthZ);
                        }
                    }

                }
                else if (m_shape == TrapShape.SHAPE_circel)//圆
                {
                    UnityEngine.Object decal = CoreEntry.gResLoader.LoadResource("Effect/skill/remain/fx_yujing_yuan");
                    if (decal != null)
                    {
                        m_warningDecel = UnityEngine.GameObject.Instantiate(decal) as GameObject;
                        if (m_warningDecel != null)
                        {
                            point = point + Vector3.up * 0.1f;
                            m_warningDecel.transform.position = point;
                            // Scales to the diameter enlarged by 1.2, e.g. radius 2 gives 4.8.
                            m_warningDecel.transform.localScale = new Vector3(1, 0, 1) * m_widthX * 2 * 1.2f;
                        }
                    }
                }
            }




        }
        void hideDecel()
        {
            if (m_warningDecel != null)
            {
                m_warningDecel.gameObject.SetActive(false);
            }
        }

        void Update()
        {

        }
    }
}
