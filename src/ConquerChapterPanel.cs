/*
 * Shows the conquest chapters as centred pages, one pooled ConquerChapterItem per chapter up to
 * the player's progress chapter. Show loads the chapter table, asks FbPassMgr for the current
 * chapter and stage, and creates the items under the grid. After a short wait it scrolls to the
 * chosen page, and each page change refreshes the map name, the box panel and the arrows. The jump
 * target and progress are static, so JumpToMapID can set them before the panel opens, and Hide
 * clears them. Stage clicks from chapter items open the stage detail view.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System.Collections;
using RENNOTIA;
using Extension;

public class ConquerChapterPanel : PanelBase
{
    public Transform m_BtnPre;
    public Transform m_BtnNext;
    public UILabel m_MapName;
    public GameObject m_Cloud;
    public UICenterOnChild m_UICenterOnChild;
    public ConquerStageDetail m_StageDetail;
    public ConquerBoxPanel m_BoxPanel;
    public ConquerTeamPanel m_TeamPanel;

    private UIGrid m_Grid;
    /// <summary>
    /// Page to open on. -1 means no page was requested, so LoadData picks one from progress.
    /// </summary>
    private static int m_ChaptIndex = -1;
    private CsvTable m_ConquerConfig;
    private string m_ChapterPrefPath = "UI/Prefabs/ConquerTheWorld/ConquerChapterItem";
    private List<GameObject> m_ChapterObjst = new List<GameObject>();
    private CommonTopBar m_CommonTopBar;
    /// <summary>
    /// Progress chapter. Count + 1 stands for all chapters open, which lets every chapter be
    /// created and changes the checks in GotoNextChapter.
    /// </summary>
    public static int m_ChapterID = -1;

    public static int m_StageIndex = -1;
    public static void JumpToMapID(int conquerID = 1)
    {
        // Values below 1 are raised to 1, with no upper bound applied here.
        m_ChaptIndex = conquerID;
        if (m_ChaptIndex < 1)
            m_ChaptIndex = 1;
    }
    void Awake()
    {
        // Registered once in Awake, so the handler survives repeated Show and Hide.
        m_UICenterOnChild.regPageChangeEvent(OnPageChangeEvent);
    }

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", false, 450);
        LoadData();
        StartCoroutine(AdjustScroll());
    }
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        m_TeamPanel.UnInit();
        // Clearing the static jump makes the next Show start from progress, unless JumpToMapID is
        // called first.
        ResetJump();
    }

    public static void ResetJump()
    {
        m_ChaptIndex = -1;
        m_ChapterID = -1;
        m_StageIndex = -1;
    }
    private void LoadData()
    {
        m_Grid = m_UICenterOnChild.GetComponent<UIGrid>();
        ClearChapters();
        m_ConquerConfig = CsvMgr.Instance.loadFile("ConquerTheWorld");

        // Both values are passed by ref so CalConquerProgress can overwrite them.
        FbPassMgr.Instance.CalConquerProgress(ref m_ChapterID, ref m_StageIndex);
        // With no jump request, the panel opens on the progress chapter. If there is no progress,
        // it opens on the last chapter and marks all chapters open: with 10 chapters that is page
        // 10 and m_ChapterID 11.
        if (m_ChaptIndex < 0)        
        {
            if (m_ChapterID > 0)
            {
                m_ChaptIndex = m_ChapterID;
            }
            else
            {
                m_ChaptIndex = m_ConquerConfig.Count;
                m_ChapterID = m_ConquerConfig.Count + 1;
            }
        }
        else if (m_ChapterID < 0)
        {
            // With a jump request but no progress, all chapters are opened.
            m_ChapterID = m_ConquerConfig.Count + 1;
        }

        m_TeamPanel.InitData(m_ChapterID , m_StageIndex);

        // Only chapters 1 to m_ChapterID are created, capped at the table size. With m_ChapterID 4
        // the pages stop at chapter 4.
        for (int i = 0; (i < m_ConquerConfig.mList.Count) && (i < m_ChapterID); i++)
        {
            Configs.ConquerTheWorld cw = CsvLoader.GetRecordConquerTheWorld(i + 1);

            GameObject item = CoreEntry.gUIPoolMgr.Instantiate(m_ChapterPrefPath);
            item.name = cw.iD.ToString();

            NGUITools.SetChild(m_Grid.gameObject, item);

            ConquerChapterItem chapterItem = item.GetComponent<ConquerChapterItem>();
            chapterItem.ChapterID = cw.iD;
            // The distance from the target page plus one becomes the item's load delay, so the
            // target chapter builds first.
            chapterItem.LoadIndex = Mathf.Abs(m_ChaptIndex - cw.iD) + 1;
            chapterItem.ParentPanel = this;
            item.SetActive(true);

            m_ChapterObjst.Add(item);
        }
        // Asks the grid to lay its children out again on its next update.
        m_Grid.repositionNow = true;
    }

    IEnumerator AdjustScroll()
    {
        // The short wait lets the grid reposition before the jump. Page numbers match chapter IDs,
        // which start at 1.
        yield return new WaitForSeconds(0.05f);
        if (m_ChaptIndex > 0)
        {
            m_UICenterOnChild.gotoPage(m_ChaptIndex);
            // The handler is called directly so the name, box panel and arrows are set for the
            // initial page.
            OnPageChangeEvent(m_ChaptIndex);
        }
        else
        {
            m_UICenterOnChild.gotoPage(1);
            OnPageChangeEvent(1);
        }
        GuidDataMgr.SendMsgToGuideMgr("ConquerChapterPanel");
    }

    void ClearChapters()
    {
        for (int i = 0; i < m_ChapterObjst.Count; i++)
        {
            // Items are deactivated before being handed back to the pool. m_Grid must already be
            // set by LoadData.
            m_ChapterObjst[i].SetActive(false);
            CoreEntry.gUIPoolMgr.Destroy(m_ChapterObjst[i]);
        }
        m_ChapterObjst.Clear();
        m_Grid.DestroyAll();
    }
    public void GotoPreChapter()
    {
        // The centred index is treated as a 1-based page, so page 1 shows a tip instead of moving.
        if (m_UICenterOnChild.CurCenterObjIndex <= 1)
        {
            Tips.SetTipsText("已经到达第一章", "OnScrollGoToPrePage");
            return;
        }
        m_UICenterOnChild.gotoPrePage();
    }

    public void GotoNextChapter()
    {
        // While progress lies inside the table, moving past the progress chapter is refused with a
        // tip.
        if (m_UICenterOnChild.CurCenterObjIndex >= m_ChapterID && m_ChapterID <= m_ConquerConfig.Count)
        {
            Tips.SetTipsText("新章节尚未开启", "OnScrollGoToNextPage");
            return;
        }

        // When every chapter is open (m_ChapterID is Count + 1), the last table page refuses to
        // move on.
        if (m_ChapterID == m_ConquerConfig.Count + 1 && m_UICenterOnChild.CurCenterObjIndex >= m_ConquerConfig.Count)
        {
            Tips.SetTipsText("已经到达最后一章", "OnScrollGoToNextPage");
            return;
        }
        m_UICenterOnChild.gotoNextPage();
    }
    private void LoadMapStage()
    {
    }

    private void OnPageChangeEvent(int pageIndex)
    {
        m_Cloud.SetActive(false);
        // Turning the cloud off and on again re-runs its enable handling on every page change.
        m_Cloud.SetActive(true);

        Configs.MapDesc stage = FindConquerMap(pageIndex);
        // An unknown page leaves the name, box panel and arrows unchanged.
        if (m_MapName == null || stage == null)
        {
            return;
        }

        m_MapName.text = stage.chapterName;

        Configs.ConquerTheWorld conquer = CsvLoader.GetRecordConquerTheWorld(pageIndex);
        m_BoxPanel.InitData(conquer);


        CommonTools.SetRenderActive(m_BtnPre, !(pageIndex == 1));
        // The arrows follow only the table bounds. The progress limit is enforced in
        // GotoNextChapter.
        CommonTools.SetRenderActive(m_BtnNext, !(pageIndex == m_ConquerConfig.Count));
    }

    public override string getPanelName()
    {
        return "征战天下";
    }

    public override void OnReturnPrePanel(bool hasEffect = true)
    {
        // Pooled chapter items are returned before switching back to the map panel.
        ClearChapters();
        PanelMgr.ShowPanel("ConquerMapPanel");
    }

    MapDesc FindConquerMap(int pageIndex)
    {
        Configs.ConquerTheWorld conquer = CsvLoader.GetRecordConquerTheWorld(pageIndex);
        if (conquer == null)
        {
            return null;
        }

        // A chapter's name and background come from its first map entry.
        Configs.MapDesc map = CsvLoader.GetRecordMapDesc(conquer.map[0]);

        return map;
    }

    public void ShowStage(Configs.MapDesc map, int conquerID, int stageIndex)
    {
        // The detail view is filled before it is activated.
        m_StageDetail.ShowStage(map,conquerID,stageIndex);
        m_StageDetail.transform.SetActiveEx(true);
    }

    public void OnScrollGoToPrePage() { }
    public void OnScrollGoToNextPage(object index) { }
}
