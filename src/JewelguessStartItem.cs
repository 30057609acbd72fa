using UnityEngine;
using RENNOTIA;

/// <summary>
/// Holds the icon, the selection marker and an integer type for one item view.
/// </summary>
public class JewelguessStartItem : MonoBehaviour
{
    /// <summary>
    /// 图片
    /// </summary>
    public UISprite m_IconSprite;

    /// <summary>
    /// 选中和未选中的图片
    /// </summary>
    public GameObject m_SelectSprite;

    public int m_type;
}
