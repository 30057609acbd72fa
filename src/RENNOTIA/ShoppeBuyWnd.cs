/*
 * Buy window for one store entry. SetBuyData loads the price from the store table and sets the
 * number of purchases left. The quantity buttons keep the amount between 0 and that limit. okBtn
 * sends the purchase when MainRole.Instance.yuanbao covers quantity times price, and otherwise
 * offers the recharge dialog. The window scales in and out through the PanelBase tween helpers and
 * deactivates its GameObject once the hide tween finishes.
 */
using UnityEngine;
namespace RENNOTIA
{
    public class ShoppeBuyWnd : PanelBase
    {
        //==========定义全局变量=================
      

        public UILabel mNumberLabel;//物品购买数量

        public UILabel mPriceLabel;//物品价格

        int mShopId;

        int mPrice;

        int mNumber;

        /// <summary>
        /// Upper bound for mNumber, taken from leftBuyTimes.
        /// </summary>
        int mSurplusNumber;

        public GameObject m_BuyWindow;
        //==========定义Unity接口=================
        void Start()
        {
        }

        void OnEnable()
        {
        }
        void OnDisable()
        {
        }

        /// <summary>
        /// The step comes from the clicked object's name. Names other than +, -, +10 and -10 give a
        /// step of 0 and only refresh the labels. For example, with 3 purchases left and quantity
        /// 1, pressing +10 gives 11, which is clamped to 3.
        /// </summary>
        public void OnChangeNumberBtn(GameObject obj)
        {
            int buttonType = 0;
            if (obj.name.Equals("+"))
            {
                buttonType = 1;
            }
            else if (obj.name.Equals("-"))
            {
                buttonType = -1;
            } else if (obj.name.Equals("+10"))
            {
                buttonType = 10;
            }
            else if (obj.name.Equals("-10"))
            {
                buttonType = -10;
            }
            mNumber += buttonType;
            if (mNumber < 0)
            {
                mNumber = 0;
            }
            if (mNumber > mSurplusNumber)
            {
                mNumber = mSurplusNumber;
            }
            updateText();
        }



        public void SetBuyData(int storeId, int leftBuyTimes)
        {
            //创建道具表们
            Configs.Store storeEntry = Configs.CsvLoader.GetRecordStore(storeId);
            mShopId = storeId;
            mPrice = storeEntry.discount;
            mNumber = 1;
            mSurplusNumber = leftBuyTimes;
            // With no purchases left the quantity starts at 0, so the price label also reads 0.
            if (mSurplusNumber == 0)
            {
                mNumber = 0;
            }
            updateText();
        }

        public void goRecharge()
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
        }
        //购买物品
        public void okBtn()
        {
            // The window is closed after this check whether or not the request is sent.
            if (mNumber * mPrice <= MainRole.Instance.yuanbao)
            {
                DataAnalyser.instance.Coin_Use("商场购买", DataEvent.DE_YUANBAO, mNumber * mPrice, MainRole.Instance.yuanbao - mNumber * mPrice);
                NetLogicGame.Instance.sendReqBuyStoreItem(mShopId, mNumber);
            }
            else
            {
                TipsDialog.SetTipsText("元宝数量不够，去储值吗?",goRecharge);
            }
            ExitWnd();
        }
        //更新购买物品数量，价格
        void updateText()
        {
            mNumberLabel.text = mNumber.ToString();
            mPriceLabel.text = (mNumber*mPrice).ToString();
        }
        public void StartTweenScale()
        {
            StartTweenScaleShow(m_BuyWindow);
        }
        public void ExitWnd()
        {
            StartTweenScaleHide(m_BuyWindow, OnWindowHide);
        }
        /// <summary>
        /// Callback for the hide tween, so the object is only deactivated after the scale-out has
        /// played.
        /// </summary>
        private void OnWindowHide(GameObject obj)
        {
            this.gameObject.SetActive(false);
        }
    }
}
