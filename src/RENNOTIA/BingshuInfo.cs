/*
 * Shows an item's star level and its attribute text, replacing any previous lines in the list.
 */
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class BingshuInfo : MonoBehaviour
    {
        public UIStart mStart = null;
        public UITextList mTextList = null;

        // Use this for initialization
        void Start()
        {
    
        }

        public void SetItem(ItemDataInfo item)
        {
            // item is read without a null check.
            mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);
            mTextList.Clear();
            mTextList.Add(item.MakeAttrString("[fce2b1]", "[00ff36]"));
        }
    }
}
