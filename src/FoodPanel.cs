/*
 * Drives a daily meal panel with a claim button that follows the server's feast info, a one-tap
 * recharge purchase button, and a countdown that ticks once per second. FeastCountDown decrements
 * ntime on OperationalActivityMgr's shared feast info each second and requests fresh info when it
 * reaches zero. Info, take and recharge events all lead back to ShowInfo, which restarts the
 * countdown and refreshes both buttons. Listeners are active from OnEnable to OnDisable, and the
 * handlers ignore events while the panel is not shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class FoodPanel  : BaseActivitySinglePanel
{
    public UILabel m_LabelButtonText;
    public UISprite m_SpriteButtonGet;
    
    public UILabel m_LabelButtonBuy;
    public UISprite m_SpriteButtonBuy;
    public UILabel m_LabelTime;
    public GameObject m_LinqiEff;
	private uint m_LeftTime;

    //---充值后重新购买
    bool m_GoBuy = false;

    void Start()
    {
	}
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FEAST_INFO, OnRequestFeastInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FEAST_TAKE, OnGetFeast);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);

        // Draws the current state as soon as the panel is enabled, without waiting for a reply.
        ShowInfo();
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FEAST_INFO, OnRequestFeastInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FEAST_TAKE, OnGetFeast);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEventRechargeInfo);
    }

    void FeastCountDown()
    {
        // The countdown lives in the manager's shared feast info, so other readers see the
        // decremented value. At zero or below the panel requests new info and stops ticking until
        // a reply calls ShowInfo.
        OperationalActivityMgr.Instance.m_FeastInfo.ntime--;
        if (OperationalActivityMgr.Instance.m_FeastInfo.ntime <= 0)
        {
            NetLogicGame.Instance.sendReqFeastInfo();
            return;
        }
        TimeSpan time = TimeSpan.FromSeconds(OperationalActivityMgr.Instance.m_FeastInfo.ntime);

        string str = Convert.ToInt32(time.TotalHours).ToString() + ":" + time.Minutes.ToString() + ":" + time.Seconds.ToString();
        // Button states: state 0 means not yet time (disabled); otherwise haveeat 0 means
        // claimable; anything else means already claimed. Disabling the BoxCollider blocks clicks.
        if (OperationalActivityMgr.Instance.m_FeastInfo.state == 0)
        {
            m_SpriteButtonGet.color = Color.gray;
            m_SpriteButtonGet.gameObject.GetComponent<BoxCollider>().enabled = false;
            m_LabelButtonText.text = "时间未到";
        }
        else if (OperationalActivityMgr.Instance.m_FeastInfo.haveeat == 0)
        {
            m_SpriteButtonGet.color = Color.white;
            m_SpriteButtonGet.gameObject.GetComponent<BoxCollider>().enabled = true;
            m_LabelButtonText.text = "领取";
        }
        else
        {
            m_LabelButtonText.text = "已领取";
            m_SpriteButtonGet.color = Color.gray;
            m_SpriteButtonGet.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        if (m_LinqiEff != null)
        {
            // The effect's visibility is tied to the exact claim label string set above, so
            // changing that text also changes when the effect shows.
            m_LinqiEff.SetActive(m_LabelButtonText.text == "领取");

        }
        // Reschedules itself, which keeps the once-per-second tick going until ntime runs out or
        // ShowInfo cancels it.
        Invoke("FeastCountDown", 1.0f);
    }

    void FeastBuyInfo()
    {
        // hadbuychicken 0 means today's purchase is still available, so the buy button is enabled.
        if (OperationalActivityMgr.Instance.m_FeastInfo.hadbuychicken == 0)
        {
            m_SpriteButtonBuy.color = Color.white;
            m_SpriteButtonBuy.gameObject.GetComponent<BoxCollider>().enabled = true;
            m_LabelButtonBuy.text = "1元抢购";
        }
        else
        {
            m_SpriteButtonBuy.color = Color.gray;
            m_SpriteButtonBuy.gameObject.GetComponent<BoxCollider>().enabled = false;
            m_LabelButtonBuy.text = "今日已购";
            //---充值后重新领取
            if (m_GoBuy)
            {
                // The stamina tip only appears when m_GoBuy was set by goBuy before this refresh.
                Tips.SetTipsText("增加了100点体力", "OnGetFeast");
            }
        }
        // m_GoBuy is cleared on every refresh, so the tip shows at most once per purchase attempt.
        m_GoBuy = false;
    }

	public void ShowInfo()
	{
        // Cancels first so repeated ShowInfo calls do not stack several one-second countdown
        // loops.
        CancelInvoke("FeastCountDown");
        FeastCountDown();
        FeastBuyInfo();
	}

    public void OnRequestFeastInfo(GameEvent ge, EventParameter paramter)
    {
        // Replies are ignored while the panel is hidden, so the countdown is only restarted by a
        // visible panel.
        if (!IsShow)
        {
            return;
        }
        CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        ShowInfo();
    }

    public void OnGetFeast(GameEvent ge, EventParameter paramter)
    {
        if (!IsShow)
        {
            return;
        }
        // Malformed events without a message are dropped before the cast below.
        if (paramter == null)
        {
            return;
        }
        if (paramter.msgParameter == null)
        {
            return;
        }
        CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        MsgData_sFeastTake feastTake = (MsgData_sFeastTake)paramter.msgParameter;
        // Only result 0 shows the stamina tip and logs analytics, but feast info is requested
        // again for every result.
        if (feastTake.result == 0)
        {
            Tips.SetTipsText("增加了" + feastTake.tili + "点体力", "OnGetFeast");
            DataAnalyser.instance.Coin_Get("吃鸡", DataEvent.DE_TILI, feastTake.tili, 0, MainRole.Instance.tili);
            Dictionary<string,string> dic = new Dictionary<string,string>();
            // The server-time hour picks the analytics tag: before 18 gives the first value,
            // otherwise the second.
            if(MainRole.Instance.GetServerCurTime().Hour < 18)
            {
                dic["日期"] = "12-14";
            }
            else
            {
                dic["日期"] = "18-20";
            }
            DataAnalyser.instance.OnEvent(DataEvent.DE_FOOD,dic);

           
        }
        NetLogicGame.Instance.sendReqFeastInfo();
    }

    public void OnEventRechargeInfo(GameEvent ge, EventParameter parameter)
    {
        if (!IsShow)
        {
            return;
        }
        // A recharge may have completed the purchase, so fresh info is requested and FeastBuyInfo
        // then sees hadbuychicken set.
        NetLogicGame.Instance.sendReqFeastInfo();
    }

    public void OnGetClick()
    {
        // The client blocks a take request while state is 0 and shows a tip instead.
        if (OperationalActivityMgr.Instance.m_FeastInfo.state == 0)
        {
            Tips.SetTipsText("品尝美食时间没到哦", "OnGetClick");
            return;
        }
        NetLogicGame.Instance.sendReqFeastTake();
    }
    public void OnBuyClick()
    {
        // Shows the USD price of recharge record 10 in a confirm dialog; goBuy runs only if the
        // player confirms.
        TipsDialog.SetTipsText(string.Format("此次储值会消耗${0}\n{1}", RechargeMgr.Instance.GetRechargeByID(10).usdprice, "你确定储值吗?"), goBuy, null);
    }

    void goBuy()
    {
        LogMgr.UnityLog.Invoke("goBuy");
        // Set before payment starts so the refresh that follows the recharge shows the stamina
        // tip.
        m_GoBuy = true;
        Configs.Recharge rechargeRecord = RechargeMgr.Instance.GetRechargeByID(10);
        LogMgr.UnityLog.Invoke("充值USD:" + rechargeRecord.usdprice);
        DataAnalyser.instance.Pay(1, rechargeRecord.id);
    }
}
