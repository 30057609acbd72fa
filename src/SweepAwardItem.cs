/*
 * Fills one row of the sweep result list with a round label, exp and gold, plus one animated
 * SweepGoodsItem per known reward item under the grid.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class SweepAwardItem : MonoBehaviour
{
    public UILabel m_LabelTimes;
    public UILabel m_LabelExp;
    public UILabel m_LabelMoney;
    public UIGrid m_GridAwardItems;

    void Start()
    {
	
    }

    //显示一次扫荡获得的奖励
    public void ShowData(MsgData_sSynFuBenResult data, int times)
    {
        MsgData_sSynFuBenResult resultData = data;
        // The round label formats the index, so times 3 gives "第3战"; the gold label is hidden when
        // gold is 0 or less.
        m_LabelTimes.text = string.Format("第{0}战", times);
        m_LabelExp.text = resultData.exp.ToString();
        m_LabelMoney.gameObject.SetActive(resultData.gold > 0);
        m_LabelMoney.text = resultData.gold.ToString();
        for (int i = 0; i < resultData.item.Count; i++)
        {
            ItemDesc dataItem = CsvLoader.GetRecordItemDesc(resultData.item[i].itemid);
            // Items without a description row are skipped, so the grid can hold fewer icons than
            // the result lists.
            if (dataItem == null)
                continue;
            GameObject item = NGUITools.AddChild(m_GridAwardItems.gameObject, 
                (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepGoodsItem", typeof(GameObject)));
            // Each icon starts at 1.1 scale and shrinks to 0.85 over 0.3 s.
            item.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            TweenScale.Begin(item, 0.3f, new Vector3(0.85f, 0.85f, 0.85f));
            SweepGoodsItem ctrl = item.GetComponent<SweepGoodsItem>();
            ItemCommonFunc.SetIconBySplitName(ref ctrl.m_SpriteIcon, dataItem.itemIcon);
            // Card chips use their quality number directly as the sprite name; other items get
            // their quality sprite from the helper.
            if (dataItem.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                ctrl.m_SpriteQuality.spriteName = dataItem.itemQuality.ToString();
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref ctrl.m_SpriteQuality, dataItem, string.Empty);
            }
            if (dataItem.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
                ctrl.m_SpriteQuality.spriteName = dataItem.itemQuality.ToString();
            ctrl.m_LabelNumber.text = resultData.item[i].count.ToString();
            // The stored id lets SweepGoodsItem show the item's tip on press.
            ctrl.m_Id = resultData.item[i].itemid;
        }
        // The grid lays out its new children on its next update.
        m_GridAwardItems.repositionNow = true;
    }
}
