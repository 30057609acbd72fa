/*
 * Toggles between two sprites by alpha, making one opaque and the other fully transparent. On
 * Start it copies the index of the PlayerBgCtrl found among its parents.
 */
using UnityEngine;
using RENNOTIA;

public class ButtonUpDownTeam : MonoBehaviour
{

    public UISprite m_upSprite;

    public UISprite m_downSprite;

    public int m_index;

    // Use this for initialization
    void Start()
    {
        var mPlayerBgCtrl = NGUITools.FindInParents<PlayerBgCtrl>(this.gameObject);
        this.m_index = mPlayerBgCtrl.index;
    }

    /// <summary>
    /// 显示出战图标
    /// </summary>
    public void showUp()
    {
        // Only alpha changes, so both sprites stay active and in place.
        m_downSprite.alpha = 0;
        m_upSprite.alpha = 1;
    }

    /// <summary>
    /// 显示替补图标
    /// </summary>
    public void showDown()
    {
        m_downSprite.alpha = 1;
        m_upSprite.alpha = 0;
    }

}
