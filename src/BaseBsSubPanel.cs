/*
 * Base for sub-panels: shows or hides renderers under its transform and records the flag.
 */
using UnityEngine;

public class BaseBsSubPanel : MonoBehaviour
{
    public bool IsRenderActive = false;

    public virtual void SetRenderActive(bool flag)
    {
        if (flag && !gameObject.activeSelf)
            gameObject.SetActive(true);
        CommonTools.SetRenderActive(transform, flag);
        IsRenderActive = flag;
    }
}
