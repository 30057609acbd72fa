/*
 * One day slot of the seven-day recharge rebate panel, drawn by Init from the current activity
 * day.
 */
using UnityEngine;
using Extension;

public class RechargeBackItem : MonoBehaviour
{
    public UISprite m_YuanbaoIcon;

    public GameObject m_SavedIcon;

    public UILabel m_SavedLabel;

    public GameObject m_CloseTip;

    public Transform m_Effect;

    public int m_Day;

    public void Init(int serverDay, UIAtlas grayAtlas, UIAtlas noramlAtlas)
    {
        // m_Day counts from 1. With serverDay 3, days 1 to 3 show the normal icon and their saved
        // amount, read at index m_Day - 1. Later days show the grey icon and the closed tip.
        if (m_Day <= serverDay)
        {
            m_YuanbaoIcon.atlas = noramlAtlas;
            m_SavedIcon.transform.SetActiveEx(true);
            m_SavedLabel.transform.SetActiveEx(true);
            m_SavedLabel.text = RechargeBackMgr.Instance.GetYuanbaoByDay(m_Day - 1).ToString();
            m_CloseTip.transform.SetActiveEx(false);
        }
        else
        {
            m_YuanbaoIcon.atlas = grayAtlas;
            m_SavedIcon.transform.SetActiveEx(false);
            m_SavedLabel.transform.SetActiveEx(false);
            m_CloseTip.transform.SetActiveEx(true);
        }
        // The effect shows only on day 7 while the reward is unclaimed.
        m_Effect.SetActiveEx(serverDay == 7 && !RechargeBackMgr.Instance.IsReceivedReward());
    }
}
