/*
 * Item slot widget that binds its own click to a detail dialog for the item id in m_Id, offers a
 * press-and-hold tip through OnIconPress, and forwards OnClick to one externally registered
 * callback. A zero m_Id marks an empty slot, and m_ShowTips turns both tip paths off. The show and
 * hide helpers toggle the icon, quality and label children together.
 */
using System;
using UnityEngine;

public class CommonItem : MonoBehaviour
{
	public delegate void ItemOnClickDelegate(CommonItem commonItem);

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

	[HideInInspector]
	public int m_Id;

	/// <summary>
	/// Holds a single callback: RegisterClickCallback overwrites any earlier one rather than adding
	/// to it, and OnClick skips the call while it is null.
	/// </summary>
	private ItemOnClickDelegate m_OnItemClick;

	[HideInInspector]
	public bool m_ShowTips = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick = OnIconClick;
	}

	/// <summary>
	/// Raises the icon click event.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void OnIconClick(GameObject obj)
	{
		// A zero id means the slot holds no item, so no dialog opens.
		if (m_Id == 0)
		{
			return;
		}
		if (!m_ShowTips)
		{
			return;
		}
		ItemDetailDynamicTips itemDetailDynamicTips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips", true, 0);
		itemDetailDynamicTips.SetDetail(m_Id);
	}

	/// <summary>
	/// Ons the icon press.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	public void OnIconPress(GameObject obj, bool state)
	{
		if (m_Id == 0)
		{
			return;
		}
		if (!m_ShowTips)
		{
			return;
		}
		// Pressing opens the small tip anchored at the pressed object's world position, and
		// releasing hides it again.
		if (state)
		{
			ItemDetailTips itemDetailTips = (ItemDetailTips)MainPanelMgr.Instance.ShowDialog("ItemDetailTips", true, 0);
			itemDetailTips.SetDetail(obj.transform.position, m_Id);
		}
		else
		{
			MainPanelMgr.Instance.HideDialog("ItemDetailTips", true);
		}
	}

	private void Update()
	{
	}

	public void HideAllElements()
	{
		m_SpriteIcon.gameObject.SetActive(false);
		m_SpriteQuality.gameObject.SetActive(false);
		m_SpriteHit.gameObject.SetActive(false);
		m_LabelNumber.gameObject.SetActive(false);
		m_LabelName.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows four of the five elements that HideAllElements turns off; m_SpriteHit stays hidden.
	/// </summary>
	public void ShowBaseElements()
	{
		m_SpriteIcon.gameObject.SetActive(true);
		m_SpriteQuality.gameObject.SetActive(true);
		m_LabelNumber.gameObject.SetActive(true);
		m_LabelName.gameObject.SetActive(true);
	}

	public void RegisterClickCallback(ItemOnClickDelegate itemOnClick)
	{
		m_OnItemClick = itemOnClick;
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick()
	{
		if (m_OnItemClick != null)
		{
			m_OnItemClick(this);
		}
	}
}
