/*
 * Base type for the actions an AI event fires, plus a factory that builds the behavior subclass
 * named by a config enum value.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
public class AIBehaviorObj
{
    public AIBehaviorObj()
    {

    }

    public virtual void DoWork(AIEventObj eventObj)
    {
      

    }

    public static AIBehaviorObj CreatAIBehaviorObj(AIBehaviorDesc.BetypeEnum type)
    {
        AIBehaviorObj newObj = null;

        // Only STORY, TALK and SKILL map to a behavior; any other value returns null, and the
        // event that asked for it is then dropped.
        switch(type)
        {
            case AIBehaviorDesc.BetypeEnum.STORY:
                newObj = new StoryBehavior();
                break;
            case AIBehaviorDesc.BetypeEnum.TALK:
                newObj = new TalkBehavior();
                break;
            case AIBehaviorDesc.BetypeEnum.SKILL:
                newObj = new SkillBehavior();
                break;


        }
      
        return newObj;
    }

}
}
