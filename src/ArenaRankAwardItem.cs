/*
 * Shows the arena rank reward table as a scrolling list. When its open tween ends,
 * ArenaRankAwardPanel turns each ArenaAward config entry into an AreaRankItemData and hands the
 * list to DragParent with the row prefab. Each AreaRankItemData holds the config and the first
 * rank that entry covers. Each ArenaRankAwardItem row's Init writes a single-rank or rank-range
 * label and adds up to three reward icons through AddItem. Closing from the return button or the
 * mask plays the hide tween, then deactivates the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

public class ArenaRankAwardItem : BaseDragChild
{
    public UILabel m_rankLabel;
    public UIGrid m_AwardGrid;

    /// <summary>
    /// Rows whose first rank is above this value get a catch-all label instead; for example,
    /// m_endRank 5001 with rank 5000 gives "5000名以后".
    /// </summary>
    public int rank = 5000;
    /// <summary>
    /// 数据单项
    /// </summary>
    public class AreaRankItemData
    {
        public ArenaAward m_cfg;
        /// <summary>
        /// First rank the row covers, while m_cfg.rank is the last; equal values mean a single
        /// rank.
        /// </summary>
        public int m_endRank;
    }

    // Use this for initialization
    void Awake()
    {
    }
    public override void Init(object data)
    {
        // data must be an AreaRankItemData; any other type makes itemData null.
        AreaRankItemData itemData = data as AreaRankItemData;
        // Each Init call adds reward children, so the earlier ones are removed first to keep them
        // from piling up.
        m_AwardGrid.DestroyAll();
        if (itemData.m_cfg.rank == itemData.m_endRank)
        {
            m_rankLabel.text = string.Format("第{0}名",itemData.m_cfg.rank);
        }
        else
        {
            m_rankLabel.text = string.Format("第{0}-{1}名", itemData.m_endRank, itemData.m_cfg.rank);
        }
        if (itemData.m_endRank > rank)
        {
            m_rankLabel.text = string.Format("{0}名以后", rank);
        }
        // An item id of 0 marks an empty reward slot, so it gets no icon.
        if (itemData.m_cfg.dayitemid1 != 0)
        {
            AddItem(itemData.m_cfg.dayitemid1, itemData.m_cfg.dayitemcount1);
        }
        if (itemData.m_cfg.dayitemid2 != 0)
        {
            AddItem(itemData.m_cfg.dayitemid2, itemData.m_cfg.dayitemcount2);
        }
        if (itemData.m_cfg.dayitemid3 != 0)
        {
            AddItem(itemData.m_cfg.dayitemid3, itemData.m_cfg.dayitemcount3);
        }
        gameObject.SetActive(true);
    }
    public void AddItem(int id, int num)
    {
        GameObject resource = NGUITools.AddChild(m_AwardGrid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AcitiveBox/CommonItem", typeof(GameObject)) as GameObject);
        if (resource == null)
        {
            return;
        }
        resource.transform.localScale = 0.7f * Vector3.one;
        CommonItem item = resource.GetComponent<CommonItem>();
        // This return and the next one leave the new child under the grid without its icon, count
        // or quality set.
        if (item == null)
        {
            return;
        }
        ItemDesc desc = CsvLoader.GetRecordItemDesc(id);
        if (desc == null)
        {
            return;
        }
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, desc.itemIcon);
        item.m_LabelNumber.text = "x" + num.ToString();
        item.m_SpriteHit.gameObject.SetActive(false);
        item.m_TextureQuality.gameObject.SetActive(false);
        item.m_TextureQualityfang.gameObject.SetActive(false);
        // Only qualities from white to max inclusive are used to index the colour map.
        if ((desc.itemQuality >= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_WHITE) && (desc.itemQuality <= (int)RENNOTIA.MsgData_Item.Item_Quality.QUALITY_MAX))
        {
            item.m_TextureQuality.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
            item.m_TextureQualityfang.color = RENNOTIA.ItemConstNameMap.cQuartyCommonNameColorMap[desc.itemQuality];
        }
        // Card chips use the quality number itself as the quality sprite name, while other items
        // get it through setQuartyByItemDesc.
        if (desc.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            item.m_SpriteQuality.spriteName = desc.itemQuality.ToString();
        }
        else
        {
            RENNOTIA.ItemCommonFunc.setQuartyByItemDesc(ref item.m_SpriteQuality, desc, string.Empty);
        }
        item.m_LabelName.text = string.Empty;
        item.m_Id = id;
        // Makes the grid lay out its children again now that this icon has been added.
        m_AwardGrid.repositionNow = true;
    }
}

public class ArenaRankAwardPanel : PanelBase {
    public GameObject mMaskobj;
    public GameObject mReturnBtnobj;
    public UIScrollView m_scrollview;
    public DragParent m_dragParent;
    public UIGrid m_grid;

    private string itempath = "UI/Prefabs/ArenaPanel/ArenaRankAwardItem";

    /// <summary>
    /// 引用预设
    /// </summary>
    private GameObject InstantiateResource(string strPrefab)
    {
        GameObject temp = RENNOTIA.CoreEntry.gResLoader.Load(strPrefab) as GameObject;
        if (null == temp)
        {
            return temp;
        }
        temp = Instantiate(temp) as GameObject;
        return temp;
    }
    void Awake()
    {
        // Both the return button and the background mask close the panel.
        UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;

    }
    void Start()
    {

    }

    void OnEnable()
    {
        // ShowInfo runs from the finish callback, so the list is built only after the open
        // animation ends.
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnDisable()
    {

    }
    void ShowInfo()
    {
        m_scrollview.gameObject.SetActive(true);
        CsvTable arena = CsvMgr.Instance.getTable("ArenaAward");
        
        List<object> mlist = new List<object>();

        // Walks the table from the last entry to the first, and entry i+1 is the neighbour that
        // decides where entry i's range starts.
        for (int i = arena.mList.Count-1; i >=0; i--)
        {
            ArenaRankAwardItem.AreaRankItemData data = new ArenaRankAwardItem.AreaRankItemData();
            ArenaAward p_s = arena.mList[i] as ArenaAward;
            data.m_cfg = p_s;
            ArenaAward p_s_2 = arena.mList[i] as ArenaAward;
            // The last entry has no neighbour and is compared with itself, so its range is just
            // its own rank.
            if (i != arena.mList.Count - 1)
            {
                p_s_2 = arena.mList[i + 1] as ArenaAward;
            }
            // Example: entry i has rank 20 and entry i+1 has rank 10, giving m_endRank 11 and the
            // label "第11-20名"; with ranks 20 and 19 the ranks are adjacent, so the row shows rank
            // 20 alone.
            if (data.m_cfg.rank == p_s_2.rank || (data.m_cfg.rank == p_s_2.rank + 1))
            {
                data.m_endRank = data.m_cfg.rank;
            }
            else
            {
                data.m_endRank = p_s_2.rank+1;
            }
            mlist.Add(data);
        }
        // Passes the row prefab, the data list and the grid cell height rounded to an int.
        m_dragParent.Init<object>(RENNOTIA.CoreEntry.gResLoader.Load(itempath) as GameObject, 8, mlist,0,Mathf.RoundToInt(m_grid.cellHeight),1);
    }

    void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();

    }

    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    public void OnClose(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
