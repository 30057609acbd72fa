/*
 * Shows an item icon with its count. The whole object is hidden when the icon name is null or
 * empty, or when the count is zero and isDisableAtZero is true. Passing false shows a zero count.
 */
using UnityEngine;

public class MiningItemIconShow : MonoBehaviour
{
    public UISprite mIconSprite;
    public UILabel mNumLabel;

    public void ShowItem(string iconName, int iconNum, bool isDisableAtZero = true)
    {
        if (string.IsNullOrEmpty(iconName) || (isDisableAtZero && iconNum == 0))
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref mIconSprite, iconName);
        CommonTools.SetText(mNumLabel, iconNum);
    }
}
