/*
 * Base for sub-panels owned by a parent of type T. InitParent stores the parent in mParent, and
 * UpdatePanel does nothing unless overridden.
 */
using UnityEngine;
using RENNOTIA;

public abstract class BaseSubPanel<T> : BaseUITransformShow
{
	protected T mParent;
    public abstract void ShowPanel(params object[] param);

    public virtual void InitParent(T parent)
    {
		mParent = parent;
	}
    public virtual void UpdatePanel(params object[] param)
    {

    }

}
