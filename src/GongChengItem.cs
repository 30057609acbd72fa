/*
 * Holds references to one entry's icon, description, level and opening-time labels, plus a numeric
 * id.
 */
using UnityEngine;

public class GongChengItem : MonoBehaviour
{
    public UISprite m_SpriteIcon;
    public UILabel m_LabelDesc;
    public UILabel m_LabelLevel;
    public UILabel m_LabelOpenTime1;
    public UILabel m_LabelOpenTime2;
    public UILabel m_LabelOpenDesc;

    [HideInInspector]
    public int m_Id;
}
