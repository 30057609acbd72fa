/*
 * Drives a compose panel. The material slots in mHechengMertrils hold selected bag item indices,
 * and mCurrHechengItem shows the item the server reports as produced. Clicking a material slot
 * opens BSCompoundSelectPanel and remembers the slot, so the index the panel returns through
 * OnBingShuClick lands in that slot. Auto-add fills every slot from a single quality tier, and the
 * compose button sends the filled indices to the server. An index of 0 means empty, and
 * ShowEmptyIcon hides the icons of empty slots. OnEnable clears all slots and subscribes to the
 * compose-result event, which OnDisable unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class BingshuCompound : MonoBehaviour
{
    /// <summary>
    /// Result slot. Its index is set to 1 when a compose result is shown and to 0 when cleared.
    /// </summary>
    public BSItemInfo mCurrHechengItem = null;
    /// <summary>
    /// Material slots. Each index is a bag item index, with 0 meaning empty.
    /// </summary>
    public BSCompoundPartItem[] mHechengMertrils;
    /// <summary>
    /// The slot last clicked, which receives the next pick from the selection panel.
    /// </summary>
    public BSCompoundPartItem mSelectCompoundItem;
    public UISprite mAutoaddBtn = null;
    public UISprite mhechengBtn = null;

	void Awake()
	{
		// Click handlers are bound once here; null slots and null buttons are skipped.
		for (int i = 0; i < mHechengMertrils.Length; ++i)
		{
            if (mHechengMertrils[i] != null)
            {
                UIEventListener.Get(mHechengMertrils[i].gameObject).onClick = OnMertailClick;
            }
		}

        if(mCurrHechengItem != null )
        {
            UIEventListener.Get(mCurrHechengItem.gameObject).onClick = OnHechengItemclick;
        }
        
        if(mAutoaddBtn != null)
        {
            UIEventListener.Get(mAutoaddBtn.gameObject).onClick = OnAutoaddBtn;
        }
        if(mhechengBtn != null)
        {
            UIEventListener.Get(mhechengBtn.gameObject).onClick = OnhechengBtn;
        }
       
        ShowEmptyIcon();
	}

    public List<ulong> GetCurrSelectIcon()
    {
        // Collects the indices of filled slots in slot order and leaves out empty ones.
        List<ulong> mRresult = new List<ulong>();
        for (int i = 0; i < mHechengMertrils.Length; ++i)
        {
            if(mHechengMertrils[i].index != 0)
            {
                mRresult.Add(mHechengMertrils[i].index);
            }
        }
        return mRresult;
    }

    public void OnBingShuClick(ulong index)
    {
        // Relies on OnMertailClick having stored the target slot first.
        mSelectCompoundItem.SetItem(index);
        ShowEmptyIcon();
    }

	// Use this for initialization
	void Start () {
	}

    public void ShowEmptyIcon()
    {
        for (int i = 0; i < mHechengMertrils.Length; ++i)
        {
            if (mHechengMertrils[i] == null)
            {
                continue;
            }
            CommonTools.SetRenderActive(mHechengMertrils[i].mQuality.transform, mHechengMertrils[i].index != 0);
            CommonTools.SetRenderActive(mHechengMertrils[i].mIcon.transform, mHechengMertrils[i].index != 0);
        }

        if(mCurrHechengItem != null)
        {
            CommonTools.SetRenderActive(mCurrHechengItem.mQuality.transform, mCurrHechengItem.index != 0);
            CommonTools.SetRenderActive(mCurrHechengItem.mIcon.transform,    mCurrHechengItem.index != 0);
            CommonTools.SetRenderActive(mCurrHechengItem.mName.transform,    mCurrHechengItem.index != 0);
            
        }
        
    }

    void OnEnable()
    {
        // Every enable starts from an empty panel, discarding any earlier selection or result.
        for(int i = 0; i < mHechengMertrils.Length; ++i)
        {
            if (mHechengMertrils[i] != null)
            {
                mHechengMertrils[i].index = 0;
            }
        }
        if( mCurrHechengItem != null )
        {
            mCurrHechengItem.index = 0;
        }
        
        ShowEmptyIcon();
        // The result listener is active only while the panel is enabled.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_COMPOSEITEM, OnEventEquipComposeItem);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_COMPOSEITEM, OnEventEquipComposeItem);
    }


    public void OnEventEquipComposeItem(GameEvent ge, EventParameter paramter)
    {
        // An event without a message payload is ignored.
        if (paramter == null)
        {
            return;
        }
        if (paramter.msgParameter == null)
        {
            return;
        }

        MsgData_sEquipCompose stItemCompose = paramter.msgParameter as MsgData_sEquipCompose;

        List<MsgData_sAwardItem> extAwardItem = new List<MsgData_sAwardItem>();
        // The gain tip lists exactly one of the produced item.
        MsgData_sAwardItem itemTemp = new MsgData_sAwardItem();
        itemTemp.itemid = stItemCompose.itemid;
        itemTemp.itemcnt = 1;
        extAwardItem.Add(itemTemp);

        // The materials are consumed, so all slots are emptied.
        for (int i = 0; i < mHechengMertrils.Length; ++i)
        {
            mHechengMertrils[i].index = 0;
        }

        ItemDataInfo ditemInfo = BagMgr.GetItemFromItemDescConfig(stItemCompose.itemid);
        if (ditemInfo != null)
        {
            mCurrHechengItem.SetItem(ditemInfo);
            // The result has no bag index here, so 1 serves only as a non-zero marker that makes
            // ShowEmptyIcon show it.
            mCurrHechengItem.index = 1;
        }
        GetItemTips.SetTipsItem(extAwardItem, "获得物品");
        ShowEmptyIcon();

    }


    public void OnMertailClick(GameObject obj)
    {
        // The dialog gets this panel and the pick callback. The clicked slot is stored before any
        // pick can come back.
        BSCompoundSelectPanel compoundSelectPanel = MainPanelMgr.Instance.ShowDialog("BSCompoundSelectPanel", true, 0) as BSCompoundSelectPanel;
        compoundSelectPanel.mFunItemClick = OnBingShuClick;
        compoundSelectPanel.mBingshuCompoundPanel = this;
        mSelectCompoundItem = obj.GetComponent<BSCompoundPartItem>();
    }

    public void OnHechengItemclick(GameObject obj)
    {
        // Clicking the result clears and hides it.
        mCurrHechengItem.index = 0;
        ShowEmptyIcon();
    }
    public void OnAutoaddBtn(GameObject obj)
    {
        List<ItemDataInfo> itemDataList = BSCompoundSelectPanel.GeChanageBingshu();
        List<ItemDataInfo> ComPosition = null;
        // Tries quality 4 first, then 5. A tier is used only if it has at least as many items as
        // there are slots. With 5 slots, 3 quality-4 items and 6 quality-5 items, the first five
        // quality-5 items are used.
        for (int QualityClick = 4; QualityClick <= 5; ++QualityClick)
        {
            ComPosition = new List<ItemDataInfo>();
            for (int i = 0; i < itemDataList.Count; ++i)
            {
                // Collection stops once every slot has an item.
                if (ComPosition.Count >= mHechengMertrils.Length)
                {
                    break;
                }
                if (itemDataList[i].ItemQuality == QualityClick)
                {
                    ComPosition.Add(itemDataList[i]);
                }
            }
            if (ComPosition.Count < mHechengMertrils.Length)
            {
                // Reset to null so that, if neither tier fills the slots, the check below reports
                // a shortage.
                ComPosition = null;
                continue;
            }
            else
            {
                break;
            }
        }
        if (ComPosition == null)
        {
            Tips.SetTipsText("宝物不足!");
            return;

        }
        for (int i = 0; i < mHechengMertrils.Length; ++i)
        {
            if(mHechengMertrils[i] != null)
            {
                // Slot i takes ComPosition[i], and its icons are shown directly rather than
                // through ShowEmptyIcon.
                mHechengMertrils[i].SetItem(ComPosition[i].Index);
                CommonTools.SetRenderActive(mHechengMertrils[i].mQuality.transform, true);
                CommonTools.SetRenderActive(mHechengMertrils[i].mIcon.transform, true);
            }
   
        }
    }
    public void OnhechengBtn(GameObject obj)
    {
        List<ulong> indexArray = new List<ulong>();
        for (int i = 0; i < mHechengMertrils.Length; ++i)
        {
            if (mHechengMertrils[i].index != 0)
            {
                indexArray.Add(mHechengMertrils[i].index);
            }
        }
        // At least five filled slots are required before the request is sent.
        if (indexArray.Count < 5)
        {
            RENNOTIA.Tips.SetTipsText("请选择合成宝物");
            return;
        }
        RENNOTIA.NetLogicGame.Instance.sendItemCompose(indexArray.ToArray());

    }



}
