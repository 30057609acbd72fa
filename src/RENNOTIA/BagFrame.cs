/*
 * Builds the bag panel. On first show it subscribes to the bag refresh, use and sell events and
 * fills a drag-scrolled grid with one BagItemDynamic per item of the current category. The items
 * are sorted by quality and then by category weight, and the first item is selected. Clicking a
 * cell calls OnItemClick with the item's slot index. That fills the sliding tips panel and stores
 * the index in mIndex for the detail, use and sell buttons. Use and sell open BagUseWindow or
 * BagSellWindow, and the server replies come back through the event handlers, which reload the
 * grid. Leaving the panel slides the tips away, plays the top bar's exit animation and hands over
 * to the previous panel or the mall.
 */
using UnityEngine;
using System.Collections;
using Configs;
using System.Collections.Generic;

namespace RENNOTIA
{
public class BagFrameImpl : PanelBase
{

    public DragParent mDragParent;
    /// <summary>
    /// Guards Show and Hide so the event listeners are added once per show and removed once per
    /// hide, even when either is called repeatedly.
    /// </summary>
    bool IsShow = false;

    public UIToggle[] m_BagTypesToggle;
 

    //As Itms
    public UILabel mTipNumber;//书数目
    public UIButton mTipbtnCs;//丢弃按键
    public UIButton m_ButtonDetail;
    public UISprite mTipsIcon;//材料图片
    public UISprite mQuarity;//品质图片
    public UISprite mChipSprite;
    public UILabel mTipsName;//材料名称
    public UITextList mTipsAttr;//材料属性
    public GameObject mBagTips;

    /// <summary>
    /// Slot index of the item shown in the tips panel. It is set by OnItemClick and read by the
    /// detail and sell buttons and by the refresh handler.
    /// </summary>
    public ulong mIndex = 0;

    /// <summary>
    /// Category the grid currently shows. InitBagInfo skips a reload for the same category unless
    /// forced, and the refresh handler reloads this one.
    /// </summary>
    ITEMTYPE mCutSelTogger;
    public UILabel mPrice;

    public GameObject mSourceWindow;
    public BagUseWindow mBagUseWindow;
    public BagSellWindow m_BagSellWindow;

    public GameObject m_MainItemsPanel;
    public UIGrid m_GridItems;

    public UIGrid m_GridClassify;

    public UILabel m_LabelTipsOpt;
    public UILabel m_LabelTipsLeftSale;

    /// <summary>
    /// Set by DelayShowTopBar shortly after the panel shows; both leave sequences call into it.
    /// </summary>
    CommonTopBar m_CommonTopBar;

    /// <summary>
    /// Category weights for the second sorting pass. Higher weights move earlier in the grid, and a
    /// pair is never swapped by that pass if either category is missing from the map.
    /// </summary>
    Dictionary<ITEMTYPE, int> m_SortMaps = new Dictionary<ITEMTYPE, int>();

    void Awake()
    {
        m_SortMaps.Clear();
        m_SortMaps.Add(ITEMTYPE.ITEMTYPE_PROPS, 5);
        m_SortMaps.Add(ITEMTYPE.ITEMTYPE_METRAIAL, 4);
        m_SortMaps.Add(ITEMTYPE.ITEMTYPE_CARDCHIP, 3);
        m_SortMaps.Add(ITEMTYPE.ITEMTYPE_EXPEND, 2);
        m_SortMaps.Add(ITEMTYPE.ITEMTYPE_WAKEUP_STONE, 1);
    }
    // Use this for initialization
    void Start()
    {
        string[] labelName = { "全部", "道具", "材料", "将魂", "消耗品" };
        ITEMTYPE[] classifyType = { ITEMTYPE.ITEMTYPE_ALL, ITEMTYPE.ITEMTYPE_PROPS, ITEMTYPE.ITEMTYPE_METRAIAL, ITEMTYPE.ITEMTYPE_CARDCHIP, ITEMTYPE.ITEMTYPE_EXPEND };

        // Children of the classify grid are matched by position to the types above. The first
        // child shows all items, and the grid can hold at most five children.
        Transform[] grids = m_GridClassify.GetChildList().ToArray();
        if (grids != null)
        {
            for (int i = 0; i < grids.Length; i++)
            {
                ClassifyToggle classify = grids[i].gameObject.GetComponent<ClassifyToggle>();
                classify.m_Type = classifyType[i];
                classify.m_BagFrameImpl = this;
            }
        }
    }

    /// <summary>
    /// Ignores its argument and always shows. OnEnableShow runs only on the first Show after a
    /// Hide.
    /// </summary>
    public override void Show(bool enable)
    {
        base.Show(true);
        SetRendereActive(true);
        if (!IsShow)
        {
            IsShow = true;
            OnEnableShow();
        }
    }

    /// <summary>
    /// Ignores its argument and always hides. Listeners are removed only if the panel was marked as
    /// shown.
    /// </summary>
    public override void Hide(bool disable)
    {
        base.Hide(false);
        SetRendereActive(false);
        if (IsShow)
        {
            IsShow = false;
            OnDisableShow();
        }
    }

    void OnEnableShow()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_BAG_REFSH, onEventUiBagRefsh);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_SELLITEM, onEventBagSelLitem);

        // Forced so the grid is rebuilt with all items even if the all-items category was already
        // selected before the panel was hidden.
        InitBagInfo(ITEMTYPE.ITEMTYPE_ALL, true);

        CommonTools.SetRenderActive(mBagTips.transform, false);

        // The top bar dialog is opened 0.1 s later through DelayShowTopBar, not here.
        Invoke("DelayShowTopBar", 0.1f);

        // Re-enables the detail button in case OnItemxq had locked it when the panel was hidden,
        // since OnDisableShow cancels the pending reset.
        m_ButtonDetail.GetComponent<BoxCollider>().enabled = true;

        CommonTools.SetRenderActive(mBagUseWindow.gameObject.transform, false);
        CommonTools.SetRenderActive(m_BagSellWindow.gameObject.transform, false);

        // This is the bag manager's own list, so the two bubble passes below reorder it in place.
        // The first pass puts higher itemQuality earlier. The second moves higher-weight
        // categories ahead, and because it swaps only on a strict less-than, equal weights keep
        // their quality order.
        List<ItemDataInfo> listInfo = BagMgr.Instance.ItemList;
        //排序
        //首先按照品质排序
        for (int i = listInfo.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                if (listInfo[j].ItemConfig.itemQuality < listInfo[j + 1].ItemConfig.itemQuality)
                {
                    ItemDataInfo tempInfo = listInfo[j];
                    listInfo[j] = listInfo[j + 1];
                    listInfo[j + 1] = tempInfo;
                }
            }
        }
        //权重算法
        for (int i = listInfo.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                int lIndex1 = 0;
                int lIndex2 = 0;
                // Example: a CARDCHIP item (weight 3) directly before a PROPS item (weight 5)
                // gives 3 < 5, so the PROPS item moves ahead.
                if (m_SortMaps.TryGetValue((ITEMTYPE)listInfo[j].ItemConfig.category, out lIndex1)
                    && m_SortMaps.TryGetValue((ITEMTYPE)listInfo[j + 1].ItemConfig.category, out lIndex2))
                {
                    if (lIndex1 < lIndex2)
                    {
                        ItemDataInfo tempInfo = listInfo[j];
                        listInfo[j] = listInfo[j + 1];
                        listInfo[j + 1] = tempInfo;
                    }
                }
            }
        }

        if (listInfo.Count > 0)
        {
            // Opens the tips panel on the top item after sorting.
            OnItemClick(listInfo[0].Index);
        }
    }

    /// <summary>
    /// Opens the shared top bar dialog and keeps the instance for the leave sequences.
    /// </summary>
    void DelayShowTopBar()
    {
        m_CommonTopBar=(CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
    }

    void OnDisableShow()
    {
        // Drops a detail button reset still pending from OnItemxq; OnEnableShow re-enables the
        // button on the next show.
        CancelInvoke("ResetButtonState");

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_BAG_REFSH, onEventUiBagRefsh);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, onEventUseItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_SELLITEM, onEventBagSelLitem);
    }

    /// <summary>
    /// Not forced, so nothing is reloaded if all items are already shown.
    /// </summary>
    void OnShowFinish(GameObject obj)
    {
        InitBagInfo(ITEMTYPE.ITEMTYPE_ALL);
    }



    //事件
    public void onEventUiBagRefsh(GameEvent ge, EventParameter paramter)
    {
        // Forced reload of the current category, since item counts may have changed while the
        // category did not.
        InitBagInfo(mCutSelTogger, true);


        // If the selected item was sold or used up, its slot no longer resolves and the tips panel
        // is hidden. Otherwise the tips are redrawn with the new count.
        ItemDataInfo tempItemInfo = BagMgr.Instance.GetItemByIndex(mIndex);
        if (tempItemInfo == null)
        {
            OnTipHideFinish();
        }
        else
        {
            OnItemClick(mIndex);
        }
    }

    public void onEventBagSelLitem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sSellItem _sSellItem = paramter.msgParameter as MsgData_sSellItem;
        // Only a successful sale that earned gold shows the reward popup and records the analytics
        // entry.
        if (_sSellItem.result != 0)
            return;

        if (_sSellItem.gold==0)
            return;

        // The gold amount is wrapped as a single award entry so the shared reward tips can display
        // it.
        List<MsgData_sAwardItem> listAwardItem = new List<MsgData_sAwardItem>();
        MsgData_sAwardItem itemAward = new MsgData_sAwardItem();
        itemAward.itemid = 1;
        itemAward.itemcnt = _sSellItem.gold;
        listAwardItem.Add(itemAward);
        GetItemTips.SetTipsItem(listAwardItem);

        DataAnalyser.instance.Coin_Get("出售", DataEvent.DE_GOLD, itemAward.itemcnt, 0, MainRole.Instance.money);
    }

    public void onEventUseItem(GameEvent ge, EventParameter paramter)
    {
        MsgData_sUseItemResult _sUseItem = paramter.msgParameter as MsgData_sUseItemResult;
        if (_sUseItem.result != 0)
        {
            // A nonzero result from the server only shows a failure tip.
            Tips.SetTipsText("使用物品失败", "onEventUseItem");
        }
        else
        {

            //提醒用户使用批量使用了一个道具
            Configs.FunctionItemConfig setting = CsvLoader.GetRecordFunctionItemConfig(_sUseItem.id);

            //FunctionItemConfig.opType  1 的项目是宝箱类的
            if (setting != null && setting.opType == 1)
            {
                return;
            }

            if (_sUseItem.items.Count > 0)
            {
                MsgData_sAwardItem item  = _sUseItem.items[0];
                // The two special item ids are read from client settings by key and compared with
                // the first returned item.
                int tiliItemID = ClientSetting.Instance.GetIntValue("tiliItemid");
                int jinliItemID = ClientSetting.Instance.GetIntValue("jinliItemid");
                Configs.FunctionItemConfig config = CsvLoader.GetRecordFunctionItemConfig(item.itemid);
                // The per-unit gain defaults to 10 when the returned item has no config; otherwise
                // param[0] of its config is used. The shown gain is count times that, so 3 units
                // with a param[0] of 20 give +60. The same factor serves both branches below.
                int tiliNum = 10;
                if (config != null)
                {
                    tiliNum = config.param[0];
                }
                if (item.itemid == tiliItemID)
                {
                    CoreEntry.gAudioMgr.PlayUISound(300021);

                    DataAnalyser.instance.Coin_Get("使用体力丹", DataEvent.DE_TILI, item.itemcnt * tiliNum, item.itemcnt, MainRole.Instance.tili);

                    Tips.SetTipsText(string.Format("体力 +{0}", (item.itemcnt * tiliNum)), "tiliItemid");
                }
                else if (item.itemid == jinliItemID)
                {
                    CoreEntry.gAudioMgr.PlayUISound(300021);

                    DataAnalyser.instance.Coin_Get("使用精力丹", DataEvent.DE_JINLI, item.itemcnt * tiliNum, item.itemcnt, MainRole.Instance.huoli);

                    Tips.SetTipsText(string.Format("精力 +{0}", (item.itemcnt * tiliNum)), "tiliItemid");
                }
                else
                {
                    // Any other returned item opens the batch panel with the full returned list,
                    // not just the first entry.
                    BatchUseItemPanel _Panel = (BatchUseItemPanel)MainPanelMgr.Instance.ShowDialog("BatchUseItemPanel", true);
                    _Panel.ShowGetItems(_sUseItem.items);
                }
            }
        }
    } 

    public void OnItemxq()
    {
        // Locks the detail button for one second, until ResetButtonState runs, so repeated clicks
        // cannot start the action twice.
        m_ButtonDetail.GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetButtonState", 1.0f);

        ItemDataInfo item=null;
        BagMgr.Instance.GetItemByIndex(mIndex, out item);
        if (item == null)
        {
            return;
        }
        //道具大类：白银材料类小类的code=1    黄金?(武器，防具等    code=3)
        else if (item.Category == (int)ITEMTYPE.ITEMTYPE_PROPS && (item.SmallCategory == 1 || item.SmallCategory == 3))
        {
            sourceWindow.ShowSourceItem(item.ItemID);
            return;
        }
        //道具大类：消耗品类，小类 4 
        else if (item.Category == (int)ITEMTYPE.ITEMTYPE_PROPS && item.SmallCategory == 4)
        {
            // Branches are checked in order, so props items with small category 1 or 3 never reach
            // here.
            UseItem(item);
        }
        //材料类的，都有专门的界面
        else if (item.Category == 4)
        {
            sourceWindow.ShowSourceItem(item.ItemID);
            return;
        }
        //小类是道具
        else if (item.Category == (int)ITEMTYPE.ITEMTYPE_PROPS)
        {
            // Props items of any other small category are used as well.
            UseItem(item);
        }
        else
        {
            // Every remaining category shows where the item can be obtained.
            sourceWindow.ShowSourceItem(item.ItemID);
        }
    }

    void UseItem(ItemDataInfo item)
    {
        // A full bag stops the use and shows a tip.
        if (ItemCommonFunc.IsFullBag())
        {
            ItemCommonFunc.FullBagTips();
            return;
        }

        // A stack of more than one opens the use window to choose a quantity; a single item is
        // used at once with a count of 1.
        if (item.Count > 1)
        {
            CommonTools.SetRenderActive(mBagUseWindow.gameObject.transform, true);
            mBagUseWindow.InitWindowByDataInfo(item.Index, item);
            mBagUseWindow.StartTweenScale();
        }
        else
        {
            NetLogicGame.Instance.sendUseItem(item.Index, 1);
        }
    }

    void ResetButtonState()
    {
        m_ButtonDetail.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Sends a use request for one item of the given slot after waiting 1.5 s.
    /// </summary>
    IEnumerator OpenBookBox(ulong index)
    {
        yield return new WaitForSeconds(1.5f);
        NetLogicGame.Instance.sendUseItem(index, 1);
    }

    void GotoShopPanel()
    {
        // If the tips panel is showing, it slides back from -440 to -55 first and the top bar exit
        // starts 0.2 s later; otherwise the exit starts at once.
        if (CommonTools.IsRenderActive(mBagTips.transform))
        {
            TweenPosition tp = mBagTips.GetComponent<TweenPosition>();
            mBagTips.transform.localPosition = new Vector3(-440, 0, 0);
            tp.from = new Vector3(-440, 0, 0);
            tp.to = new Vector3(-55, 0, 0);
            tp.ResetToBeginning();
            tp.PlayForward();
            Invoke("PlayCommonTopBarLeave", 0.2f);
        }
        else
        {
            PlayCommonTopBarLeave();
        }
    }

    void PlayCommonTopBarLeave()
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits for the top bar's animation time before switching to the mall.
        Invoke("OnGoShopTipBackFinish", PanelMainUI.ANIM_TIME);
    }

    void OnGoShopTipBackFinish()
    {
        // Clears the grid cells before the mall panel takes over.
        m_GridItems.DestroyAll();
        m_CommonTopBar.Hide(true);
        MainPanelMgr.Instance.ShowPanel("MallUI", true);
    }

    public void OnItemcs()
    {
        //再丢弃前先判断是否打开了钥匙类 
        ItemDataInfo item = null;
        BagMgr.Instance.GetItemByIndex(mIndex, out item);
        if (item == null)
        {
            return;
        }

        Configs.FunctionItemConfig setting = CsvLoader.GetRecordFunctionItemConfig(item.ItemID);
        // Items with an opType 1 function config show the combine label on this button (see
        // OnItemClick), so this opens ChipPanel with param[1] instead of selling.
        if (setting != null && setting.opType == 1)
        {
            ChipPanel.ShowItem(setting.param[1]);
            return;
        }
        // A wing with any nonzero entry in its six ItemArray slots still holds skill stones and
        // cannot be sold.
        if (item != null && item.Category == (int)ITEMTYPE.ITEMTYPE_WING)
        {
            for (int i = 0; i < 6; i++)
            {
                if (item.ItemArray[i] != 0)
                {
                    Tips.SetTipsText("神翼上装备有技能石，必须将所有技能石卸下，才能出售", "OnItemcs");
                    return;
                }
            }
        }
        // The sell window is made visible and its scale tween started before its labels are
        // filled, all in the same frame.
        CommonTools.SetRenderActive(m_BagSellWindow.gameObject.transform, true);
        m_BagSellWindow.StartTweenScale();
        m_BagSellWindow.InitWindowByDataInfo(mIndex, item);
    }

    public void OnItemClick(ulong index)
    {
        CommonTools.SetRenderActive(mBagTips.transform, true);

        ItemDataInfo item = null;
        BagMgr.Instance.GetItemByIndex(index, out item);

        // Card chips also show the chip marker sprite; the quality frame is set the same way for
        // every category.
        if (item.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            CommonTools.SetRenderActive(mChipSprite.gameObject.transform, true);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuarity, item);
        }
        else
        {
            CommonTools.SetRenderActive(mChipSprite.gameObject.transform, false);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuarity, item);
        }

        ItemCommonFunc.SetIconBySplitName(ref mTipsIcon, item.ItemIcon);

        mTipNumber.text = string.Format("拥有 {0} [EEEEEE]件", "[36B23B]" + item.Count);
        mPrice.text = item.Price.ToString();

        //设置属性加成
        string strColor = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality);

        // Clears the previous item's text before adding this item's single description line.
        mTipsAttr.Clear();

        if (item.Category == (int)ITEMTYPE.ITEMTYPE_WING_STONE)
        {
            // Wing stones take their name and description from the skill description table, looked
            // up by ItemEquipAttr.mRefineExp. They fall back to the item's own name and
            // description when no record exists.
            Configs.SkillDesc data2 = CsvLoader.GetRecordSkillDesc(item.ItemEquipAttr.mRefineExp);
            if (data2 != null)
            {
                mTipsName.text = strColor + data2.name;
                mTipsAttr.Add(data2.desc);
            }
            else
            {
                mTipsName.text = strColor + item.ItemName;
                mTipsAttr.Add(item.ItemConfig.description);
            }
        }
        else
        {
            mTipsName.text = strColor + item.ItemName;
            mTipsAttr.Add(item.ItemConfig.description);
        }

        //丢弃按键

        mIndex = index;
        // Selling is disabled for items worn by a role, that is, items with a nonzero mRoleID.
        mTipbtnCs.enabled = !(item.ItemEquipAttr.mRoleID != 0);
        if (item.ItemEquipAttr.mRoleID != 0)
        {
            //改为禁用的背景
            mTipbtnCs.SetState(UIButtonColor.State.Hover, true);
        }
        else
        {
            mTipbtnCs.SetState(UIButtonColor.State.Normal, true);
        }

        //默认按钮文本为详情
        m_LabelTipsOpt.text = "详情";
        //道具大类：白银材料类小类的code=1
        if (item.Category == (int)ITEMTYPE.ITEMTYPE_PROPS && item.SmallCategory == 1)
        {
            m_LabelTipsOpt.text = "详情";
        }
        else if (item.Category == (int)ITEMTYPE.ITEMTYPE_PROPS)
        {
            // Every other props item shows the use label; all remaining categories keep the detail
            // label.
            m_LabelTipsOpt.text = "使用";
        }

        CommonTools.SetRenderActive(mBagTips.transform, true);

        m_LabelTipsLeftSale.text = "出售";
        //宝箱类型
        Configs.FunctionItemConfig setting = CsvLoader.GetRecordFunctionItemConfig(item.ItemID);
        // Items with an opType 1 function config switch the left label to combine and the right
        // label back to detail, matching the ChipPanel path in OnItemcs.
        if (setting != null && setting.opType == 1)
        {
            m_LabelTipsLeftSale.text = "合成";
            m_LabelTipsOpt.text = "详情";
        }


        // Slides the tips panel from -55 to -440 on the x axis; OnTipHideFinish and the leave
        // sequences set up the reverse.
        TweenPosition tweenPosition = mBagTips.GetComponent<TweenPosition>();
        tweenPosition.from = new Vector3(-55, 0, 0);
        tweenPosition.to = new Vector3(-440, 0, 0);
        tweenPosition.PlayForward();
    }

    public void OnClassifyToggleClick(GameObject toggleObj)
    {
        // Not forced, so clicking the toggle that is already selected does not rebuild the grid.
        InitBagInfo(toggleObj.GetComponent<ClassifyToggle>().m_Type);

        TweenPosition tweenPosition = mBagTips.GetComponent<TweenPosition>();
        // If the tips are visible, they slide back and are reset and hidden by OnTipHideFinish 0.3
        // s later.
        if (CommonTools.IsRenderActive(mBagTips.transform))
        {
            mBagTips.transform.localPosition = new Vector3(-440, 0, 0);
            tweenPosition.from = new Vector3(-440, 0, 0);
            tweenPosition.to = new Vector3(-55, 0, 0);
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
            Invoke("OnTipHideFinish", 0.3f);
        }
    }

    public void OnBagTypeToggleClick(GameObject __obj)
    {

        // Maps toggle object names to categories. Any other name leaves the grid unchanged but is
        // still logged.
        if (__obj.name == "All")
        {
            InitBagInfo(ITEMTYPE.ITEMTYPE_ALL);
        }
        else if (__obj.name == "Equip")
        {
            InitBagInfo(ITEMTYPE.ITEMTYPE_EQUIP);
        }
        else if (__obj.name == "Expend")
        {
            InitBagInfo(ITEMTYPE.ITEMTYPE_EXPEND);
        }
        else if (__obj.name == "Lection")
        {
            InitBagInfo(ITEMTYPE.ITEMTYPE_EQUIP_CHIP);
        }
        else if (__obj.name == "Other")
        {
            InitBagInfo(ITEMTYPE.ITEMTYPE_OTHER);
        }
        LogMgr.UnityLog(__obj.name);
    }

    void InitBagInfo(ITEMTYPE type, bool bForce = false)
    {
        //处理不需要修改时的更新
        if (!bForce)
        {
            // Same category without force: the grid already shows it.
            if (mCutSelTogger == type)
            {
                return;
            }
        }

        mCutSelTogger = type;
        List<ItemDataInfo> list = null;

        if (type == ITEMTYPE.ITEMTYPE_ALL)
        {
            list = BagMgr.Instance.ItemList;
        }
        else if (type == ITEMTYPE.ITEMTYPE_METRAIAL)
        {
            //所有装备碎片(类型 12)  所有飞道具(类型为17)   所有飞升技能(类型为19)
            list = BagMgr.Instance.GetItemListByType(type);

            // The materials tab also gathers wings, wing chips and wing stones into the same list.
            List<ItemDataInfo> wing = BagMgr.Instance.GetItemListByType((ITEMTYPE)ITEMTYPE.ITEMTYPE_WING);

            List<ItemDataInfo> wingChip = BagMgr.Instance.GetItemListByType((ITEMTYPE)ITEMTYPE.ITEMTYPE_WING_CHIP);

            List<ItemDataInfo> wings = BagMgr.Instance.GetItemListByType((ITEMTYPE)ITEMTYPE.ITEMTYPE_WING_STONE);
            list.AddRange(wing);
            list.AddRange(wingChip);
            list.AddRange(wings);

            //移除正在穿戴的神翼
            for (int i = 0; i < list.Count; i++)
            {
                // Removes worn wings and any wing stone whose slot index appears in one of a
                // wing's six ItemArray entries. After each removal i is decremented, so the
                // element that shifts into position i is still checked.
                if (list[i].ItemEquipAttr.mRoleID != 0 && list[i].Category == (int)ITEMTYPE.ITEMTYPE_WING)
                {
                    list.RemoveAt(i);
                    i--;
                }else if( list[i].Category == (int)ITEMTYPE.ITEMTYPE_WING_STONE )
                {
                    List<ItemDataInfo> everSkillStones = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_WING);
                    bool removeWallSkill = false;
                    // Stops scanning wings once the stone is found; the inner break only leaves
                    // the six-slot loop.
                    for( int j = 0 ; j < everSkillStones.Count && removeWallSkill == false; j ++ )
                    {
                        for( int k = 0; k < 6; k ++ )
                        {
                            if (everSkillStones[j].ItemArray[k] == list[i].Index)
                            {
                                removeWallSkill=true;
                                break;
                            }
                        }
                    }

                    if (removeWallSkill)
                    {
                        list.RemoveAt(i);
                        i--;
                    }

                }
            }
        }
        else
        {
            list = BagMgr.Instance.GetItemListByType(type);
        }

       
        // Same two bubble passes as in OnEnableShow: quality descending first, then category
        // weight descending, with equal weights keeping their quality order.
        for (int i = list.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                if (list[j].ItemConfig.itemQuality < list[j + 1].ItemConfig.itemQuality)
                {
                    ItemDataInfo tempInfo = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = tempInfo;
                }
            }
        }

        //权重算法
        for (int i = list.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                int lIndex1 = 0;
                int lIndex2 = 0;
                if (m_SortMaps.TryGetValue((ITEMTYPE)list[j].ItemConfig.category, out lIndex1)
                    && m_SortMaps.TryGetValue((ITEMTYPE)list[j + 1].ItemConfig.category, out lIndex2))
                {
                    if (lIndex1 < lIndex2)
                    {
                        ItemDataInfo tempInfo = list[j];
                        list[j] = list[j + 1];
                        list[j + 1] = tempInfo;
                    }
                }
            }
        }

        //创建格子
        List<object> gridList = new List<object>();
        // Each cell's data pairs the item with OnItemClick, which BagItemDynamic.Init stores as
        // its click handler.
        for (int i = 0; i < list.Count; i++)
        {
             BagItemDynamic.ItemData data=new BagItemDynamic.ItemData();
             data.mItem = list[i];
             data.mClickCallBack = OnItemClick;
             gridList.Add(data);
        }


        GameObject itemPrefab = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Bag/BagItemDynamic", 0.0f, string.Empty, true);
        // Passes the cell prefab and the ItemData list to mDragParent; BagItemDynamic.Init expects
        // each entry to be an ItemData.
        mDragParent.Init(itemPrefab, 40, gridList, 85, 85, 5, false, false, true);
    }


    /// <summary>
    /// Puts the tips panel back at -55 and rewinds its tween to the -55 to -440 direction before
    /// hiding it, so the next OnItemClick slides it in from the start.
    /// </summary>
    void OnTipHideFinish()
    {
        mBagTips.transform.localPosition = new Vector3(-55, 0, 0);
        TweenPosition tweenPosition = mBagTips.GetComponent<TweenPosition>();
        tweenPosition.from = new Vector3(-55, 0, 0);
        tweenPosition.to = new Vector3(-440, 0, 0);
        tweenPosition.ResetToBeginning();

        CommonTools.SetRenderActive(mBagTips.transform, false);
    }

    /// <summary>
    /// Returning through the panel manager uses the same animated exit as the back button.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        OnBack();
    }
    public void OnBack()
    {
        // When the tips are visible, they slide out and the top bar exit starts after 0.2 s;
        // otherwise the exit starts immediately.
        if (CommonTools.IsRenderActive(mBagTips.transform))
        {
            TweenPosition tp = mBagTips.GetComponent<TweenPosition>();
            mBagTips.transform.localPosition = new Vector3(-440, 0, 0);
            tp.from = new Vector3(-440, 0, 0);
            tp.to = new Vector3(-55, 0, 0);
            tp.ResetToBeginning();
            tp.PlayForward();
            Invoke("CommonTopBarLeave", 0.2f);
        }
        else
        {
            CommonTopBarLeave();
        }
    }

    void CommonTopBarLeave()
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("OnTipBackFinish", PanelMainUI.ANIM_TIME);
    }

    void OnTipBackFinish()
    {
        CommonTools.SetRenderActive(mBagTips.transform, false);
        m_CommonTopBar.Hide(true);
        // Control returns to the previous panel only after the tips and the top bar are hidden.
        MainPanelMgr.Instance.ReturnPrePanel(true);
    }

    public override string getPanelName()
    {
        return "包裹";
    }
}

/// <summary>
/// Bag cell that stores a slot index and forwards clicks, with that index, to a registered
/// callback.
/// </summary>
public class BagItem : MonoBehaviour
{
    public ulong index;
    public UISprite icon;
    public UISprite Quarity;
    public UISprite mHit;//我是否穿戴
    public UILabel m_LabelNumber;
    public UISprite chipSprite;
    public UITexture m_TextureQuality;
    public UITexture m_TextureQualityfang;

    public delegate void ItemOnClickDelegate(ulong index);

    ItemOnClickDelegate mItemOnClick = null;

    // Use this for initialization
    void Start()
    {
    }

    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    /// <summary>
    /// NGUI sends OnClick when the cell is clicked; without a registered callback the click is
    /// ignored.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(index);
        }
    }

}

/// <summary>
/// Grid cell for the drag grid. Init receives an ItemData built by InitBagInfo, takes its click
/// callback and draws the item. Clicks pass the cell's slot index to that callback, which is
/// BagFrameImpl.OnItemClick.
/// </summary>
public class BagItemDynamic : BaseDragChild
{
    public ulong index;
    public UISprite icon;
    public UISprite Quarity;
    public UISprite mHit;//我是否穿戴
    public UILabel m_LabelNumber;
    public UISprite chipSprite;
    public UITexture m_TextureQuality;
    public UITexture m_TextureQualityfang;

    public delegate void ItemOnClickDelegate(ulong index);

    ItemOnClickDelegate mItemOnClick = null;

    // Use this for initialization
    void Start()
    {
    }

    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(index);
        }
    }

    public void InitData(ItemDataInfo info)
    {
        index = info.Index;

        if (info.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            chipSprite.gameObject.SetActive(true);
            ItemCommonFunc.setQuartyByItemDataInfo(ref Quarity, info);
        }
        else
        {
            chipSprite.gameObject.SetActive(false);
            ItemCommonFunc.setQuartyByItemDataInfo(ref Quarity, info);
        }

        ItemCommonFunc.SetIconBySplitName(ref icon, info.ItemIcon);
        // The worn marker shows only when a role wears the item.
        mHit.gameObject.SetActive(info.ItemEquipAttr.mRoleID != 0);

        m_LabelNumber.text = info.Count.ToString();

    }

    public override void Init(object data)
    {
        // Expects an ItemData; the callback set here replaces any set through registerItemOnClick.
        ItemData itemData = data as ItemData;
        mItemOnClick = itemData.mClickCallBack;
        InitData(itemData.mItem);
        // Cells are drawn at 0.8 scale.
        this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// Per-cell payload built by InitBagInfo: the item to draw and the handler its clicks call.
    /// </summary>
    public class ItemData
    {
        public ItemDataInfo mItem;
        public ItemOnClickDelegate mClickCallBack;
    }
}
}
