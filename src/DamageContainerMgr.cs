/*
 * Shows two damage totals and a countdown clock for a real-time PvP fight. Damage values arrive by
 * event and are written straight to the two labels. The clock ticks once a second through Invoke
 * of CalculateTime until totalTime reaches zero. A rest-time event replaces totalTime and restarts
 * the display through Reset, and a stop event cancels the pending tick. Listeners are only
 * registered while the component is enabled.
 */
using UnityEngine;
using RENNOTIA;

public class DamageContainerMgr : MonoBehaviour {
    public UILabel m_LabelPower0;
    public UILabel m_LabelPower1;
    public UILabel m_LabelTime;
    private int nCurCalTime = 0;
    /// <summary>
    /// Seconds left on the clock. Reset does not restore it, so a restart keeps counting down from
    /// the current value.
    /// </summary>
    private int totalTime = 30;

    void Awake() {
        
    }

    // Use this for initialization
    void Start()
    {
        Reset();
    }

    void GE_REALTIMEPVP_DAMAGEINFO(GameEvent ge, EventParameter paramter) {
        if (m_LabelPower0 != null) {
            m_LabelPower0.text = paramter.intParameter.ToString();
        }

        if (m_LabelPower1 != null) {
            m_LabelPower1.text = paramter.intParameter1.ToString();
        }
    }

    void OnEnable() {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_REALTIMEPVP_DAMAGEINFO, GE_REALTIMEPVP_DAMAGEINFO);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_REALTIMEPVP_RESTTIMELIMIT, GE_REALTIMEPVP_RESTTIMELIMIT);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_REALTIMEPVP_STOPTIMELIMIT, GE_REALTIMEPVP_STOPTIMELIMIT);
    }

    void Reset()
    {
        // Cancelling first keeps only one tick chain alive, since Reset ends by starting a new
        // one.
        CancelInvoke("CalculateTime");
        m_LabelTime.text = "00:00";
        nCurCalTime = 0;
        if (m_LabelPower0 != null)
        {
            m_LabelPower0.text = "0";
        }

        if (m_LabelPower1 != null)
        {
            m_LabelPower1.text = "0";
        }
        CalculateTime();
    }

    void OnDisable() {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_REALTIMEPVP_DAMAGEINFO, GE_REALTIMEPVP_DAMAGEINFO);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_REALTIMEPVP_RESTTIMELIMIT, GE_REALTIMEPVP_RESTTIMELIMIT);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_REALTIMEPVP_STOPTIMELIMIT, GE_REALTIMEPVP_STOPTIMELIMIT);
        CancelInvoke("CalculateTime");
    }

    /// <summary>
    /// Decrements before formatting, so the first tick after Reset shows one second less: the
    /// initial 30 is shown as "00:29". At zero it shows "00:00" and schedules nothing more.
    /// </summary>
    public void CalculateTime() {
        totalTime--;
        nCurCalTime++;
        int leftTimeTemp = totalTime;
        int sec = leftTimeTemp % 60;
        int min = leftTimeTemp / 60;
        string str = string.Format("{0:d2}", min) + ":" + string.Format("{0:d2}", sec);

        m_LabelTime.text = str;
        if (totalTime > 0)
        {
            Invoke("CalculateTime", 1);
        }
    }

    void GE_REALTIMEPVP_RESTTIMELIMIT(GameEvent ge, EventParameter parameter) {
        // The new limit takes effect through Reset, which also clears both damage labels.
        totalTime = (int)(parameter.intParameter);
        Reset();
    }

    void GE_REALTIMEPVP_STOPTIMELIMIT(GameEvent ge, EventParameter parameter)
    {
        CancelInvoke("CalculateTime");
    }

    void GE_MSG_LEAGUE_NEXT_ROUND(GameEvent ge, EventParameter parameter)
    {
        CancelInvoke("CalculateTime");
        m_LabelTime.text = "00:00";
        nCurCalTime = 0;
        CalculateTime();
    }
}
