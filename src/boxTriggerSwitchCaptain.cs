/*
 * One-shot trigger: when the main player enters, it destroys itself and raises
 * GE_Guide_SwitchCaption. Other colliders are ignored.
 */
using RENNOTIA;
using UnityEngine;
using LitJson;
using Configs;

public class boxTriggerSwitchCaptain : MonoBehaviour
{
    public boxTriggerSwitchCaptain()
    {
    }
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

            // The event is raised with a null parameter, so listeners receive no data with it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_SwitchCaption, null);

        }

    }

}
