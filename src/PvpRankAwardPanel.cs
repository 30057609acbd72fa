/*
 * Popup listing the weekly PVP awards. Enabling it plays a scale-in tween on ScaleContainer, and
 * only once that finishes does ShowInfo build the rows. Closing from the return button or mask
 * plays the scale-out tween, then deactivates the panel and clears the drag parent's active rows
 * and the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;
using RENNOTIA;

public class PvpRankAwardPanel : PanelBase
{
    public GameObject mMaskobj;
    public GameObject mReturnBtnobj;
    public UIScrollView m_scrollview;
    public DragParent m_dragParent;
    public UIGrid m_grid;
    GameObject InstantiateResource(string strPrefab)
    {

        GameObject pGameObject = CoreEntry.gResLoader.Load(strPrefab, 0, string.Empty, true) as GameObject;
         // A failed load returns null; otherwise a new copy of the loaded prefab is returned.
         if (null == pGameObject)
         {
              return pGameObject;
         }
         pGameObject = Instantiate(pGameObject) as GameObject;

         return pGameObject;
    }

    string itempath= "UI/Prefabs/PvpRank/PvpRankAwardItem";
    void Awake()
    {
        UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        UIEventListener.Get(mMaskobj).onClick = OnClose;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnDisable()
    {
    }

    void ShowInfo()
    {
        m_scrollview.gameObject.SetActive(true);
        CsvTable pTable = CsvMgr.Instance.getTable("PvpWeekAward");
        List<object> pList = new List<object>();
        // Every row of the PvpWeekAward table becomes one list entry, in table order.
        for (int i = 0; i < pTable.mList.Count; ++i)
        { 
            PvpRankAwardItem.AreaRankItemData itemdata = new PvpRankAwardItem.AreaRankItemData();
            itemdata.m_cfg = (pTable.mList[i] as PvpWeekAward);
            pList.Add(itemdata);
        }

        // DragParent receives the row prefab and the wrapped records and creates the rows.
        m_dragParent.Init(CoreEntry.gResLoader.Load(itempath, 0f, string.Empty, true) as GameObject, 8, pList, 0, 90);
    }
    void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
        m_dragParent.mActiveDragChildGroup.Clear();
        // Destroying the grid children makes the next opening rebuild every row.
        m_grid.DestroyAll();
    }
    public void OnClose(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
}
