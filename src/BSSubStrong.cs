/*
 * Drives the strengthening tab for the item at BSDataMgr.mOperatorIndex. The button handlers check
 * the table, level, gold and material limits, send a strengthen request and lock input. The reply
 * handler then applies the new level, reports analytics and plays an effect. The fields bUp and
 * costGold carry state from the click to the reply, so they only match a reply if its request was
 * sent from this panel. bCanClick is a lock, not a permission: while it is true, clicks are
 * ignored until ResetClick runs from the 1.5 second timer, a property event, OnEnable or
 * OnDisable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENNOTIA;
using UnityEngine;

public class BSSubStrong : BaseBsSubPanel
{
    public BSItemInfo mItemInfo;
    public BSMetrialItem mMetrialItem;

    //attribute
    public UILabel mNextAttr;
    public GameObject mEffect;
    public UILabel mCoinValue;
    /// <summary>
    /// Set when a request goes out; OnBingshuStrong uses it to decide whether to queue the power
    /// tip, then clears it.
    /// </summary>
    bool bUp;
    /// <summary>
    /// True blocks both strengthen buttons; it stays set until ResetClick runs.
    /// </summary>
    public bool bCanClick = false;
    /// <summary>
    /// Makes the same checks as OnStrongBtn, but gathers costs in a loop, and the request passes 5
    /// where OnStrongBtn passes 1.
    /// </summary>
    public void OnStrong5Btn()
    {
       
        if (bCanClick)
        {
            return;
        }
       
        ItemDataInfo equipItem = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (equipItem == null)
        {
            LogMgr.LogError("兵书error mOperatorIndex : " + BSDataMgr.mOperatorIndex);
            return;
        }

        BingshuUpDataInfo upList = BingshuUpMgr.Instance.GetUpDataInfo(equipItem);
        if (upList == null)
        {
            LogMgr.LogError("兵书品质 " + equipItem.ItemQuality);
            return;
        }

        // Table rows are keyed by the target level, so a book at level N reads row N+1; with 30
        // rows, a book at level 30 is already at the top.
        if (equipItem.ItemEquipAttr.mLevel >= upList.mEquipDataInfo.Count)
        {
            Tips.SetTipsText("强化到顶级了", "OnStrongBtn");
            return;
        }
        // The book level may not reach the main role's level: with role level 20, a book at level
        // 20 is refused.
        if (equipItem.ItemEquipAttr.mLevel >= MainRole.Instance.level)
        {
            Tips.SetTipsText("宝物等级不能超过当前主公等级", "OnStrongBtn");
            return;
        }
        // Reset before summing so an earlier click's cost does not carry into the analytics logged
        // on the reply.
        costGold = 0;

        // The loop runs from the current level up to but not including level+1, so it makes
        // exactly one pass, with i equal to the current level.
        for (int i = equipItem.ItemEquipAttr.mLevel; i < equipItem.ItemEquipAttr.mLevel + 1; i++)
        {
            if (i >= upList.mEquipDataInfo.Count)
            {
                return;
            }
            Configs.BingshuUp tableBase;
            upList.mEquipDataInfo.TryGetValue(i + 1, out tableBase);
            if (tableBase == null)//达到顶级
            {
                LogMgr.UnityLog("兵书等级 " + i);
                return;
            }
            // Gold is only checked on the pass for the current level; a shortfall opens the money
            // source window and shows a tip.
            if (i == equipItem.ItemEquipAttr.mLevel)
            {
                if (tableBase.gold > MainRole.Instance.money)
                {
                    sourceWindow.ShowSourceItem((int)ITEM_TYPE.ITEMTYPE_MONEY);
                    Tips.SetTipsText("金币不足", "OnStrongBtn");
                    return;
                }
            }
            ItemDataInfo itemDesc = BagMgr.GetItemFromItemDescConfig(tableBase.itemid);
            if (itemDesc == null)
            {
                LogMgr.UnityLog("请检查兵书强化表 itemid : " + tableBase.itemid);
                return;
            }
            int nHadCount = BagMgr.Instance.GetItemCountByItemID(tableBase.itemid);
            if (tableBase.itemcnt > nHadCount)
            {
                // The material's source window opens only for the current level's row; either way
                // the click ends without sending.
                if (i == equipItem.ItemEquipAttr.mLevel)
                {
                    sourceWindow.ShowSourceItem(tableBase.itemid);
                }

                return;
            }
            if (i >= MainRole.Instance.level)
            {
                return;
            }
            // Marks that a request is about to be sent, which later enables the power tip in the
            // reply handler.
            bUp = true;

            // Adds the row's gold so the reply handler can log the amount spent.
            costGold = costGold + tableBase.gold;
        }
        // The role id is cast to byte for the request; the last argument is 5 here and 1 in
        // OnStrongBtn.
        NetLogicGame.Instance.sendPetBingshuStrength((byte)equipItem.ItemEquipAttr.mRoleID, equipItem.Index, 5);
        // Signals that a server call has started; the reply and property handlers raise the
        // matching success event.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        // Locks both buttons; the 1.5 second Invoke unlocks them if no property event does so
        // first.
        bCanClick = true;
        this.Invoke("ResetClick", 1.5f);
    }

    public void OnStrongBtn()
    {
        
        if (bCanClick)
        {
            return;
        }

        ItemDataInfo equipItem = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (equipItem == null)
        {
            LogMgr.LogError("兵书error mOperatorIndex : " + BSDataMgr.mOperatorIndex);
            return;
        }

        BingshuUpDataInfo upList = BingshuUpMgr.Instance.GetUpDataInfo(equipItem);
        if (upList == null)
        {
            LogMgr.LogError("兵书品质 " + equipItem.ItemQuality);
            return;
        }

        if (equipItem.ItemEquipAttr.mLevel >= upList.mEquipDataInfo.Count)
        {
            Tips.SetTipsText("强化到顶级了", "OnStrongBtn");
            return;
        }
        if (equipItem.ItemEquipAttr.mLevel >= MainRole.Instance.level)
        {
            Tips.SetTipsText("宝物等级不能超过当前主公等级", "OnStrongBtn");
            return;
        }
        Configs.BingshuUp tableBase;
        // Row mLevel+1 holds the cost of moving to the next level; a missing row is logged and the
        // click is abandoned.
        upList.mEquipDataInfo.TryGetValue(equipItem.ItemEquipAttr.mLevel + 1, out tableBase);
        if (tableBase == null)
        {
            LogMgr.LogError("宝物等级 " + equipItem.ItemEquipAttr.mLevel);
            return;
        }
        ItemDataInfo itemDesc = BagMgr.GetItemFromItemDescConfig(tableBase.itemid);
        if (itemDesc == null)
        {
            LogMgr.LogError("请检查兵书强化表 itemid : " + tableBase.itemid);
            return;
        }

        // Unlike the five-step handler, a gold shortfall here opens the source window without a
        // tip.
        if (tableBase.gold > MainRole.Instance.money)
        {
            sourceWindow.ShowSourceItem((int)ITEM_TYPE.ITEMTYPE_MONEY);
            return;
        }
        int count = BagMgr.Instance.GetItemCountByItemID(tableBase.itemid);            
        if (tableBase.itemcnt > count)
        {
            sourceWindow.ShowSourceItem(tableBase.itemid);
            return;
        }
        // Stored for the analytics call in OnBingshuStrong, which runs when the server replies.
        costGold = tableBase.gold;
        bUp = true;
        NetLogicGame.Instance.sendPetBingshuStrength((byte)equipItem.ItemEquipAttr.mRoleID, equipItem.Index, 1);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        bCanClick = true;
        this.Invoke("ResetClick", 1.5f);
    }
    /// <summary>
    /// Cancels any pending timed call first, so a stale timer cannot unlock a later request early.
    /// </summary>
    public void ResetClick()
    {
        this.CancelInvoke("ResetClick");
        bCanClick = false;
    }
    /// <summary>
    /// Listeners are added on enable and removed on disable, so replies only reach the panel while
    /// it is shown; the lock is also cleared here.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_STRONG, OnBingshuStrong);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMoneyChange);
        ShowInfo();
        ResetClick();
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_STRONG, OnBingshuStrong);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMoneyChange);
        ResetClick();
    }
    /// <summary>
    /// Handles the server's strengthen reply; a result of 0 takes the success path, while the
    /// effect and ShowInfo run whatever the result.
    /// </summary>
    void OnBingshuStrong(GameEvent ge, EventParameter parameter)
    {
        MsgData_sPetBingshuStrength msgData = parameter.msgParameter as MsgData_sPetBingshuStrength;
        float power1 = 0;
        float power2 = 0;
        string str = string.Empty;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        if (msgData.result == 0)
        {
            ItemDataInfo equipItem = BagMgr.Instance.GetItemByIndex(msgData.itemguid);
            if (equipItem != null)
            {
                // The copy is taken before the level is overwritten so the attribute string can
                // compare old and new values.
                ItemDataInfo old = BagMgr.copyTo(equipItem);
                CoreEntry.gAudioMgr.PlayUISound(100053, null);
                equipItem.ItemEquipAttr.mLevel = msgData.newstrength;

                str = ItemCommonFunc.MakeBingshuStrongAttrString(equipItem, old, "[ffa919]", "[00cd12]");
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["actorId"] = MainRole.Instance.actorid.ToString();
                int nCurID = BSDataMgr.Instance.CurCardItemID;
                PlayerAttr cardData = CardMgr.Instance.getCardByUID(msgData.petuid);
                if (cardData != null)
                {
                    // PowerCount is read before and after onEquipDataChange so the two values
                    // bracket that call for the power tip.
                    power1 = cardData.PowerCount;
                    CardMgr.Instance.onEquipDataChange(msgData.petuid);
                    power2 = cardData.PowerCount;
                    _params["卡牌名"] = cardData.CardRecord.name;
                }
                _params["宝物id"] = equipItem.ItemID.ToString();
                _params["等级"] = equipItem.ItemEquipAttr.mLevel.ToString();
                _params["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent(DataEvent.DE_PET_BINGSHU_UP, _params);
                // Logs costGold from the click that sent this request, with the money at reply
                // time as the balance.
                DataAnalyser.instance.Coin_Use("宝物升级",DataEvent.DE_GOLD,costGold,MainRole.Instance.money);
            }
            else
            {
                LogMgr.LogError("宝物强化失败!");
            }
        }
        // str can only be non-empty after a successful reply with the item found, and the dialog
        // only opens while BSMainPanel is the current panel.
        if (!string.Empty.Equals(str))
        {
            if (MainPanelMgr.Instance.CurPanelName.Equals("BSMainPanel"))
            {
                NoBGTips dialog = MainPanelMgr.Instance.ShowDialog("NoBGTips",true,0) as NoBGTips;
                dialog.m_Label.text = str;
            }
        }
        // The effect is spawned on every reply and removed by DestorySelfPwer's HideEffect after 3
        // seconds.
        GameObject package = ((GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource("Effect/ui/baowu/uf_baowushenji")));
        SetRanderQueue effectRander = package.AddComponent<SetRanderQueue>();
        DestorySelfPwer _DestroyEffect = package.AddComponent<DestorySelfPwer>();
        _DestroyEffect.Invoke("HideEffect", 3f);
        
        // The power change tip is queued only if this panel sent a request; bUp is cleared so the
        // next reply needs a new click.
        if (bUp)
        {
            _DestroyEffect.fromValue = Mathf.RoundToInt(power1);
            _DestroyEffect.toValue = Mathf.RoundToInt(power2);
            _DestroyEffect.Invoke("DelayTipsPower", 0.5f);
            bUp = false;
        }
        effectRander.renderQueue = 31060;
        package.transform.parent = transform.FindChild("backgroundcricle").transform;
        package.SetActive(true);
        package.transform.localScale = new Vector3(1, 1, 1);
        package.transform.localPosition = new Vector3(1, 1, 1);
        ShowInfo();
    }

    /// <summary>
    /// Any main role property event ends the connecting state, redraws the panel and unlocks the
    /// buttons, and this can happen before the strengthen reply arrives.
    /// </summary>
    void onEventMoneyChange(GameEvent ge, EventParameter paramter)
    {

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

        ShowInfo();
        ResetClick();
    }
    /// <summary>
    /// Redraws the current and next level text plus the next row's material and gold; counts turn
    /// green only when the bag or purse holds enough.
    /// </summary>
    public void ShowInfo()
    {
        ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (itemInfo != null)
        {
            mItemInfo.SetItem(itemInfo);
            // Falls back to 100 as the cap when no table is found for the book.
            int nMaxLeve = 100;
            BingshuUpDataInfo upList = BingshuUpMgr.Instance.GetUpDataInfo(itemInfo);
            if (upList != null)
            {
                nMaxLeve = upList.mEquipDataInfo.Count;
            }
            // Works on a copy with level+1, so the bag item is left unchanged while the next
            // level's text is built.
            ItemDataInfo nextItem = BagMgr.copyTo(itemInfo);
            nextItem.ItemEquipAttr.mLevel += 1;
            BingshuUpDataInfo nextList = BingshuUpMgr.Instance.GetUpDataInfo(nextItem);
            // Shows max level when the next level exceeds the table row count; for example, with
            // 30 rows, next level 31 counts as maxed.
            if (nextList == null || nextItem.ItemEquipAttr.mLevel > nMaxLeve)
            {
                mNextAttr.text = "[52a5da]已满级";
            }
            else if (nextItem.ItemEquipAttr.mLevel > MainRole.Instance.level)
            {
                mNextAttr.text = string.Format("下一等级 {0}/{1}\n       {2}", nextItem.ItemEquipAttr.mLevel, MainRole.Instance.level,
                    ItemCommonFunc.MakeBingshuStrongAttrString(nextItem, string.Empty, string.Empty));
            }
            else
            {
                mNextAttr.text = string.Format("下一等级 {0}/{1}\n       {2}", nextItem.ItemEquipAttr.mLevel, MainRole.Instance.level, 
                    ItemCommonFunc.MakeBingshuStrongAttrString(nextItem, string.Empty, string.Empty));
            }
             
            // Both level lines show the book level over the main role level, which is the cap the
            // buttons enforce.
            mItemInfo.mAttribute.text = string.Format("当前等级 {0}/{1}\n       {2}", itemInfo.ItemEquipAttr.mLevel,MainRole.Instance.level,
                ItemCommonFunc.MakeBingshuStrongAttrString(itemInfo, string.Empty, string.Empty));

            if (upList != null)
            {
                Configs.BingshuUp next;
                // Same row key as the buttons: mLevel+1 is the row for the next upgrade.
                upList.mEquipDataInfo.TryGetValue(itemInfo.ItemEquipAttr.mLevel + 1, out next);
                if (next != null)
                {
                    ItemDataInfo itemDesc = BagMgr.GetItemFromItemDescConfig(next.itemid);
                    if (itemDesc != null)
                    {
                        mMetrialItem.gameObject.SetActive(true);
                        int _count = BagMgr.Instance.GetItemCountByItemID(next.itemid);
                        mMetrialItem.SetItem(itemDesc);
                        mMetrialItem.mNumber.text = _count + "/" + next.itemcnt;
                        mMetrialItem.mNumber.color = Color.red;
                        if (next.itemcnt <= _count)
                        {
                            mMetrialItem.mNumber.color = Color.green;
                        }


                        mCoinValue.text = next.gold.ToString();
                        mCoinValue.color = Color.red;
                        if (next.gold <= MainRole.Instance.money)
                        {
                            mCoinValue.color = Color.green;
                        }
                    }
                    else
                    {
                        LogMgr.LogError("请检查宝物强化表 itemid : " + next.itemid);
                    }
                }
                else
                {
                    // With no next row there is nothing to pay, so the material slot is hidden.
                    mMetrialItem.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Gold cost of the last request sent, summed from its table rows; it is read only by the
    /// analytics call in OnBingshuStrong.
    /// </summary>
    int costGold;
}
