// Stand-in for NGUI: UIGrid, lays its children out in cells of a fixed size, in the order its sorting flag says.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

    /// <summary>Set to lay the children out again on the next Update.</summary>
    public bool repositionNow;

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>The children to lay out (the active ones where hideInactive), in the order of the sorting flag.</summary>
    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: list.Sort(SortByName); break;
            case Sorting.Horizontal: list.Sort(SortHorizontal); break;
            case Sorting.Vertical: list.Sort(SortVertical); break;
            case Sorting.Custom: if (onCustomSort != null) list.Sort(onCustomSort); break;
        }
        return list;
    }

    internal static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
    internal static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    internal static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    public Transform GetChild(int index)
    {
        BetterList<Transform> list = GetChildList();
        return index < list.size ? list[index] : null;
    }

    /// <summary>Puts the object under the grid and lays the grid out again.</summary>
    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    /// <summary>Takes every child out of the grid, so a Reposition in the same frame no longer counts them.</summary>
    public void RemoveAllChild()
    {
        transform.DetachChildren();
    }

    /// <summary>Destroys every child; they leave the grid at once.</summary>
    public void DestroyAll()
    {
        Transform t = transform;
        while (t.childCount > 0) NGUITools.Destroy(t.GetChild(0).gameObject);
    }

    /// <summary>Puts the children in their cells: row by row (Horizontal) or column by column (Vertical), maxPerLine to a line.</summary>
    public virtual void Reposition()
    {
        repositionNow = false;
        BetterList<Transform> list = GetChildList();
        int lines = 0, along = 0;
        for (int i = 0; i < list.size; ++i)
        {
            int a = maxPerLine > 0 ? i % maxPerLine : i;
            int b = maxPerLine > 0 ? i / maxPerLine : 0;
            along = Mathf.Max(along, a);
            lines = Mathf.Max(lines, b);
        }
        // The extent of the cells, to place them about the pivot.
        float maxX = (arrangement == Arrangement.Horizontal ? along : lines) * cellWidth;
        float maxY = (arrangement == Arrangement.Horizontal ? lines : along) * cellHeight;
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx = Mathf.Lerp(0f, maxX, po.x);
        float fy = Mathf.Lerp(-maxY, 0f, po.y);

        for (int i = 0; i < list.size; ++i)
        {
            int a = maxPerLine > 0 ? i % maxPerLine : i;
            int b = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? a : b;
            int row = arrangement == Arrangement.Horizontal ? b : a;
            Transform child = list[i];
            child.localPosition = new Vector3(col * cellWidth - fx, -row * cellHeight - fy, child.localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}
