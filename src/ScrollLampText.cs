/*
 * Scrolls a label leftward across its background at 100 units per second and closes the dialog
 * once the label's x passes minus its own width.
 */
using UnityEngine;
using RENNOTIA;

public class ScrollLampText : PanelBase
{

    private int m_BgWidth;
    private int m_textWidth;
    public UIWidget m_SpriteSmallBG;

    public UILabel m_LabelText;
    private int m_EndX;
    private bool m_Going;
    void Awake()
    {

    }


    void Start()
    {

    }

    void OnEnable()
    {

    }

    void Update()
    {
        if (m_Going)
        {
            Vector3 localPos = m_LabelText.transform.localPosition;
            m_LabelText.transform.localPosition = new Vector3(localPos.x - 100 * Time.deltaTime, -2, 0);
            if (m_LabelText.transform.localPosition.x < m_EndX)
            {
                MainPanelMgr.Instance.HideDialog("ScrollLampText");
                m_Going = false;
            }
        }
    }
    public void SetText(string text = "123445346547567657")
    {
        // Example: a 400-wide background and 200-wide text start at x 400 and stop below -200, a
        // 600-unit run of about six seconds.
        m_BgWidth = m_SpriteSmallBG.width;
        m_LabelText.transform.localPosition = new Vector3(m_BgWidth, -2, 0); ;
        m_LabelText.text = text;
        m_textWidth = m_LabelText.width;
        m_EndX = -m_textWidth;
        m_Going = true;
    }
}
