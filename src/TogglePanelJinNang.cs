/*
 * Lists the JingNang in JinNangMap as toggles and shows the selected one's details. These cover
 * names and star levels on both sides, a team marker, the current skill text and the next
 * quality's skill text, and a column of bars for the owned dragon balls of its group. The list is
 * built only once, so later enables reuse it and keep the previous selection. Awake deactivates
 * the object, so OnEnable builds the list only once something activates it, and the default
 * selection is deferred through Invoke. Each dragon-ball bar's button opens the upgrade panel for
 * that ball.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;


public class TogglePanelJinNang : MonoBehaviour
{
  public UILabel m_curJinNangName;
  public UISliderEx m_curStarLevel;
  public UILabel m_curJinNangNameRight;
  public UISliderEx m_curStarLevelRight;
  public UISprite m_isInTeam;
  public UILabel m_jinNangEffectInfo;
  public UILabel m_upgradeEffectInfo;
  public UIWidget m_dragonBallsParent;

  public UIScrollView m_scrollViewLeft;
  public UIGrid m_gridLeft;
  public JinNangToggleItem m_selJinNangItemLeft ; 
  public JinNangToggleItem m_selJinNangItemRight ; 
  public DragonBallItem[] m_dragonBallItems;

  string JinNangItemPath = "UI/Prefabs/JingNangUpgrade/JinNangDrogItem";
  /// <summary>
  /// Null until something is selected. DelayInit auto-selects the first item only while this is
  /// null.
  /// </summary>
  Configs.JingNang m_curSelJinNang = null;
  /// <summary>
  /// While this is non-empty, loadJinNangItems returns at once.
  /// </summary>
  List<JinNangToggleItem> m_JinNangToggleItemList = new List<JinNangToggleItem>();
  string JinDragonBallBarPath = "UI/Prefabs/JingNangUpgrade/JinNangDrogBar";

  private void Awake()
  {
      // Keeps the panel hidden until another component activates it.
      this.gameObject.SetActive(false);
  }

  void Start () {


  }

  void OnEnable()
  {
    loadJinNangItems();
    Invoke("DelayInit", 0.001f);
  }

  void DelayInit()
  {
    this.m_scrollViewLeft.Scroll(-0.01f);
    if (m_curSelJinNang == null && m_JinNangToggleItemList.Count > 0)
    {
      this.OnClick_JinNang(m_JinNangToggleItemList[0].gameObject);
      // OnClick_JinNang does not touch the toggle, so the first toggle is checked here to match
      // the default selection.
      m_JinNangToggleItemList[0].GetComponent<UIToggle>().curValue = true ;
    }
  }

  void loadJinNangItems()
  {
    if (this.m_JinNangToggleItemList.Count > 0)
    {
      return;
    }
    m_curSelJinNang = null;
    CsvTable table = CsvMgr.Instance.loadFile("JingNang");

    var resObj = RENNOTIA.CoreEntry.gResLoader.Load(this.JinNangItemPath, 0.0f, string.Empty, true);
    foreach (var kv in RENNOTIA.JinNangMgr.Instance.JinNangMap)
    {

      // Each map entry yields a record from the manager, and its value also names the frame
      // sprite.
      var itemRecord = RENNOTIA.JinNangMgr.Instance.getJingNang(kv.Key, kv.Value);
      var itemObj = Instantiate(resObj) as GameObject;

      itemObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
      var jinNangUnit = itemObj.GetComponent<JinNangToggleItem>();
      jinNangUnit.setJinNangData(itemRecord);
      jinNangUnit.m_frame.spriteName = kv.Value.ToString();

      m_JinNangToggleItemList.Add(jinNangUnit);

      NGUITools.SetChild(m_gridLeft.gameObject, itemObj);
      m_gridLeft.AddChild(itemObj.transform);

      UIEventListener.Get(itemObj).onClick = this.OnClick_JinNang;
    }

    m_gridLeft.Reposition();
    this.m_scrollViewLeft.ResetPosition();
  }

  /// <summary>
  /// Scans the table for a record with the same groupid and quality one higher. For example,
  /// quality 3 finds the group's first quality-4 record, and it returns null when there is none.
  /// </summary>
  Configs.JingNang getNextRecord(Configs.JingNang old)
  {
    CsvTable table = CsvMgr.Instance.loadFile("JingNang");
    for (int i = 0; i < table.mList.Count; i++)
    {
      Configs.JingNang jingNang = table.mList[i] as Configs.JingNang;
      if (jingNang.groupid == old.groupid && jingNang.quality == (old.quality + 1))
      {
        return jingNang;
      }
    }
    return null;
  }

   private void OnClick_JinNang(GameObject itemObj)
   {
       JinNangToggleItem jinNangItem = itemObj.GetComponent<JinNangToggleItem>();
       OnSelJinNang(jinNangItem.tableRecord);
   }

   private void OnSelJinNang(Configs.JingNang tableRecord)
    {
      this.m_selJinNangItemRight.setJinNangData(tableRecord);
      // Quality minus one indexes the star strings, so quality starts at 1.
      var strStarLevel = AttrViewUtil.strColorStarLevel[tableRecord.quality - 1];
        m_curJinNangName.text = strStarLevel + tableRecord.name;
        m_curJinNangNameRight.text = strStarLevel + tableRecord.name;
      // The marker only compares against the first entry of TeamList.
      if (RENNOTIA.JinNangMgr.Instance.TeamList[0] == tableRecord.id)
      {
        m_isInTeam.gameObject.SetActive(true);
      }
      else
      {
        m_isInTeam.gameObject.SetActive(false);
      }

      m_curStarLevel.CurValue = tableRecord.quality;
      m_curStarLevelRight.CurValue = tableRecord.quality;
      m_curSelJinNang = tableRecord;

      var skillinfo = Configs.CsvLoader.GetRecordSkillDesc(m_curSelJinNang.skillId);



      // At the highest quality there is no next record, and the upgrade text is cleared.
      var nextRecord = getNextRecord(m_curSelJinNang);
      if (nextRecord != null)
      { 
      var nextSkillInfo = Configs.CsvLoader.GetRecordSkillDesc(nextRecord.skillId);
        m_upgradeEffectInfo.text = nextSkillInfo.desc;
      }
      else
      {
        m_upgradeEffectInfo.text = string.Empty ;
      }

      m_jinNangEffectInfo.text = skillinfo.desc;

      var group = Configs.CsvLoader.GetRecordJingNangGroup(m_curSelJinNang.groupid);
      bool hasAllDragonBall = true;
      int ballCount = 0;
      var dragonballbar = RENNOTIA.CoreEntry.gResLoader.Load(JinDragonBallBarPath, 0.0f, string.Empty, true) as GameObject;
      var barwidget = dragonballbar.GetComponent<UIWidget>();

      // Bars stack downward, one bar height plus 6 apart, and the parent's height grows with them.
      // For example, height 40 gives y 0, -46 and -92, and a parent height of 138 after three
      // bars.
      float offset = barwidget.height + 6;
      RENNOTIA.UiUtil.ClearAllChild(m_dragonBallsParent.transform);
      // Every group slot gets its ball data, possibly null, but only owned balls get a bar and
      // count toward ballCount.
      for (int i = 0; i < group.dragonBallType.Length; i++)
      {
        if (i >= m_dragonBallItems.Length)
        {
          LogMgr.UnityError("dragonBallType num more than ui num "+ i);
        }
        var dragonBall = m_dragonBallItems[i].GetComponent<DragonBallItem>();
        var itemRecord = RENNOTIA.JinNangMgr.Instance.GetDragonBallByType(group.dragonBallType[i]);
        dragonBall.setJinNangData(itemRecord);
        if (itemRecord == null)
        {
          //has not dragonball
          hasAllDragonBall = false;
        }
        else
        {
          var itemObj = Instantiate(dragonballbar) as GameObject;
          var unit = itemObj.GetComponent<JinNangDrogBarItem>();
          unit.setJinNangData(itemRecord);
          // The bar's button routes to OnBtnUpgrade, which walks up from the button to find this
          // bar.
          UIEventListener.Get(unit.m_btnObject).onClick = this.OnBtnUpgrade;
          NGUITools.SetChild(m_dragonBallsParent.gameObject, itemObj);
          itemObj.transform.localPosition = new Vector3(0, - offset * ballCount,0);
          ballCount++;
          m_dragonBallsParent.height = (int)offset * ballCount;
        }
      }

      if (hasAllDragonBall)
      {
      m_selJinNangItemLeft.gameObject.SetActive(true);
      m_selJinNangItemLeft.setJinNangData(tableRecord);
      }
      else
      {
        // Hidden here; a later selection that has every orb shows the left item again.
        m_selJinNangItemLeft.gameObject.SetActive(false);
      }
    }

    public void OnBtnPre()
    {
    // Positive values scroll one way and the negative value in OnBtnNext the other, by half a step
    // each.
    m_scrollViewLeft.Scroll(0.5f);
    }

    public void OnBtnNext()
    {
    m_scrollViewLeft.Scroll(-0.5f);
    }

    public void OnBtnUpTeam()
    {
        LogMgr.UnityLog("OnBtnUpTeam 换上 ");
        MainPanelMgr.Instance.ShowPanel("PanelJinNangChangeTeam");
    }

    public void OnBtnUpgrade(GameObject go)
    {
      JinNangDrogBarItem jinNangDrogItem = NGUITools.FindInParents<JinNangDrogBarItem>(go);
      LogMgr.UnityLog("OnBtnUpgrade  ");
      PanelDragonBallUpgrade.setItemDesc(jinNangDrogItem.tableRecord);
      MainPanelMgr.Instance.ShowPanel("PanelDragonBallUpgrade");
    }
}
