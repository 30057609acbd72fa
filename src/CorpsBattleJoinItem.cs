/*
 * A row for a corps battle join list; Awake finds its name label, icon sprite and kick button by
 * child name.
 */
using UnityEngine;

public class CorpsBattleJoinItem : Common_Base
{
	public UILabel m_LabelName;
	public UISprite m_SpriteIcon;
	public UIButton m_ButtonKick;

	void Awake()
	{
		m_LabelName = this.FindComponentDeepSearch<UILabel>("LabelName");
		m_SpriteIcon = this.FindComponentDeepSearch<UISprite>("SpriteIcon");
		m_ButtonKick = this.FindComponentDeepSearch<UIButton>("ButtonKick");
	}
}
