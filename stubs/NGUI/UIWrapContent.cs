// Stand-in for NGUI: UIWrapContent, lays its children in a row or column itemSize apart along its scroll view's axis.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;

    void Start() { SortBasedOnScrollMovement(); }

    void SortBasedOnScrollMovement()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        bool horizontal = sv == null || sv.movement != UIScrollView.Movement.Vertical;
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            child.localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
    }
}
