/*
 * A slot that shows a chosen role's power and hides its lock marker in OnRoleSelect, and reverses
 * both in CancelRoleSelect; RoleSelectionMgr sets mRoleItem.
 */
using UnityEngine;

public class RoleSlot : MonoBehaviour 
{
    [HideInInspector]
    public RoleItem mRoleItem;
    public UIWidget mPowerWidget;      // 实例点数的Widget
    public UILabel mPower;
    public GameObject mLockGO;          // 没有选择角色时的标示/选择人物的时候会隐藏掉

	void Start () 
	{
	}

	void Update () 
	{
	}

	public void OnRoleSelect(RoleItem roteItem)
	{
		this.mPowerWidget.gameObject.SetActive(true);
		this.mLockGO.SetActive(false);

		mPower.text = roteItem.mPower.ToString();
	}

	public void CancelRoleSelect()
	{
		this.mPowerWidget.gameObject.SetActive(false);
		this.mLockGO.SetActive(true);
	}
}
