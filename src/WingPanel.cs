/*
 * Displays the current character's wing and drives its upgrades. When the bag holds no wing, it
 * shows the chip-to-wing compose view; otherwise it shows the worn wing's stats, power, next tier,
 * skill slots and upgrade cost. Show registers five game-event listeners that Hide removes, and it
 * resets the power and slot baselines first. The unload and upgrade buttons send requests and
 * raise connect-start, and the compose button sends a use-item request. The matching event
 * handlers re-run UpdateAttr, UpdatePower, UpdateModel and UpdateSlot and raise connect-success.
 * UpdateAttr re-reads the worn wing into mItemData, which the other refresh methods and handlers
 * depend on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WingPanel : PanelBase
{
    [Header("View")]
    public Transform mNoneTran;
    public UILabel mInitName;
    public UISprite mInitChipFrame;
    public UISprite mInitChipIcon;
    public UILabel mInitChipNum;
    public UILabel mInitChipName;
    public UISprite mInitWingFrame;
    public UISprite mInitWingIcon;
    public UILabel mInitWingName;
    public UISprite mGetOrComposeBtn;
    public UILabel mGetOrComposeLabel;
    [Header("Attributes")]
    public Transform mAttrTran;
    public UILabel mWingPower;
    public Transform mCurDiplay;
    public UILabel mCurName;
    public UILabel mCurDesc;
    public Transform mNextDisplay;
    public UILabel mNextName;
    public UILabel mNextDesc;
    public GameObject mCurParent;
    public GameObject mNextParent;
    public UILabel mHP;
    public UILabel mPhAtt;
    public UILabel mMagAtt;
    public UILabel mPhDef;
    public UILabel mMagDef;
    public Transform mAddBtn;
    public Transform mUnloadBtn;
    [Header("Skills")]
    public WPSlot mSlotMgr;
    [Header("Upgrade")]
    public UISlider mWishValue;
    public UILabel mWishLabel;
    public UISprite mMaterialFrame;
    public UISprite mMaterialIcon;
    public UILabel mMaterialLabel;
    public UILabel mGoldLabel;
    public UISprite mUpBtn;
    public GameObject mUpEffect;

    public GameObject mCritObj;
    public UILabel mCritValue;

    /// <summary>
    /// Worn wing item, looked up by UpdateAttr from equipment slot 14 of the current card; null is
    /// treated as no wing worn. Power, model, slot, upgrade and skill code read it, so UpdateAttr
    /// has to run before them.
    /// </summary>
    RENNOTIA.ItemDataInfo mItemData;
    /// <summary>
    /// Last shown wing power. Show sets it to -1, meaning no baseline yet, so the first UpdatePower
    /// raises no power-change tip. Zero and positive values are compared with the new power to
    /// decide whether to show the tip.
    /// </summary>
    int oldPower = 0;
    /// <summary>
    /// Skill slot count of the last shown tier. It is -1 after Show, so the slot-open sound plays
    /// only when the count changes between two refreshes.
    /// </summary>
    int oldSlotNum = 0;

    /// <summary>
    /// Item id of the chip that composes into the configured wing drop. UpdateNone sets it, and the
    /// get and compose buttons use it.
    /// </summary>
    int getChipId = 0;

    /// <summary>
    /// Wing level captured just before an upgrade request. GE_MSG_WING_UP compares it with the
    /// refreshed level to tell a tier-up from a plain exp gain.
    /// </summary>
    int preLevel = 0;
    /// <summary>
    /// The handlers parse each GameObject's name as an item id. UpdateAttr and UpdateNone set those
    /// names when they fill the icons.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(mMaterialIcon.gameObject).onClick = OnClickItem;
        UIEventListener.Get(mInitChipFrame.gameObject).onPress = OnPressItem;
        UIEventListener.Get(mInitWingFrame.gameObject).onPress = OnPressItem;
    }

    /// <summary>
    /// Top bar opened by Show; OnReturnPrePanel plays its leave animation before returning.
    /// </summary>
    CommonTopBar mTopBar;
    public override void Show(bool active)
    {
        base.Show(active);
        SetRendereActive(true);

        CommonTools.SetRenderActive(mCritObj.transform, false);

        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_EQUIP_CHANGE, GE_MSG_EQUIP_CHANGE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, GE_MSG_MAINROLE_PROPERTY);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_WING_UP, GE_MSG_WING_UP);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_BAG_USEITEM, GE_MSG_BAG_USEITEM);
        
        // With both baselines at -1, the refresh below plays no slot sound and shows no power tip
        // for values the player has not seen change.
        oldPower = -1;
        oldSlotNum = -1;

        // Order matters: UpdateAttr loads mItemData, which UpdateSlot and UpdateModel then read.
        UpdateAttr();
        UpdateSlot();
        mSlotMgr.OnSelectItem(-1, true);
        UpdateModel();

        mTopBar = MainPanelMgr.Instance.ShowDialog(typeof(CommonTopBar).Name, false, 450) as CommonTopBar;
    }

    public override void Hide(bool disable)
    {
        // The base receives false whatever disable is. The five RemoveListener calls mirror the
        // AddListener calls in Show and must stay paired with them.
        base.Hide(false);
        SetRendereActive(false);

        CommonTools.SetRenderActive(mCritObj.transform, false);

        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_EQUIP_CHANGE, GE_MSG_EQUIP_CHANGE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_MAINROLE_PROPERTY, GE_MSG_MAINROLE_PROPERTY);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_WING_UP, GE_MSG_WING_UP);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_WING_SKILL_UPDATE, GE_MSG_WING_SKILL_UPDATE);
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_BAG_USEITEM, GE_MSG_BAG_USEITEM);
    }

    /// <summary>
    /// Refreshes the attribute and upgrade area with three outcomes. No wing in the bag shows the
    /// compose view through UpdateNone. A wing in the bag but no wing record for slot 14 shows a
    /// "click to add" state. Otherwise it shows the current tier, the next tier and the upgrade
    /// cost.
    /// </summary>
    private void UpdateAttr()
    {
        List<RENNOTIA.ItemDataInfo> items = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_WING);
        // With no wing at all, the upgrade block is blanked and the button is disabled by turning
        // off its collider. The compose view is then filled.
        if (items == null || items.Count <= 0)
        {
            CommonTools.SetRenderActive(mNoneTran, true);
            CommonTools.SetRenderActive(mAttrTran, false);
            mWishValue.value = 0;
            mWishLabel.text = string.Empty;
            mMaterialFrame.spriteName = "1";
            CommonTools.SetRenderActive(mMaterialIcon.transform, false);
            mMaterialLabel.text = "0/0";
            mMaterialLabel.color = Color.red;
            mGoldLabel.text = "0";
            mGoldLabel.color = Color.red;
            mUpBtn.color = Color.gray;
            mUpBtn.GetComponent<BoxCollider>().enabled = false;
            UpdateNone();
            return;
        }
        CommonTools.SetRenderActive(mNoneTran, false);
        CommonTools.SetRenderActive(mAttrTran, true);

        // Current character card; its equipment slot 14 holds the bag index of the worn wing.
        RENNOTIA.PlayerAttr mRole = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);

        mItemData = RENNOTIA.BagMgr.Instance.GetItemByIndex(mRole.EquipArray[14]);


        Configs.Wing mCurFashion = null;

        // The wing config key is SmallCategory * 1000 + level, e.g. small category 3 at level 5
        // gives 3005. The next tier is looked up as id + 1, so 3006.
        if (mItemData != null)
            mCurFashion = Configs.CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);

        if (mCurFashion == null)
        {
            mWingPower.text = "0";
            // With no record, the power falls to 0, and the tip is raised only if a positive power
            // was shown before. The add button replaces the unload button.
            if (oldPower > 0)
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(oldPower, 0);
            }
            oldPower = 0;
            oldSlotNum = 0;

            mCurName.text = "点击添加";
            mCurDesc.text = string.Empty;
            mNextName.text = string.Empty;
            mNextDesc.text = string.Empty;

            mHP.text = "0";
            mPhAtt.text = "0";
            mMagAtt.text = "0";
            mPhDef.text = "0";
            mMagDef.text = "0";
            mWishValue.value = 0;
            mWishLabel.text = string.Empty;
            mMaterialFrame.spriteName = "1";
            CommonTools.SetRenderActive(mMaterialIcon.transform, false);
            mMaterialLabel.text = "0/0";
            mMaterialLabel.color = Color.red;
            mGoldLabel.text = "0";
            mGoldLabel.color = Color.red;
            mUpBtn.color = Color.gray;
            mUpBtn.GetComponent<BoxCollider>().enabled = false;
            CommonTools.SetRenderActive(mAddBtn, true);
            CommonTools.SetRenderActive(mUnloadBtn, false);
        }
        else
        {
            // The slot-open sound needs a baseline (not -1) and a changed skill slot count, e.g. 2
            // becoming 3 after a tier-up.
            if (oldSlotNum >= 0 && oldSlotNum != mCurFashion.skillnum)
            {
                RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100077); //装备孔开启
            }
            oldSlotNum = mCurFashion.skillnum;

            // UpdatePower re-reads the same record and also adds the skill stones' power.
            UpdatePower();

            //部分属性
            mCurName.text = mCurFashion.name;
            mCurDesc.text = mCurFashion.describe;

            mHP.text = mCurFashion.maxHP.ToString();
            mPhAtt.text = mCurFashion.pAtk.ToString();
            mMagAtt.text = mCurFashion.mAtk.ToString();
            mPhDef.text = mCurFashion.pDef.ToString();
            mMagDef.text = mCurFashion.mDef.ToString();

            Configs.Wing mNextFashion = Configs.CsvLoader.GetRecordWing(mCurFashion.id + 1);
            // No record at id + 1 means the top tier: the bar is full and the upgrade button is
            // disabled.
            if (mNextFashion == null)
            {
                mNextName.text = "已经达到最高阶段";
                mNextDesc.text = string.Empty;
                mWishValue.value = 1;
                mWishLabel.text = string.Empty;
                mMaterialFrame.spriteName = "1";
                CommonTools.SetRenderActive(mMaterialIcon.transform, false);
                mMaterialLabel.text = "0/0";
                mMaterialLabel.color = Color.green;
                mGoldLabel.text = "0/0";
                mGoldLabel.color = Color.green;
                mUpBtn.color = Color.gray;
                mUpBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                mNextName.text = mNextFashion.name;
                mNextDesc.text = mNextFashion.describe;

                // Progress is refine exp over the tier's upexp. For example, 30 of 120 gives 0.25
                // on the slider and "30/120" on the label.
                float mEXPValue = (float)mItemData.ItemEquipAttr.mRefineExp / mCurFashion.upexp;
                mWishValue.value = mEXPValue;
                mWishLabel.text = string.Format("{0}/{1}", mItemData.ItemEquipAttr.mRefineExp, mCurFashion.upexp);

                Configs.ItemDesc mMaterial = Configs.CsvLoader.GetRecordItemDesc(mCurFashion.item1);


                mMaterialFrame.spriteName = mMaterial.itemQuality.ToString();
                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mMaterialIcon, mMaterial.itemIcon);
                // Naming the icon after the material id lets OnClickItem open that item's source
                // window.
                mMaterialIcon.gameObject.name = mCurFashion.item1.ToString();
                CommonTools.SetRenderActive(mMaterialIcon.transform, true);

                // The bag count is used for normal items. Coin-category materials are read from
                // the role's money (small category 1) or yuanbao (small category 2) instead.
                int mMaterialNum = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(mCurFashion.item1);

                if (mMaterial.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_COIN)
                {
                    if (mMaterial.smallCategory == 1)
                    {
                        mMaterialNum = RENNOTIA.MainRole.Instance.money;
                    }
                    else if (mMaterial.smallCategory == 2)
                    {
                        mMaterialNum = RENNOTIA.MainRole.Instance.yuanbao;
                    }
                }

                // Red when the owned amount is below item1num; an equal amount counts as enough.
                if (mCurFashion.item1num > mMaterialNum)
                {
                    mMaterialLabel.color = Color.red;
                }
                else
                {
                    mMaterialLabel.color = Color.green;
                }
                mMaterialLabel.text = string.Format("{0}/{1}", mMaterialNum, mCurFashion.item1num);

                // item2num is checked against money only, matching the gold check in
                // OnClickUpgradeBtn.
                if (mCurFashion.item2num > RENNOTIA.MainRole.Instance.money)
                {
                    mGoldLabel.color = Color.red;
                }
                else
                {
                    mGoldLabel.color = Color.green;
                }
                mGoldLabel.text = mCurFashion.item2num.ToString();

                // The button stays enabled even when costs fall short, because OnClickUpgradeBtn
                // re-checks them and opens a source window instead.
                mUpBtn.color = Color.white;
                mUpBtn.GetComponent<BoxCollider>().enabled = true;
            }

            CommonTools.SetRenderActive(mAddBtn, false);
            CommonTools.SetRenderActive(mUnloadBtn, true);
        }
    }

    /// <summary>
    /// Computes the wing power, shows it, and raises a power-change tip when it differs from
    /// oldPower. A missing item, wing record or global config shows 0.
    /// </summary>
    private void UpdatePower()
    {
        if (mItemData == null)
        {
            mWingPower.text = "0";
            if (oldPower > 0)
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(oldPower, 0);
            }
            oldPower = 0;
            return;
        }

        Configs.Wing mCurFashion = Configs.CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);
        if (mCurFashion == null)
        {
            mWingPower.text = "0";
            if (oldPower > 0)
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(oldPower, 0);
            }
            oldPower = 0;
            return;
        }

        Configs.GlobalConfigure mPowerFactor = CsvMgr.GetGlobalConfig();

        if (mPowerFactor != null)
        {
            RENNOTIA.PlayerAttr mRole = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);
            int mAtt = mCurFashion.pAtk;
            // The attack term uses magic attack for JOB_3 cards and physical attack for all
            // others.
            if (mRole.CardRecord.cardJob == (int)RENNOTIA.JOB_TYPE.JOB_3)
            {
                mAtt = mCurFashion.mAtk;
            }
            // Example: maxHP 1000, attack 200 and defences 50 + 50, with factors 0.5, 2 and 1,
            // give floor(500 + 400 + 100) = 1000.
            int mPower = Mathf.FloorToInt(mCurFashion.maxHP * mPowerFactor.power_blood + mAtt * mPowerFactor.power_atk + (mCurFashion.pDef + mCurFashion.mDef) * mPowerFactor.power_def);
            // Each of the six skill-stone entries on the wing adds the power from the skillpower
            // record keyed by that stone's refine exp. Entries that are zero, or whose item or
            // record is not found, are skipped.
            for (int i = 0; i < 6; i++)
            {
                if (mItemData.ItemArray[i] != 0)
                {
                    RENNOTIA.ItemDataInfo mSkillItem = RENNOTIA.BagMgr.Instance.GetItemByIndex(mItemData.ItemArray[i]);
                    if (mSkillItem == null)
                    {
                        continue;
                    }

                    Configs.skillpower mSkillPower = Configs.CsvLoader.GetRecordskillpower(mSkillItem.ItemEquipAttr.mRefineExp);
                    if (mSkillPower == null)
                    {
                        continue;
                    }
                    mPower += mSkillPower.power;
                }

            }
            mWingPower.text = mPower.ToString();
            // An oldPower of -1 suppresses the tip on the first computation after Show.
            if (oldPower >= 0 && oldPower != mPower)
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(oldPower, mPower);
            }
            oldPower = mPower;
        }
        else
        {
            mWingPower.text = "0";
            if (oldPower > 0)
            {
                RENNOTIA.Tips.SetTipsPowerChangeValue(oldPower, 0);
            }
            oldPower = 0;
        }

    }
    private void UpdateSlot()
    {
        // mItemData can be null here when no wing is worn; the callback is OnClickSkill.
        mSlotMgr.UpdateData(mItemData, OnClickSkill);
    }

    /// <summary>
    /// Replaces the preview models for the current tier and the next tier.
    /// </summary>
    private void UpdateModel()
    {
        int child_count;
        child_count = mCurParent.transform.childCount;
        int i;
        // Unity defers Destroy to the end of the frame, so childCount and GetChild(i) stay stable
        // while these loops run.
        for (i = 0; i < child_count; i++)
            GameObject.Destroy(mCurParent.transform.GetChild(i).gameObject);

        child_count = mNextParent.transform.childCount;
        int j;
        for (j = 0; j < child_count; j++)
            GameObject.Destroy(mNextParent.transform.GetChild(j).gameObject);

        Configs.Wing mCurFashion = null;

        if (mItemData != null)
            mCurFashion = Configs.CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);

        // With no record, both previews are hidden; the old children are already queued for
        // destruction.
        if (mCurFashion == null)
        {
            CommonTools.SetRenderActive(mCurDiplay, false);
            CommonTools.SetRenderActive(mNextDisplay, false);
            return;
        }

        // The loaded prefab is added under the parent; if it fails to load, the display is hidden.
        GameObject mCurRes = RENNOTIA.CoreEntry.gResLoader.Load(mCurFashion.uishow) as GameObject;
        if (mCurRes != null)
        {
            NGUITools.AddChild(mCurParent, mCurRes);
            CommonTools.SetRenderActive(mCurDiplay, true);
        }
        else
        {
            CommonTools.SetRenderActive(mCurDiplay, false);
        }

        // At the top tier there is no next-tier preview.
        Configs.Wing mNextFashion = Configs.CsvLoader.GetRecordWing(mCurFashion.id + 1);
        if (mNextFashion == null)
        {
            CommonTools.SetRenderActive(mNextDisplay, false);
            return;
        }

        GameObject mNextRes = RENNOTIA.CoreEntry.gResLoader.Load(mNextFashion.uishow) as GameObject;
        if (mNextRes != null)
        {
            NGUITools.AddChild(mNextParent, mNextRes);
            CommonTools.SetRenderActive(mNextDisplay, true);
        }
        else
        {
            CommonTools.SetRenderActive(mNextDisplay, false);
        }
    }

    /// <summary>
    /// Fills the compose view shown when the bag holds no wing: the chip item, the owned and
    /// required counts, and the resulting wing.
    /// </summary>
    void UpdateNone()
    {
        Configs.GlobalConfigure mGlobalConfigure = CsvMgr.GetGlobalConfig();
        CsvTable mCsvTable = CsvMgr.Instance.getTable("FunctionItemConfig");

        Configs.FunctionItemConfig mFun = null;
        int i = 0;
        // The chip is the FunctionItemConfig row with opType 1 whose param[1] equals the global
        // wingdrop item; its param[0] is the number of chips needed.
        for (i = 0; i < mCsvTable.mList.Count; i++)
        {
            mFun = mCsvTable.mList[i] as Configs.FunctionItemConfig;
            if (mFun.opType == 1 && mFun.param[1] == mGlobalConfigure.wingdrop)
            {
                getChipId = mFun.itemId;
                break;
            }
        }
        // If the chip is not in the bag, a display item is built from its item description config
        // instead.
        RENNOTIA.ItemDataInfo mItem = RENNOTIA.BagMgr.Instance.GetItemByItemID(mFun.itemId);
        if (mItem == null)
            mItem = RENNOTIA.BagMgr.GetItemFromItemDescConfig(mFun.itemId);

        mInitChipFrame.spriteName = mItem.ItemQuality.ToString();
        // Frame names carry item ids so that OnPressItem can show the matching tooltip.
        mInitChipFrame.name = mFun.itemId.ToString();
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mInitChipIcon, mItem.ItemIcon);
        mInitChipName.text = mItem.ItemName;
        mInitChipNum.text = string.Format("{0}/{1}", mItem.Count, mFun.param[0]);


        Configs.ItemDesc mWingItem = Configs.CsvLoader.GetRecordItemDesc(mGlobalConfigure.wingdrop);
        mInitName.text = mWingItem.itemName;
        mInitWingFrame.spriteName = mWingItem.itemQuality.ToString();
        mInitWingFrame.name = mGlobalConfigure.wingdrop.ToString();
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mInitWingIcon, mWingItem.itemIcon);
        mInitWingName.text = mWingItem.itemName;

        // Fewer chips than param[0] switches the button to the get path; otherwise it switches to
        // compose. For example, 8 of 10 shows a red "8/10". Assigning onClick replaces the
        // previous handler, so repeated refreshes do not stack both handlers.
        if (mItem.Count < mFun.param[0])
        {
            mGetOrComposeBtn.spriteName = "Ofter_Button_01B";
            mInitChipNum.color = Color.red;
            mGetOrComposeLabel.text = "前往获取";
            UIEventListener.Get(mGetOrComposeBtn.gameObject).onClick = OnClickGet;
        }
        else
        {
            mGetOrComposeBtn.spriteName = "Ofter_Button_01";
            mInitChipNum.color = Color.green;
            mGetOrComposeLabel.text = "合成";
            UIEventListener.Get(mGetOrComposeBtn.gameObject).onClick = OnClickCompse;
        }


    }

    void OnClickGet(GameObject obj)
    {
        // Opens the source window for the chip found by UpdateNone.
        RENNOTIA.sourceWindow.ShowSourceItem(getChipId);
    }
    void OnClickCompse(GameObject obj)
    {
        // Sends a use request for the chip's bag entry with a count of 1. The result returns
        // through GE_MSG_BAG_USEITEM, which shows the gained items and refreshes the view.
        Configs.FunctionItemConfig mFun = Configs.CsvLoader.GetRecordFunctionItemConfig(getChipId);
        RENNOTIA.ItemDataInfo mItem = RENNOTIA.BagMgr.Instance.GetItemByItemID(getChipId);
        RENNOTIA.NetLogicGame.Instance.sendUseItem(mItem.Index, 1);
    }
    /// <summary>
    /// A press shows the item tooltip at the pressed object, and a release hides it; the id comes
    /// from the object's name.
    /// </summary>
    void OnPressItem(GameObject obj, bool state)
    {
        int id = int.Parse(obj.name);
        if (state)
        {
            ItemTips ip = MainPanelMgr.Instance.ShowDialog(typeof(ItemTips).Name, true) as ItemTips;
            ip.SetDetail(obj.transform.position, id);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog(typeof(ItemTips).Name, true);
        }
    }


    public void OnClickAddBtn()
    {
        // Opens the selection dialog; an equip made there is picked up by GE_MSG_EQUIP_CHANGE.
        MainPanelMgr.Instance.ShowDialog("WingSelectPanel", true);
    }

    /// <summary>
    /// Clears slot 14 of the current card by sending the worn item as old and 0 as new. The
    /// connect-start is ended by the connect-success raised in GE_MSG_EQUIP_CHANGE.
    /// </summary>
    public void OnClickUnloadBtn()
    {
        RENNOTIA.PlayerAttr mRole = RENNOTIA.CardMgr.Instance.getCard(RENNOTIA.CardMgr.Instance.CurCardItemID);


        RENNOTIA.MsgData_petEquipChangeUnit[] mChangs = new RENNOTIA.MsgData_petEquipChangeUnit[1];
        mChangs[0] = new RENNOTIA.MsgData_petEquipChangeUnit();
        // The cast to byte keeps only the low 8 bits of the server id.
        mChangs[0].petuid = (byte)mRole.ServerID;
        mChangs[0].equipindex = 14;
        mChangs[0].olditemguid = mRole.EquipArray[14];
        mChangs[0].newitemguid = 0;
        RENNOTIA.NetLogicGame.Instance.sendPetEquipChange(mChangs);

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
    }

    /// <summary>
    /// Returns silently when there is no wing, no record or no next tier. If material or gold falls
    /// short, it opens a source window and sends nothing.
    /// </summary>
    public void OnClickUpgradeBtn()
    {
        if (mItemData == null)
        {
            return;
        }

        Configs.Wing mCurFashion = Configs.CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);
        if (mCurFashion == null)
        {
            return;
        }

        Configs.Wing mNextFashion = Configs.CsvLoader.GetRecordWing(mCurFashion.id + 1);
        if (mNextFashion == null)
        {
            return;
        }

        //碎片是否足够
        Configs.ItemDesc mMaterial = Configs.CsvLoader.GetRecordItemDesc(mCurFashion.item1);
        int mMaterialNum = RENNOTIA.BagMgr.Instance.GetItemCountByItemID(mCurFashion.item1);
        if (mMaterial.category == (int)RENNOTIA.ITEMTYPE.ITEMTYPE_COIN)
        {
            if (mMaterial.smallCategory == 1)
            {
                mMaterialNum = RENNOTIA.MainRole.Instance.money;
            }
            else if (mMaterial.smallCategory == 2)
            {
                mMaterialNum = RENNOTIA.MainRole.Instance.yuanbao;
            }
        }
        if (mCurFashion.item1num > mMaterialNum)
        {
            RENNOTIA.sourceWindow.ShowSourceItem(mCurFashion.item1);
            return;
        }
        //金币是否足够
        if (mCurFashion.item2num > RENNOTIA.MainRole.Instance.money)
        {
            RENNOTIA.sourceWindow.ShowSourceItem(1);
            return;
        }

        // Saved so GE_MSG_WING_UP can tell whether the level changed.
        preLevel = mItemData.ItemEquipAttr.mLevel;

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_START, null);
        RENNOTIA.NetLogicGame.Instance.sendWingUpLevel(mItemData.Index);    //强化翅膀
    }

    /// <summary>
    /// Closed slots are ignored. An empty open slot opens stone selection for this wing and slot,
    /// and a filled slot opens the skill panel at that index. Values reach those panels through
    /// static fields set before they are shown.
    /// </summary>
    void OnClickSkill(RENNOTIA.ItemDataInfo item, int index, bool isOpen, ulong skillID)
    {
        if (!isOpen)
            return;

        if (skillID == 0)
        {
            WingSkillStonePanel.mWingGuid = mItemData.Index;
            WingSkillStonePanel.mWingIndex = index;
            MainPanelMgr.Instance.ShowDialog("WingSkillStonePanel", true);
        }
        else
        {
            WingSkillPanel.mSkillIndex = index;
            MainPanelMgr.Instance.ShowPanel("WingSkillPanel", true);
        }

    }

    /// <summary>
    /// An equip change that carries items refreshes in the same order as Show, then ends the
    /// connect wait started by unload or by the selection dialog.
    /// </summary>
    void GE_MSG_EQUIP_CHANGE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sPetEquipChange mChange = parameter.msgParameter as RENNOTIA.MsgData_sPetEquipChange;
        if (mChange == null || mChange.items == null)
        {
            return;
        }
        UpdateAttr();
        UpdateModel();
        UpdateSlot();
        mSlotMgr.OnSelectItem(-1, true);

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
    }

    void GE_MSG_MAINROLE_PROPERTY(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        // Only the gold cost colour depends on money here, so only that label is recoloured.
        if (mItemData == null)
        {
            return;
        }

        Configs.Wing mCurFashion = Configs.CsvLoader.GetRecordWing(mItemData.SmallCategory * 1000 + mItemData.ItemEquipAttr.mLevel);
        if (mCurFashion == null)
        {
            return;
        }
        if (mCurFashion.item2num > RENNOTIA.MainRole.Instance.money)
        {
            mGoldLabel.color = Color.red;
        }
        else
        {
            mGoldLabel.color = Color.green;
        }
    }

    /// <summary>
    /// The crit popup runs when isbaoji is 1. UpdateAttr runs first so mItemData holds the new
    /// level before it is compared with preLevel. A changed level plays the level-up sound and
    /// effect and reloads the models and slots; otherwise the exp sound plays. Connect-success is
    /// raised even when the message is missing.
    /// </summary>
    void GE_MSG_WING_UP(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sPetWingUpLevel mLevelUp = parameter.msgParameter as RENNOTIA.MsgData_sPetWingUpLevel;
        if (mLevelUp != null)
        {
            if (mLevelUp.isbaoji == 1)
            {
                StartCoroutine(showCrit());
            }
            
            UpdateAttr();

            if (preLevel != mItemData.ItemEquipAttr.mLevel)
            {
                RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100075); //翅膀升级
                StartCoroutine(showEffect());
                UpdateModel();
                UpdateSlot();
            }
            else
            {
                RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100076); //翅膀经验增加
            }
        }

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
    }

    IEnumerator showEffect()
    {
        // Turning the effect off and then on restarts it if it is already playing; it hides after
        // 3 seconds.
        mUpEffect.SetActive(false);
        mUpEffect.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        mUpEffect.SetActive(false);
    }

    IEnumerator showCrit()
    {
        // Shows twice the wingbaseexp of global config record 1, then pulses the scale to 1.1,
        // 0.96 and 1 over 0.2 s each before hiding, about 0.6 s in all.
        mCritValue.text = (Configs.CsvLoader.GetRecordGlobalConfigure(1).wingbaseexp * 2).ToString();
        CommonTools.SetRenderActive(mCritObj.transform, false);
        CommonTools.SetRenderActive(mCritObj.transform, true);
        TweenScale.Begin(mCritObj, 0.2f, new Vector3(1.1f, 1.1f,1f));
        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(mCritObj, 0.2f, new Vector3(0.96f, 0.96f, 1f));
        yield return new WaitForSeconds(0.2f);
        TweenScale.Begin(mCritObj, 0.2f, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.2f);
        CommonTools.SetRenderActive(mCritObj.transform, false);
    }

    void GE_MSG_WING_SKILL_UPDATE(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        RENNOTIA.MsgData_sPetWingSkill mSkill = parameter.msgParameter as RENNOTIA.MsgData_sPetWingSkill;

        // Skill updates for a different wing are ignored; for this wing, power and slots are
        // refreshed.
        if (mSkill.wingguid != mItemData.Index)
        {
            return;
        }

        UpdatePower();
        UpdateSlot();

        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
    }

    void GE_MSG_BAG_USEITEM(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter parameter)
    {
        if (CommonTools.IsEventMsgNull(parameter))
        {
            return;
        }
        RENNOTIA.MsgData_sUseItemResult mMsg = parameter.msgParameter as RENNOTIA.MsgData_sUseItemResult;

        // A non-zero result is dropped. On success, the refresh switches from the compose view to
        // the attributes once a wing exists in the bag.
        if (mMsg.result != 0)
        {
            return;
        }
        RENNOTIA.GetItemTips.SetTipsItem(mMsg.items, "获得物品");
        UpdateAttr();
        RENNOTIA.CoreEntry.gEventMgr.TriggerEvent(RENNOTIA.GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
    }

    void OnClickItem(GameObject obj)
    {
        // The name is the material id set by UpdateAttr.
        int id = int.Parse(obj.name);
        RENNOTIA.sourceWindow.ShowSourceItem(id);
    }

    public override string getPanelName()
    {
        return "战神之翼";
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        mTopBar.playLeaveAnimation();

        // DelayReturn is called by name through Invoke after ANIM_TIME, so the top bar can finish
        // leaving; renaming the method breaks this call.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        // Falls back to the main UI panel when ReturnPrePanel reports false.
        if (!MainPanelMgr.Instance.ReturnPrePanel(true))
        {
            PanelMgr.ShowPanel(typeof(PanelMainUI).Name, true);
        }
    }

}
