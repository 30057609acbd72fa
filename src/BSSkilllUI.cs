/*
 * Shows a pop-up that lists every skill row of one item and marks each row as active or locked by
 * the item's star level. InitData must store the bag index before the rows are built. Enabling the
 * panel clears the grid and plays a scale-in tween, and the rows are built from that index when
 * the tween finishes. The mask or the return button clears the grid, plays a tween out, then hides
 * the dialog.
 */
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using UnityEngine;

public class BSSkilllUI : PanelBase
{
    public GameObject m_SmallBG;
    
    public UIGrid m_Grid;
    public UILabel m_LabelLevel;
    public GameObject m_MaskBg;
    public GameObject m_ReturnBtn;

    public int board = 10;
    private ulong mIndex;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_MaskBg).onClick = OnRenturnClick;
        UIEventListener.Get(m_ReturnBtn).onClick = OnRenturnClick;
    }
   
    void OnEnable()
    {
        m_Grid.DestroyAll();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }

    public void InitData(ulong index)
    {
        mIndex = index;
    }

    private void OnShowFinish(GameObject obj)
    {
        GuidDataMgr.SendMsgToGuideMgr("BSSkilllUI");
        var item = BagMgr.Instance.GetItemByIndex(mIndex);
        m_LabelLevel.text = item.ItemEquipAttr.mStarLevel.ToString();
        List<bingshuSkill> list = BSSkillMgr.Instance.GetAllSkillList(item);
        int height = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // Rows are stacked by hand rather than by the grid. Example: backgrounds of 50 and 70
            // with board 10 place rows at y 0 and -60, and height ends at 140.
            var go = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSSkillItem", 0, string.Empty, true) as GameObject);
            BSSkillItem info = go.GetComponent<BSSkillItem>();
            info.m_LabelAcitive.gameObject.SetActive(true);
            info.m_LabelNoAcitive.gameObject.SetActive(false);
            string desc = list[i].desc;
            info.m_LabelAcitive.text = desc;
            info.m_LabelNoAcitive.text = string.Format( "{0}  (突破{1}开启)" , desc , list[i].tupolevel);
            // A row is active when tupolevel is at most the star level. Exactly one of the two
            // labels ends up active, and ResizeWidget relies on that to pick the label to measure.
            info.m_LabelAcitive.gameObject.SetActive( list[i].tupolevel <= item.ItemEquipAttr.mStarLevel );
            info.m_LabelNoAcitive.gameObject.SetActive( !info.m_LabelAcitive.gameObject.activeSelf );
            info.ResizeWidget();
            go.transform.localPosition = new Vector3(0, -height, 0);
            height += info.m_Bg.height + board ;
        }
    }

    private GameObject AddObjToGrid(string path , UIGrid grid)
    {
        return NGUITools.AddChild(grid.gameObject, CoreEntry.gResLoader.Load(path, 0, string.Empty, true) as GameObject);
    }

    public void OnRenturnClick(GameObject obj)
    {
        m_Grid.DestroyAll();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("BSSkilllUI", true);
    }
}
