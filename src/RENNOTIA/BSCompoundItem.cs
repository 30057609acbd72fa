/*
 * Represents one row of a DragParent list. The row shows either a bag bingshu (SetItem) or a card
 * (SetCardItem), together with a selection toggle, and reports its index through a registered
 * click delegate. DragParent hands each row a BsItemData through Init or UpdateData. These two
 * methods do the same work: they fill the visuals, bind the callback, store the index, and then
 * apply the selection state.
 */
using UnityEngine;
using System;

namespace RENNOTIA
{
    public class BSCompoundItem : BaseDragChild
    {
        public ulong index = 0;
        public UISprite mIcon = null;
        public UILabel mName = null;
        public UISprite mQuality = null;
        public UILabel mEquipType = null;
        public UIStart mStart = null;
        public UISprite mSel = null;
        public UIToggle mToggle = null;
        /// <summary>
        /// Mirrors mToggle.value so GetSelStatus can report the state without reading the widget.
        /// </summary>
        public bool mToggleSel = false;
        public UILabel mAttribute = null;
        public UILabel mLevel = null;
        public UISprite mBakground = null;
        ItemOnClickDelegate mItemOnClick;
        // Use this for initialization
        void Start()
        {

        }
        public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
        {
            mItemOnClick = itemOnClick;
        }
        /// <summary>
        /// Button handler that reports the same index as a click on the row itself.
        /// </summary>
        public void OnSelBtn()
        {
            if (mItemOnClick != null)
            {
                mItemOnClick(index);
            }
        }
        protected virtual void OnClick()
        {
            if (mItemOnClick != null)
            {
                mItemOnClick(index);
            }
        }
        /// <summary>
        /// Updates only the toggle and its mirror; the mSel highlight is changed by SetItem and
        /// SetCardItem alone.
        /// </summary>
        public void SetSel(bool bsel =  false)
        {
            mToggle.value = bsel;
            mToggleSel = bsel;
        }
        public bool GetSelStatus()
        {
            return mToggleSel;
        }
        public void SetItem(ItemDataInfo item,bool bsel = false)
        {
            mSel.gameObject.SetActive(bsel);
            mToggle.value = bsel;
            mToggleSel = bsel;

            ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);
            // The name is prefixed with a colour string chosen from category and quality.
            this.mName.text = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) + item.ItemName;
            this.mEquipType.text = ItemConstNameMap.cBingshuNameMap[item.SmallCategory];
            if (mLevel != null)
            {
                mLevel.text = "等级:" + item.ItemEquipAttr.mLevel;
            }
            if (mAttribute != null)
            {
                // The attribute text takes two colour tags, and every ':' in it is replaced by a
                // space before display.
                string tmp = item.MakeAttrString("[fce2b1]", "[00ff36]");
                tmp = tmp.Replace(':', ' ');
                mAttribute.text = tmp;
            }

            mStart.gameObject.SetActive(true);
        }

        public void SetCardItem(BaseAttr attr, bool bsel = false)
        {
            mSel.gameObject.SetActive(bsel);
            mToggle.value = bsel;
            mToggleSel = bsel;

            Configs.CreatureDisplayDesc desc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(attr.CardRecord.creatureID);

            // For cards the quality sprite is named by the star-level view number, and the star
            // widget is hidden.
            mQuality.spriteName = attr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref mIcon, desc.headIcon);
            mStart.gameObject.SetActive(false);
            this.mName.text = CardItemAux.strColorStarLevel[attr.QualityTextIndex] + attr.CardRecord.name;
          
            if (mLevel != null)
            {
                mLevel.text = "等级:" + attr.Level;
            }
        }

        public class BsItemData
        {
            public ItemDataInfo ItemData;
            public ItemOnClickDelegate ClickCallBack;
            public ulong Index = 0;
            public bool  IsSelect = false;

        }
        public override void Init(object dataObj)
        {
            BsItemData data = dataObj as BsItemData;
            // SetItem runs with bsel false first; SetSel then applies the data's IsSelect to the
            // toggle, so the mSel highlight stays hidden on rows built this way.
            SetItem(data.ItemData);
            registerItemOnClick(data.ClickCallBack);
            index = data.Index;
            SetSel(data.IsSelect);
        }
        public override void UpdateData(object dataObj)
        {
            BsItemData data = dataObj as BsItemData;
            SetItem(data.ItemData);
            registerItemOnClick(data.ClickCallBack);
            index = data.Index;
            SetSel(data.IsSelect);
        }
        public delegate void ItemOnClickDelegate(ulong index);
    }
}
