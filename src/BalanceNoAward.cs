/*
 * Shows a result dialog with no rewards when one of several battle or challenge result events
 * arrives, and picks a win or fail effect and a description for each mode. StaticEventRegister
 * attaches the static handlers to the global event manager, and StaticEventUnRegister detaches
 * them. Each handler calls ShowPanel to load, show and isolate the dialog frame, then sets the
 * effects and label on the component it gets back. DelayShowDesc hides the label and brings it
 * back one second later through Invoke, and OnDisable cancels that pending call. The return button
 * hides the frame and then calls GameMgr.QuitGame.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class BalanceNoAward : MonoBehaviour
{
    /// <summary>
    /// Every handler that reaches its effect step sets both this and m_FailedEffect, one active and
    /// the other inactive. The league draw and the LR map's end text also use this win effect.
    /// </summary>
    public GameObject m_WinEffect;
    public GameObject m_FailedEffect;
    /// <summary>
    /// DelayShowDesc hides this label for one second, so the text appears a second after the
    /// effects are set.
    /// </summary>
    public UILabel m_LabelDesc;
    public UIButton m_ButtonReturn;

    void Start()
    {

    }

    /// <summary>
    /// The handlers are static, so none of them holds a panel instance; each one finds the panel at
    /// event time through ShowPanel. Keep this list in step with StaticEventUnRegister so that each
    /// delegate added here is removed there.
    /// </summary>
    public static void StaticEventRegister()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_FINISH, onYuanZhengFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_CHALLENGE_RESULT, onTakeLoveFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_COMPETE_RESULT, onCompeteFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FIGHT_RESULT, onLeagueFinish);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_CHALLENGE_RESULT, onGuildWarFinish);
    }


    public static void StaticEventUnRegister()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_YUANZHENG_FINISH, onYuanZhengFinish);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_CHALLENGE_RESULT, onTakeLoveFinish);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_COMPETE_RESULT, onCompeteFinish);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FIGHT_RESULT, onLeagueFinish);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_CHALLENGE_RESULT, onGuildWarFinish);
    }

    /// <summary>
    /// Loads the frame at dialog strata, shows it and hides every other UI frame, then queries it
    /// again to get its component. Returns null when the query fails, and every handler stops in
    /// that case before touching any field.
    /// </summary>
    public static BalanceNoAward ShowPanel()
    {
        FrameManager.FM.LoadUIWithName("Balance/BalanceNoAward", FRAMESTRATA_T.FS_DIALOG);
        FrameManager.FM.ShowUIByName("Balance/BalanceNoAward");
        FrameManager.FM.HideAllUIExceptFrame("Balance/BalanceNoAward");
        GameObject uiObj = null;
        if (!FrameManager.FM.QueryFrameWithName("Balance/BalanceNoAward", out uiObj))
        {
            return null;
        }
        BalanceNoAward panel = uiObj.GetComponent<BalanceNoAward>();

        return panel;
    }


    public static void onYuanZhengFinish(GameEvent ge, EventParameter parameter)
    {
        BalanceNoAward panel = ShowPanel();
        if (panel == null)
        {
            return;
        }

        MsgData_sYuanZhengFinish msg = parameter.msgParameter as MsgData_sYuanZhengFinish;

        // The record is read at fubenprogress + 1, so a progress of 4 reads expedition record 5
        // for the stage name.
        panel.m_LabelDesc.text = "攻克" + Configs.CsvLoader.GetRecordYuanzheng(YuanZhengMgr.Instance.YuanZhengData.fubenprogress + 1).name;
        panel.DelayShowDesc();
        // Only iswin equal to 1 counts as a win and plays the UI sound; any other value shows the
        // fail effect.
        if (msg.iswin == 1)
        {
            CoreEntry.gAudioMgr.PlayUISound(300034);
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
        }

        // The analytics payload is sent for every result, win or not, and its state follows the
        // same iswin test as the effects.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["actorId"] = MainRole.Instance.actorid.ToString();
        dict["actorName"] = MainRole.Instance.name;
        dict["关卡序号"] = YuanZhengMgr.Instance.ChallengeIndex.ToString();
        dict["state"] = msg.iswin != 1 ? "失败" : "成功";

        DataAnalyser.instance.OnEvent("过关斩将", dict);
    }


    /// <summary>
    /// The message is stored on GirlMgr before the panel is shown, and only when result is 0, so it
    /// is kept even if ShowPanel returns null.
    /// </summary>
    public static void onTakeLoveFinish(GameEvent ge, EventParameter parameter)
    {
        MsgData_sRetChallengBeautyResult msg = parameter.msgParameter as MsgData_sRetChallengBeautyResult;

        if (msg.result == 0)
        {
            GirlMgr.Instance.ChallengHaremResult = msg;
        }

        BalanceNoAward panel = ShowPanel();
        if (panel == null)
        {
            return;
        }

        panel.DelayShowDesc();

        // A result of 0 means success. The other side's name comes from the viewed actor when
        // PvpPlayerDataSource reports a real player, and from the robot description otherwise.
        if (msg.result == 0)
        {
            CoreEntry.gAudioMgr.PlayUISound(300034);
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            string name = string.Empty;
            if (PvpPlayerDataSource.Instance.IsRealPlayer)
            {
                name = GirlMgr.Instance.ViewActorData.actorname;
            }
            else
            {
                name = GirlMgr.Instance.RobotPlayerDesc.name;
            }

            panel.m_LabelDesc.text = "成功占领" + name + "的马车";
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
            panel.m_LabelDesc.text = "战斗失败";
        }
    }

    public static void onCompeteFinish(GameEvent ge, EventParameter parameter)
    {
        MsgData_sCompeteResult msg = parameter.msgParameter as MsgData_sCompeteResult;

        BalanceNoAward panel = ShowPanel();
        if (panel == null)
        {
            return;
        }
        panel.DelayShowDesc();

        // A result of 0 shows the win effect and success text; any other value shows the fail
        // effect. The guild war handler below uses the same rule.
        if (msg.result == 0)
        {
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            panel.m_LabelDesc.text = "挑战成功";
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
            panel.m_LabelDesc.text = "挑战失败";
        }
    }

    public static void onGuildWarFinish(GameEvent ge, EventParameter parameter)
    {
        MsgData_sRetGuildChallengeResult msg = parameter.msgParameter as MsgData_sRetGuildChallengeResult;

        BalanceNoAward panel = ShowPanel();
        if (panel == null)
        {
            return;
        }
        panel.DelayShowDesc();

        if (msg.result == 0)
        {
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            panel.m_LabelDesc.text = "挑战成功";
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
            panel.m_LabelDesc.text = "挑战失败";
        }
    }

    public static void onLeagueFinish(GameEvent ge, EventParameter parameter)
    {
        // Only maps whose function system is LG or LR show this panel; on any other map the event
        // is ignored.
        if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.LG && CoreEntry.gGameMgr.CurMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.LR)
            return;

        BalanceNoAward panel = ShowPanel();
        if (panel == null)
        {
            return;
        }

        // On LR maps the win effect and a fixed end text are always shown, and the round scoring
        // below is skipped.
        if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.LR)
        {
            panel.DelayShowDesc();
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            panel.m_LabelDesc.text = "战斗结束";
            return;
        }

        // Scores five rounds: IsWin returning 1 adds one, 2 subtracts one, and any other value
        // adds nothing. For example, results 1,1,2,0,2 give 1+1-1+0-1 = 0. That is a draw, which
        // still shows the win effect.
        int win = 0;
        for (int i = 0; i < 5; ++i)
        {
            int ret = LeagueEnterGameMgr.Instance.IsWin(i);
            if (ret == 1) ++win;
            if (ret == 2) --win;
        }
        panel.DelayShowDesc();
        if (win > 0)
        {
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            panel.m_LabelDesc.text = "战斗成功";
        }
        else if (win == 0)
        {
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            panel.m_LabelDesc.text = "战斗平局";
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
            panel.m_LabelDesc.text = "战斗失败";
        }
    }

    public static void OnServerPushItemData(GameEvent ge, EventParameter paramter)
    {
        // The listener removes itself on the first push, before the map check, so any later push
        // is ignored until StaticEventRegister runs again. This holds even when the map is not the
        // one checked below.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);

        Configs.MapDesc mapConfig = Configs.CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
        if (mapConfig.functionSystem != (int)MsgData.FuBenFuncSystem.FB_NanMan_Sys)
            return;

        MsgData_sSynFuBenResultAndLevelChange msg = paramter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;

        BalanceNoAward panel = ShowPanel();

        if (panel == null)
            return;

        panel.m_LabelDesc.text = "恭喜主公,挑战完成";

        panel.DelayShowDesc();

        // A nonzero award grade picks the win effect and plays a UI sound; a grade of 0 shows the
        // fail effect.
        if (msg.award.grade != 0)
        {
            panel.m_FailedEffect.SetActive(false);
            panel.m_WinEffect.SetActive(true);
            CoreEntry.gAudioMgr.PlayUISound(300035);
        }
        else
        {
            panel.m_FailedEffect.SetActive(true);
            panel.m_WinEffect.SetActive(false);
        }

        // The analytics state compares grade with 1, separately from the effect test above.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["actorId"] = MainRole.Instance.actorid.ToString();
        dict["actorName"] = MainRole.Instance.name;
        dict["mapId"] = CoreEntry.gCurrentMapDesc.iD.ToString();
        dict["mapName"] = CoreEntry.gCurrentMapDesc.name;
        dict["state"] = msg.award.grade != 1 ? "失败" : "成功";

        DataAnalyser.instance.OnEvent("南蛮入侵", dict);
    }

    /// <summary>
    /// Hides the label and schedules ShowDesc by name after one second. Each call queues another
    /// Invoke, and CancelInvoke in OnDisable drops all pending ones.
    /// </summary>
    public void DelayShowDesc()
    {
        m_LabelDesc.gameObject.SetActive(false);
        Invoke("ShowDesc", 1.0f);
    }

    private void ShowDesc()
    {
        m_LabelDesc.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        // Cancels any pending ShowDesc when the component is disabled, so a delayed call does not
        // reactivate the label afterwards.
        CancelInvoke("ShowDesc");
    }

    /// <summary>
    /// Hides the frame through FrameManager and also deactivates this object directly before
    /// GameMgr.QuitGame is called.
    /// </summary>
    public void OnReturnClick()
    {
        FrameManager.FM.HideUIByName("Balance/BalanceNoAward");
        this.gameObject.SetActive(false);
        GameMgr.QuitGame();
    }


}
