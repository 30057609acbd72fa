using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 详情类活动界面的基类
/// </summary>
public class BaseActivitySinglePanel : MonoBehaviour
{
    /// <summary>
    /// Pooled row objects: rows handed out since the last cleanup sit in ActiveItemGroup, and
    /// hidden ones wait in DisableItemGroup for reuse.
    /// </summary>
    public UIScrollView mUIScrollView;
    private List<GameObject> ActiveItemGroup = new List<GameObject>();
    private Queue<GameObject> DisableItemGroup = new Queue<GameObject>();
    public OperationalActivityToggle m_curToggle;        //所属活动的toggle，用来拿活动时间。
    public bool IsShow = false;
    /// <summary>
    /// A reused row is shown again (CleanUpActiveItem hid it). Only a new row is parented to
    /// objGrid, and a pooled row keeps its first parent.
    /// </summary>
    public GameObject GetItemObj(GameObject objGrid, GameObject itemPrefab)
    {
        GameObject target = null;
        if (DisableItemGroup.Count > 0)
        {
            target = DisableItemGroup.Dequeue();
            CommonTools.SetRenderActive(target.transform, true);
        }
        else
        {
            GameObject go = NGUITools.AddChild(objGrid.gameObject, itemPrefab);
            
            target = go;
        }
        ActiveItemGroup.Add(target);
        return target;
    }
    /// <summary>
    /// Hides every row handed out and moves it to the reuse queue. Rows are never destroyed, so the
    /// pool grows only up to the largest list shown so far.
    /// </summary>
    public void CleanUpActiveItem()
    {
        for (int i = 0; i < ActiveItemGroup.Count; i++)
        {
            CommonTools.SetRenderActive(ActiveItemGroup[i].transform, false);
            DisableItemGroup.Enqueue(ActiveItemGroup[i]);
        }
        ActiveItemGroup.Clear();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        IsShow = true;
        CommonTools.SetRenderActive(transform, true);
    }
    /// <summary>
    /// 不显示
    /// </summary>
    public virtual void Hide()
    {
        IsShow = false;
        CommonTools.SetRenderActive(transform, false);
    }
}
