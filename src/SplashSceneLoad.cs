/*
    自动加载下个场景
*/
using UnityEngine;
using System.Collections;
using LitJson;

public class SplashSceneLoad : MonoBehaviour {
    public float WaitTime = 1f;
    IEnumerator Start()
    {
        // WaitForSeconds counts scaled time, so a zero time scale delays the scene load
        // indefinitely.
        yield return new WaitForSeconds(WaitTime);
        RENNOTIA.CoreEntry.gResLoader.LoadLevel("UpdateScene", 8f);
    }
}
