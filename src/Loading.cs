using UnityEngine;
using RENNOTIA;
using Configs;

/// <summary>
/// Starts the scene load callback as soon as this loading scene starts.
/// </summary>
public class Loading : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        RENNOTIA.LogMgr.UnityLog.Invoke("     Loading.cs  Start v  ");
        CoreEntry.gSceneMgr.LoadSceneCB();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
