/*
 * Shows three card offers side by side and, for each, turns two daily-task flags into one of three
 * button states: a USD price to buy, a claim button, or a greyed claimed label. Awake caches the
 * child widgets by path and reads the task and recharge ids from the global config. Every enable
 * subscribes to task and recharge events and redraws through ShowInfo. A click either starts a
 * purchase through goBuy, which reads the shared mRechargeID that the handler has just set, or
 * sends a claim request. The reply to that request arrives in OnEvent_DAILYTASK_GETAWARD, which
 * shows the rewards and redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
/// <summary>
/// 月卡界面
/// </summary>
public class MonthCardPanel : BaseActivitySinglePanel
{
    private const string mReturnBtn = "ScaleContainer/returnBtn";
    private const string mMask = "mask";

    //普通月卡
    private const string leftGetCard = "ScaleContainer/GameObject/leftsprite/leftGetCard";
    private const string leftGetCardLabel = "ScaleContainer/GameObject/leftsprite/leftGetCard/Label";
    private const string leftdescLabel = "ScaleContainer/GameObject/leftsprite/leftlabel";
    private const string leftNewDEsclabel = "ScaleContainer/GameObject/leftsprite/leftNewDEsclabel";

    //至尊月卡
    private const string rightGetCard = "ScaleContainer/GameObject/rightsprite/rightGetCard";
    private const string rightGetCardLabel = "ScaleContainer/GameObject/rightsprite/rightGetCard/Label";
    private const string rightdescLabel = "ScaleContainer/GameObject/rightsprite/rightlabel";
    private const string rightNewDEsclabel = "ScaleContainer/GameObject/rightsprite/leftNewDEsclabel";

    //终生卡
    private const string rightZhongShenGetCard = "ScaleContainer/GameObject/rightZhongShenprite/rightGetCard";
    private const string rightZhongShenGetCardLabel = "ScaleContainer/GameObject/rightZhongShenprite/rightGetCard/Label";
    private const string rightZhongShendescLabel = "ScaleContainer/GameObject/rightZhongShenprite/rightlabel";
    private const string rightZhongShenNewDEsclabel = "ScaleContainer/GameObject/rightZhongShenprite/leftNewDEsclabel";

    private GameObject mMaskobj;
    private GameObject mReturnBtnobj;
    private GameObject mLeftGetCardBtn;
    private GameObject mRightGetCardBtn;
    private GameObject mRightZhongShenGetCardBtn;

    private GameObject mLeftGetCardBtnEff;
    private GameObject mRightGetCardBtnEff;
    private GameObject mRightZhongShenGetCardBtnEff;

    private UILabel mLeftGetcardBtnLabel;
    private UILabel mRightGetcardBtnLabel;
    private UILabel mRightZhongShenGetcardBtnLabel;

    private UILabel mLeftdescLabel;
    private UILabel mRighdescLabel;
    private UILabel mRighZhongShendescLabel;

    private UILabel mLeftNewDEsclabel;
    private UILabel mRighNewDEsclabel;
    private UILabel mRighZhongShenNewDEsclabel;

    /// <summary>
    /// Daily-task ids for the three cards. Awake overwrites these defaults from the global config,
    /// and ShowInfo and the click handlers look each one up with CsvLoader.GetRecordDailyTask.
    /// </summary>
    int m_monthcardputuId = 26;
    int m_monthcardpzhizhunId = 27;
    int m_monthcardpzhongshenId = 26;

    /// <summary>
    /// Recharge ids for the three cards, also overwritten in Awake. They select the price shown,
    /// the desc2 text and what goBuy pays for.
    /// </summary>
    int m_monthcardputuBuyId = 8;
    int m_monthcardpzhizhunBuyId = 9;
    int m_monthcardpzhongshenBuyId = 7;

    /// <summary>
    /// Recharge id of the card last clicked. Each click handler sets it before calling goBuy, which
    /// reads this field instead of taking a parameter, so the order of those two steps matters.
    /// </summary>
    int mRechargeID = 1;

    public MonthCardPanel()
    {
       
    }

    /// <summary>
    /// Loads a prefab through the resource loader and returns a new instance of it, or returns null
    /// without instantiating when the load yields no GameObject.
    /// </summary>
    private GameObject InstantiateResource(string strPrefab)
    {
        GameObject result = CoreEntry.gResLoader.Load(strPrefab, 0, string.Empty, true) as GameObject;

        if (null == result)
        {
            return result;
        }

        // UI需要立即显示，不能等待
        result = GameObject.Instantiate(result) as GameObject;
        return result;
    }

    void Awake()
    {
        // The mask and the return button both close the panel through OnClose. A path that finds
        // no child throws here when .gameObject is read.
        mMaskobj = transform.FindChild(mMask).gameObject;
        mReturnBtnobj = transform.FindChild(mReturnBtn).gameObject;

        if (mReturnBtnobj != null)
        {
            UIEventListener.Get(mReturnBtnobj).onClick = OnClose;
        }

        UIEventListener.Get(mMaskobj).onClick = OnClose;

        mLeftGetCardBtn = transform.FindChild(leftGetCard).gameObject;
        mRightGetCardBtn = transform.FindChild(rightGetCard).gameObject;
        mRightZhongShenGetCardBtn = transform.FindChild(rightZhongShenGetCard).gameObject;

        // Each buy button has a child named Texture holding an effect, which ShowInfo shows only
        // while that card can be claimed.
        mLeftGetCardBtnEff = mLeftGetCardBtn.transform.FindChild("Texture").gameObject;
        mRightGetCardBtnEff = mRightGetCardBtn.transform.FindChild("Texture").gameObject;
        mRightZhongShenGetCardBtnEff = mRightZhongShenGetCardBtn.transform.FindChild("Texture").gameObject;

        UIEventListener.Get(mLeftGetCardBtn).onClick = OnLeftCardBtn;
        UIEventListener.Get(mRightGetCardBtn).onClick = OnRightCardBtn;
        UIEventListener.Get(mRightZhongShenGetCardBtn).onClick = OnRightZhongShenCardBtn;


        mLeftGetcardBtnLabel = mLeftGetCardBtn.transform.FindChild("Label").GetComponent<UILabel>();
        mRightGetcardBtnLabel = mRightGetCardBtn.transform.FindChild("Label").GetComponent<UILabel>();
        mRightZhongShenGetcardBtnLabel = mRightZhongShenGetCardBtn.transform.FindChild("Label").GetComponent<UILabel>();

        mLeftdescLabel = transform.FindChild(leftdescLabel).gameObject.GetComponent<UILabel>();
        mRighdescLabel = transform.FindChild(rightdescLabel).gameObject.GetComponent<UILabel>();
        mRighZhongShendescLabel = transform.FindChild(rightZhongShendescLabel).gameObject.GetComponent<UILabel>();


        mLeftNewDEsclabel = transform.FindChild(leftNewDEsclabel).gameObject.GetComponent<UILabel>();
        mRighNewDEsclabel = transform.FindChild(rightNewDEsclabel).gameObject.GetComponent<UILabel>();
        mRighZhongShenNewDEsclabel = transform.FindChild(rightZhongShenNewDEsclabel).gameObject.GetComponent<UILabel>();

        // Config values replace the field defaults, so the ids in use are whatever the global
        // config holds when Awake runs.
        m_monthcardputuId = CsvMgr.GetGlobalConfig().monthcardputuId;
        m_monthcardpzhizhunId = CsvMgr.GetGlobalConfig().monthcardpzhizunId;
        m_monthcardpzhongshenId = CsvMgr.GetGlobalConfig().monthcardpZhongShenId;

        m_monthcardputuBuyId = CsvMgr.GetGlobalConfig().monthcardputuBuyId;
        m_monthcardpzhizhunBuyId = CsvMgr.GetGlobalConfig().monthcardpzhizunBuyId;
        m_monthcardpzhongshenBuyId = CsvMgr.GetGlobalConfig().monthcardpZhongShenBuyId;
    }

    // Use this for initialization
    void Start()
    {
	
    }

    void OnEnable()
    {
        // Task updates and recharge info both redraw through the same handler, and claim replies
        // go to OnEvent_DAILYTASK_GETAWARD. The RemoveListener calls in OnDisable must name the
        // same event and handler pairs.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_UPDATE, OnEvent_DAILYTASK_UPDATE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, OnEvent_DAILYTASK_GETAWARD);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEvent_DAILYTASK_UPDATE);

        // Redraws immediately on every enable, so the buttons reflect the current flags without
        // waiting for an event.
        OnWindowShowFinish(null);
    }


    /// <summary>
    /// Ignores the event payload and redraws all three cards.
    /// </summary>
    public void OnEvent_DAILYTASK_UPDATE(GameEvent ge, EventParameter paramter)
    {
        ShowInfo();
    }

    /// <summary>
    /// Unsubscribes when the panel is deactivated by OnHideFinish, so events do not redraw a hidden
    /// panel.
    /// </summary>
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_UPDATE, OnEvent_DAILYTASK_UPDATE);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DAILYTASK_GETAWARD, OnEvent_DAILYTASK_GETAWARD);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGE_INFO, OnEvent_DAILYTASK_UPDATE);
    }

    /// <summary>
    /// Redraws the three cards from two flags each, treating the GetAward value as claimed and the
    /// GetFlag value as bought. With neither set the button shows the price, bought but unclaimed
    /// gives 领取 (claim), and claimed gives 已领取 on a grey sprite. A claimed value of true falls into
    /// the claimed branch whatever the bought flag is.
    /// </summary>
    void ShowInfo()
    {
        // Colours are reset to white first because an earlier redraw may have greyed a button that
        // is no longer in the claimed state.
        mLeftGetCardBtn.GetComponent<UISprite>().color = Color.white;
        mRightGetCardBtn.GetComponent<UISprite>().color = Color.white;
        mRightZhongShenGetCardBtn.GetComponent<UISprite>().color = Color.white;

        // The task records are used without a null check, so each configured id must exist in the
        // daily-task table.
        DailyTask mDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardputuId);
        DailyTask rightDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardpzhizhunId);
        DailyTask rightZhongShenDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardpzhongshenId);

        bool mDailyLeftFlag = DailyTaskMgr.Instance.GetAward(mDailyTask.id);
        bool mLeftAwardFlag = DailyTaskMgr.Instance.GetFlag(mDailyTask.id);

        bool rightFlag = DailyTaskMgr.Instance.GetAward(rightDailyTask.id);
        bool rightAwardFlag = DailyTaskMgr.Instance.GetFlag(rightDailyTask.id);

        bool rightZhongShenFlag = DailyTaskMgr.Instance.GetAward(rightZhongShenDailyTask.id);
        bool rightZhongShenAwardFlag = DailyTaskMgr.Instance.GetFlag(rightZhongShenDailyTask.id);

        // With neither flag set, the label shows the price; a usdprice of 4.99, for example,
        // becomes "$4.99".
        if (!mLeftAwardFlag && !mDailyLeftFlag)
        {
            // 未领取 , 未购买
            mLeftGetcardBtnLabel.text = string.Format("${0}", CsvLoader.GetRecordRecharge(m_monthcardputuBuyId).usdprice);
        }
        else if (mLeftAwardFlag && (!mDailyLeftFlag))
        {
            // 未领取 , 已购买
            mLeftGetcardBtnLabel.text = "领取";
        }
        else if (mDailyLeftFlag)
        {
            // 已领取 , 已购买
            mLeftGetcardBtnLabel.text = "已领取";
            mLeftGetCardBtn.GetComponent<UISprite>().color = Color.gray;
        }


        if (!rightAwardFlag && !rightFlag)
        {
            // 未领取 , 未购买
            mRightGetcardBtnLabel.text = string.Format("${0}", CsvLoader.GetRecordRecharge(m_monthcardpzhizhunBuyId).usdprice);
        }
        else if (rightAwardFlag && (!rightFlag))
        {
            // 未领取 , 已购买
            mRightGetcardBtnLabel.text = "领取";
        }
        else if (rightFlag)
        {
            // 已领取 , 已购买
            mRightGetcardBtnLabel.text = "已领取";
            mRightGetCardBtn.GetComponent<UISprite>().color = Color.gray;
        }

        if (!rightZhongShenAwardFlag && !rightZhongShenFlag)
        {
            mRightZhongShenGetcardBtnLabel.text = string.Format("${0}", CsvLoader.GetRecordRecharge(m_monthcardpzhongshenBuyId).usdprice);
        }
        else if (rightZhongShenAwardFlag && (!rightZhongShenFlag))
        {
            // 未领取 , 已购买
            mRightZhongShenGetcardBtnLabel.text = "领取";
        }
        else if (rightZhongShenFlag)
        {
            // 已领取 , 已购买
            mRightZhongShenGetcardBtnLabel.text = "已领取";
            mRightZhongShenGetCardBtn.GetComponent<UISprite>().color = Color.gray;
        }

        // The effect depends on the exact label text, so it appears only in the claim state.
        // Changing the 领取 string above without changing it here would hide the effect.
        mLeftGetCardBtnEff.SetActive(mLeftGetcardBtnLabel.text == "领取");
        mRightGetCardBtnEff.SetActive(mRightGetcardBtnLabel.text == "领取");
        mRightZhongShenGetCardBtnEff.SetActive(mRightZhongShenGetcardBtnLabel.text == "领取");



        // [aeccff] and [7bf02c] are NGUI colour tags, and [-] ends the latter. The first two cards
        // show the daily yuanbao and a day count from RechargeMgr (yueke1, yueke2), while the
        // third shows 永久 instead of a count.
        mLeftdescLabel.text = string.Format("[aeccff]每日可领取{0}元宝\n持续[7bf02c]{1}[-]天",
            mDailyTask.yuanbao,
            RechargeMgr.Instance.yueke1);

        mRighdescLabel.text = string.Format("[aeccff]每日可领取{0}元宝\n持续[7bf02c]{1}[-]天",
            rightDailyTask.yuanbao,
            RechargeMgr.Instance.yueke2);

        mRighZhongShendescLabel.text = string.Format("[aeccff]每日可领取{0}元宝\n[7bf02c]永久[-]",
            rightZhongShenDailyTask.yuanbao);

        // desc2 has every ".0", "购买赠送" and "元宝" substring removed, in that order, so "购买赠送300.0元宝"
        // becomes "300".
        mLeftNewDEsclabel.text = CsvLoader.GetRecordRecharge(m_monthcardputuBuyId).desc2.Replace(".0", string.Empty).Replace("购买赠送", string.Empty).Replace("元宝", string.Empty);
        mRighNewDEsclabel.text = CsvLoader.GetRecordRecharge(m_monthcardpzhizhunBuyId).desc2.Replace(".0", string.Empty).Replace("购买赠送", string.Empty).Replace("元宝", string.Empty);
        mRighZhongShenNewDEsclabel.text = CsvLoader.GetRecordRecharge(m_monthcardpzhongshenBuyId).desc2.Replace(".0", string.Empty).Replace("购买赠送", string.Empty).Replace("元宝", string.Empty);
    }

    /// <summary>
    /// Acts on the card's current state. A card neither bought nor claimed starts a purchase, a
    /// card bought but not claimed sends a claim request, and any other state shows a tip that the
    /// reward was already claimed.
    /// </summary>
    void OnLeftCardBtn(GameObject obj)
    {
        LogMgr.UnityLog("OnLeftCardBtn");
        DailyTask mDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardputuId);
        bool mLeftloat = DailyTaskMgr.Instance.GetAward(mDailyTask.id);
        bool mLeftFloat = DailyTaskMgr.Instance.GetFlag(mDailyTask.id);

        // Must be set before goBuy runs, because goBuy reads this field.
        mRechargeID = m_monthcardputuBuyId;

        if (!mLeftFloat && !mLeftloat)
        {
            Recharge recharge = CsvLoader.GetRecordRecharge(mRechargeID);

            // A missing recharge record ends the click silently, with no purchase.
            if (null == recharge)
            {
                return;
            }

            goBuy();
            return;
        }
        else if (mLeftFloat && !mLeftloat)
        {
            // This connect-start event is paired with the connect-success event triggered when the
            // claim reply arrives in OnEvent_DAILYTASK_GETAWARD.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            // The task id is sent as a byte, so it has to lie in 0–255 for the intended id to be
            // sent.
            NetLogicGame.Instance.sendDailyTaskGetAward((byte)m_monthcardputuId);
            return;
        }
        Tips.SetTipsText("你已领,请不要重复领取!!", "OnLeftCardBtn");
        return;
    }

    /// <summary>
    /// Same flow as OnLeftCardBtn, using the second card's task and recharge ids. Its tip passes
    /// the same "OnLeftCardBtn" key.
    /// </summary>
    void OnRightCardBtn(GameObject obj)
    {
        LogMgr.UnityLog("OnRightCardBtn");
        DailyTask mDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardpzhizhunId);
        bool mLeftloat = DailyTaskMgr.Instance.GetAward(mDailyTask.id);
        bool mLeftFloat = DailyTaskMgr.Instance.GetFlag(mDailyTask.id);

        mRechargeID = m_monthcardpzhizhunBuyId;

        if (!mLeftFloat && !mLeftloat)
        {
            Recharge recharge = CsvLoader.GetRecordRecharge(mRechargeID);

            if (null == recharge)
            {
                return;
            }

            goBuy();
            return;
        }
        else if (mLeftFloat && !mLeftloat)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            NetLogicGame.Instance.sendDailyTaskGetAward((byte)m_monthcardpzhizhunId);
            return;
        }
        Tips.SetTipsText("你已领,请不要重复领取!!", "OnLeftCardBtn");
        return;
    }

    /// <summary>
    /// Same flow for the third card, except that mRechargeID is set before the task flags are read
    /// and nothing is logged.
    /// </summary>
    void OnRightZhongShenCardBtn(GameObject obj)
    {
        mRechargeID = m_monthcardpzhongshenBuyId;

        DailyTask mDailyTask = CsvLoader.GetRecordDailyTask(m_monthcardpzhongshenId);
        bool mLeftloat = DailyTaskMgr.Instance.GetAward(mDailyTask.id);
        bool mLeftFloat = DailyTaskMgr.Instance.GetFlag(mDailyTask.id);

        if (!mLeftFloat && !mLeftloat)
        {
            Recharge recharge = CsvLoader.GetRecordRecharge(mRechargeID);

            if (null == recharge)
            {
                return;
            }

            goBuy();
            return;
        }
        else if (mLeftFloat && !mLeftloat)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            NetLogicGame.Instance.sendDailyTaskGetAward((byte)m_monthcardpzhongshenId);
            return;
        }
        Tips.SetTipsText("你已领,请不要重复领取!!", "OnLeftCardBtn");
        return;
    }
    /// <summary>
    /// Looks up the recharge record for mRechargeID through RechargeMgr, logs its USD price, and
    /// passes its id to DataAnalyser.Pay with 1 as the first argument.
    /// </summary>
    public void goBuy()
    {
        LogMgr.UnityLog("goBuy");
        Configs.Recharge recharge = RechargeMgr.Instance.GetRechargeByID(mRechargeID);

        LogMgr.UnityLog("充值USD:" + recharge.usdprice);

        DataAnalyser.instance.Pay(1, recharge.id);
    }

    /// <summary>
    /// Builds one reward entry for the tip list from an item id and a count.
    /// </summary>
    MsgData_sAwardItem GetAwardItem(int itemID, int num)
    {
        MsgData_sAwardItem award = new MsgData_sAwardItem();
        award.itemid = itemID;
        award.itemcnt = num;
        return award;
    }

    /// <summary>
    /// Handles the reply to a claim, but only while the panel is shown. It ends the waiting state,
    /// builds the reward list from the claimed task's record, shows that list and redraws.
    /// </summary>
    public void OnEvent_DAILYTASK_GETAWARD(GameEvent ge, EventParameter parameter)
    {
        if (!IsShow)
        {
            return;
        }
        // Triggered before the result check, so a result of 1 still ends the waiting state started
        // by the click handler.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        MsgData_sGetEveryDayActivityAward msg = parameter.msgParameter as MsgData_sGetEveryDayActivityAward;

        // A result of 1 stops here: no rewards are shown and the cards are not redrawn.
        if (msg.result == 1)
        {
            return;
        }

        //播放领取奖励的特效
        DailyTask dailyTask = CsvLoader.GetRecordDailyTask(msg.id);
        // The task is looked up by the id in the reply, not by the card that was clicked. An
        // unknown id ends handling without a redraw.
        if (dailyTask == null)
            return;

        MsgData_sUseItemResult itemResult = new MsgData_sUseItemResult();
        itemResult.items = new List<MsgData_sAwardItem>();

        // Only non-zero parts are listed: gold as item 1, yuanbao as item 2, experience as item 3,
        // then the task's own item. A task with 50 yuanbao and nothing else yields one entry, (2,
        // 50). Gold and yuanbao are also reported to DataAnalyser along with the player's current
        // balance.
        if (dailyTask.gold != 0)
        {
            itemResult.items.Add(GetAwardItem(1, dailyTask.gold));
            DataAnalyser.instance.Coin_Get("月卡奖励", DataEvent.DE_GOLD, dailyTask.gold, 0, MainRole.Instance.money);
        }

        if (dailyTask.yuanbao != 0)
        {
            itemResult.items.Add(GetAwardItem(2, dailyTask.yuanbao));
            DataAnalyser.instance.Coin_Get("月卡奖励", DataEvent.DE_YUANBAO, dailyTask.yuanbao, 0, MainRole.Instance.yuanbao);
        }

        if (dailyTask.exp != 0)
        {
            itemResult.items.Add(GetAwardItem(3, dailyTask.exp));
        }

        if (dailyTask.itemid != 0)
        {
            itemResult.items.Add(GetAwardItem(dailyTask.itemid, dailyTask.itemcnt));
        }

        GetItemTips.SetTipsItem(itemResult.items, string.Empty);

        // Redraws so the cards reflect the flags after the claim.
        ShowInfo();
    }

    /// <summary>
    /// Called from OnEnable with null; it only redraws.
    /// </summary>
    void OnWindowShowFinish(GameObject obj)
    {
        ShowInfo();
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which removes the event listeners.
    /// </summary>
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Click target of both the mask and the return button.
    /// </summary>
    public void OnClose(GameObject obj)
    {
        OnHideFinish(null);
    }
}
