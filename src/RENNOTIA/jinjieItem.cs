/*
 * Fills one item card from an ItemDataInfo: icon, quality frame, a name coloured by quality, and a
 * text list. SetJinjieItem lists the item's own attribute text, while SetJinjieItemDiff shows a
 * string supplied by the caller. Both clear the list first, so a repeated call replaces the text
 * rather than adding to it.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class jinjieItem : MonoBehaviour
    {
        public UISprite mIcon;
        public UISprite mQuality;
        public UILabel mName;
        public UITextList mTextlist;

        // Use this for initialization
        void Awake()
        {

        }

        public void SetJinjieItem(ItemDataInfo item)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            mName.text = item.ItemName;
            // The item's quality is the key into the name-colour map, so every quality an item can
            // have needs an entry there.
            mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[item.ItemQuality]);
            mTextlist.Clear();
            mTextlist.Add(item.MakeAttrString(string.Empty,string.Empty));
        }

        public void SetJinjieItemDiff(ItemDataInfo item, string diff)
        {
            ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            mName.text = item.ItemName;
            mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[item.ItemQuality]);
            mTextlist.Clear();
            mTextlist.Add(diff);
        }
    }
}
