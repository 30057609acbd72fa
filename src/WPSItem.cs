/*
 * Displays one skill slot of a wing and reports clicks on it. UpdateData stores the wing id, slot
 * position, open flag and equipped skill id, then shows one of four looks: no wing, locked, open
 * but empty, or the equipped skill's icon. Clicks by the user or through OnSelectItem pass these
 * stored values to the callback, so UpdateData must run first.
 */
using System;
using UnityEngine;

public class WPSItem : MonoBehaviour
{
    public UISprite mSkillIcon;
    public Transform mLocked;
    public UILabel mLockedLabel;
    public Transform mAddBtn;
    public Transform mSelected;

    RENNOTIA.ItemDataInfo mData;
    int mWingID = 0;
    int mIndex = 0;
    bool mIsopen = false;
    ulong mSkillID = 0;
    Action<int, bool, ulong> mCallback;

    public void UpdateData(int wingID, int index, bool isOpen, ulong skillID, Action<int, bool, ulong> callback = null)
    {
        mWingID = wingID;
        mIndex = index;
        mIsopen = isOpen;
        mSkillID = skillID;
        mCallback = callback;

        // Assigning onClick, rather than adding to it, means repeated updates replace the handler
        // instead of stacking calls.
        UIEventListener.Get(gameObject).onClick = OnClickItem;

        // A negative wing id means there is no wing record, so the slot shows as locked with no
        // text.
        if (wingID < 0)
        {
            CommonTools.SetRenderActive(mSkillIcon.transform, false);
            CommonTools.SetRenderActive(mLocked, true);
            mLockedLabel.text = string.Empty; ;
            CommonTools.SetRenderActive(mAddBtn, false);
            return;
        }

        if (!mIsopen)
        {
            int oLvel = 0;
            // Searches forward from the next wing id for the first record with enough skill slots
            // to open this one. For example, wing id 3002 with index 2 checks 3003, 3004 and so on
            // until skillnum is at least 3, and it stops at the first missing id.
            int wLevel = mWingID + 1;
            while (true)
            {
                Configs.Wing oDesc = Configs.CsvLoader.GetRecordWing(wLevel);
                if (oDesc == null)
                {
                    break;
                }

                if (oDesc.skillnum >= mIndex + 1)
                {
                    oLvel = oDesc.level;
                    break;
                }
                ++wLevel;
            }

            CommonTools.SetRenderActive(mSkillIcon.transform, false);
            CommonTools.SetRenderActive(mLocked, true);
            // A level of 0 means no later record opens the slot, so the label stays blank.
            if (oLvel == 0)
            {
                mLockedLabel.text = string.Empty;
            }
            else
            {
                mLockedLabel.text = string.Format("{0}阶", oLvel);
            }
            CommonTools.SetRenderActive(mAddBtn, false);
        }
        else
        {
            // Skill id 0 marks an open but empty slot, which shows only the add button.
            if (mSkillID == 0)
            {
                CommonTools.SetRenderActive(mSkillIcon.transform, false);
                CommonTools.SetRenderActive(mLocked, false);
                mLockedLabel.text = string.Empty; ;
                CommonTools.SetRenderActive(mAddBtn, true);
            }
            else
            {
                // The skill id is a bag item index. If the item or its skill record is missing,
                // the icon is blanked but still shown.
                RENNOTIA.ItemDataInfo item = RENNOTIA.BagMgr.Instance.GetItemByIndex(skillID);
                if (item == null)
                {
                    mSkillIcon.spriteName = string.Empty;
                }
                else
                {
                    Configs.SkillDesc oDesc = Configs.CsvLoader.GetRecordSkillDesc(item.ItemEquipAttr.mRefineExp);
                    if (oDesc != null)
                    {
                        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mSkillIcon, oDesc.icon);
                    }
                    else
                    {
                        mSkillIcon.spriteName = string.Empty;
                    }
                }

                CommonTools.SetRenderActive(mSkillIcon.transform, true);
                CommonTools.SetRenderActive(mLocked, false);
                mLockedLabel.text = string.Empty;
                CommonTools.SetRenderActive(mAddBtn, false);
            }
        }
    }

    /// <summary>
    /// Highlights only the item whose position equals index. When isClick is set, that item also
    /// fires its callback.
    /// </summary>
    public void OnSelectItem(int index, bool isClick = true)
    {
        if (mSelected != null)
        {
            CommonTools.SetRenderActive(mSelected, mIndex == index);
        }

        if (isClick && mIndex == index)
        {
            OnClickItem(gameObject);
        }
    }

    void OnClickItem(GameObject obj)
    {
        if (mCallback != null)
        {
            mCallback(mIndex, mIsopen, mSkillID);
        }
    }
}
