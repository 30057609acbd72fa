/*
 * Holds the widgets of one guild war target member entry, caching its labels and sprites by name
 * in Awake.
 */
using UnityEngine;

public class CorpsFightItem : Common_Base
{
    public UISprite m_SpriteBG;
    public UISprite m_SpriteState;
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelPowerOrTimes;
    /// <summary>
    /// The stars container and the two star slots are not looked up in Awake, so they are assigned
    /// in the Inspector.
    /// </summary>
    public GameObject m_StarsContainer;
    public GameObject[] m_Stars = new GameObject[2];
    public UILabel m_LabelFlag;

    [HideInInspector]
    public RENNOTIA.MsgData_stGuildWarTarMemberItem m_MemberInfo;

    void Awake()
    {
        m_SpriteBG = this.FindComponentDeepSearch<UISprite>("SpriteBG");
        m_SpriteState = this.FindComponentDeepSearch<UISprite>("SpriteState");
        m_LabelName = this.FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelLevel = this.FindComponentDeepSearch<UILabel>("LabelLevel");
        m_LabelPowerOrTimes = this.FindComponentDeepSearch<UILabel>("LabelPowerOrTimes");
        m_LabelFlag = this.FindComponentDeepSearch<UILabel>("LabelFlag");
    }
}
