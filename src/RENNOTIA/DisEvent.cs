/*
 * Fires its behavior when any actor of a different actorType lies within a configured distance
 * band of the owner, measured to that actor's collider edge.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
public class DisEvent : AIEventObj
{
    private GameLogicMgr m_gameManager;

    public DisEvent()
    {

    }

    public override void Init(AIBehaviorDesc _desc, AIEvent _parent)
    {
        fCoolTime = 0;
        m_gameManager = CoreEntry.gGameMgr;
    }

    public override void Update(float fElapsed)
    {
        if (CheckCool(fElapsed) == false)
        {
            return;
        }


        GameObject checkObj = null;
        foreach (GameObject gameobj in m_gameManager.actorGameObjectList)
        {
            checkObj = gameobj;
            ActorBase pAB = checkObj.GetComponent<IActorObject>().actorBase;
            // Distance subtracts the other actor's collider radius and 0.2; it must lie between
            // evParInt[1] and evParInt[0]. Example: centers 5 apart, radius 0.8 gives 4.0, which
            // passes for {6, 2}.
            float dis = Vector3.Distance(parent.owner.transform.position, pAB.transform.position) - pAB.mainActorObject.GetColliderRadius() - 0.2f;
            if (dis > desc.evParInt[0])
            {
                continue;
            }

            if (dis < desc.evParInt[1])
            {
                continue;
            }

            if (pAB.actorType == parent.owner.actorType)
            {
                continue;
            }

            fCoolTime = desc.evCoolTime;

            behaviorObj.DoWork(this);
            // Only the first matching actor fires, once per cooldown.
            break;

        }


    }
}
}
