/*
 * Shows a short chat preview on the main screen and opens or shows and hides the full chat panel.
 * On enable it subscribes to public, private and system chat events and rebuilds the list from the
 * most recent pooled messages. On disable it unsubscribes. Every message goes through
 * AddMsgToWindow, which trims the oldest row, creates a prefab row and fills in its coloured
 * fields. It then hands OnReposition to the grid, which pins the content to the top or bottom of
 * the clip area.
 */
using UnityEngine;
using RENNOTIA;


public class ChatLite : MonoBehaviour
{
	public UIScrollView m_ScrollView;
	public UIGridDynamic m_Table;
	public GameObject m_WidgetBg;
	public GameObject m_SpriteChatIcon;
	private bool bReset = false;
	/// <summary>
	/// Row cap. When an add finds this many or more children, the first child, which is the oldest,
	/// is destroyed before the new row is created.
	/// </summary>
	private int MaxCount = 6;
	// Use this for initialization
	void Awake ()
	{
		UIEventListener.Get (m_WidgetBg).onClick = GoToChatPanel;
		UIEventListener.Get (m_SpriteChatIcon).onClick = ChatIconClick;
	}

	void OnEnable ()
	{
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_CHAT, onEventChat);
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_PRIVATE_CHAT, onEventPrivateChat);
		CoreEntry.gEventMgr.AddListener (GameEvent.GE_MSG_SYSTEM_CHAT, onEventSystemChat);

		// Clears the existing rows so that enabling again rebuilds the list instead of duplicating
		// it. With a pool of 10, beginIndex is 7, so indices 7 to 9 are checked. Only the five
		// listed channel types are added, so fewer than three rows can appear.
		m_Table.DestroyAll ();
		int beginIndex = 0;
		if (ChatMgr.Instance.m_MsgPool.Count > 3) {
			beginIndex = ChatMgr.Instance.m_MsgPool.Count - 3 ;
		}
		for (int i = beginIndex; i < ChatMgr.Instance.m_MsgPool.Count; i ++) {
			if (ChatMgr.Instance.m_MsgPool[i].cid == (int)CHAT_TYPE.CHAT_TYPE_PUBLIC || 
				ChatMgr.Instance.m_MsgPool[i].cid == (int)CHAT_TYPE.CHAT_TYPE_JUNTUAN  ||
				ChatMgr.Instance.m_MsgPool[i].cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE  ||
				ChatMgr.Instance.m_MsgPool[i].cid == (int)CHAT_TYPE.CHAT_TYPE_SYSTEM  ||
				ChatMgr.Instance.m_MsgPool[i].cid == (int)CHAT_TYPE.CHAT_TYPE_AREA) 
			{
				AddMsgToWindow (m_Table, ChatMgr.Instance.m_MsgPool [i], OnReposition);
			}
		}
		ResetClick ();
	}
	
	void OnDisable ()
	{
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_CHAT, onEventChat);
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_PRIVATE_CHAT, onEventPrivateChat);
		CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_SYSTEM_CHAT, onEventSystemChat);
		// Clears the click flag so a pending Invoke does not leave the state stale when the object
		// is enabled again.
		ResetClick ();
	}
	
	// go to chatPanel
	void GoToChatPanel (GameObject obj)
	{
		MainPanelMgr.Instance.ShowDialog ("ChatPanel");
	}

	void ResetClick ()
	{
		bReset = false;
	}
	void ChatIconClick (GameObject obj)
	{
		if (bReset == true) {
			return;
		}

		// Zero x scale counts as hidden and tweens to full size. Any other x scale, including
		// values partway through a tween, tweens to zero.
		Vector3 scale = m_WidgetBg.transform.localScale;
		if (scale.x == 0f) {
			scale = new Vector3 (1f, 1f, 1f);
		} else {
			scale = new Vector3 (0f, 0f, 0f);
		}

		TweenScale.Begin (m_WidgetBg.gameObject, 0.2f, scale);
		
		// Clears bReset half a second later, after the 0.2 second tween has finished.
		Invoke("ResetClick", 0.5f);
	}
	
	// 接收聊天广播
	public void onEventChat (GameEvent ge, EventParameter paramter)
	{
		MsgData_sSendChat msgData = paramter.msgParameter as MsgData_sSendChat;
		AddMsgToWindow (m_Table, new MsgData_sSendChatEx (msgData), OnReposition);
	}
	
	// 接收私聊广播
	void onEventPrivateChat (GameEvent ge, EventParameter paramter)
	{
		
		if (CommonTools.IsEventMsgNull (paramter)) {
			return;
		}
		
		MsgData_sPrivateChat msgData = paramter.msgParameter as MsgData_sPrivateChat;
		
		// Private messages arrive in a different shape. They are repacked with the private channel
		// id and vip set to 0, so no VIP tag is shown. The receiver name goes on the extended copy
		// for the "said to" text.
		MsgData_sSendChat newChat = new MsgData_sSendChat ();
		newChat.cid = (int) CHAT_TYPE.CHAT_TYPE_PRIVATE;
		newChat.aname = msgData.senderName;
		newChat.msg = msgData.msg;
		newChat.sex = msgData.sex;
		newChat.campid = msgData.campid;
		newChat.vip = 0;
		MsgData_sSendChatEx newChatEx = new MsgData_sSendChatEx (newChat);
		newChatEx.receiveName = msgData.receiversName;
		AddMsgToWindow (m_Table, newChatEx, OnReposition);
	}
	
	// 接收系统广播
	void onEventSystemChat (GameEvent ge, EventParameter paramter)
	{
		
		if (CommonTools.IsEventMsgNull (paramter)) {
			return;
		}
		
		MsgData_sSendChat msgData = paramter.msgParameter as MsgData_sSendChat;
		AddMsgToWindow (m_Table, new MsgData_sSendChatEx (msgData), OnReposition);
	}
	
	void OnReposition ()
	{
		// Adds up the row heights: the back widget height for ChatItemLite rows, plus the root
		// UIWidget height if there is one. If the total is more than the clip height
		// (baseClipRegion.w), it switches to bottom-left so the newest lines stay in view.
		// Otherwise it stays top-left.
		UIWidget.Pivot pivot =  UIWidget.Pivot.TopLeft;
		int height = 0;
		BetterList<Transform> list = m_Table.GetChildList ();
		for (int i = 0; i < list.size; i++) {
			ChatItemLite item = list[i].GetComponent<ChatItemLite> ();
			if (item != null)
				height += item.m_ItemEx.back.height;
			UIWidget widget = list[i].GetComponent<UIWidget>();
			if(widget != null)
			{
				height += widget.height;
			}
		}
		
		if (height > m_ScrollView.panel.baseClipRegion.w) {
			pivot = UIWidget.Pivot.BottomLeft;
		}
		
		m_Table.pivot = pivot;
		m_ScrollView.contentPivot = pivot;
		m_ScrollView.ResetPosition ();
	}
	
	public GameObject AddMsgToWindow (UIGridDynamic table, MsgData_sSendChatEx msg, UIGridDynamic.OnReposition onReposition)
	{
		// A private TeamBoss#OpendUI message sent by the local player is dropped. The method
		// returns null and adds nothing.
		if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE && msg.aname.Equals(MainRole.Instance.name) && msg.msg.StartsWith("TeamBoss#OpendUI")) {
			return null;
		}
		
		if (table == null) {
			return null;
		}
		
		Transform[] ts = table.GetChildList ().ToArray ();
		if (ts != null && ts.Length >= MaxCount) {
			Destroy (ts [0].gameObject);
		}
		
		string prefabPath = "UI/Prefabs/Mail/ChatItemLite";
		// System rows use a label-only prefab. Their text is set directly on the root UILabel, and
		// they skip the ChatItemLite setup further down.
		if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_SYSTEM) {
			prefabPath = "UI/Prefabs/Mail/ChatLiteLabelSystem";
		}
		
		GameObject child = NGUITools.AddChild (table.gameObject,
		                                       (GameObject)CoreEntry.gResLoader.Load (prefabPath));

		ChatItemLite it = child.GetComponent<ChatItemLite> ();
		
		string vipStr = string.Empty;
		if (msg.vip > 0) {
			vipStr = string.Format ("[VIP{0}]", msg.vip);
		}
		
		// NGUI inline colour codes in [rrggbb] form, each closed by [-].
		string worldChatBg = "[e2d187]";
		string unionChatBg = "[87d4a4]";
		string namechatBg = "[faa8f7]";
		string wordbg = "[f59853]";
		string wordColor = "[d11414]";
		string timecolor = "[e7eae0]";
		string meBg = "[13d359]";
		string otherBg = "[13d359]";
		string vipColour = "[13d359]";	
		string infoColor = "[e2d187]";
		string ChatTypeText = "[世界]";
		string recevicColor = "[e7eae0]";
		
		if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PUBLIC) {
			ChatTypeText = "[世界]";
			it.m_ItemEx.ChatTypeColor = worldChatBg;
		} else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_JUNTUAN) {
			ChatTypeText = "[军团]";
			it.m_ItemEx.ChatTypeColor = unionChatBg;
		} else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE) {
			ChatTypeText = "[私聊]";
			it.m_ItemEx.ChatTypeColor = namechatBg;
		}else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_SYSTEM) {
			ChatTypeText = "[系统]";
			UILabel labelSys = child.GetComponent<UILabel>();
			// Example: a 09:05 system message builds "[e7eae0][09:05][f59853][系统][-]" followed by
			// the message and a closing "[-]".
			labelSys.text = recevicColor+"["+msg.sendtime.ToString("HH:mm")+"]"+wordbg+ChatTypeText+"[-]"+msg.msg+"[-]";

		}else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_AREA) {
			ChatTypeText = "[区域]";
			it.m_ItemEx.ChatTypeColor = worldChatBg;
		}
		if (msg.cid != (int)CHAT_TYPE.CHAT_TYPE_SYSTEM) {
			it.m_ItemEx.itemPivot = UIWidget.Pivot.Left;
			it.m_ItemEx.timeText = "[" + msg.sendtime.ToString("HH:mm") + "]";
			it.m_ItemEx.timeColor = timecolor;
			it.m_ItemEx.infoColor = recevicColor;
			it.m_ItemEx.ChatTypeText = ChatTypeText;       
			if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE) {
				// Private lines are written from the local player's view. If the player sent the
				// message, it reads as "you to the receiver". Otherwise it reads as "sender to
				// you".
				if (msg.aname.Equals (MainRole.Instance.name)) {
					it.m_ItemEx.nameText = string.Format ("{0}[你][-]对{1}[{2}][-]说:", meBg, otherBg, msg.receiveName);
				} else {
					it.m_ItemEx.nameText = string.Format ("{0}[{1}][-]对{2}[你][-]说:", otherBg, msg.aname, meBg);
				}

				it.m_ItemEx.nameColor = timecolor;
			} else {
				it.m_ItemEx.nameText = "[" + msg.aname + "]" + timecolor + ":[-]";
				it.m_ItemEx.nameColor = vipColour;
			}
			it.m_ItemEx.VipText = vipStr;
			it.m_ItemEx.VipColor = wordColor;
			it.m_ItemEx.text = GetMsgText(msg);
		}
		// Passes the callback to the grid and asks for a layout pass, so the OnReposition pivot
		// logic runs after the new row is placed.
		table.onReposition = onReposition;
		table.repositionNow = true;
		return child;
	}
	
	private string GetMsgText (MsgData_sSendChat msgData) {
		string text = msgData.msg;
		
		// Link-style messages are split on '#', and the fifth field (index 4) is shown if it
		// exists. Otherwise the raw string stays. For example, "JunTuan#OpendUI#a#b#Join" shows
		// "Join". Messages with a nonzero voicekey show a voice placeholder instead of text.
		if (text.StartsWith ("JunTuan#OpendUI")) {
			string[] strs = text.Split ('#');
			if (strs.Length > 4) {
				text = strs [4];
			}
		} else if (text.StartsWith ("TeamBoss#OpendUI")) {
			string[] strs = text.Split ('#');
			if (strs.Length > 4) {
				text = strs [4];
			}
		} else if (msgData.voicekey != 0) {
			text = "语音…";
		}
		return text;
	}
}
