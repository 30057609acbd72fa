/*
 * Holds a compact chat entry's widgets and passes text to its ChatItemLiteEx, whose text setter
 * rebuilds the labels and emoticon sprites.
 */
using UnityEngine;

public class ChatItemLite : MonoBehaviour
{
    public UIWidget m_WidgetMain;
    public UIWidget m_WidgetContextBG;
    public UISprite m_SpriteHeadIcon;
    public UILabel m_LabelName;
    public ChatItemLiteEx m_ItemEx;
    private string ConnetTargetUIName = string.Empty;
    private string ShowUIParam = string.Empty;
    void Start()
    {
    }

    void OnClick()
    {
    }

    public void SetContext(string text)
    {
        m_ItemEx.text = text;
    }
}
