/*
 * Finds RoleSelectionMgr on the "Logic" object at start and forwards each drag delta to it to
 * rotate the preview model.
 */
using UnityEngine;

public class RoleDrag : MonoBehaviour 
{
    private RoleSelectionMgr mRoleSelectionMgr;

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

	void OnDrag(Vector2 delta)
	{
		mRoleSelectionMgr.DragRole(delta);
	}
}
