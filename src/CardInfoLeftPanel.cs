/*
 * Shows a card's level, experience, fight power and main stats on the left side of the card panel.
 * RefreshData fills the labels and remembers the card. While enabled, the panel listens for the
 * card-refresh event and redraws when the event names the same card.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
public class CardInfoLeftPanel : MonoBehaviour {
	public UILabel m_cardLevel;
    public UILabel m_cardFightPower;
    public UISliderEx m_cardExp;

    public UILabel m_Hp;
	public UILabel m_phyDef;
	public UILabel m_atk;
	public UILabel m_magicDef;

    public UISlider m_hpRate;
    public UISlider m_pAtkrate;
    public UISlider m_mAtkrate;
    public UISlider m_pDefrate;
    public UISlider m_Speed;

	public UILabel [] m_qingYuan;

    public List<UISprite> m_skillIconList = new List<UISprite>();
    private PlayerAttr mCardAttr;

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
    }


    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_CARD_REFRESH_OVER, OnCardDataChange);
    }


    /// <summary>
    /// Events for other cards are ignored by comparing the event's int parameter with the
    /// remembered ResID. Before the first RefreshData nothing is remembered, so every event is
    /// dropped.
    /// </summary>
    public void OnCardDataChange(GameEvent ge, EventParameter paramter)
    {
        //玩家数据更改，后，重新显示
        if (mCardAttr == null)
        {
            return;
        }
        if (paramter.intParameter == mCardAttr.ResID)
        {
            RefreshData(mCardAttr);
        }
    }


    public void RefreshData( PlayerAttr  attr )
    {
        mCardAttr = attr;
		Expcard cardInfo = CsvLoader.GetRecordExpcard (attr.Level);
        m_cardExp.CurValue = (int)(attr.Exp);
		// The bar's maximum comes from the experience table row for the card's current level.
		m_cardExp.MaxValue = cardInfo.Exp;
		m_cardLevel.text = "Lv." + attr.Level;
        m_cardFightPower.text = attr.PowerCount.ToString();
        m_Hp.text = attr.MaxHP.ToString();
		m_phyDef.text = attr.PDef.ToString();
		// Only the larger attack value is shown; when both are equal, MAtk is used.
		if(attr.PAtk > attr.MAtk)
		{
			m_atk.text = attr.PAtk.ToString();
		}else
		{
			m_atk.text = attr.MAtk.ToString();
		}
		m_magicDef.text = attr.MDef.ToString();

    }

    public void onBtnViewDetail()
    {
        LogMgr.Log("onBtnViewDetail");
        MainPanelMgr.Instance.ShowPanel("PanelCardInfoDetail", true, null);
    }
}
