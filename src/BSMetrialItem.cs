/*
 * Material item cell: SetItem stores the item id and draws icon and quality, and a click opens the
 * source window for that id.
 */
using UnityEngine;

public class BSMetrialItem : MonoBehaviour
{
    public UISprite mIcon;
    public UILabel mNumber;
    public UISprite mQuality;

    public int mItemId;
    void Start()
    {
        // The click handler is registered in Start, and the id it uses is whatever SetItem last
        // stored.
        UIEventListener.Get(this.gameObject).onClick += OnItemClick;
    }

    public void OnItemClick(GameObject obj)
    {
        RENNOTIA.sourceWindow.ShowSourceItem(mItemId);
    }


    /// <summary>
    /// Expects a non-null item; the icon and quality sprites are each skipped when unassigned.
    /// </summary>
    public void SetItem(RENNOTIA.ItemDataInfo item)
    {
        mItemId = item.ItemID;
        if (mIcon != null)
        {
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
        }

        if (mQuality != null)
        {
            if (item.Category == (sbyte)RENNOTIA.EnumItemCategory.EIC_RESOURCE) //资源类道具
            {
                RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            }
            else
            {
                RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
            }
        }
    }
}
