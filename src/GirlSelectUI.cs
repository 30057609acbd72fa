/*
 * Builds a scrollable row of girl photos, one per Harem table row, and tracks which photo is
 * centred. Centring calls OnPageChangeEvent with the girl id. That call highlights the photo,
 * shows unlock text for an unowned girl and stores the id in the static g_SelectId. On each
 * enable, owned girls are drawn normally, unowned ones black, and the view pages back to the
 * stored id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Configs;
using RENNOTIA;

public class GirlSelectUI : PanelBase
{
    /// <summary>
    /// Static, so the last centred girl id is shared by all instances and kept between showings; -1
    /// means none has been centred yet.
    /// </summary>
    public static int g_SelectId = -1;

    UICenterOnChild m_CenterOnChild;

    UIButton m_ButtonReturn;
    UIGrid m_Grid;

    UIButton m_ButtonLeft;
    UIButton m_ButtonRight;

    UILabel m_LabelGetTips;

    List<GirlPhotoItem> m_ItemList = new List<GirlPhotoItem>();
	// Use this for initialization
	void Awake () 
    {
        m_CenterOnChild = FindComponentDeepSearch<UICenterOnChild>("Grid");

        m_ButtonReturn = FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_Grid = FindComponentDeepSearch<UIGrid>("Grid");

        m_ButtonLeft = FindComponentDeepSearch<UIButton>("ButtonLeft");
        m_ButtonRight = FindComponentDeepSearch<UIButton>("ButtonRight");

        m_LabelGetTips = FindComponentDeepSearch<UILabel>("LabelGetTips");

        // Clears existing children so the grid holds only the photos built below.
        m_Grid.DestroyAll();

        //加载Harem表
        CsvTable csvTable = CsvMgr.Instance.loadFile("Harem");
        for (int i = 0; i < csvTable.mList.Count; ++i)
        {
            Harem haremRecord = csvTable.mList[i] as Harem;

            GameObject photo = AddObjToGrid("UI/Prefabs/Girl/GirlPhotoItem", m_Grid);

            // OnPageChangeEvent finds the centred photo by the name g plus the id, and scale.index
            // carries the same id for the ownership checks.
            photo.name = "g" + haremRecord.femeID;
            UIEventListener.Get(photo).onClick = OnPhotoClick;
            GirlPhotoItem item = photo.GetComponent<GirlPhotoItem>();

            m_ItemList.Add(item);

            item.m_TextureIcon.mainTexture = CoreEntry.gResLoader.Load(haremRecord.model, typeof(Texture)) as Texture;
            item.m_TextureName.mainTexture = CoreEntry.gResLoader.Load(haremRecord.pic, typeof(Texture)) as Texture;

            UICenterOnClickScale scale = photo.GetComponent<UICenterOnClickScale>();

            scale.index = haremRecord.femeID;
        }

        m_Grid.Reposition();

        m_CenterOnChild.regPageChangeEvent(OnPageChangeEvent);
	}

    /// <summary>
    /// Only the photo named g plus girlId gets depth 1 and a visible name texture; every other
    /// photo drops to depth 0 with its name hidden. A missing Harem record logs an error and
    /// returns before g_SelectId is updated.
    /// </summary>
    void OnPageChangeEvent(int girlId)
    {
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            if (m_ItemList[i].gameObject.name == "g" + girlId)
            {
                m_ItemList[i].m_TextureIcon.depth = 1;
                m_ItemList[i].m_TextureName.gameObject.SetActive(true);
            }
            else
            {
                m_ItemList[i].m_TextureIcon.depth = 0;
                m_ItemList[i].m_TextureName.gameObject.SetActive(false);
            }
        }

        Harem haremRcord = CsvLoader.GetRecordHarem(girlId);
        if (haremRcord == null)
        {
            Debug.LogError("Harem表里不存在id为" + girlId + "的项");
            return;
        }
        if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)girlId))
        {
            m_LabelGetTips.gameObject.SetActive(false);
        }
        else
        {
            m_LabelGetTips.gameObject.SetActive(true);
            // An unowned girl shows the HaremExp description for her harem level, followed by a
            // fixed suffix, or empty text if that level has no record.
            HaremExp haremExpRecord = CsvLoader.GetRecordHaremExp(haremRcord.haremlevel);
            if (haremExpRecord == null)
            {
                m_LabelGetTips.text = "";
            }
            else
            {
                m_LabelGetTips.text = haremExpRecord.describe + "开启";
            }
        }

        g_SelectId = girlId;
    }

    void OnEnable()
    {
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            UICenterOnClickScale scale = m_ItemList[i].GetComponent<UICenterOnClickScale>();
            if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)scale.index))
            {
                m_ItemList[i].m_TextureIcon.color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                m_ItemList[i].m_TextureIcon.color = new Color(0.0f, 0.0f, 0.0f);
            }
        }

        if (g_SelectId > -1)
        {
            StartCoroutine(GotoPage(g_SelectId));
        }
    }

    /// <summary>
    /// Waits 0.01 s before paging, then another 0.02 s before notifying the guide manager with this
    /// panel's name.
    /// </summary>
    IEnumerator GotoPage(int index)
    {
        yield return new WaitForSeconds(0.01f);
        m_CenterOnChild.gotoPage(index);
        yield return new WaitForSeconds(0.02f);
        GuidDataMgr.SendMsgToGuideMgr("GirlSelectUI");
    }

    // Init
	void Start () 
    {
        //返回按钮点击
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;

        // Counts owned girls and passes that count as the page argument: with 3 owned, gotoPage(3)
        // is requested. On the first showing, OnEnable may also request a page from g_SelectId.
        int hasNumber = 0;
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            UICenterOnClickScale scale = m_ItemList[i].GetComponent<UICenterOnClickScale>();
            if (GirlMgr.Instance.GirlInfo.beautyid.Contains((uint)scale.index))
            {
                hasNumber++;
            }
        }
        StartCoroutine(GotoPage(hasNumber));
	}

    void OnPhotoClick(GameObject obj)
    {
        // The clicked photo is not passed on; every photo opens the same GirlUI panel, while
        // g_SelectId holds the last centred id.
        PanelMgr.ShowPanel("GirlUI");
    }

	// Update is called once per frame
	void Update () 
    {
	}

    GameObject AddObjToGrid(string path, UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, CoreEntry.gResLoader.Load(path) as GameObject);
    }

    public void OnScrollGoToNextPage(int index)
    {

    }

    public void OnScrollGoToPrePage(int index)
    {

    }

    // 返回按钮点击
    void OnReturnClick(GameObject obj)
    {
        PanelMgr.ShowPanel("PanelMainUI");
    }
}
