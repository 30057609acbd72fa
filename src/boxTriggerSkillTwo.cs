/*
 * One-shot trigger: when the main player enters, it destroys itself and calls GuidMgr's
 * TriggerSkillTwo. Other colliders are ignored.
 */
using RENNOTIA;
using UnityEngine;
using LitJson;

public class boxTriggerSkillTwo : MonoBehaviour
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
            GuidMgr.Instance.TriggerSkillTwo();
            

        }

    }

}
