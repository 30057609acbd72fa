/*
 * A hero-type filter button. A click reports to the parent TeamSetPanel, which calls UpdatePanel
 * on every button with the clicked one, so only that button shows its highlight.
 */
using UnityEngine;
public class TeamSetTypeBtn : BaseSubPanel<TeamSetPanel>
{
    public TeamSetItem.HeroType mType;
    public GameObject mActiveSprite;
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
	}

    public override void ShowPanel(params object[] param)
    {
    }

    public override void UpdatePanel(params object[] param)
    {
        TeamSetTypeBtn mBtn = param[0] as TeamSetTypeBtn;
        mActiveSprite.SetActive(mBtn == this);
    }

    public void OnClickItem(GameObject go)
    {
        // TeamSetPanel's ShowPanel also calls this directly with a null object to select the first
        // type.
        mParent.OnSubPanelCall(this);
    }
}
