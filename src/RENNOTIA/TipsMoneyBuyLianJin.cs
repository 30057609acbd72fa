/*
 * Drives a purchase dialog with three buttons whose click handlers are supplied by the caller.
 * While the panel is enabled it listens for the GE_MSG_BUYGOLD reply. Each reply records
 * analytics, shows a floating "+amount" tip and a short-lived effect, then refreshes the price
 * labels and remaining-count text for the next purchase from the VIP and BuyTili tables.
 * SetTipText lets the caller seed the labels directly and empties the mGrid record list.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    public class TipsMoneyBuyLianJin : BaseUITransformShow
    {
        public UILabel mYuanbao;
        public UILabel mJinbi;
        public UILabel mBuyNumber;
        public UILabel mBaoji;
        public GameObject mCloneWidget;
        public UIScrollView mScrollView;
        public UITable mGrid;
        public GameObject mLianjiRecord;

        private int nBuyvalue = 1000;
        private int nYuanbaovalue = 10;

        public GameObject OkBtn;
        public GameObject Ok5Btn;
        public GameObject CancelBtn;

        /// <summary>
        /// Assignment replaces any delegate set by an earlier call, so calling this again rebinds
        /// the buttons rather than stacking handlers.
        /// </summary>
        public void SetBtnClickCallBack(UIEventListener.VoidDelegate okBtnCallBack, UIEventListener.VoidDelegate ok5BtnCallBack, UIEventListener.VoidDelegate cancelCallBack)
        {
            UIEventListener.Get(OkBtn).onClick = okBtnCallBack;
            UIEventListener.Get(Ok5Btn).onClick = ok5BtnCallBack;
            UIEventListener.Get(CancelBtn).onClick = cancelCallBack;
        }

        void OnEnable()
        {
            mBaoji.gameObject.SetActive(false);

            // Paired with RemoveListener in OnDisable, so the reply handler only runs while this
            // panel is enabled.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BUYGOLD, OnEventBuyGold);
        }

        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BUYGOLD, OnEventBuyGold);
        }

        public void OnHide()
        {
            mBaoji.gameObject.SetActive(false);
        }

        public void OnEventBuyGold(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sBuyGold data = (MsgData_sBuyGold)paramter.msgParameter as MsgData_sBuyGold;
            DataAnalyser.instance.Coin_Get("购买", DataEvent.DE_GOLD, data.value, data.yuanbao, MainRole.Instance.money);
            DataAnalyser.instance.Coin_Get("购买金币", "购买金币", 1, data.yuanbao, 1);
            DataAnalyser.instance.Coin_Use("购买金币", DataEvent.DE_YUANBAO, data.yuanbao, MainRole.Instance.yuanbao - data.yuanbao);

            Tips.SetTipsScrollVertical("+" + data.value.ToString());
            CoreEntry.gAudioMgr.PlayUISound(100071, null);

            //播放特效
            string[] petran = new string[] { "Effect/ui/uf_lianjin" };

            for (int i = 0; i < petran.Length; i++)
            {
                // The effect is placed under the UIRoot above this panel, and
                // DestorySelfPwer.HideEffect deactivates and destroys it two seconds later.
                GameObject gameObject = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(petran[i]));
                DestorySelfPwer pwer = gameObject.AddComponent<DestorySelfPwer>();
                pwer.Invoke("HideEffect", 2.0f);

                gameObject.transform.parent = NGUITools.FindInParents<UIRoot>(this.gameObject).transform;
                // Setting parent keeps the world transform, so the local position and scale are
                // reset afterwards to centre the effect at unit scale under the root.
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                gameObject.SetActive(true);
            }
            

            VIPEffect effect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            int nleftbuytime = 0;
            if (effect != null)
            {
                // Remaining purchases are the VIP cap minus purchases made: param1_2 of 20 with
                // Gold_times 3 gives 17. Without a VIP record the text shows 0 and the price
                // labels keep their old values.
                nleftbuytime = effect.param1_2 - MainRole.Instance.Gold_times;

                // Prices come from the row for the next purchase, so Gold_times 3 reads row 4.
                // Past the end of the table, such as Gold_times 10 with 10 rows, it falls back to
                // the row keyed by the row count, 10.
                BuyTili buy = CsvLoader.GetRecordBuyTili(MainRole.Instance.Gold_times + 1);
                if (buy == null)
                    buy = CsvLoader.GetRecordBuyTili(CsvMgr.Instance.getTable("BuyTili").Count);

                if (buy != null)
                {
                    mYuanbao.text = buy.addgold_yuanbao.ToString();
                    mJinbi.text = buy.addgold_0.ToString();

                    nYuanbaovalue = buy.addgold_yuanbao;
                }
            }
            
            mBuyNumber.text = string.Format("剩余购买{0}次", nleftbuytime);
        }

        public void SetTipText(string text, int yuanbao, int buyvalue)
        {
            nYuanbaovalue = yuanbao;
            nBuyvalue = buyvalue;

            mJinbi.text = buyvalue.ToString();
            mYuanbao.text = yuanbao.ToString();
            mBuyNumber.text = text;

            // The mGrid children are destroyed immediately, then the same list is cleared so it
            // holds no references to the destroyed objects.
            mLianjiRecord.SetActive(false);
            List<Transform> _child = mGrid.children;
            for (int i = 0; i < _child.Count; i++)
            {
                NGUITools.DestroyImmediate(_child[i].gameObject);
            }
            _child.Clear();            
        }
    }
}
