/*
 * Caches a photo item's portrait texture, name texture, award label and SpriteJourney marker by
 * child name, so a list panel can fill and toggle them.
 */
using UnityEngine;

public class GirlJourneyPhotoItem : Common_Base {
    public UITexture m_Texture = null;
	public UILabel m_LabelAward = null;
	public UITexture m_TextureName = null;
	public GameObject m_SpriteJourney = null;

	void Awake(){
		m_Texture = FindComponentDeepSearch<UITexture> ("Texture");
		m_TextureName = FindComponentDeepSearch<UITexture> ("TextureName");
		m_LabelAward = FindComponentDeepSearch<UILabel> ("LabelAward");
		m_SpriteJourney = FindComponentDeepSearch<Transform>("SpriteJourney").gameObject;
	}
}
