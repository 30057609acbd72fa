// Stand-in for NGUI: UITable, lays its children out in a table whose columns and rows are as wide and tall as their largest content.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

    /// <summary>Set to lay the children out again on the next Update.</summary>
    public bool repositionNow;

    protected virtual void Start() { Reposition(); }

    protected virtual void Update() { if (repositionNow) Reposition(); }

    /// <summary>The children to lay out (the active ones where hideInactive), in the order of the sorting flag.</summary>
    public List<Transform> children
    {
        get
        {
            List<Transform> list = new List<Transform>();
            Transform t = transform;
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
            }
            switch (sorting)
            {
                case Sorting.Alphabetic: list.Sort(UIGrid.SortByName); break;
                case Sorting.Horizontal: list.Sort(UIGrid.SortHorizontal); break;
                case Sorting.Vertical: list.Sort(UIGrid.SortVertical); break;
                case Sorting.Custom: if (onCustomSort != null) list.Sort(onCustomSort); break;
            }
            return list;
        }
    }

    public BetterList<Transform> GetChildList()
    {
        BetterList<Transform> list = new BetterList<Transform>();
        foreach (Transform t in children) list.Add(t);
        return list;
    }

    /// <summary>Destroys every child; they leave the table at once.</summary>
    public void DestroyAll()
    {
        Transform t = transform;
        while (t.childCount > 0) NGUITools.Destroy(t.GetChild(0).gameObject);
    }

    /// <summary>Places each child so its content's top-left corner sits at the corner of its cell.</summary>
    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> list = children;
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(1, rows)];
        for (int i = 0; i < list.Count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 scale = list[i].localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }

        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                int i = r * cols + c;
                Bounds b = bounds[i];
                Transform t = list[i];
                Vector3 pos = t.localPosition;
                pos.x = x + padding.x - b.min.x;
                pos.y = direction == Direction.Down ? -(y + padding.y) - b.max.y : y + padding.y - b.min.y;
                t.localPosition = pos;
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
        if (onReposition != null) onReposition();
    }
}
