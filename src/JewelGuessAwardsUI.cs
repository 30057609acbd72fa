/*
 * A popup that lists every jewel of one quality from the item config table as a grid of icons. On
 * the first show it scans the whole ItemDesc table once and groups jewel records by quality into a
 * static cache, which all later shows reuse. Each time the show tween finishes, it adds one icon
 * per jewel of the chosen quality. Clicking an icon opens an item detail tip, and closing clears
 * the grid before the hide tween runs.
 */
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class JewelGuessAwardsUI : PanelBase
{
    public GameObject m_SmallBG;
    public UIGrid m_GridJewels;
    public GameObject m_returnbtn;
    /// <summary>
    /// Maps itemQuality to jewel records. It is built once and then shared by every instance for as
    /// long as the process runs.
    /// </summary>
    public static Dictionary<int, List<Configs.ItemDesc>> m_jewelCollects;
    /// <summary>
    /// Stays at 1 until InitData is called.
    /// </summary>
    private int m_quality = 1;
    private void Awake()
    {
        // The child paths must match the prefab's hierarchy exactly. Both the big background and
        // the return button close the popup.
        m_SmallBG = transform.FindChild("smallBackground").gameObject;
        m_GridJewels = m_SmallBG.transform.FindChild("sssbg/Scroll View/Grid").GetComponent<UIGrid>();

        var viewbg = transform.FindChild("bigBackground").gameObject;
        UIEventListener.Get(viewbg).onClick = OnRenturnClick;

        m_returnbtn = m_SmallBG.transform.FindChild("returnbtn").gameObject;
        UIEventListener.Get(m_returnbtn).onClick = OnRenturnClick;
    }
	// Use this for initialization
    void Start()
    {
	
	}
	
    void OnEnable()
    {
        // The grid is emptied here, and new entries are added only after the show tween completes.
        m_GridJewels.DestroyAll();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    /// <summary>
    /// This value is read in OnShowFinish, so it must be set before the show tween completes to
    /// take effect.
    /// </summary>
    public void InitData(int quality)
    {
        m_quality = quality;
    }

    private void OnShowFinish(GameObject obj)
    {
        if (m_jewelCollects == null)
        {
            // Every row of the table is visited, and only rows whose category is jewel are grouped
            // by their itemQuality.
            CsvTable tb = CsvMgr.Instance.getTable("ItemDesc");
            m_jewelCollects = new Dictionary<int, List<Configs.ItemDesc>>();

            List<int> ids = new List<int>(tb.mIntMap.Keys);

            for (int i = 0; i < ids.Count; i++)
            {
                Configs.ItemDesc idc = tb.getRecord<Configs.ItemDesc>(ids[i]);

                if (null != idc)
                {
                    if (idc.category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
                    {
                        List<Configs.ItemDesc> lid = null;

                        if (!m_jewelCollects.TryGetValue(idc.itemQuality, out lid))
                        {
                            lid = new List<Configs.ItemDesc>();

                            m_jewelCollects[idc.itemQuality] = lid;
                        }

                        lid.Add(idc);
                    }
                }
            }
        }

        List<Configs.ItemDesc> objlist = null;
        // If no jewel has this quality, the grid stays empty.
        m_jewelCollects.TryGetValue(m_quality, out objlist);
        
        if (objlist != null)
        {
            for(int i = 0;i<objlist.Count;i++)
            {
                Configs.ItemDesc r = objlist[i];

                // Each entry is a parent prefab added to the grid, with a JewelItem prefab as its
                // child, and the parent is renamed "b0".
                var p = AddObjToGrid("UI/Prefabs/Jewel/JewelParentItem", m_GridJewels);

                var item = NGUITools.AddChild(p,
                    (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Jewel/JewelItem"));

                p.name = "b0";

                // The info carries only the config record and no bag or equip data, so the level0
                // label is shown and the level1 label is hidden.
                ItemDataInfo info = new ItemDataInfo();
                info.ItemConfig = r;

                UIEventListener.Get(item).onClick = OnJewelClick;

                JewelItem jewel = item.GetComponent<JewelItem>();
                jewel.m_LabelLevel0.gameObject.SetActive(true);
                jewel.m_LabelLevel1.gameObject.SetActive(false);
                jewel.InitData(info);
            }

            m_GridJewels.Reposition();
        }
    }

    private void OnJewelClick(GameObject obj)
    {
        // The data is read back from the JewelItem on the clicked object, and its ItemID is passed
        // to the detail tip.
        ItemDataInfo item = obj.GetComponent<JewelItem>().Info;

        ItemDetailDynamicTips ddtips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
        ddtips.SetDetail(item.ItemID);
    }

    private GameObject AddObjToGrid(string path, UIGrid grid)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject,
            (GameObject)CoreEntry.gResLoader.Load(path));

        return item;
    }

    public void OnRenturnClick(GameObject obj)
    {
        m_GridJewels.DestroyAll();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);

    }

    private void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("JewelGuessAwardsUI", true);
    }
}
