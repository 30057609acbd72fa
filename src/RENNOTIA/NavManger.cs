/*
 * Keeps a deduplicated list of monsters that are navigating, keyed by EntityID. It also answers
 * whether one monster crowds another and where a monster should stand around its attack target.
 * The list is emptied on Start and on ClearList.
 */
using UnityEngine;
namespace RENNOTIA
{
    using System.Collections.Generic;
    public class NavManger : MonoBehaviour
    {
        public List<IActorObject> NavMonsterList = new List<IActorObject>();

        /// <summary>
        /// Adds the monster only if no listed actor has the same EntityID; the scan does not stop
        /// at a match.
        /// </summary>
        public void AddNavMonster(IActorObject monster)
        {
            bool found = false;
            for (int i = 0; i < NavMonsterList.Count; i++)//添加导航目标管理
            {
                if (NavMonsterList[i].EntityID == monster.EntityID)
                {
                    found = true;
                }
            }
            if (!found)
            {
                NavMonsterList.Add(monster);
            }
        }
        /// <summary>
        /// Stops after the first EntityID match, but removal goes through List.Remove with the
        /// given object.
        /// </summary>
        public void DelNavMonster(IActorObject monster)
        {
            for (int i = 0; i < NavMonsterList.Count; i++)
            {
                if (NavMonsterList[i].EntityID == monster.EntityID)
                {
                    NavMonsterList.Remove(monster);
                    break;
                }
            }
        }
        /// <summary>
        /// Returns true when any other listed actor is closer than 0.6 world units. The actor's own
        /// entry is skipped by EntityID.
        /// </summary>
        public bool IsOverlay(IActorObject monster)
        {
            bool ret = false;
            for (int i = 0; i < NavMonsterList.Count; i++)
            {
                if (monster.EntityID == NavMonsterList[i].EntityID)
                {
                    continue;
                }
                float fDist = Vector3.Distance(NavMonsterList[i].actorBase.m_transform.position, monster.actorBase.m_transform.position);
                if (fDist < 0.6f)
                {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Has the attack target assign a navigation slot index from the monster's position and
        /// fDist, stores it on the monster and returns that slot's position. With no target, the
        /// monster's current position is returned.
        /// </summary>
        public Vector3 GetMonsterPos(IActorObject monster, float fDist)
        {
            IActorObject attObj = monster.actorBase.GetAttackObj(false);
            if (attObj != null)
            {
                int index = attObj.actorBase.InitNavPos(monster.actorBase.m_transform.position, fDist);
                monster.actorBase.NavIndex = index;
                Vector3 v = attObj.actorBase.GetCurNavPos(monster.actorBase.NavIndex, fDist);
                return v;
            }
            return monster.transform.position;
        }



             void Start()
             {
                 NavMonsterList.Clear();
             }

             public void ClearList()
             {
                 NavMonsterList.Clear();
             }
    }
}
