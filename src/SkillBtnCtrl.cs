/*
 * Shows a skill icon on a button. Setting SkillID looks up its SkillComboDesc and, when one is
 * found, puts the icon on the Background sprite and on the normal, hover and pressed states; an
 * unknown id is stored but changes nothing visible.
 */
using UnityEngine;
using Configs;

public class SkillBtnCtrl : MonoBehaviour {
    public UISprite m_icon;
    private int m_skillID;
    public int SkillID 
    {
        get
        {
            return m_skillID;
        }
        set
        {
            m_skillID = value;
            SkillComboDesc skillComboDesc = Configs.CsvLoader.GetRecordSkillComboDesc(m_skillID);
            if (skillComboDesc != null)
            {
                transform.Find("Background").GetComponent<UISprite>().spriteName = skillComboDesc.skillIcon;  
                GetComponent<UIButton>().normalSprite = skillComboDesc.skillIcon;
                GetComponent<UIButton>().hoverSprite = skillComboDesc.skillIcon;
                GetComponent<UIButton>().pressedSprite = skillComboDesc.skillIcon;
            }
        }
    }

    void Awake()
    {
        // Awake re-reads m_icon from the Background child, replacing any value set in the
        // Inspector.
        m_icon = transform.FindChild("Background").GetComponent<UISprite>();
    }
	void Start () {
	
	}
	
}
