/*
 * Abstract base for children of a drag-scroll list. It needs a UIDragScrollView on the same object
 * and caches its Transform lazily in mTran. It carries mIndex and mDataIndex, and subclasses must
 * implement Init.
 */
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public abstract class BaseDragChild:MonoBehaviour
{
	private Transform tran;
	public Transform mTran{get{
			if(tran == null)
			{
				tran = transform;
			}
			return tran;
		}}
	public int mIndex{set;get;}
	/// <summary>
	/// The data index.
	/// 因为拥有了维度的概念  表示所拥有的数据在维度里面的下标
	/// </summary>
	public int mDataIndex{set;get;}
	public abstract void Init (object data);
	public virtual void UpdateData(object data){
	}
}
