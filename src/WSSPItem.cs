/*
 * Shows one skill item with its icon, name and description and, when the skill is set into a wing,
 * the card that wears that wing. FindWingID finds the wing and slot that hold this skill. The add
 * button passes the skill, the wing and the slot index to the callback.
 */
using System;
using UnityEngine;

public class WSSPItem : MonoBehaviour
{
    public UISprite mSkillIcon;
    public UILabel mSkillName;
    public UILabel mSkillDesc;
    public UILabel mLoadTips;

    RENNOTIA.ItemDataInfo mItemData;
    RENNOTIA.ItemDataInfo mWingData;

    int mIndex = 0;

    Action<RENNOTIA.ItemDataInfo, RENNOTIA.ItemDataInfo, int> mAddCallback;

    public void UpdateData(RENNOTIA.ItemDataInfo itemData, Action<RENNOTIA.ItemDataInfo, RENNOTIA.ItemDataInfo, int> callback = null)
    {
        mItemData = itemData;
        mAddCallback = callback;

        // Reset before the search, so a skill found in no wing reports slot -1 with a null wing.
        mIndex = -1;
        mWingData = FindWingID();
        if (mWingData != null && mWingData.ItemEquipAttr.mRoleID != 0)
        {
            RENNOTIA.PlayerAttr oCard = RENNOTIA.CardMgr.Instance.getCardByUID(mWingData.ItemEquipAttr.mRoleID);
            mLoadTips.text = string.Format("{0}装备中", oCard.CardRecord.name);
        }
        else
        {
            mLoadTips.text = string.Empty;
        }
        // The skill item's mRefineExp value is the key into the skill description table.
        Configs.SkillDesc sDesc = Configs.CsvLoader.GetRecordSkillDesc(mItemData.ItemEquipAttr.mRefineExp);
        if(sDesc != null)
        {
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mSkillIcon, sDesc.icon);
            mSkillName.text = sDesc.name;
            mSkillDesc.text = sDesc.desc;
        }
        else
        {
            mSkillIcon.spriteName = string.Empty;
            mSkillName.text = string.Empty;
            mSkillDesc.text = string.Empty;
        }
    }

    RENNOTIA.ItemDataInfo FindWingID()
    {
        var items = RENNOTIA.BagMgr.Instance.GetItemListByType(RENNOTIA.ITEMTYPE.ITEMTYPE_WING);
        for (int i = 0; i < items.Count; ++i)
        {
            // Only the first six ItemArray entries of each wing are compared with the skill item's
            // Index; the first wing and slot that match are used.
            for (int j = 0; j < 6; ++j)
            {
                if (items[i].ItemArray[j] == mItemData.Index)
                {
                    mIndex = j;
                    return items[i];
                }
            }
        }

        return null;
    }

    public void OnClickAddBtn()
    {
        if (mAddCallback != null)
        {
            mAddCallback(mItemData, mWingData, mIndex);
        }
    }
}
