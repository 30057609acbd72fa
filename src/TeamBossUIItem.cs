/*
 * Holds one boss list entry's icon sprite and its description, level and open-time labels, found
 * in Awake for TeamBossUIPanel to fill.
 */
using UnityEngine;

public class TeamBossUIItem : NGUI_Base
{
	public UISprite SpriteIcon; 
	public UILabel LabelDesc;
	public UILabel LabelLevel;
	public UILabel Label_OpenTime;

	void Awake()
	{
		SpriteIcon = GetComponent<UISprite>();
		LabelDesc = FindComponent<UILabel>("LabelDesc");
		LabelLevel = FindComponent<UILabel>("LabelLevel");
		Label_OpenTime = FindComponentDeepSearch<UILabel>("Label_OpenTime");
	}
}
