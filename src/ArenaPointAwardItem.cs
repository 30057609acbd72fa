/*
 * One reusable row of the arena points reward list. Init takes an AreaRankItemData, fills the rank
 * label, rebuilds up to three reward icons from the BiwuDayAward config and toggles the
 * claim-state markers from ArenaMgr. Clicking the claimable marker hands the config id to the
 * delegate supplied with the data, and that is how the panel sends the claim request.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class ArenaPointAwardItem : BaseDragChild {
    public UILabel              m_rankLabel;
    public UIGrid               m_AwardGrid;
    public GameObject           m_AwardParent;
    public GameObject           m_DescriptionParent;    

    public GameObject           m_CanReceive;     //!< 可领取
    public GameObject           m_AlreadyReceive; //!< 已领取
    public GameObject           m_NotReached;     //!< 未达成

    public AreaRankItemData     m_Data;
    
    /// <summary>
    /// Row data is the config record plus an optional callback. A null callback makes clicks do
    /// nothing.
    /// </summary>
    public class AreaRankItemData {
        public BiwuDayAward m_cfg;

        public delegate void ClickGetAward(int id); //!< id 配置表中的id
        public ClickGetAward m_click;
    };

    
    void Awake() {

    }
    /// <summary>
    /// Refreshes only when the incoming record has the same config id as the one this row already
    /// shows; otherwise the row is left unchanged.
    /// </summary>
    override public void UpdateData(object data) {
        AreaRankItemData areaRankData = data as AreaRankItemData;
        if (areaRankData.m_cfg.id != m_Data.m_cfg.id)
        {
            return;
        }
        Init(data);
    }

    override public void Init(object data) {
        m_Data = data as AreaRankItemData;
        // Rows can be initialised more than once, so old reward icons are cleared before new ones
        // are added.
        m_AwardGrid.DestroyAll();
        UIEventListener.Get(m_CanReceive).onClick = OnClickGetAward;
        m_rankLabel.text = string.Format("{0}",m_Data.m_cfg.rank);

        
        // An item id of 0 marks an empty reward slot. For example, ids 5, 0, 7 give two icons.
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

        // Rank 0 marks the placeholder row the panel puts first, and that row shows the
        // description instead of awards.
        CommonTools.SetRenderActive(m_AwardParent.transform, m_Data.m_cfg.rank != 0);
        CommonTools.SetRenderActive(m_DescriptionParent.transform, m_Data.m_cfg.rank == 0);

        int id = m_Data.m_cfg.id;
        bool isReceive = ArenaMgr.Instance.IsAlreadyReceive(id);
        bool isReach = ArenaMgr.Instance.IsReached(id);
        CommonTools.SetRenderActive(m_CanReceive.transform, isReach == false ? false : isReceive);
        CommonTools.SetRenderActive(m_AlreadyReceive.transform, isReach == true && isReceive == false);
        CommonTools.SetRenderActive(m_NotReached.transform, isReach == false);

        gameObject.SetActive(true);
    }

    public void OnClickGetAward(GameObject obj) {
        if (m_Data.m_click != null)
        {
            m_Data.m_click(m_Data.m_cfg.id);
        }
    }

    public void AddItem(int id,int num)
    {
        // Each reward is a fresh CommonItem prefab instance parented under the grid.
        GameObject item = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/item/CommonItem", typeof(GameObject), 0f, string.Empty) as GameObject);
        if (null == item)
		{
			return ;
		}
		item.transform.localScale = 0.7f*Vector3.one;
        CommonItem item_main = item.GetComponent<CommonItem>();
        // If the prefab lacks CommonItem or the id has no ItemDesc, the new instance stays in the
        // grid unfilled.
        if (null == item_main)
		{
			return ;
		}
      	ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
        if (null == desc)
        {
			return ;        	
        }
     
		ItemCommonFunc.SetIconBySplitName(ref item_main.m_SpriteIcon, desc.itemIcon);
		
        item_main.m_LabelNumber.text = "x" + num.ToString();

        item_main.m_SpriteHit.gameObject.SetActive(false);
        item_main.m_TextureQuality.gameObject.SetActive(false);
        item_main.m_TextureQualityfang.gameObject.SetActive(false);
        
        // The range check keeps the quality value inside the bounds the colour map is indexed
        // with.
        if(desc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && desc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
        {
            item_main.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
            item_main.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
        }
		
        // CATEGORY_XUNZHANG items use the numeric quality itself as the sprite name. For example,
        // quality 3 gives sprite "3".
        if (desc.category == (int)MsgData_Item.Item_Category.CATEGORY_XUNZHANG)
        {
            item_main.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDesc(ref item_main.m_SpriteQuality, desc, string.Empty);
        }

        item_main.m_LabelName.text = string.Empty;
		item_main.m_Id = id;
        
        // Flags the grid to lay out its children again so the new icon is placed.
        m_AwardGrid.repositionNow = true;
    }
}
