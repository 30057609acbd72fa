/*
 * Holds the widgets of one hero slot in the equipment swap panel. Awake fills every field by a
 * deep search of child names, and this replaces any inspector-assigned value. FastSwapEquipmentUI
 * then writes the hero's name, icon, quality, level, stars and awake level into these fields.
 */
using UnityEngine;

public class SwapEquipmentHero : Common_Base
{
    public UILabel m_LabelName = null;          //武将名字
    public UISprite m_SpriteIcon = null;        //武将头像
    public UISprite m_SpriteQuality = null;     //品质边框
    public UILabel m_LabelLevel = null;         //武将等级
    public RENNOTIA.UIStart m_StarProgress = null;    //武将星级
    public UILabel m_LabelAwakeLevel = null;    //武将觉醒等级

    private void Awake()
    {
        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_SpriteQuality = FindComponentDeepSearch<UISprite>("SpriteQuality");
        m_LabelLevel = FindComponentDeepSearch<UILabel>("LabelLevel");
        m_StarProgress = FindComponentDeepSearch<RENNOTIA.UIStart>("StarProgress");
        m_LabelAwakeLevel = FindComponentDeepSearch<UILabel>("LabelAwakeLevel");
    }
}
