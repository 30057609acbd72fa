/*
 * Fills a detail view for the item at BSDataMgr.mOperatorIndex each time it is enabled. It shows
 * the icon and stars, the attribute text, the names of the pieces in the item's suit, and the
 * bonus text for each suit tier. All labels are cleared first, so a missing item or suit leaves
 * them blank.
 */
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;
using UnityEngine;

public class BSSubDetails : MonoBehaviour
{
    public BSItemInfo mItemInfo;
    public UILabel[] mLabelName;
    public UILabel mLabelDesc;
    void OnEnable()
    {
        ShowInfo();
    }

    public void ShowInfo()
    {
        for (int i = 0; i < mLabelName.Length; i++)
        {
            mLabelName[i].text = string.Empty;
        }
        mLabelDesc.text = string.Empty;
        ItemDataInfo item = BagMgr.Instance.GetItemByIndex(BSDataMgr.mOperatorIndex);
        if (item != null)
        {
            mItemInfo.mStart.gameObject.SetActive(item.ItemEquipAttr.mStarLevel > 0);
            mItemInfo.SetItem(item);
            string valueInfo = ItemCommonFunc.MakeBingshuAttrString(item, string.Empty, string.Empty);
            // The attribute string uses four-space separators, which become line breaks so each
            // attribute gets its own line.
            valueInfo = valueInfo.Replace("    ", "\n");
            mItemInfo.mAttribute.text = valueInfo;

            List<suit> suitList = BingshuSuitMgr.Instance.GetAllSuit(item.ItemConfig.suitid);
            if (suitList == null)
                return;
            // Piece names come from the first suit entry only, and its precious array is indexed
            // against mLabelName, so that array must not be longer than the labels.
            suit first = suitList[0];
            for (int i = 0; i < first.precious.Length; i++)
            {
                ItemDataInfo bs = BagMgr.GetItemFromItemDescConfig(first.precious[i]);
                if (bs != null)
                {
                    mLabelName[i].text = ItemCommonFunc.GetItemColorString(bs.Category, bs.ItemQuality) + bs.ItemName;
                }
            }
            string allDesc = string.Empty;
            for (int i = 0; i < suitList.Count; i++)
            {
                List<string> list = BingshuSuitMgr.Instance.AnalyzeAttrStr(suitList[i]);
                // Each tier becomes one colored line. Example: activate 2 gives "2件效果:" followed
                // by each attribute string, then the closing color tag and a newline.
                string episodeStr = "[aeccff]";
                episodeStr += suitList[i].activate + "件效果:   ";
                for (int j = 0; j < list.Count; j++)
                {
                    episodeStr += list[j];
                    episodeStr += "    ";
                }
                episodeStr += "[-]\n";
                allDesc += episodeStr;
            }
            mLabelDesc.text = allDesc;
        }
    }
}
