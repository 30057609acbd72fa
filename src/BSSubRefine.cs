/*
 * Refine sub-panel that hands display and refine actions to its icon container and stops that
 * container's coroutines whenever render visibility changes.
 */
using UnityEngine;

public class BSSubRefine : BaseBsSubPanel
{
    public BSSubRefineIconCOntain mIconContain;

    void OnEnable()
    {
    }

    public void ShowInfo()
    {
        mIconContain.ShowInfo();
    }

    public void OnRefineBtn()
    {
        mIconContain.OnRefine();
    }

    public override void SetRenderActive(bool flag)
    {
        mIconContain.StopAllCoroutines();
        base.SetRenderActive(flag);
    }
}
