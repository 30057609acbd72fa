/*
 * Runs the card level-up panel: it shows the card's exp bar, its stats at this level and the next,
 * its 3D model, and the exp-item icons that spend items on the card. A click or a held press on an
 * icon goes through OnExpItemClick. That method checks the level cap, the request in flight and
 * the overflow risk, then sends one use-item request. m_ExpSeverResult lets only one request be
 * outstanding at a time. The GE_MSG_USEEXPITEM reply clears it, plays the floating "+exp" text and
 * schedules DelayRefreshExp, which re-fetches the card, redraws and notifies the parent
 * PanelCardUpgrade. Level-up events separately play the effect and a fight-power tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUUplevel : CUPanelBase
{
    public CardGradeItem m_CardGradeItem;

    public UISliderEx m_sliderEx;

    public UILabel m_lblLevel;

    public RENNOTIA.CUDropItemIcon[] m_CUDropItemIcon;

    public GameObject m_levelUpEffect1;

    public GameObject m_levelUpEffect2;

    public GameObject m_expJumpParent;

    //role 3d 模型
    public GameObject mPanel3D;
    public GameObject mRoleParent;
    /// <summary>
    /// Next slot in mRoleModelPtr to fill; it cycles 0, 1, 2 and back to 0.
    /// </summary>
    private int RoleTempIndex = 0;
    private List<GameObject> mRoleModelPtr = new List<GameObject>();
    /// <summary>
    /// Creature id of the model on display; 0 means none, so the next loadRoleModel always builds a
    /// model.
    /// </summary>
    private int mLastLoadedId = 0;

    private int m_lastFightPower = 0;

    public UILabel m_LabelAttr00;
    public UILabel m_LabelAttr01;
    public UILabel m_LabelAttr02;
    public UILabel m_LabelAttr03;
    public UILabel m_LabelAttr10;
    public UILabel m_LabelAttr11;
    public UILabel m_LabelAttr12;
    public UILabel m_LabelAttr13;

    /// <summary>
    /// Pooled prefab spawned by PlayExpAnim for each successful item use.
    /// </summary>
    private string EXP_JUMP_PATH = "UI/Prefabs/CardUpgrade/ExpJump";

    private void Awake()
    {
        // Starts hidden; showEffect turns it on for three seconds after each level-up.
        m_levelUpEffect2.SetActive(false);
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Loads the UI3D prefab, activates it, adds a copy under the scene object named UIRoot3D and
    /// multiplies the copy's scale by 300.
    /// </summary>
    public void load3D()
    {
        var bkGo = RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CardUpgrade/UI3D") as GameObject;

        NGUITools.SetActive(bkGo, true);
        GameObject root = GameObject.Find("UIRoot3D");
        mPanel3D = NGUITools.AddChild(root, bkGo);
        mPanel3D.transform.localScale *= 300;
    }

    /// <summary>
    /// Builds the "_JQ" variant of the card's creature model under parentObj and destroys every
    /// model stored before it. A repeat call for the same creature id returns at once, so a redraw
    /// does not rebuild the model.
    /// </summary>
    public void loadRoleModel(GameObject parentObj,RENNOTIA.BaseAttr cardData)
    {
        Configs.Card pCard = cardData.CardRecord;

        if (pCard == null)
        {
            RENNOTIA.LogMgr.UnityError("mCard == null");
            return;
        }

        if (pCard.creatureID == mLastLoadedId)
        {
            return;
        }

        var desc =  Configs.CsvLoader.GetRecordCreatureDisplayDesc(pCard.creatureID);
        var path_jq = desc.modelPath + "_JQ";

        GameObject obj = RENNOTIA.CoreEntry.gResLoader.Load(path_jq) as GameObject;
        if (obj == null)
        {
            return;
        }
        // The prefab's own rotation is read before instantiating and then applied as the local
        // rotation under the parent.
        Quaternion q = obj.transform.rotation;
        GameObject roleGo = (GameObject)Instantiate(obj);
        roleGo.transform.parent = parentObj.transform;
        roleGo.transform.localPosition = Vector3.zero;
        roleGo.transform.localScale = new Vector3(1, 1, 1);

        Quaternion t = roleGo.transform.rotation;
        roleGo.transform.localRotation = q;
        // The final scale is the display record's factor applied uniformly, overriding the unit
        // scale set just above.
        roleGo.transform.localScale = Vector3.one * cardData.CreatureDisplayDesc.sacle;
        parentObj.SetActive(true);

        // Every earlier model is destroyed here. The list entries are not removed, and the slot at
        // RoleTempIndex is then overwritten or appended.
        for (int i = 0; i < mRoleModelPtr.Count; ++i)
        {
            Destroy(mRoleModelPtr[i]);
        }

        // The list grows only until it has three entries; after that, slots are reused in turn.
        if (mRoleModelPtr.Count <= RoleTempIndex)
        {
            mRoleModelPtr.Add(roleGo);
        }
        else
        {
            mRoleModelPtr[RoleTempIndex] = roleGo;
        }

        RoleTempIndex++;
        if (RoleTempIndex > 2)
            RoleTempIndex = 0;

        // Recorded only after a successful load, so a failed lookup or a missing prefab leaves the
        // old id in place.
        mLastLoadedId = pCard.creatureID;
    }
    // Use this for initialization
    void Start()
    {
        // Each icon gets a click handler for a single use and a press handler for hold-to-repeat.
        for (int i = 0; i < m_CUDropItemIcon.Length; ++i)
        {
            UIEventListener.Get(m_CUDropItemIcon[i].gameObject).onClick = OnExpItemClick;
            UIEventListener.Get(m_CUDropItemIcon[i].gameObject).onPress = OnPress;
        }
    }
    /// <summary>
    /// Stop flag for the hold-repeat coroutine. It is set on release, when the item is missing, and
    /// when the overflow confirmation dialog opens.
    /// </summary>
    bool isStopPress = false;
    /// <summary>
    /// A press clears the stop flag and starts a repeat coroutine for that icon; a release only
    /// sets the flag, and the coroutine sees it at its next check.
    /// </summary>
    void OnPress(GameObject go,bool isPressed)
    {
        if (isPressed)
        {
            isStopPress = false;
            StartCoroutine(OnPressItem(go));
            RENNOTIA.LogMgr.UnityLog("isPressed " + isPressed);
        }
        else
        {
            isStopPress = true;
            RENNOTIA.LogMgr.UnityLog("isPressed " + isPressed);
        }
    }

    /// <summary>
    /// Waits 0.5 s, then repeats the click up to 1000 times: the first 10 repeats are 0.15 s apart
    /// and the rest 0.1 s apart. A release within the first 0.5 s ends it before any repeat.
    /// </summary>
    IEnumerator OnPressItem(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 1000; ++i)
        {
            if (isStopPress)
            {
                yield break;
            }

            // Every repeat goes through the same guards as a tap, so repeats made while a request
            // is in flight do nothing.
            OnExpItemClick(go);
            if (i < 10)
            {
                yield return new WaitForSeconds(0.15f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Destroys the shown models and resets the slot index and the loaded id, so the next
    /// OnRefreshData builds a new model. It also reopens the request gate in case no reply came.
    /// </summary>
    public override void Hide(bool disable)
    {
        for (int i = 0; i < mRoleModelPtr.Count; ++i)
        {
            Destroy(mRoleModelPtr[i]);
        }

        RoleTempIndex = 0;
        mLastLoadedId = 0;
        m_ExpSeverResult = true; //重置
    }

    public override void Show(bool disable)
    {
        // OnRefreshData skips drawing while the object is inactive, so the card stored then is
        // drawn here.
        if (CardAttr != null)
            OnRefreshData(CardAttr);

        m_levelUpEffect2.SetActive(false);

        // Clears any floating "+exp" objects left under the parent.
        DestroyAllChild(m_expJumpParent.transform);

        m_ExpSeverResult = true;
    }

    void OnEnable()
    {
        // Listeners exist only while the panel is enabled; OnDisable removes the same two.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_USEEXPITEM, OnGetExpResult);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_CARD_LEVEL_UP, OnNetCardLevelUp);
        
    }

    void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_USEEXPITEM, OnGetExpResult);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_CARD_LEVEL_UP, OnNetCardLevelUp);
    }

    IEnumerator showEffect()
    {
        // Turning it off first makes the effect restart even if it is still showing from an
        // earlier level-up.
        m_levelUpEffect2.SetActive(false);
        m_levelUpEffect2.SetActive(true);
        yield return new WaitForSeconds(3);
        m_levelUpEffect2.SetActive(false);
    }
    /// <summary>
    /// Reacts to a level-up message: it plays the effect and reports an analytics event when the
    /// card is found by uid, and always plays a sound.
    /// </summary>
    private void OnNetCardLevelUp(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        var pData = parameter.msgParameter as RENNOTIA.MsgData_sPetAddExp;
        RENNOTIA.LogMgr.UnityLog("onPetAddExp petuid:" + pData.petuid + " level:" + pData.level + " exp:" + pData.exp);

        RENNOTIA.PlayerAttr pPlayerAttr = RENNOTIA.CardMgr.Instance.getCardByUID(pData.petuid);
        if (null != pPlayerAttr)
        {
            StartCoroutine(showEffect());

            Dictionary<string, string> author = new Dictionary<string, string>();

            author.Add("名字", pPlayerAttr.CardRecord.name);
            author.Add("等级", pData.level.ToString());

            DataAnalyser.instance.OnEvent(RENNOTIA.DataEvent.DE_PET_LEVEL_UP, author);
        }
        RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100056);
        // Cancelling before invoking means several level-ups in a row produce one fight-power tip,
        // 0.5 s after the last one.
        CancelInvoke("showFightPowerEffect");
        Invoke("showFightPowerEffect", 0.5f);
    }

    /// <summary>
    /// Re-fetches the card by ResID, reads its power before refreshAttrs and PowerCount after it,
    /// and shows the change between the two.
    /// </summary>
    private void showFightPowerEffect()
    {
        CardAttr = RENNOTIA.CardMgr.Instance.getCard(CardAttr.ResID);
        int power = CardAttr.GetPower();
        CardAttr.refreshAttrs();
        int newPower = CardAttr.PowerCount;
        RENNOTIA.Tips.SetTipsPowerChangeValue(power, newPower);
    }
    
    void OnGetExpResult(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        RENNOTIA.MsgData_sPetUseExpItem upData = paramter.msgParameter as RENNOTIA.MsgData_sPetUseExpItem;

        // Any reply ends the request in flight, so the next click is taken even after a refusal.
        m_ExpSeverResult = true;
        if (0 != upData.result)
        {
            return;
        }

        RENNOTIA.ItemDataInfo pItemData = RENNOTIA.BagMgr.Instance.GetItemByItemID(upData.itemid);
        Configs.ItemExp pItemExpRecord = Configs.CsvLoader.GetRecordItemExp(upData.itemid);

        // The float text plays only while some of the item is still in the bag. The refresh below
        // runs either way.
        if (null != pItemData)
        {
            StartCoroutine(PlayExpAnim(pItemExpRecord.exp));   
        }
        Invoke("DelayRefreshExp", 0.1f);
    }

    /// <summary>
    /// Spawns a pooled label showing "+exp" under m_expJumpParent and returns it to the pool after
    /// 0.6 s; if the prefab has no child named "Label", the text is left unchanged.
    /// </summary>
    IEnumerator PlayExpAnim(int exp)
    {
        GameObject go = RENNOTIA.CoreEntry.gUIPoolMgr.Instantiate(EXP_JUMP_PATH);
        Transform t = go.transform.Find("Label");
        if (t != null)
        {
            t.GetComponent<UILabel>().text = "+"+exp;
        }

        NGUITools.SetChild(m_expJumpParent, go);
        yield return new WaitForSeconds(0.6f);
        RENNOTIA.CoreEntry.gUIPoolMgr.Destroy(go);
    }

    /// <summary>
    /// Pulls the updated card from CardMgr, redraws this panel and tells the parent panel that the
    /// card data changed.
    /// </summary>
    private void DelayRefreshExp()
    {
        CardAttr = RENNOTIA.CardMgr.Instance.getCard(CardAttr.ResID);
        var parent = NGUITools.FindInParents<PanelCardUpgrade>(gameObject);
        OnRefreshData(CardAttr);
        parent.OnDateChange();

    }

    public static void DestroyAllChild(Transform transform1)
    {
        // The count is read once. In Unity, Destroy takes effect at the end of the frame, so
        // GetChild(i) still indexes the same children during the loop.
        int count = transform1.childCount;
        for (int i = 0; i < count; ++i)
        {
            GameObject obj1 = transform1.GetChild(i).gameObject;
            Destroy(obj1);
        }
    }

    /// <summary>
    /// Decides whether one item use may be sent. If the card's level is not below the main role's,
    /// a tip is shown; if a request is in flight, the click is ignored; if the item is not in the
    /// bag, its source window opens and the hold-repeat stops.
    /// </summary>
    void OnExpItemClick(GameObject go)
    {
        if (RENNOTIA.MainRole.Instance.level <= m_CardGradeItem.CardAttr.Level)
        {
            RENNOTIA.Tips.SetTipsText("武将等级不能超过主公等级!");
            return;
        }
        if (!m_ExpSeverResult)
        {
            return;
        }
        int itemID = go.GetComponent<RENNOTIA.CUDropItemIcon>().ItemResID;

        RENNOTIA.LogMgr.UnityLog("OnExpItemClick id:" + itemID);

        RENNOTIA.ItemDataInfo itemData = RENNOTIA.BagMgr.Instance.GetItemByItemID(itemID);
        if (null == itemData)
        {
            RENNOTIA.sourceWindow.ShowSourceItem(itemID);
            isStopPress = true;
            return;
        }

        Configs.GlobalConfigure pRecord = Configs.CsvLoader.GetRecordGlobalConfigure(1);
        // The two item ids in jingyanshuid skip the overflow check. Any other item is checked
        // against the exp that still fits below the main role's level.
        if (pRecord.jingyanshuid[0] != itemData.ItemID && pRecord.jingyanshuid[1] != itemData.ItemID)
        {
            int oldExp = (int)m_CardGradeItem.CardAttr.Exp;
            int sumExp = 0;
            Configs.ItemExp pItemExpRecord = Configs.CsvLoader.GetRecordItemExp(itemData.ItemID);
            // Sums the Expcard exp for each level from the card's level through the main role's
            // level, both included. Example: card level 5, role level 7, records of 100, 120 and
            // 150 give sumExp 370.
            for (int i = m_CardGradeItem.CardAttr.Level; i <= RENNOTIA.MainRole.Instance.level;++i)
            {
                var cardExpRecord = Configs.CsvLoader.GetRecordExpcard(i);
                if (cardExpRecord != null)
                {
                    sumExp += cardExpRecord.Exp;
                }
            }

            RENNOTIA.LogMgr.UnityLog(string.Format("cardLevel : {0} roleLevel: {1}",m_CardGradeItem.CardAttr.Level, RENNOTIA.MainRole.Instance.level));

            // With oldExp 50 and an item worth 400, 450 > 370, so the player must confirm. The
            // item is kept in m_confirmItem for ExpSecondaryConfirmation, and the hold-repeat is
            // stopped.
            if (oldExp + pItemExpRecord.exp > sumExp)
            {
                isStopPress = true;
                m_confirmItem = itemData;
                RENNOTIA.TipsDialog.SetTipsText("武将经验将超过当前等级限制，多\n余的经验将会损失.是否确定继续?", ExpSecondaryConfirmation, null);
                return;
            }
        }
        m_confirmItem = null;
        // The gate closes here and reopens only when a reply arrives, or on Show or Hide.
        m_ExpSeverResult = false;
        RENNOTIA.NetLogicGame.Instance.sendPetUseExpItem((byte)m_CardGradeItem.CardAttr.ServerID, itemData.Index);
        m_lastFightPower = CardAttr.PowerCount;
    }
    /// <summary>
    /// Item waiting for the overflow confirmation; it is cleared whenever a use is sent without
    /// confirmation.
    /// </summary>
    RENNOTIA.ItemDataInfo m_confirmItem=null;
    bool m_ExpSeverResult = true;
    /// <summary>
    /// Dialog callback: sends the stored item's use and closes the request gate, just like the
    /// direct path.
    /// </summary>
    public void ExpSecondaryConfirmation()
    {
        RENNOTIA.ItemDataInfo pConfirmItem = m_confirmItem;
        m_ExpSeverResult = false;
        RENNOTIA.NetLogicGame.Instance.sendPetUseExpItem((byte)m_CardGradeItem.CardAttr.ServerID, pConfirmItem.Index);
    }

    /// <summary>
    /// Checks whether this card can level up: it must be in the TeamDict entry with key 1, below
    /// the main role's level, and the bag's jingyanshuid items must hold more exp than the next
    /// level needs.
    /// </summary>
    public static bool IsCanUp(RENNOTIA.BaseAttr cardAttr)
    {
        RENNOTIA.BaseAttr[] zhenfa = RENNOTIA.CardMgr.Instance.TeamDict[1];
        RENNOTIA.BaseAttr findAttr = PanelCardTeam.findInTeam(zhenfa, cardAttr.ResID);

        if (null == findAttr)
        {
            return false;
        }

        if (cardAttr.Level >= RENNOTIA.MainRole.Instance.level)
        {
            return false;
        }

        bool bRet = false;

        var glCfg = Configs.CsvLoader.GetRecordGlobalConfigure(1);

        Configs.Expcard pExpRecord = Configs.CsvLoader.GetRecordExpcard(cardAttr.Level + 1);
        int nextLevelNeedExp = pExpRecord.Exp;
        int countAllExpOfItems = 0;
        for (int i = 0; i < glCfg.jingyanshuid.Length; ++i)
        {
            int itemId = glCfg.jingyanshuid[i];
            RENNOTIA.ItemDataInfo pItemData = RENNOTIA.BagMgr.Instance.GetItemByItemID(itemId);
            if (null != pItemData)
            {
                Configs.ItemExp pItemExpRecord = Configs.CsvLoader.GetRecordItemExp(itemId);
                if (null != pItemExpRecord)
                {
                    // Each item type adds count times its per-item exp; item types missing from
                    // the bag or from the exp table add nothing.
                    countAllExpOfItems += pItemData.Count * pItemExpRecord.exp;
                }
            }
        }

        // The comparison is strict: items worth 3×100 + 1×500 = 800 against a need of 800 give
        // false.
        if (countAllExpOfItems > nextLevelNeedExp)
        {
            bRet = true;
        }
        else {
            bRet = false;
        }

        return bRet;
    }
    //武将信息数据更新
    public override void OnRefreshData(RENNOTIA.BaseAttr attr)
    {
        // The card is stored even when the panel is inactive, so Show or OnEnable can draw it
        // later.
        CardAttr = (RENNOTIA.PlayerAttr)attr;

        if (!this.gameObject.activeSelf)
        {
            return;
        }
        RENNOTIA.LogMgr.UnityLog(" CUUplevel   OnRefreshData");
        m_CardGradeItem.CardAttr = attr;

        Configs.Expcard pExpRecord = Configs.CsvLoader.GetRecordExpcard(attr.Level);
        m_sliderEx.CurValue = (int)attr.Exp;
        // The bar runs from the current exp to the Expcard exp for the current level.
        m_sliderEx.MaxValue = pExpRecord.Exp;

        m_lblLevel.text = "LV:" + attr.Level;
        Configs.CardUpgrade selfCardUpgrade = RENNOTIA.CardMgr.Instance.getCardUpgrade(attr.CardRecord.cardJob, attr.Level);
        Configs.CardUpgrade nextCardUpgrade = RENNOTIA.CardMgr.Instance.getCardUpgrade(attr.CardRecord.cardJob, attr.Level + 1);
        m_LabelAttr00.text = "[6983b0]生命:[aeccff]" + selfCardUpgrade.maxHP;
        // The attack shown is physical plus magic attack.
        m_LabelAttr01.text = "[6983b0]攻击:[aeccff]" + (selfCardUpgrade.pAtk+selfCardUpgrade.mAtk);
        m_LabelAttr02.text = "[6983b0]物防:[aeccff]" + selfCardUpgrade.pDef;
        m_LabelAttr03.text = "[6983b0]法防:[aeccff]" + selfCardUpgrade.mDef;
        // With no upgrade record for the next level, the right column shows the max-level text and
        // blanks the other three labels.
        if (null != nextCardUpgrade)
        {
            m_LabelAttr10.text = "[6983b0]生命:[aeccff]" + nextCardUpgrade.maxHP;
            m_LabelAttr11.text = "[6983b0]攻击:[aeccff]" + (nextCardUpgrade.pAtk + nextCardUpgrade.mAtk);
            m_LabelAttr12.text = "[6983b0]物防:[aeccff]" + nextCardUpgrade.pDef;
            m_LabelAttr13.text = "[6983b0]法防:[aeccff]" + nextCardUpgrade.mDef;
        }
        else {
            m_LabelAttr10.text = "[6983b0]武将已满级";
            m_LabelAttr11.text = string.Empty;
            m_LabelAttr12.text = string.Empty;
            m_LabelAttr13.text = string.Empty;
        }
        loadRoleModel(mRoleParent,attr);

        for (int i = 0; i < m_CUDropItemIcon.Length; ++i)
        {
            m_CUDropItemIcon[i].refreshData();
        }
            
    }
}
