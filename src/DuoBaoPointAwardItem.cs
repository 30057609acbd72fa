/*
 * Draws one DuobaoDayAward config as a draggable list row: a rank label, up to three reward icons,
 * and a claim state read from DuoBaoMgr. The rank 0 entry that DuoBaoPointAwardPanel puts at the
 * head of its list shows the description area instead of rewards. Clicking m_CanReceive passes the
 * config id to the m_click callback, which the panel sets to its claim request.
 */
using UnityEngine;
using Configs;

public class DuoBaoPointAwardItem : BaseDragChild 
{
    public UILabel m_rankLabel;
    public UIGrid m_AwardGrid;
    public GameObject m_AwardParent;
    public GameObject m_DescriptionParent;

    //ui
    public GameObject m_CanReceive;
    public GameObject m_AlreadyReceive;
    public GameObject m_NotReached;

    /// <summary>
    /// Set by Init; UpdateData compares against it, so Init must run first.
    /// </summary>
    public AreaRankItemData m_Data;

    public class AreaRankItemData
    {
        public DuobaoDayAward m_cfg;
        public delegate void ClickGetAward(int id);
        /// <summary>
        /// Left null on the panel's rank 0 header entry, so clicking that row does nothing.
        /// </summary>
        public ClickGetAward m_click;
    }
    private void Awake()
    {
    }
    public override void UpdateData(object data)
    {

        AreaRankItemData itemdata = data as AreaRankItemData;
        // Data for a different config id is ignored, so a row only redraws for its own record.
        if (itemdata.m_cfg.id != m_Data.m_cfg.id)
        {
            return;
        }
        Init(data);
    }

    public override void Init(object data)
    {
        m_Data = data as AreaRankItemData;

        // Clears the old reward icons so that re-running Init does not duplicate them.
        m_AwardGrid.DestroyAll();

        UIEventListener.Get(m_CanReceive).onClick = OnClickGetAward;
        m_rankLabel.text = string.Format("{0}", m_Data.m_cfg.rank);

        // An item id of 0 marks an empty reward slot, so rows show zero to three rewards.
        if (m_Data.m_cfg.dayitemid1 != 0)
        {
            AddItem(m_Data.m_cfg.dayitemid1, m_Data.m_cfg.dayitemcount1);
        }

        if (m_Data.m_cfg.dayitemid2 != 0)
        {
            AddItem(m_Data.m_cfg.dayitemid2, m_Data.m_cfg.dayitemcount2);

        }

        if (m_Data.m_cfg.dayitemid3 != 0)
        {
            AddItem(m_Data.m_cfg.dayitemid3, m_Data.m_cfg.dayitemcount3);
        }

        // Rank 0 shows the description area and hides the award area; any other rank does the
        // reverse.
        CommonTools.SetRenderActive(m_AwardParent.transform, m_Data.m_cfg.rank == 0 ? false : true);
        CommonTools.SetRenderActive(m_DescriptionParent.transform, m_Data.m_cfg.rank == 0 ? true : false);

        int id = m_Data.m_cfg.id;
        bool isReceive = RENNOTIA.DuoBaoMgr.Instance.IsAlreadyReceive(id);
        bool isReached = RENNOTIA.DuoBaoMgr.Instance.IsReached(id);

        // When reached, m_CanReceive follows IsAlreadyReceive and m_AlreadyReceive shows its
        // negation; when not reached, both are hidden and m_NotReached is shown.
        CommonTools.SetRenderActive(m_CanReceive.transform, isReached ? isReceive : false);
        CommonTools.SetRenderActive(m_AlreadyReceive.transform, isReached ? !isReceive : false);
        CommonTools.SetRenderActive(m_NotReached.transform, !isReached);
        this.gameObject.SetActive(true);
    }
    public void OnClickGetAward(GameObject obj)
    {
        if (m_Data.m_click != null)
        {
            m_Data.m_click(m_Data.m_cfg.id);
        }
    }

    public void AddItem(int id, int num)
    {
        GameObject Obj = NGUITools.AddChild(m_AwardGrid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/item/CommonItem"));
        if (Obj == null)
        {
            return;
        }
        // Reward icons are shown at 70% of the prefab's size.
        Obj.transform.localScale = 0.7f * Vector3.one;
        CommonItem proItemTemp = Obj.GetComponent<CommonItem>();
        if (proItemTemp == null)
        {
            return;
        }

        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(id);
        if (itemDesc == null)
        {
            return;
        }
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref proItemTemp.m_SpriteIcon, itemDesc.itemIcon);
        proItemTemp.m_LabelNumber.text = "x" + num.ToString();

        proItemTemp.m_SpriteHit.gameObject.SetActive(false);
        proItemTemp.m_TextureQuality.gameObject.SetActive(false);
        proItemTemp.m_TextureQualityfang.gameObject.SetActive(false);

        // Quality colors are applied only to values between QUALITY_WHITE and QUALITY_MAX, which
        // keeps the index inside the color map's range.
        if (itemDesc.itemQuality >= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_WHITE && itemDesc.itemQuality <= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            proItemTemp.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
            proItemTemp.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[itemDesc.itemQuality];
        }


        // The vip category uses the raw quality number as the sprite name; other categories go
        // through setQuartyByItemDesc.
        if (itemDesc.category == RENNOTIA.BagDefine.Item_Category.vip)
        {
            proItemTemp.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
        }
        else
        {
            RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref proItemTemp.m_SpriteQuality, itemDesc);
        }

        proItemTemp.m_LabelName.text = string.Empty;
        proItemTemp.m_Id = id;
        // Sets a flag so the grid lays itself out once on its next update, even after several
        // AddItem calls.
        m_AwardGrid.repositionNow = true;
    }

}
