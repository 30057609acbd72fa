/*
 * Holds recharge rebate state taken from server messages. Once RegisterNetMsg has run, the info
 * message fills six daily yuanbao amounts and the claimed flag, and a prize reply with result 0
 * marks the reward claimed. The panel and its day slots read this state through the getters, and
 * the lookup of activity id 10 decides whether the rebate is running.
 */
using RENNOTIA;

public class RechargeBackMgr
{
    /// <summary>
    /// Created on first access to Instance.
    /// </summary>
    private static RechargeBackMgr _instance;
    private bool m_ReceivedYuanbao;
    /// <summary>
    /// Indexes 0 to 5 hold days one to six.
    /// </summary>
    private int[] m_Yuanbao = new int[6];

    public static RechargeBackMgr Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new RechargeBackMgr();
            }
            return _instance;
        }
    }

    private RechargeBackMgr()
    {

    }

    public void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_RECHARGEBACK_INFO, OnGetRechargeBackInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGEBACK_PRIZE, OnRechargeBackPrize);
    }

    private void OnGetRechargeBackInfo(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanbaoReturnInfo data = parameter.msgParameter as MsgData_sYuanbaoReturnInfo;
        m_Yuanbao[0] = (int)data.firstday;
        m_Yuanbao[1] = (int)data.secday;
        m_Yuanbao[2] = (int)data.thirdday;
        m_Yuanbao[3] = (int)data.fourthday;
        m_Yuanbao[4] = (int)data.fifthday;
        m_Yuanbao[5] = (int)data.sixthtday;
        // Only state 1 counts as claimed.
        m_ReceivedYuanbao = data.state == 1;
    }

    private void OnRechargeBackPrize(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanbaoReturnPrize data = parameter.msgParameter as MsgData_sYuanbaoReturnPrize;
        if (data.result == 0)
        {
            m_ReceivedYuanbao = true;
        }
    }

    /// <summary>
    /// day is a 0-based index into the six stored amounts.
    /// </summary>
    public int GetYuanbaoByDay(int day)
    {
        return m_Yuanbao[day];
    }

    public bool IsShowMainUI()
    {
        int rechargeBackActiveId = OperationalActivityMgr.Instance.GetAcitiveId(10);
        return rechargeBackActiveId != -1;
    }

    public bool IsReceivedReward()
    {
        int rechargeBackActiveId = OperationalActivityMgr.Instance.GetAcitiveId(10);
        // When the activity is not found, the reward is reported as claimed, which keeps the claim
        // controls off.
        return rechargeBackActiveId == -1 || m_ReceivedYuanbao;
    }

    /// <summary>
    /// The panel presets both values to -1 and treats any value still at -1 as the activity having
    /// ended.
    /// </summary>
    public void GetOpenServerDay(ref int curDay, ref  int leftDay)
    {
        OperationalActivityMgr.Instance.GetRechargeBackOpenServerDay(ref curDay, ref leftDay);
    }
}
