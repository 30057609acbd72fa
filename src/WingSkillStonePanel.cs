/*
 * Lists the wing stones in the bag that can go into the slot chosen on the wing skill screen, and
 * equips the one the player picks. The target wing and slot arrive through the static mWingGuid
 * and mWingIndex, which WingSkillPanel sets before opening this dialog. If the picked stone is
 * already held by another wing, it is first removed there and the equip is sent only when the next
 * wing skill update event arrives; otherwise the equip is sent at once and the dialog closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Configs;
using Extension;
using RENNOTIA;

public class WingSkillStonePanel : PanelBase
{
    public GameObject m_BG;
    public UIPanel mScrollView;
    public GameObject mGridTran;

    private GameObject ItemGameObject
    {
        get
        {
            return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Wing/WSSPItem");
        }
    }

    public static UInt64 mWingGuid;
    public static int mWingIndex;

    List<WSSPItem> mItemList = new List<WSSPItem>();
    /// <summary>
    /// Set while a removal from another wing is pending. The update handler clears it and then
    /// sends the delayed equip.
    /// </summary>
    bool needWait = false;   // 请求卸下
    ItemDataInfo mItemData = null;

    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
        UIExtension.ResetPanel(mScrollView, UIScrollView.Movement.Vertical);
        // TweenShow is passed as the callback of the scale-in on m_BG, so the list is built from
        // that callback.
        StartTweenScaleShow(m_BG, TweenShow);
    }
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
    }

    private void TweenShow(GameObject obj)
    {
        ItemDataInfo data = BagMgr.Instance.GetItemByIndex(mWingGuid);
        List<sbyte> haveSkillType = new List<sbyte>();
        int i;
        // Collects the SmallCategory of every stone already on the target wing, so stones of the
        // same category can be left out of the list.
        for (i = 0; i < 6; ++i)
        {
            if (data.ItemArray[i] != 0)
            {
                ItemDataInfo item = BagMgr.Instance.GetItemByIndex(data.ItemArray[i]);
                if (item != null)
                {
                    haveSkillType.Add(item.SmallCategory);
                }
            }
        }
        List<ItemDataInfo> list = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_WING_STONE);
        // Puts stones with mRoleID 0 before those with a non-zero mRoleID and treats stones within
        // each group as equal.
        list.Sort((a, b) =>
        {
            if (a.ItemEquipAttr.mRoleID == 0 && b.ItemEquipAttr.mRoleID != 0)
            {
                return -1;
            }
            else if (a.ItemEquipAttr.mRoleID != 0 && b.ItemEquipAttr.mRoleID == 0)
            {
                return 1;
            }
            return 0;
        });
        GameObject obj2;
        WSSPItem item2;
        int dilatation = 0;
        for (i = 0; i < list.Count; ++i)
        {
            // dilatation counts the stones skipped so far, so the rows stay packed. With four
            // stones and the second one skipped, stones 0, 2 and 3 go to rows 0, 1 and 2 at y 0,
            // -130 and -260.
            if (haveSkillType.Contains(list[i].SmallCategory))
            {
                dilatation++;
                continue;
            }

            if (i - dilatation < mItemList.Count)
            {
                obj2 = mItemList[i - dilatation].gameObject;
                item2 = mItemList[i - dilatation];
            }
            else
            {
                obj2 = NGUITools.AddChild(mGridTran, ItemGameObject);
                item2 = obj2.GetComponent<WSSPItem>();
                mItemList.Add(item2);
            }

            obj2.transform.localPosition = new Vector3(0, -130 * (i - dilatation), 0);
            item2.UpdateData(list[i], OnClickAddbtn);

        }
    }
    private void TweenHide(GameObject obj)
    {
        for (int i = 0; i < mItemList.Count; ++i)
        {
            // Parks every row at z -10000. Rows that the next TweenShow does not reuse therefore
            // stay out of view.
            mItemList[i].transform.localPosition = new Vector3(0, 0, -10000);
        }
        MainPanelMgr.Instance.HideDialog("WingSkillStonePanel", true);
    }

    public void OnClickAddbtn(ItemDataInfo item, ItemDataInfo wingData, int index)
    {
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        mItemData = item;
        // A non-null wingData with a non-zero mRoleID sends operation 2 for that wing and the
        // stone's slot, then waits. The equip with operation 1 is sent from the update handler.
        if (wingData != null && wingData.ItemEquipAttr.mRoleID != 0)
        {
            needWait = true;
            NetLogicGame.Instance.sendWingSkillUpdate(2, wingData.Index, (byte)index, mItemData.Index);
            return;
        }
        needWait = false;
        NetLogicGame.Instance.sendWingSkillUpdate(1, mWingGuid, (byte)mWingIndex, mItemData.Index);
        OnClickExit();
    }

    /// <summary>
    /// Does not look at the message: while needWait is set, any wing skill update sends the pending
    /// equip to mWingGuid and mWingIndex, then closes the dialog.
    /// </summary>
    private void GE_MSG_WING_SKILL_UPDATE(GameEvent ge, EventParameter parameter)
    {
        if (needWait)
        {
            needWait = false;
            NetLogicGame.Instance.sendWingSkillUpdate(1, mWingGuid, (byte)mWingIndex, mItemData.Index);
            OnClickExit();
        }
    }

    public void OnClickMoreBtn()
    {
        GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
        if (globalConfig != null)
        {
            sourceWindow.ShowSourceItem(globalConfig.wingskilldrop);
        }
    }
    public void OnClickExit()
    {
        StartTweenScaleHide(m_BG, TweenHide);
    }
}
