using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// Small static helpers shared by the screens: showing and hiding parts, label text, loading
/// resources through the game's loader, and walking collections.
/// </summary>
public static class CommonTools
{
    private static Dictionary<string, UIAtlas> s_atlasCache = new Dictionary<string, UIAtlas>();

    /// <summary>The screens hidden by SetRenderActive, with the parts that were shown then.</summary>
    private static Dictionary<Transform, List<GameObject>> s_hiddenScreens = new Dictionary<Transform, List<GameObject>>();

    /// <summary>
    /// Shows or hides a part of a screen; a null transform is ignored. A screen (PanelBase) or a
    /// card-upgrade tab (CUPanelBase) is hidden by hiding its parts while its own object stays
    /// active, so its coroutines and listeners keep running (CommonTopBar starts its enter
    /// animation before it shows again; a hidden tab takes the card chosen meanwhile); showing it
    /// brings back the parts that were shown.
    /// </summary>
    public static void SetRenderActive(this Transform trans, bool active)
    {
        if (trans == null)
        {
            return;
        }
        if (trans.GetComponent<PanelBase>() == null && trans.GetComponent<CUPanelBase>() == null)
        {
            if (trans.gameObject.activeSelf != active)
            {
                trans.gameObject.SetActive(active);
            }
            return;
        }
        List<GameObject> shownParts;
        if (active)
        {
            trans.gameObject.SetActive(true);
            if (s_hiddenScreens.TryGetValue(trans, out shownParts))
            {
                s_hiddenScreens.Remove(trans);
                foreach (GameObject part in shownParts)
                {
                    if (part != null)
                    {
                        part.SetActive(true);
                    }
                }
            }
        }
        else if (!s_hiddenScreens.ContainsKey(trans))
        {
            shownParts = new List<GameObject>();
            foreach (Transform child in trans)
            {
                if (child.gameObject.activeSelf)
                {
                    shownParts.Add(child.gameObject);
                    child.gameObject.SetActive(false);
                }
            }
            s_hiddenScreens[trans] = shownParts;
        }
    }

    /// <summary>
    /// True when the part is shown (its own active flag is on and, for a screen, SetRenderActive
    /// has not hidden it); a null transform is not shown.
    /// </summary>
    public static bool IsRenderActive(Transform trans)
    {
        return trans != null && trans.gameObject.activeSelf && !s_hiddenScreens.ContainsKey(trans);
    }

    /// <summary>
    /// Writes any value's text into the label, e.g. SetText(label, 12) shows "12"; null writes an
    /// empty text, and a null label is ignored.
    /// </summary>
    public static void SetText(UILabel label, object value)
    {
        if (label == null)
        {
            return;
        }
        label.text = value == null ? string.Empty : value.ToString();
    }

    /// <summary>
    /// Runs the action on every item; a null collection or action does nothing.
    /// </summary>
    public static void ApplyAllItem<T>(this IEnumerable<T> items, Action<T> action)
    {
        if (items == null || action == null)
        {
            return;
        }
        foreach (T item in items)
        {
            action(item);
        }
    }

    /// <summary>
    /// Loads a resource of type T by path through the game's loader; null when it is missing or of
    /// another type.
    /// </summary>
    public static T LoadResouce<T>(string path) where T : UnityEngine.Object
    {
        return CoreEntry.gResLoader.Load(path, typeof(T), 0, string.Empty) as T;
    }

    /// <summary>
    /// True (and logged) when an event came without its network message, so the handler must stop.
    /// </summary>
    public static bool IsEventMsgNull(EventParameter parameter)
    {
        if (parameter == null || parameter.msgParameter == null)
        {
            LogMgr.UnityError("event message is null");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys every child of the transform (at the end of the frame, as Destroy does) and
    /// detaches them at once, so childCount is 0 right after.
    /// </summary>
    public static void CleanUpChild(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            Transform child = trans.GetChild(i);
            child.parent = null;
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// The atlas on the prefab at the path (e.g. "UI/Atlas/Common/Common"), loaded once and then
    /// kept; null when there is no such prefab or it carries no atlas.
    /// </summary>
    public static UIAtlas GetAtlas(string path)
    {
        UIAtlas atlas;
        if (s_atlasCache.TryGetValue(path, out atlas) && atlas != null)
        {
            return atlas;
        }
        GameObject go = LoadResouce<GameObject>(path);
        atlas = go == null ? null : go.GetComponent<UIAtlas>();
        if (atlas != null)
        {
            s_atlasCache[path] = atlas;
        }
        return atlas;
    }
}
