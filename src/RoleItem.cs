/*
 * A clickable role portrait that works with RoleSelectionMgr, which it finds on the "Logic" object
 * at start; without it, clicks do nothing. In the roster (Selecting), a click toggles the role in
 * or out of the selection. Copies placed in the slots are set to Selected, and a click on one
 * makes that role the one previewed.
 */
using UnityEngine;

public class RoleItem : MonoBehaviour 
{
    public enum RoleItemType
    {
        Selecting,     // 正在选择的
        Selected,   // 选择完成的
    }

    public int mPower = 0;               // 实力点数
    public GameObject mBorderIcon;      // 角色头像上边边框
    public GameObject mSelectedIcon;    // 是否被选择的图标
    public RoleItemType mRoleItemType = RoleItemType.Selecting;
    public string mRoleName = string.Empty;
    public string mRoleResPath = string.Empty;

    private RoleSelectionMgr mRoleSelectionMgr;
    private bool mCheck = false;

	void Start () 
	{
		GameObject go = GameObject.Find("Logic");
		if(go)
		{
			mRoleSelectionMgr = go.GetComponent<RoleSelectionMgr>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnClick()
	{
		if(mRoleSelectionMgr)
		{
			if(mRoleItemType == RoleItemType.Selecting)
			{
				// mCheck tracks whether this roster item is selected. Deselecting leaves restoring
				// the color and check icon to the manager, which calls CancelSelect and so Reset.
				if (!mCheck)
				{
					UIButton uiButton = this.GetComponent<UIButton>();
			        uiButton.defaultColor = Color.gray;
			        uiButton.hover = Color.gray;
					mRoleSelectionMgr.OnSelectRole(this);
					mSelectedIcon.SetActive(true);
                    mCheck = true;
				}
				else
				{
					mRoleSelectionMgr.OnCancelSelectRole(this);
					mCheck = false;
				}
			}
			else if(mRoleItemType == RoleItemType.Selected)
			{
				mRoleSelectionMgr.SwitchRole(this);
			}
		}
	}

    public void Reset()
    {
        if (this.mBorderIcon != null)
            this.mBorderIcon.SetActive(false);

        if (this.mSelectedIcon != null)
            this.mSelectedIcon.SetActive(false);

        // Requires a UIButton on the same object.
        UIButton uiButton = this.GetComponent<UIButton>();
        uiButton.defaultColor = Color.white;
        uiButton.hover = Color.white;
        uiButton.isEnabled = true;

        this.mCheck = false;
    }

    public void CancelSelect()
    {
        this.Reset();
    }
}
