/*
 * Shows one day's two rewards in the seven-day welfare panel: a daily login reward and a recharge
 * reward. Each has a claim button whose label text also serves as its state. ShowInfo picks one of
 * two modes from SevenDaysAwardMgr.IsSevenDayEx, reads claim flags and config for
 * SevenDaysAwardPanel.CurrDay, and writes labels in an order where later checks overwrite earlier
 * text. OnLinQi and OnChongzhi decide what to send by reading that text back, so the strings
 * written in ShowInfo and those compared in the handlers must match exactly. Config records and
 * claim requests use CurrDay + 1.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class SubPanelTodayWelfare : MonoBehaviour 
{
    public AwardmetrailItem[] mdayItems;
    public AwardmetrailItem[] mpayItems;
    public UILabel mChargeValue;
    public UILabel mDayBtnLabel;
    public UISprite mDayBtnSprite;
    public GameObject mDayBtn;
    public GameObject mDayGetStatus;
    public GameObject mDayLinqiEff;
    public UILabel mPayBtnLabel;
    public UISprite mPayBtnSprite;
    public GameObject mPayBtn;
    public GameObject mPayGetStatus;
    public GameObject mPayLinqiEff;
    public UILabel mPayChargeTypeLabel;

	void Start() 
    {
    }

    private void OnEnable()
    {
        ShowInfo();
    }

    private void OnDisable()
    {
    }

    public void ShowInfo()
    {
        // Does nothing while this object itself is inactive. OnEnable calls it, and it can be
        // called again to refresh.
        if (!gameObject.activeSelf) return;
        bool sevendayex = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        if (sevendayex){
            mPayChargeTypeLabel.text = "单日储值反馈";
            //日
            mDayBtn.SetActive(!SevenDaysAwardMgr.Instance.GetDayAwardEx(SevenDaysAwardPanel.CurrDay));    //--领取按钮
            mDayGetStatus.SetActive(!mDayBtn.activeSelf);                                                               //--领取了的按钮
            mPayBtn.SetActive(!SevenDaysAwardMgr.Instance.GetPayAwardEx(SevenDaysAwardPanel.CurrDay));    //--领取按钮
            mPayGetStatus.SetActive(!mPayBtn.activeSelf);  

            // Each label starts as claim or claimed. The checks below may overwrite it with the
            // recharge, not-yet or expired text.
            mDayBtnLabel.text = (!SevenDaysAwardMgr.Instance.GetDayAwardEx(SevenDaysAwardPanel.CurrDay)) == true ? "领取":"已领取";
            mPayBtnLabel.text = (!SevenDaysAwardMgr.Instance.GetPayAwardEx(SevenDaysAwardPanel.CurrDay)) == true ? "领取" : "已领取";

            mDayBtnLabel.color = UnityEngine.Color.white;
            mPayBtnLabel.color = UnityEngine.Color.white;
            mDayBtnSprite.enabled = true;
            mPayBtnSprite.enabled = true;

            // The record id comes from the manager's mapping of CurrDay + 1. A missing record
            // leaves the buttons as set above, but the items and charge text are not updated.
            SevenDayEx data = CsvLoader.GetRecordSevenDayEx(SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay+1));
            if (data == null){
                return;
            }

            List<uint> dailyrechange = SevenDaysAwardMgr.Instance.mSevernDayListEx.dailyrechange;
            int dchong = 0;
            // dailyrechange holds one recharge total per day, indexed by CurrDay. A missing entry
            // counts as zero.
            if (dailyrechange.Count > SevenDaysAwardPanel.CurrDay){
                dchong = (int)dailyrechange[SevenDaysAwardPanel.CurrDay];
            }
            // Below the target, the pay label reads 储值, which makes OnChongzhi open the recharge
            // flow instead of claiming.
            if(dchong<data.paycnt)//不够充值，  充值按钮不变
            {
                mPayBtnLabel.text = "储值";
            }

            // Each slot reads the same index from the config arrays, so those arrays must be at
            // least as long as mdayItems and mpayItems.
            for (int i = 0; i < this.mdayItems.Length; i++)
            {
                this.mdayItems[i].SetItem(data.dailyawarditem[i], data.dailyawardcnt[i]);
            }
            for (int i = 0; i < this.mpayItems.Length; i++)
            {
                this.mpayItems[i].SetItem(data.payawarditem[i], data.payawardcnt[i]);
            }
            int dchong2 = data.paycnt;
            string dchong_s = dchong.ToString();
            string data_s = dchong2.ToString();
            // Values over 10000 are shown in units of 万 using integer division, e.g. 25000 becomes
            // 2万. Exactly 10000 stays as digits.
            if (dchong>10000)
            {
                dchong_s = (dchong/10000).ToString()+"万";
            }
            if (dchong2>10000)
            {
                dchong2 = dchong2/10000;
                data_s = dchong2.ToString()+"万";
            }
            this.mChargeValue.text = string.Format("[aeccff]{0}[00cd12]({1}/{2})[-]", data.paycnt, dchong_s, data_s);

            // A future day disables both button sprites and shows the not-yet text. A past day
            // only changes the pay button, marking an unmet recharge target as expired. An
            // unclaimed daily reward from a past day keeps its claim label.
            if (SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay) > SevenDaysAwardMgr.Instance.mSevernDayList.today){
                mDayBtnSprite.enabled = false;
                mDayBtnLabel.color = UnityEngine.Color.green;
                mDayBtnLabel.text = string.Format("时间未到");
                mPayBtnSprite.enabled = false;
                mPayBtnLabel.color = UnityEngine.Color.green;
                mPayBtnLabel.text = string.Format("时间未到");
            }else if (SevenDaysAwardMgr.Instance.GetCurrSevenDayEx(SevenDaysAwardPanel.CurrDay) < SevenDaysAwardMgr.Instance.mSevernDayList.today){
                if(dchong<data.paycnt)//不够充值，
                {
                    mPayBtnSprite.enabled = false;
                    mPayBtnLabel.color = UnityEngine.Color.red;
                    mPayBtnLabel.text = string.Format("活动已过期");
                }
            }
            // The claim effect shows only when the final label is exactly the claim text.
            mDayLinqiEff.SetActive(mDayBtnLabel.text.Equals("领取"));
            mPayLinqiEff.SetActive(mPayBtnLabel.text.Equals("领取"));


        }else{
            mPayChargeTypeLabel.text = "累计回馈";
            //日
            mDayBtn.SetActive(!SevenDaysAwardMgr.Instance.GetDayAward(SevenDaysAwardPanel.CurrDay));    //--领取按钮
            mDayGetStatus.SetActive(!mDayBtn.activeSelf);                                                               //--领取了的按钮
            mPayBtn.SetActive(!SevenDaysAwardMgr.Instance.GetPayAward(SevenDaysAwardPanel.CurrDay));    //--领取按钮
            mPayGetStatus.SetActive(!mPayBtn.activeSelf);  

            mDayBtnLabel.text = (!SevenDaysAwardMgr.Instance.GetDayAward(SevenDaysAwardPanel.CurrDay)) == true ? "领取":"已领取";
            mPayBtnLabel.text = (!SevenDaysAwardMgr.Instance.GetPayAward(SevenDaysAwardPanel.CurrDay)) == true ? "领取" : "已领取";

            mDayBtnLabel.color = UnityEngine.Color.white;
            mPayBtnLabel.color = UnityEngine.Color.white;
            mDayBtnSprite.enabled = true;
            mPayBtnSprite.enabled = true;

            // The record id is CurrDay + 1. In this mode the target is compared with the role's
            // lifetime recharge total, not a per-day figure.
            SevenDay data = CsvLoader.GetRecordSevenDay(SevenDaysAwardPanel.CurrDay+1);
            if (data == null)
            {
                return;
            }
            if(MainRole.Instance.totalrechargecount < data.paycnt)//不够充值，  充值按钮不变
            {
                mPayBtnLabel.text = "储值";
            }


            for (int i = 0; i < this.mdayItems.Length; i++)
            {
                this.mdayItems[i].SetItem(data.dailyawarditem[i], data.dailyawardcnt[i]);
            }
            for (int i = 0; i < this.mpayItems.Length; i++)
            {
                this.mpayItems[i].SetItem(data.payawarditem[i], data.payawardcnt[i]);
            }
            int dchong = MainRole.Instance.totalrechargecount;
            int dchong2 = data.paycnt;
            string dchong_s = dchong.ToString();
            string data_s = dchong2.ToString();
            if (dchong > 10000)
            {
                dchong = dchong / 10000;
                dchong_s = dchong.ToString() + "万";
            }
            if (dchong2 > 10000)
            {
                dchong2 = dchong2 / 10000;
                data_s = dchong2.ToString() + "万";
            }
            this.mChargeValue.text = string.Format("[aeccff]{0}[00cd12]({1}/{2})[-]", data.paycnt, dchong_s, data_s);

            // A future day puts a day-N login label on both buttons, and OnLinQi rejects any label
            // containing 第. Past days get no extra handling in this mode.
            if (SevenDaysAwardPanel.CurrDay > SevenDaysAwardMgr.Instance.mSevernDayList.today)
            {
                mDayBtnSprite.enabled = false;
                mDayBtnLabel.color = UnityEngine.Color.green;
                mDayBtnLabel.text = string.Format("第{0}天登录可领", SevenDaysAwardMgr.Instance.GetCh(SevenDaysAwardPanel.CurrDay));
                mPayBtnSprite.enabled = false;
                mPayBtnLabel.color = UnityEngine.Color.green;
                mPayBtnLabel.text = string.Format("第{0}天登录可领", SevenDaysAwardMgr.Instance.GetCh(SevenDaysAwardPanel.CurrDay));

            }
            mDayLinqiEff.SetActive(mDayBtnLabel.text.Equals("领取"));
            mPayLinqiEff.SetActive(mPayBtnLabel.text.Equals("领取"));
            // Only this mode swaps button sprites, choosing by whether the claim effect is on.
            if (mDayLinqiEff.activeSelf)
            {
                this.mDayBtnSprite.spriteName = "Ofter_Button_01B";
            }
            else
            {
                this.mDayBtnSprite.spriteName = "Ofter_Button_01";
            }
            if (mPayLinqiEff.activeSelf)
            {
                this.mPayBtnSprite.spriteName = "Ofter_Button_01B";
            }
            else
            {
                this.mPayBtnSprite.spriteName = "Ofter_Button_01";
            }
        }
    }
 

    /// <summary>
    /// 点击每日领区
    /// </summary>
    public void OnLinQi()
    {
        // Both branches ignore claimed or locked labels, then raise GE_UI_PANEL_CONNECT_START
        // before sending the claim for day CurrDay + 1.
        bool sevendayex = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        if (sevendayex){
            // Future-day labels read "时间未到", so this check blocks claims before the day arrives.
            if (mDayBtnLabel.text.Equals("已领取")|| mDayBtnLabel.text.Contains("第") || mDayBtnLabel.text.Equals("时间未到"))
            {
                return;
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            NetLogicGame.Instance.sendReqTakeSevenDayAwardEx(SevenDaysAwardPanel.CurrDay + 1);
        }else{
            if (mDayBtnLabel.text.Equals("已领取")|| mDayBtnLabel.text.Contains("第"))
            {
                return;
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
            NetLogicGame.Instance.sendReqTakeSevenDayAward(SevenDaysAwardPanel.CurrDay + 1);
        }
    }
    /// <summary>
    /// 点击充值
    /// </summary>
    public void OnChongzhi()
    {
        // The recharge label opens the recharge flow in either mode. Otherwise a request goes out
        // only when the label is exactly the claim text, so claimed, not-yet and expired labels do
        // nothing.
        if (mPayBtnLabel.text == "储值")
        {
            TipsBuyMgr.Inistance.goChongzhi();
            return;
        }
        bool sevendayex = SevenDaysAwardMgr.Instance.IsSevenDayEx();
        if (sevendayex){
            if(mPayBtnLabel.text == "领取")
            {
                NetLogicGame.Instance.sendReqTakeSevenDayPayEx(SevenDaysAwardPanel.CurrDay + 1);
            }
        }else{
            if(mPayBtnLabel.text == "领取")
            {
                NetLogicGame.Instance.sendReqTakeSevenDayPay(SevenDaysAwardPanel.CurrDay + 1);
            }
        }
    }
}
