/*
 * Holds the widgets for one activity entry and, in Start, sends clicks on the entry and on its
 * sweep button to the owning ZhenZhan.
 */
using UnityEngine;

public class ZhengZhanHuoDongItem : MonoBehaviour {

    public  UISprite m_SpriteIcon;
    public  UILabel m_LabelDesc;
    public UILabel m_LabelTimes;
    public UILabel m_LabelAward;
    public UISprite m_SpriteTag;
    [HideInInspector]
    public  int m_HuoDongId = 0;
    public  UISprite m_SpriteFinishTag;
    [HideInInspector]
    public ZhenZhan m_ZhenZhan;

    public GameObject m_sweepBtn;

	void Start () 
    {
        // m_ZhenZhan is hidden in the inspector, so code must assign it before Start runs or these
        // handler lookups fail.
        UIEventListener.Get(this.gameObject).onClick = m_ZhenZhan.OnHuoDongItemClick;

        UIEventListener.Get(m_sweepBtn).onClick = m_ZhenZhan.OnHuoDongSweepItemClick;
	
	}
	
	void Update () {
	
	}
}
