/*
 * Holds one activity entry's icon, description and opening-days label.
 */
using UnityEngine;

public class BaGuaHuoDongItem : MonoBehaviour
{

    //图标
    public UISprite m_SpriteIcon;

    //活动描述
    public UILabel m_LabelDesc;

    //活动开启
    public UILabel m_LabelOpenTimes;
};
