using UnityEngine;

/// @class $PaiItem
/// @brief 翻牌机界面上卡片的基类
///
/// 某个英雄挑战成功后，卡片的效果为对卡片点击，卡片翻开，显示卡片的正面——卡片流光效果消失，卡片显示正面，卡片流光隐藏； 结束卡片显示的效果在$FanPai.cs
public class PaiItem : MonoBehaviour {
	/// 卡片点击后的流光效果，未点击时的显示效果为流光效果闪烁
	public GameObject m_Effect = null;
	/// 道具卡片图片显示的gameobject ；对应  卡片显示后的为图片的正面效果
	public GameObject m_Award = null;
	/// 卡片上标记品质的图片 ；
	public UISprite m_SpriteQuality = null;
	/// 卡片上奖励道具的icon图片
	public UISprite m_SpriteIcon = null;
	/// 道具的名称, 道具名称的颜色根据道具的品质对应改变
	public UILabel m_LabelName = null;
	/// 道具对应的数量
	public UILabel m_LabelNumber = null;
	// Use this for initialization
	void Start () {
	
	}
};
