// Stand-in for NGUI: SpringPanel, moves a scroll view's panel toward a target position over the frames.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    UIScrollView mDrag;

    void Update()
    {
        float delta = Time.unscaledDeltaTime;
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * delta));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        Move(after - before);
    }

    void Move(Vector3 offset)
    {
        if (mDrag == null) mDrag = GetComponent<UIScrollView>();
        if (mDrag != null) mDrag.MoveRelative(offset);
        else transform.localPosition += offset;
    }

    /// <summary>Starts (or retargets) the spring on the object.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
