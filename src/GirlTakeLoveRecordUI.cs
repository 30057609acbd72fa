/*
 * Shows records of other players who invaded this player's harem and, after a successful war
 * result, switches into an arena fight when the matching scene is entered. OnEnable subscribes to
 * four events and requests the record list, and OnGetBeChallengeList rebuilds the grid from the
 * reply. m_CanEnterFuben is the shared state: OnRequestChallengeResult sets it on a zero result
 * and OnEnterScene consumes it once, so the result event has to arrive before the enter-scene
 * event.
 */
using RENNOTIA;
using UnityEngine;

public class GirlTakeLoveRecordUI : PanelBase
{
    public UIButton m_ButtonReturn;
    public UIGrid m_Grid;

    /// <summary>
    /// Set by a zero war result and cleared by the next enter-scene event this panel handles while
    /// active.
    /// </summary>
    bool m_CanEnterFuben;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so the panel reacts only while shown;
        // each enable also asks the server for a fresh record list.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_CHALLENGE_RECORD, OnGetBeChallengeList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, onGetActorContext);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_HAREM_WAR_RESULT, OnRequestChallengeResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);

        NetLogicGame.Instance.sendGirlChallengeRecord();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_CHALLENGE_RECORD, OnGetBeChallengeList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, onGetActorContext);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_HAREM_WAR_RESULT, OnRequestChallengeResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);
    }

    void OnGetBeChallengeList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetBeautyBeChallengNotes data = paramter.msgParameter as MsgData_sRetBeautyBeChallengNotes;

        // Existing rows are destroyed first so a repeated reply replaces the list rather than
        // adding to it.
        m_Grid.DestroyAll();
        for (int i = 0; i < data.harem.Count; i++)
        {
            MsgData_stBeautyWarNotes note = data.harem[i];
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Girl/TakeLoveRecordItem", 0, string.Empty, true) as GameObject);
            obj.name = note.taractorid.ToString();
            TakeLoveRecordItem script = obj.GetComponent<TakeLoveRecordItem>();

            // Formats the current time with a pattern made only of literal text, which yields the
            // epoch string, parses it back and adds note.time seconds; e.g. time 3660 gives 01:01,
            // shown as "1:1" because hour and minute are not zero-padded.
            System.DateTime dt = System.DateTime.Parse(System.DateTime.Now.ToString("1970-01-01 00:00:00")).AddSeconds(note.time);
            script.m_LabelTime.text = dt.Hour + ":" + dt.Minute;
            script.m_LabelDesc.text = "[00CD12]" + note.tarname + " [AECCFF]入侵了您的后宫";

            // The button carries the target actor id as its name so OnChallengeClick can parse it
            // back; the button is then hidden, so rows show no action.
            script.m_ButtonOpt.gameObject.name = note.taractorid.ToString();
            UIEventListener.Get(script.m_ButtonOpt.gameObject).onClick = OnChallengeClick;
            script.m_ButtonOpt.gameObject.SetActive(false);
        }

        m_Grid.Reposition();
    }

    void OnChallengeClick(GameObject obj)
    {
        //开始
        uint actorid = uint.Parse(obj.name);
        // Parses the actor id from the clicked object's name, set when the list was built, and
        // requests that actor's view data.
        NetLogicGame.Instance.sendReqActorViewData(actorid, eActorViewActorDataReqType.OnClickLook);
    }

    void onGetActorContext(GameEvent ge, EventParameter parameter)
    {
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlTakeLoveRecordUI", true);
    }

    void OnRequestChallengeResult(GameEvent ge, EventParameter parameter)
    {
        MsgData_sHaremWarResult result = parameter.msgParameter as MsgData_sHaremWarResult;
        if (result == null)
        {
            return;
        }

        // Only a zero result arms the scene switch; other values leave the flag as it was.
        if (result.result == 0)
        {
            m_CanEnterFuben = true;
        }
    }

    void OnEnterScene(GameEvent ge, EventParameter paramter)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        MsgData_sEnterScene scene = paramter.msgParameter as MsgData_sEnterScene;
        if (scene == null)
        {
            return;
        }

        if (!m_CanEnterFuben)
        {
            return;
        }
        // The flag is cleared before the map check, so entering a non-arena scene still uses it
        // up.
        m_CanEnterFuben = false;

        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(scene.mapid);
        if (map.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.ARENA)
        {
            return;
        }

        // Copies the viewed actor data from GirlMgr into the PvP source, then switches to the game
        // page and starts the fight, recording GirlUI as the panel to go back to.
        PvpPlayerDataSource.Instance.ViewActorData = GirlMgr.Instance.ViewActorData;
        PvpPlayerDataSource.Instance.IsRealPlayer = true;
        PvpPlayerDataSource.Instance.FightStart = false;
        CoreEntry.GameStart = false;

        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "GirlUI";

        // GameStart is cleared again after the core calls, so it is false when the arena scene
        // starts loading.
        CoreEntry.GameStart = false;
        CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_TAKE_LOVE;

        LoadingWindowImpl.LoadScene(map.sceneName);
    }
}
