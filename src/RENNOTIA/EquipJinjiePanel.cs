/*
 * Shows and performs advancement of the equipment in the selected slot of the selected card.
 * ShowJinjieInfo reads the slot from EquipDataMgr and fills either the current/next comparison
 * with the required role level and materials, or a single max view when the item is already suit
 * quality. OnJinJieBtn checks the level and material counts locally and sends the request, then
 * remembers the pre-advancement item ID and master level. When the advancement event arrives,
 * onEventjinjie plays an effect on the current icon, refreshes the panel and shows a tip comparing
 * old and new attributes. That tip depends on OnJinJieBtn having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

namespace RENNOTIA
{
public class EquipJinjiePanel : MonoBehaviour {
    public GameObject mJinjie;
    public GameObject mJinjie1;
    public metrailItem[] mMetrailItems;
    public UILabel mjinjieLevel;

    public UIGrid m_gridCur;
    public UIGrid m_gridNext;

    public EquipItem mEquiItemcur;
    public EquipItem mEquiItemnext;
    public EquipItem mEquiItemMax;
    public UIGrid m_gridMax;

    /// <summary>
    /// Quality-master level of the card captured just before an advancement request. It is static
    /// so other code can compare it with the level after the result.
    /// </summary>
    public static int sSuitJinJieLevel = 0;

    /// <summary>
    /// Item ID of the equipment as it was when the advancement was requested. onEventjinjie uses it
    /// to build the attribute comparison tip.
    /// </summary>
    private int mTmpItemID = 0;
    
	/// <summary>
	/// Every material slot gets two click handlers: one records the material's ID as the jump
	/// target, the other clears any advancement effect left on the current equipment icon.
	/// </summary>
	void Awake () {
        for (int i = 0; i < mMetrailItems.Length; i++)
        {
            UIEventListener.Get(mMetrailItems[i].gameObject).onClick += OnItemClick;
        }
        for (int i = 0; i < mMetrailItems.Length; i++)
        {
            UIEventListener.Get(mMetrailItems[i].gameObject).onClick += HideEffect;
        }
	}
    public void OnItemClick(GameObject obj)
    {
        metrailItem item = obj.GetComponent<metrailItem>();
        if (item != null)
        {
            RENNOTIA.sourceWindow.jinjiJumpID = item.mItemId;
        }
    }
    /// <summary>
    /// The children are copied into a list first because DestroyImmediate removes them at once,
    /// which would shift indices and shrink childCount during a direct loop.
    /// </summary>
    private void HideEffect(GameObject obj)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < mEquiItemcur.mIcon.transform.childCount; i++)
        {
            list.Add(mEquiItemcur.mIcon.transform.GetChild(i));
        }
        for (int i = 0; i < list.Count; i++)
        {
            NGUITools.DestroyImmediate(list[i].gameObject);
        }
    }
    /// <summary>
    /// Listens for item use, which can change material counts, and for advancement results, then
    /// refreshes right away for the current selection.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_USEITEM, OnEventBagUseItem);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_Jinjie, onEventjinjie);
       
        
        this.ShowJinjieInfo();
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_USEITEM, OnEventBagUseItem);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_Jinjie, onEventjinjie);
      

    }
    public void OnEventBagUseItem(GameEvent e, EventParameter paramter)
    {
        ShowJinjieInfo();
    }
    /// <summary>
    /// Only one effect path is listed. The first effect gets the from/to values from the event for
    /// the power tip shown after 1 second, and destroys itself after 2 seconds. Render queue 30100
    /// keeps it drawn above the icon.
    /// </summary>
    public void onEventjinjie(GameEvent ge, EventParameter paramter)
    {
        string[] res = new string[1];

        res[0] = "Effect/ui/jinghua/uf_jingjie02";

        for (int i = 0; i < res.Length; i++)
        {
            GameObject effectObj = (GameObject)Object.Instantiate(CoreEntry.gResLoader.LoadResource(res[i]));

            SetRanderQueue render = effectObj.AddComponent<SetRanderQueue>();
            DestorySelfPwer temp = effectObj.AddComponent<DestorySelfPwer>();
            temp.Invoke("HideEffect", 2.0f);
            if (i == 0)
            {
                temp.fromValue = paramter.intParameter1;
                temp.toValue = paramter.intParameter2;
                temp.Invoke("DelayTipsPower", 1.0f);
            }
            render.renderQueue = 30100;

            effectObj.transform.parent = mEquiItemcur.mIcon.transform;
            effectObj.SetActive(true);
            effectObj.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            effectObj.transform.localPosition = new Vector3(1, 1, 1);
        }
        // Signals that the request begun in OnJinJieBtn, which raised the connect-start event, has
        // completed.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
       // The panel is refreshed before the tip is built, so equipInfo below is the item now in the
       // slot, while mTmpItemID still holds the item from before the request.
       ShowJinjieInfo();
       int cardItemid = EquipDataMgr.Instance.CurCardItemID;
       PlayerAttr cardData = CardMgr.Instance.getCard(cardItemid);
       if (cardData == null)
       {
           return;
       }
       ulong equipUId = cardData.EquipArray[EquipDataMgr.SelIndex];
       ItemDataInfo equipInfo = BagMgr.Instance.GetItemByIndex(equipUId);
       if (equipInfo == null)
       {
           return;
       }

       ItemDataInfo itemold = BagMgr.GetItemFromItemDescConfig(equipInfo.ItemID);
       if (itemold == null)
       {
           return;
       }
       ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(mTmpItemID);
       if (item == null)
       {
           return;
       }
       NoBGTips panel = (NoBGTips)MainPanelMgr.Instance.ShowDialog("NoBGTips", true);
       string str = string.Empty;
       str += RENNOTIA.ItemCommonFunc.MakeAttrDiffString(itemold,item,"[ffa919]","[00cd12]",false);
       // When intParameter is 1 the attribute comparison is discarded, and the tip shows only the
       // newly activated quality-master properties of the card.
       if (paramter.intParameter == 1)
       {
           str = "[ffaa1b]激活装备品质大师属性\n";
           EquipSuitQualityDesc quallityDesc = new EquipSuitQualityDesc();
           quallityDesc.mData = EquipSuitMgr.Instance.getNetQualityMasterProperty(cardData);
           if (quallityDesc.mData != null)
           {
               str += quallityDesc.MakeAttrString("[ffa919]", "[00cd12]");
           }
       }
       panel.m_Label.text = str;
    }
    /// <summary>
    /// Uses the card and slot stored in EquipDataMgr. An empty slot ends the method without
    /// changing what is displayed.
    /// </summary>
    public void ShowJinjieInfo()
    {
        int cardItemid = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr cardData = CardMgr.Instance.getCard(cardItemid);
        ulong equipUId = cardData.EquipArray[EquipDataMgr.SelIndex];
        ItemDataInfo equipInfo = BagMgr.Instance.GetItemByIndex(equipUId);
		if (equipInfo == null)
		{
			return;
		}
        // Suit-quality equipment cannot advance further, so the current/next attribute rows are
        // destroyed and only the max view with its own attributes is shown.
        if (equipInfo.ItemQuality == (int)EquipQuality.EQ_SUIT)
        {
            List<Transform> list = new List<Transform>();
            Transform tarngrid = m_gridCur.transform;
            for (int i = 0; i < tarngrid.childCount; i++)
            {
                Transform obj = tarngrid.GetChild(i);
                list.Add(obj);
            }
            for (int i = 0; i < list.Count; i++)
            {
                Object.DestroyImmediate(list[i].gameObject);
            }
            tarngrid = m_gridNext.transform;
            list = new List<Transform>();
            for (int i = 0; i < tarngrid.childCount; i++)
            {
                Transform obj = tarngrid.GetChild(i);
                list.Add(obj);
            }
            for (int i = 0; i < list.Count; i++)
            {
                Object.DestroyImmediate(list[i].gameObject);
            }
            mJinjie.SetActive(false);
            mJinjie1.SetActive(true);

            ItemCommonFunc.SetIconBySplitName(ref mEquiItemMax.mIcon, equipInfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItemMax.mQuality, equipInfo, string.Empty);
            mEquiItemMax.mName.text = equipInfo.ItemName;
            mEquiItemMax.mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[equipInfo.ItemQuality], 0);
            UpgradePanel.SetGridAttrValue(m_gridMax, RENNOTIA.BagMgr.GetItemFromItemDescConfig(equipInfo.ItemID),false);
            return;
        }
        ItemCommonFunc.SetIconBySplitName(ref mEquiItemcur.mIcon, equipInfo.ItemIcon);
        ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItemcur.mQuality, equipInfo, string.Empty);
        mEquiItemcur.mName.text = equipInfo.ItemName;
        mEquiItemcur.mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[equipInfo.ItemQuality], 0);
		
		// The advancement table row for this item gives the resulting item, the required role
		// level and up to one material per slot. Without a row, an error is logged and the current
		// display is left partly filled.
		EquipJinjie reddata = CsvLoader.GetRecordEquipJinjie(equipInfo.ItemID);
        if (reddata == null)
        {
            LogMgr.UnityError.Invoke("请检查进阶表 itemid: " + equipInfo.ItemID);
            return;
        }

        ItemDataInfo nextEquip = BagMgr.GetItemFromItemDescConfig(reddata.jinjieitemid);

        ItemCommonFunc.SetIconBySplitName(ref mEquiItemnext.mIcon, nextEquip.ItemIcon);
        ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItemnext.mQuality, nextEquip, string.Empty);
        mEquiItemnext.mName.text = nextEquip.ItemName;
        mEquiItemnext.mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[nextEquip.ItemQuality], 0);

        ItemDataInfo cur = BagMgr.GetItemFromItemDescConfig(equipInfo.ItemID);
        UpgradePanel.SetGridAttrValue(m_gridCur, cur,false);

        string str = nextEquip.MakeAttrString("[aeccff]", "[00cd12]");
        UpgradePanel.SetGridAttr(m_gridNext, str, true);

        
        int mRolelevel = reddata.rolelevel;
        mjinjieLevel.text = "[aeccff]需求武将等级" + mRolelevel + "级[-]";
        // The level text is rebuilt with the number in red when the card's level is below the
        // requirement. For example, with a requirement of 40 and a card at level 35, "40" is shown
        // in red.
        if (cardData.Level < mRolelevel)
        {
            mjinjieLevel.text = "[aeccff]需求武将等级[-][ff0000]" + mRolelevel + "[-][aeccff]级[-]";
        }

        // The table's material list is walked by position, so mMetrailItems needs at least as many
        // entries. An ID of 0 hides that slot. A material with no config logs an error and stops
        // the loop, leaving later slots as they were.
        for (int i = 0; i < reddata.needitemid.Length; i++)
        {
            NGUITools.SetActive(mMetrailItems[i].gameObject, reddata.needitemid[i] != 0);
            if (reddata.needitemid[i] == 0)
            {
                continue;
            }

            int needItemID = reddata.needitemid[i];
            ItemDataInfo iteminfo = BagMgr.GetItemFromItemDescConfig(needItemID);
            if (iteminfo == null)
            {
                LogMgr.UnityError.Invoke("检查进阶配置");
                break;
            }
			
            int haveCount = BagMgr.Instance.GetItemCountByItemID(needItemID);
            ItemCommonFunc.SetIconBySplitName(ref mMetrailItems[i].mIcon, iteminfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mMetrailItems[i].mQuality, iteminfo, string.Empty);
            // Shows owned/needed, for example "3/5". The text is recoloured when the owned count
            // is below the requirement.
            mMetrailItems[i].mName.text = string.Format("{0}/{1}", haveCount, reddata.needitemnum[i]);
            if (reddata.needitemnum[i] > haveCount)
            {
                mMetrailItems[i].mName.color = new Color(255, 0, 0);
            }
            else
            {
                mMetrailItems[i].mName.color = new Color(255, 255, 255);
            }
            mMetrailItems[i].mItemId = needItemID;
        }

        mJinjie.SetActive(true);
        mJinjie1.SetActive(false);
    }
    public void OnEquipChange()
    {
        ShowJinjieInfo();
    }
    /// <summary>
    /// Captures the card's current quality-master level and the item ID before anything is
    /// validated, because the result handler compares against them.
    /// </summary>
    public void OnJinJieBtn()
    {
        int cardItemid = EquipDataMgr.Instance.CurCardItemID;
        PlayerAttr cardData = CardMgr.Instance.getCard(cardItemid);
        EquipQualityMaster equipQualityMaster = EquipSuitMgr.Instance.getNetQualityMasterProperty(cardData);
        if (equipQualityMaster != null)
        {
            sSuitJinJieLevel = equipQualityMaster.masterlevel;
        }
        else
        {
            sSuitJinJieLevel = 0;
        }
        ulong equipUId = cardData.EquipArray[EquipDataMgr.SelIndex];
        ItemDataInfo equipInfo = BagMgr.Instance.GetItemByIndex(equipUId);
        if (equipInfo == null)
        {
            return;
        }
        mTmpItemID = equipInfo.ItemID;

        EquipJinjie reddata = Configs.CsvLoader.GetRecordEquipJinjie(equipInfo.ItemID);
        if (reddata == null)
        {
            LogMgr.UnityError.Invoke("请检查进阶表 itemid: " + equipInfo.ItemID);
            return;
        }
        int needRoleLvl = reddata.rolelevel;
        // Checks the level and materials locally so that a request that cannot succeed is never
        // sent. A short material turns its count red and shows a tip.
        if (cardData.Level < needRoleLvl)
        {
            Tips.SetTipsText("武将等级不够，进阶失败", "OnJinJieBtn");
            return;
        }
        for (int i = 0; i < reddata.needitemid.Length; i++)
        {
            if (reddata.needitemid[i] == 0)
            {
                continue;
            }

            int needItemID = reddata.needitemid[i];
            ItemDataInfo iteminfo = BagMgr.GetItemFromItemDescConfig(needItemID);
            if (iteminfo == null)
            {
                break;
            }
            int haveCount = BagMgr.Instance.GetItemCountByItemID(needItemID);
            if (reddata.needitemnum[i] > haveCount)
            {
                mMetrailItems[i].mName.color = new Color(255, 0, 0);
                Tips.SetTipsText("材料不足", "OnJinJieBtn");
                return;
            }
        }
        // Card server ID and slot index are sent as bytes, so both must fit in 0–255. The
        // connect-start event raised next is closed by the connect-success event in onEventjinjie.
        NetLogicGame.Instance.sendPetEquipJinjie((byte)cardData.ServerID, (byte)EquipDataMgr.SelIndex, equipUId);

        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
    }
}
}
