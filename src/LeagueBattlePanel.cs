/*
 * Shows one league knockout room: both player names, a row per round, the overall score and a
 * title chosen from the room id, and starts replays. Show registers three event listeners and
 * plays the open tween, which then calls ShowBattleInfo; if LeagueMgr has no fight info yet, the
 * panel requests it behind a wait dialog and OnGetFightInfo redraws when it arrives. A replay asks
 * for view data on both actors, counts the replies in cnt, and once both arrive switches to the
 * game page and loads the replay map's scene. Hide and OnDisable remove the listeners.
 */
using Configs;
using RENNOTIA;
using UnityEngine;
using Extension;

public class LeagueBattlePanel : PanelBase
{
    public UILabel m_TitelLabel;
    public UILabel m_PlayerName1;
    public UISprite m_PlayerResult1;
    public UILabel m_ResultScore;
    public UILabel m_PlayerName2;
    public UISprite m_PlayerResult2;
    public UIPanel m_ScrollView;
    public GameObject m_BG;
    public LeagueBattleItem[] m_BattleItem;
    /// <summary>
    /// Read from the luxiangmap column of LeagueAward record 1; if that record is missing it keeps
    /// its previous value.
    /// </summary>
    private int m_ReplayMapId;

    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);
        // cnt starts at 10 so that view-actor replies outside a replay need ten matches before the
        // map loads; OnReplayBtn lowers it to 2.
        cnt = 10;
        m_ScrollView.ResetPanel(UIScrollView.Movement.Vertical);
        LeagueAward award = CsvLoader.GetRecordLeagueAward(1);
        if (award != null) 
        {
            m_ReplayMapId = award.luxiangmap;
        }
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterFuben);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_FIGHT_INFO, OnGetFightInfo);
        // The tween ends by calling ShowBattleInfo.
        TweenShowDialogAnim(m_BG, ShowBattleInfo);
    }

    private void ResetItems() 
    {
        for (int i = 0; i < m_BattleItem.Length; ++i) 
        {
            CommonTools.SetRenderActive(m_BattleItem[i].transform, false);
        }
    }

    private void ShowBattleInfo()
    {
        // With no cached info the request is sent and drawing stops here; OnGetFightInfo calls
        // back in once the data arrives.
        MsgData_sLiansaiJuesaiRoomInfo info = LeagueMgr.Intance.GetFightInfo(LeagueMgr.Intance.CurRoomID);
        if (info == null) 
        {
            ConnectStart();
            NetLogicGame.Instance.sendReqLeagueFightInfo(LeagueMgr.Intance.CurRoomID);
            return;
        }
        // Rooms 1 to 8 get the 16-to-8 title, 9 to 12 the 8-to-4 title, 13 and 14 semifinal, 15
        // final; any other id leaves the title as it was.
        if (LeagueMgr.Intance.CurRoomID >= 1 && LeagueMgr.Intance.CurRoomID < 9) { m_TitelLabel.text = string.Format("16进8"); }
        else if (LeagueMgr.Intance.CurRoomID >= 9 && LeagueMgr.Intance.CurRoomID <= 12) { m_TitelLabel.text = string.Format("8进4"); }
        else if (LeagueMgr.Intance.CurRoomID >= 13 && LeagueMgr.Intance.CurRoomID <= 14){ m_TitelLabel.text = string.Format("半决赛"); }
        else if (LeagueMgr.Intance.CurRoomID == 15){ m_TitelLabel.text = string.Format("决赛"); }
        MsgData_LiansaiJuesaiItem info1, info2;
        LeagueMgr.Intance.GetFinalInfoByRoomId(LeagueMgr.Intance.CurRoomID, out info1, out info2);
        bool isEmpty1 = info1 == null || info1.actorid == 0;
        bool isEmpty2 = info2 == null || info2.actorid == 0;
        if (isEmpty1) { m_PlayerName1.text = string.Empty; CommonTools.SetRenderActive(m_PlayerResult1.transform, false); }
        else{ m_PlayerName1.text = info1.name; CommonTools.SetRenderActive(m_PlayerResult1.transform, true); }
        if (isEmpty2) { m_PlayerName2.text = string.Empty; CommonTools.SetRenderActive(m_PlayerResult2.transform, false);}
        else{ m_PlayerName2.text = info2.name; CommonTools.SetRenderActive(m_PlayerResult2.transform, true); }
        // i carries on into the second loop, so the rows after the last room are hidden by passing
        // null data. info.count must not exceed m_BattleItem.Length.
        int winCnt1 = 0, winCont2 = 0, i = 0;
        for (i = 0; i < info.count; ++i)
        {   
            if (info.rooms[i].whowin == 1) winCnt1++;
            else if (info.rooms[i].whowin == 2) winCont2++;
            m_BattleItem[i].InitData(info.rooms[i], info1, info2, OnReplayBtn);
        }
        for(; i < m_BattleItem.Length; ++i)
        {
            m_BattleItem[i].InitData(null, null, null, null);
        }
        // Three rooms won 2 to 1 by side 1 give "2:1" and TXWDH_Font_02 for side 1; a tie such as
        // 1:1 falls to the else branch, as does a side 2 lead.
        if (winCnt1 > winCont2) 
        {
            if (!isEmpty1)
            {
                m_PlayerResult1.spriteName = "TXWDH_Font_02";
            }
            if (!isEmpty2)
            {
                m_PlayerResult2.spriteName = "TXWDH_Font_01";
            }
        }
        else 
        {
            if (!isEmpty1)
            {
                m_PlayerResult1.spriteName = "TXWDH_Font_01";
            }
            if (!isEmpty2)
            {
                m_PlayerResult2.spriteName = "TXWDH_Font_02";
            }
        }
        m_ResultScore.text = string.Format("{0}:{1}", winCnt1, winCont2);
    }

    private void OnGetFightInfo(GameEvent ge, EventParameter parameter)
    {
        // Closes the wait dialog and cancels the pending timeout before redrawing.
        ConnectSuccess();
        ShowBattleInfo();
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);
        ResetItems();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterFuben);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FIGHT_INFO, OnGetFightInfo);
    }

    /// <summary>
    /// Also removes the listeners here, so they are gone when the object is disabled without Hide.
    /// </summary>
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnEnterFuben);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_FIGHT_INFO, OnGetFightInfo);
    }

    private void ConnectStart()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        // Invoked by method name; ConnectSuccess cancels it, otherwise ConnectTimeOut runs after
        // 10 seconds.
        this.Invoke("ConnectTimeOut", 10.0f);
    }

    private void ConnectTimeOut()
    {
        // Resetting cnt means replies that arrive after the timeout no longer reach zero and start
        // a replay.
        cnt = 10;
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        Tips.SetTipsText("获取数据失败", "ConnectTimeOut");
    }

    private void ConnectSuccess()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        this.CancelInvoke("ConnectTimeOut");
    }

    public void OnClickCloseBtn()
    {
        MainPanelMgr.Instance.HideDialog("LeagueBattlePanel", true);
    }

    private void OnReplayBtn(int roundId, int actorid1, int actorid2)
    {
		// The ids go into LeagueMgr so GE_MSG_VIEWACTOR can match replies; cnt 2 expects one reply
		// per actor.
		LeagueMgr.Intance.RoundId = roundId;
		LeagueMgr.Intance.ActorID1 = actorid1;
		LeagueMgr.Intance.ActorID2 = actorid2;
        cnt = 2;
        NetLogicGame.Instance.sendReqActorViewData((uint)actorid1, eActorViewActorDataReqType.OnClickLook);
        NetLogicGame.Instance.sendReqActorViewData((uint)actorid2, eActorViewActorDataReqType.OnClickLook);
        ConnectStart();
    }
    int cnt = 0;

    private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter parameter)
    {
        MsgData_sActorViewActorData data = parameter.msgParameter as MsgData_sActorViewActorData;
		// Replies for other actors are ignored; each matching reply counts down once, so the same
		// id replying twice also reaches zero.
		if (data.actorid == LeagueMgr.Intance.ActorID1 || data.actorid == LeagueMgr.Intance.ActorID2)
		{
			cnt--;
		}
		else return;
        // At zero the wait ends and the replay map's scene loads, with PanelMainUI recorded as the
        // panel to return to.
        if (cnt == 0) 
        {
            ConnectSuccess();
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
            MapDesc map = CsvLoader.GetRecordMapDesc(m_ReplayMapId);
            LoadingWindowImpl.LoadScene(map.sceneName);
            MainRole.Instance.mapid = m_ReplayMapId;
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_NOPE;
        }
    }

    /// <summary>
    /// Handles entering a scene: only the replay map proceeds, and here LeaguePanel is recorded as
    /// the panel to return to.
    /// </summary>
    private void OnEnterFuben(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
        if (data.mapid != m_ReplayMapId) return;
        ConnectSuccess();
        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        CoreEntry.enterFight();
        CoreEntry.PanelNameBeforeEnterGame = "LeaguePanel";
        MapDesc map = CsvLoader.GetRecordMapDesc(data.mapid);
        LoadingWindowImpl.LoadScene(map.sceneName);
    }
}
