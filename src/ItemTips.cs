/*
 * Shows a small item tip near a given world position. Start and OnEnable both call AdjustDepth
 * with 50000 on the panel. SetDetail first places the background 50 units above the point and
 * keeps it inside the visible screen area computed from the UIRoot. It then fills the icon,
 * quality, name, description and a number. For exchange items, the number is the main role's
 * balance of the matching currency rather than the bag count.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ItemTips : PanelBase
{
	public UISprite m_SpriteIcon;
	public UISprite m_SpriteQuality;
	public UILabel m_LabelName;
	public UILabel m_LabelNumber;
	public UILabel m_LabelDetail;
	public GameObject m_SmallBG;

    /// <summary>
    /// This sprite is optional; it is toggled only when assigned.
    /// </summary>
    public UISprite SuiPian;

    void Start()
    {
        // Both Start and each OnEnable pass 50000 to AdjustDepth, so the call repeats every time
        // the tip is reopened.
        NGUITools.AdjustDepth(gameObject, 50000);
    }

    void OnEnable()
    {
        NGUITools.AdjustDepth(gameObject, 50000);
    }

	/// <summary>
	/// Positioning runs before the id lookup, so an unknown id still moves the tip but leaves its
	/// old content.
	/// </summary>
	public void SetDetail(Vector3 pos, int id)
	{
		m_SmallBG.transform.position = pos;

		Vector3 v = m_SmallBG.transform.localPosition;
		int h = m_SmallBG.GetComponent<UISprite>().height;
        int w = m_SmallBG.GetComponent<UISprite>().width;
        // The tip is raised 50 local units above the target point.
        m_SmallBG.transform.localPosition = new Vector3(v.x, v.y+50, v.z);

		UIPanel mUIPanel1 = GetComponent<UIPanel>();
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		// The ratio turns screen pixels into half-extents in UIRoot units. With activeHeight 720
		// and a 1920x1080 screen, ratio = 720/1080*0.5 ≈ 0.333, giving x from -640 to 640 and y
		// from -360 to 360. Without a root, the ratio is 0.5, so the bounds are half the screen in
		// pixels.
		float ratio = (root == null) ? 0.5f : (float)root.activeHeight / Screen.height * 0.5f;
		Rect rt1 = new Rect();
		rt1.xMin = -Screen.width * ratio;
		rt1.yMin = -Screen.height* ratio;
		rt1.xMax = -rt1.xMin;
		rt1.yMax = -rt1.yMin;
		v = m_SmallBG.transform.localPosition;

        // x is clamped so the full width fits; w / 2 is integer division, so a width of 301 uses
        // 150.
        if (m_SmallBG.transform.localPosition.x < rt1.xMin + w / 2)
        {
            m_SmallBG.transform.localPosition = new Vector3(rt1.xMin + w / 2, v.y, v.z);
        }
        if (m_SmallBG.transform.localPosition.x > rt1.xMax - w / 2)
        {
            m_SmallBG.transform.localPosition = new Vector3(rt1.xMax - w / 2, v.y, v.z);
        }

		v = m_SmallBG.transform.localPosition;
		// If the center is above yMax - h, the tip moves down by 100 + h, below the target instead
		// of above it.
		if (m_SmallBG.transform.localPosition.y > rt1.yMax - h)
		{
            m_SmallBG.transform.localPosition = new Vector3(v.x, v.y-100-h, v.z);
		}


		ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
		if (desc == null)
		{
			return;
		}
		RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, desc.itemIcon);

		m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        if (SuiPian != null)
        {
            SuiPian.gameObject.SetActive(desc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
        }

		string nameColorStr = ItemCommonFunc.GetItemColorString(desc.category, desc.itemQuality);
		m_LabelName.text = nameColorStr + desc.itemName;
		// The bag count is the default and is replaced below for exchange currencies.
		m_LabelNumber.text = BagMgr.Instance.GetItemCountByItemID(id).ToString();
		m_LabelDetail.text = desc.description;

		// smallCategory selects which main-role balance to show; a value matching none of these
		// keeps the bag count.
		if (desc.category == (byte)itemCategory.itemCategory_Exchange)
		{
			if (desc.smallCategory == (byte)Role.money)
			{
				m_LabelNumber.text = MainRole.Instance.money.ToString();
			}
			else if (desc.smallCategory == (byte)Role.yuanBao)
			{
				m_LabelNumber.text = MainRole.Instance.yuanbao.ToString();
			}
			else if (desc.smallCategory == (byte)Role.skyLadderFame)
			{
				m_LabelNumber.text = MainRole.Instance.skyladderFame.ToString();
			}
			else if (desc.smallCategory == (byte)Role.xiyubi)
			{
				m_LabelNumber.text = MainRole.Instance.xiyubi.ToString();
			}
			else if (desc.smallCategory == (byte)Role.xuezhanbi)
			{
				m_LabelNumber.text = MainRole.Instance.xuezhanbi.ToString();
			}
			else if (desc.smallCategory == (byte)Role.gongchengbi)
			{
				m_LabelNumber.text = MainRole.Instance.gongchengbi.ToString();
			}
			else if (desc.smallCategory == (byte)Role.juntuanbi)
			{
				m_LabelNumber.text = MainRole.Instance.juntuanbi.ToString();
			}
			else if (desc.smallCategory == (byte)Role.gongxun)
			{
				m_LabelNumber.text = MainRole.Instance.gongxun.ToString();
			}
		}
	}
}
