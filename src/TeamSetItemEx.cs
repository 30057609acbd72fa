/*
 * Holds the widget references and the BaseAttr of one hero cell. m_Attr is hidden from the
 * Inspector, so code outside this class has to assign it.
 */
using UnityEngine;
using RENNOTIA;

public class TeamSetItemEx : MonoBehaviour
{
    public UILabel m_LabelName;

    public UISprite m_SpriteIcon;

    public UISprite m_SpriteQuality;

    // 等级
    public UILabel m_LabelLevel;

    // 守城阵容标志
    public GameObject m_SpriteTeamFlag;
    // 武将觉醒等级
    public UILabel m_LabelWakeupLevel;

    public RENNOTIA.UIStart m_ProgressStar;
  
    [HideInInspector]
    public BaseAttr m_Attr;

    // Use this for initialization
    void Start()
    {

    }
}
