// Stand-in for NGUI: UIScrollView and UIDragScrollView; a scroll view moves its panel's content by moving the panel and its clip offset, kept within the content's bounds.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;

    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    /// <summary>The box of all widgets under the scroll view, in its own space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    /// <summary>Moves the content; the clip region moves the other way so it stays where it is on screen.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            panel.clipOffset = co;
        }
        UpdateScrollbars(false);
    }

    /// <summary>Moves the content by a distance given in world space.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>Brings the content back inside the clip region on the allowed axes; true where it had to move.</summary>
    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null) return false;
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f) return false;
        if (!instant)
            SpringPanel.Begin(panel.gameObject, transform.localPosition + constraint, 13f);
        else
            MoveRelative(constraint);
        return true;
    }

    /// <summary>
    /// Scrolls so the view shows the given part of the content: 0 is the left (or top) edge, 1 the
    /// right (or bottom) edge.
    /// </summary>
    void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        Bounds b = bounds;
        if (b.size.x == 0f && b.size.y == 0f) return;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float cx = canMoveHorizontally ? Mathf.Lerp(b.min.x + hx, b.max.x - hx, x) : clip.x;
        float cy = canMoveVertically ? Mathf.Lerp(b.max.y - hy, b.min.y + hy, y) : clip.y;
        MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0f));
        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>Scrolls to the content's start, as its contentPivot says (top-left by default).</summary>
    public void ResetPosition()
    {
        Vector2 po = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(po.x, 1f - po.y, false);
        SetDragAmount(po.x, 1f - po.y, true);
    }

    /// <summary>Shows on the scroll bars which part of the content is in view.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (panel == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        if (horizontalScrollBar != null) horizontalScrollBar.value = Amount(b.min.x, b.max.x, clip.x, clip.z, false);
        if (verticalScrollBar != null) verticalScrollBar.value = Amount(b.min.y, b.max.y, clip.y, clip.w, true);
    }

    static float Amount(float min, float max, float centre, float size, bool inverted)
    {
        float range = (max - min) - size;
        if (range <= 0f) return 0f;
        float v = (centre - size * 0.5f - min) / range;
        return Mathf.Clamp01(inverted ? 1f - v : v);
    }

    /// <summary>Moves the content to where the scroll bars say.</summary>
    public void UpdatePosition()
    {
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        if (horizontalScrollBar != null || verticalScrollBar != null) SetDragAmount(x, y, false);
    }

    /// <summary>A turn of the mouse wheel: moves along the scroll axis by a share of the view, then keeps the content in bounds.</summary>
    public void Scroll(float delta)
    {
        if (panel == null) return;
        Vector2 view = panel.GetViewSize();
        float amount = delta * 0.25f;
        if (canMoveVertically) MoveRelative(new Vector3(0f, -amount * view.y, 0f));
        else if (canMoveHorizontally) MoveRelative(new Vector3(amount * view.x, 0f, 0f));
        RestrictWithinBounds(true);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
