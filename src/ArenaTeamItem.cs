/*
 * Holds widget references, of which ArenaRankUI sets the quality, icon and awakening-level ones
 * for each team member.
 */
using UnityEngine;

public class ArenaTeamItem : MonoBehaviour
{
    public UISprite m_SpriteQuality; public UISprite m_SpriteIcon;
    public UILabel m_JuexingLevel; public UILabel m_LabelLevel; public RENNOTIA.UIStart m_StarProgress;
    
	void Start ()
	{
	}
}
