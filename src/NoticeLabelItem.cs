/*
 * Holds a single NGUI label reference for other code to set.
 */
using UnityEngine;
using RENNOTIA;

public class NoticeLabelItem : MonoBehaviour
{
    public UILabel m_ContextLabel;
}
