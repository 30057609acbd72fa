/*
 * Lists the bag's wings in a scrolling dialog and equips the chosen one on the current card.
 * TweenShow, passed as the callback to StartTweenScaleShow, sorts the wings and fills reusable
 * rows kept in mItemList. Picking a row sends one or two equip-change requests, raises
 * connect-start and closes through the hide tween. Its callback, TweenHide, parks the rows and
 * hides the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Extension;

public class WingSelectPanel : PanelBase
{
    public GameObject m_BG;
    public UIPanel mScrollView;
    public GameObject mGridTran;
    /// <summary>
    /// Row components created so far; they are reused across openings, and new rows are added only
    /// when there are more wings than rows.
    /// </summary>
    List<WSPItem> mItemList = new List<WSPItem>();


    /// <summary>
    /// Row prefab, fetched through CommonTools.LoadResouce on each access.
    /// </summary>
    GameObject ItemGameObject
    {
        get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Wing/WSPItem"); }
    }

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        mScrollView.ResetPanel(UIScrollView.Movement.Vertical);
        StartTweenScaleShow(m_BG, TweenShow);
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
    }

    void TweenShow(GameObject obj)
    {
        List<RENNOTIA.ItemDataInfo> items = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_WING);
        //排序规则：未穿戴优先，等级排序（大到小）
        items.Sort(delegate (RENNOTIA.ItemDataInfo a, RENNOTIA.ItemDataInfo b)
        {
            if (a.ItemEquipAttr.mRoleID == 0 && b.ItemEquipAttr.mRoleID != 0)
            {
                return -1;
            }
            else if (a.ItemEquipAttr.mRoleID != 0 && b.ItemEquipAttr.mRoleID == 0)
            {
                return 1;
            }
            else
            {
                return b.ItemEquipAttr.mLevel.CompareTo(a.ItemEquipAttr.mLevel);
            }
        });
        int i;
        GameObject mChild;
        WSPItem mItem;
        for (i = 0; i < items.Count; i++)
        {
            if (i < mItemList.Count)
            {
                mChild = mItemList[i].gameObject;
                mItem = mItemList[i];
            }
            else
            {
                mChild = NGUITools.AddChild(mGridTran, ItemGameObject);
                mItem = mChild.GetComponent<WSPItem>();
                mItemList.Add(mItem);
            }
            // Rows stack 130 units apart going down, e.g. the third row sits at y = -260.
            mChild.transform.localPosition = new Vector3(0, -130 * i, 0);
            mItem.UpdateData(items[i], OnClickAddbtn);
        }
    }

    void TweenHide(GameObject obj)
    {
        for (int i = 0; i < mItemList.Count; i++)
        {
            // Rows are moved to z -10000 before the dialog is hidden.
            mItemList[i].transform.localPosition = new Vector3(0, 0, -10000);
        }
        MainPanelMgr.Instance.HideDialog(typeof(WingSelectPanel).Name, true);
    }

    /// <summary>
    /// A wing already worn (mRoleID nonzero) is first removed from that role's slot 14. It is then
    /// equipped into the current card's slot 14, replacing whatever that slot holds. Both requests
    /// are sent before connect-start is raised.
    /// </summary>
    public void OnClickAddbtn(RENNOTIA.ItemDataInfo item)
    {
        RENNOTIA.PlayerAttr mRole = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);

        if (item.ItemEquipAttr.mRoleID != 0)
        {
            RENNOTIA.MsgData_petEquipChangeUnit[] mChange = new RENNOTIA.MsgData_petEquipChangeUnit[1];
            mChange[0] = new RENNOTIA.MsgData_petEquipChangeUnit();
            mChange[0].petuid = (byte)item.ItemEquipAttr.mRoleID;
            mChange[0].equipindex = 14;
            mChange[0].olditemguid = item.Index;
            mChange[0].newitemguid = 0;
            RENNOTIA.NetLogicGame.Instance.sendPetEquipChange(mChange);
        }

        RENNOTIA.MsgData_petEquipChangeUnit[] mChanges = new RENNOTIA.MsgData_petEquipChangeUnit[1];
        mChanges[0] = new RENNOTIA.MsgData_petEquipChangeUnit();
        mChanges[0].petuid = (byte)mRole.ServerID;
        mChanges[0].equipindex = 14;
        mChanges[0].olditemguid = mRole.EquipArray[14];
        mChanges[0].newitemguid = item.Index;
        RENNOTIA.NetLogicGame.Instance.sendPetEquipChange(mChanges);

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);

        OnClickExit();
    }

    /// <summary>
    /// Finds the chip row the same way as WingPanel.UpdateNone and opens that chip's source window.
    /// </summary>
    public void OnClickMoreBtn()
    {
        Configs.GlobalConfigure mGlobalConfigure = CsvMgr.GetGlobalConfig();
        if (mGlobalConfigure != null)
        {
            CsvTable mCsvTable = CsvMgr.Instance.getTable("FunctionItemConfig");
            Configs.FunctionItemConfig mFun = null;
            for (int i = 0; i < mCsvTable.mList.Count; i++)
            {
                mFun = mCsvTable.mList[i] as Configs.FunctionItemConfig;
                if (mFun.opType == 1 && mFun.param[1] == mGlobalConfigure.wingdrop)
                {
                    break;
                }
            }
            if (mFun != null)
            {
                RENNOTIA.sourceWindow.ShowSourceItem(mFun.itemId);
            }
        }

    }

    public void OnClickExit()
    {
        StartTweenScaleHide(m_BG, TweenHide);
    }
}
