/*
 * In MOBA play, every two seconds it keeps buff 50010 on this actor while any listed prerequisite
 * tower is alive, and removes the buff otherwise.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
public class TowerInvincibleLogic : MonoBehaviour
{
    public int[] m_PreConditionIds;
    void Start()
    {
        if (CoreEntry.IsMobaGamePlay())
        {
            InvincibleLoop();
        }
    }

    void InvincibleLoop()
    {
        ActorBase actor = gameObject.GetComponent<ActorBase>();
        if (actor != null)
        {
            // Despite its name, deathCount counts living towers, and any one of them keeps the
            // buff.
            int deathCount = 0;
            for (int i = 0; i < m_PreConditionIds.Length; ++i)
            {
                GameObject towerObject = CoreEntry.gGameMgr.GetActorObjectByResID(m_PreConditionIds[i]);
                // Towers that can't be found count as destroyed.
                if (towerObject == null)
                {
                    continue;
                }
                ActorBase towerActor = towerObject.GetComponent<ActorBase>();
                if (towerActor != null && !towerActor.IsDeath())
                {
                    ++deathCount;
                }
            }
            if (deathCount > 0)
            {
                actor.Addbuff(50010, actor);
            }
            else
            {
                actor.RemoveBuff(50010, actor);
            }
        }
        // Reschedules itself even when there is no ActorBase; OnDestroy cancels the pending call.
        Invoke("InvincibleLoop", 2);
    }

    void OnDestroy()
    {
        CancelInvoke("InvincibleLoop");
    }
}
