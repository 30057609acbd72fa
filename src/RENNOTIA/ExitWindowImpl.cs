/*
 * Confirmation window for leaving a level. The static EU_SHOWEXITWINDOW event loads the
 * Tips/ExitWindow frame as a dialog and activates it. On enable it sets TimeScale to 0 when the
 * current game manager asks for a pause, or when there is no game manager, and fills the
 * description from the current map's quitDes. OK quits the game unless a guide check blocks it, in
 * which case it shows a tip and closes. OK and Cancel both restore TimeScale to 1 before hiding.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
/// <summary>
/// 退出关卡Frame
/// </summary>
public class ExitWindowImpl : MonoBehaviour 
{
	public static void StaticEventRegister()
    {
        EventToUI.RegisterEvent("EU_SHOWEXITWINDOW", new UIOnEvent(OnStaticEvent));
    }

    public static void OnStaticEvent()
    {
        if (EventToUI.sEvent.CompareTo("EU_SHOWEXITWINDOW") == 0)
        {
            
            GameObject target = null;

			FrameManager.FM.LoadUIWithName("Tips/ExitWindow", FRAMESTRATA_T.FS_DIALOG, true, false);


			// Activates the frame only if it is not already active in the hierarchy.
			if(FrameManager.FM.QueryFrameWithName("Tips/ExitWindow", out target))
            {
                if(target.activeInHierarchy == false)
                {
                    target.SetActive(true);
                }
            }

            


        }
    }
	
	void Start () 
    {
        GameObject OKObj = gameObject.transform.Find("Background/OKBtn").gameObject;

        if (OKObj)
        { 
            UIEventListener.Get(OKObj).onClick = OKButtonClick;
        }

        GameObject cancelObj = gameObject.transform.Find("Background/CancelBtn").gameObject;

        if (cancelObj)
        { 
            UIEventListener.Get(cancelObj).onClick = CancelButtonClick;
        }

	}

    private void OnEnable()
    {
        GameMgr gameMgr = CoreEntry.GetCurrentGameMgr();
        if (gameMgr != null)
        {
            if (gameMgr.ShouldPauseWhenPressExit())
            {
                // Freezes gameplay while the dialog is open; every close path sets TimeScale back
                // to 1.
                CoreEntry.gTimeMgr.TimeScale = 0;
            }
        }
        else
        {
            CoreEntry.gTimeMgr.TimeScale = 0;
        }

        SetDesc();

    }

    public void SetDesc()
    {
        Transform findDescTransform =  gameObject.transform.Find("Background/WindowTextDesc");
        UILabel desc = null;

        if (findDescTransform != null)
        {
            desc = findDescTransform.gameObject.GetComponent<UILabel>();
        }

        Configs.MapDesc md = CoreEntry.gCurrentMapDesc;

        if (desc != null)
        {
            if(md != null && md.quitDes != null)
            {
                desc.text = md.quitDes;
            }

            // The description shows only for a non-empty quitDes; null or empty hides the label.
            desc.gameObject.SetActive(md != null && md.quitDes != null && md.quitDes.Length > 0);
        }

    }

    private void OKButtonClick(GameObject button)
    {
		int mapId = MainRole.Instance.mapid;
        
        // With guides not skipped, an unpassed chapter 1 COMMON map refuses to quit: the window
        // closes, time resumes and a tip appears. A chapter 2 map, or a map already passed, quits
        // normally.
        if (!GuidMgr.SkipGuide && !FbPassMgr.Instance.IsPass(mapId))
        {
            Configs.MapDesc md = Configs.CsvLoader.GetRecordMapDesc(mapId);
            if (md.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.COMMON && md.chapter == 1)
            {
                CoreEntry.gTimeMgr.TimeScale = 1;
                Tips.SetTipsText("第二章才可以退出关卡", "ButtonOnClick");
                gameObject.SetActive(false);
                return;
            }
            
        }

        // Before quitting, conquer-task messages are unregistered and the boss blood bar hidden,
        // and time is resumed so it is not left at 0 after leaving.
        ConquerTaskMgr.Instance.UnRegisterMsg();
        FrameManager.FM.HideUIByName("fightBossBlood/BossBloodFrame");
        CoreEntry.gTimeMgr.TimeScale = 1;
        gameObject.SetActive(false);
        GameMgr.QuitGame();
        
    }

    private void EndPasueGame()
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_END_PAUSE_GAME, null);
    }

    public void CancelButtonClick(GameObject button)
    {
        CoreEntry.gTimeMgr.TimeScale = 1;
        gameObject.SetActive(false);
    }
	
}
}
