/*
 * Runs a repeating idle timer that asks GuidMgr for a main-task timeout prompt. Any notify click
 * restarts the countdown, and disabling the component cancels it.
 */
using UnityEngine;
using RENNOTIA;

public class MainTaskMonoBehaviour : UnityEngine.MonoBehaviour
{
    public int mMainTaskTimeOut = 10;
    
	void Awake()
    {
        // The default of 10 seconds is kept unless the setting is positive.
        int value = ClientSetting.Instance.GetIntValue("MainTaskTimeOut");
        if(value > 0)
        {
            mMainTaskTimeOut = value;
        }
    }

	void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_NOTIFY_CLICK, this.OnNotifyClick);
        CancelInvoke("MainTaskTips");
        Invoke("MainTaskTips", mMainTaskTimeOut);
	}

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_NOTIFY_CLICK, this.OnNotifyClick);
        CancelInvoke("MainTaskTips");
    }

    public void OnNotifyClick(GameEvent ge, EventParameter param)
    {
        CancelInvoke("MainTaskTips");
        Invoke("MainTaskTips", mMainTaskTimeOut);
    }

    public void MainTaskTips()
    {
        // Rescheduling comes first, so the timer keeps repeating even when the prompt is skipped
        // because a dialog is open or a guide step is active.
        Invoke("MainTaskTips", mMainTaskTimeOut);

        if (MainPanelMgr.Instance.HasDialog())
        {
            return;
        }

        // 指引.
        if (GuidMgr.Instance.CurrState.mStep != null)
        {
            return;
        }

        GuidMgr.Instance.TriggerMainTaskTimeOut();
    }
}
