/*
 * A slot that shows one JingNang record's circle icon and quality frame. Passing null hides both
 * sprites, which PanelJinNangChangeTeam uses for an empty team slot. That panel also switches
 * m_spriteLight.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class JinNangToggleItem : MonoBehaviour {
    public UISprite m_frame;
    public UISprite m_icon;
    public UIToggle m_toggle;
    public UISprite m_isUp;
    public UISprite m_spriteLight;

	public JingNang tableRecord;

    void Start()
    {
        
    }
    public void setJinNangData(JingNang data)
    {
        tableRecord = data;
        if (data == null)
        {
            m_icon.gameObject.SetActive(false);
            m_frame.gameObject.SetActive(false);
        }
        else
        {
            m_icon.gameObject.SetActive(true);
            m_frame.gameObject.SetActive(true);
            m_icon.spriteName = data.circleIcon;
            // The frame sprite is named by the quality number as text, as in the dragon-ball
            // slots.
            m_frame.spriteName = data.quality.ToString();
        }
    }
}
