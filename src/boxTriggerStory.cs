/*
 * One-shot trigger: when the main player enters, it destroys itself and raises
 * GE_STORY_TIGGER_Guide. The event carries the global config's fightStoryID as intParameter1.
 */
using RENNOTIA;
using UnityEngine;
using LitJson;
using Configs;

public class boxTriggerStory : MonoBehaviour
{
    
    // Use this for initialization
    void Awake()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (CoreEntry.gTeamMgr == null)
            return;
        if (CoreEntry.gTeamMgr.MainPlayer == null)
            return;

        //break trigger
        if (other.gameObject == CoreEntry.gTeamMgr.MainPlayer)
        {

            Destroy(gameObject);

			GlobalConfigure config = CsvMgr.GetGlobalConfig();
			EventParameter para = new EventParameter();
			para.intParameter1 = config.fightStoryID;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_Guide, para);

        }

    }

}
