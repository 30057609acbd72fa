using UnityEngine;
using RENNOTIA;
using System.Text.RegularExpressions;

/// @class $AddFriendUI
/// @brief 添加好友的界面
///
/// 游戏里输入好友姓名时，如果玩家没有添加此玩家并且点击添加，将弹出此界面
public class AddFriendUI : PanelBase {
	/// m_SmallBG 添加好友的动画内容
	public GameObject m_SmallBG = null;
	/// m_LabelName 好友的名字
	public UILabel m_LabelName = null;
	/// 不添加好友，点击之后会退出此界面
	public UIButton m_ButtonCancel = null;
	/// 添加名字为 m_LabelName 的玩家
	public UIButton m_ButtonAdd = null;
	/// 不添加名字为 m_LabelName 的玩家，退出此界面
	public UIButton m_ButtonReturn = null;

	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnReturnClick;
		UIEventListener.Get(m_ButtonAdd.gameObject).onClick = OnAddClick;
	}

	void OnEnable()
	{
		StartTweenScaleShow(m_SmallBG, OnShowFinish);
	}

	void OnShowFinish(GameObject obj)
	{
	}
	/// @fn OnReturnClick(GameObject obj)
	/// @brief 退出此界面
	void OnReturnClick(GameObject obj)
	{
		StartTweenScaleHide(m_SmallBG, OnHideFinishParam);
	}
	/// @fn OnAddClick(GameObject obj)
	/// @brief 添加m_LabelName 的好友
	void OnAddClick(GameObject obj)
	{
		// Each character in the range 一 to 龥 counts as two, so a name of five Chinese characters
		// has length 10 and passes, while six fails.
		int nLength = Regex.Replace(m_LabelName.text, "[一-龥]", "zz", RegexOptions.IgnoreCase).Length;//返回字节数组的长度 （RegexOptions.IgnoreCase:忽略大小写匹配 ）
		if(nLength > 10)
		{
			Tips.SetTipsText("输入名字不存在");
			return;
		}
		// A name that passes the length check is sent with a zero id, and the dialog then closes
		// whatever the reply.
		NetLogicGame.Instance.sendReqAddFriend(0, m_LabelName.text);
		OnReturnClick(null);
	}

	void OnHideFinishParam(GameObject obj)
	{
		OnHideFinish();
	}

	void OnHideFinish()
	{
		// Hidden by name only after the scale-out tween finishes.
		MainPanelMgr.Instance.HideDialog("AddFriendUI");
	}
};
