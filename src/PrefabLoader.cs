/*
 * Instantiates the prefab loaded from m_Path as a child on Awake, exposing it as LoadedObject.
 */
using UnityEngine;
using RENNOTIA;

public class PrefabLoader : MonoBehaviour 
{
    public string m_Path;
    [HideInInspector]
    public GameObject LoadedObject = null;

    void Awake()
    {
        // If an instance is already set, nothing is loaded again.
        if (LoadedObject != null) return;

        var go = (GameObject)CoreEntry.gResLoader.LoadResource(m_Path);
        if (go == null) return;

        LoadedObject = NGUITools.AddChild(gameObject, go);
    }
}
