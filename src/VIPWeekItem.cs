/*
 * One weekly package row. InitWeekData fills the discount, name, reward slots and prices, shows
 * either a buy group or a recharge group according to VIP level, and stores the callback. A click
 * on buy checks yuanbao, logs the spend and passes the package id to the callback. Pressing a
 * reward slot shows the item tooltip.
 */
using UnityEngine;
using Configs;
using System;

public class VIPWeekItem : MonoBehaviour
{
    public Transform m_BuyTransform;
    //折扣
    public UILabel m_DiscounLabel;

    public UILabel m_LibaoName;

    public UISprite m_BuyBtn;
    public UILabel m_BuyBtnLabel;

    public Transform m_ChargeTransform;
    //奖品
    public UISprite[] m_ItemFrame;
    public UISprite[] m_ItemIcon;
    public UILabel[] m_ItemNum;

    //价格
    public UILabel m_PrePrice;
    public UILabel m_CurPrice;

    public int m_VIPID;
    private Action<int> m_BuyCallback;

    public void InitWeekData(WeekPackage data, Boolean bBuy, Action<int> buyCallback)
    {
        m_VIPID = data.id;

        // The discount is shown in tenths, floored: 68 against 100 gives FloorToInt(6.8) = 6,
        // shown as "6折".
        m_DiscounLabel.text = string.Format("{0}折", Mathf.FloorToInt(data.discount_price / (float)data.original_price * 10));
        m_LibaoName.text = data.desc;

        for (int i = 0; i < m_ItemFrame.Length; ++i)
        {
            // Item id 0 hides the slot; otherwise the frame is renamed to the item id so
            // OnItemPress can parse it back.
            if (data.itemid[i] == 0)
            {
                CommonTools.SetRenderActive(m_ItemFrame[i].transform, false);
            }
            else
            {
                ItemDesc descData = CsvLoader.GetRecordItemDesc(data.itemid[i]);

                m_ItemNum[i].text = data.itemcnt[i].ToString();
                m_ItemFrame[i].spriteName = descData.itemQuality.ToString();

                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[i], descData.itemIcon);
                m_ItemFrame[i].gameObject.name = data.itemid[i] + "";

                CommonTools.SetRenderActive(m_ItemFrame[i].transform, true);

                UIEventListener.Get(m_ItemFrame[i].gameObject).onPress = OnItemPress;
            }
        }

        m_PrePrice.text = data.original_price.ToString();
        m_CurPrice.text = data.discount_price.ToString();

        // The buy group appears only at the required VIP level, grayed and unclickable once
        // bought; below that level the charge group replaces it.
        if (RENNOTIA.MainRole.Instance.viplevel >= data.viplevel)
        {
            if (bBuy)
            {
                m_BuyBtnLabel.text = "已购买";
                m_BuyBtn.color = Color.gray;
                m_BuyBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                m_BuyBtnLabel.text = "购买";
                m_BuyBtn.color = Color.white;
                m_BuyBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            }

            CommonTools.SetRenderActive(m_BuyTransform, true);
            CommonTools.SetRenderActive(m_ChargeTransform, false);

        }
        else
        {
            CommonTools.SetRenderActive(m_BuyTransform, false);
            CommonTools.SetRenderActive(m_ChargeTransform, true);
        }

        // Assignment replaces any handler left by an earlier call.
        UIEventListener.Get(m_BuyBtn.gameObject).onClick = OnClickBuyBtn;
        m_BuyCallback = buyCallback;
    }

    void OnItemPress(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips tips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);

            Vector3 pos;
            pos.x = obj.transform.position.x;
            pos.y = obj.transform.position.y;
            pos.z = obj.transform.position.z;

            tips.SetDetail(pos, int.Parse(obj.name));
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips", true);
        }
    }

    void OnClickBuyBtn(GameObject obj)
    {
        // There is no VIP check here, since rows below the level hide the buy group. A short
        // balance opens the pre-recharge dialog; otherwise the spend is logged with the expected
        // remaining balance and the callback gets m_VIPID.
        if (m_BuyCallback != null)
        {
            WeekPackage data = CsvLoader.GetRecordWeekPackage(m_VIPID);

            if (RENNOTIA.MainRole.Instance.yuanbao < data.discount_price)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();
                return;
            }

            DataAnalyser.instance.Coin_Use("VIP每周折扣购买", RENNOTIA.DataEvent.DE_YUANBAO, data.discount_price, RENNOTIA.MainRole.Instance.yuanbao - data.discount_price);
            m_BuyCallback(m_VIPID);
        }
    }

    public void OnClickRechargeBtn()
    {
        TipsBuyMgr.Inistance.goChongzhi();
    }
}
