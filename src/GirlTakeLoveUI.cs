/*
 * Lists other players whose harem can be raided, shows the remaining daily tries, and switches
 * into an arena fight after a successful challenge result. Enabling the panel requests the
 * challenger list; the reply triggers a view-data request per actor and a coroutine that waits for
 * each actor's data to land in GirlMgr.ViewDict before building its row. Clicking a row stores
 * that actor's view data in GirlMgr, which OnEnterScene later hands to the PvP data source.
 * m_CanEnterFuben is set by a zero challenge result and consumed once by the next enter-scene
 * event while the panel is active.
 */
using System.Collections;
using RENNOTIA;
using UnityEngine;

public class GirlTakeLoveUI : PanelBase
{
    public UIButton m_ButtonReturn;
    public UIGrid m_Grid;
    public UIButton m_ButtonRecord;
    public UIButton m_ButtonRefresh;
    public UILabel m_LabelTimes;
    public GameObject m_BigBG;
    bool m_CanEnterFuben;
    /// <summary>
    /// Holds the running ShowList coroutine so a newer list reply can stop it before starting
    /// another.
    /// </summary>
    Coroutine m_ShowListRoutine;

    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonRecord.gameObject).onClick = OnRecordClick;
        UIEventListener.Get(m_ButtonRefresh.gameObject).onClick = OnRefreshClick;
    }

    void OnReturnClick(GameObject obj)
    {
        // Resets GirlUI's target selection, closes this panel and asks the GirlUI found in the
        // scene to play its sound and effect.
        GirlUI.TargetIndex = -1;
        MainPanelMgr.Instance.HideDialog("GirlTakeLoveUI", true);
        FindObjectOfType<GirlUI>().PlaySoundAndEffect();
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlTakeLoveUI", true);
    }

    void OnRecordClick(GameObject obj)
    {
        MainPanelMgr.Instance.ShowDialog("GirlTakeLoveRecordUI", true, 0);
    }

    void OnRefreshClick(GameObject obj)
    {
        NetLogicGame.Instance.sendChallengeGirlList();
    }

    void OnDisable()
    {
        // Restores GirlUI's random sound, which OnEnable turns off while this panel is open.
        GirlUI.RandomSoundToggle = true;

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_CHALLENGE_LIST, OnGetTakeLoveList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_GIRL_REQUEST_CHALLENGE, OnRequestChallengeResult);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);
    }

    void OnEnable()
    {
        GirlUI.RandomSoundToggle = false;

        CoreEntry.gAudioMgr.PlayUISound(100064);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_CHALLENGE_LIST, OnGetTakeLoveList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_GIRL_REQUEST_CHALLENGE, OnRequestChallengeResult);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);

        NetLogicGame.Instance.sendChallengeGirlList();
        m_Grid.DestroyAll();

        if (GirlMgr.Instance.GirlState != null)
        {
            // Shows the remaining raid count from GirlState, or an empty label when no state is
            // present.
            m_LabelTimes.text = "今日剩余夺爱次数: " + GirlMgr.Instance.GirlState.haremrob;
        }
        else
        {
            m_LabelTimes.text = string.Empty;
        }
    }

    void OnGetTakeLoveList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBeChallengerBeautyInfo data = paramter.msgParameter as MsgData_sBeChallengerBeautyInfo;
        for (int i = 0; i < data.actorid.Count; i++)
        {
            NetLogicGame.Instance.sendReqActorViewData(data.actorid[i], eActorViewActorDataReqType.OnClickLook);
        }

        // Stopping the previous run keeps two ShowList coroutines from filling the grid at once.
        if (m_ShowListRoutine != null)
        {
            StopCoroutine(m_ShowListRoutine);
        }
        m_ShowListRoutine = StartCoroutine(ShowList(data));
    }

    IEnumerator ShowList(MsgData_sBeChallengerBeautyInfo data)
    {
        m_Grid.DestroyAll();

        for (int i = 0; i < data.actorid.Count; i++)
        {
            uint actorId = data.actorid[i];
            // Polls every 0.1 seconds until this actor's view data is present and ends the whole
            // coroutine if the panel goes inactive; rows are built in list order, so one late
            // reply holds back every row after it.
            while (!GirlMgr.Instance.ViewDict.ContainsKey(actorId))
            {
                if (!gameObject.activeInHierarchy)
                {
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            MsgData_sActorViewActorData viewData = GirlMgr.Instance.ViewDict[actorId];

            CsvTable file = CsvMgr.Instance.loadFile("Harem");
            // Starts from a random Harem config row; if the actor has harem entries, one of them
            // is picked at random instead and looked up by id, and a failed lookup skips the
            // actor.
            int index = Random.Range(0, file.Count);
            Configs.Harem desc = file.mList[index] as Configs.Harem;

            if (viewData.harem.Count > 0)
            {
                index = Random.Range(0, viewData.harem.Count);
                MsgData_stHaremInfo girlInfo = viewData.harem[index];
                desc = Configs.CsvLoader.GetRecordHarem((int)girlInfo.id);
            }
            if (desc == null)
            {
                continue;
            }

            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Girl/TakeLoveItem", 0, string.Empty, true) as GameObject);
            TakeLoveItem script = obj.GetComponent<TakeLoveItem>();

            // The button name carries the actor id and the row name the femeID, both read back in
            // OnFuckClick.
            script.m_ButtonFuck.name = actorId.ToString();
            script.m_LabelName.text = viewData.actorname + "的美人";
            script.m_LabelLevel.text = viewData.level.ToString();
            script.m_LabelPower.text = "战力:" + viewData.attackpower;
            UIEventListener.Get(script.m_ButtonFuck.gameObject).onClick = OnFuckClick;


            script.m_Texture.mainTexture = CoreEntry.gResLoader.Load(desc.model, typeof(Texture), 0, string.Empty) as Texture;
            obj.name = desc.femeID.ToString();
        }
        m_Grid.Reposition();
    }

    void OnFuckClick(GameObject obj)
    {
        CoreEntry.gAudioMgr.PlayUISound(100048);

        // Refuses the click once the daily count from GirlState is below one.
        if (GirlMgr.Instance.GirlState.haremrob < 1)
        {
            Tips.SetTipsText("已达今日次数上限", "OnPhotoClick");
            return;
        }

        uint actorId = uint.Parse(obj.name);

        // The femeID comes from the button's parent name, which is the row name set in ShowList
        // when the button sits directly under the row root; the stored view data is what
        // OnEnterScene passes on.
        GirlMgr.Instance.LastFuckGirlId = int.Parse(obj.transform.parent.gameObject.name);
        GirlMgr.Instance.ViewActorData = GirlMgr.Instance.ViewDict[actorId];
    }

    void OnRequestChallengeResult(GameEvent ge, EventParameter parameter)
    {
        MsgData_sBeautyWarResult data = parameter.msgParameter as MsgData_sBeautyWarResult;
        if (data == null)
        {
            return;
        }

        if (data.result == 0)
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
        // Cleared before the arena check, so entering any scene while armed uses the flag up.
        m_CanEnterFuben = false;

        Configs.MapDesc map = Configs.CsvLoader.GetRecordMapDesc(scene.mapid);
        if (map.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.ARENA)
        {
            return;
        }

        // Hands the stored view data to the PvP source, starts the fight with GirlUI as the panel
        // to return to, and clears GameStart again after the core calls before loading the arena
        // scene.
        PvpPlayerDataSource.Instance.ViewActorData = GirlMgr.Instance.ViewActorData;
        PvpPlayerDataSource.Instance.IsRealPlayer = true;
        PvpPlayerDataSource.Instance.FightStart = false;
        CoreEntry.GameStart = false;

        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "GirlUI";

        CoreEntry.GameStart = false;
        CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_TAKE_LOVE;

        LoadingWindowImpl.LoadScene(map.sceneName);
    }
}
