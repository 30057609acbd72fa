// Stand-in for NGUI: UICenterOnChild and UICenterOnClick; scrolls its scroll view so that one child sits in the middle of the view, and pages through the children by their index.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void PageChangeEvent(int pageIndex);

    GameObject mCenteredObject;
    PageChangeEvent mPageChange;
    int mLastPage = int.MinValue;

    /// <summary>The centred child: the last one centred on, else the one nearest the middle of the view.</summary>
    public GameObject curCenterObj
    {
        get
        {
            if (mCenteredObject != null && mCenteredObject.transform.parent == transform) return mCenteredObject;
            Transform t = FindClosest();
            return t != null ? t.gameObject : null;
        }
    }

    /// <summary>The page of the centred child (its UICenterOnClick index, or its place among the children).</summary>
    public int CurCenterObjIndex { get { GameObject go = curCenterObj; return go != null ? PageOf(go.transform) : -1; } }

    public void regPageChangeEvent(PageChangeEvent ev) { mPageChange = ev; }

    void OnEnable() { Recenter(); }

    public void gotoPage(int pageIndex)
    {
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf && PageOf(child) == pageIndex) { CenterOn(child); return; }
        }
    }

    public void gotoNextPage() { gotoPage(CurCenterObjIndex + 1); }
    public void gotoPrePage() { gotoPage(CurCenterObjIndex - 1); }

    /// <summary>Centres on the child nearest the middle of the view.</summary>
    void Recenter()
    {
        Transform closest = FindClosest();
        if (closest != null) CenterOn(closest);
    }

    /// <summary>Moves the scroll view so the target sits in the middle of its clip region.</summary>
    public void CenterOn(Transform target)
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (target == null || sv == null || sv.panel == null) return;
        Vector4 clip = sv.panel.finalClipRegion;
        Vector3 pos = sv.panel.transform.InverseTransformPoint(target.position);
        Vector3 move = new Vector3(clip.x - pos.x, clip.y - pos.y, 0f);
        if (!sv.canMoveHorizontally) move.x = 0f;
        if (!sv.canMoveVertically) move.y = 0f;
        sv.MoveRelative(move);

        mCenteredObject = target.gameObject;
        int page = PageOf(target);
        if (page != mLastPage)
        {
            mLastPage = page;
            if (mPageChange != null) mPageChange(page);
        }
    }

    Transform FindClosest()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        Transform t = transform;
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            float d = 0f;
            if (sv != null && sv.panel != null)
            {
                Vector4 clip = sv.panel.finalClipRegion;
                Vector3 pos = sv.panel.transform.InverseTransformPoint(child.position);
                d = (new Vector2(pos.x, pos.y) - new Vector2(clip.x, clip.y)).sqrMagnitude;
            }
            if (closest == null || d < best) { best = d; closest = child; }
        }
        return closest;
    }

    static int PageOf(Transform t)
    {
        UICenterOnClick c = t.GetComponent<UICenterOnClick>();
        return c != null ? c.index : t.GetSiblingIndex();
    }
}

public class UICenterOnClick : MonoBehaviour
{
    /// <summary>The page this child stands for in its UICenterOnChild.</summary>
    public int index;

    void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null) center.CenterOn(transform);
    }
}
