/*
 * Dialog for combining fragments into an item. It finds the fragment that produces the target and
 * works out how many items can be combined from the bag count. The player picks a number with
 * buttons and a slider, and the dialog sends a use-item request on the fragment. The use-item
 * result event resets the choice to 1 and refreshes the display.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;

namespace RENNOTIA
{
//碎片合成
public class ChipPanel : PanelBase
{
    public UILabel mTitle;

    public ChipItem mShuipain;
    public ChipItem mHecheng;

    public UISlider mSlider;
    public UILabel mHechengNum;

    public GameObject mMask;

    /// <summary>
    /// Number of items the player has chosen to combine, reset to 1 in OnEnable.
    /// </summary>
    [HideInInspector]
    public int mCurrentCanHechengNumber;
    /// <summary>
    /// Upper bound for the choice: owned fragments divided by fragments per item, rounded down.
    /// </summary>
    [HideInInspector]
    public int mCanHechengNumberMax;

    ulong mItemIndex;
    ItemDataInfo mItemDataInfo;
    //消耗的碎片
    ItemDataInfo mShuipianItemDataInfo;

    /// <summary>
    /// Fragments needed per combined item, taken from param[0] of the fragment's
    /// FunctionItemConfig.
    /// </summary>
    int mShuipainNeeditemCount;


    public static void ShowItem(int itemid)
    {
        ChipPanel wnd = (ChipPanel)MainPanelMgr.Instance.ShowDialog("ChipPanel", true);

        // Items not in the bag fall back to their description config, so the dialog also opens for
        // items the player does not own.
        ItemDataInfo data = BagMgr.Instance.GetItemByItemID(itemid);
        if (data == null)
        {
            data = BagMgr.GetItemFromItemDescConfig(itemid);
        }
        wnd.StartTweenScale();
        wnd.InitWindowByDataInfo(data.Index, data);
    }
    
    public void InitWindowByDataInfo(ulong index, ItemDataInfo info)
    {
        mItemIndex = index;
        mItemDataInfo = info;

        int shuipianId = GetShuipianId(mItemDataInfo.ItemConfig.itemID);
        mShuipianItemDataInfo = BagMgr.Instance.GetItemByItemID(shuipianId);
        if (mShuipianItemDataInfo == null)
        {
            mShuipianItemDataInfo = BagMgr.GetItemFromItemDescConfig(shuipianId);
        }

        //得到配置的材料数量
        Configs.FunctionItemConfig fConfig = Configs.CsvLoader.GetRecordFunctionItemConfig(shuipianId);
        // Without a config, the previous per-item count stays in place.
        if (fConfig != null)
        {
            mShuipainNeeditemCount = fConfig.param[0];
        }


        UpdateShowInfo();
    }

    //可以合成的碎片id
    public static int GetShuipianId(int heChengItemId)
    {
        // Scans every FunctionItemConfig row for opType 1 whose param[1] is the target id. The
        // loop has no break, so the last match wins, and 0 is returned when nothing matches.
        int shuipainId = 0;
        CsvTable csv = CsvMgr.Instance.getTable("FunctionItemConfig");
        List<int> keylist = new List<int>(csv.mIntMap.Keys);
        for (int i = 0; i < keylist.Count; ++i)
        {
            int id = keylist[i];
            Configs.FunctionItemConfig data = Configs.CsvLoader.GetRecordFunctionItemConfig(id);
            if (data.opType == 1 && data.param[1] == heChengItemId)
            {
                shuipainId = data.itemId;
            }
        }
        return shuipainId;
    }

    //更新显示信息
    public void UpdateShowInfo()
    {
        mTitle.text = string.Format("合成{0}", mItemDataInfo.ItemName);

        //最终合成物品
        mHecheng.mName.text = mItemDataInfo.ItemName;
        ItemCommonFunc.setQuartyByItemDataInfo(ref mHecheng.mQuality, mItemDataInfo);
        ItemCommonFunc.SetIconBySplitName(ref mHecheng.mIcon, mItemDataInfo.ItemIcon);
        mHecheng.mItemId = 0;

        // The header and result slot are filled before this check, so they show even when the
        // fragment lookup failed.
        if (mShuipianItemDataInfo == null)
        {
            LogMgr.UnityError(string.Format("请检查合成配表：{0}", mItemDataInfo.ItemConfig.itemID));
            return;
        }

        //当前碎片数量
        int shuipianNum = BagMgr.Instance.GetItemCountByItemID(mShuipianItemDataInfo.ItemConfig.itemID);

        // Integer division means 25 fragments at 10 each give a maximum of 2. A zero per-item
        // count leaves the maximum unchanged.
        if (mShuipainNeeditemCount != 0)
        {
            //最大合成数量
            mCanHechengNumberMax = shuipianNum / mShuipainNeeditemCount;
        }

        //所需碎片
        mShuipain.mName.text = mShuipianItemDataInfo.ItemName;
        // Shows owned versus needed for the chosen count, in red when the bag holds too few.
        mShuipain.mNumber.text = string.Format("{0}/{1}", shuipianNum, mShuipainNeeditemCount * mCurrentCanHechengNumber);
        if (mShuipainNeeditemCount * mCurrentCanHechengNumber > shuipianNum)
        {
            mShuipain.mNumber.color = new Color(1.0f, 0.0f, 0.0f);
        }
        else
        {
            mShuipain.mNumber.color = new Color(1.0f, 1.0f, 1.0f);
        }
        ItemCommonFunc.setQuartyByItemDataInfo(ref mShuipain.mQuality, mShuipianItemDataInfo);
        ItemCommonFunc.SetIconBySplitName(ref mShuipain.mIcon, mShuipianItemDataInfo.ItemIcon);
        mShuipain.mItemId = mShuipianItemDataInfo.ItemConfig.itemID;

        UpdateSlider();
    }
    public void StartTweenScale()
    {
        StartTweenScaleShow(transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }
    void OnWindowShowFinish(GameObject obj)
    {
    }
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    void Awake()
    {
        UIEventListener.Get(mMask).onClick += OnBackgroundBtn;        
    }
    void Start()
    {
        
    }

    void OnEnable()
    {        
        // The use-item listener is attached only while the panel is enabled, and OnDisable removes
        // it.
        mCurrentCanHechengNumber = 1;
        mCanHechengNumberMax = 0;
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, OnEventBagUseItem);
    }
    void OnDisable()
    {        
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, OnEventBagUseItem);
    }
    public void OnEventBagUseItem(GameEvent e, EventParameter paramter)
    {
        MsgData_sUseItemResult msgData = paramter.msgParameter as MsgData_sUseItemResult;
        // A nonzero result means the use failed, and the display is left as it was.
        if (msgData.result != 0)
        {
            Tips.SetTipsText("使用物品失败", "onEventUseItem");
            return;
        }
        for (int i = 0; i < msgData.items.Count; i++)
        {
            // Yuanbao and gold received are reported to DataAnalyser together with the player's
            // new totals.
            if (msgData.items[i].itemid == (int)BagItemType.BagItemType_YuanBao)
            {
                DataAnalyser.instance.Coin_Get("使用物品获得", DataEvent.DE_YUANBAO, msgData.items[i].itemcnt, 0f, MainRole.Instance.yuanbao);
            }
            else if (msgData.items[i].itemid == (int)BagItemType.BagItemType_Money)
            {
                DataAnalyser.instance.Coin_Get("使用物品获得", DataEvent.DE_GOLD, msgData.items[i].itemcnt, 0f, MainRole.Instance.money);
            }
        }
        GetItemTips.SetTipsItem(msgData.items, "获得物品");
        // After a successful use, the choice returns to 1 and the maximum is recomputed from the
        // new bag count.
        mCurrentCanHechengNumber = 1;
        UpdateShowInfo();
    }
    /// <summary>
    /// Mask clicks are wired in Awake and close the panel like the return button, and the hide
    /// tween deactivates the object when it ends.
    /// </summary>
    void OnBackgroundBtn(GameObject obj)
    {
        OnReturnBtn();
    }
    public void OnReturnBtn()
    {
        StartTweenScaleHide(transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }
    public void OnSubBtn()
    {        
        mCurrentCanHechengNumber--;
        if (mCurrentCanHechengNumber < 1)
        {
            mCurrentCanHechengNumber = 1;
        }
        UpdateSlider();
    }
    public void OnAddBtn()
    {
        mCurrentCanHechengNumber++;
        // The count is clamped to the maximum first, then raised to at least 1, so with a maximum
        // of 0 the choice shows 1/0.
        if (mCurrentCanHechengNumber > mCanHechengNumberMax)
        {
            mCurrentCanHechengNumber = mCanHechengNumberMax;
        }
        if (mCurrentCanHechengNumber < 1)
        {
            mCurrentCanHechengNumber = 1;
        }
        UpdateSlider();
    }
    public void OnMaxBtn()
    {
        // This can set the choice to 0 when nothing can be combined, which OnHechengBtn then
        // rejects.
        mCurrentCanHechengNumber = mCanHechengNumberMax;
        UpdateSlider();
    }
    public void OnHechengBtn()
    {
        // A fragment with bag index 0 leads to a refusal with the not-enough-materials tip.
        if (mShuipianItemDataInfo != null && mShuipianItemDataInfo.Index != 0)
        {
            if (mCurrentCanHechengNumber < 1)
            {                
                Tips.SetTipsText("材料不足，合成失败", "OnHechengBtn");
                return;
            }
            //当前碎片数量
            int shuipianNum = BagMgr.Instance.GetItemCountByItemID(mShuipianItemDataInfo.ItemConfig.itemID);
            // The bag is counted again here rather than relying on the cached maximum.
            if (mCurrentCanHechengNumber * mShuipainNeeditemCount > shuipianNum)
            {
                Tips.SetTipsText("材料不足，合成失败", "OnHechengBtn");
                return;
            }
            // The request uses the fragment's bag index and the chosen count, and its result
            // arrives through OnEventBagUseItem.
            NetLogicGame.Instance.sendUseItem(mShuipianItemDataInfo.Index, mCurrentCanHechengNumber);
        }
        else
        {
            Tips.SetTipsText("材料不足，合成失败", "OnHechengBtn");
        }
    }
    public void UpdateSlider()
    {
        mHechengNum.text = string.Format("{0}/{1}", mCurrentCanHechengNumber, mCanHechengNumberMax);
        int denominater = mCanHechengNumberMax;
        // The denominator is floored at 1 to avoid dividing by zero. A choice of 2 of 4 puts the
        // slider at 0.5, and 1 of 0 gives 1.
        if (denominater < 1)
        {
            denominater = 1;
        }
        mSlider.value = mCurrentCanHechengNumber / (float)denominater;
        // Repeats the fragment label update so that it follows every change of the count.
        int shuipianNum = BagMgr.Instance.GetItemCountByItemID(mShuipianItemDataInfo.ItemConfig.itemID);
        mShuipain.mNumber.text = string.Format("{0}/{1}", shuipianNum, mShuipainNeeditemCount * mCurrentCanHechengNumber);
        if (mShuipainNeeditemCount * mCurrentCanHechengNumber > shuipianNum)
        {
            mShuipain.mNumber.color = new Color(1.0f, 0.0f, 0.0f);
        }
        else
        {
            mShuipain.mNumber.color = new Color(1.0f, 1.0f, 1.0f);
        }
    }
}
}
