/*
 * Declares two components that only hold widget references, one for a target entry and one for a
 * record row.
 */
using UnityEngine;

public class TakeLoveItem : MonoBehaviour
{
    public UITexture m_Texture;

    public UILabel m_LabelName;

    public UILabel m_LabelLevel;

    public UILabel m_LabelPower;

    public UIButton m_ButtonFuck;
}

public class TakeLoveRecordItem : MonoBehaviour
{
    public UILabel m_LabelTime;

    public UILabel m_LabelDesc;

    public UIButton m_ButtonOpt;
}
