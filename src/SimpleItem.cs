/*
 * Small item icon that shows a tip while pressed and is filled from the item table by Init. A
 * press opens the tip at the icon's position and a release hides it. Both steps use the
 * fight-scene frame manager or the main panel manager, depending on the scene.
 */
using System;
using Configs;
using RENNOTIA;
using UnityEngine;

public class SimpleItem : MonoBehaviour
{
	public UISprite m_SpriteIcon;

	public UISprite m_SpriteQuality;

	public UILabel m_LabelNumber;

	public int mItemId;

	public int mNumber;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		UIEventListener.Get(base.gameObject).onPress = OnItemPress;
	}

	/// <summary>
	/// Raises the item press event.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	public void OnItemPress(GameObject obj, bool state)
	{
		// Zero means no item has been set, so a press then does nothing.
		if (mItemId == 0)
		{
			return;
		}
		if (state)
		{
			if (CoreEntry.InFightScene)
			{
				GameObject tipsObject = FrameManager.FM.LoadUIWithName("Tips/ItemTips", FRAMESTRATA_T.FS_FULLSCREEN, true, true);
				FrameManager.FM.ShowUIByName("Tips/ItemTips");
				ItemTips itemTips = tipsObject.GetComponent<ItemTips>();
				itemTips.SetDetail(new Vector3(m_SpriteIcon.gameObject.transform.position.x, m_SpriteIcon.gameObject.transform.position.y, m_SpriteIcon.gameObject.transform.position.z), mItemId);
			}
			else
			{
				ItemTips itemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
				itemTips.SetDetail(new Vector3(m_SpriteIcon.gameObject.transform.position.x, m_SpriteIcon.gameObject.transform.position.y, m_SpriteIcon.gameObject.transform.position.z), mItemId);
			}
		}
		else if (CoreEntry.InFightScene)
		{
			FrameManager.FM.HideUIByName("Tips/ItemTips");
		}
		else
		{
			MainPanelMgr.Instance.HideDialog("ItemTips", true);
		}
	}

	/// <summary>
	/// Init the specified id and num.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	public void Init(int id, int num = 0)
	{
		Configs.ItemDesc recordItemDesc = Configs.CsvLoader.GetRecordItemDesc(id);
		// An id missing from the table logs an error and leaves the icon, the count and mItemId as
		// they were.
		if (recordItemDesc == null)
		{
			Debug.LogError("SimpleItem::Init : ItemDesc表不存在id为" + id + "的物品");
			return;
		}
		mItemId = id;
		ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, recordItemDesc.itemIcon);
		ItemCommonFunc.setQuartyByItemDesc(ref m_SpriteQuality, recordItemDesc, string.Empty);
		// Overrides the sprite name set by the helper with the quality value's string.
		m_SpriteQuality.spriteName = recordItemDesc.itemQuality.ToString();
		if (num == 0)
		{
			m_LabelNumber.gameObject.SetActive(false);
		}
		else
		{
			m_LabelNumber.gameObject.SetActive(true);
			// Counts from 100000 up show whole ten-thousands with 万, so 123456 becomes 12万. A
			// count of 0 hides the label.
			if (num < 100000)
			{
				m_LabelNumber.text = num.ToString();
			}
			else
			{
				m_LabelNumber.text = num / 10000 + "万";
			}
		}
	}
}
