/*
 * On click, stores m_CardId as the current card in CardMgr before showing the card detail panel.
 */
using UnityEngine;

public class ButtonCardInfo : MonoBehaviour
{

    public int m_CardId;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = OnRuleClick;
	}

    private void OnRuleClick(GameObject obj)
    {
        RENNOTIA.CardMgr.Instance.CurCardItemID = m_CardId;
        MainPanelMgr.Instance.ShowPanel("PanelCardInfoDetail", true);

    }
}
