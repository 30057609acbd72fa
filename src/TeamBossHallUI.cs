/*
 * Runs the team-boss hall for the map stored in static MapId. It shows the player's team lineup
 * with its total power, lists open rooms, and lets the player create or join one. OnEnable leaves
 * any current room, clears both grids and asks the server for team info and the room list. The
 * replies come back through event listeners that are added in OnEnable and removed in OnDisable.
 * The static MapId and RoomId are shared with other panels; TeamBossInviteUI uses them to build
 * its invite key.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class TeamBossHallUI : PanelBase
{
	public UIGrid m_GridHeroes;
	public UIGrid m_GridRoom;
	public GameObject m_ButtonAdjust;
	public GameObject m_ButtonCreate;
	public UILabel m_LabelPower;

	/// <summary>
	/// This must be set before the hall opens, because OnEnable requests the room list for this
	/// map.
	/// </summary>
	public static int MapId = 0;
	/// <summary>
	/// The room the player chose, created or entered; it is reset to 0 each time the hall opens.
	/// </summary>
	public static int RoomId;
	private CommonTopBar m_CommonTopBar = null;
	void Awake()
	{
		m_GridHeroes = FindComponentDeepSearch<UIGrid>("GridHeroes");
		m_GridRoom = FindComponentDeepSearch<UIGrid>("GridRoom");
		m_ButtonAdjust = FindComponentDeepSearch<Transform>("ButtonAdjust").gameObject;
		m_ButtonCreate = FindComponentDeepSearch<Transform>("ButtonCreate").gameObject;
		m_LabelPower = FindComponentDeepSearch<UILabel>("LabelPower");
	}

	void Start()
	{
		UIEventListener.Get(m_ButtonAdjust).onClick = OnAdjustClick;
		UIEventListener.Get(m_ButtonCreate).onClick = OnCreateClick;
	}
	
	void OnDisable()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_ROOM_LIST,new EventMgr.EventFunction(OnRoomList));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_INFO,new EventMgr.EventFunction(OnGetInfo));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_CREATE_ROOM,new EventMgr.EventFunction(OnCreate));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_ENTER_ROOM,new EventMgr.EventFunction(OnEnter));
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_ADJUST_TEAM,new EventMgr.EventFunction(OnTeamAdjust));
	}

	void OnEnable()
	{
		// The top bar is shown after a 0.1 s delay, not at once.
		Invoke("DelayShowTopBar",0.1f);
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_ROOM_LIST,new EventMgr.EventFunction(OnRoomList));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_INFO,new EventMgr.EventFunction(OnGetInfo));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_CREATE_ROOM,new EventMgr.EventFunction(OnCreate));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_ENTER_ROOM,new EventMgr.EventFunction(OnEnter));
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_ADJUST_TEAM,new EventMgr.EventFunction(OnTeamAdjust));

		NetLogicGame.Instance.sendLeaveTeamBossRoom();
		m_GridHeroes.DestroyAll();
		m_GridRoom.DestroyAll();
		NetLogicGame.Instance.sendTeamBossInfo();
		NetLogicGame.Instance.sendTeamBossRoomList(MapId);
		RoomId = 0;
	}

	/// <summary>
	/// After the team is adjusted, team info is requested again so that the hero grid and power
	/// total refresh.
	/// </summary>
	void OnTeamAdjust(GameEvent ge,EventParameter paramter)
	{
		MsgData_sSetTeamInfoByTeamBoss adjust = paramter.msgParameter as MsgData_sSetTeamInfoByTeamBoss;
		NetLogicGame.Instance.sendTeamBossInfo();
	}

	void OnGetInfo(GameEvent ge,EventParameter paramter)
	{
		MsgData_sGetTeamBossInfo info = paramter.msgParameter as MsgData_sGetTeamBossInfo;
		int powerTotal = 0;
		m_GridHeroes.DestroyAll();
		// Card ids the local card manager doesn't know are skipped, and they add no power.
		for(int i = 0; i < info.tbjoins.Count; i++)
		{
			int cardid = info.tbjoins[i];
			PlayerAttr card = CardMgr.Instance.getCard(cardid);
			if (card == null)
			{
				continue;
			}
			powerTotal += card.PowerCount;
			
			GameObject obj = NGUITools.AddChild(m_GridHeroes.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/CardTeam/TeamSetItemEx") as GameObject);
			obj.transform.localScale = new Vector3(0.7f,0.7f,1f);
			TeamSetItemEx teamSetItem = obj.GetComponent<TeamSetItemEx>();
			teamSetItem.m_LabelName.text = card.CardRecord.name;
			ItemCommonFunc.SetIconBySplitName(ref teamSetItem.m_SpriteIcon,card.CreatureDisplayDesc.headIcon);
			teamSetItem.m_SpriteQuality.spriteName = "level_" + card.StarLevelView;
			teamSetItem.m_LabelLevel.text = "Lv." + card.Level;
			teamSetItem.m_SpriteTeamFlag.SetActive(false);
			// The wakeup label is shown only for a wakeup level of 8 or more.
			teamSetItem.m_LabelWakeupLevel.gameObject.SetActive(card.WakeupLevel >= 8);
			teamSetItem.m_LabelWakeupLevel.text = card.WakeupLevel.ToString();
			teamSetItem.m_ProgressStar.CurValue = card.StarLevel;
		}
		m_GridHeroes.Reposition();
		m_LabelPower.text = powerTotal.ToString();
	}

	void  OnItemClick(GameObject obj)
	{
		// Room items are named after their room id, so clicking a row only selects that room.
		RoomId = int.Parse(obj.name);
	}

	void OnRoomList(GameEvent ge,EventParameter paramter)
	{
		m_GridRoom.DestroyAll();
		MsgData_sJoinDaTing roomList = paramter.msgParameter as MsgData_sJoinDaTing;
		for(int i = 0; i < roomList.Infos.Count; i++)
		{
			MsgData_RoomInfo info = roomList.Infos[i];
			GameObject obj = NGUITools.AddChild(m_GridRoom.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamBoss/TeamBossRoomItem") as GameObject);
			UIEventListener.Get(obj).onClick = OnItemClick;
			// The row and its enter button are both named with the room id, so the click handlers
			// can read it back with int.Parse.
			obj.name = info.Roomid.ToString();
			TeamBossRoomItem roomItem = obj.GetComponent<TeamBossRoomItem>();

			roomItem.m_ButtonEnter.name = info.Roomid.ToString();
			roomItem.m_LabelRoomId.text = info.Roomid.ToString();
			roomItem.m_LabelHostName.text = info.name;
			roomItem.m_LabelGuildName.text = info.guildname;
			// The player count is shown out of a fixed capacity of 3.
			roomItem.m_LabelPlayerNumber.text = info.peoplecnt + "/3";
			UIEventListener.Get(roomItem.m_ButtonEnter).onClick = OnEnterClick;
		}
		m_GridRoom.Reposition();

	}
	void OnAdjustClick(GameObject obj)
	{
		MainPanelMgr.Instance.ShowDialog("TeamBossAdjustUI",true);
	}
	void OnCreateClick(GameObject obj)
	{
		// At least one hero must be in the lineup, counted from the grid rows that OnGetInfo
		// built.
		if (m_GridHeroes.transform.childCount < 1)
		{
			Tips.SetTipsText("至少要上阵一名武将","OnAllCardClick");
			return ;
		}
		NetLogicGame.Instance.sendCreateTeamBossRoom(MapId);
	}

	void OnCreate(GameEvent ge,EventParameter paramter)
	{
		MsgData_sCreatRoom info = paramter.msgParameter as MsgData_sCreatRoom;
		// The server's room id is narrowed to int before the room panel opens.
		RoomId = (int)info.roomid;
		MainPanelMgr.Instance.ShowPanel("TeamBossRoomUI", true, null);
	}

	void OnEnterClick(GameObject obj)
	{
		if (m_GridHeroes.transform.childCount < 1)
		{
			Tips.SetTipsText("至少要上阵一名武将","OnAllCardClick");
			return ;
		}
		// RoomId is set before the server replies, so it keeps this value even if entry fails.
		RoomId = int.Parse(obj.name);
		NetLogicGame.Instance.sendEnterTeamBossRoom(RoomId,MapId);
	}
	void OnEnter(GameEvent ge,EventParameter paramter)
	{
		MsgData_sEnterRoom info = paramter.msgParameter as MsgData_sEnterRoom;
		// A ret of zero is reported as a full room, and the room panel is not opened.
		if (info.ret == 0)
		{
			Tips.SetTipsText("房间已满","OnEnterTeamBossRoom");
			return ;
		}
		// The enter reply is handed to TeamBossRoomUI through a static field before that panel is
		// shown.
		TeamBossRoomUI.EnterRoomInitData = paramter.msgParameter as MsgData_sEnterRoom;
		MainPanelMgr.Instance.ShowPanel("TeamBossRoomUI", true, null);
	}
	public override string getPanelName()
    {
        return "组队大厅";
    }
	void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0);
	}
	public override void OnReturnPrePanel(bool hasEffect)
	{
		// This plays the top bar's leave animation, then opens the boss select panel after
		// PanelMainUI.ANIM_TIME.
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn",PanelMainUI.ANIM_TIME);
	}
	void DelayReturn()
    {
        PanelMgr.ShowPanel("TeamBossSelectUI", true, null);
    }
}
