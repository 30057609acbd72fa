/*
 * Holds inspector-set references to two text labels and a time label for one record row.
 */
using UnityEngine;

public class DuoBaoRecordItem : MonoBehaviour 
{
    public UILabel m_Label0;
    public UILabel m_Label1;
    public UILabel m_LabelTime;
}
