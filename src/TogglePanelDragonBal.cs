/*
 * Builds a grid of dragon-ball bars from JinNangMgr.DragonBallList at Start and selects the first
 * bar. Selecting a bar fills the detail labels. It also lays out a horizontal row of every
 * JingNang record whose group contains the ball's smallCategory and whose quality equals the
 * ball's quality. Each enable refreshes the manager's list and, through a short Invoke, updates
 * each bar's in-team marker against TeamList. Clicking a JingNang opens DialogViewJinNang, and
 * OnBtnUpgrade opens the upgrade panel for the last selected ball.
 */
using UnityEngine;
using System.Collections.Generic;

public class TogglePanelDragonBal : MonoBehaviour {

    public UISprite m_curSelIcon;
    public UISprite m_curFrame;
    public UILabel m_curSelName;
    public UISliderEx m_curSlider;
    public UILabel m_curDesc;
    public UILabel m_curAttrEffectDesc;

    public Transform m_jinNangParent ;
    public UIScrollView m_scrollView;

    public UIGrid m_grid;

    Configs.JingNang m_curSelJinNang = null;
    /// <summary>
    /// Set by OnClick_JinNang. OnBtnUpgrade does nothing while this is still null.
    /// </summary>
    Configs.ItemDesc m_curSelItem ;
    /// <summary>
    /// One entry per instantiated bar, in DragonBallList order. refreshBarList walks it, and index
    /// 0 is the default selection.
    /// </summary>
    List<JinNangDrogBar2Item> m_JinNangDrogBar2ItemList = new List<JinNangDrogBar2Item>();

    string JinNangItemPath = "UI/Prefabs/JingNangUpgrade/JinNangDrogBar2";
    string JinNangDrogItemPath = "UI/Prefabs/JingNangUpgrade/JinNangDrogItem";

    void Start()
    {
      // When the manager's list is empty, makeTestData is called before the bars are built from
      // it.
      if (RENNOTIA.JinNangMgr.Instance.DragonBallList.Count == 0)
      {
        RENNOTIA.JinNangMgr.Instance.makeTestData();
      }
      loadJinNangItems();
    }

    void OnEnable()
    {
      // On the first activation OnEnable runs before Start, so this refresh happens before
      // loadJinNangItems reads DragonBallList.
      RENNOTIA.JinNangMgr.Instance.refreshDragonBallList();
      Invoke("DelayInit", 0.001f);
    }

    void DelayInit()
    {
      refreshBarList();
      m_scrollView.Scroll(0.01f);
      m_grid.Reposition();
    }

    void refreshBarList()
    {
      foreach (var kv in m_JinNangDrogBar2ItemList)
      {
        // A bar's in-team marker is shown when its item id appears anywhere in TeamList, and
        // hidden otherwise.
        var index = RENNOTIA.JinNangMgr.Instance.TeamList.IndexOf(kv.tableRecord.itemID);
        if (index < 0)
        {
          kv.m_inTeam.gameObject.SetActive(false);
        }
        else
        {
          kv.m_inTeam.gameObject.SetActive(true);
        }
      }
    }

    void loadJinNangItems()
    {
      // Clears both the tracked bars and the grid's existing children, so a rebuild starts empty.
      m_JinNangDrogBar2ItemList.Clear();
      for (int i = 0; i < m_grid.transform.childCount; i++)
      {
        Transform t = m_grid.transform.GetChild(i);
        GameObject.Destroy(t.gameObject);
      }
      m_grid.RemoveAllChild();

      CsvTable table = CsvMgr.Instance.loadFile("JingNang");

      var resObj = RENNOTIA.CoreEntry.gResLoader.Load(this.JinNangItemPath, 0.0f, string.Empty, true);

      for (var iJinNang = 0; iJinNang < RENNOTIA.JinNangMgr.Instance.DragonBallList.Count; iJinNang++)
      {
        var itemID = RENNOTIA.JinNangMgr.Instance.DragonBallList[iJinNang].ItemID;
        var itemRecord = Configs.CsvLoader.GetRecordItemDesc(itemID);
        var itemObj = Instantiate(resObj) as GameObject;

        itemObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        var jinNangUnit = itemObj.GetComponent<JinNangDrogBar2Item>();
        m_JinNangDrogBar2ItemList.Add(jinNangUnit);

        // Each bar is parented under the grid and registered with it, so Reposition can lay it
        // out.
        jinNangUnit.setJinNangData(itemRecord);
        NGUITools.SetChild(m_grid.gameObject, itemObj);
        m_grid.AddChild(itemObj.transform);

        if (jinNangUnit == null || itemRecord == null)
        {
          RENNOTIA.LogMgr.UnityError("itemRecord");
        }

        // Clicks pass the bar's GameObject to OnClick_JinNang, which reads the JinNangDrogBar2Item
        // from it.
        UIEventListener.Get(itemObj).onClick = this.OnClick_JinNang;
      }

      m_grid.Reposition();
		m_scrollView.ResetPosition();
      refreshBarList();

      // The first bar is selected by default. With no balls the detail labels keep whatever they
      // showed before.
      if (m_JinNangDrogBar2ItemList.Count > 0)
      {
        OnClick_JinNang(m_JinNangDrogBar2ItemList[0].gameObject);
      }
    }

    void OnClick_JinNang(GameObject itemObj)
    {
        // The frame sprite is named by the quality number, for example quality 2 gives sprite "2".
        JinNangDrogBar2Item jinNangUnit = itemObj.GetComponent<JinNangDrogBar2Item>();m_curFrame.spriteName = jinNangUnit.tableRecord.itemQuality.ToString();
        // strColorStarLevel is indexed by quality minus one, so quality 1 uses entry 0 and quality
        // must be at least 1.
        var strStarLevel = RENNOTIA.AttrViewUtil.strColorStarLevel[jinNangUnit.tableRecord.itemQuality - 1];
        m_curSelName.text = strStarLevel + jinNangUnit.tableRecord.itemName;
      m_curSlider.CurValue = jinNangUnit.tableRecord.itemQuality;
      m_curSelItem = jinNangUnit.tableRecord;
      m_curDesc.text = jinNangUnit.tableRecord.description;

      // The attribute text comes from an item built from the item config for this id, not from a
      // bag entry.
      RENNOTIA.ItemDataInfo itemDataInfo = RENNOTIA.BagMgr.GetItemFromItemDescConfig(jinNangUnit.tableRecord.itemID);
      m_curAttrEffectDesc.text = itemDataInfo.MakeAttrString();
      RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_curSelIcon, jinNangUnit.tableRecord.itemIcon);

      reloadJinNangs(jinNangUnit.tableRecord);
    }

    void reloadJinNangs(Configs.ItemDesc itemDesc)
    {
      // The row is rebuilt on every selection, so earlier JingNang entries are removed first.
      RENNOTIA.UiUtil.ClearAllChild(m_jinNangParent.transform);
      var findList = findJinNang(itemDesc);

      var resObj = RENNOTIA.CoreEntry.gResLoader.Load(JinNangDrogItemPath, 0.0f, string.Empty, true) as GameObject ;
      var widget = resObj.GetComponent<UIWidget>();

      // Spacing is the prefab width plus 6, scaled by the same 0.7 as the items, and the first
      // item sits half a step in. For example, width 100 gives a step of 74.2, with items at x
      // 37.1, 111.3 and 185.5.
      float offset = widget.width + 6 ;
      offset *= 0.7f;
      float offsetx = offset * 0.5f;
      int i = 0;
      foreach (var item in findList)
      {
        var itemObj = Instantiate(resObj) as GameObject;
        itemObj.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        var unit = itemObj.GetComponent<JinNangToggleItem>();
        unit.setJinNangData(item);
        NGUITools.SetChild(m_jinNangParent.gameObject, itemObj);
        itemObj.transform.localPosition = new Vector3(offsetx+ offset * i, 0, 0);
        itemObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        UIEventListener.Get(itemObj).onClick = this.OnClick_ViewJinNang;

        i++;
      }
    }

    void OnClick_ViewJinNang(GameObject itemObj)
    {
        JinNangToggleItem jinNangItem = itemObj.GetComponent<JinNangToggleItem>();
        // The dialog reads this static field, so it must be set before ShowDialog.
        DialogViewJinNang.CurJinNang = jinNangItem.tableRecord;
        MainPanelMgr.Instance.ShowDialog("DialogViewJinNang", true);
    }

    /// <summary>
    /// Collects, in table order, every JingNang whose groupid is one of the groups holding the
    /// item's smallCategory and whose quality equals the item's quality. The break stops a record
    /// from being added twice.
    /// </summary>
    List<Configs.JingNang> findJinNang(Configs.ItemDesc item)
    {
      var retList = new List<Configs.JingNang>();

      var groupList = findGroup(item.smallCategory);
      CsvTable table = CsvMgr.Instance.loadFile("JingNang");
      for (int i =0;i<table.mList.Count;i++ )
      {
        Configs.JingNang jn = table.mList[i] as Configs.JingNang;
        for (int j = 0 ; j < groupList.Count ; j ++)
        {
          if (jn.groupid == groupList[j] && jn.quality == item.itemQuality)
          {
            retList.Add(jn);
            break;
          }
        }

      }
      return retList;
    }

    /// <summary>
    /// Returns the groupid of every JingNangGroup row whose dragonBallType array contains type. The
    /// break keeps a row from being listed twice when the type repeats in it.
    /// </summary>
    private List<int> findGroup(int type)
    {
      CsvTable table = CsvMgr.Instance.loadFile("JingNangGroup");
      List<int> retList = new List<int>();
      for (int i = 0; i < table.mList.Count; i++)
      {
        Configs.JingNangGroup jn = table.mList[i] as Configs.JingNangGroup;
        for (int j = 0 ; j < jn.dragonBallType.Length ; j++ )
        {
          if (jn.dragonBallType[j] == type)
          {
            retList.Add(jn.groupid);
            break;
          }
        }

      }
      return retList;
    }

    public void OnBtnUpgrade()
    {
      if (m_curSelItem != null)
      {
        RENNOTIA.LogMgr.UnityLog("OnBtnUpgrade  ");
        // The upgrade panel reads this static value, so it is set before ShowPanel.
        PanelDragonBallUpgrade.setItemDesc(m_curSelItem);
        MainPanelMgr.Instance.ShowPanel("PanelDragonBallUpgrade");
      }
    }
}
