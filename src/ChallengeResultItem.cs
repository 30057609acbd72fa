/*
 * Holds Inspector-assigned icon, tag, name and rank widgets plus two tweens; Start and Update are
 * empty.
 */
using UnityEngine;

public class ChallengeResultItem : MonoBehaviour {

	public UISprite m_SpriteIcon;
	public UISprite m_SpriteTag;
	public UILabel m_LabelName;
	public UILabel m_LabelRank;
	
	public TweenPosition m_TweenPosition;
	public TweenScale m_TweenScale;

	void Start () {
	}
	
	void Update () {
	}
}
