// Stand-in for NGUI: NGUITools, helpers that create, parent, activate, search and destroy objects, set depths and layers, and save small files.
using System.IO;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty object under the parent, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A copy of the prefab under the parent, named like the prefab, placed at the parent's origin at scale one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go == null) return null;
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A new widget under the object, drawn above the widgets already there.</summary>
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    /// <summary>Moves the child under the parent, keeping where it is in the world.</summary>
    public static void SetChild(GameObject parent, GameObject child)
    {
        child.transform.parent = parent != null ? parent.transform : null;
    }

    /// <summary>
    /// Turns the object on or off. Turning it on also turns on its children where none of them is
    /// on, so a prefab saved with everything off shows.
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; ++i)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>The first T on the object or above it.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component { return trans != null ? FindInParents<T>(trans.gameObject) : null; }

    /// <summary>Destroys the object; a GameObject leaves its parent at once.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    /// <summary>Adds the adjustment to the depth of every panel (or, where there is none, every widget) under the object; returns what it changed: 1 for panels, 2 for widgets, 0 for nothing.</summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null) return 0;
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        if (go.GetComponent<UIPanel>() != null && panels.Length > 0)
        {
            foreach (UIPanel p in panels) p.depth += adjustment;
            return 1;
        }
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget w in widgets) w.depth += adjustment;
        return widgets.Length > 0 ? 2 : 0;
    }

    /// <summary>Puts the object's widgets above the other widgets under the same root.</summary>
    public static void BringForward(GameObject go)
    {
        int next = CalculateNextDepth(go.transform.root.gameObject);
        int lowest = int.MaxValue;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) lowest = Mathf.Min(lowest, w.depth);
        if (lowest != int.MaxValue && lowest < next) AdjustDepth(go, next - lowest);
    }

    /// <summary>One more than the highest widget depth under the object.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }

    /// <summary>The camera that shows the layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Camera.allCameras) if ((cam.cullingMask & mask) != 0) return cam;
        return null;
    }

    /// <summary>Writes the bytes to a file of that name in the persistent data folder.</summary>
    public static bool Save(string fileName, byte[] bytes)
    {
        try
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes ?? new byte[0]);
            return true;
        }
        catch (IOException) { return false; }
    }

    /// <summary>The bytes of a file saved with Save, or null where there is none.</summary>
    public static byte[] Load(string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }
}
