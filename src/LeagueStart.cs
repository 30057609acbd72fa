/*
 * Runs the opening sequence of a league fight. When a map with the LG or LR function system
 * finishes loading, it sends EU_LEAGUE_GO, which starts TweenStart on the League/LeagueStart
 * frame. The sequence halts fighting and hides the top health bars, flies an orbit camera if its
 * prefab loads, shows the effect for four seconds, then one second later restores the fight UI
 * with several parts hidden and turns on AI auto-fight. The static IsReplay flag skips the round
 * banner, the health bars and the power display, and makes AIStart trigger
 * GE_MSG_LEAGUE_REPLAY_START.
 */
using System;
using Extension;
using RENNOTIA;
using UnityEngine;

public class LeagueStart : MonoBehaviour
{
    /// <summary>
    /// Static, so its value is shared by every instance and persists across fights until it is set
    /// again.
    /// </summary>
    public static bool IsReplay = false;
    public GameObject m_EffectObj;
    private JJCAroundCamera m_AroundCamera;

    public static void StaticEventRegister()
    {
        EventToUI.RegisterEvent("EU_LEAGUE_GO", OnStaticEvent);
        // Both hooks are static, so they work before the frame's instance exists.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, OnFuBenLoadingEnd);
    }

    static void OnFuBenLoadingEnd(GameEvent ge, EventParameter paramter)
    {
        if (CoreEntry.gCurrentMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.LG || CoreEntry.gCurrentMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.LR)
        {
			EventToUI.SendEvent("EU_LEAGUE_GO");
        }
    }

    public static void OnStaticEvent()
    {
        if (EventToUI.sEvent.CompareTo("EU_LEAGUE_GO") == 0) 
        {
            GameObject prefab = null;
            // The component is taken from the frame object returned by the query; nothing happens
            // if the frame is not found.
            if (FrameManager.FM.QueryFrameWithName("League/LeagueStart", out prefab))
            {
                LeagueStart uistart = prefab.GetComponent<LeagueStart>();
                uistart.TweenStart();
            }
        }
    }

    public void TweenStart()
    {
		m_EffectObj.SetActive(false);
        // Fighting and auto-fight stay off during the intro until AIStart turns them back on.
        CoreEntry.GameStart = false;
        CoreEntry.gGameMgr.AutoFight = false;
        // Arg1 false goes with this event here; ShowOtherUI sends the same event with true outside
        // replays.
        EventToUI.SetArg(UIEventArg.Arg1, false);
        EventToUI.SendEvent("EU_SHOW_ALL_TOP_BLOOD");
		GameObject prefabCamera = CoreEntry.gResLoader.Load("Prefab/JJCAroundCamera", 0.0f, "", true) as GameObject;
		if (prefabCamera != null)
		{
			GameObject cameraRoot = Instantiate(prefabCamera) as GameObject;
			if (cameraRoot != null)
			{
				m_AroundCamera = cameraRoot.GetComponent<JJCAroundCamera>();
			}
		}
		// Without a camera the effect starts at once, so the sequence still reaches AIStart.
		if (m_AroundCamera != null)
		{
			m_AroundCamera.StartMove(CameraMoveEnd);    
		}
		else
		{
			CameraMoveEnd();
		}
	}

    void CameraMoveEnd()
    {
		m_EffectObj.SetActive(true);
		// EffectFinish runs four seconds later and ShowOtherUI one second after that, five seconds
		// in total after the camera.
		Invoke("EffectFinish", 4.0f);
    }

    private void EffectFinish()
    {
        if (!IsReplay)
        {
            // LeagueRound shows its banner for one second, which fills the gap before ShowOtherUI.
            EventToUI.SendEvent("NEXT_LEAGUE_ROUND");
        }
        this.Invoke("ShowOtherUI", 1.0f);
    }

    private void ShowOtherUI()
    {
		if (m_AroundCamera != null)
		{
			// The orbit camera instance is destroyed before the fight UI comes back.
			Destroy(m_AroundCamera.gameObject);
		}
        if(!IsReplay)
        {
            EventToUI.SetArg(UIEventArg.Arg1, true);
            EventToUI.SendEvent("EU_SHOW_ALL_TOP_BLOOD");
        }
        FrameManager.FM.ShowUIByName("PanelFightUI/PanelFightUI");
        // Within PanelFightUI the blood manager is switched on and the skill, pause, auto,
        // mission, summon and kill-info parts are hidden; each part found missing is skipped.
        GameObject obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PvpPlayerBloodMgr");
        if (obj != null) obj.SetActive(true);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "SkillUI");
        if (obj != null) obj.SetActive(false);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PauseBar");
        if (obj != null) obj.SetActive(false);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container AutoBtn");
        if (obj != null) obj.SetActive(false);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container map mission");
        if (obj != null) obj.SetActive(false);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "ButtonSummon");
        if (obj != null) obj.SetActive(false);
        obj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "KillInfo");
        if (obj != null) obj.SetActive(false);
        if(!IsReplay)
        {
            LeagueEnterGameMgr.Instance.ShowPower();
            LeagueEnterGameMgr.Instance.ShowEnemyPower();
        }
        // AI starts before this frame hides itself.
        AIStart();
        FrameManager.FM.HideUIByName("League/LeagueStart");
    }

    private void AIStart() 
    {		
		CoreEntry.GameStart = true;
		CoreEntry.gGameMgr.AutoFight = true;
		// The main player must carry a PlayerObject component or this line throws.
		CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().m_bUseAI = true;
        if (IsReplay)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_REPLAY_START, null);
        }
        // The task timer is cleared and restarted from zero for the new fight.
        TaskMgr.Instance.CurCalTime = 0;
        TaskMgr.Instance.ResetTimeText();
        TaskMgr.Instance.StartCalculateTime(-1, null);
	}
}
