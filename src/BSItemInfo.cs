/*
 * Fills a set of optional NGUI widgets with the details of one item or one card, and skips any
 * widget left unassigned, so one component can serve layouts that show only some of the fields.
 * SetItemByIndex looks the item up in the bag and hands it to SetItem, which stores the item's
 * Index. When the skill button wired in Awake is clicked, OnSkillBtn passes that stored index to
 * the skill dialog.
 */
using System;
using UnityEngine;
using RENNOTIA;

public class BSItemInfo : MonoBehaviour
{
    public UIStart mStart;
    public UISprite mIcon;
    public UILabel mName;
    public UILabel mType;
    public UISprite mQuality;
    public UILabel mLevel;
    public UILabel mAttribute;
    public UILabel mDesc;
    public UILabel mRefineLevel;
    public UISprite mSpriteSkillBtn;
    /// <summary>
    /// The bag index of the item last passed to SetItem, and the value OnSkillBtn hands to the
    /// dialog.
    /// </summary>
    public ulong index;
    void Awake()
    {
        // The button is optional, so the click handler is attached only when a sprite is assigned.
        if (mSpriteSkillBtn != null)
        {
            UIEventListener.Get(mSpriteSkillBtn.gameObject).onClick = OnSkillBtn;
        }
    }
    public void OnSkillBtn(GameObject obj)
    {
        BSSkilllUI ui = (BSSkilllUI)MainPanelMgr.Instance.ShowDialog("BSSkilllUI");
        ui.InitData(index);
    }
    public void SetItemByIndex(ulong index)
    {
        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(index);
        // An index with no matching bag entry hides the whole widget instead of leaving stale data
        // on screen.
        gameObject.SetActive(item != null);
        if (item != null)
        {
            SetItem(item);
        }
    }

    public void SetItem(ItemDataInfo item)
    {
        if(mSpriteSkillBtn != null)
        {
            // The skill button shows only when the item's quality reaches the threshold read from
            // the client setting, cast to sbyte to match ItemQuality.
            mSpriteSkillBtn.gameObject.SetActive(item.ItemQuality >= (sbyte)ClientSetting.Instance.GetIntValue("bingshuqQuality"));
        }
        index = item.Index;
        if (mIcon != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
        }
        if (mStart != null)
        {
            mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);
        }
        BaseAttr card = CardMgr.Instance.getCardByUID(item.ItemEquipAttr.mRoleID);
        if (mName != null)
        {
            // A nonzero refine level is appended as a suffix, so refine level 3 shows the coloured
            // name followed by " +3".
            if (item.ItemEquipAttr.mRefineLevel != 0)
            {
                mName.text = string.Format("{0}{1} +{2}", ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality), item.ItemName, item.ItemEquipAttr.mRefineLevel);
            }
            else
            {
                mName.text = string.Format("{0}{1}", ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality), item.ItemName);
            }
            
        }
        if (mType != null)
        {
            // The type label looks up the small category in cBingshuNameMap and appends a fixed
            // suffix.
            mType.text = ItemConstNameMap.cBingshuNameMap[item.SmallCategory]+"兵书";
        }
        if (mQuality != null)
        {
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
        }
        if (mLevel != null)
        {
            BingshuUpDataInfo b = BingshuUpMgr.Instance.GetUpDataInfo(item);
            if (b != null)
            {
                // Shows the current level over the number of entries in the upgrade table, so
                // level 4 with 10 entries reads "4/10".
                mLevel.text = item.ItemEquipAttr.mLevel.ToString() + "/" + b.mEquipDataInfo.Count;
            }
            else
            {
                // With no upgrade data the label keeps its old text, and only an error with the
                // item's quality is logged.
                LogMgr.ErrorLog("请检查兵书BingshuUP表   品质 :" + item.ItemQuality);
            }
        }
        if (mAttribute != null)
        {
            mAttribute.text = ItemCommonFunc.MakeBingshuAttrString(item, string.Empty, string.Empty);
        }
        if (mDesc != null)
        {
            mDesc.text = item.Description;
        }
        if (mRefineLevel != null)
        {
            mRefineLevel.text = item.ItemEquipAttr.mRefineLevel.ToString();
        }
    }

    public void SetCardItem(BaseAttr attr)
    {
        // Either a null card or a card without a record leaves every widget unchanged.
        if (attr == null)
        {
            return;
        }
        if (attr.CardRecord == null)
        {
            return;
        }
        Configs.CreatureDisplayDesc cdd = Configs.CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
        ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(attr.CardRecord.fragmentId);
        if (mQuality != null)
        {
            // The quality sprite is chosen by name from the displayed star level, so StarLevelView
            // 5 selects the sprite named "5".
            mQuality.spriteName = attr.StarLevelView.ToString();
        }
        if (mIcon != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, cdd.headIcon);
        }
        if (mStart != null)
        {
            mStart.CurValue = attr.StarLevel;
        }
        BaseAttr card = CardMgr.Instance.getCardByUID(item.ItemEquipAttr.mRoleID);
        if (mName != null)
        {
                mName.text = CardItemAux.strColorStarLevel[attr.QualityTextIndex] + attr.CardRecord.name;
        }
       
        if (mLevel != null)
        {
            mLevel.text = attr.Level.ToString();
        }
    }
}
