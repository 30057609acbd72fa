/*
 * Runs a drop-down sort menu. The toggle button opens or closes it, rotating the arrow and scaling
 * the menu vertically with a tween. Choosing an item shows that item's label text and passes the
 * item's position to PanelCardTeam.onSortBtn.
 */
using UnityEngine;
using System.Collections;

public class CardTeamPopImpl : MonoBehaviour
{
    public GameObject menu;
    public GameObject m_dir;
    public UILabel m_curSelLable;
    public UIButton[] m_menuItemArray;

    private PanelCardTeam m_PanelCardTeam;
    private bool isShow = false;
    private float MENU_ANIM_TIME = 0.2f;

	void Start ()
    {
        int index = 0;
        // Each button's m_tagID becomes its position in m_menuItemArray, and that value is what
        // onSortBtn receives.
        foreach (var btn in m_menuItemArray)
        {
            UIEventListener.Get(btn.gameObject).onClick = onBtnMenuItem;
            btn.m_tagID = index++;
        }

        m_PanelCardTeam = NGUITools.FindInParents<PanelCardTeam>(this.gameObject);

	}

    void OnEnable()
    {
        menu.gameObject.SetActive(false);
    }

    public void onBtnShowPopMenu()
    {
        showMenu(!isShow);
    }

    public void showMenu(bool show)
    {
		// While GuidMgr.Instance.WuJiang is true the call is ignored and isShow keeps its value.
		if (GuidMgr.Instance.WuJiang == true)
			return;
        isShow = show;
        if (isShow)
            TweenRotation.Begin(m_dir, 0.5f, Quaternion.Euler(new Vector3(0, 0, 90)));
        else
            TweenRotation.Begin(m_dir, 0.5f, Quaternion.Euler(new Vector3(0, 0, 0)));

        StartCoroutine(MenuAnimation());
    }

    IEnumerator MenuAnimation()
    {
        if (isShow)
        {
            menu.gameObject.SetActive(isShow);
            menu.transform.localScale = new Vector3(1, 0, 1);
            TweenScale.Begin(menu.gameObject, MENU_ANIM_TIME, Vector3.one);
        }
        else
        {
            TweenScale.Begin(menu.gameObject, MENU_ANIM_TIME, new Vector3(1, 0, 1));
            // isShow is read again after the wait, so reopening within MENU_ANIM_TIME leaves the
            // menu active.
            yield return new WaitForSeconds(MENU_ANIM_TIME);
            menu.gameObject.SetActive(isShow);
        }
    }

    public void onBtnMenuItem(GameObject go)
    {
        // Items without a child named Label do nothing.
        Transform lbObj = go.transform.FindChild("Label");
        if (lbObj != null)
        {
            
            m_curSelLable.text = lbObj.GetComponent<UILabel>().text;
            showMenu(false);
            m_PanelCardTeam.onSortBtn(go.GetComponent<UIButton>().m_tagID);
        }
    }
}
