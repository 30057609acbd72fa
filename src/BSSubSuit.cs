/*
 * Fills the set tab for the item at BSDataMgr.mOperatorIndex. Each piece of the item's set gets
 * one label, coloured when that piece is this item or is worn on the same card. A list of every
 * set bonus tier follows, each lit once its activate count is reached. The tab only redraws on
 * enable and subscribes to no events.
 */
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;
using Configs;

public class BSSubSuit : BaseBsSubPanel
{
    public BSItemInfo mItemInfo;
    public GameObject mContainHasItem;
    public UILabel[] mLabelName;
    public UILabel mLabelDesc;

    void OnEnable()
    {
        ShowInfo();
    }
    void OnDisable()
    {
    }
    public void ShowInfo()
    {
        // All labels are cleared before the null checks so an early return leaves nothing stale on
        // screen.
        mItemInfo.SetItemByIndex(BSDataMgr.mOperatorIndex);
        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        for (int i = 0; i < mLabelName.Length; i++)
        {
            mLabelName[i].text = string.Empty;
        }
        mLabelDesc.text = string.Empty;
        if (item == null)
        {
            return;
        }

        // The card is found through the role id stored on the item, and the count from getProperty
        // is compared against each tier's activate value.
        PlayerAttr pet = CardMgr.Instance.getCardByUID(item.ItemEquipAttr.mRoleID);
        int nCanActivateSuitCount = BingshuSuitMgr.Instance.getProperty(pet, item);
        List<Configs.suit> suits = BingshuSuitMgr.Instance.GetAllSuit(item.ItemConfig.suitid);
        if (suits == null)
        {
            return;
        }

        // The first entry supplies the piece list used for the names.
        Configs.suit suit = suits[0];

        for (int i = 0; i < suit.precious.Length; i++)
        {
            ItemDataInfo itemDesc = BagMgr.GetItemFromItemDescConfig(suit.precious[i]);
            if (itemDesc != null)
            {
                // Pieces start grey and are recoloured by quality when they match this item by
                // name.
                mLabelName[i].text = "[777777]" + itemDesc.ItemName;
                if (itemDesc.ItemName == item.ItemName)
                {
                    mLabelName[i].text = ItemCommonFunc.GetItemColorString((ITEM_TYPE)itemDesc.Category, (ITEM_COMMON_QUALITY)itemDesc.ItemQuality) + itemDesc.ItemName;
                }
                // With a count above one, slots from EQUIP_CARD_POSITION_4 up to index 7 are
                // scanned, and any piece of this set worn there is coloured.
                if (nCanActivateSuitCount > 1)//当前兵书替代槽位的兵书
                {
                    if (itemDesc.ItemConfig.suitid == item.ItemConfig.suitid)
                    {
                        for (int j = (int)EQUIP_CARD_POSITION.EQUIP_CARD_POSITION_4; j < 8; j++)
                        {
                            if (pet.EquipArray[j] != 0)
                            {
                                ItemDataInfo itemOnSlot = BagMgr.Instance.GetItemByIndex(pet.EquipArray[j]);
                                if (itemOnSlot.ItemName == itemDesc.ItemName)
                                {
                                    mLabelName[i].text = ItemCommonFunc.GetItemColorString((ITEM_TYPE)itemDesc.Category, (ITEM_COMMON_QUALITY)itemDesc.ItemQuality) + itemDesc.ItemName;
                                }
                            }
                        }
                    }
                }
            }
        }

        string strAllSuitInfo = string.Empty;

        for (int i = 0; i < suits.Count; i++)
        {
            List<string> lstDesc = BingshuSuitMgr.Instance.AnalyzeAttrStr(suits[i]);
            string strDesc = "[777777]";
            // A tier turns white once its activate count is at most the card's count; with 3
            // counted, tiers needing 2 and 3 are white and one needing 4 stays grey.
            if (suits[i].activate <= nCanActivateSuitCount)
            {
                strDesc = "[ffffff]";
            }
            strDesc = strDesc + suits[i].activate + "件效果:   ";
            for (int nDescDetailInfo = 0; nDescDetailInfo < lstDesc.Count; ++nDescDetailInfo)
            {
                strDesc += lstDesc[nDescDetailInfo];
                strDesc += "    ";
            }
            // [-] closes the colour tag opened at the start of the line.
            strDesc += "[-]\n";
            strAllSuitInfo += strDesc;
        }
        mLabelDesc.text = strAllSuitInfo;
    }
}
