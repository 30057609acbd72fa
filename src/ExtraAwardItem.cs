/*
 * Fills a grid with one entry per extra award item. Each award id is looked up in the item table
 * and skipped if it has no record. Otherwise a SweepGoodsItem prefab is added under the grid and
 * given the item's icon, quality frame, count and id.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class ExtraAwardItem : MonoBehaviour
{
    public UIScrollView m_ScrollView;
    public UIGrid m_GridAwardItems;

    void Start()
    {

    }

    public void ShowData(List<MsgData_stFuBenAwardItem> extraAwardItems)
    {

        for (int i = 0; i < extraAwardItems.Count; ++i)
        {
            ItemDesc item = CsvLoader.GetRecordItemDesc(extraAwardItems[i].itemid);
            if (item == null)
                continue;

            GameObject extraAwardObj = NGUITools.AddChild(m_GridAwardItems.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepGoodsItem", typeof(GameObject)) as GameObject);
            // Each entry starts at 1.1 scale and the tween shrinks it to 0.85 over 0.3 seconds.
            extraAwardObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            TweenScale.Begin(extraAwardObj, .3f,new Vector3(.85f, .85f,.85f));
            SweepGoodsItem goodsItem = extraAwardObj.GetComponent<SweepGoodsItem>();
            ItemCommonFunc.SetIconBySplitName(ref goodsItem.m_SpriteIcon, item.itemIcon);
            ItemCommonFunc.setQuartyByItemDesc(ref goodsItem.m_SpriteQuality, item);
            goodsItem.m_LabelNumber.text = extraAwardItems[i].count.ToString();
            goodsItem.m_Id = extraAwardItems[i].itemid;
        }
    }

}
