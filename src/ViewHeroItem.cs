using UnityEngine;

/// <summary>
/// Widget references for one hero entry; the class has no behaviour of its own.
/// </summary>
public class ViewHeroItem : MonoBehaviour
{

    //英雄头像
    public UISprite m_SpriteIcon;

    //英雄名字
    public UILabel m_LabelName;
    //英雄品质
    public UISprite m_SpriteQuality;
    //英雄星级
    public UISliderEx m_SliderStars;

    // Use this for initialization;
    void Start()
    {

    }

}
