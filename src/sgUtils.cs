using UnityEngine;
using RENNOTIA;

/// <summary>
/// Small scene helpers.
/// </summary>
public static class sgUtils
{
    /// <summary>
    /// Loads the prefab at path and puts a copy under parent at its origin; nothing happens when
    /// the prefab is missing.
    /// </summary>
    public static void CreatePrefabAndAttachParent(GameObject parent, string path)
    {
        GameObject prefab = CoreEntry.gResLoader.Load(path) as GameObject;
        if (prefab == null)
        {
            return;
        }
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
    }
}
