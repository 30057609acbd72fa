/*
 * Shows one bag item by its index as an icon, a quality frame and an optional star marker, and
 * reports clicks as that index to a registered callback. Index 0 hides every part. If the index is
 * not found in the bag, the parts are also hidden, but the index is kept, so a click still reports
 * it.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class BSCompoundPartItem : MonoBehaviour
    {
        public UISprite mStart = null;
        public UISprite mIcon = null;
        public UISprite mQuality = null;
        public ulong index=0;
        ItemOnClickDelegate mItemOnClick = null;
        void Awake()
        {
            // Parts start hidden until SetItem supplies a non-zero index.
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
            mIcon.gameObject.SetActive(index != 0);
            mQuality.gameObject.SetActive(index != 0);

            if (mStart != null)
            {
                mStart.gameObject.SetActive(index != 0);
            }
            if (index == 0) return;

            ItemDataInfo iteminfo = BagMgr.Instance.GetItemByIndex(index);
            // The item is missing from the bag, so the parts are hidden again; this index and a
            // zero index end up looking the same.
            if (iteminfo == null)
            {
                mIcon.gameObject.SetActive(false);
                mQuality.gameObject.SetActive(false);
                if (mStart != null)
                {
                    mStart.gameObject.SetActive(false);
                }
                return;
            }
            ItemCommonFunc.SetIconBySplitName(ref mIcon, iteminfo.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, iteminfo);
           
            if (mStart != null)
            {
                // The star marker appears only when the item's star level is above 0.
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
                // Passes the stored index, including one whose item was not found.
                mItemOnClick(index);
            }
        }

        public delegate void ItemOnClickDelegate(ulong index);


    }
}
