/*
 * Runs the pre-fight countdown. Static handlers turn the end of a MOBA-type level load into a UI
 * event, which finds the countdown frame and starts it. The frame pauses play and auto-fight,
 * shows its effect after 1 second, hides itself 4 seconds later and then starts the fight.
 */
using UnityEngine;
using RENNOTIA;

public class CountDownStart : MonoBehaviour
{
    public GameObject m_Effect;

    private void OnEnable()
    {
        // The effect is hidden whenever the frame is enabled, so each countdown begins without it.
        m_Effect.SetActive(false);
    }

    #region static  event
    public static void StaticEventRegister()
    {
        EventToUI.RegisterEvent("EU_COUNT_DOWN", OnStaticEvent);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, OnFuBenLoadingEnd);
    }

    private static void OnFuBenLoadingEnd(GameEvent ge, EventParameter paramter)
    {
        if (CoreEntry.IsMobaGamePlay())
        {
            EventToUI.SendEvent("EU_COUNT_DOWN");
        }
    }

    public static void OnStaticEvent()
    {
        // The handler runs only when the current UI event is the countdown event.
        if (string.Compare(EventToUI.sEvent, "EU_COUNT_DOWN") == 0)
        {
            GameObject frame = null;
            if (FrameManager.FM.QueryFrameWithName("fightCountDown/CountDownStart", out frame))
            {
                CountDownStart countDownStart = frame.GetComponent<CountDownStart>();
                countDownStart.TweenStart();
            }
        }
    }
    #endregion

    public void TweenStart()
    {
        // Play and auto-fight stay off for the 5 seconds until AIStart.
        CoreEntry.GameStart = false;
        CoreEntry.gGameMgr.AutoFight = false;
        Invoke("ShowEffect", 1.0f);
    }


    private void ShowEffect()
    {
        m_Effect.SetActive(true);
        Invoke("EffectFinish", 4.0f);
    }

    private void EffectFinish()
    {
        FrameManager.FM.HideUIByName("fightCountDown/CountDownStart");
        AIStart();
    }

    private void AIStart()
    {
        PvpPlayerDataSource.Instance.FightStart = true;
        CoreEntry.GameStart = true;
        // Auto-fight is turned on for arena and divine-tree maps and off for hero-way maps and
        // MOBA play. Otherwise the player's recorded setting is restored.
        if (CoreEntry.gCurrentMapDesc.functionSystem == FunctionSystem.FS_ARENA || CoreEntry.gCurrentMapDesc.functionSystem == FunctionSystem.FS_DIVINE_TREE)
        {
            CoreEntry.gGameMgr.AutoFight = true;
        }
        else if (CoreEntry.gCurrentMapDesc.functionSystem == FunctionSystem.FS_HERO_WAY || CoreEntry.IsMobaGamePlay())
        {
            CoreEntry.gGameMgr.AutoFight = false;
        }
        else
        {
            CoreEntry.gGameMgr.AutoFight = CoreEntry.gGameMgr.RecordAutoFight;
        }
    }
}
