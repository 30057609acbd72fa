/*
 * Keeps a wave label in step with UI events. Arg1 gives the wave and Arg2 the wave total, and the
 * wave number fills both the heading and the progress fraction.
 */
using UnityEngine;
using RENNOTIA;
using LogMgr = RENNOTIA.LogMgr;

public class NanManWave : MonoBehaviour
{
    public UILabel m_LabelWave;

    void Start()
    {
        m_LabelWave.text = "第1波[7BD339](1/7)";
    }

    void OnEnable()
    {
        EventToUI.RegisterEvent("UI_NanMan_UpdateWave", this.UpdateWave);
    }

    void OnDisable()
    {
        EventToUI.UnRegisterEvent("UI_NanMan_UpdateWave", this.UpdateWave);
    }

    void UpdateWave()
    {
        int wave = (int)EventToUI.GetArg(UIEventArg.Arg1);
        int nums = (int)EventToUI.GetArg(UIEventArg.Arg2);
        m_LabelWave.text = string.Format("第{0}波[7BD339]({1}/{2})", wave, wave, nums);
    }

}
