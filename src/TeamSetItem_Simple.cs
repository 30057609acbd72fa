/*
 * A compact hero cell that finds its quality, icon, level and star widgets by child name in Awake.
 * Its setters pass values through the NGUI_Base helpers.
 */
using RENNOTIA;
using UnityEngine;

public class TeamSetItem_Simple : NGUI_Base
{
    private UISprite SpriteQuality;
    public UISprite SpriteIcon;
    private UILabel LabelLevel;
    private UISliderEx StarProgressBar;
    
    void Awake()
    {
        SpriteQuality = this.FindComponentDeepSearch<UISprite>("SpriteQuality");
        // SpriteIcon is public, but this lookup replaces any value assigned in the Inspector.
        SpriteIcon = this.FindComponentDeepSearch<UISprite>("SpriteIcon");
        LabelLevel = this.FindComponentDeepSearch<UILabel>("LabelLevel");
        StarProgressBar = this.FindComponentDeepSearch<UISliderEx>("StarProgressBar");
    }
    
    void Start()
    {

    }

	public void SetLevel(int level)
	{
		SetLabelText(LabelLevel, level.ToString());
	}

    public void SetStar(int cur, int max)
    {
        // The star bar is optional; without a child of that name SetStar does nothing.
        if (StarProgressBar != null)
        {
            StarProgressBar.CurValue = cur;
            StarProgressBar.MaxValue = max;
        }
    }

	public void SetIcon(string spriteName)
	{
		SetSpriteName(SpriteIcon, spriteName);
	}

	public void SetQuality(string spriteName)
	{
		SetSpriteName(SpriteQuality, spriteName);
	}

}
