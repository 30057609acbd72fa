using System.Collections.Generic;
using Extension;
using UnityEngine;

/// <summary>
/// Reuses the item objects of a list that is rebuilt often (icons, rows, tips): GetActiveItem hands
/// out a hidden item when there is one, else makes one from the prefab; CleanUpActiveItem and
/// RecoverActiveItem hide items and keep them for the next GetActiveItem. With useRender an item is
/// hidden the way UIExtension.SetActiveEx hides (moved out of view, its scripts keep running),
/// otherwise it is deactivated.
/// </summary>
public class TempListItemPool<T> where T : Component
{
    public List<T> ActiveItemGroup = new List<T>();
    private List<T> mFreeItemGroup = new List<T>();

    /// <summary>
    /// An item under parent, shown. A reused item is moved under parent and keeps its last local
    /// position, rotation and scale; a new one is made with NGUITools.AddChild.
    /// </summary>
    public T GetActiveItem(GameObject parent, GameObject prefab, bool useRender = true)
    {
        T item = null;
        while (item == null && mFreeItemGroup.Count > 0)
        {
            // Items destroyed with their parent meanwhile are dropped.
            item = mFreeItemGroup[mFreeItemGroup.Count - 1];
            mFreeItemGroup.RemoveAt(mFreeItemGroup.Count - 1);
        }

        if (item == null)
        {
            item = NGUITools.AddChild(parent, prefab).GetComponent<T>();
        }
        else if (item.transform.parent != parent.transform)
        {
            item.transform.parent = parent.transform;
        }

        item.gameObject.SetActive(true);
        if (useRender)
        {
            item.transform.SetActiveEx(true);
        }
        ActiveItemGroup.Add(item);
        return item;
    }

    public void CleanUpActiveItem(bool useRender = true)
    {
        for (int i = 0; i < ActiveItemGroup.Count; i++)
        {
            Hide(ActiveItemGroup[i], useRender);
        }
        ActiveItemGroup.Clear();
    }

    public void RecoverActiveItem(T item, bool useRender = true)
    {
        if (ActiveItemGroup.Remove(item))
        {
            Hide(item, useRender);
        }
    }

    void Hide(T item, bool useRender)
    {
        if (item == null)
        {
            return;
        }
        if (useRender)
        {
            item.transform.SetActiveEx(false);
        }
        else
        {
            item.gameObject.SetActive(false);
        }
        mFreeItemGroup.Add(item);
    }
}
