/*
 * Holds per-tab data for the activity window: two title labels, hint sprites, the page field name
 * that links the tab to its page, and config references.
 */
using UnityEngine;
using Configs;

public class OperationalActivityToggle : MonoBehaviour
{
    public string m_classWndName;
    public string m_MapingClassName;
    public UILabel m_LabelTitle;
    public UILabel m_LabelTitle1;
    public UISprite m_SpriteHint;

    public UISprite m_SpriteNewTips;
    public BaseActivitySinglePanel m_Class;
    public OperationalSort m_cfg;

    void Start()
    {
    }
}
