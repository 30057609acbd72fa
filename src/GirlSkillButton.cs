/*
 * Drives a skill button's cooldown display. Awake finds the icon, fill and flash sprites and the
 * time label by name under this object. Start shows the icon of the girl's current skill and
 * clears the fill, label and flash. StartCD then arms a countdown that Update runs down every
 * frame.
 */
using UnityEngine;

public class GirlSkillButton : Common_Base
{
    private UISprite m_SpriteIcon;
    private UISprite m_SpriteFill;
    private UISprite m_SpriteFlash;
    private UILabel m_LabelTime;

    /// <summary>
    /// m_CurrentTime holds the seconds still left and m_TotalTime the full cooldown in seconds;
    /// Update only does work while m_CurrentTime is above zero.
    /// </summary>
    private float m_CurrentTime;
    private float m_TotalTime;
    private float m_Step;

    void Awake()
    {
        m_SpriteIcon = this.FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_SpriteFill = this.FindComponentDeepSearch<UISprite>("SpriteFill");
        m_SpriteFlash = this.FindComponentDeepSearch<UISprite>("SpriteFlash");
        m_LabelTime = this.FindComponentDeepSearch<UILabel>("LabelTime");
    }

    void Start()
    {
        InitData();
    }

    void InitData()
    {
        // If there is no skill or no description row, it returns before touching any widget, so
        // the icon and fill keep their prefab values.
        Configs.SkillUpgrade skillUpgrade = GirlMgr.Instance.GetSkill();
        if (skillUpgrade == null)
        {
            return;
        }

        Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(skillUpgrade.skillID);
        if( skillDesc==null )
        {
            return;
        }

        if ( m_SpriteIcon != null )
        {
            m_SpriteIcon.spriteName = skillDesc.icon;
        }

        if( m_SpriteFill!=null )
        {
            m_SpriteFill.fillAmount = 0;
        }

        if ( m_LabelTime!=null )
        {
            m_LabelTime.text = string.Empty;
        }

        if ( m_SpriteFlash!=null )
        {
            m_SpriteFlash.gameObject.SetActive(false);
        }

        m_CurrentTime = 0;
        m_TotalTime = 0;
    }

    public void StartCD(float time)
    {
        // The argument is in milliseconds, so 5000 gives 5 seconds for both fields. A call made
        // during a countdown restarts it from the full length.
        m_CurrentTime = time/1000f;
        m_TotalTime = time/1000f;
    }

    void Update()
    {
        if (m_CurrentTime > 0 )
        {
            // The cast truncates, so 2.7 seconds left shows "2" with a fill of 2.7 / 5 = 0.54 on a
            // 5-second cooldown.
            m_LabelTime.text = ((int)m_CurrentTime).ToString();

            m_SpriteFill.fillAmount = m_CurrentTime / m_TotalTime;

            m_CurrentTime -= Time.deltaTime;
            // The step that crosses zero clears the label and fill, so no last value such as "0"
            // stays on screen.
            if( m_CurrentTime<=0 )
            {
                m_LabelTime.text = string.Empty;
                m_SpriteFill.fillAmount = 0;
            }
        }
    }
}
