using UnityEngine;
using RENNOTIA;

/// @class $AddFriendAskUI
/// @brief 有人添加你为好友的界面
///
/// 好友系统，当有人添加你的时候，会显示这个界面，提示你添加他，或者是拒接他；
/// 点击添加将会是玩家添加此好友；点击拒接添加将不会添加此玩家，功能退出此界面；
public class AddFriendAskUI : PanelBase {
	/// 动画的内容
	public GameObject m_SmallBG = null;
	/// 文本内容
	public UILabel m_LabelText = null;
	/// 不添加对方，退出此界面
	public UIButton m_ButtonCancel = null;
	/// 同意对方的添加并且退出此界面
	public UIButton m_ButtonAdd = null;
	/// 关闭此界面
	public UIButton m_ButtonReturn = null;

	MsgData_sAddFriendAsk m_AskData = null;

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnRejectClick;
		UIEventListener.Get(m_ButtonAdd.gameObject).onClick = OnAddClick;
	}
	/// @fn  InitData(MsgData_sAddFriendAsk data)
	///  @brief 界面的初始化
	///
	/// @param data  对方添加你的时候传过来的他的信息，如玩家的名字、玩家的id等
	public void InitData(MsgData_sAddFriendAsk data)
	{
		m_AskData = data;
		// m_AskData must be set here before either button is clicked, since both send its actorid.
		m_LabelText.text = m_AskData.name + "请求添加你为好友";
	}

	void OnEnable()
	{
		StartTweenScaleShow(m_SmallBG);
	}
	/// @fn  OnReturnClick(GameObject obj)
	///  @brief 关闭当前界面
	void OnReturnClick(GameObject obj)
	{
		StartTweenScaleHide(m_SmallBG, OnHideFinishParam);
	}
	/// @fn  OnAddClick(GameObject obj)
	///  @brief 点击添加后，将会处理对方信息，并且关闭此界面
	void OnAddClick(GameObject obj)
	{
		// The second argument tells the server the answer: 0 accepts the request, 1 rejects it.
		NetLogicGame.Instance.sendReqAddFriendAsk(m_AskData.actorid, 0);
		OnReturnClick(null);
	}
	/// @fn  OnRejectClick(GameObject obj)
	///  @brief 不添加对方，直接关闭此界面
	void OnRejectClick(GameObject obj)
	{
		// Rejecting sends 1 and then closes the dialog the same way as accepting.
		NetLogicGame.Instance.sendReqAddFriendAsk(m_AskData.actorid, 1);
		OnReturnClick(null);
	}

	void OnHideFinishParam(GameObject obj)
	{
		OnHideFinish();
	}

	void OnHideFinish()
	{
		// The dialog is hidden by name only after the scale-out tween ends, so the closing
		// animation plays in full.
		MainPanelMgr.Instance.HideDialog("AddFriendAskUI");
	}

};
