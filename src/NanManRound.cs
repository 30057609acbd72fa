/*
 * Shows a wave-start banner. A statically registered handler for the NEXT_ROUND UI event shows the
 * NanManRound frame and starts a timed sequence. After 3 seconds the sequence shows the current
 * monster wave number and forwards it in a UI_NanMan_UpdateWave event, and 1 second later it hides
 * the label and the frame.
 */
using RENNOTIA;
using UnityEngine;

public class NanManRound : MonoBehaviour
{
    string[] m_NumberStr = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    public UILabel m_LabelText;

    public static void StaticEventRegister()
    {
        // StaticEventRegister must run before any NEXT_ROUND event is raised, or nothing handles
        // it.
        EventToUI.RegisterEvent("NEXT_ROUND", new UIOnEvent(OnStaticEvent));
    }
    static public void OnStaticEvent()
    {
        if (EventToUI.sEvent.CompareTo("NEXT_ROUND") == 0)
        {
            GameObject frame = null;
            // If no frame named NanManRound is found, nothing is shown.
            if (FrameManager.FM.QueryFrameWithName("NanManRound", out frame))
            {
                FrameManager.FM.ShowUIByName("NanManRound");
                NanManRound round = frame.GetComponent<NanManRound>();
                round.TweenStart();
            }
        }
    }
    public void TweenStart()
    {
        m_LabelText.text = string.Empty;
        m_LabelText.gameObject.SetActive(false);
        // Invoke looks up Ready and End by name, so renaming either method silently stops the
        // sequence.
        Invoke("Ready", 3f);
    }
    void Ready()
    {
        m_LabelText.gameObject.SetActive(true);
        m_LabelText.text = CoreEntry.gGameMgr.CurMonsterWaveSeq.ToString();
        // The arguments are set before SendEvent so listeners can read them when the event fires.
        EventToUI.SetArg(UIEventArg.Arg1, CoreEntry.gGameMgr.CurMonsterWaveSeq);
        EventToUI.SetArg(UIEventArg.Arg2, 7);
        EventToUI.SendEvent("UI_NanMan_UpdateWave");
        Invoke("End", 1f);
    }
    void End()
    {
        m_LabelText.text = string.Empty;
        m_LabelText.gameObject.SetActive(false);
        FrameManager.FM.HideUIByName("NanManRound");
    }
}
