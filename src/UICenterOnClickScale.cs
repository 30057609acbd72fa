using UnityEngine;

/// <summary>
/// A page of a UICenterOnChild list (girls, assist skills): index is the page it stands for, and a
/// click centres the list on it, as UICenterOnClick does; OnClick may also be called from code.
/// </summary>
public class UICenterOnClickScale : UICenterOnClick
{
    public void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null)
        {
            center.CenterOn(transform);
        }
    }
}
