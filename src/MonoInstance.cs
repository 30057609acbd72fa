/*
 * Provides one lazily created MonoBehaviour that lives across scene loads. OnDestroy clears the
 * static reference, so the next access to Instance builds a new one.
 */
using UnityEngine;

public class MonoInstance : MonoBehaviour 
{
    private static MonoInstance instance;
    public static MonoInstance Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new GameObject("MonoInstance").AddComponent<MonoInstance>();
            }
            return MonoInstance.instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        instance = null;
    }
}
