/*
 * Lists online friends and sends each one a private chat invite to the current team-boss room.
 */
using UnityEngine;
using RENNOTIA;

public class TeamBossInviteUI :PanelBase 
{
	UIGrid m_Grid;
	GameObject m_ButtonReturn;

	void Awake()
	{
		m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
		m_ButtonReturn = FindComponentDeepSearch<Transform>("ButtonReturn").gameObject;
	}

	void Start()
	{
		UIEventListener.Get(m_ButtonReturn).onClick = OnReturnClick;
	}

	void OnReturnClick(GameObject obj)
	{
		MainPanelMgr.Instance.HideDialog("TeamBossInviteUI", true);
	}

	void OnEnable()
	{
		m_Grid.DestroyAll();
		// Only friends whose online flag equals 1 get a row, and each row's power is shown as "0".
		for(int i = 0; i < FriendMgr.Instance.FriendList.items.Count; i++)
		{
			MsgData_stFriendItem friend = FriendMgr.Instance.FriendList.items[i];
			if (friend.online == 1)
			{
				GameObject obj = NGUITools.AddChild(m_Grid.gameObject,CoreEntry.gResLoader.Load("UI/Prefabs/TeamBoss/TeamBossInviteItem") as GameObject);
				TeamBossInviteItem inviteItem = obj.GetComponent<TeamBossInviteItem>();
				inviteItem.m_LabelLevel.text = "Lv." + friend.level;
				inviteItem.m_LabelName.text = friend.sname;
				inviteItem.m_LabelPower.text = "0";
				// The invite button is named with the friend's actor id, so OnInviteClick can
				// parse it back.
				inviteItem.m_ButtonInvite.name = friend.actorid.ToString();
				UIEventListener.Get(inviteItem.m_ButtonInvite).onClick = OnInviteClick;
			}
		}
		m_Grid.Reposition();
	}

	void OnInviteClick(GameObject obj)
	{
		int playerid = int.Parse(obj.name);
		// The friend's name is read from the button's parent, so the button must be a direct child
		// of the row.
		string name = obj.transform.parent.GetComponent<TeamBossInviteItem>().m_LabelName.text;
		// The button is hidden after one click, so the same friend can't be invited twice from
		// this list.
		obj.SetActive(false);

		// The room key joins the shared RoomId and MapId, for example "12_3", and is embedded in a
		// '#'-separated chat message.
		string roomkey = string.Format("{0}_{1}",TeamBossHallUI.RoomId,TeamBossHallUI.MapId);
		string infoMsg = string.Format("TeamBoss#OpendUI#TeamBossRoomUI#{0}#[u][25ea00]{1}[-]邀请您加入组队boss.[/u]    [u](点击跳转)[/u]",roomkey,MainRole.Instance.name);
		NetLogicGame.Instance.sendPrivateChat(name,infoMsg,0,0);
	}
}
