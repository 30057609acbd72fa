using UnityEngine;

/// <summary>
/// Holds the widgets of one reward entry.
/// </summary>
public class AwardItem : MonoBehaviour 
{
	public UISprite m_SpriteIcon;
	public UILabel m_LabelName;
	public UISprite m_SpriteQuality;
	public ZhenZhan m_ZhenZhan;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
