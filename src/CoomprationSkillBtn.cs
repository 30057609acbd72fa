/*
 * Skill button that takes its icon from the skill combo table and hides the item tips dialog when
 * the press is released.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class CoomprationSkillBtn : MonoBehaviour
{
    public UISprite m_icon;

    private int m_skillID;
    public int SkillID
    {
        get { return m_skillID; }
        set
        {
            // Setting the ID also reskins the button. An ID with no combo record keeps the
            // previous sprites.
            m_skillID = value;
            SkillComboDesc desc = CsvLoader.GetRecordSkillComboDesc(m_skillID);
            if (desc != null)
            {
                transform.Find("Background").GetComponent<UISprite>().spriteName = desc.skillIcon;

                // The same sprite is used for the normal, hover and pressed states, so the icon
                // stays the same whatever the button state.
                GetComponent<UIButton>().normalSprite = desc.skillIcon;
                GetComponent<UIButton>().hoverSprite = desc.skillIcon;
                GetComponent<UIButton>().pressedSprite = desc.skillIcon;
            }

        }
    }


    void Awake()
    {
        m_icon = transform.FindChild("Background").GetComponent<UISprite>();
    }

    // Use this for initialization
	void Start () {
        UIEventListener.Get(gameObject).onPress = OnItemPress;
	}

    // Item点击事件.
    public void OnItemPress(GameObject obj,bool state)
    {
        if (state == true)
        {
        }
        else
        {
            // Pressing down does nothing; only the release closes the tips dialog.
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }
}
