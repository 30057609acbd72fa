/*
 * List entry for one piece of equipment. It displays an item's icon, quality, level, stars, name
 * and type, and reports its bag index to a single registered click handler.
 */
using UnityEngine;
using RENNOTIA;

namespace RENNOTIA
{
    public class EquipItem : MonoBehaviour
    {
        public ulong index;
        public UISprite mIcon;
        public UILabel mName;
        public UILabel mLevel;
        public UISprite mHeroIcon;
        public UISprite mQuality;
        public UILabel mEquipType;
        public UIStart mStart;

        ItemOnClickDelegate mItemOnClick;

        void Start()
        {
        
        }

        void Update()
        {
        
        }
        public delegate void ItemOnClickDelegate(ulong index);
   
        //设置指针
        public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
        {
            // Replaces any previous handler, since only one is kept.
            mItemOnClick = itemOnClick;
        }

        protected virtual void OnClick()
        {
            // A click with no handler registered does nothing.
            if (mItemOnClick != null)
            {
                mItemOnClick(index);
            }
        }
        
        public void SetItemContainEquipType(ref ItemDataInfo item)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            // The level is formatted as a plain decimal integer.
            mLevel.text = string.Format("{0:D}", item.ItemEquipAttr.mLevel);
            mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);
            mName.text = item.ItemName;
            mEquipType.text = ItemConstNameMap.cEquipNameMap[item.SmallCategory];
        }
    }
}
