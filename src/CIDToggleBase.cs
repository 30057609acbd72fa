/*
 * Base for the card-info tab panels. It holds the card attributes shared with subclasses, and
 * OnRefreshData is the empty hook they override to redraw.
 */
using UnityEngine;
using RENNOTIA;

public class CIDToggleBase : MonoBehaviour {

	#region Properties
	protected PlayerAttr cardAttr;
	public PlayerAttr CardAttr
	{
		set{ cardAttr = value;}
		get{ return cardAttr;}
	}

	#endregion

	// Use this for initialization
	void Start () {
	
	}

	#region Methods 

	public virtual void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public virtual void OnRefreshData(BaseAttr attr)
	{
		
	}

	#endregion

}
