/*
 * After StaticEventRegister runs, the ROUND_START event shows the Round frame and calls
 * TweenStart. TweenStart chains Invoke calls that change the label after 4, 2 and 1 seconds, then
 * hides the frame and sets the fight and auto-fight flags.
 */
using UnityEngine;

public class Round : MonoBehaviour
{
    public UILabel m_LabelText;

    void Start()
    {

    }

    public static void StaticEventRegister()
    {
        RENNOTIA.EventToUI.RegisterEvent("ROUND_START", new RENNOTIA.UIOnEvent(OnStaticEvent));
    }

    public static void OnStaticEvent()
    {
        if ( RENNOTIA.EventToUI.sEvent.CompareTo("ROUND_START") == 0)
        {
            GameObject mTargat = null;
            if (RENNOTIA.FrameManager.FM.QueryFrameWithName("Round",out mTargat) )
            {
                RENNOTIA.FrameManager.FM.ShowUIByName("Round");
                Round obj = mTargat.GetComponent<Round>();
                obj.TweenStart();
            }
           
        }
    }

    /// <summary>
    /// 开始回合
    /// </summary>
    public void TweenStart()
    {
        m_LabelText.text = "第X回合";
        // Invoke finds the method by its string name, so renaming Ready, Go or Finish breaks the
        // chain without a compile error.
        Invoke("Ready", 4f);
    }

    void Ready()
    {
        m_LabelText.text = "准备";
        Invoke("Go", 2f);
    }

    void Go()
    {
        m_LabelText.text = "走！";
        Invoke("Finish", 1f);
    }

    void Finish()
    {
        RENNOTIA.FrameManager.FM.HideUIByName("Round");
        RENNOTIA.KofMgr.Instance.FightStart = true;
        RENNOTIA.CoreEntry.gGameMgr.AutoFight = true;
    }
}
