/*
 * Presents a purchase prompt inside mParents using one of three sub-views, BuyDaoji, Lianjin or
 * UseDaoji, each created the first time it is needed. SetTipText chooses the view from its type
 * string and fills it. Show registers listeners for the two purchase results and plays an opening
 * scale tween, and Hide removes those listeners. When a purchase result arrives, the BuyDaoji
 * view's remaining-count text and next price are refreshed. OK and the five-times OK button share
 * a one-second press gate, and Cancel runs its delegate and closes the panel after a closing scale
 * tween.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
    public class TipsMoneyBuy : PanelBase
    {
        public delegate void OnDelegateClick();

        private TipsMoneyBuy.OnDelegateClick mClick5OK;
        private TipsMoneyBuy.OnDelegateClick mClickOK;
        private TipsMoneyBuy.OnDelegateClick mClickCancel;

        public GameObject mParents;

        private TipsMoneyBuyDaoji mBuyDaoJi;
        private TipsMoneyBuyLianJin mLianju;
        private TipsMoneyBuyUseDaoji mUseDaoji;
        /// <summary>
        /// The type string from the last SetTipText call. The purchase-result handlers compare
        /// against it to decide whether to refresh the BuyDaoji view.
        /// </summary>
        private string mType = string.Empty;

        /// <summary>
        /// Click gate for OK and five-times OK. It closes for one second after an accepted press
        /// and is reopened by ResetClick or by Show.
        /// </summary>
        private bool bCanClick = true;

        /// <summary>
        /// Each access loads the prefab through CommonTools. It is read only when its sub-view is
        /// first created.
        /// </summary>
        private GameObject mBuyDaoJiPrefab
        {
            get
            {
                return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Tips/TipsMoneyBuyDaoji");
            }
        }
        private GameObject mLianjinPrefab
        {
            get
            {
                return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Tips/TipsMoneyBuyLianjin");
            }
        }
        private GameObject mUseDaojiPrefab
        {
            get
            {
                return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Tips/TipsMoneyUseDaoji");
            }
        }

        /// <summary>
        /// Hides every sub-view created so far, then shows the requested one, creating it under
        /// mParents on first use. Each view is created once and reused after that.
        /// </summary>
        private void ShowTips(TipsType tipsType)
        {
            if (null != mBuyDaoJi)
            {
                mBuyDaoJi.SetRendereActive(false);
            }
            if (null != mLianju)
            {
                mLianju.SetRendereActive(false);
            }
            if (null != mUseDaoji)
            {
                mUseDaoji.SetRendereActive(false);
            }
            switch (tipsType)
            {
                case TipsType.UseDaoji:
                    if (null == mUseDaoji)
                    {
                        mUseDaoji = NGUITools.AddChild(mParents, mUseDaojiPrefab).GetComponent<TipsMoneyBuyUseDaoji>();
                        mUseDaoji.SetBtnClickCallBack(null, null, OnReturnButton);
                    }
                    mUseDaoji.SetRendereActive(true);
                    break;
                case TipsType.BuyDaoji:
                    if (null == mBuyDaoJi)
                    {
                        mBuyDaoJi = NGUITools.AddChild(mParents, mBuyDaoJiPrefab).GetComponent<TipsMoneyBuyDaoji>();
                        mBuyDaoJi.SetBtnClickCallBack(OnOk, On5Ok, OnReturnButton);
                    }
                    mBuyDaoJi.SetRendereActive(true);

                    break;
                case TipsType.Lianjin:
                    if (null == mLianju)
                    {
                        mLianju = NGUITools.AddChild(mParents, mLianjinPrefab).GetComponent<TipsMoneyBuyLianJin>();
                        mLianju.SetBtnClickCallBack(OnOk, On5Ok, OnReturnButton);
                    }
                    mLianju.SetRendereActive(true);
                    break;
            }
        }

        public void StartTweenScale()
        {
            StartTweenScaleShow(mParents, OnWindowShowFinish);
        }

        private void OnWindowShowFinish(GameObject obj)
        {

        }

        public void SetDelegateOK(TipsMoneyBuy.OnDelegateClick click)
        {
            this.mClickOK = click;
        }
        public void SetDelegate5OK(TipsMoneyBuy.OnDelegateClick click)
        {
            this.mClick5OK = click;
        }
        public void SetDelegateCancel(TipsMoneyBuy.OnDelegateClick click)
        {
            this.mClickCancel = click;
        }
        public override void Init()
        {
            base.Init();
        }
        public enum TipsType
        {
            BuyDaoji,
            Lianjin,
            UseDaoji,
        }
        /// <summary>
        /// Fills the prompt for the given type. The first two type strings look up the item from
        /// the global config's buyhuoli or buytili entry and clear TipsBuyMgr's BTaskEnter flag.
        /// The third goes to the Lianjin view and returns early. Any other type still shows the
        /// BuyDaoji view with price and text, but leaves the item quality, icon, name and
        /// description as they were.
        /// </summary>
        public void SetTipText(string text, int yuanbao,int buyvalue,string type="活力")
        {
            this.mType = type;
            ItemDataInfo item = null;
            if (type == "活力")
            {
                Configs.GlobalConfigure csvGlobalConfig = CsvMgr.GetGlobalConfig();
                item = BagMgr.GetItemFromItemDescConfig(csvGlobalConfig.buyhuoli);
                TipsBuyMgr.Inistance.BTaskEnter =false;
            }
            else if (type == "体力")
            {
                Configs.GlobalConfigure csvGlobalConfig = CsvMgr.GetGlobalConfig();
                item = BagMgr.GetItemFromItemDescConfig(csvGlobalConfig.buytili);
                TipsBuyMgr.Inistance.BTaskEnter = false;
            }else if(type == "金币"){
                ShowTips(TipsType.Lianjin);
                mLianju.SetTipText(text, yuanbao, buyvalue);
                return;
            }
            // The view is shown before its labels are written, because ShowTips is what creates
            // mBuyDaoJi on first use.
            ShowTips(TipsType.BuyDaoji);
            mBuyDaoJi.mYuanbao.text = yuanbao.ToString();
            mBuyDaoJi.mContent1.text = text;

            if (item != null)
            {
                mBuyDaoJi.mQuality.spriteName = item.ItemQuality.ToString();
                ItemCommonFunc.SetIconBySplitName(ref mBuyDaoJi.mIcon, item.ItemIcon);

                mBuyDaoJi.mName.text = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) + item.ItemName;
                mBuyDaoJi.mDesc.text = item.Description;
            }
        }
        /// <summary>
        /// Every show reopens the click gate and adds the two purchase listeners, which Hide
        /// removes again.
        /// </summary>
        public override void Show(bool active)
        {
            base.Show(active);
            bCanClick = true;
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYHUOLI, OnEventBuyHuoli);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYTILI, OnEventBuyTili);
            SetRendereActive(true);
            StartTweenScale();
        }

        public override void Hide(bool disable)
        {
            // The base panel is always hidden with false, whatever value disable has.
            base.Hide(false);
            SetRendereActive(false);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BUYHUOLI, OnEventBuyHuoli);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BUYTILI, OnEventBuyTili);
        }

        /// <summary>
        /// Handles the server's result for one purchase. It signals GE_UI_PANEL_CONNECT_SUCCESS,
        /// reports the gain and spend to DataAnalyser, and recomputes how many purchases are left.
        /// </summary>
        public void OnEventBuyTili(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sBuyTili mSG = paramter.msgParameter as MsgData_sBuyTili;
            DataAnalyser.instance.Coin_Get("购买", DataEvent.DE_TILI, mSG.value, mSG.yuanbao, MainRole.Instance.tili);
            DataAnalyser.instance.Coin_Get("购买体力", "购买体力", 1, mSG.yuanbao, 1);
            DataAnalyser.instance.Coin_Use("购买体力", DataEvent.DE_YUANBAO, mSG.yuanbao, MainRole.Instance.yuanbao - mSG.yuanbao);
            Configs.VIPEffect vip = Configs.CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            // Remaining purchases are the VIP record's allowance minus those already used. For
            // example, a param1_0 of 10 with tili_times of 3 shows 7.
            int nbuytimes = vip.param1_0 - MainRole.Instance.tili_times;
            string text = string.Format("剩余购买{0}次", nbuytimes);
            // The BuyDaoji view is refreshed only when the panel is showing this type, so a result
            // for the other type leaves its text unchanged.
            if (mType.Equals("体力"))
            {
                mBuyDaoJi.mContent1.text = text;

                // The next price comes from the BuyTili record for the next purchase number. If
                // there is no record, an error is logged and the price text is left unchanged.
                Configs.BuyTili record = Configs.CsvLoader.GetRecordBuyTili((int)(MainRole.Instance.tili_times + 1));
                if (record == null)
                {
                    LogMgr.UnityError("获取购买次数失败");
                    return;
                }
                mBuyDaoJi.mYuanbao.text = record.addtili_yuanbao.ToString();
            }
        }

        /// <summary>
        /// Same flow as OnEventBuyTili for the other type. It uses param1_1, huoli_times and the
        /// addhuoli_yuanbao column of the same BuyTili table.
        /// </summary>
        public void OnEventBuyHuoli(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sBuyHuoli mSG = paramter.msgParameter as MsgData_sBuyHuoli;
            DataAnalyser.instance.Coin_Get("购买", DataEvent.DE_JINLI, mSG.value, mSG.yuanbao, MainRole.Instance.huoli);
            DataAnalyser.instance.Coin_Get("购买精力", "购买精力", 1, mSG.yuanbao, 1);
            DataAnalyser.instance.Coin_Use("购买精力", DataEvent.DE_YUANBAO, mSG.yuanbao, MainRole.Instance.yuanbao - mSG.yuanbao);
            Configs.VIPEffect vip = Configs.CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nbuytimes = vip.param1_1 - MainRole.Instance.huoli_times;
            string text = string.Format("剩余购买{0}次", nbuytimes);
            if (mType.Equals("活力"))
            {
                mBuyDaoJi.mContent1.text = text;

                Configs.BuyTili record = Configs.CsvLoader.GetRecordBuyTili((int)(MainRole.Instance.huoli_times + 1));
                if (record == null)
                {
                    LogMgr.UnityError("获取购买次数失败");
                    return;
                }
                mBuyDaoJi.mYuanbao.text = record.addhuoli_yuanbao.ToString();
            }
        }
        /// <summary>
        /// Runs the cancel delegate at once, then plays the closing scale tween. Hide runs only
        /// when the tween finishes, through OnHideFinish.
        /// </summary>
        public void OnReturnButton(GameObject go)
        {
            if (this.mClickCancel != null)
            {
                this.mClickCancel();
            }
            StartTweenScaleHide(mParents, OnHideFinish);
            this.mClickCancel = null;
        }

        private void OnHideFinish(GameObject obj)
        {
            Hide(true);
        }

        private void ResetClick()
        {
            bCanClick = true;
        }

        /// <summary>
        /// Ignores presses made within one second of the last accepted one. The delegate runs
        /// before the gate closes, and ResetClick reopens it a second later.
        /// </summary>
        public void OnOk(GameObject go)
        {
            if (!bCanClick)
                return;
            if (this.mClickOK != null)
            {
                this.mClickOK();
            }
            bCanClick = false;
            Invoke("ResetClick", 1f);
        }

        /// <summary>
        /// Shares the gate with OnOk, so a press on either button blocks both for one second.
        /// </summary>
        public void On5Ok(GameObject go)
        {
            if (!bCanClick)
                return;
            if (this.mClick5OK != null)
            {
                this.mClick5OK();
            }
            bCanClick = false;
            Invoke("ResetClick", 1f);

        }
    }
}
