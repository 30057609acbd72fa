/*
 * Drives the refine screen for a bingshu item: a row of material slots, a scrollable picker of
 * candidate materials, and a preview of the refine experience and levels the selected materials
 * would give. Slots in mBsIcons hold item indexes, with 0 meaning empty, and BingShuDataGroup
 * mirrors them through each entry's IsSelect flag, so picker clicks, slot clicks, one-click add
 * and reset keep both in step and then call updateRefineExpLevel. OnRefine sends the slot contents
 * to the server. The GE_MSG_BINGSHU_JINGLIAN reply, heard only while enabled, applies the new
 * level, plays effects and rebuilds slots, preview and picker. The target item is always read from
 * BSDataMgr.mOperatorIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// 精炼界面两边ICON容器
/// </summary>
public class BSSubRefineIconCOntain : MonoBehaviour
{
    /// <summary>
    /// Material slots; a slot's index is the bag index of the item placed in it, and 0 marks an
    /// empty slot.
    /// </summary>
    public BSCompoundIcon[] mBsIcons;
    public GameObject mRefineSelectPanel;
    public UIScrollView mScrollview;
    public UISprite mBackground;
    public UISprite mReturnBtn;
    public UISprite moktReturnBtn;
    public UILabel mSelIconNumber;
    public BSItemInfo mItemInfo;
    public UISlider mExpSlider;
    public UISlider mExpSliderChange;
    public UILabel mExpValue;

    public DragParent mItemDragParent;
    List<BSCompoundItem> mCacheItem = new List<BSCompoundItem>();
    /// <summary>
    /// List model for the picker, rebuilt from the bag by InitDataForFarm and OnAdd; IsSelect on
    /// each entry must match whether that item sits in a slot.
    /// </summary>
    List<BSCompoundItem.BsItemData> BingShuDataGroup = new List<BSCompoundItem.BsItemData>();
    int DefaultItemNum = 10;
    /// <summary>
    /// Every slot opens the picker or clears itself through OnIconClick. The background and both
    /// return buttons all close the picker the same way, and the second return button is optional.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            UIEventListener.Get(icon.gameObject).onClick = OnIconClick;
        }
        UIEventListener.Get(mBackground.gameObject).onClick = OnReturnBtn;
        UIEventListener.Get(mReturnBtn.gameObject).onClick = OnReturnBtn;
        if (moktReturnBtn != null)
        {
            UIEventListener.Get(moktReturnBtn.gameObject).onClick = OnReturnBtn;
        }
    }

    /// <summary>
    /// Shows or hides the circle effect on whichever of the two bingshu panels is current; on any
    /// other panel it does nothing.
    /// </summary>
    public void SetCirelEffect(bool v)
    {

        //表示当前处于兵书附魂界面
        if (MainPanelMgr.Instance.CurPanelName != null && MainPanelMgr.Instance.CurPanelName.Equals("BSMainPanel"))
        {
            BSMainPanel panel = MainPanelMgr.Instance.GetPanel("BSMainPanel") as BSMainPanel;

            if (panel != null && panel.mCirleEffect != null)
            {
                panel.mCirleEffect.SetActive(v);
            }

        }
        if (MainPanelMgr.Instance.CurPanelName != null && MainPanelMgr.Instance.CurPanelName.Equals("BSBagPanel"))
        {
            BSBagPanel panel = MainPanelMgr.Instance.GetPanel("BSBagPanel") as BSBagPanel;

            if (panel != null && panel.mCirleEffect != null)
            {
                panel.mCirleEffect.SetActive(v);
            }
        }
    }

    /// <summary>
    /// The listener is only registered while enabled, so refine replies that arrive while this
    /// object is disabled are not handled here; the picker starts hidden and the slots start empty.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnEventBingshuJingLian);
        CommonTools.SetRenderActive(mRefineSelectPanel.transform, false);

        ResetIcon();
        ShowInfo();
    }
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BINGSHU_JINGLIAN, OnEventBingshuJingLian);
    }
 
    /// <summary>
    /// Handles the server's refine reply; result 0 means success.
    /// </summary>
    public void OnEventBingshuJingLian(GameEvent ge, EventParameter paramter)
    {
        //通知,我们已经连接服务器成功
        CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

        float originValue = 0;
        float FinalValue = 0;
        string valueStr = string.Empty;     
        MsgData_sPetBingshuJinglian param = paramter.msgParameter as MsgData_sPetBingshuJinglian;

        if (param.result == 0)
        {
            ItemDataInfo temEquip;
            BagMgr.Instance.GetItemByIndex(param.itemguid, out temEquip);
            ItemDataInfo temEquip_Copy;
            if (temEquip != null)
            {
                // The copy is taken before the refine level and experience are overwritten, so the
                // attribute string can compare the old values with the new ones.
                temEquip_Copy = BagMgr.copyTo(temEquip);
                CoreEntry.gAudioMgr.PlayUISound(100054);
                temEquip.ItemEquipAttr.mRefineLevel = param.jinglianlevel;
                temEquip.ItemEquipAttr.mRefineExp = param.jinglianexp;
                valueStr = ItemCommonFunc.MakeBingshuRefineAttrString(temEquip, temEquip_Copy, "[ffa919]", "[00cd12]");
                Dictionary<string, string> kvc = new Dictionary<string, string>();
                kvc["actorId"] = RENNOTIA.MainRole.Instance.actorid.ToString();
                int type = BSDataMgr.Instance.CurCardItemID;
                // Power is read before and after onEquipDataChange so the effect below can animate
                // from the old power value to the new one.
                RENNOTIA.BaseAttr card = RENNOTIA.CardMgr.Instance.getCardByUID(param.petuid);
                if (card != null)
                {
                    originValue = card.PowerCount;
                    RENNOTIA.CardMgr.Instance.onEquipDataChange(param.petuid);
                    FinalValue = card.PowerCount;
                    kvc["卡牌名"] = card.CardRecord.name;
                }
                kvc["宝物id"] = temEquip.ItemID.ToString();
                kvc["精炼等级"] = temEquip.ItemEquipAttr.mRefineLevel.ToString();
                kvc["更改时间"] = RENNOTIA.MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent(DataEvent.DE_PET_BINGSHU_REFINE, kvc);
            }
            else
            {
                RENNOTIA.LogMgr.LogError("兵书精练失败!");
            }
        }
        // The gain tip only appears on the main bingshu panel and only when the success branch
        // built a string.
        if (valueStr != string.Empty && MainPanelMgr.Instance.CurPanelName.Equals("BSMainPanel"))
        {
            NoBGTips tips = MainPanelMgr.Instance.ShowDialog("NoBGTips") as NoBGTips;
            tips.m_Label.text = valueStr;
        }
        // The effect is spawned whatever the result; when the refine failed, both power values
        // stay 0.
        string[] bscArray = { "Effect/ui/baowu/uf_jinglian01" };
        for (int i = 0; i < bscArray.Length; i++)
        {
            GameObject eflist = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(bscArray[i]));
            SetRanderQueue randerQueue = eflist.AddComponent<SetRanderQueue>();
            DestorySelfPwer destorySelfPower = eflist.AddComponent<DestorySelfPwer>();
            // The effect removes itself after 2 seconds, and the first effect also shows the power
            // change after 0.5 seconds.
            destorySelfPower.Invoke("HideEffect", 2);

            if (i == 0)
            {
                destorySelfPower.fromValue = Mathf.RoundToInt(originValue);
                destorySelfPower.toValue = Mathf.RoundToInt(FinalValue);
                destorySelfPower.Invoke("DelayTipsPower", 0.5f);
            }

            randerQueue.renderQueue = 3060;
            eflist.transform.parent = mItemInfo.mIcon.transform;
            eflist.SetActive(true);
            eflist.transform.localScale = new Vector3(1, 1, 1);
            eflist.transform.localPosition = new Vector3(1, 1, 1);
        }        
        // Consumed materials have left the bag, so the slots are cleared and the preview and
        // picker list are rebuilt from the current bag.
        ResetIcon();
        ShowInfo();
        InitData();
    }

    /// <summary>
    /// Slots are only cleared when the item shown differs from the target item, because materials
    /// chosen for another item must not carry over.
    /// </summary>
    public void ShowInfo()
    {
        if (mItemInfo.index != BSDataMgr.mOperatorIndex)
        {
            ResetIcon();
        }
        updateRefineExpLevel();
    }
    //返回按键
    public void OnReturnBtn(GameObject obj)
    {
        // Closing the picker raises the suit-effect event with an empty parameter, while opening
        // it in OnIconClick raises the same event with null.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, new EventParameter());
        CommonTools.SetRenderActive(mRefineSelectPanel.transform, false);
        SetCirelEffect(true);
    }

    //点击Icon事件
    public void OnIconClick(GameObject obj)
    {
        BSCompoundIcon icon = obj.GetComponent<BSCompoundIcon>();
        // A slot with index 0 is empty, and clicking it opens the picker; if no material exists,
        // the picker stays closed and a tip is shown instead.
        if (icon.index == 0)
        {
            if (GetCanComposeBingshu().Count == 0)
            {
                Tips.SetTipsText("没有可精炼材料");
                return;
            }
           
            //需要一帧的延时初始化数据
            Invoke("InitData", 0.0015f);
            
            CommonTools.SetRenderActive(mRefineSelectPanel.transform, true);
            SetCirelEffect(false);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, null);
            return;
        }
        ulong index = icon.index;
        // Clicking a filled slot empties it and clears the matching picker entry; GetArrayIndex
        // falls back to entry 0 when the index is not in the list.
        icon.SetItem(0);
        if (index != 0)
        {
            updateRefineExpLevel();
            BingShuDataGroup[GetArrayIndex(index)].IsSelect = false;
        }
    }
    //一键添加
    public void OnAdd()
    {
        // A refine level equal to the number of refine configs is treated as the top level.
        ItemDataInfo temEuqip = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (temEuqip != null && temEuqip.ItemEquipAttr.mRefineLevel == BingshuStrongMgr.Instance.mDataDic.Count)
        {
            Tips.SetTipsText("已经炼到最高级");
            return;
        }

        if (GetCanComposeBingshu().Count == 0)
        {
            Tips.SetTipsText("没有可精炼材料");
            return;
        }

        if (GetCanComposeBingshuBlueQuality().Count == 0)
        {
            Tips.SetTipsText("没有适合的精炼材料");
            return;
        }
        // The picker model is rebuilt from all candidates, with IsSelect kept true for items
        // already in slots, so items the user placed by hand are not added twice.
        List<ItemDataInfo> temArrary = GetCanComposeBingshu();
        BingShuDataGroup.Clear();
        for (int i = 0; i < temArrary.Count; i++)
        {
            BSCompoundItem.BsItemData itemData = new BSCompoundItem.BsItemData();
            itemData.ItemData = temArrary[i];
            itemData.ClickCallBack = OnItemClick;           
            itemData.Index = temArrary[i].Index;
            itemData.IsSelect = isInIcon(temArrary[i].Index);
            BingShuDataGroup.Add(itemData);
        }

        for (int i = 0; i < BingShuDataGroup.Count; i++)
        {
            //这把兵书没有被添加
            if (!BingShuDataGroup[i].IsSelect)
            {
                if (BingShuDataGroup[i].Index == BSDataMgr.mOperatorIndex)
                    continue;

                ItemDataInfo tempItemData;
                BagMgr.Instance.GetItemByIndex(BingShuDataGroup[i].Index, out tempItemData);
                // Only blue or lower items, or items of the experience subcategory, are
                // auto-added, which matches the filter in GetCanComposeBingshuBlueQuality.
                if (tempItemData.ItemQuality > (int)ITEM_COMMON_QUALITY.BLUE && tempItemData.SmallCategory != (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    continue;
                }
                // Items are added in the sorted list order until AddIcon finds no empty slot.
                if (!AddIcon(BingShuDataGroup[i].Index))
                {
                    //已经满了
                    break;
                }
                //已被选中
                BingShuDataGroup[i].IsSelect = true;
            }

        }
        updateRefineExpLevel();
    }
    //精炼按钮
    public void OnRefine()
    {
        // Each filled slot becomes one entry with count 1.
        List<MsgData_stItemGuidAndCnt> temp = new List<MsgData_stItemGuidAndCnt>();
        bool isHasItem = false;
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            if (mBsIcons[i].index != 0)
            {
                isHasItem = true;
                MsgData_stItemGuidAndCnt tempItemGuidAndCnt = new MsgData_stItemGuidAndCnt();
                tempItemGuidAndCnt.itemcnt = 1;
                tempItemGuidAndCnt.itemguid = mBsIcons[i].index;
                temp.Add(tempItemGuidAndCnt);
            }
        }

        if (isHasItem)
        {
            ItemDataInfo temEquip = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
            // The request carries the owning role id as a byte and the target item's index. The
            // connect-start event raised after it is paired with the connect-success event raised
            // at the top of OnEventBingshuJingLian.
            NetLogicGame.Instance.sendPetBingshuJinglian((byte)temEquip.ItemEquipAttr.mRoleID, temEquip.Index, temp.ToArray());
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
        else
        {
            Tips.SetTipsText("没有放入精炼材料");
        }
    }
    /// <summary>
    /// Refreshes the selected-slot count, the target item's name, level and attributes, the current
    /// experience bar, and a second bar that previews experience after the selected materials are
    /// used. If they would cross one or more levels, it also previews the level gain and the new
    /// attributes.
    /// </summary>
    public void updateRefineExpLevel()
    {
        int isCheckCount = 0;
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.index != 0)
                isCheckCount++;
        }
        if (mSelIconNumber != null)
        {
            mSelIconNumber.text = isCheckCount.ToString();
        }
        mExpSliderChange.value = 0;
        int AllExp = 0;
        ItemDataInfo temEquip = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (temEquip != null)
        {
            // At the top level the slots are emptied, so no material can stay selected for an item
            // that cannot be refined further.
            if (temEquip.ItemEquipAttr.mRefineLevel == BingshuStrongMgr.Instance.mDataDic.Count)
            {
                ResetIcon();

            }
            mItemInfo.SetItem(temEquip);
            mItemInfo.mName.text = "" + ItemCommonFunc.GetItemColorString(temEquip.Category, temEquip.ItemQuality) + "" + temEquip.ItemName;
            mItemInfo.mLevel.text = "[ff0000]+" + temEquip.ItemEquipAttr.mRefineLevel.ToString();
            mItemInfo.mAttribute.text = ItemCommonFunc.MakeBingshuRefineAttrString(temEquip, "[ffffff]", "[ffffff]");
            // A null config for the next level means no further level exists, and the else branch
            // shows a full bar with no experience text.
            Configs.BingshuStrong temBingshuStrong = BingshuStrongMgr.Instance.GetUpDataInfoByRefineLevel(temEquip.ItemEquipAttr.mRefineLevel + 1);
            if (temBingshuStrong != null)
            {
                for (int i = 0; i < mBsIcons.Length; i++)
                {
                    ulong index = mBsIcons[i].index;
                    if (index == 0) continue;
                    ItemDataInfo temItem = BagMgr.Instance.GetItemByIndex(index);
                    if (temItem == null) continue;
                    // Each slotted item adds the experience from its ItemExp record; items missing
                    // from the bag or without a record add nothing.
                    Configs.ItemExp temItemExp = Configs.CsvLoader.GetRecordItemExp(temItem.ItemID);
                    if (temItemExp == null) continue;
                    AllExp += temItemExp.exp;
                }
                mExpSlider.value = temEquip.ItemEquipAttr.mRefineExp * 1.0f / temBingshuStrong.exp;
                mExpValue.text = temEquip.ItemEquipAttr.mRefineExp + "/" + temBingshuStrong.exp;
                if (AllExp != 0)
                {
                    mExpSliderChange.value = (AllExp + temEquip.ItemEquipAttr.mRefineExp) * 1.0f / temBingshuStrong.exp; ;
                }
                // Level preview example: level 2, current exp 30, next config exp 100 and material
                // exp 250 give a total of 280, so the preview runs.
                if (AllExp + temEquip.ItemEquipAttr.mRefineExp >= temBingshuStrong.exp)
                {
                    int addLevel = 0;
                    AllExp += temEquip.ItemEquipAttr.mRefineExp;
                    // Continuing the example: the configs for levels 3, 4 and 5 cost 100, 150 and
                    // 200, so the total goes 280, 180, 30, then -170. addLevel therefore ends at
                    // 2. This loop expects mDataDic to be keyed 1 to Count.
                    for (int i = temEquip.ItemEquipAttr.mRefineLevel + 1; i <= BingshuStrongMgr.Instance.mDataDic.Count; i++)
                    {
                        Configs.BingshuStrong tempOtherConfigStrong = BingshuStrongMgr.Instance.mDataDic[i];
                        AllExp -= tempOtherConfigStrong.exp;
                        if (AllExp >= 0)
                        {
                            addLevel++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The target level is clamped, so an overflow past the last config reads the
                    // last entry instead of a missing key.
                    if (temEquip.ItemEquipAttr.mRefineLevel + addLevel + 1 > BingshuStrongMgr.Instance.mDataDic.Count)
                    {
                        temBingshuStrong = BingshuStrongMgr.Instance.mDataDic[BingshuStrongMgr.Instance.mDataDic.Count];
                    }
                    else
                    {
                        temBingshuStrong = BingshuStrongMgr.Instance.mDataDic[temEquip.ItemEquipAttr.mRefineLevel + addLevel + 1];
                    }
                    mExpSliderChange.value = 1;
                    if (addLevel != 0)
                    {
                        ItemDataInfo temEquip_Copy = BagMgr.copyTo(temEquip);
                        temEquip_Copy.ItemEquipAttr.mRefineLevel += addLevel;
                        // Shows the current level in red and the previewed gain in green, and the
                        // copy with the raised level drives the attribute comparison.
                        mItemInfo.mLevel.text = "[ff0000]+" + temEquip.ItemEquipAttr.mRefineLevel.ToString() + "[-]  [00ff00]+" + addLevel.ToString() + "[-]";
                        mItemInfo.mAttribute.text = ItemCommonFunc.MakeBingshuRefineAttrStringStyle1(temEquip, temEquip_Copy, "[fce2b1]", "[00ff36]");
                    }
                }
            }
            else
            {
                mExpSlider.value = 1;
                mExpValue.text = string.Empty;
                mExpSliderChange.value = 0;
            }
        }
    }
    /// <summary>
    /// Empties every slot, clears all selections and pushes the list to the drag parent so the
    /// picker highlights match.
    /// </summary>
    public void ResetIcon()
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            icon.SetItem(0);
        }
        for (int i = 0; i < BingShuDataGroup.Count; i++)
        {
            BingShuDataGroup[i].IsSelect = false;
        }
        mItemDragParent.UpdateShowData(BingShuDataGroup);
    }

    //改变Icon状态
    public void ChangeIcon(ulong index)
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.index == index)
            {
                icon.SetItem(0);
                return;
            }
        }
    }

    //增加一个Icon
    public bool AddIcon(ulong index)
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.index == 0)
            {
                icon.SetItem(index);
                return true;
            }
        }
        return false;
    }
    //是否容器已经满了
    public bool IsFullIcon()
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.index == 0)
            {
                return false;
            }
        }
        return true;
    }
    //是否在容器中
    public bool isInIcon(ulong index)
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.index == index)
            {               
                return true;
            }
        }
        return false;
    }
    //是否有突破按钮
    public bool IsTupo()
    {
        for (int i = 0; i < mBsIcons.Length; i++)
        {
            BSCompoundIcon icon = mBsIcons[i];
            if (icon.mStart.gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear search by item index; when the index is absent, it returns 0, not a sentinel.
    /// </summary>
    int GetArrayIndex(ulong index)
    {
        for (int i = 0; i < BingShuDataGroup.Count; i++)
        {
            if (BingShuDataGroup[i].Index == index)
                return i;
        }
        return 0;
    }


    /// <summary>
    /// Returns -1 when b has higher quality and 0 otherwise; it never returns 1.
    /// </summary>
    public static int SortByQuality(ItemDataInfo a, ItemDataInfo b)
    {
        int result = 0;

        if (b.ItemQuality > a.ItemQuality)
        {
            result = -1;
        }        
        return result;
    }

    /// <summary>
    /// Returns 0 for equal categories; higher SmallCategory is pushed toward the front.
    /// </summary>
    public static int SortBySmallCategory(ItemDataInfo a, ItemDataInfo b)
    {
        int result = 0;

        if (b.SmallCategory > a.SmallCategory)
        {
            result = 1;
        }
        else if (a.SmallCategory > b.SmallCategory)
        {
            result = -1;
        }
        return result;
    }
    //查询可精炼的精炼材料
    public List<ItemDataInfo> GetCanComposeBingshuBlueQuality()
    {
        // Candidates are bingshu items that no role owns, are still at level 1 with no refine
        // level, refine exp or star level, and are not the target item. This variant also drops
        // items above blue unless they are of the experience subcategory.
        List<ItemDataInfo> allItem = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
        List<ItemDataInfo> tempCanCompose = new List<ItemDataInfo>();
        for (int i = 0; i < allItem.Count; i++)
        {
            ItemDataInfo tempItemData = allItem[i];
            if (tempItemData.ItemEquipAttr.mRoleID != 0) { continue; }
            if (tempItemData.ItemEquipAttr.mLevel != 1 || tempItemData.ItemEquipAttr.mRefineLevel != 0 || tempItemData.ItemEquipAttr.mRefineExp != 0 || tempItemData.ItemEquipAttr.mStarLevel != 0) { continue; }
            if (tempItemData.ItemQuality > (int)ITEM_COMMON_QUALITY.BLUE && tempItemData.SmallCategory != (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP) { continue; }
            if (tempItemData.Index == BSDataMgr.mOperatorIndex) { continue; }
            tempCanCompose.Add(tempItemData);
        }
        // The list is sorted by quality first and then by small category, so the small-category
        // order decides the final order.
        tempCanCompose.Sort(SortByQuality);
        tempCanCompose.Sort(SortBySmallCategory);
        return tempCanCompose;
    }
    //查询可精炼的精炼材料
    public List<ItemDataInfo> GetCanComposeBingshu()
    {
        List<ItemDataInfo> allItem = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
        List<ItemDataInfo> tempCanCompose = new List<ItemDataInfo>();
        for (int i = 0; i < allItem.Count; i++)
        {
            ItemDataInfo tempItemData = allItem[i];
            if (tempItemData.ItemEquipAttr.mRoleID != 0) { continue; }
            if (tempItemData.ItemEquipAttr.mLevel != 1 || tempItemData.ItemEquipAttr.mRefineLevel != 0 || tempItemData.ItemEquipAttr.mRefineExp != 0 || tempItemData.ItemEquipAttr.mStarLevel != 0) { continue; }           
            if (tempItemData.Index == BSDataMgr.mOperatorIndex) { continue; }
            tempCanCompose.Add(tempItemData);
        }
        tempCanCompose.Sort(SortByQuality);
        tempCanCompose.Sort(SortBySmallCategory);
        return tempCanCompose;
    }
   
    
    public void InitData()
    {
        // Coroutines cannot start on an inactive object, so the call is skipped while hidden; the
        // list is rebuilt again when the object is next enabled.
        if (gameObject.activeSelf)
        {
            StartCoroutine(InitDataForFarm());
        }
    }
    /// <summary>
    /// Loads the picker item prefab on each access.
    /// </summary>
    GameObject ChildItemPrefab
    {
        get { return CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BSCompoundItem") as GameObject; }
    }
    /// <summary>
    /// Rebuilds the picker: the scroll view resets, candidates are gathered, and after one frame
    /// the list model is refilled with selections that match the slots and handed to the drag
    /// parent with the item prefab and layout values.
    /// </summary>
    public IEnumerator InitDataForFarm()
    {
        mScrollview.ResetPosition();
        List<ItemDataInfo> list = GetCanComposeBingshu();
        yield return null;
        BingShuDataGroup.Clear();
        for (int i = 0; i < list.Count; i++)
        {

            BSCompoundItem.BsItemData itemData = new BSCompoundItem.BsItemData();
            itemData.ItemData = list[i];
            itemData.ClickCallBack = OnItemClick;
            itemData.Index = list[i].Index;
            itemData.IsSelect = isInIcon(list[i].Index);
            BingShuDataGroup.Add(itemData);

        }
        this.mItemDragParent.Init<BSCompoundItem.BsItemData>(this.ChildItemPrefab, 12, BingShuDataGroup, 396, 110, 2);
    }
    /// <summary>
    /// Toggles an item between the picker and the slots; when no slot is free, the selection is
    /// reverted and a limit tip is shown. It then refreshes the list display and the experience
    /// preview.
    /// </summary>
    public void OnItemClick(ulong index)
    {
        BSCompoundItem.BsItemData itemData = BingShuDataGroup[GetArrayIndex(index)];
        itemData.IsSelect = !itemData.IsSelect;
        if (itemData.IsSelect)
        {
            if (!AddIcon(index))
            {
                Tips.SetTipsText("最多只能选择6个");
                itemData.IsSelect = false;
            }
            
        }
        else
        {
            ChangeIcon(index);
        }
        mItemDragParent.UpdateShowData(BingShuDataGroup);
        updateRefineExpLevel();
    }


    /// <summary>
    /// Returns null when the prefab fails to load, otherwise a new instance of it.
    /// </summary>
    private GameObject InstantiateResource(string strPrefab)
    {
        GameObject obj = CoreEntry.gResLoader.Load(strPrefab) as GameObject;
        if (obj == null)
        {
            return obj;
        }
        obj = GameObject.Instantiate(obj) as GameObject;
        return obj;

    }

    /// <summary>
    /// Creates one picker item under the given grid with zero local position, unit scale and a
    /// fixed name, or returns null when the prefab fails to load.
    /// </summary>
    private GameObject LoadItem(GameObject grid)
    {

        string ItemRef = "item";
        GameObject eachItem = InstantiateResource("UI/Prefabs/Bingshu/BSCompoundItem");
        if (null != eachItem)
        {
            eachItem.transform.parent = grid.transform;
            eachItem.transform.localPosition = Vector3.zero;
            eachItem.transform.localScale = Vector3.one;
            eachItem.name = ItemRef;
        }
        return eachItem;
    }
}
