using UnityEngine;

/// @class $FriendItem
/// @brief 玩家显示好友的列表项
///
/// @see FriendDlg.cs  FriendDlg的脚本文件
/// 通过设置具体的uisprite、ulable与按钮响应函数，用来显示列表项的界面
public class FriendItem : MonoBehaviour {

	/// 显示好友的头像
	public UISprite m_SpriteIcon = null;
	/// 显示好友的等级信息
	public UILabel m_LabelLevel = null;
	/// 显示好友的VIP等级信息
	public UILabel m_LabelVip = null;
	/// 显示好友的名字
	public UILabel m_LabelName = null;
	/// 显示好友的战力信息
	public UILabel m_LabelPower = null;
	/// 显示好友的兵团信息
	public UILabel m_LabelArmyGroup = null;
	// 显示当前项是好友1 推荐的玩家2 黑名单3等项
	public UILabel m_LabelState = null;
	/// 领取该好友送的体力的按钮
	public UIButton m_ButtonGet = null;
	/// 发送体力给该好友的按钮
	public UIButton m_ButtonSend = null;
	/// 发送体力之后状态
	public UISprite m_SpriteSent = null;
	/// 对该玩家发送一个添加此玩家为好友的请求
	public UIButton m_ButtonAdd = null;
	/// 同意别的玩家发送的一个添加此玩家为好友的请求
	public UIButton m_ButtonAgree = null;
}
