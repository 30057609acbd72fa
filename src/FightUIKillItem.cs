using UnityEngine;
using RENNOTIA;

/// <summary>
/// One row in the kill feed; FightUIKillInfo.OnKilling fills in both icons and rings.
/// </summary>
public class FightUIKillItem : MonoBehaviour
{
    public AtlasCircleMask m_KillerIcon;
    public AtlasCircleMask m_DefunctIcon;

    public UISprite m_SpriteKillerBG;
    public UISprite m_SpriteDefunctBG;

    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
