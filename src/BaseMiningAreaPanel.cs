/*
 * Builds one page of mining-spot buttons, fills each from config rows and server data, and turns
 * horizontal drags into page changes. Init must run first: it creates one button under each root,
 * keyed 1..N, and routes the drag totals of the panel and of every button to OnDragPanel. Show
 * keeps the "kuangdong" rows for the area level and the server page, matches each button's
 * PosIndex to a row's seatID, then matches that row's Id to a server item index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Configs;

public class BaseMiningAreaPanel : DoublePageDragTool
{
    /// <summary>
    /// Root objects, one per button slot; element 0 becomes key 1. GetItemPoint refills this list
    /// from the children.
    /// </summary>
    public List<GameObject> mBtnRootGroup;
    public Dictionary<int, SingleMiningBtn> mBtnGroup = new Dictionary<int, SingleMiningBtn>();
    public List<kuangdong> CurrentShowKuangdongDataGroup = new List<kuangdong>();
    /// <summary>
    /// Loads the prefab on every read, so Init reads it once into a local.
    /// </summary>
    private GameObject mSingleMiningBtnPrefab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/SIngleMiningBtn"); } }
    public MiningAreaGroupMgr mParent { get; private set; }

    public void Init(MiningAreaGroupMgr parent)
    {
        mParent = parent;
        var asset = mSingleMiningBtnPrefab;
        for (var i = 0; i < mBtnRootGroup.Count; i++)
        {
            // Keys start at 1, so a showBtnIndex of 0 in Show means no button is opened.
            var index = i + 1;
            var BtnGroupItem = NGUITools.AddChild(mBtnRootGroup[i], asset).GetComponent<SingleMiningBtn>();
            mBtnGroup[index] = BtnGroupItem;
            BtnGroupItem.Init(index, this);
            // Buttons forward drags too, so a swipe that starts on a button still turns the page.
            BtnGroupItem.SetDragCompleteCallBack((dir) => OnDragPanel(dir));
        }
        SetDragCompleteCallBack((dir) => OnDragPanel(dir));
    }

    [ContextMenu("GetItemPoint")]
    private void GetItemPoint()
    {
        // Replaces the list with the direct children in hierarchy order, which sets the slot
        // numbering.
        mBtnRootGroup.Clear();
        foreach (Transform item in this.transform)
        {
            mBtnRootGroup.Add(item.gameObject);
        }
    }

    public void Show(RENNOTIA.MsgData_sRetMineralWarcraft data, MiningAreaLevel areaLevel, int showBtnIndex = 0)
    {
        //显示按钮
        var cvs = CsvMgr.Instance.loadFile("kuangdong");
        // Cleared each call so rows from the previous page do not stay.
        CurrentShowKuangdongDataGroup.Clear();
        for (int i = 0; i < cvs.mList.Count; i++)
        {
            //过滤掉不是自己需要显示的一页或者属性
            var kdData = cvs.mList[i] as kuangdong;
            if (kdData.Type == (int)areaLevel && kdData.Page == data.nPage)
            {
                CurrentShowKuangdongDataGroup.Add(kdData);
            }
        }
        foreach (var child in mBtnGroup.Values)
        {
            //根据服务器数据显示
            var kdData = CurrentShowKuangdongDataGroup.FirstOrDefault(C => C.seatID == child.PosIndex);
            // With no config row for the seat, kdData is null and no item matches, so the default
            // branch runs.
            var currData = data.items.FirstOrDefault(C => kdData != null && C.index == kdData.Id);
            if (currData != null)
            {
                var kuangdongData = CsvLoader.GetRecordkuangdong((int)currData.index);
                child.OnUpdateData(currData, kuangdongData);
            }
            else
            {
                //如果有的话，以默认状态显示
                var currKuangdongData = CurrentShowKuangdongDataGroup.FirstOrDefault(C => C.Page == data.nPage && C.seatID == child.PosIndex);
                child.OnUpdateData(null, currKuangdongData);
            }
        }

        if (showBtnIndex != 0)
        {
            // showBtnIndex must be a key in mBtnGroup (1..root count), or the lookup throws.
            mBtnGroup[showBtnIndex].OnBtnClick(null);
        }
    }

    private void OnDragPanel(Vector2 dir)
    {
        // Example: a 200 px drag on a 1280 px screen is 0.156 and turns the page; 100 px is 0.078
        // and is ignored. A rightward drag (positive x) goes to the left handler.
        var percent = Mathf.Abs(dir.x) / Screen.width;
        if (percent > 0.1f)
        {
            if (dir.x > 0)
            {
                mParent.OnLefgBtnClick(null);
            }
            else
            {
                mParent.OnRightBtnClick(null);
            }

        }
    }
}
