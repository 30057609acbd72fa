/*
 * Drives the equipment star-upgrade panel. It shows an equipped item's current and next-level
 * attributes and what the next level costs in material and money, then sends the upgrade request
 * to the server. ShowUpStarInfo is the central refresh: it records the shown item's bag index in
 * m_CurrentIndex, which OnUpStar, the material click and the reply handler all read. OnUpStar
 * checks the level cap, money and material locally, sends the request, and sets bCanClick as a
 * lock of at most one second against repeat clicks. The reply arrives as GE_UI_EQUIP_STRONG, which
 * plays an effect, refreshes the panel and fills a tip with the attribute change.
 */
using RENNOTIA;
using Configs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipUpStarPanel : MonoBehaviour
{
    public UIStart m_Start0;    //原来的星星
    public UIStart m_Start1;    //升级后的星星

    public UIGrid m_gridCur;
    public UIGrid m_gridNext;
    public UILabel m_LabelMoney;
    public BagItem m_BagItem;       //材料的图标
    public UILabel m_LabelNumber;   //材料的数量

    //关于强化的信息
    public UILabel m_upStartTopLevelLabel;
    public UILabel mLabelCurrLevel; //当前的等级
    public UILabel mLabelNextLevel; //下一级的等级
    /// <summary>
    /// Material item ID for the next star level. ShowUpStarInfo sets it only when a next level
    /// exists, and OnMetrailClick passes it to the source window.
    /// </summary>
    int mMeritalID;
    /// <summary>
    /// Bag index of the item on display. It stays 0 until ShowUpStarInfo finds an item, and it
    /// keeps its previous value when a later lookup fails.
    /// </summary>
    ulong m_CurrentIndex;   //物品的索引

    public EquipItem mEquiItem;
    public GameObject mCanUpstarObj;
    /// <summary>
    /// True while an upgrade request was sent recently, so a true value blocks OnUpStar; ResetClick
    /// clears it.
    /// </summary>
    public bool bCanClick;
    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(m_BagItem.gameObject).onClick = OnMetrailClick;
    }

    void OnEnable()
    {
        // These listeners are removed again in OnDisable, so server replies, property changes and
        // purchases only update the panel while it is enabled.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_STRONG, onEvenStorngGame);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenStorngGameMoney);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_PURCHASE_FINISH, onEvenPurchasheFinish);

        // Clears any click lock left from an earlier showing and cancels its pending timed reset.
        ResetClick();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_STRONG, onEvenStorngGame);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEvenStorngGameMoney);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_PURCHASE_FINISH, onEvenPurchasheFinish);

        ResetClick();
    }

    void Start()
    {

    }

    //点击材料条，跳转 
    public void OnMetrailClick(GameObject obj)
    {
        // A zero index means no item has been shown yet, so there is no material to look up.
        if (m_CurrentIndex == 0)
        {
            return;
        }
        sourceWindow.ShowSourceItem(mMeritalID);    //查看需要的材料,链接到商城购买
    }

    //强化物品之后返回的消息
    public void onEvenStorngGame(GameEvent ge, EventParameter paramter)
    {
        MsgData_sPetEquipStrength msgId = paramter.msgParameter as MsgData_sPetEquipStrength;

        //请求结束
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        // The connect-success event is sent before the result check, so the waiting state started
        // in OnUpStar ends whether or not the upgrade succeeded. A nonzero result then returns
        // without effect, refresh or tip.
        if (msgId.result != 0)
        {
            return;
        }

        //装备强化列特效
        string[] effects = new string[] { "Effect/ui/uf_qianghua/uf_qianghua" };
        for (int i = 0; i < effects.Length; i++)
        {
            // Each effect prefab is instantiated with a render-queue component and a
            // DestorySelfPwer component. That component gets HideEffect invoked after 2 seconds,
            // and DelayTipsPower after 0.4 seconds, with fromValue and toValue taken from
            // intParameter1 and intParameter2.
            GameObject items = GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(effects[i])) as GameObject;
            SetRanderQueue setRender = items.AddComponent<SetRanderQueue>();
            DestorySelfPwer destoryselfPower = items.AddComponent<DestorySelfPwer>();

            destoryselfPower.Invoke("HideEffect", 2f);
            if (msgId.result == 0)
            {
                destoryselfPower.fromValue = paramter.intParameter1;
                destoryselfPower.toValue = paramter.intParameter2;
                destoryselfPower.Invoke("DelayTipsPower", 0.4f);

            }
            items.transform.localScale = new Vector3(1.24f, 1.24f, 1.24f);
            setRender.renderQueue = 30100;
            // The effect is parented under the equipment icon so it follows the icon. Scale and
            // position are set again after parenting, so they end up local to the icon.
            items.transform.parent = mEquiItem.mIcon.transform;
            items.SetActive(true);
            items.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            items.transform.localPosition = new Vector3(1.0f, 1.0f, 1.0f);


        }
        // The panel is refreshed first, so the bag entry read below already carries the new star
        // level.
        ShowUpStarInfo(m_CurrentIndex);

        NoBGTips tmpTips = MainPanelMgr.Instance.ShowDialog("NoBGTips") as NoBGTips;
        Invoke("OnHideEffect", 2.6f);

        ItemDataInfo tmpOldInfo = null;
        BagMgr.Instance.GetItemByIndex(m_CurrentIndex, out tmpOldInfo);
        // The copy gets one star level less and stands for the item before the upgrade. For
        // example, new level 5 gives a copy at 4, and the diff string compares the two.
        ItemDataInfo tmpInfo = BagMgr.copyTo(tmpOldInfo);
        tmpInfo.ItemEquipAttr.mStarLevel -= 1;

        string tmpTipsString = string.Empty;
        //显示装备强化部分的变化
        tmpTipsString += ItemCommonFunc.MakeEquipStrongAttrDiffString(tmpOldInfo, tmpInfo, false, "[ffa919]", "[00cd12]");
        // When intParameter is 1, the tip text is replaced rather than appended to. It becomes the
        // master activation header, followed by the current card's strong-master attributes when
        // there are any.
        if (paramter.intParameter == 1)
        {
            tmpTipsString = "[ffaa1b]激活装备强化大师属性\n";
            EquipSuitStrongDesc desc = new EquipSuitStrongDesc();
            int curr = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cur = CardMgr.Instance.getCard(curr);
            desc.mData = EquipSuitMgr.Instance.getNetStrongMasterProperty((PlayerAttr)cur);
            if (desc.mData != null)
            {
                tmpTipsString += desc.MakeAttrString("[ffa919]", "[00cd12]");
            }
        }


        tmpTips.m_Label.text = tmpTipsString;
    }

    //关闭特效回调
    public void OnHideEffect()
    {

    }

    //金钱改变
    public void onEvenStorngGameMoney(GameEvent ge, EventParameter paramter)
    {
        // Any main-role property change also releases the click lock.
        ResetClick();
        if (m_LabelMoney)
        {
            string txtMoney = m_LabelMoney.text;
            // A cost of "0" leaves the colour unchanged. Otherwise the label is parsed as an
            // integer, so it must hold only digits, as ShowUpStarInfo writes it. For example,
            // "1500" against 1200 money turns red, and against 2000 turns green.
            if (txtMoney.Equals("0"))
            {
                return;
            }

            if (int.Parse(txtMoney) > MainRole.Instance.money)
            {
                m_LabelMoney.color = new Color(255, 0, 0);
            }
            else
            {
                m_LabelMoney.color = new Color(0, 255, 0);
            }
        }
    }
    public void onEvenPurchasheFinish(GameEvent ge, EventParameter paramter)
    {
        // After a purchase, the same item is redrawn so the material count and colours match the
        // new bag content.
        ShowUpStarInfo(m_CurrentIndex);
    }

    //切换装备响应函数
    public void OnEquipChange()
    {
        int currId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cur = CardMgr.Instance.getCard(currId);
        // Slot SelIndex of the current card's equipment array holds the bag index of the item in
        // that slot.
        ulong tmp = cur.EquipArray[EquipDataMgr.SelIndex];
        ulong tmpNew = tmp;
        ShowUpStarInfo(tmpNew);
    }

    public void OnUpStar()  //强化
    {
        // True means a request went out within the last second and no property change has reset
        // the lock yet.
        if (bCanClick) return;
        ItemDataInfo tmpInfo = null;
        BagMgr.Instance.GetItemByIndex(m_CurrentIndex, out tmpInfo);

        int currId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cur = CardMgr.Instance.getCard(currId);

        EquipStrongDataInfo infoStrong = EquipStrongMgr.Instance.GetStrongDataInfo(tmpInfo);
        // The table is read with the next level as key: at star level 3 the checks below use entry
        // 4. A count not above the current level counts as top level, so count 3 at level 3 shows
        // the top-level tip.
        if (infoStrong.mEquipDataInfo.Count <= tmpInfo.ItemEquipAttr.mStarLevel)
        {
            Tips.SetTipsText("当前装备已经达到顶级", "OnUpStar");
            return;
        }

        int tmpNeedNum = tmpInfo.ItemEquipAttr.mStarLevel + 1;
        LogMgr.UnityLog("starlevel:" + tmpNeedNum);
        int needMoney = infoStrong.mEquipDataInfo[tmpNeedNum].moneyConsumption;
        // When money is short, the source window opens with ID 1 instead of showing a tip.
        if (needMoney > MainRole.Instance.money)
        {
            sourceWindow.ShowSourceItem(1);
            return;
        }
        int stoneID = infoStrong.mEquipDataInfo[tmpNeedNum].itemid;
        int needNum = infoStrong.mEquipDataInfo[tmpNeedNum].itemNum;
        // The required count is compared with the bag's total for that item ID.
        if (needNum > BagMgr.Instance.GetItemCountByItemID(stoneID))
        {
            Tips.SetTipsText("材料不足，强化失败", "OnUpStar");
            return;
        }

        // Reports the spend together with the balance expected afterwards. For example, 5000 money
        // and a cost of 1200 reports 3800; the balance itself is not changed here.
        DataAnalyser.instance.Coin_Use("装备强化", DataEvent.DE_GOLD, needMoney, MainRole.Instance.money - needMoney);

        byte roleIndix = (byte)(tmpInfo.ItemEquipAttr.mRoleID);
        byte cate = (byte)(tmpInfo.SmallCategory);
        NetLogicGame.Instance.sendPetEquipStrength(roleIndix, cate, m_CurrentIndex);

        // Starts the waiting state that onEvenStorngGame ends with GE_UI_PANEL_CONNECT_SUCCESS.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        bCanClick = true;
        // The lock lasts at most one second; a property change or re-enable can end it sooner.
        Invoke("ResetClick", 1f);
    }

    public void ResetClick()
    {
        // Cancels a pending timed reset, so a later Invoke starts a fresh one-second window.
        this.CancelInvoke("ResetClick");
        bCanClick = false;
    }

    //显示装备升级信息
    public void ShowUpStarInfo(ulong index, bool bFirst = true)    //显示左右装备,包括强化
    {
        ItemDataInfo tmpInfo = null;
		BagMgr.Instance.GetItemByIndex (index, out tmpInfo);
        // Both grids are emptied before the lookup. An index with no bag item therefore leaves
        // them empty and keeps the previous m_CurrentIndex and labels.
        m_gridCur.DestroyAll();
        m_gridNext.DestroyAll();
        if (tmpInfo != null)    //成功获得装备
        {


            m_CurrentIndex = index;
            //当前装备
            UpgradePanel.SetGridAttr(m_gridCur, ItemCommonFunc.MakeEquipStrongAttrString(tmpInfo,false, "[aeccff]", "[aeccff]"), false);
            int starlevel = tmpInfo.ItemEquipAttr.mStarLevel;
            mLabelCurrLevel.text = "强化等级: " + starlevel.ToString();

            // The next-level label starts equal to the current level and is raised only in the
            // branch below, so at top level both labels show the same number.
            mLabelNextLevel.text = "强化等级: " + starlevel.ToString();
            int currId = EquipDataMgr.Instance.CurCardItemID;
            BaseAttr cur = CardMgr.Instance.getCard(currId);
            ItemCommonFunc.SetIconBySplitName(ref mEquiItem.mIcon, tmpInfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItem.mQuality, tmpInfo);
            mEquiItem.mName.text = tmpInfo.ItemName;
            mEquiItem.mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[tmpInfo.ItemQuality], 0);

            //装备强化
            EquipStrongDataInfo infoStrong = EquipStrongMgr.Instance.GetStrongDataInfo(tmpInfo);
            // Uses the same cap rule as OnUpStar: a next level exists while the table has more
            // entries than the current star level. The entry at the raised level then supplies the
            // material ID, the count and the money.
            if (infoStrong != null && infoStrong.mEquipDataInfo.Count > starlevel) //装备还没达到顶级,显示下一级
            {
                //强化等级
                starlevel++;
                mLabelNextLevel.text = "强化等级: " + starlevel.ToString();

                // The preview is a fresh item built from the config, with level, refine level and
                // role copied and the star level raised. Its attribute string therefore shows the
                // values at the next star.
                ItemDataInfo tmpNextInfo = BagMgr.GetItemFromItemDescConfig(tmpInfo.ItemID);
                tmpNextInfo.ItemEquipAttr.mLevel = tmpInfo.ItemEquipAttr.mLevel;
                tmpNextInfo.ItemEquipAttr.mStarLevel = starlevel;
                tmpNextInfo.ItemEquipAttr.mRefineLevel = tmpInfo.ItemEquipAttr.mRefineLevel;
                tmpNextInfo.ItemEquipAttr.mRoleID = tmpInfo.ItemEquipAttr.mRoleID;
                string tmpString = ItemCommonFunc.MakeEquipStrongAttrString(tmpNextInfo,false, "[aeccff]", "[00cd12]");
                //显示装备下一阶的效果
                UpgradePanel.SetGridAttr(m_gridNext, tmpString, true);

                EquipStrong tmpStrong = infoStrong.mEquipDataInfo[starlevel];
                ItemDataInfo tmpItemInfo = BagMgr.GetItemFromItemDescConfig(tmpStrong.itemid);

                m_BagItem.m_LabelNumber.gameObject.SetActive(false);
                m_BagItem.mHit.gameObject.SetActive(false);
                if (tmpItemInfo != null)
                {
                    ItemCommonFunc.SetIconBySplitName(ref m_BagItem.icon, tmpItemInfo.ItemIcon);
                    ItemCommonFunc.setQuartyByItemDataInfo(ref m_BagItem.Quarity, tmpItemInfo);
                }

                int TmpNumber = BagMgr.Instance.GetItemCountByItemID(tmpStrong.itemid);

                // Shown as owned/required. For example, 3/5 turns red and 5/5 turns green.
                m_LabelNumber.text = TmpNumber.ToString() + "/" + tmpStrong.itemNum.ToString();
                if (TmpNumber < tmpStrong.itemNum)
                {
                    m_LabelNumber.color = new Color(255, 0, 0);
                }
                else
                {
                    m_LabelNumber.color = new Color(0, 255, 0);
                }

                if (tmpStrong.moneyConsumption > MainRole.Instance.money)
                {
                    m_LabelMoney.color = new Color(255, 0, 0);
                }
                else
                {
                    m_LabelMoney.color = new Color(0, 255, 0);
                }

                m_LabelMoney.text = tmpStrong.moneyConsumption.ToString();

                // Stored for the material click, which opens the source of this item.
                mMeritalID = tmpStrong.itemid;
                m_upStartTopLevelLabel.gameObject.SetActive(false);
                mCanUpstarObj.SetActive(true);
            }
            else    //当前为最高级，显示信息并且提示
            {
                //显示最高等级
                m_upStartTopLevelLabel.gameObject.SetActive(true);
                mCanUpstarObj.SetActive(false);
                // At top level, the children of each grid are collected first and destroyed
                // afterwards. Destroying them while walking childCount would shift the indexes and
                // skip children.
                Transform tmpTf1 = m_gridCur.transform;
                List<Transform> t1Rem = new List<Transform>();
                for (int i = 0; i < tmpTf1.childCount; i++)
                {
                    Transform childNodeI = tmpTf1.GetChild(i);
                    t1Rem.Add(childNodeI);
                }

                for (int i = 0; i < t1Rem.Count; i++)
                {
                    GameObject.DestroyImmediate(t1Rem[i].gameObject);
                }

                tmpTf1 = m_gridNext.transform;
                t1Rem = new List<Transform>();
                for (int i = 0; i < tmpTf1.childCount; i++)
                {
                    Transform childNodeI = tmpTf1.GetChild(i);
                    t1Rem.Add(childNodeI);
                }

                for (int i = 0; i < t1Rem.Count; i++)
                {
                    GameObject.DestroyImmediate(t1Rem[i].gameObject);
                }
            }
        }
    }

}
