/*
 * The team being built lives in GirlMgr.Instance.CardIdList. Clicks in the full hero grid and the
 * team grid add or remove ids there, and keep the tags, the team grid and the power label in step
 * with it. OnEnable registers three event listeners and clears the team grid, and half a second
 * later DelayShowHeroes empties the selection and fills the hero grid. OK either starts a journey
 * or asks the server to set a raid team. For raids, a successful set-team result sends a
 * challenge, a successful challenge arms m_CanEnterFuben, and the next arena scene entry starts
 * the fight. OnDisable removes the listeners.
 */
using UnityEngine;

/// <summary>
/// Picks up to three heroes of level 20 or above and submits them for a journey (DEPART) or a raid
/// team (ROB, BB).
/// </summary>
public class JourneyTeamSetUI : PanelBase
{
    public UIGrid m_GridTeam;

    public UILabel m_LabelPower;

    public UIGrid m_GridAllHeroes;

    public UIButton m_ButtonReturn;

    public UIButton m_ButtonOK;

    public GameObject m_BigBG;

    /// <summary>
    /// Four filter toggles found by the names "0" to "3"; OnTypeClick parses the clicked name back
    /// into a TeamSetItem.HeroType.
    /// </summary>
    public UIToggle[] m_ToggleType;

    /// <summary>
    /// Selects which request OK sends, which busy heroes are filtered out, and which panel the game
    /// returns to after the fight.
    /// </summary>
    public ROB_TYPE RobType;

    /// <summary>
    /// Set only by a challenge result of 0 and cleared on first use, so only one scene entry after
    /// a successful challenge starts a fight.
    /// </summary>
    private bool m_CanEnterFuben;

    void Awake()
    {
        m_GridTeam = FindComponentDeepSearch<UIGrid>("GridTeam");
        m_LabelPower = FindComponentDeepSearch<UILabel>("LabelPower");
        m_GridAllHeroes = FindComponentDeepSearch<UIGrid>("GridAllHeroes");
        m_ButtonOK = FindComponentDeepSearch<UIButton>("ButtonOK");
        m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
        m_ToggleType = new UIToggle[4];
        for (int i = 0; i < 4; ++i)
        {
            m_ToggleType.SetValue(FindComponentDeepSearch<UIToggle>(i.ToString()), i);
        }
    }

    void Start()
    {
        // Clicking the dark background closes the dialog without sending anything.
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    private void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("JourneyTeamSetUI");
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_GIRL_REQUEST_CHALLENGE, OnRequestChallengeResult);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_GIRL_SET_ROB_TEAM, OnRobTeamSet);
    }

    void OnEnable()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_GIRL_REQUEST_CHALLENGE, OnRequestChallengeResult);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterScene);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_GIRL_SET_ROB_TEAM, OnRobTeamSet);
        m_GridTeam.DestroyAll();
        // The grids are rebuilt by DelayShowHeroes half a second after enabling.
        Invoke("DelayShowHeroes", 0.5f);
    }

    void DelayShowHeroes()
    {
        // The selection restarts empty each time the panel opens, so every listed hero starts
        // untagged.
        GirlMgr.Instance.CardIdList.Clear();
        for (int i = 0; i < m_ToggleType.Length; ++i)
        {
            // onClick is assigned rather than added, so wiring these again on each opening
            // replaces the handler instead of stacking it.
            UIEventListener.Get(m_ToggleType[i].gameObject).onClick = OnTypeClick;
        }

        UIEventListener.Get(m_ButtonOK.gameObject).onClick = OnOKClick;

        for (int i = 0; i < GirlMgr.Instance.CardIdList.Count; ++i)
        {
            RENNOTIA.PlayerAttr _playerAttr = RENNOTIA.CardMgr.Instance.getCard(GirlMgr.Instance.CardIdList[i]);
            if (_playerAttr == null) continue;
            AddTeamSetItemToGrid(m_GridTeam.gameObject,
                _playerAttr,
                false,
                OnTeamCardClick);
        }

        m_GridTeam.Reposition();

        m_GridAllHeroes.DestroyAll();
        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; ++i)
        {
            RENNOTIA.BaseAttr _attr = RENNOTIA.CardMgr.Instance.CardList[i];
            // Heroes below level 20 are never listed.
            if (_attr.Level < 20) continue;

            // Heroes already raiding are excluded for ROB, heroes already journeying for DEPART and
            // BB.
            if (GirlMgr.Instance.RobHeroIds.Contains(RENNOTIA.CardMgr.Instance.CardList[i].CardRecord.id) && RobType == ROB_TYPE.ROB)
                continue;

            if (GirlMgr.Instance.JourneyHeroIds.Contains(RENNOTIA.CardMgr.Instance.CardList[i].CardRecord.id) && (RobType == ROB_TYPE.DEPART || RobType == ROB_TYPE.BB))
                continue;

            AddTeamSetItemToGrid(m_GridAllHeroes.gameObject,
                _attr,
                GirlMgr.Instance.CardIdList.Contains(_attr.ResID),
                OnAllCardClick);
        }

        m_GridAllHeroes.Reposition();

        UpdateTeamPower();
    }

    private void OnTeamCardClick(GameObject obj)
    {
        // Each item's name is its card id, set in AddTeamSetItemToGrid, so parsing the name
        // recovers the id.
        int iCardId = int.Parse(obj.name);
        LeaveTeamByCardId(iCardId);
    }

    private void OnAllCardClick(GameObject obj)
    {
        int iCardId = int.Parse(obj.name);
        // Clicking a hero that is already selected in the full list removes it instead of adding
        // it.
        if (GirlMgr.Instance.CardIdList.Contains(iCardId))
        {
            LeaveTeamByCardId(iCardId);
            return;
        }
        // The team is capped at three: once three ids are held, a further click returns here and
        // adds nothing.
        if (GirlMgr.Instance.CardIdList.Count > 2) return;

        RENNOTIA.PlayerAttr _playerAttr = RENNOTIA.CardMgr.Instance.getCard(iCardId);
        TeamSetItem item = obj.GetComponent<TeamSetItem>();
        item.m_SpriteTag.gameObject.SetActive(true);
        GirlMgr.Instance.CardIdList.Add(iCardId);

        AddTeamSetItemToGrid(m_GridTeam.gameObject,
                _playerAttr,
                false,
                OnTeamCardClick);
        // The team grid lays itself out on its next update instead of right away.
        m_GridTeam.repositionNow = true;
        UpdateTeamPower();
    }

    private void LeaveTeamByCardId(int cardId)
    {
        // Untags every matching entry in the full list, removes the first matching id from the
        // selection, and destroys the first matching team-grid child.
        Transform[] trans = m_GridAllHeroes.GetChildList().ToArray();
        if (trans != null)
        {
            for (int i = 0; i < trans.Length; ++i)
            {
                if (trans[i].name == cardId.ToString())
                {
                    trans[i].GetComponent<TeamSetItem>().m_SpriteTag.gameObject.SetActive(false);
                }
            }
        }
        for (int i = 0; i < GirlMgr.Instance.CardIdList.Count; ++i)
        {
            if (GirlMgr.Instance.CardIdList[i] == cardId)
            {
                GirlMgr.Instance.CardIdList.RemoveAt(i);
                break;
            }
        }
        trans = m_GridTeam.GetChildList().ToArray();
        if (trans != null)
        {
            for (int i = 0; i < trans.Length; ++i)
            {
                if (trans[i].name == cardId.ToString())
                {
                    Destroy(trans[i].gameObject);
                    break;
                }
            }
        }
        m_GridTeam.Reposition();

        UpdateTeamPower();
    }

    private void UpdateTeamPower()
    {
        // The power is summed over the selected ids, skipping any id CardMgr does not return; for
        // example, 1200 and 950 show as 2150.
        int iTeamPower = 0;
        for (int i = 0; i < GirlMgr.Instance.CardIdList.Count; ++i)
        {
            RENNOTIA.PlayerAttr _playerAttr = RENNOTIA.CardMgr.Instance.getCard(GirlMgr.Instance.CardIdList[i]);
            if (_playerAttr == null) continue;

            iTeamPower += _playerAttr.GetPower();
        }
        m_LabelPower.text = iTeamPower.ToString();
    }

    private void OnTypeClick(GameObject obj)
    {
        // The toggle name "0" to "3" is cast to a HeroType. HT_ALL keeps every job, and any other
        // value keeps only heroes whose cardJob equals it.
        TeamSetItem.HeroType eType = (TeamSetItem.HeroType)int.Parse(obj.name);
        // The rebuild applies the same level and busy-hero filters as DelayShowHeroes, adds the
        // job filter, and keeps the selection tags by checking CardIdList.
        m_GridAllHeroes.DestroyAll();
        for (int i = 0; i < RENNOTIA.CardMgr.Instance.CardList.Count; ++i)
        {
            RENNOTIA.BaseAttr _attr = RENNOTIA.CardMgr.Instance.CardList[i];
            if (_attr.Level < 20) continue;

            if (GirlMgr.Instance.RobHeroIds.Contains(RENNOTIA.CardMgr.Instance.CardList[i].CardRecord.id) && RobType == ROB_TYPE.ROB)
                continue;

            if (GirlMgr.Instance.JourneyHeroIds.Contains(RENNOTIA.CardMgr.Instance.CardList[i].CardRecord.id) && (RobType == ROB_TYPE.DEPART || RobType == ROB_TYPE.BB))
                continue;

            if (eType != TeamSetItem.HeroType.HT_ALL && (int)eType != _attr.CardRecord.cardJob)
                continue;
            AddTeamSetItemToGrid(m_GridAllHeroes.gameObject, 
                _attr, 
                GirlMgr.Instance.CardIdList.Contains(_attr.ResID),
                OnAllCardClick);
        }
        m_GridAllHeroes.Reposition();
    }

    private void OnOKClick(GameObject obj)
    {
        // OK with nothing selected shows a tip and sends nothing.
        if (GirlMgr.Instance.CardIdList.Count < 1)
        {
            RENNOTIA.Tips.SetTipsText("请选择上阵武将", "OnOKClick");
            return;
        }
        // Empty slots are sent as 0; for example, a selection of [11, 7] sends 11, 7, 0.
        int iCardFirstId = 0;
        int iCardSecondId = 0;
        int iCardThirdId = 0;
        if (GirlMgr.Instance.CardIdList.Count > 0)
        {
            iCardFirstId = GirlMgr.Instance.CardIdList[0];
        }
        if (GirlMgr.Instance.CardIdList.Count > 1)
        {
            iCardSecondId = GirlMgr.Instance.CardIdList[1];
        }
        if (GirlMgr.Instance.CardIdList.Count > 2)
        {
            iCardThirdId = GirlMgr.Instance.CardIdList[2];
        }

        if (RobType == ROB_TYPE.DEPART)
        {
            RENNOTIA.NetLogicGame.Instance.sendStartJourney(GirlMgr.Instance.JourneyCityId,
            GirlMgr.Instance.JourneyGirlId,
            iCardFirstId,
            iCardSecondId,
            iCardThirdId);
            // Only DEPART closes all dialogs at once. ROB and BB keep the panel open so its
            // listeners receive the follow-up results.
            MainPanelMgr.Instance.HideAllDialog();
        }
        else if (RobType == ROB_TYPE.ROB)
        {
            // The first argument is 0 for ROB and 1 for BB, and the same flag is passed on in the
            // later challenge request.
            RENNOTIA.NetLogicGame.Instance.sendSetRobTeam(0,
                GirlMgr.Instance.JourneyGirlId,
                GirlMgr.Instance.CardIdList);
        }
        else if (RobType == ROB_TYPE.BB)
        {
            RENNOTIA.NetLogicGame.Instance.sendSetRobTeam(1,
                GirlMgr.Instance.JourneyGirlId,
                GirlMgr.Instance.CardIdList);
        }
    }

    private void OnRobTeamSet(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sSetBeautyRobTeamResult _msg = parameter.msgParameter as RENNOTIA.MsgData_sSetBeautyRobTeamResult;
        // Only a result of 0 goes on. The challenged id is the viewed real player's actor id, or
        // else the viewed robot's id.
        if (_msg.result == 0)
        {
            uint _PlayerId = 0;
            if (PvpPlayerDataSource.Instance.IsRealPlayer)
            {
                _PlayerId = (uint)PvpPlayerDataSource.Instance.ViewActorData.actorid;
            }
            else
            {
                _PlayerId = (uint)PvpPlayerDataSource.Instance.RobotPlayerDesc.robotId;
            }

            if (RobType == ROB_TYPE.ROB)
            {
                RENNOTIA.NetLogicGame.Instance.sendRequestChallengeGirl(_PlayerId, 0, (uint)GirlMgr.Instance.JourneyGirlId);
            }
            else if (RobType == ROB_TYPE.BB)
            {
                RENNOTIA.NetLogicGame.Instance.sendRequestChallengeGirl(_PlayerId, 1, (uint)GirlMgr.Instance.JourneyGirlId);
            }
        }
    }

    private void OnRequestChallengeResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sBeautyWarResult _msg = parameter.msgParameter as RENNOTIA.MsgData_sBeautyWarResult;
        if (_msg == null) return;
        // A result of 0 arms the scene entry, 2 shows the raid-limit tip, and any other result is
        // ignored.
        if (_msg.result == 0)
        {
            m_CanEnterFuben = true;
        }
        else if (_msg.result == 2)
        {
            RENNOTIA.Tips.SetTipsText("该车队被掠夺次数达到上限", "OnRequestChallengeResult");
        }
    }

    private void OnEnterScene(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Scene-entry events are ignored while this object is inactive in the hierarchy.
        if (!gameObject.activeInHierarchy) return;
        RENNOTIA.MsgData_sEnterScene _sEnterScene = paramter.msgParameter as RENNOTIA.MsgData_sEnterScene;
        if (_sEnterScene == null) return;

        if (!m_CanEnterFuben) return;
        // The flag is cleared before the map check, so a successful challenge followed by a
        // non-arena scene entry does not start a fight later.
        m_CanEnterFuben = false;
        // 获得场景名字。
        Configs.MapDesc stcm = Configs.CsvLoader.GetRecordMapDesc(_sEnterScene.mapid);
        if (stcm.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.ARENA) { return; }
        PvpPlayerDataSource.Instance.FightStart = false;
        RENNOTIA.CoreEntry.GameStart = false;
        RENNOTIA.CoreEntry.SetGamePage(RENNOTIA.CoreEntry.GAME_PAGE.GAME);
        RENNOTIA.CoreEntry.CoreInit();
        RENNOTIA.CoreEntry.enterFight();
        // The return panel after the fight is GirlJourneyRobUI for ROB and GirlJourneyUI for
        // DEPART and BB.
        if (RobType == ROB_TYPE.ROB)
        {
            RENNOTIA.CoreEntry.PanelNameBeforeEnterGame = "GirlJourneyRobUI";
        }
        else
        {
            RENNOTIA.CoreEntry.PanelNameBeforeEnterGame = "GirlJourneyUI";
        }
        RENNOTIA.CoreEntry.GameStart = false;
        RENNOTIA.CoreEntry.gGameMgr.PvpType = RENNOTIA.PVP_TYPE.PVP_TYPE_TAKE_LOVE;

        RENNOTIA.LoadingWindowImpl.LoadScene(stcm.sceneName);
    }

    public void AddTeamSetItemToGrid(GameObject gridObj,
            RENNOTIA.BaseAttr attr,
            bool showInTeam,
            UIEventListener.VoidDelegate clickCallback = null
            )
    {
        // ResID is kept as an int for the object name so it matches the int.Parse lookups.
        int _CardId = attr.ResID;
        // Each call adds a new TeamSetItem prefab instance under the given grid; the caller
        // repositions the grid afterwards.
        GameObject obj = NGUITools.AddChild(gridObj,
            Bundle.AssetBundleLoadManager.Instance.Load("UI/Prefabs/TeamSet/TeamSetItem", typeof(GameObject), true) as GameObject);
        obj.name = _CardId.ToString();
        TeamSetItem item = obj.GetComponent<TeamSetItem>();
        item.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
        // The star slider runs out of a maximum of 8, filled to the hero's StarLevel.
        item.m_SliderStars.MaxValue = 8;
        item.m_SliderStars.CurValue = attr.StarLevel;
        item.m_LabelName.text = attr.CreatureDesc.RoleName;
        item.m_LabelLevel.text = attr.Level.ToString();
        item.m_SpriteTag.gameObject.SetActive(showInTeam);
        // Only the maximum health is set; the health bar and the dead tag are hidden in this list.
        item.m_SliderHealth.MaxValue = attr.MaxHP;
        item.m_SliderHealth.gameObject.SetActive(false);
        item.m_DeadTag.SetActive(false);
        // Without a callback, the item is added but does not respond to clicks.
        if (clickCallback != null)
        {
            UIEventListener.Get(obj).onClick = clickCallback;
        }
    }
}
