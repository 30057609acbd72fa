/*
 * Shows one wing item in a list: its icon, its quality frame, the name and description from its
 * wing record, and the name of the card wearing it, if any. The add button hands the stored item
 * back through the callback.
 */
using System;
using UnityEngine;

public class WSPItem : MonoBehaviour
{
    public UISprite mSkillFrame;
    public UISprite mSkillIcon;
    public UILabel mSkillName;
    public UILabel mSkillDesc;
    public UILabel mLoadTips;
    RENNOTIA.ItemDataInfo mItem;

    Action<RENNOTIA.ItemDataInfo> mAddCallback;

    public void UpdateData(RENNOTIA.ItemDataInfo item, Action<RENNOTIA.ItemDataInfo> callback = null)
    {
        mItem = item;
        mAddCallback = callback;

        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mSkillIcon, item.ItemIcon);
        mSkillFrame.spriteName = item.ItemQuality.ToString();
        // A nonzero mRoleID is looked up as a card uid, and that card's name fills the worn-by
        // text.
        if (item.ItemEquipAttr.mRoleID != 0)
        {
            RENNOTIA.PlayerAttr oCard = RENNOTIA.CardMgr.Instance.getCardByUID(item.ItemEquipAttr.mRoleID);
            mLoadTips.text = string.Format("{0}装备中", oCard.CardRecord.name);
        }
        else
        {
            mLoadTips.text = string.Empty;
        }
        Configs.Wing wDesc = Configs.CsvLoader.GetRecordWing(item.SmallCategory * 1000 + item.ItemEquipAttr.mLevel);
        if (wDesc != null)
        {
            mSkillName.text = wDesc.name;
            mSkillDesc.text = wDesc.describe;
        }
        else
        {
            // When no wing record matches, the worn-by text is cleared too, so only the icon and
            // frame remain.
            mSkillName.text = string.Empty;
            mSkillDesc.text = string.Empty;
            mLoadTips.text = string.Empty;
        }
    }
    public void OnClickAddBtn()
    {
        if (mAddCallback != null)
        {
            mAddCallback(mItem);
        }
    }
}
