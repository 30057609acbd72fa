using UnityEngine;
using RENNOTIA;

/// <summary>
/// Widget references for one joiner item. GetControl fills them from children found by name.
/// </summary>
public class JeweljoinerItem : MonoBehaviour
{
	/// <summary>
	/// 品质的图片
	/// </summary>
	public UISprite m_QualitySprite;
	/// <summary>
	/// 图片
	/// </summary>
	public UISprite m_IconSprite;
	/// <summary>
	/// Type的文字
	/// </summary>
	public UILabel m_typeLabel;

	/// <summary>
	/// 选中和未选中的图片
	/// </summary>
	public GameObject m_SelectSprite;
	/// <summary>
	/// 扇形的图片
	/// </summary>
	public GameObject m_vectorSprite;
	/// <summary>
	/// 箭头的图片
	/// </summary>
	public GameObject m_arrowsprite;

	/// <summary>
	/// 获得控件
	/// </summary>
	public void GetControl()
	{
		// Each lookup throws if a child with that exact name is missing from the prefab.
		m_QualitySprite = this.transform.FindChild( "qualitySprite" ).GetComponent<UISprite>();
		m_IconSprite = this.transform.FindChild( "IconSprite" ).GetComponent<UISprite>();
		m_typeLabel = this.transform.FindChild( "typeLabel" ).GetComponent<UILabel>();
		m_SelectSprite = this.transform.FindChild( "SelectSprite" ).gameObject;
		m_vectorSprite = this.transform.FindChild( "vectorSprite" ).gameObject;
		m_arrowsprite = this.transform.FindChild( "arrowsprite" ).gameObject;
	}

}
