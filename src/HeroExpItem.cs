/*
 * Holds one hero row on the experience screen and plays a floating experience-gain label over it.
 * SetExpFlyLabel places the label at a fixed start position and replays its TweenPosition from the
 * beginning; LabelFlyFinish hides it again.
 */
using UnityEngine;
using RENNOTIA;

public class HeroExpItem : MonoBehaviour 
{
    public UISprite m_SpriteIcon = null;
    public UISprite m_SpriteQuality = null;
    public UILabel m_LabelName = null;
    public UILabel m_LabelLevel = null;
    public UISliderEx m_SliderExp = null;
    public CardTeamItem m_Card = null;
    public BaseAttr m_BaseAttr = null;
    public UILabel m_LabelAddExp = null;
    public UISliderEx m_SliderStar = null;

    /// <summary>
    /// Position of this row in the sorted grid. m_CardIndex holds the matching index into CardMgr's
    /// card list.
    /// </summary>
    [HideInInspector]
    public int m_Index;
    [HideInInspector]
    public int m_CardIndex;

	// Use this for initialization
	void Start () 
    {
        m_LabelAddExp.gameObject.SetActive(false);
	}

    public void SetExpFlyLabel( string text="exp+10000")
    {
        m_LabelAddExp.text = text;
        m_LabelAddExp.gameObject.SetActive(true);
        m_LabelAddExp.gameObject.transform.localPosition = new Vector3(-196f, -54f, 0f);
        TweenPosition tp = m_LabelAddExp.gameObject.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void LabelFlyFinish()
    {
        m_LabelAddExp.gameObject.SetActive(false);
    }
    
}
