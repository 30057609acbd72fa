/*
 * Fills a sprite in proportion to the points value carried by EU_BF_POINTS events, and shows a
 * flash sprite only at 50 or more points. Each enable resets both.
 */
using UnityEngine;
using RENNOTIA;

public class ButtonSummon : MonoBehaviour {

	public UISprite m_SpriteFill = null;
    public UISprite m_SpriteFlash = null;
	// Use this for initialization
	void Start () 
    {
        EventToUI.RegisterEvent("EU_BF_POINTS", OnEvent);
	}
    void OnEnable()
    {
        m_SpriteFill.fillAmount = 0.0f;
        m_SpriteFlash.gameObject.SetActive(false);
    }

    public void OnEvent()
    {
        if (EventToUI.sEvent.CompareTo("EU_BF_POINTS")==0)
        {
            float ballence = (float)EventToUI.GetArg(UIEventArg.Arg1);
            // The fill is full at 50 points. For example, 25 points gives a fill of 0.5, and
            // values above 50 stay at full.
            m_SpriteFill.fillAmount = ballence/50;

            if (ballence >= 50)
            {
                m_SpriteFlash.gameObject.SetActive(true);
            }
            else
            {
                m_SpriteFlash.gameObject.SetActive(false);
            }
        }
    }
}
