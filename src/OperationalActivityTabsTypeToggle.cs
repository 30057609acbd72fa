/*
 * Holds label and sprite references and a tab type value for one tab; Start does nothing.
 */
using UnityEngine;

public class OperationalActivityTabsTypeToggle : MonoBehaviour 
{
	public UILabel m_LabelTitle;
	public UILabel m_LabelTitle1;
	public UISprite m_SpriteHint;
    public UISprite m_SpriteNewTips;
	public int TabsType = 1;

	void Start () 
	{
	
	}
}
