/*
 * Singleton that drives buying tili, huoli and gold with yuanbao. Each goTobuy method works out
 * how many buys the VIP level still allows and the next price from the BuyTili table, records the
 * kind in nBuyCur, and opens TipsMoneyBuy with goBuy and go5Buy as its single and five-times
 * callbacks. Those callbacks check the remaining count and yuanbao again, log an analytics event
 * and send the request. They act on whatever kind nBuyCur last recorded, so a goTobuy call must
 * come first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class TipsBuyMgr
{
    public enum BuyType
    {
        tili = 0,
        huoli = 1,
        jingbi = 2,
        laili = 3
    }
    /// <summary>
    /// Kind of purchase the open dialog is for; goBuy and go5Buy branch on it, and neither has a
    /// branch for laili.
    /// </summary>
    protected BuyType nBuyCur;


    bool mBTaskEnter = false;

    /// <summary>
    /// Created lazily on first use of Inistance and kept for the rest of the run.
    /// </summary>
    private static TipsBuyMgr s_instance;

    /// <summary>
    /// Price of the current single purchase; goBuy and go5Buy both reset it to 0 on entry.
    /// </summary>
    private int yuanbao;

    public bool BTaskEnter
    {
        get { return mBTaskEnter; }
        set { mBTaskEnter = value; }
    }

    public static TipsBuyMgr Inistance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new TipsBuyMgr();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void goTobuyTili()
    {
        VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        // Remaining buys are the VIP cap param1_0 minus times already bought; for example, cap 10
        // with 3 bought gives 7.
        int nTot = vipeffect.param1_0 - MainRole.Instance.tili_times;
        // oneCount is the amount one purchase gives, shown in the dialog with its price.
        int oneCount = 0;
        if (nTot <= 0)
        {
        }
        // The next purchase is priced by the record keyed by times bought plus one, so 3 bought
        // reads record 4.
        int nBuyTot = MainRole.Instance.tili_times + 1;
        BuyTili buytili = CsvLoader.GetRecordBuyTili(nBuyTot);
        // A missing record shows the dialog with zero amount and zero price instead of aborting.
        if (buytili == null)
        {
            oneCount = 0;
            yuanbao = 0;
        }
        else
        {
            oneCount = buytili.addtili;
            yuanbao = buytili.addtili_yuanbao;
        }
        // Recording the kind here is what makes the dialog's buttons buy tili.
        nBuyCur = BuyType.tili;
        string strTxt = string.Format("剩余购买{0}次", nTot);
        RENNOTIA.TipsMoneyBuy tipsMoney = (RENNOTIA.TipsMoneyBuy)MainPanelMgr.Instance.ShowDialog("TipsMoneyBuy");
        tipsMoney.SetDelegateOK(goBuy);
        tipsMoney.SetDelegate5OK(go5Buy);
        tipsMoney.SetTipText(strTxt, yuanbao, oneCount, "体力");
    }

    /// <summary>
    /// 购买金币
    /// </summary>
    public void goTobuyJinBi()
    {
        VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        int nTot = vipeffect.param1_2 - MainRole.Instance.Gold_times;
        int oneCount = 0;
        // Unlike tili, gold stops here with a tip when no buys remain.
        if (nTot <= 0)
        {
            nTot = 0;
            RENNOTIA.Tips.SetTipsText("今日购买次数不足!", "OnBtnAddTiLi");
            return;
        }
        int nBuyTot = MainRole.Instance.Gold_times + 1;
        BuyTili buytili = CsvLoader.GetRecordBuyTili(nBuyTot);
        // Past the table's keys, it falls back to the record whose key equals the table's row
        // count.
        if (buytili == null)
        {
            buytili = CsvLoader.GetRecordBuyTili(CsvMgr.Instance.getTable("BuyTili").Count);
        }
        if (buytili == null)
        {
            oneCount = 0;
            yuanbao = 0;
        }
        else
        {
            // Gold amount and price come from the addgold columns of the same BuyTili row type
            // used for tili.
            oneCount = buytili.addgold_0;
            yuanbao = buytili.addgold_yuanbao;
        }
        nBuyCur = BuyType.jingbi;
        string strTxt = string.Format("剩余购买{0}次", nTot);

        RENNOTIA.TipsMoneyBuy tipsMoney = (RENNOTIA.TipsMoneyBuy)MainPanelMgr.Instance.ShowDialog("TipsMoneyBuy");
        tipsMoney.SetDelegateOK(goBuy);
        tipsMoney.SetDelegate5OK(go5Buy);
        tipsMoney.SetTipText(strTxt, yuanbao, oneCount, "金币");
    }

    /// <summary>
    /// 购买活力
    /// </summary>
    public void goTobuyJinLi()
    {
        VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
        // Remaining huoli buys use param1_1, while tili uses param1_0 and gold uses param1_2.
        int nTot = vipeffect.param1_1 - MainRole.Instance.huoli_times;
        if (nTot <= 0)
        {
            RENNOTIA.Tips.SetTipsText("今日购买次数不足!", "OnBtnAddHuoLi");
            return;
        }
        int nBuyTot = MainRole.Instance.huoli_times + 1;
        BuyTili buytili = CsvLoader.GetRecordBuyTili(nBuyTot);
        // Huoli has no fallback: a missing record is logged and no dialog opens.
        if (buytili == null)
        {
            LogMgr.UnityError("获取购买次数失败");
            return;
        }

        // Huoli reads price and amount straight from the record, not through the yuanbao field.
        int nYuanBao = buytili.addhuoli_yuanbao;
        nBuyCur = BuyType.huoli;
        string strTxt = string.Format("剩余购买{0}次", nTot);
        RENNOTIA.TipsMoneyBuy tipsMoney = (RENNOTIA.TipsMoneyBuy)MainPanelMgr.Instance.ShowDialog("TipsMoneyBuy");
        tipsMoney.SetDelegateOK(goBuy);
        tipsMoney.SetDelegate5OK(go5Buy);
        tipsMoney.SetTipText(strTxt, nYuanBao, buytili.addhuoli, "活力");
    }

    public void goBuy()
    {
        // Reset first; each branch that gets far enough sets it again from the current record.
        yuanbao = 0;
        if (nBuyCur == BuyType.tili)
        {
            // Count and price are read again from MainRole at click time, not taken from when the
            // dialog opened.
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_0 - MainRole.Instance.tili_times;
            if (nTot <= 0)
            {
                RENNOTIA.Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            // Same record key as goTobuyTili: times bought plus one.
            BuyTili record = CsvLoader.GetRecordBuyTili(MainRole.Instance.tili_times + 1);
            if (record == null)
            {
                return;
            }
            yuanbao = record.addtili_yuanbao;
            // Too little yuanbao opens a dialog whose confirm goes to the recharge panel through
            // goChongzhi.
            if (yuanbao > MainRole.Instance.yuanbao)
            {
                RENNOTIA.TipsDialog.SetTipsText("元宝不足，是否前往储值!", goChongzhi, null);
                return;
            }
			// An analytics event with actor id, name, kind and count is sent before the buy
			// request.
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_TILI;
			dic ["次数"] = "1";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
            NetLogicGame.Instance.sendBuyTili(1);
        }
        else if (nBuyCur == BuyType.jingbi)
        {
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_2 - MainRole.Instance.Gold_times;
            if (nTot <= 0)
            {
                RENNOTIA.Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            BuyTili record = CsvLoader.GetRecordBuyTili(MainRole.Instance.Gold_times + 1);
            if (record == null)
            {
                return;
            }
            yuanbao = record.addgold_yuanbao;
            if (yuanbao > MainRole.Instance.yuanbao)
            {
                RENNOTIA.TipsDialog.SetTipsText("元宝不足，是否前往储值!", goChongzhi, null);
                return;
            }
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_GOLD;
			dic ["次数"] = "1";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
            NetLogicGame.Instance.sendBuyGold(1);
        }
        else if (nBuyCur == BuyType.huoli)
        {
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_1 - MainRole.Instance.huoli_times;
            if (nTot <= 0)
            {
                RENNOTIA.Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            BuyTili record = CsvLoader.GetRecordBuyTili(MainRole.Instance.huoli_times + 1);
            if (record == null)
            {
                return;
            }
            yuanbao = record.addhuoli_yuanbao;
            if (yuanbao > MainRole.Instance.yuanbao)
            {
                RENNOTIA.TipsDialog.SetTipsText("元宝不足，是否前往储值!", goChongzhi, null);
                return;
            }
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_JINLI;
			dic ["次数"] = "1";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
            NetLogicGame.Instance.sendBuyHuoli(1);
        }
    }

    public void go5Buy()
    {
        yuanbao = 0;
        if (nBuyCur == BuyType.tili)
        {
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_0 - MainRole.Instance.tili_times;
            // Five buys need at least five remaining, so 4 remaining refuses the whole batch.
            if (nTot < 5)
            {
                Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            int nYuanBao = 0;
            // Total price sums the next five records, and a missing record adds 0; with 2 already
            // bought it sums records 3 to 7.
            for (int i = 0; i < 5; i++)
            {
                BuyTili recordi = CsvLoader.GetRecordBuyTili(MainRole.Instance.tili_times + i + 1);
                if (recordi != null)
                {
                    nYuanBao += recordi.addtili_yuanbao;
                }
            }
            // Here too little yuanbao only shows a plain tip, without the recharge offer that
            // goBuy gives.
            if (nYuanBao > MainRole.Instance.yuanbao)
            {
                Tips.SetTipsText("元宝不足!", "goBuy");
                return;
            }
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_TILI;
			dic ["次数"] = "5";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
            // Tili sends one request for five, opens TipsMoneyBuy again and raises the
            // connect-start event.
            NetLogicGame.Instance.sendBuyTili(5);
            RENNOTIA.TipsMoneyBuy tipsMoney = (RENNOTIA.TipsMoneyBuy)MainPanelMgr.Instance.ShowDialog("TipsMoneyBuy");
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
        else if (nBuyCur == BuyType.jingbi)
        {
            // Gold checks follow the tili pattern but use param1_2 and Gold_times.
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_2 - MainRole.Instance.Gold_times;
            if (nTot < 5)
            {
                Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            int nYuanBao = 0;
            for (int i = 0; i < 5; i++)
            {
                BuyTili recordi = CsvLoader.GetRecordBuyTili(MainRole.Instance.Gold_times + i + 1);
                if (recordi != null)
                {
                    nYuanBao += recordi.addgold_yuanbao;
                }
            }
            if (nYuanBao > MainRole.Instance.yuanbao)
            {
                Tips.SetTipsText("元宝不足!", "goBuy");
                return;
            }
            // Gold is bought as five separate single-unit requests, with the analytics event after
            // them and no connect-start event.
            NetLogicGame.Instance.sendBuyGold(1);
            NetLogicGame.Instance.sendBuyGold(1);
            NetLogicGame.Instance.sendBuyGold(1);
            NetLogicGame.Instance.sendBuyGold(1);
            NetLogicGame.Instance.sendBuyGold(1);
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_GOLD;
			dic ["次数"] = "5";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
        }
        else if (nBuyCur == BuyType.huoli)
        {
            // Huoli checks follow the tili pattern but use param1_1 and huoli_times.
            VIPEffect vipeffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nTot = vipeffect.param1_1 - MainRole.Instance.huoli_times;
            if (nTot < 5)
            {
                Tips.SetTipsText("今日购买次数不足!", "goBuy");
                return;
            }
            int nYuanBao = 0;
            for (int i = 0; i < 5; i++)
            {
                BuyTili recordi = CsvLoader.GetRecordBuyTili(MainRole.Instance.huoli_times + i + 1);
                if (recordi != null)
                {
                    nYuanBao += recordi.addhuoli_yuanbao;
                }
            }
            if (nYuanBao > MainRole.Instance.yuanbao)
            {
                Tips.SetTipsText("元宝不足!", "goBuy");
                return;
            }
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic ["actorId"] = MainRole.Instance.actorid.ToString();
			dic ["角色名"] = MainRole.Instance.name;
			dic ["类型"] = DataEvent.DE_JINLI;
			dic ["次数"] = "5";
			DataAnalyser.instance.OnEvent(DataEvent.DE_COUNT_FICTITIOUS_COIN, dic);
            // Huoli sends one request for five and raises the connect-start event, like the tili
            // branch.
            NetLogicGame.Instance.sendBuyHuoli(5);
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
    }

    public void goChongzhi()
    {
        // Recharge opens as a dialog, while the VIP page below opens as a full panel.
        MainPanelMgr.Instance.ShowDialog("RechargePanel");
    }

    public void goVipPanel()
    {
        MainPanelMgr.Instance.ShowPanel("vipPanel");
    }

    /// <summary>
    /// 准备前往充值 
    /// </summary>
    public void preGoChongzhiDialog()
    { 
        // Recharge prompt whose OK opens the recharge dialog; cancel is set to null, so cancelling
        // runs nothing extra.
        TipsChongZhi tipsbuy = (TipsChongZhi)MainPanelMgr.Instance.ShowDialog("TipsChongZhi");
        tipsbuy.SetDelegateOK(goChongzhi);
        tipsbuy.SetDelegateCancel(null);
    }
}
