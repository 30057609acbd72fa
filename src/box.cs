/*
 * One-shot trigger that destroys itself when the main player enters. Other colliders are ignored,
 * and nothing happens when the team manager or player is missing.
 */
using RENNOTIA;
using UnityEngine;
using LitJson;

public class box : MonoBehaviour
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
        }

    }

}
