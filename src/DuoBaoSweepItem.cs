/*
 * Holds inspector-set references to count, text, icon, quality and name widgets, with no behavior.
 */
using UnityEngine;

//多宝隘口 扫荡奖励条目
public class DuoBaoSweepItem : MonoBehaviour 
{
    public UILabel m_LabelTimes;
    public UILabel m_Label0;
    public UILabel m_Label1;
    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;
    public UILabel m_LabelNumber;
    public UILabel m_LabelName;

}
