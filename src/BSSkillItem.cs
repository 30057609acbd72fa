/*
 * Sizes one skill row: whichever of the two labels is shown sets the background height to its own
 * height plus board, and that label is moved down to half that height.
 */
using RENNOTIA;
using Configs;
using UnityEngine;

public class BSSkillItem : MonoBehaviour
{
    public UISprite m_Bg;
    public UILabel m_LabelAcitive;
    public UILabel m_LabelNoAcitive;

    public int board = 20;

	// Use this for initialization
	void Start () 
    {
	
	}
	
    /// <summary>
    /// If both labels are active, the second one wins because it is checked last. Example: label
    /// height 30 and board 20 give a background of 50 and a label y of -25.
    /// </summary>
    public void ResizeWidget()
    {
        UILabel temp = null;
            if(m_LabelAcitive.gameObject.activeSelf)
                temp  = m_LabelAcitive;
            if(m_LabelNoAcitive.gameObject.activeSelf)
                temp = m_LabelNoAcitive;
        if (temp != null)
        {
            m_Bg.height = temp.height + board;
            var v = temp.transform.localPosition;
            v.y = -m_Bg.height / 2;
            temp.transform.localPosition = v;
        }
    }

    void OnEnable()
    {
    }
}
