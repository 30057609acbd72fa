/*
 * One first-recharge reward slot: it holds its widgets, shows an item tip while pressed, and
 * forwards clicks to a callback that its owner registers.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class shouchongItem : MonoBehaviour
{

	public UISprite m_SpriteIcon;
	public UISprite m_SpriteQuality;
	public UISprite m_SpriteHit;
	public UILabel m_LabelNumber;
	public UILabel m_LabelName;
    public UISprite m_SpirteChip;
	public UIWidget m_WidgetEffect;
    public UITexture m_TextureQuality;
    public UITexture m_TextureQualityfang;
	[HideInInspector]
	public ulong index;
	/**道具ID*/
	[HideInInspector]
	public int m_Id;

	public delegate void ItemOnClickDelegate(shouchongItem commonItem);
	private ItemOnClickDelegate m_OnItemClick = null;

	[HideInInspector]
	public bool m_ShowTips = true;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onPress = OnIconPress;
	}

	public void OnIconPress(GameObject obj, bool state)
	{
		// No tip is shown when no item id is set or when the owner has turned tips off through
		// m_ShowTips.
		if(m_Id == 0) return;
		if(m_ShowTips == false) return;

		if(state)
		{
			// Pressing opens ItemTips at this object's position; releasing hides it.
			ItemTips mItemDetailTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
			mItemDetailTips.SetDetail(obj.transform.position, m_Id);
		}
		else
		{
			MainPanelMgr.Instance.HideDialog("ItemTips", true);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 全部界面元素隐藏
	/// </summary>
	public void HideAllElements()
	{
		// Only the icon, quality, hit marker, number and name are hidden; the chip, effect and
		// quality textures keep their current state.
		m_SpriteIcon.gameObject.SetActive(false);
		m_SpriteQuality.gameObject.SetActive(false);
		m_SpriteHit.gameObject.SetActive(false);
		m_LabelNumber.gameObject.SetActive(false);
		m_LabelName.gameObject.SetActive(false);
	}

	/// <summary>
	/// 最基本的界面元素
	/// </summary>
	public void ShowBaseElements()
	{
		// Restores the base widgets but leaves the hit marker hidden.
		m_SpriteIcon.gameObject.SetActive(true);
		m_SpriteQuality.gameObject.SetActive(true);
		m_LabelNumber.gameObject.SetActive(true);
		m_LabelName.gameObject.SetActive(true);
	}

	/// <summary>
	/// 独立点击相应事件
	/// </summary>
	public void RegisterClickCallback(ItemOnClickDelegate itemOnClick)
	{
		// Each registration replaces the previous callback; null makes OnClick do nothing.
		m_OnItemClick = itemOnClick;

	}
	/// <summary>
	/// 点击相应
	/// </summary>
	public void OnClick()
	{
		if (m_OnItemClick != null)
		{
			m_OnItemClick(this);
		}
	}
}
