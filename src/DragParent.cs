using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A long scrolling list drawn with a fixed number of item objects (BaseDragChild): the data item
/// with index i sits at x = (i % itemInRow) * width, y = -(i / itemInRow) * height, and only the
/// items_num data items from the first visible row (vertical lists) or column (horizontal lists)
/// have an object. When the scroll view's panel moves (its local position is the scroll offset, as
/// UIExtension.ResetPanel resets it) the objects are handed the data that has come into view.
/// </summary>
public class DragParent : MonoBehaviour
{
    /// <summary>
    /// Every item object made by this list, in slot order.
    /// </summary>
    public List<BaseDragChild> mActiveDragChildGroup = new List<BaseDragChild>();

    private List<object> mShowData = new List<object>();
    private GameObject mPrefab;
    private int mItemsNum;
    private int mWidth;
    private int mHeight;
    private int mItemInRow = 1;
    private bool mIsVer = true;
    private int mFirstIndex;
    private UIPanel mPanel;

    /// <summary>
    /// Builds the list anew from items_data. The last two flags are passed by some screens; nothing
    /// in their code says what they change, and the list does not use them.
    /// </summary>
    public void Init<T>(GameObject prefab, int items_num, List<T> items_data, int width, int height, int itemInRow = 1, bool m_isVer = true, bool extra1 = false, bool extra2 = false)
    {
        for (int i = 0; i < mActiveDragChildGroup.Count; i++)
        {
            if (mActiveDragChildGroup[i] != null)
            {
                Destroy(mActiveDragChildGroup[i].gameObject);
            }
        }
        mActiveDragChildGroup.Clear();

        mPrefab = prefab;
        mItemsNum = items_num;
        mWidth = width;
        mHeight = height;
        mItemInRow = Mathf.Max(1, itemInRow);
        mIsVer = m_isVer;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        SetData(items_data);
        mFirstIndex = GetFirstIndex();
        Refresh(true);
    }

    /// <summary>
    /// New data for the same list: item objects that keep their data index get UpdateData, the
    /// others Init.
    /// </summary>
    public void UpdateShowData<T>(List<T> items_data)
    {
        SetData(items_data);
        int first = GetFirstIndex();
        bool moved = first != mFirstIndex;
        mFirstIndex = first;
        Refresh(moved);
    }

    void LateUpdate()
    {
        if (mPrefab == null)
        {
            return;
        }
        int first = GetFirstIndex();
        if (first != mFirstIndex)
        {
            mFirstIndex = first;
            Refresh(true);
        }
    }

    void SetData<T>(List<T> items_data)
    {
        mShowData.Clear();
        if (items_data != null)
        {
            for (int i = 0; i < items_data.Count; i++)
            {
                mShowData.Add(items_data[i]);
            }
        }
    }

    /// <summary>
    /// Index of the first data item that has an object, from the scroll offset; it never leaves
    /// objects unused at the end of the data.
    /// </summary>
    int GetFirstIndex()
    {
        int first = 0;
        if (mPanel != null)
        {
            Vector3 offset = mPanel.transform.localPosition;
            if (mIsVer && mHeight > 0)
            {
                first = Mathf.FloorToInt(Mathf.Max(0f, offset.y) / mHeight) * mItemInRow;
            }
            else if (!mIsVer && mWidth > 0)
            {
                first = Mathf.FloorToInt(Mathf.Max(0f, -offset.x) / mWidth);
            }
        }
        int last = Mathf.Max(0, mShowData.Count - mItemsNum);
        if (mIsVer && last % mItemInRow != 0)
        {
            last += mItemInRow - last % mItemInRow;
        }
        return Mathf.Min(first, last);
    }

    void Refresh(bool rebind)
    {
        int count = Mathf.Min(mItemsNum, mShowData.Count);
        while (mActiveDragChildGroup.Count < count)
        {
            GameObject go = NGUITools.AddChild(gameObject, mPrefab);
            BaseDragChild child = go.GetComponent<BaseDragChild>();
            child.mIndex = mActiveDragChildGroup.Count;
            child.mDataIndex = -1;
            mActiveDragChildGroup.Add(child);
        }

        for (int slot = 0; slot < mActiveDragChildGroup.Count; slot++)
        {
            BaseDragChild child = mActiveDragChildGroup[slot];
            if (child == null)
            {
                continue;
            }
            int dataIndex = mFirstIndex + slot;
            if (slot >= count || dataIndex >= mShowData.Count)
            {
                child.mDataIndex = -1;
                child.gameObject.SetActive(false);
                continue;
            }
            child.gameObject.SetActive(true);
            child.transform.localPosition = new Vector3((dataIndex % mItemInRow) * mWidth, -(dataIndex / mItemInRow) * mHeight, 0f);
            if (rebind || child.mDataIndex != dataIndex)
            {
                child.mDataIndex = dataIndex;
                child.Init(mShowData[dataIndex]);
            }
            else
            {
                child.UpdateData(mShowData[dataIndex]);
            }
        }
    }
}
