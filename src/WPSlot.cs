/*
 * Lays out a wing's skill slots from its wing record and relays slot clicks with the wing item
 * attached. Slots below the record's skillnum are open and hold the skill ids from ItemArray; the
 * rest are locked.
 */
using System;
using UnityEngine;

public class WPSlot : MonoBehaviour
{
    public WPSItem[] mSkillSlots;

    RENNOTIA.ItemDataInfo mData;
    Action<RENNOTIA.ItemDataInfo, int, bool, ulong> mClickCallback;

    public void UpdateData(RENNOTIA.ItemDataInfo data, Action<RENNOTIA.ItemDataInfo, int, bool, ulong> callback = null)
    {
        mData = data;
        mClickCallback = callback;

        Configs.Wing wDesc = null;
        if (mData != null)
        {
            // Wing records are keyed by category times 1000 plus level, so category 3 at level 2
            // reads record 3002.
            wDesc = Configs.CsvLoader.GetRecordWing(mData.SmallCategory * 1000 + mData.ItemEquipAttr.mLevel);
        }
        int loadIdx = 0;
        while (wDesc != null && loadIdx < wDesc.skillnum)
        {
            mSkillSlots[loadIdx].UpdateData(wDesc.id, loadIdx, true, mData.ItemArray[loadIdx], OnClickItem);
            ++loadIdx;
        }

        while (loadIdx < mSkillSlots.Length)
        {
            // Without a wing record, locked slots get wing id -1.
            mSkillSlots[loadIdx].UpdateData((wDesc != null ? wDesc.id : -1), loadIdx, false, 0, OnClickItem);
            ++loadIdx;
        }
    }

    public void OnSelectItem(int index, bool isClick = true)
    {
        for (int loadIdx = 0; loadIdx < mSkillSlots.Length; ++loadIdx)
        {
            mSkillSlots[loadIdx].OnSelectItem(index, isClick);
        }
    }

    void OnClickItem(int index, bool isOpen, ulong skillID)
    {
        // Passing false only moves the highlight; true would fire the item callback again and
        // recurse back here.
        OnSelectItem(index, false);

        if (mClickCallback != null)
        {
            mClickCallback(mData, index, isOpen, skillID);
        }
    }
}
