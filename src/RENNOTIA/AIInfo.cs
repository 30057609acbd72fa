/*
 * Keeps AI state for one actor: a hate list of entity IDs with numeric hate values, a cached
 * attack target, and rings of navigation slots placed around the owner. Init must run first
 * because it binds the owner GameObject and its ActorBase, and later calls read that owner's
 * transform and actor type. Target selection turns hate-list IDs into live actors through
 * CoreEntry.gGameMgr, picks either the nearest valid actor or the one with the highest hate value,
 * and caches it in m_AttackObj. Slot positions are recomputed from the owner's position and
 * facing, handed out by InitNav as the nearest free slot, and released through SetNavPosFlag or
 * ResetNavInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENNOTIA
{
    public class AIRandomInfo
    {
        public int nAngle;
        public float fDist;
    }

    public class HateData : IComparable
    {
        public int m_nValue;
        public int m_nID;

        /// <summary>
        /// Compares by hate value in ascending order, so List.Sort puts the lowest hate first. Any
        /// object that is not a HateData compares as equal.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is HateData)
            {
                return m_nValue.CompareTo((obj as HateData).m_nValue);
            }
            return 0;
        }
    }
    public class AIInfo
    {
        /// <summary>
        /// Size of the 12-slot ring used by actor types outside the monster group. The same
        /// constant also appears twice as an angle offset in InitNavPos.
        /// </summary>
        private const int nNavNum = 12;

        public List<HateData> m_HateList = new List<HateData>();
        public IActorObject m_AttackObj = null;
        public NavInfo[] m_NavposList = new NavInfo[nNavNum];
        /// <summary>
        /// Two-slot ring used instead of m_NavposList when the owner is a boss, monster or
        /// mechanics actor, or when the game is in PvP.
        /// </summary>
        public NavInfo[] m_MonsterNavList = new NavInfo[2];
        public float fFleeTime = 0;

        private ActorType m_ActorType;

        private GameObject m_Owner;

        private ActorBase OwnerActorBase;

        public GameObject GetOwner
        {
            get
            {
                return m_Owner;
            }
        }

        /// <summary>
        /// Drops the ID from the hate list and clears the cached target, so the next GetHateActor
        /// picks a new one.
        /// </summary>
        public void RemoveAttackObj(int nID)
        {
            RemoveActor(nID);
            m_AttackObj = null;
        }
        public void Init(GameObject obj)
        {
            m_Owner = obj;
            ActorBase selfActorBase = m_Owner.GetComponent<ActorBase>();           
            OwnerActorBase = selfActorBase;
            m_ActorType = selfActorBase.m_actorType;
            // Only these three types reset the monster ring here. Before each slot gets a real
            // position, it starts inactive at the owner's current position.
            if (m_ActorType == ActorType.AT_BOSS || m_ActorType == ActorType.AT_MONSTER || m_ActorType == ActorType.AT_MECHANICS)
            {
                for (int i = 0; i < m_MonsterNavList.Length; ++i)
                {
                    m_MonsterNavList[i].m_bActive = false;
                    m_MonsterNavList[i].m_vNavPos = selfActorBase.m_transform.position;
                }
            }

            for (int i = 0; i < m_NavposList.Length; ++i)
            {
                m_NavposList[i].m_bActive = false;
                m_NavposList[i].m_vNavPos = selfActorBase.m_transform.position;
            }

        }

        /// <summary>
        /// Navigation slots are left as they are; only the hate data and the target are reset.
        /// </summary>
        public void Clear()
        {
            m_HateList.Clear();
            m_AttackObj = null;
        }

        public void SortList()
        {
            // 按照攻击数值重新排序
            m_HateList.Sort();
        }

        /// <summary>
        /// The limit check uses &gt; 32, so an entry can still be added at a count of 32, making at
        /// most 33 entries. A duplicate ID returns false and leaves its value unchanged. A new ID
        /// starts at a value of 100.
        /// </summary>
        public bool AddHateActor(int nEntityID)
        {
            if (m_HateList.Count > 32)
            {
                return false;
            }
            bool bIn = false;
            for (int i = 0; i < m_HateList.Count; ++i)
            {
                if (m_HateList[i].m_nID == nEntityID)
                {
                    bIn = true;
                }
            }
            if (!bIn)
            {
                HateData data = new HateData();
                data.m_nID = nEntityID;
                data.m_nValue = 100;
                m_HateList.Add(data);
                return true;
            }
            return false;
        }

        public void RemoveActor(int nEntityID)
        {
            for (int i = 0; i < m_HateList.Count; ++i)
            {
                if (m_HateList[i].m_nID == nEntityID)
                {
                    m_HateList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// nValue is added, so a negative value lowers hate. An ID that is not in the list is
        /// ignored.
        /// </summary>
        public void ChangeHateValue(int nEntityID, int nValue)
        {
            for (int i = 0; i < m_HateList.Count; ++i)
            {
                if (m_HateList[i].m_nID == nEntityID)
                {
                    m_HateList[i].m_nValue += nValue;
                }
            }
        }

        public void SetHateActor(IActorObject attackObj)
        {
            m_AttackObj = attackObj;
        }

        /// <summary>
        /// Returns true when any visible hate-list actor is at least as close as the current
        /// target. Because the test is &lt;=, an actor at exactly the same distance counts too.
        /// Without an owner or a target, it returns false.
        /// </summary>
        public bool HasNearAttackObj()
        {
            if (m_Owner != null && m_AttackObj != null)
            {
                float m_fCurAttackDist = Vector3.Distance(m_Owner.transform.position, m_AttackObj.transform.position);


                float m_fTempAttackDist = 0;

                for (int i = 0; i < m_HateList.Count(); ++i)
                {
                    ActorBase tempActor = CoreEntry.gGameMgr.GetActorObject(m_HateList[i].m_nID);
                    if (tempActor == null || tempActor.IsInStealthState(OwnerActorBase))
                        continue;
                    m_fTempAttackDist = Vector3.Distance(m_Owner.transform.position, tempActor.transform.position);
                    if (m_fTempAttackDist <= m_fCurAttackDist)
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// The cached target is kept unless a change is asked for, or its actor is missing or dead.
        /// Otherwise the nearest actor within 1000 units is chosen. On equal distance the later
        /// entry wins.
        /// </summary>
        public IActorObject GetHateActor(bool bChangeTarget = false)
        {
            ActorBase SelfActorBase = m_Owner.GetComponent<ActorBase>();
            if (m_AttackObj != null)
            {
                ActorBase SingleAtterActor = m_AttackObj.actorBase;
                if (bChangeTarget == false && SingleAtterActor != null && SingleAtterActor.IsDeath() == false)
                {
                    return m_AttackObj;
                }
            }
            m_AttackObj = null;

            if (m_HateList.Count == 0)
            {
                return null;
            }

            float fMinAimDist = 1000;
            float fAttackDist = 0;

            // Entries that are dead, missing or not a valid aim type are collected here and
            // removed after the loop, so the list is not changed while it is being indexed.
            // Stealthed and non-attack actors are skipped but stay in the list.
            List<HateData> NullHateList = new List<HateData>();
            for (int i = 0; i < m_HateList.Count(); ++i)
            {
                ActorBase singleActor = CoreEntry.gGameMgr.GetActorObject(m_HateList[i].m_nID);
                if (singleActor == null || singleActor.IsDeath())
                {
                    NullHateList.Add(m_HateList[i]);
                    continue;
                }
                if (SelfActorBase.IsAimActorType(singleActor) == false)
                {
                    NullHateList.Add(m_HateList[i]);
                    continue;
                }

                if (singleActor.IsInStealthState(OwnerActorBase))
                    continue;
                if (singleActor.actorType == ActorType.AT_NON_ATTACK)
                    continue;

                fAttackDist = Vector3.Distance(m_Owner.transform.position, singleActor.transform.position);
                if (fAttackDist <= fMinAimDist)
                {
                    fMinAimDist = fAttackDist;
                    m_AttackObj = singleActor.mainActorObject;
                }
            }

            for (int i = 0; i < NullHateList.Count(); ++i)
            {
                m_HateList.Remove(NullHateList[i]);
            }

            return m_AttackObj;
        }

        /// <summary>
        /// Picks the valid actor with the highest hate value. The value must be at least 10, and on
        /// a tie the later entry wins. For example, values 100, 150 and 150 select the third entry.
        /// If no entry qualifies, m_AttackObj is returned unchanged. An empty list returns null
        /// without touching it.
        /// </summary>
        public IActorObject GetHateActorByValue()
        {
            IActorObject TempAttackObj = null;
            if (m_AttackObj != null)
            {
                ActorBase SingleAtterActor = m_AttackObj.GetComponent<ActorBase>();
                if (SingleAtterActor != null && SingleAtterActor.IsDeath() == false)
                {
                    TempAttackObj = m_AttackObj;
                }
            }

            if (m_HateList.Count == 0)
            {
                return null;
            }


            int nMinValue = 10;
            int nValue = 0;
            for (int i = 0; i < m_HateList.Count(); ++i)
            {
                ActorBase singleActor = CoreEntry.gGameMgr.GetActorObject(m_HateList[i].m_nID);
                if (singleActor == null || singleActor.IsDeath() || singleActor.IsInStealthState(OwnerActorBase))
                    continue;
                if (singleActor.actorType == ActorType.AT_NON_ATTACK)
                    continue;

                nValue = m_HateList[i].m_nValue;
                if (nValue >= nMinValue)
                {
                    nMinValue = nValue;
                    m_AttackObj = singleActor.mainActorObject;
                }
            }

            return m_AttackObj;
        }

        /// <summary>
        /// Frees every slot but keeps the stored positions.
        /// </summary>
        public void ResetNavInfo()
        {
            if (m_ActorType == ActorType.AT_BOSS || m_ActorType == ActorType.AT_MONSTER ||
                m_ActorType == ActorType.AT_MECHANICS || CoreEntry.gGameMgr.IsPvpState())
            {
                for (int i = 0; i < m_MonsterNavList.Length; ++i)
                {
                    m_MonsterNavList[i].m_bActive = false;
                }
            }

            for (int i = 0; i < m_NavposList.Length; ++i)
            {
                m_NavposList[i].m_bActive = false;
            }
        }

        /// <summary>
        /// For the monster group, every monster slot is set to bFlag whatever nIndex is. The
        /// 12-slot ring is only updated when nIndex is in range.
        /// </summary>
        public void SetNavPosFlag(int nIndex, bool bFlag)
        {
            if (m_ActorType == ActorType.AT_BOSS || m_ActorType == ActorType.AT_MONSTER ||
                m_ActorType == ActorType.AT_MECHANICS || CoreEntry.gGameMgr.IsPvpState())
            {
                for (int i = 0; i < m_MonsterNavList.Length; ++i)
                {
                    m_MonsterNavList[i].m_bActive = bFlag;
                }
            }
            if (nIndex >= 0 && nIndex < m_NavposList.Length)
            {
                m_NavposList[nIndex].m_bActive = bFlag;
            }
        }

        /// <summary>
        /// Recomputes the slot positions, then claims the free slot nearest to vCurPos and returns
        /// its index. Slots more than 10000 units away are never chosen. If every slot is taken,
        /// nIndex stays 0 and slot 0 is handed out again.
        /// </summary>
        public int InitNav(Vector3 vCurPos, float fDist)
        {
            float fDistance = 10000;
            int nIndex = 0;
            if (m_ActorType == ActorType.AT_BOSS || m_ActorType == ActorType.AT_MONSTER ||
                m_ActorType == ActorType.AT_MECHANICS || CoreEntry.gGameMgr.IsPvpState())
            {
                InitMonsterNavPos(fDist);
                for (int i = 0; i < m_MonsterNavList.Length; ++i)
                {
                    float fMinDist = Vector3.Distance(m_MonsterNavList[i].m_vNavPos, vCurPos);
                    if (fMinDist < fDistance && m_MonsterNavList[i].m_bActive == false)
                    {
                        fDistance = fMinDist;
                        nIndex = i;
                    }
                }
                if (nIndex != -1)
                {
                    m_MonsterNavList[nIndex].m_bActive = true;
                }
                return nIndex;
            }

            InitNavPos(fDist);
            for (int i = 0; i < m_NavposList.Length; ++i)
            {
                float fMinDist = Vector3.Distance(m_NavposList[i].m_vNavPos, vCurPos);
                if (fMinDist < fDistance && m_NavposList[i].m_bActive == false)
                {
                    fDistance = fMinDist;
                    nIndex = i;
                }
            }
            if (nIndex != -1)
            {
                m_NavposList[nIndex].m_bActive = true;
            }

            return nIndex;
        }

        /// <summary>
        /// Places each slot in front of the owner at fDist minus af[i], rotated about the up axis
        /// by (60 - ai[i]) * i degrees. Slot 0 lies straight ahead at fDist - 0.2. Slot 1 is turned
        /// (60 - 5) * 1 = 55 degrees, at fDist - 0.3.
        /// </summary>
        void InitMonsterNavPos(float fDist)
        {
            float[] af = new float[2] { 0.2f, 0.3f};
            int[] ai = new int[2] { 2, 5};
            ActorBase SelfActorBase = m_Owner.GetComponent<ActorBase>();
            for (int i = 0; i < m_MonsterNavList.Length; ++i)
            {
                Vector3 vPos = SelfActorBase.m_transform.forward * (fDist - af[i]);
                float fAngle = 60;
                Quaternion q = Quaternion.AngleAxis((fAngle - ai[i]) * i, Vector3.up);
                vPos = q * vPos;

                m_MonsterNavList[i].m_vNavPos = vPos + SelfActorBase.m_transform.position;
            }
        }

        /// <summary>
        /// Like InitMonsterNavPos, but the slots start behind the owner and turn by (30 - ai[i]) *
        /// i degrees. Slot 0 lies straight behind at fDist - 0.2. Slot 1 turns 27 degrees. Slot 2
        /// turns (30 - 20) * 2 = 20 degrees at fDist - 0.1. Slot 6 turns 42 degrees.
        /// </summary>
        void InitNavPos(float fDist)
        {
            float[] af = new float[12] { 0.2f, 0.3f, 0.1f, 0.3f, 0.1f, 0.4f, 0.1f, 0.2f, 0.2f, 0.1f, 0.3f, 0.4f };
            int[] ai = new int[12] { nNavNum, 3, 20, 8, 5, 14, 23, 1, nNavNum, 5, 14, 8 };
            ActorBase SelfActorBase = m_Owner.GetComponent<ActorBase>();
            for (int i = 0; i < m_NavposList.Length; ++i)
            {
                Vector3 vPos = -SelfActorBase.m_transform.forward * (fDist - af[i]);
                float fAngle = 30;
                Quaternion q = Quaternion.AngleAxis((fAngle - ai[i]) * i, Vector3.up);
                vPos = q * vPos;

                m_NavposList[i].m_vNavPos = vPos + SelfActorBase.m_transform.position;
            }
        }

        /// <summary>
        /// Recomputes the positions on each valid call, so the returned slot follows the owner's
        /// current position and facing.
        /// </summary>
        public Vector3 GetCurNavPos(int nIndex, float fDist)
        {
            if (m_ActorType == ActorType.AT_BOSS || m_ActorType == ActorType.AT_MONSTER ||
                m_ActorType == ActorType.AT_MECHANICS || CoreEntry.gGameMgr.IsPvpState())
            {
                if (nIndex >= 0 && nIndex < m_MonsterNavList.Length)
                {
                    InitMonsterNavPos(fDist);
                    if (nIndex != -1)
                    {
                        return m_MonsterNavList[nIndex].m_vNavPos;
                    }
                }
                else
                {
                    InitMonsterNavPos(fDist);
                }

                return m_MonsterNavList[0].m_vNavPos;
            }

            // In the non-monster branch, an out-of-range index skips the recompute and returns
            // slot 0 as stored by the last InitNavPos.
            if (nIndex >= 0 && nIndex < m_NavposList.Length)
            {
                InitNavPos(fDist);
                if (nIndex != -1)
                {
                    return m_NavposList[nIndex].m_vNavPos;
                }
            }

            return m_NavposList[0].m_vNavPos;
        }

    }
}
