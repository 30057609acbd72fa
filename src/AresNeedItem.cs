using UnityEngine;

/// <summary>
/// View holder for the cost labels and button of one upgrade row; no logic.
/// </summary>
public class AresNeedItem : MonoBehaviour {

	/// <summary>
	/// 消耗贡献值
	/// </summary>
	public UILabel m_LabelJunGong;
	/// <summary>
	/// 消耗幻石
	/// </summary>
	public UILabel m_LabelJunbi;
	/// <summary>
	/// 消耗幻石
	/// </summary>
	public UILabel m_LabeMoney;
	
	/// <summary>
	/// 消耗建设度
	/// </summary>
	public UILabel m_Labejianxian;

	/// <summary>
	/// 公会福
	/// </summary>
	public UISprite mGongFengBtn;
}
