/*
 * Shows one day of the Baowu activity at a time: its prize, a point progress bar with a buy or
 * claim button, and three task rows. Show locks the tabs for days not yet reached. ShowInfo
 * redraws everything from the static mIndex, that day's config record and the manager's cached
 * info. Server replies arrive as events while the panel is enabled, and each handler patches the
 * cached day entry in place and redraws. Buttons send requests through NetLogicGame, and rows
 * report clicks through delegates set in ShowInfo.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class BaowuOperatingActivityPanel : BaseActivitySinglePanel
{
    public GameObject mGetAward;
    public GameObject mBtnBuy;

    public UILabel mLabelBuyLabel;
    public UILabel mLabelYuanbao;
    public UISlider mSlider;
    public UIToggle[] mToggle;
    public GameObject[] mSpriteHint;
    public GameObject[] mSpriteNoOpen;
    public UISprite mQuality;
    public UISprite mIcon;
    public BaowuOperatingActivityItem[] mItems;

    /// <summary>
    /// 0-based index of the selected day tab. It is static, so the choice survives closing and
    /// reopening the panel, and the buy, detail and row handlers all read it.
    /// </summary>
    public static int mIndex;

    /// <summary>
    /// Price remembered by OnBtnBuy so OnBtnBuyClick can log it after the confirmation dialog.
    /// </summary>
    int useYuanbao;

    //--------------------------------------------------
    public void OnToggleStateChange(GameObject obj)
    {
        // Toggle GameObjects must be named with their 0-based day index, because the name is
        // parsed as the tab index.
        int index = int.Parse(obj.name);
        mIndex = index;
        ShowInfo();
    }

    #region 生命周期

    void Awake()
    {
        UIEventListener.Get(mBtnBuy).onClick = OnBtnBuy;
        UIEventListener.Get(mQuality.gameObject).onClick = OnBaoItemDis;
        for (int i = 0; i < mToggle.Length; i++)
        {
            UIEventListener.Get(mToggle[i].gameObject).onClick = OnToggleStateChange;
        }
    }

    void Start()
    {
    }

    public override void Show()
    {
        base.Show();
        int day = SevenDaysAwardMgr.Instance.GetToDay() + 1;

        for (int i = 0; i < mToggle.Length; i++)
        {
            // Tab i opens once today reaches open day + i. With open day 5 and today 6, tabs 0 and
            // 1 are clickable and the rest are marked not open.
            bool isOpen = day >= (i + CsvMgr.GetGlobalConfig().BaoWuHDOpenDay);
            BoxCollider icound = mToggle[i].GetComponent<BoxCollider>();
            UISprite spr = mToggle[i].GetComponent<UISprite>();
            icound.enabled = isOpen;
            mSpriteNoOpen[i].SetActive(!isOpen);
        }

        ShowInfo();
    }

    void OnEnable()
    {
        // Handlers are attached only while the panel is enabled and removed in OnDisable, so a
        // hidden panel does not redraw.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnBaowuFinishTask);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnBaowuBuyPoint);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHDINFO, OnGetBaowuHDInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWUHD, OnGetBaowuHD);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, OnBaowuFinishTask);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, OnBaowuBuyPoint);
    }

    public override void Hide()
    {
        base.Hide();
    }

    #endregion

    public void OnGetBaowuHDInfo(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGetBaoWuHDInfo msg = paramter.msgParameter as MsgData_sGetBaoWuHDInfo;
        // ShowInfo reads the manager's cached info, which the manager's own listener for this
        // event fills.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        ShowInfo();
    }
    void OnGetBaowuHD(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGetBaoWuHD baowu = paramter.msgParameter as MsgData_sGetBaoWuHD;

        // Builds a one-item award list so the shared GetItemTips popup can show the prize and its
        // count.
        MsgData_sUseItemResult itemResult = new MsgData_sUseItemResult();
        itemResult.items = new System.Collections.Generic.List<MsgData_sAwardItem>();
        MsgData_sAwardItem item = new MsgData_sAwardItem();
        item.itemid = (int)baowu.itemid;
        item.itemcnt = (int)baowu.count;
        itemResult.items.Add(item);
        GetItemTips.SetTipsItem(itemResult.items, string.Empty, null);

        MsgData_sGetBaoWuHDInfo msg = BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo;
        MsgData_sGetBaoWuHDInfoItem recordinfo = null;
        // baowu.day is 1-based. Setting bGet locally makes ShowInfo switch the button to the
        // claimed state at once.
        int index = baowu.day - 1;
        if (msg != null)
        {
            recordinfo = msg.Infos[index];
            recordinfo.bGet = 1;
        }

        ShowInfo();
    }
    void OnBaowuFinishTask(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBaowuHDFinshTask task = paramter.msgParameter as MsgData_sBaowuHDFinshTask;
        MsgData_sGetBaoWuHDInfo msg = BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo;
        MsgData_sGetBaoWuHDInfoItem recordinfo = null;
        // Day and task indices arrive 1-based. For example, day 2, task 3 flags
        // Infos[1].taskflag[2] and adds record 2's itempoint[2] to that day's points.
        int dayindex = task.day - 1;
        int taskoindex = task.taskindex - 1;
        if (msg != null)
        {
            if (msg.Infos.Count > taskoindex)
            {
                recordinfo = msg.Infos[dayindex];
                recordinfo.taskflag[taskoindex] = 1;
                baohutaozhuanghd record = CsvLoader.GetRecordbaohutaozhuanghd(dayindex + 1);
                if (record != null)
                {
                    recordinfo.point += (ushort)(record.itempoint[taskoindex]);
                }
                RENNOTIA.Tips.SetTipsText("领取成功", "OnBaowuFinishTask");

            }
        }

        ShowInfo();
    }
    void OnBaowuBuyPoint(GameEvent ge, EventParameter paramter)
    {
        MsgData_sBaowuHDBuyPoint buypoint = paramter.msgParameter as MsgData_sBaowuHDBuyPoint;
        MsgData_sGetBaoWuHDInfo msg = BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo;
        MsgData_sGetBaoWuHDInfoItem recordinfo = null;
        int dayindex = buypoint.day - 1;
        if (msg != null)
        {
            if (msg.Infos.Count > dayindex)
            {
                recordinfo = msg.Infos[dayindex];
                if (recordinfo != null)
                {
                    // Increasing BuyTimes moves the next price to the following buyprice entry,
                    // while the point total comes from the server.
                    recordinfo.BuyTimes += 1;
                    recordinfo.point = buypoint.point;
                }
            }
        }
        ShowInfo();
        RENNOTIA.Tips.SetTipsText("购买成功", "OnBaowuBuyPoint");

    }

    //--------------------------------------------------
    /// <summary>
    /// 显示信息
    /// </summary>
    public void ShowInfo()
    {
        // Tells other UI to refresh their hint sprites, then this panel redraws its own.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_REFSH_OPERATIONAL_HINTSPRITE, null);
        int day = SevenDaysAwardMgr.Instance.GetToDay() + 1;
        // Calendar day on which the selected tab's tasks are active; row buttons only appear when
        // today equals it.
        int openday = mIndex + CsvMgr.GetGlobalConfig().BaoWuHDOpenDay;

        if (mSpriteHint.Length > mIndex)
        {
            mSpriteHint[mIndex].SetActive(BaowuOperatingActivityMgr.Instance.ISDayUIHint(mIndex));
        }

        Configs.baohutaozhuanghd record = CsvLoader.GetRecordbaohutaozhuanghd(mIndex + 1);
        if (record == null)
        {
            return;
        }
        ItemDataInfo icon_info = BagMgr.GetItemFromItemDescConfig(record.itemid);
        ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, icon_info);
        ItemCommonFunc.SetIconBySplitName(ref mIcon, icon_info.ItemIcon);

        MsgData_sGetBaoWuHDInfo msg = BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo;
        MsgData_sGetBaoWuHDInfoItem recordinfo = null;

        if (msg != null)
        {
            if (msg.Infos.Count > mIndex)
            {
                recordinfo = msg.Infos[mIndex];
            }
        }
        int point = 0;
        if (recordinfo != null)
        {
            point = recordinfo.point;
        }
        // Fraction of needpoint reached: 30 of 120 points gives 0.25.
        mSlider.value = point / (float)record.needpoint;

        //进度UI
        mLabelYuanbao.gameObject.SetActive(true);
        // The three widgets are reset first, and the branch below then picks one of three states:
        // buying points, claiming the prize, or already claimed.
        mBtnBuy.gameObject.SetActive(true);
        mGetAward.SetActive(false);
        if (point < record.needpoint)
        {
            mLabelBuyLabel.text = "购买";
            if (recordinfo != null)
                if (record.buyprice.Length > recordinfo.BuyTimes && recordinfo.BuyTimes >= 0)
                {
                    // The price shown is the entry for the number of purchases made so far. Once
                    // BuyTimes passes the end of the list, the label keeps its earlier text.
                    mLabelYuanbao.text = string.Format("{0}元宝", record.buyprice[recordinfo.BuyTimes]);
                }
        }
        else if (point >= record.needpoint)
        {
            // Hiding the price label switches OnBtnBuy from buying to sending the claim request,
            // so this label's visibility sets the button's mode.
            mLabelYuanbao.gameObject.SetActive(false);

            if (recordinfo != null && recordinfo.bGet != 1)
            {
                mLabelBuyLabel.text = "领取";
            }
            else
            {
                mBtnBuy.gameObject.SetActive(false);
                mGetAward.SetActive(true);
            }
        }

        //ITEM信息
        for (int i = 0; i < 3; i++)
        {
            // Each of the three rows reads index i of the record's task arrays, so those arrays
            // must hold three entries. Missing entries in the day's progress or flag lists count
            // as progress 0 and not claimed.
            BaowuOperatingActivityItem item = mItems[i];
            item.mDesc.text = string.Format("{0}\n奖励：{1}进度", record.taskdesc[i], record.itempoint[i]);

            uint cur = 0;

            if (recordinfo != null)
            {
                if (recordinfo.taskinfos.Count > i)
                {
                    cur = recordinfo.taskinfos[i];
                }
                bool taskFlag = false;
                if (recordinfo.taskflag.Count > i)
                {
                    taskFlag = recordinfo.taskflag[i] == 1;
                }
                // On the tab's own day, a row shows exactly one of three things: finished, go-to
                // with the count, or claim. With target 5, progress 3 shows go-to and 3/5, and
                // progress 5 shows claim. On other days only the not-finished marker shows.
                item.mFinish.SetActive(taskFlag && day == openday);
                item.mBtnGoto.SetActive((!taskFlag) && (record.tiaojian[i] > cur) && day == openday);
                item.mCount.gameObject.SetActive(item.mBtnGoto.activeSelf);
                item.mGetAward.SetActive((!taskFlag) && record.tiaojian[i] <= cur && day == openday);
                if (day == openday)
                {
                    item.mNoFinish.SetActive(false);
                }
                else
                {
                    item.mNoFinish.SetActive(day != openday);
                }
            }
            item.mCount.text = string.Format("{0}/{1}", cur, record.tiaojian[i]);

            ItemCommonFunc.SetIconBySplitName(ref item.mIcon, record.taskicon[i]);
            ItemCommonFunc.SetIconBySplitName(ref item.mIconname, record.taskiconword[i]);
            item.mIconname.MakePixelPerfect();
            // The row keeps its day, task index and goto panel so the shared delegates below can
            // tell which task was clicked.
            item.mIndex = mIndex;
            item.mSubIndex = i;
            item.mStrPanelGoto = record.taskgoto[i];
            item.mCallbackBtnGoto = DelegateBtnGoto;
            item.mCallbackGetAward = DelegateGetAward;
        }
    }

    public void DelegateBtnGoto(BaowuOperatingActivityItem item)
    {
        AchieveMgr.Instance.OnGoToActiveTarget(item.mStrPanelGoto);
    }

    public void DelegateGetAward(BaowuOperatingActivityItem item)
    {
        // Sends only the row's 1-based task index.
        NetLogicGame.Instance.sendGetBaoWuHdFinishTask((byte)(item.mSubIndex + 1));
    }

    #region UI事件
    public void OnBtnReturn(GameObject obj)
    {
        // Falls back to the main UI when there is no previous panel to return to.
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI");
        }
    }

    public void OnBtnBuy(GameObject obj)
    {
        baohutaozhuanghd record = CsvLoader.GetRecordbaohutaozhuanghd(mIndex + 1);
        if (record == null)
        {
            return;
        }

        byte index = (byte)(mIndex + 1);
        // A visible price label means points are still short, so this asks for confirmation to
        // buy. A hidden one means the target is reached, so it requests the day's prize.
        if (mLabelYuanbao.gameObject.activeSelf)
        {
            MsgData_sGetBaoWuHDInfo msg = BaowuOperatingActivityMgr.Instance.mBaoWuHDInfo;
            MsgData_sGetBaoWuHDInfoItem recordinfo = null;
            if (msg != null)
            {
                if (msg.Infos.Count > mIndex)
                {
                    recordinfo = msg.Infos[mIndex];
                }
            }

            if (recordinfo != null)
            {
                if (record.buyprice.Length > recordinfo.BuyTimes && recordinfo.BuyTimes >= 0)
                {
                    int needYb = record.buyprice[recordinfo.BuyTimes];
                    // The balance is checked on the client before the dialog, so a short balance
                    // gets a tip instead of a request.
                    if (needYb > MainRole.Instance.yuanbao)
                    {
                        Tips.SetTipsText("元宝不足", "OnBtnBuy");
                        return;
                    }
                    useYuanbao = needYb;
                    RENNOTIA.TipsDialog.SetTipsText(string.Format("是否花费{0}元宝购买{1}进度", record.buyprice[recordinfo.BuyTimes], record.buypoint), OnBtnBuyClick, null);
                }
            }
        }
        else
        {
            NetLogicGame.Instance.sendGetBaoWuHd(index);
        }
    }

    public void OnBtnBuyClick()
    {
        // The remaining balance logged is computed locally, before the server confirms the
        // purchase.
        DataAnalyser.instance.Coin_Use("购买宝物套装进度", DataEvent.DE_YUANBAO, useYuanbao, MainRole.Instance.yuanbao - useYuanbao);
        byte index = (byte)(mIndex + 1);
        NetLogicGame.Instance.sendGetBaoWuHdBuyPoint(index);
    }

    public void OnBaoItemDis(GameObject obj)
    {
        // Opens the detail tip for the selected day's prize item when its quality frame is
        // clicked.
        baohutaozhuanghd record = CsvLoader.GetRecordbaohutaozhuanghd(mIndex + 1);
        if (record == null)
        {
            return;
        }

        ItemDetailDynamicTips tips = (ItemDetailDynamicTips)MainPanelMgr.Instance.ShowDialog("ItemDetailDynamicTips");
        tips.SetDetail(record.itemid);      
    }

    #endregion
}
