/*
 * Guards a button against repeated clicks. Each click disables the BoxCollider, and a coroutine
 * enables it again one second later; enabling the object also restores it at once.
 */
using System.Collections;
using UnityEngine;

public class GetRewardBtnCommon : MonoBehaviour 
{
	BoxCollider mCollider;

	void Awake()
	{
		mCollider = GetComponent<BoxCollider>();
		SetColliderActive(true);
	}

	void OnClick()
	{
		SetColliderActive(false);
		StartCoroutine(SetColliderActiveForTime());
	}

	IEnumerator SetColliderActiveForTime()
	{
		yield return new WaitForSeconds(1f);
		SetColliderActive(true);
	}

	void OnEnable()
	{
		SetColliderActive(true);
	}

	void SetColliderActive(bool flag)
	{
		// Without a BoxCollider on the object, every toggle is silently skipped.
		if(mCollider != null)
		{
			mCollider.enabled = flag;
		}
	}
}
