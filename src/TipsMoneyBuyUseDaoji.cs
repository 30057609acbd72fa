/*
 * Panel for using one bag item. setItemid fills in the item's icon, name, description and
 * remaining count, and OnOk sends a request to use one unit. The GE_MSG_BAG_USEITEM reply,
 * received only while the panel is enabled, refreshes the count and shows a tip. bCanClick limits
 * OnOk to one request per 0.2 seconds.
 */
using UnityEngine;
using RENNOTIA;

public class TipsMoneyBuyUseDaoji : BaseUITransformShow
{
    public UISprite mQuality;
    public UISprite mIcon;
    public UILabel mName;
    public UILabel mDesc;


    public UILabel mTextWindows;
    public int mItemid;
    public int mShowItemid;

    public GameObject CancelBtn;

    /// <summary>
    /// Only CancelBtn is bound; the other two delegates are not used by this panel.
    /// </summary>
    public void SetBtnClickCallBack(UIEventListener.VoidDelegate okBtnCallBack, UIEventListener.VoidDelegate ok5BtnCallBack, UIEventListener.VoidDelegate cancelCallBack)
    {
        UIEventListener.Get(CancelBtn).onClick = cancelCallBack;
    }

    private bool bCanClick = true;
    void OnEnable()
    {
        // Reset on enable and on disable, so the panel opens clickable even if it closed during
        // the 0.2 second lock.
        bCanClick = true;

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
    }

    void OnDisable()
    {
        bCanClick = true;

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
    }

    public void onEventUseItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sUseItemResult data = (MsgData_sUseItemResult)paramter.msgParameter as MsgData_sUseItemResult;

        // A failed result shows a tip and leaves the count label as it was.
        if (data.result != 0)
        {
            //使用物品失败
            Tips.SetTipsText("使用物品失败", "onEventUseItem");
            return;
        }

        // The count shown is for mItemid, whatever item the reply refers to.
        mTextWindows.text = string.Format("[aeccff]包裹中剩余[00cd12]{0}[-]个", BagMgr.Instance.GetItemCountByItemID(mItemid));

        //升级密件背包不给提示
        if (data.items.Count == 0)
        {
            int ntili = ClientSetting.Instance.GetIntValue("tiliItemid");
            int njinli = ClientSetting.Instance.GetIntValue("jinliItemid");
            if (data.id == ntili)
            {
                Tips.SetTipsText("体力 +10", "tiliItemid");
            }
            else if (data.id == njinli)
            {
                Tips.SetTipsText("精力 +10", "tiliItemid");
            }
        }


    }

    public void setItemid(int itemid)
    {
        mItemid = itemid;

        ItemDataInfo info = BagMgr.GetItemFromItemDescConfig(itemid);
        if (info != null)
        {
            mQuality.spriteName = info.ItemQuality.ToString();
            ItemCommonFunc.SetIconBySplitName(ref mIcon, info.ItemIcon);
            mName.text = ItemCommonFunc.GetItemColorString(info.Category, info.ItemQuality) + info.ItemName;
            mDesc.text = info.Description;
        }

        mTextWindows.text = string.Format("[aeccff]包裹中剩余[00cd12]{0}[-]个", BagMgr.Instance.GetItemCountByItemID(mItemid));
    }

    void ResetClick()
    {
        bCanClick = true;
    }

    public void OnOk()
    {
        if (!bCanClick)
            return;

        // With none left, only a tip is shown and the click lock is not taken.
        if (BagMgr.Instance.GetItemCountByItemID(mItemid) == 0)
        {
            //道具已使用完!
            Tips.SetTipsText("道具已使用完!", "onok");
            return;
        }

        // Locks further clicks for 0.2 seconds, after which ResetClick releases them.
        bCanClick = false;
        Invoke("ResetClick", 0.2f);

        ItemDataInfo iteminfo = BagMgr.Instance.GetItemByItemID(mItemid);

        // Sends the item's bag slot index with a count of 1; if the item is not found, no request
        // goes out.
        if (iteminfo != null)
            NetLogicGame.Instance.sendUseItem(iteminfo.Index, 1);
    }
}
