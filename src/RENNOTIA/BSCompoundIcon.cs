/*
 * Displays one bag item by its index as an icon, a quality frame and an optional star marker, and
 * forwards clicks as that index to whatever callback was registered. Index 0 means an empty cell
 * and hides all three parts. The star marker appears only for items with a star level above 0.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class BSCompoundIcon : MonoBehaviour
    {
        public UISprite mStart = null;
        public UISprite mIcon = null;
        public UISprite mQuality = null;
        public ulong index=0;
        ItemOnClickDelegate mItemOnClick = null;
        void Awake()
        {
            // All parts start hidden until SetItem supplies a non-zero index.
            mIcon.gameObject.SetActive(false);
            mQuality.gameObject.SetActive(false);
            if (mStart != null)
            {
                mStart.gameObject.SetActive(false);
            }
            
        }

        // Use this for initialization
        void Start()
        {

        }
        public void SetItem(ulong index)
        {
            this.index = index;
            // A zero index hides every part and returns before any bag lookup.
            mIcon.gameObject.SetActive(index != 0);
            mQuality.gameObject.SetActive(index != 0);

            if (mStart != null)
            {
                mStart.gameObject.SetActive(index != 0);
            }
            if (index == 0) return;

            ItemDataInfo iteminfo = BagMgr.Instance.GetItemByIndex(index);
            ItemCommonFunc.SetIconBySplitName(ref mIcon, iteminfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, iteminfo);

            if (mStart != null)
            {
                // The star marker is shown only when the item's star level is above 0.
                mStart.gameObject.SetActive(iteminfo.ItemEquipAttr.mStarLevel > 0);
            }
        }
       
        public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
        {
            mItemOnClick = itemOnClick;
        }
       
        protected virtual void OnClick()
        {
            if (mItemOnClick != null)
            {
                // Passes the stored index, which may be 0 for an empty cell.
                mItemOnClick(index);
            }
        }

        public delegate void ItemOnClickDelegate(ulong index);


    }
}
