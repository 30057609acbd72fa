/*
 * Holds icon, name, level and description widgets plus inspector-hidden current and maximum level
 * numbers.
 */
using UnityEngine;

public class GSPItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;

    public UILabel m_LabelLevel;
    [HideInInspector]
    public int m_MaxLevel = 0;
    [HideInInspector]
    public int m_Level = 0;

    public UILabel m_LabelDesc;
}
