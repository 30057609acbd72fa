/*
 * Shows a detail dialog for one actor, whose data must be supplied through InitData before any
 * button is used. Buttons let the player delete the friend (after a confirmation), start a private
 * chat, send mail, request a challenge or close the dialog. Closing hides the dialog at once,
 * without a hide tween.
 */
using RENNOTIA;
using UnityEngine;

public class FriendViewUI : PanelBase
{
	public GameObject m_SmallBG;

	public UISprite m_SpriteIcon;

	public UILabel m_LabelVip;

	public UILabel m_LabelLevel;

	public UILabel m_LabelName;

	public UILabel m_LabelPower;

	public UILabel m_LabelArmyGroup;

	public UIButton m_ButtonView;

	public UIButton m_ButtonChat;

	public UIButton m_ButtonDelete;

	public UIButton m_ButtonReturn;

	public UIButton m_ButtonChallenge;

	public UIButton m_ButtonBlackBG;

	public UIButton m_PrivateMailBtn;

	private MsgData_sActorViewActorData m_Data;

	private void Start()
	{
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonDelete.gameObject).onClick = OnDeleteClick;
		UIEventListener.Get(m_ButtonChat.gameObject).onClick = OnChatClick;
		UIEventListener.Get(m_ButtonView.gameObject).onClick = OnViewClick;
		UIEventListener.Get(m_ButtonChallenge.gameObject).onClick = OnChallengeClick;
		UIEventListener.Get(m_ButtonBlackBG.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_PrivateMailBtn.gameObject).onClick = OnPrivateMailClick;
	}

	/// <summary>
	/// Keeps the data for the button handlers, which read actorid and actorname from it, and fills
	/// the labels.
	/// </summary>
	public void InitData(MsgData_sActorViewActorData data)
	{
		m_Data = data;
		if (data.sex == 0)
		{
			m_SpriteIcon.spriteName = "ZY_tx2";
		}
		else
		{
			m_SpriteIcon.spriteName = "ZY_tx1";
		}
		m_LabelLevel.text = "Lv." + data.level;
		m_LabelVip.text = "VIP" + data.viplevel;
		m_LabelName.text = data.actorname;
		m_LabelPower.text = "战力:" + data.attackpower;
		m_LabelArmyGroup.text = "军团:" + data.guildname;
		// An empty guild name shows the no-guild text in place of the label set above.
		if (data.guildname == string.Empty)
		{
			m_LabelArmyGroup.text = "未加入军团";
		}
		else
		{
			m_LabelArmyGroup.text = "军团:" + data.guildname;
		}
	}

	private void OnEnable()
	{
		StartTweenScaleShow(m_SmallBG, OnShowFinishParam);
	}

	private void OnDisable()
	{
	}

	private void OnShowFinishParam(GameObject obj)
	{
		OnShowFinish();
	}

	private void OnShowFinish()
	{
	}

	private void OnReturnClick(GameObject obj)
	{
		OnHideFinish();
	}

	private void OnDeleteClick(GameObject obj)
	{
		// The confirm callback deletes the friend; the null argument leaves no handler for
		// cancelling.
		ConfirmTips.SetTips("是否与" + m_LabelName.text + "断绝好友关系，你们的友谊真的走到尽头了吗？", OnFonfirmDelete, null);
	}

	private void OnFonfirmDelete(GameObject obj)
	{
		// Sends the delete request, then hides both the confirmation and this dialog.
		NetLogicGame.Instance.sendReqDelFriend((uint)m_Data.actorid);
		MainPanelMgr.Instance.HideDialog("ConfirmTips", true);
		MainPanelMgr.Instance.HideDialog("FriendViewUI", true);
	}

	private void OnChatClick(GameObject obj)
	{
		// The static fields are set before ShowDialog so that ChatPanel finds its tab index and
		// private target when it opens.
		ChatPanel.g_MarkIndex = 2;
		ChatPanel.g_PrivateChatTargetName = m_LabelName.text;
		ChatPanel chatPanel = MainPanelMgr.Instance.ShowDialog("ChatPanel", true, 0) as ChatPanel;
	}

	private void OnViewClick(GameObject obj)
	{
		Tips.SetTipsText("功能未开放", "OnViewClick");
	}

	private void OnChallengeClick(GameObject obj)
	{
		CompeteMgr.Instance.RequestCompete(m_Data.actorid);
	}

	private void OnHideFinish()
	{
		MainPanelMgr.Instance.HideDialog("FriendViewUI", true);
	}

	private void OnPrivateMailClick(GameObject obj)
	{
		// The recipient is set before the mail panel is shown, so that it opens with that
		// recipient filled in.
		MailPanel.SetWriteMail(m_Data.actorid, m_Data.actorname);
		MainPanelMgr.Instance.ShowDialog("MailPanel", true, 0);
	}
}
