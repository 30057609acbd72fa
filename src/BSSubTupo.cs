/*
 * Runs the breakthrough tab for the item at BSDataMgr.mOperatorIndex, which raises its star level.
 * ShowInfo shows the attributes before and after, plus the next row's material, same-book copies
 * and gold. OnTupoBtn checks those costs, picks spare copies from the bag and sends the request.
 * OnBingshuTupo applies the new star level from the reply, reports a newly unlocked skill, logs
 * analytics and plays effects. GetCanTuPoItemList decides which bag copies may be consumed, and
 * both the display and the request use it so their counts agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENNOTIA;
using UnityEngine;

public class BSSubTupo : BaseBsSubPanel
{
    public BSItemInfo mItemInfo;
    public BSMetrialItem[] mMetrailItems;

    public UILabel mMoneyValue;
    public UILabel mNextAttribute;
    public UILabel mLabelCompletely;

    /// <summary>
    /// ShowInfo runs before subscribing; property events then keep the gold colour current.
    /// </summary>
    void OnEnable()
    {
        ShowInfo();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_TUPO, OnBingshuTupo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_TUPO, OnBingshuTupo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, OnMainRoleProperty);
    }
    /// <summary>
    /// Handles the server's breakthrough reply; result 0 is success, while the icon effect and
    /// redraw run for any result.
    /// </summary>
    void OnBingshuTupo(GameEvent ge, EventParameter parameter)//突破
    {
        float power1 = 0;
        float power2 = 0;
        string str = string.Empty;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sPetBingshuTupo msgData = parameter.msgParameter as MsgData_sPetBingshuTupo;
        
        if (msgData.result == 0)
        {
            CoreEntry.gAudioMgr.PlayUISound(100047, null);
            ItemDataInfo equipItem = BagMgr.Instance.GetItemByIndex(msgData.itemguid);
            if (equipItem != null)
            {
                // Copied before the star level is overwritten so the attribute string and the
                // skill lookup see the old values.
                ItemDataInfo old = BagMgr.copyTo(equipItem);

                equipItem.ItemEquipAttr.mStarLevel = msgData.newtupo;

                str = ItemCommonFunc.MakeBingshuTupoAttrString(equipItem, old, "[ffa919]", "[00cd12]");

                // Skills are listed from the old copy; the one whose tupolevel equals the new star
                // level is reported as unlocked, and if several match, the last one wins.
                List<Configs.bingshuSkill> lstAll = BSSkillMgr.Instance.GetAllSkillList(old);
                Configs.bingshuSkill activateBingshuSkill = null;
                for (int i = 0; i < lstAll.Count;i++ )
                {
                    if (lstAll[i].tupolevel == msgData.newtupo)
                    {
                        activateBingshuSkill = lstAll[i];
                    }
                }
                if (activateBingshuSkill != null)
                {
                    str = str + "激活:" + activateBingshuSkill.desc;
                    // The skill effect only appears when the resource loads; it is parented to the
                    // panel and removed after 3 seconds.
                    UnityEngine.Object effect = CoreEntry.gResLoader.LoadResource("Effect/skill/buff/fx_hong_shipin");

                    if (effect != null)
                    {
                        GameObject package = ((GameObject)GameObject.Instantiate(effect));
                        SetRanderQueue effectRander = package.AddComponent<SetRanderQueue>();
                        DestorySelfPwer _DestroyEffect = package.AddComponent<DestorySelfPwer>();
                        effectRander.renderQueue = 4000;
                        _DestroyEffect.Invoke("HideEffect", 3f);
                        package.transform.parent = transform;
                        CoreEntry.gAudioMgr.PlayUISound(100078, package.gameObject);
                        package.transform.localScale = new Vector3(1, 1, 1);
                        package.transform.localPosition = Vector3.zero;
                    }
                }
                int nCurID = BSDataMgr.Instance.CurCardItemID;
                Dictionary<string, string> _params = new Dictionary<string, string>();
                _params["actorId"] = MainRole.Instance.actorid.ToString();
                PlayerAttr cardData = CardMgr.Instance.getCardByUID(msgData.petuid);
                if (cardData != null)
                {
                    _params["卡牌名"] = cardData.CardRecord.name;
                    // Power is read before and after onEquipDataChange to bracket that call for
                    // the power tip.
                    power1 = cardData.PowerCount;
                    CardMgr.Instance.onEquipDataChange(msgData.petuid);
                    power2 = cardData.PowerCount;
                }
                _params["宝物id"] = equipItem.ItemID.ToString();
                _params["突破等级"] = equipItem.ItemEquipAttr.mStarLevel.ToString();
                _params["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent(DataEvent.DE_PET_BINGSHU_TUPO, _params);
            }
            else
            {
                LogMgr.LogError("兵书突破失败!");
            }
        }
        // The dialog needs a successful reply with the item found, and BSMainPanel as the current
        // panel.
        if (!string.Empty.Equals(str))
        {
            if (MainPanelMgr.Instance.CurPanelName.Equals("BSMainPanel"))
            {
                NoBGTips dialog = MainPanelMgr.Instance.ShowDialog("NoBGTips", true, 0) as NoBGTips;
                dialog.m_Label.text = str;
            }
        }
        // This effect is spawned on every reply, placed under the item icon and turned 180 degrees
        // on z; its power tip fires after 1.5 seconds, and its from and to values stay 0 when no
        // card was found.
        GameObject package1 = ((GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource("Effect/ui/baowu/uf_tupo")));
        SetRanderQueue effectRander1 = package1.AddComponent<SetRanderQueue>();
        DestorySelfPwer _DestroyEffect1 = package1.AddComponent<DestorySelfPwer>();
        _DestroyEffect1.Invoke("HideEffect", 3f);
        effectRander1.renderQueue = 3160;
        _DestroyEffect1.fromValue = Mathf.RoundToInt(power1);
        _DestroyEffect1.toValue = Mathf.RoundToInt(power2);
        _DestroyEffect1.Invoke("DelayTipsPower", 1.5f);
        package1.transform.parent = mItemInfo.mIcon.transform;
        package1.SetActive(true);
        package1.transform.localScale = new Vector3(1, 1, 1);
        package1.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 180);
        package1.transform.localPosition = new Vector3(1, 1, 1);
        ShowInfo();
    }
    void OnMainRoleProperty(GameEvent ge, EventParameter parameter)
    {
        ShowInfo();
    }
    /// <summary>
    /// Redraws both attribute lines and the next row's costs; each count turns green once the bag
    /// or purse covers it.
    /// </summary>
    public void ShowInfo()
    {
        ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        mNextAttribute.text = string.Empty;
        if (itemInfo != null)
        {
            mItemInfo.SetItem(itemInfo);
            // mNextAttribute gets the string for the current star level, and mItemInfo.mAttribute
            // gets the one for star+1.
            mNextAttribute.text = ItemCommonFunc.MakeBingshuTupoAttrString(itemInfo, string.Empty, string.Empty);

            // The live bag item is raised by one star and restored right after, so the decrement
            // must stay paired with the increment or the stored star level drifts.
            itemInfo.ItemEquipAttr.mStarLevel += 1;
            mItemInfo.mAttribute.text = ItemCommonFunc.MakeBingshuTupoAttrString(itemInfo, string.Empty, string.Empty);
            itemInfo.ItemEquipAttr.mStarLevel -= 1;

            BingshuTupoDataInfo upList = BingshuTupoMgr.Instance.GetUpDataInfo(itemInfo);
            // Rows are keyed by target star: with 5 rows, star 4 reads row 5, and star 5 counts as
            // complete.
            if (upList != null && upList.mEquipDataInfo.Count > itemInfo.ItemEquipAttr.mStarLevel)
            {
                mLabelCompletely.gameObject.SetActive(false);
                mMetrailItems[0].gameObject.SetActive(true);
                mMetrailItems[1].gameObject.SetActive(true);

                Configs.BingshuTupo next;
                upList.mEquipDataInfo.TryGetValue(itemInfo.ItemEquipAttr.mStarLevel + 1, out next);

                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM1].SetItem(BagMgr.GetItemFromItemDescConfig(next.itemid0));
                int nHadCount = BagMgr.Instance.GetItemCountByItemID(next.itemid0);
                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM1].mNumber.text = nHadCount + "/" + next.itemcnt0;
                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM1].mNumber.color = Color.red;
                if (next.itemcnt0 <= nHadCount)
                {
                    mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM1].mNumber.color = Color.green;
                }

                // The second slot shows spare copies of the same book and is hidden when the row
                // needs none.
                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].gameObject.SetActive(next.samecnt != 0);
                if (next.samecnt != 0)
                {
                    mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].SetItem(itemInfo);
             
                    // Counted with GetCanTuPoItemCount so the display matches what OnTupoBtn can
                    // consume.
                    nHadCount = GetCanTuPoItemCount(itemInfo.ItemID);
                    mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].mNumber.text = nHadCount + "/" + next.samecnt;
                    mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].mNumber.color = Color.red;

                    if (next.samecnt <= nHadCount)
                    {
                        mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].mNumber.color = Color.green;
                    }
                }

                mMoneyValue.text = next.gold.ToString();
                mMoneyValue.color = Color.red;
                if (next.gold <= MainRole.Instance.money)
                {
                    // When there is enough gold, the colour is parsed from a hex string rather
                    // than using Color.green.
                    mMoneyValue.color = NGUIText.ParseColor("00bf51", 0);
                }
            }
            else
            {
                // At the last row, or when no table exists, the materials are hidden and the
                // completion label shows.
                mLabelCompletely.gameObject.SetActive(true);
                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM1].gameObject.SetActive(false);
                mMetrailItems[(int)ITEM_TUPO_POSITION.ITEM2].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Static, and reads only bag state plus BSDataMgr.mOperatorIndex, so it can be called without
    /// a panel instance.
    /// </summary>
    public static int GetCanTuPoItemCount(int itemid)
    {
        return GetCanTuPoItemList(itemid).Count;
    }

    /// <summary>
    /// Results follow bag list order; OnTupoBtn takes the first samecnt entries.
    /// </summary>
    public static List<ItemDataInfo> GetCanTuPoItemList(int itemid)
    {
        List<ItemDataInfo> list = new List<ItemDataInfo>();
        
        List<ItemDataInfo> lstBag = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);

        for (int i = 0; i < lstBag.Count;i++)
        {
            ItemDataInfo item = lstBag[i];

            // Only untouched, unequipped copies count: level 1, star 0, refine 0, role 0. The
            // book being upgraded is always left out.
            if (item.ItemID == itemid &&
               item.Index != BSDataMgr.mOperatorIndex &&
               item.ItemEquipAttr.mLevel == 1 &&
               item.ItemEquipAttr.mStarLevel == 0 &&
               item.ItemEquipAttr.mRefineLevel == 0 &&
               item.ItemEquipAttr.mRoleID == 0)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public void OnTupoBtn()
    {
        ItemDataInfo itemInfo = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (itemInfo != null)
        {
            BingshuTupoDataInfo upList = BingshuTupoMgr.Instance.GetUpDataInfo(itemInfo);

            if (upList != null && upList.mEquipDataInfo.Count > itemInfo.ItemEquipAttr.mStarLevel)
            {
                Configs.BingshuTupo next;
                upList.mEquipDataInfo.TryGetValue(itemInfo.ItemEquipAttr.mStarLevel + 1, out next);

                int nHadCount = BagMgr.Instance.GetItemCountByItemID(next.itemid0);
                List<ItemDataInfo> lstCanTupoItem = GetCanTuPoItemList(itemInfo.ItemID);
                int nCanTupoItem = lstCanTupoItem.Count;

                // All three costs must be covered; for example, samecnt 2 needs at least two spare
                // copies.
                if (next.itemcnt0 <= nHadCount && next.samecnt <= nCanTupoItem && next.gold <= MainRole.Instance.money)
                {
                    List<MsgData_stItemGuidAndCnt> p = new List<MsgData_stItemGuidAndCnt>();

                    // Each consumed copy is sent as its bag index with a count of 1.
                    for (int i = 0; i < next.samecnt; i++)
                    {
                        MsgData_stItemGuidAndCnt tm = new MsgData_stItemGuidAndCnt();
                        tm.itemguid = lstCanTupoItem[i].Index;
                        tm.itemcnt = 1;
                        p.Add(tm);
                    }
                    // Logged before sending, with the expected balance after paying the row's
                    // gold.
                    DataAnalyser.instance.Coin_Use("宝物突破",DataEvent.DE_GOLD,next.gold,MainRole.Instance.money - next.gold);
                    NetLogicGame.Instance.sendPetBingshuTupo((byte)itemInfo.ItemEquipAttr.mRoleID, itemInfo.Index, p.ToArray());
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
                    return;
                }
                else
                {
                    // When several costs fall short, gold takes precedence: only the money source
                    // window opens.
                    if (next.gold > MainRole.Instance.money)
                    {
                        sourceWindow.ShowSourceItem((int)ITEM_TYPE.ITEMTYPE_MONEY);
                    }
                    else
                    {
                        Tips.SetTipsText("突破材料不足", "OnStrongBtn");
                    }
                }
            }
            else
            {
                // Reached both at the top row and when no table exists for the book.
                Tips.SetTipsText("突破满了", "OnStrongBtn");
            }
        }
        else
        {
            LogMgr.ErrorLog("请检查当前兵书");
        }
    }
}
