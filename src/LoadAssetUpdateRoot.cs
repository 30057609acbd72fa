/*
 * When woken, it creates the asset update UI from a Resources prefab. A context menu item opens
 * the persistent data folder.
 */
using UnityEngine;

public class LoadAssetUpdateRoot : MonoBehaviour 
{
    [ContextMenu("ShowUserPath")]
    void ShowUserPath()
    {
        Application.OpenURL(Application.persistentDataPath);
    }

    void Awake()
    {
        Instantiate(Resources.Load<GameObject>("UI/Prefabs/AssetUpdateUI/AssetUpdateUIRoot"));
    }
}
