/*
 * Displays one card's JinNangData (icon sprite name and skill name) and holds the move and explode
 * effects that JinNangImpl switches during drags and launches. Both effects are turned off on
 * every enable.
 */
using UnityEngine;

public class JinNangCard : MonoBehaviour
{
    public UISprite m_icon;
    public UILabel m_skillName;
    public UISprite m_frame;
    public GameObject m_moveEffect;
    public GameObject m_explodeEffect;
    private RENNOTIA.JinNangData m_jinNangData;

    void Start()
    {
    }

    void OnEnable()
    {
        m_moveEffect.SetActive( false );
        m_explodeEffect.SetActive( false );
    }

    public RENNOTIA.JinNangData JinNangData
    {
        // Setting the property stores the data without updating the icon or label; setJinNangData
        // does both.
        set
        {
            m_jinNangData = value;
        }
        get
        {
            return m_jinNangData;
        }
    }

    /// <summary>
    ///  为卡牌设置数据
    /// </summary>
    /// <param name="jinNangData">卡牌数据</param>
    public void setJinNangData( RENNOTIA.JinNangData jinNangData )
    {
        m_jinNangData = jinNangData;
        m_icon.spriteName = m_jinNangData.Icon;
        m_skillName.text = m_jinNangData.Name;
        
    }
}
