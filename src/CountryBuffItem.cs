/*
 * Talent entry that shows a skill's name, description and icon, and marks itself locked or
 * unlocked by star level. Setting StarLevel switches the unlock hint and the button state. Setting
 * SkillID loads the text and icon from the skill table.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class CountryBuffItem : MonoBehaviour {
    public GameObject mIconContain;
    public GameObject mCondionContain;

    public UILabel m_buffName;
    public UILabel m_buffDesc;
    public UILabel m_openDesc;
    public UISprite m_icon;

    // 显示索引.
    public int m_index;
    // 天赋ID.
    public int m_buffID;
    // 激活星级.
    public int m_starLevel;
    // 技能ID.
    public int m_skillID;

    public int BuffID
    {
        set
        {
            m_buffID = value;
        }
        get
        {
            return m_buffID;
        }
    }

    public int StarLevel
    {
        get { return m_starLevel; }
        set {
            m_starLevel = value;
            // A negative level hides the unlock hint and sets the button to normal. Zero or more
            // shows the hint with the level filled into the localized text and disables the
            // button.
            if (m_starLevel < 0)
            {
                m_openDesc.gameObject.SetActive(false);
                mIconContain.gameObject.SetActive(true);

                GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }else
            {
                m_openDesc.gameObject.SetActive(true);
                mIconContain.gameObject.SetActive(true);
                // 获取激活条件.
                m_openDesc.text = string.Format( Localization.Get("Level5enable") , m_starLevel);

                GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }


    public int SkillID
    {
        get { return m_skillID; }
        set
        {
            m_skillID = value;

            SkillDesc skillDesc = CsvLoader.GetRecordSkillDesc(m_skillID);

            // An unknown skill ID is logged, and the previous name, text and icon stay as they
            // were.
            if(skillDesc == null )
            {
                LogMgr.UnityError.Invoke("无效天赋 技能ID: " + m_skillID);
                return;
            }


            m_buffName.text = skillDesc.name;
            m_buffDesc.text = skillDesc.desc;
            
            SkillComboDesc desc = CsvLoader.GetRecordSkillComboDesc(m_skillID);
            // The icon is replaced only when its name is longer than one character, so an empty or
            // one-character value keeps the current sprite.
            if( skillDesc.icon.Length > 1)
                m_icon.spriteName = skillDesc.icon;
        }
    }

	void Start () {
    }
}
