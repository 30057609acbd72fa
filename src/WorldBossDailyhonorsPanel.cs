/*
 * Holds a grid and an item list; Show only clears the grid's children and the tracked items, and
 * InitItemForTime only waits one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBossDailyhonorsPanel : MonoBehaviour
{
    public GameObject GridObj;
    public UIScrollView mUIScrollView;
    List<WorldBossDilyHonorsItem> mItemGroup = new List<WorldBossDilyHonorsItem>();

    GameObject ChildItemPrefab
    {
        get
        {
            return Bundle.AssetBundleLoadManager.Instance.LoadPrefab(string.Empty) as GameObject;
        }
    }

    public void Show()
    {
        CommonTools.CleanUpChild(GridObj.transform);
        mItemGroup.Clear();        
    }

    IEnumerator InitItemForTime()
    {
        yield return null;
    }
}
