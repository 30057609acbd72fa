/*
 * Builds one chapter page of the stage map. After a per-page delay it clears old stage objects,
 * instantiates a stage widget for each of sections 1 to 10 that has a MapDesc record for the
 * current stage type, places it from table coordinates and sets its enabled state and stars from
 * pass data. It also loads the chapter background and, from the first section's chapter award
 * record, shows or hides a girl reward icon. Stage clicks go through onStageClick, which repeats
 * the unlock check before asking the parent PanelChooseStage for details. findMapDesc is the table
 * lookup shared with ChapterBoxPanel.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using System.Collections.Generic;
using Configs;

[ExecuteInEditMode]
public class ChapterCtrl : MonoBehaviour
{
    private UICenterOnClick mUICenter;
    /// <summary>
    /// -1 means no chapter assigned; onStageClick ignores clicks until it is set.
    /// </summary>
    private int mChapterIndex = -1;
    /// <summary>
    /// Indexed by StageIndex, which runs 1 to 10, so slot 0 stays empty; adjustDepth walks it and
    /// skips nulls.
    /// </summary>
    private StageCtrl[] mStageArray = new StageCtrl[15];
    private ChapterBox m_CurrentChapterBox = null;
    public int mDepth = 30;
    private int m_loadIndex;
    private PanelChooseStage m_PanelChooseStage;


    public int ChapterIndex
    {
        get { return mChapterIndex; }

        // Also pushes the index to the UICenterOnClick on the same GameObject, which must exist.
        set
        {
            mChapterIndex = value;
            
            gameObject.GetComponent<UICenterOnClick>().index = value;
        }

    }


    /// <summary>
    /// Staggers page setup: delayInit waits 0.1 * (LoadIndex + 1) seconds, so LoadIndex 2 waits 0.3
    /// seconds.
    /// </summary>
    public int LoadIndex
    {
        get { return m_loadIndex; }

        set { m_loadIndex = value; }

    }
    public UITexture m_BG;
    private string stagePrefabPath = "UI/Prefabs/StagePanel/stage";
    private string bgPath = "UI/AtlasDinamic/stageBG/";

    void Start()
    {
    }

    void OnEnable()
    {
        StopCoroutine(delayInit());
        // Each enable rebuilds the page through delayInit.
        StartCoroutine(delayInit());
    }

    void OnDisable()
    {
    }

    void OnScrollGoToPrePage()
    {

    }

    /// <summary>
    /// Waits for the frame end, loads the texture named by the first section's chapPicture, then
    /// turns the background object off and on across two frames after assigning it.
    /// </summary>
    IEnumerator DelayLoadBG(float delayTime)
    {
        yield return new WaitForEndOfFrame();
        LogMgr.UnityLog("DelayLoadBG: " + delayTime);
        // m_mapDesc is set by delayInit from section 1; a chapter without a section 1 record gets
        // no background.
        if (m_mapDesc == null)
            yield break;
        string path = bgPath + m_mapDesc.chapPicture;
        Texture2D texture = CoreEntry.gResLoader.Load(path, 0f, string.Empty, true) as Texture2D;
        m_BG.mainTexture = texture;

        yield return null;
        m_BG.gameObject.SetActive(false);
        yield return null;
        m_BG.gameObject.SetActive(true);
    }


    IEnumerator delayInit()
    {
        yield return new WaitForEndOfFrame();

        float delayTime = 0.1f * (LoadIndex + 1);
        yield return new WaitForSeconds(delayTime);
        LogMgr.UnityLog("delayInit: " + delayTime);


        // These lookups happen here, so onStageClick and adjustDepth rely on delayInit having run.
        m_PanelChooseStage = NGUITools.FindInParents<PanelChooseStage>(gameObject);
        mUICenter = GetComponent<UICenterOnClick>();

        mDepth = GetComponent<UIWidget>().depth;

        StartCoroutine(DelayLoadBG(delayTime));

        // The map with this id is enabled with zero stars even without pass data.
        int newMapID = FbPassMgr.Instance.getNewMap((int)PanelChooseStage.StageType);
        // Old stage objects are destroyed and both collections cleared so a repeated enable does
        // not duplicate stages.
        foreach (var item in m_stageList)
        {
            Destroy(item);
        }
        m_stageList.Clear();
        m_stageDict.Clear();
        for (int i = 1; i <= 10; i++)
        {
            Configs.MapDesc map = findMapDesc(mChapterIndex, i, (int)PanelChooseStage.StageType);
            if (map == null) continue;

            //开放第一个美女
            if (i == 1)
            {
                // The first section's record supplies the background and the girl reward lookup.
                m_mapDesc = map;

                Configs.MapChapterAward awardGirlDesc = Configs.CsvLoader.GetRecordMapChapterAward(map.chapter);
                if (awardGirlDesc != null) {
                    // Only award type 1 shows the girl icon; its GameObject name holds the harem
                    // id that OnGirlClick parses back.
                    if (awardGirlDesc.type == 1) {
                        Configs.Harem girlDesc = Configs.CsvLoader.GetRecordHarem(awardGirlDesc.id);
                        if (girlDesc != null) {
                            m_GirlItem.gameObject.SetActive(true);
                            m_GirlItem.gameObject.name = awardGirlDesc.id.ToString();
                            UIEventListener.Get(m_GirlItem.gameObject).onClick = OnGirlClick;
                            m_GirlItem.m_TextureIcon.mainTexture = CoreEntry.gResLoader.Load(girlDesc.model, typeof(Texture), 0f, string.Empty) as Texture;//加载成icon
                            string col = RENNOTIA.ItemCommonFunc.GetItemColorString(12, girlDesc.quality + 1);
                        }
                    }
                    else
                    {
                        m_GirlItem.gameObject.SetActive(false);
                    }
                } else {
                    m_GirlItem.gameObject.SetActive(false);
                }
            }
            GameObject stagePrefab = null;
            // Stages whose taskDes equals the boss text get the larger prefab.
            if (map.taskDes == "BOSS战")
            {
                stagePrefab = CoreEntry.gUIPoolMgr.InstantiateEffect("UI/Prefabs/StagePanel/stageBig");
            }
            else
            {
                stagePrefab = CoreEntry.gUIPoolMgr.InstantiateEffect(stagePrefabPath);
            }
            NGUITools.SetChild(m_StageParent, stagePrefab);
            stagePrefab.SetActive(true);
            GameObject item = stagePrefab;
            // Chapter 3, section 7 gives the name stage003007.
            item.name = string.Format("stage{0:D3}{1:D3}", map.clientChapter, map.section);
            m_stageList.Add(item);

            StageCtrl stageCtrl = item.GetComponent<StageCtrl>();

            stageCtrl.StageIndex = i;
            stageCtrl.setMapDesc(map);
            mStageArray[stageCtrl.StageIndex] = stageCtrl;
            // Table Y is negated, so larger coordinateY values place the stage lower.
            stageCtrl.transform.localPosition = new Vector3(map.coordinateX, -map.coordinateY, 0);

            // Passed stages show their stars; the newest map shows zero; otherwise a stage is
            // enabled only if each prerequisite id is 0 or passed, so frontId1 passed with
            // frontId2 0 unlocks it.
            PassData passData = FbPassMgr.Instance.GetPassData(map.iD);

            if (passData != null && map != null)
            {
                stageCtrl.setStarNum(passData.starCount);
                stageCtrl.setEnabled(true);

                stageCtrl.setStarVisible(true);
            }
            else if (map != null && newMapID == map.iD)
            {
                stageCtrl.setEnabled(true);
                stageCtrl.setStarVisible(true);
                stageCtrl.setStarNum(0);
            }
            else
            {
                PassData frontId1 = FbPassMgr.Instance.GetPassData(map.frontId1);
                PassData frontId2 = FbPassMgr.Instance.GetPassData(map.frontId2);

                if ((frontId1 != null || map.frontId1 == 0) && (frontId2 != null || map.frontId2 == 0))
                {
                    stageCtrl.setEnabled(true);
                    stageCtrl.setStarNum(0);
                    stageCtrl.setStarVisible(true);
                }
                else
                {
                    stageCtrl.setEnabled(false);
                    stageCtrl.setStarVisible(false);
                }
            }

            m_stageDict[i] = stageCtrl;

        }

        // Toggled after all stages are built, like the end of DelayLoadBG.
        m_BG.gameObject.SetActive(false);
        m_BG.gameObject.SetActive(true);
    }
    private MapDesc m_mapDesc;
    public Dictionary<int, StageCtrl> StageDict
    {
        get { return m_stageDict; }
        set { m_stageDict = value; }
    }

    public GirlPhotoItem m_GirlItem;
    private MapDesc mCurEnterMap;
    Dictionary<int, StageCtrl> m_stageDict = new Dictionary<int, StageCtrl>();
    List<GameObject> m_stageList = new List<GameObject>();
    GameObject m_scrollView;

    public GameObject m_StageParent;
    /// <summary>
    /// Returns each listed stage to the pool and moves it to unuseCardItemPos; m_stageDict is left
    /// untouched.
    /// </summary>
    public void destroyAllChild(GameObject scrollView)
    {

        if (scrollView == null)
        {
            LogMgr.UnityLog("scrollView == null :" + m_stageList.Count);
            return;
        }
        m_scrollView = scrollView;
        for (int i = 0; i < m_stageList.Count; ++i)
        {
            CoreEntry.gUIPoolMgr.Destroy(m_stageList[i]);
            m_stageList[i].transform.localPosition = PanelChooseStage.unuseCardItemPos;
            ChapterCtrl scriptChapter = m_stageList[i].GetComponent<ChapterCtrl>();
        }

        m_stageList.Clear();
    }

    /// <summary>
    /// Forwards to every stage built by the last delayInit.
    /// </summary>
    public void refreshLightPoint()
    {
        foreach (var stage in m_stageDict.Values)
        {
            stage.refreshLightPoint();

        }
    }


    void OnGirlClick(GameObject obj)
    {
        // The harem id comes from the GameObject name set in delayInit.
        Configs.Harem girlDesc = Configs.CsvLoader.GetRecordHarem(int.Parse(obj.name));
        Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(girlDesc.mapid);
        // Already-owned girls get the owned message; others show their source text followed by the
        // name.
        if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)girlDesc.femeID))
        {
            Tips.SetTipsText("该美人已获得", "OnGirlClick");
        }
        else {
            Tips.SetTipsText(girlDesc.haremSource + girlDesc.name, "OnGirlClick");
        }
    }

    public void adjustDepth(int depth)
    {
        // Each stage receives mDepth, which delayInit copies from this object's UIWidget.
        foreach (StageCtrl stage in mStageArray)
        {
            if (stage != null)
                stage.adjustDepth(mDepth);
        }
    }

    public void onStageClick(int stageIndex)
    {
        // Ignored until ChapterIndex has been assigned.
        if (mChapterIndex == -1)
        {
            return;
        }

        Configs.MapDesc thisMapDesc = ChapterCtrl.findMapDesc(mChapterIndex, stageIndex, (int)PanelChooseStage.StageType);
        if (thisMapDesc == null)
        {
            LogMgr.UnityLog("MapDesc 表没有找到据点   mChapterIndex:" + mChapterIndex + "    stageIndex:" + stageIndex);
            return;
        }

        PassData curStagePassData = FbPassMgr.Instance.GetPassData(thisMapDesc.iD);

        // Uses the same unlock rule as delayInit: passed stages open, others need each
        // prerequisite to be 0 or passed.
        if (curStagePassData != null && thisMapDesc != null) //通过了的据点可以进入
        {
        }
        else
        {
            PassData frontId1 = FbPassMgr.Instance.GetPassData(thisMapDesc.frontId1);
            PassData frontId2 = FbPassMgr.Instance.GetPassData(thisMapDesc.frontId2);

            if (!((frontId1 != null || thisMapDesc.frontId1 == 0) && (frontId2 != null || thisMapDesc.frontId2 == 0)))
            {
                return;
            }
        }

        // A further block applies when LockRoleFubenPass is false and GuidMgr flags this map id.
        if (!LockRoleMgr.LockRoleFubenPass() && GuidMgr.GetFubenPass(thisMapDesc.iD))
        {
            Tips.SetTipsText("完成第一章后，才可攻打前面回合", "onStageClick" + thisMapDesc.iD);
            return;
        }
        m_PanelChooseStage.ShowStageDetail(thisMapDesc);
    }

    /// <summary>
    /// 由chapter和stage查找MapDesc表中的记录
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <returns></returns>
    public static MapDesc findMapDesc(int chapter, int stage, int stageType = 0)
    {

        // Linear scan of the MapDesc table returning the first row matching chapter, section and
        // stage type, or null when none does; stageType defaults to 0.
        CsvTable mapDescCfg = CsvMgr.Instance.loadFile("MapDesc");

        for (int i = 0; i < mapDescCfg.mList.Count; i++)
        {

            MapDesc mapDesc = mapDescCfg.mList[i] as MapDesc;

            if (mapDesc.clientChapter == chapter && mapDesc.section == stage && stageType == mapDesc.functionSystem)
            {

                return mapDesc;

            }

        }
        return null;
    }
}
