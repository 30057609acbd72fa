using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// One cast of a skill: the object that a cast creates (the skill display's prefab, or a
    /// blank object). It stands where its caster stands, runs the skill's steps (the damage steps
    /// of its display, or one hit over the skill's range), adds the skill's own buff to the
    /// caster, and ends the caster's attack when the skill is over.
    /// </summary>
    public class SkillBase : MonoBehaviour
    {
        public ActorBase m_actorBase;
        /// <summary>How fast the skill plays; the hit times are divided by it.</summary>
        public float m_speed = 1f;
        public int m_skillID;
        public SkillDesc m_skillDesc;

        private float m_fBeginTime;
        private int m_hitCount;

        /// <summary>Casts the skill for the actor on owner. bIsNextSkill marks a skill cast as the follow-up of another.</summary>
        public void Init(GameObject owner, int skillID, bool bIsNextSkill)
        {
            IActorObject actorObject = owner.GetComponent<IActorObject>();
            m_actorBase = actorObject != null ? actorObject.actorBase : owner.GetComponent<ActorBase>();
            m_skillID = skillID;
            m_skillDesc = m_actorBase != null ? m_actorBase.GetCurSkillDesc(skillID) : CsvLoader.GetRecordSkillDesc(skillID);
            m_fBeginTime = Time.time;
            m_hitCount = 0;
            transform.position = owner.transform.position;
            transform.rotation = owner.transform.rotation;
            if (m_actorBase == null || m_skillDesc == null)
            {
                Destroy(gameObject);
                return;
            }

            if (m_skillDesc.OwnerBuffID > 0)
            {
                m_actorBase.Addbuff(m_skillDesc.OwnerBuffID, m_actorBase, skillID);
            }

            SkillClassDisplayDesc display = CoreEntry.gGameDBMgr != null ? CoreEntry.gGameDBMgr.GetSkillClassDisplayDesc(m_skillDesc.skillDisplayID) : null;
            List<ISkillCellData> stages = display != null ? display.castStageDataList : null;
            if (stages == null || stages.Count == 0)
            {
                stages = new List<ISkillCellData>();
                stages.Add(DefaultDamageInfo(m_skillDesc));
            }
            for (int i = 0; i < stages.Count; i++)
            {
                OneDamageInfo damageInfo = stages[i] as OneDamageInfo;
                if (damageInfo != null)
                {
                    StartCoroutine(HitAt(damageInfo));
                }
            }
            StartCoroutine(EndAt(SkillLength(m_skillDesc) / m_speed));
        }

        /// <summary>Seconds since the cast began.</summary>
        public float GetCurActionTime()
        {
            return Time.time - m_fBeginTime;
        }

        /// <summary>How long a skill keeps its caster attacking: skillEndTime (ms), else afterAttackLen (s), else a second.</summary>
        public static float SkillLength(SkillDesc desc)
        {
            if (desc.skillEndTime > 0)
            {
                return desc.skillEndTime / 1000f;
            }
            return desc.afterAttackLen > 0 ? desc.afterAttackLen : 1f;
        }

        /// <summary>One hit over the skill's range (or its attack distance) of its range type, at its effect's start time.</summary>
        public static OneDamageInfo DefaultDamageInfo(SkillDesc desc)
        {
            OneDamageInfo info = new OneDamageInfo();
            float reach = desc.range > 0 ? desc.range : desc.attackdistance + 1f;
            if (desc.rangeType == (sbyte)SkillDesc.RangeTypeEnum.RECTANGLE && desc.range > 0)
            {
                info.type = DamageTypeID.DTID_RECT;
                info.damageNode.rectDamage.length = reach;
                info.damageNode.rectDamage.width = 2f;
            }
            else
            {
                info.type = DamageTypeID.DTID_FUN;
                info.damageNode.funDamage.radius = reach;
                info.damageNode.funDamage.angle = desc.rangeType == (sbyte)SkillDesc.RangeTypeEnum.CIRCLE ? 360f : 120f;
            }
            info.hitTime = Mathf.Min(desc.attackEfxStartTime > 0 ? desc.attackEfxStartTime : 0.3f, SkillLength(desc));
            return info;
        }

        private IEnumerator HitAt(OneDamageInfo damageInfo)
        {
            float wait = damageInfo.hitTime / m_speed - GetCurActionTime();
            if (wait > 0)
            {
                yield return new WaitForSeconds(wait);
            }
            DoDamage(damageInfo);
        }

        /// <summary>Hits every live enemy of the caster inside the area, up to the skill's total hit count.</summary>
        private void DoDamage(OneDamageInfo damageInfo)
        {
            if (m_actorBase == null || m_actorBase.IsDeath() || CoreEntry.gGameMgr == null)
            {
                return;
            }
            transform.position = m_actorBase.transform.position;
            transform.rotation = m_actorBase.transform.rotation;
            GameObject[] actorList = CoreEntry.gGameMgr.actorGameObjectList;
            for (int i = 0; i < actorList.Length; i++)
            {
                if (!GameLogicMgr.checkValid(actorList[i]))
                {
                    continue;
                }
                ActorBase target = actorList[i].GetComponent<ActorBase>();
                if (target == null || target == m_actorBase || target.IsDeath() || !m_actorBase.IsAimActorType(target))
                {
                    continue;
                }
                if (!CoreEntry.gSkillMgr.IsSkillDamageRange(damageInfo, transform, target.transform, target.mainActorObject.GetColliderRadius()))
                {
                    continue;
                }
                if (m_skillDesc.maxTotleHitCount > 0 && m_hitCount >= m_skillDesc.maxTotleHitCount)
                {
                    break;
                }
                m_hitCount++;
                DamageParam damageParam = new DamageParam();
                damageParam.skillID = m_skillID;
                damageParam.attackActorBase = m_actorBase;
                damageParam.behitActorBase = target;
                damageParam.weight = m_skillDesc.weight;
                CoreEntry.gSkillMgr.OnSkillDamage(damageParam);
            }
        }

        private IEnumerator EndAt(float time)
        {
            yield return new WaitForSeconds(time);
            if (m_actorBase != null)
            {
                m_actorBase.OnSkillOver(this);
            }
            Destroy(gameObject);
        }
    }
}
