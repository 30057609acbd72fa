/*
 * Inspector holder pairing a tag label with an item quality value.
 */
using UnityEngine;
using RENNOTIA;

public class BSToggle : MonoBehaviour
{
    public UILabel m_LabelTag;
    public ITEM_COMMON_QUALITY m_Type;
}
