using UnityEngine;

/// <summary>
/// Base of the game's small UI items: finds the widgets of its own prefab by object name.
/// </summary>
public class Common_Base : MonoBehaviour
{
    /// <summary>
    /// Returns the T on the first object under this one (itself included, hidden ones too) whose
    /// name is exactly name, or null when there is none.
    /// </summary>
    public T FindComponentDeepSearch<T>(string name) where T : Component
    {
        T[] components = this.transform.GetComponentsInChildren<T>(true);
        for (int i = 0; i < components.Length; ++i)
        {
            if (components[i].name == name)
            {
                return components[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The UIPanel that draws tran: the nearest one on tran or above it, or null.
    /// </summary>
    public UIPanel FindPanel(Transform tran)
    {
        while (tran != null)
        {
            UIPanel panel = tran.GetComponent<UIPanel>();
            if (panel != null)
            {
                return panel;
            }
            tran = tran.parent;
        }
        return null;
    }
}
