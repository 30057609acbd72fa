using UnityEngine;

/// <summary>
/// View holder for one buff row; only holds widget references.
/// </summary>
public class AresBuffItem : MonoBehaviour {
	/// <summary>
	/// 图标
	/// </summary>
	public UISprite m_SpriteIcon;
	/// <summary>
	/// 增益名
	/// </summary>
	public UILabel m_LabelName;
	/// <summary>
	/// 等级字符
	/// </summary>
	public UILabel m_LabelLevel;
	/// <summary>
	/// 描述
	/// </summary>
	public UILabel m_LabelDesc;
}
