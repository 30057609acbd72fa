/*
 * Builds one chapter page of the chapter scroller. When enabled, it waits for a delay that grows
 * with the chapter's distance from the target page, then looks up the chapter's config record. It
 * creates one stage item per map entry, placed by that map's coordinates, and loads the first
 * map's picture as the background. The parent panel must set ChapterID, LoadIndex and ParentPanel
 * before activating the object, because OnEnable starts the build. Stage clicks come back through
 * OnClickStage and are passed to the parent panel.
 */
using System;
using UnityEngine;
using Configs;
using Extension;
using System.Collections.Generic;
using System.Collections;
using RENNOTIA;

public class ConquerChapterItem : MonoBehaviour
{
    public UITexture m_BG;
    public UnityEngine.GameObject m_StageParent;

    private ConquerChapterPanel m_Parent;
    private int m_ChapterID = -1;
    private UICenterOnClick m_UICenter;
    private Configs.ConquerTheWorld m_ChapterDesc;

    private string m_StagePrefPath = "UI/Prefabs/ConquerTheWorld/ConquerStageItem";
    private string m_BgPath = "UI/AtlasDinamic/stageBG/";
    private string m_BgName;
    private int m_loadIndex;
    private List<GameObject> m_StageObjects = new List<GameObject>();

    /// <summary>
    /// Stage items indexed by their position in the chapter's map list, filled by Init.
    /// </summary>
    private ConquerStageItem[] m_StageItems = new ConquerStageItem[8];
    public ConquerChapterPanel ParentPanel
    {
        get { return m_Parent; }
        set { m_Parent = value; }
    }
    public int LoadIndex
    {
        get { return m_loadIndex; }
        set { m_loadIndex = value; }
    }
    public int ChapterID
    {
        get { return m_ChapterID; }
        set
        {
            // The setter also writes the UICenterOnClick index, so that component must be on this
            // object.
            m_ChapterID = value;
            GetComponent<UICenterOnClick>().index = value;
        }
    }
    void OnEnable()
    {
        // The page is rebuilt on every enable, so a pooled item reused for another chapter gets
        // fresh stages.
        StartCoroutine(Init());
    }

    IEnumerator LoadChapterBG()
    {
        yield return new WaitForEndOfFrame();
        // m_BgName must already be set by Init when this runs.
        string path = m_BgPath + m_BgName;
        Texture2D texture = CoreEntry.gResLoader.Load(path, typeof(Texture2D), 0) as Texture2D;
        m_BG.mainTexture = texture;
        // Turning the background off and on again re-runs its enable handling after the texture
        // change.
        m_BG.gameObject.SetActive(false);
        m_BG.gameObject.SetActive(true);
    }

    private void DestroyAllStages()
    {
        for (int i = 0; i < m_StageObjects.Count; i++)
        {
            UnityEngine.Object.Destroy(m_StageObjects[i]);
        }
        // Clearing the list keeps a later rebuild from destroying the same objects again.
        m_StageObjects.Clear();
    }
    IEnumerator Init()
    {
        DestroyAllStages();
        // This staggers chapter builds. The panel sets LoadIndex to |target − chapterID| + 1, so
        // on a jump to chapter 3, chapter 3 waits 0.1 s and chapters 2 and 4 wait 0.2 s.
        float delayTime = 0.1f * LoadIndex;
        yield return new WaitForSeconds(delayTime);

        m_UICenter = GetComponent<UICenterOnClick>();

        m_ChapterDesc = CsvLoader.GetRecordConquerTheWorld(ChapterID);
        // An unknown chapter ID leaves the page with no stages and no background.
        if (m_ChapterDesc == null)
            yield break;

        for (int i = 0; i < m_ChapterDesc.map.Length; i++)
        {
            MapDesc map = CsvLoader.GetRecordMapDesc(m_ChapterDesc.map[i]);
            // Only the first map supplies the background picture.
            if (i == 0)
            {
                m_BgName = map.chapPicture;
                StartCoroutine(LoadChapterBG());
            }

            GameObject obj = NGUITools.AddChild(m_StageParent, CoreEntry.gResLoader.Load(m_StagePrefPath, 0, string.Empty, true) as GameObject);
            obj.name = string.Format("{0}-{1}", m_ChapterDesc.iD, i);
            ConquerStageItem stageItem = obj.GetComponent<ConquerStageItem>();
            // The config Y value is negated, so larger values place the stage lower on screen.
            stageItem.transform.localPosition = new Vector3((float)map.coordinateX, (float)(-map.coordinateY), 0);
            stageItem.StageIndex = i;
            stageItem.ChapterItem = this;
            stageItem.SetMapDesc(map);

            m_StageItems[i] = stageItem;
            m_StageObjects.Add(obj);
        }
        m_BG.gameObject.SetActive(false);
        m_BG.gameObject.SetActive(true);
    }

    public void OnClickStage(int stageIndex)
    {
        // stageIndex is the position assigned in Init, and the map is looked up again from the
        // chapter record.
        MapDesc map = CsvLoader.GetRecordMapDesc(m_ChapterDesc.map[stageIndex]);
        m_Parent.ShowStage(map, ChapterID, stageIndex);
    }
}
