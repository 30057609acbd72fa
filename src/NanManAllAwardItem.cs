/*
 * Holds the level-range label and reward grid that the award panel fills for each row.
 */
using UnityEngine;

public class NanManAllAwardItem : MonoBehaviour {
    public UILabel m_LabelLevel = null;
    public UIGrid m_GridAward = null;
}
