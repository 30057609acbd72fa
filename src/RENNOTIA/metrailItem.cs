/*
 * A clickable material slot. Start hooks OnItemClick to the NGUI click listener on its GameObject.
 * A click looks mItemId up in the item config and opens ChipPanel for materials of small category
 * 1. Any other item, or an id that isn't found, opens the source window instead.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class metrailItem : MonoBehaviour
    {
        public UISprite mIcon;
        public UISprite mQuality;
        public UILabel mName;
        /// <summary>
        /// Must be set before the first click, since OnItemClick reads it at click time.
        /// </summary>
        public int mItemId;
        // Use this for initialization
        void Awake()
        {

        }
        void Start()
        {
            UIEventListener.Get(gameObject).onClick += OnItemClick;
        }

        public void OnItemClick(GameObject obj)
        {
            ItemDataInfo item = BagMgr.GetItemFromItemDescConfig(mItemId);
            if (item != null && item.Category == (int)ITEMTYPE.ITEMTYPE_METRAIAL
                && item.SmallCategory == 1)
            {
                ChipPanel.ShowItem(mItemId);
            }
            else
            {
                sourceWindow.ShowSourceItem(mItemId);
            }
        }

        public void SetEquipIcon(ulong index)
        {
        }
    }
}
