/*
 * Label and flag references NoticePanel fills for each notice title.
 */
using UnityEngine;

/// <summary>
/// 公告标题项
/// </summary>
public class NoticeTitleItem : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_TopTitle;
    public UISprite m_FlagIcon;
}
