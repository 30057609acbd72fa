/*
 * Turns a fired event into a story trigger, passing its first two behavior parameters through the
 * event manager.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
public class StoryBehavior : AIBehaviorObj
{
    public StoryBehavior()
    {

    }

    public override void DoWork(AIEventObj eventObj)
    {
        EventParameter parameter = new EventParameter();
        parameter.intParameter1 = eventObj.desc.beParInt[0];
        parameter.intParameter2 = eventObj.desc.beParInt[1];

        // Only blood and distance triggers raise an event; any other aitype does nothing.
        if (eventObj.desc.aitype == (int)AIBehaviorDesc.AitypeEnum.BLOOD)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_NpcBlood, parameter);
        }
        else if (eventObj.desc.aitype == (int)AIBehaviorDesc.AitypeEnum.DIS)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_NpcField, parameter);
        }
    }
}
}
