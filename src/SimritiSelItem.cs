/*
 * Displays one card or one equipment book in a slot made of optional widgets. SetItemByIndex and
 * SetItem fill it from a bag item: icon, stars, colored name with refine suffix, category name,
 * quality, level progress, attribute text and description. SetCardItem fills it from a card's
 * attributes instead, using the card's display record for the icon. Most widgets are null-checked,
 * so a prefab can leave out the ones it doesn't show.
 */
using UnityEngine;
using RENNOTIA;

public class SimritiSelItem : MonoBehaviour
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

    /// <summary>
    /// Bag index of the item last shown by SetItem.
    /// </summary>
    public ulong index;

    /// <summary>
    /// Hides the slot when the bag has no item at this index; otherwise it shows the item.
    /// </summary>
    public void SetItemByIndex(ulong index)
    {
        ItemDataInfo data = BagMgr.Instance.GetItemByIndex(index);
        this.gameObject.SetActive(data != null);
        if (data != null)
        {
            SetItem(data);
        }
    }
    public void SetItem(ItemDataInfo item)
    {
        this.index = item.Index;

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
            // A nonzero refine level is appended after the name, for example refine 3 gives the
            // colored name followed by " +3".
            if (item.ItemEquipAttr.mRefineLevel != 0)
            {
                mName.text = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) + item.ItemName + " +" + item.ItemEquipAttr.mRefineLevel;
            }
            else
            {
                mName.text = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) + item.ItemName;
            }

        }

        if (mType != null)
        {
            // The small category selects the category name, to which the book suffix is added.
            mType.text = ItemConstNameMap.cBingshuNameMap[item.SmallCategory] + "兵书";
        }

        if (mQuality != null)
        {
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
        }

        if (mLevel != null)
        {
            // Level shows as current level over the number of upgrade entries for this item. When
            // no entry is found, an error is logged and the label keeps its old text.
            BingshuUpDataInfo myitem = BingshuUpMgr.Instance.GetUpDataInfo(item);
            if (myitem != null)
            {
                mLevel.text = item.ItemEquipAttr.mLevel.ToString() + "/" + myitem.mEquipDataInfo.Count;
            }
            else
            {
                LogMgr.ErrorLog("请检查兵书BingshuUP表   品质 :" + item.ItemQuality);
            }
        }

        if (mAttribute != null)
        {
            mAttribute.text = ItemCommonFunc.MakeBingshuAttrString(item);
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
        // A null card or a card without a record returns early and leaves the slot's previous
        // contents showing.
        if(attr == null)
            return;

        if(attr.CardRecord == null)
            return;

        Configs.CreatureDisplayDesc display = Configs.CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);
        ItemDataInfo FragItem = BagMgr.GetItemFromItemDescConfig(attr.CardRecord.fragmentId);
        // Unlike the other widgets, mQuality isn't null-checked here.
        mQuality.spriteName = attr.StarLevelView.ToString();
        if (mIcon != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, display.headIcon);
        }
        if (mStart != null)
        {
            mStart.CurValue = attr.StarLevel;
        }

        BaseAttr card = CardMgr.Instance.getCardByUID(FragItem.ItemEquipAttr.mRoleID);

        if (mName != null)
        {
            // The quality text index picks the color prefix placed before the card name.
            mName.text = CardItemAux.strColorStarLevel[attr.QualityTextIndex] + attr.CardRecord.name; 
        }
        if (mLevel != null)
        {
            mLevel.text = attr.Level.ToString();
        }
    }
    
}
