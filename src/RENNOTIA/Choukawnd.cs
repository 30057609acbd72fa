/*
 * Runs a recruitment draw panel. A static snapshot of the server's lottery data feeds a
 * once-per-second countdown of free draws. A button click checks the cost, sends the request and
 * locks the buttons. The result event plays an animation and then hands the result to the award
 * panel. While enabled, the panel replaces the scene's fog and ambient light, saving the previous
 * values first and restoring them on disable.
 */
using System;

using UnityEngine;

namespace RENNOTIA
{
    public class ChoukaWnd : PanelBase
    {
        /// <summary>
        /// These defaults are overwritten from global config record 1 in Awake, so the static
        /// checks use configured prices and limits once any instance has awoken.
        /// </summary>
        public static int sZhaoMulingID = 191;
        public static int schouka1 = 300;
        public static int schouka10 = 2880;
        public static int sputongCount = 5;

        private CommonTopBar m_CommonTopBar;

        public UILabel mchouka1Label;
        public UILabel mchouka10lable;
        public UILabel mZhaomuNumber;
        public UILabel mLowTime;
        public UILabel mMiddleTime;
        public UILabel mLowFree;
        public UILabel mMiddleFree;
        public UILabel mMiddleHeroTime;

        public UISprite mSpriteHintMiddle;
        public UISprite mSpriteHintLow;
        public UILabel mHightHeroTime;
        public UIButton mLowFreeBtn;
        public UIButton mMiddleBtn;
        public UIButton mHightBtn;
        public UIButton mDuiHuanBtn;
        /// <summary>
        /// Set when a draw passes its check and cleared only by RestDelayChoukaControlEnable; while
        /// set, back, preview and choose actions are ignored.
        /// </summary>
        public bool mBChouKaStatus = false;
        public UILabel mGenCardChip;
        public GameObject mLowEffect;
        public GameObject mMiddleEffect;

        /// <summary>
        /// Created once by Load3dBg and then only shown or hidden; destroyed in OnDestroy.
        /// </summary>
        GameObject mPanel3Dbg = null;
        public string prefabPath = "UI/Prefabs/Shoppe/cs_map_dianjiang";

        /// <summary>
        /// These hold the render settings captured on enable so OnDisable can restore them. Before
        /// the first capture they equal the panel's own fog values but a darker ambient light.
        /// </summary>
        private bool fog = false;
        private FogMode fogMode = FogMode.Exponential;
        private float fogStartDistance = 2f;
        private float fogEndDistance = 45f;
        private Color fogColor = new Color(120.0f / 255.0f, 180.0f / 255.0f, 199.0f / 255.0f);
        private Color ambientLight = new Color(6.0f / 255.0f, 7.0f / 255.0f, 17.0f / 255.0f, 255.0f / 255.0f);

        public string strMidBide = "必得紫色武将";
        public string strMidBideTimes = "次后必得紫色武将";
        public string strHightBide = "必得橙色武将";
        public string strHightBideTimes = "次后必得橙色武将";

        ImbededAnimation mAnim = null;
        MsgData_sLotteryResult mdata = null;
        /// <summary>
        /// Holds the draw kind parsed from the clicked button until the deferred DelayChouka uses
        /// it.
        /// </summary>
        byte nVal = 0;
        /// <summary>
        /// Server lottery state as last received. The freereset values are seconds left at the
        /// moment mDatetime was stamped, and the countdowns are found by subtracting the time
        /// elapsed since then.
        /// </summary>
        public class sLotteryData
        {
            public int normal_freetimes;
            public int normal_freereset;
            public int normal_totaltimes;
            public int middle_freetimes;
            public int middle_freereset;
            public int middle_totaltimes;
            public int middle_fixtimes;
            public int high_totaltimes;
            public int high_fixtimes;
            public int exchangetimes;

            public DateTime mDatetime = DateTime.Now;

            /// <summary>
            /// Read from the bag on every access, so it is never stale and is not part of the
            /// snapshot.
            /// </summary>
            public int points {
                get
                {
                    return BagMgr.Instance.GetItemCountByItemID(CsvMgr.GetGlobalConfig().commonsoul);
                } 
            }
        }
        public static sLotteryData data = new sLotteryData();
        /// <summary>
        /// Live countdowns in seconds, recomputed from the snapshot on enable and by
        /// CanChouKaLottey, and decremented by OnTimer.
        /// </summary>
        public static int normal_freereset = 0;
        public static int middle_freereset = 0;
        /// <summary>
        /// Copies the message, resets the live countdowns to the fresh values and restamps
        /// mDatetime, so elapsed time counts from this call.
        /// </summary>
        public static void SetLotteyData(MsgData_sLotteryData value)
        {
            data.normal_freetimes = value.normal_freetimes;
            data.normal_freereset = (int)value.normal_freereset;
            data.normal_totaltimes = (int)value.normal_totaltimes;

            data.middle_freetimes = value.middle_freetimes;
            data.middle_freereset = (int)value.middle_freereset;
            data.middle_totaltimes = (int)value.middle_totaltimes;
            data.middle_fixtimes = value.middle_fixtimes;

            data.high_totaltimes = (int)value.high_totaltimes;
            data.high_fixtimes = value.high_fixtimes;

            data.exchangetimes = value.exchangetimes;
            normal_freereset = data.normal_freereset;
            middle_freereset = data.middle_freereset;
            data.mDatetime = DateTime.Now;
        }

        /// <summary>
        /// Recomputes both live countdowns from elapsed time as a side effect. Example: a normal
        /// reset of 600 s seen 650 s ago gives -50, so the result is true if fewer than 5 normal
        /// free draws are used. A finished middle countdown alone is enough.
        /// </summary>
        public static bool CanChouKaLottey()
        {
            TimeSpan span = DateTime.Now - data.mDatetime;
            normal_freereset = data.normal_freereset - Convert.ToInt32(span.TotalSeconds);
            middle_freereset = data.middle_freereset - Convert.ToInt32(span.TotalSeconds);
            if (middle_freereset <= 0)
            {
                return true;
            }
            if (normal_freereset <= 0 && data.normal_freetimes < 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Must run before SelectChouKaUISetting, as OnEnable does, or it would save the panel's
        /// own settings and OnDisable would never bring back the scene's.
        /// </summary>
        public void GetPreSencefogSetting()
        {
            fog = RenderSettings.fog;
            fogMode = RenderSettings.fogMode;
            fogStartDistance = RenderSettings.fogStartDistance;
            fogEndDistance = RenderSettings.fogEndDistance;
            fogColor = RenderSettings.fogColor;
            ambientLight = RenderSettings.ambientLight;
        }

        public void ResetPreSenceFogSetting()
        {
            RenderSettings.fog = fog;
            RenderSettings.fogMode = fogMode;
            RenderSettings.fogStartDistance = fogStartDistance;
            RenderSettings.fogEndDistance = fogEndDistance;
            RenderSettings.fogColor = fogColor;
            RenderSettings.ambientLight = ambientLight;
        }

        public void SelectChouKaUISetting()
        {
            RenderSettings.fog = false;
            RenderSettings.fogMode = FogMode.Exponential;
            RenderSettings.fogStartDistance = 2f;
            RenderSettings.fogEndDistance = 45f;
            RenderSettings.fogColor = new Color(120.0f / 255.0f, 180.0f / 255.0f, 199.0f / 255.0f);
            RenderSettings.ambientLight = new Color(94.0f / 255.0f, 97.0f / 255.0f, 122.0f / 255.0f);
        }

        // Use this for initialization
        void Awake()
        {

            // The record is read on every Awake, and the static prices it sets are shared by all
            // instances and by the static check methods.
            Configs.GlobalConfigure global = Configs.CsvLoader.GetRecordGlobalConfigure(1);
            sZhaoMulingID = global.zhaomulinId;
            schouka1 = global.chouka1;
            schouka10 = global.chouka10;
            sputongCount = global.pubtongCoung;

            mchouka1Label.text = schouka1.ToString();
            mchouka10lable.text = schouka10.ToString();
        }

        void Start()
        {

        }

        /// <summary>
        /// The first call loads the prefab under the 3D UI root, scales it up by 320 and sets its
        /// point light range. Each call replays enter001 and schedules the switch to stand after
        /// that clip's length.
        /// </summary>
        private void Load3dBg()
        {
            if (mPanel3Dbg == null)
            {
                GameObject prefab = CoreEntry.gResLoader.Load(prefabPath, 0f, string.Empty, false) as GameObject;
                GameObject parent = mPanelMgr.UIRoot3d;
                mPanel3Dbg = NGUITools.AddChild(parent, prefab);
                mPanel3Dbg.transform.localScale *= 320;
                mPanel3Dbg.transform.FindChild("light/Point light").GetComponent<Light>().range = 17.55f;
            }
            NGUITools.SetActive(mPanel3Dbg, true);
            // Drops any switch to stand still pending from an earlier enable, so it cannot cut
            // short the entry animation restarted below.
            CancelInvoke("bg3dStandAni");

            Animation _anim = mPanel3Dbg.transform.FindChild("long@enter001").GetComponent<Animation>();
            _anim.Stop();
            _anim.Play("enter001");
            Invoke("bg3dStandAni", _anim.GetClip("enter001").length);
        }

        private void bg3dStandAni()
        {
            mPanel3Dbg.transform.FindChild("long@enter001").GetComponent<Animation>().CrossFade("stand");
        }

        /// <summary>
        /// The steps run in order: listeners, countdowns and timer, labels, delayed top bar and
        /// guide message, the 3D background, button unlock and the fog swap.
        /// </summary>
        private void OnEnable()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_BAG_REFSH, onEventZhaouMulingRefsh);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LOTTERY_RESULT, onEventLotteryResult);

            TimeSpan span = DateTime.Now - data.mDatetime;
            normal_freereset = data.normal_freereset - Convert.ToInt32(span.TotalSeconds);
            middle_freereset = data.middle_freereset - Convert.ToInt32(span.TotalSeconds);
            // Starts at once and repeats every second, so the labels are right on the first frame.
            InvokeRepeating("OnTimer", 0, 1);

            mchouka1Label.text = schouka1.ToString();
            mchouka10lable.text = schouka10.ToString();

            Invoke("DelayShowTopBar", 0.1f);
            Invoke("TweenPositionFinish", 0.2f);

            // The refresh handler ignores both arguments, so a null parameter is enough here.
            onEventZhaouMulingRefsh(GameEvent.GE_UI_BAG_REFSH, null);

            mGenCardChip.text = data.points.ToString();

            Load3dBg();
            // Unlocks the buttons and clears the draw flag in case the panel was hidden during an
            // earlier draw.
            RestDelayChoukaControlEnable();
            GetPreSencefogSetting();
            SelectChouKaUISetting();
        }

        /// <summary>
        /// Undoes OnEnable: unhooks both events, stops the countdown, hides the background and puts
        /// back the saved render settings.
        /// </summary>
        private void OnDisable()
        {

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_BAG_REFSH, this.onEventZhaouMulingRefsh);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LOTTERY_RESULT, this.onEventLotteryResult);
            CancelInvoke("OnTimer");

            NGUITools.SetActive(mPanel3Dbg, false);
            ResetPreSenceFogSetting();
        }

        /// <summary>
        /// Fires connect success to pair with the connect start sent by DelayChouka. A nonzero
        /// result or an empty result restores the panel at once. Otherwise the result is kept in
        /// mdata and the draw animation runs; ProcessWhenAnimationFinished then reads mdata.
        /// </summary>
        public void onEventLotteryResult(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

            mdata = paramter.msgParameter as MsgData_sLotteryResult;
            if (mdata.result != 0)
            {
                RestDelayChouka();
                return;
            }
            if (mdata.count < 1)
            {
                RestDelayChouka();
                return;
            }
            GameObject choukaContain = GameObject.Find("choukaContain");
            if (choukaContain == null)
            {
                choukaContain = Instantiate(CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/choukaContain", 0f, string.Empty, true) as GameObject) as GameObject;
                choukaContain.name = "choukaContain";
            }


            // The animation object is built once under the shared container and later only
            // reactivated, so it replays from the same position.
            if (mAnim == null)
            {
                mAnim = new ImbededAnimation("Animation/scene/fx_choujiangdonghua1", ProcessWhenAnimationFinished);
                if (choukaContain != null)
                {
                    mAnim.GameObj.transform.parent = choukaContain.transform;
                }
                mAnim.GameObj.transform.localPosition = Vector3.zero;
                mAnim.GameObj.transform.localRotation = Quaternion.identity;
            }
            else
            {
                mAnim.GameObj.SetActive(true);
            }
        }


        /// <summary>
        /// Called back by the draw animation. Any exception from the award panel is logged and
        /// swallowed, so hiding the animation and restoring the buttons still happen.
        /// </summary>
        public void ProcessWhenAnimationFinished(ImbededAnimation ia, AnimationEventFromScript aefs)
        {
            Debug.Log("ProcessWhenAnimationFinished");
            try
            {
                ChoukaAwardWnd pnl = (ChoukaAwardWnd)MainPanelMgr.Instance.GetPanel("choukaAwardPanel");
                pnl.setLotteryResult(mdata);


                MainPanelMgr.Instance.ShowPanel("choukaAwardPanel", true);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }

            mAnim.GameObj.SetActive(false);

            RestDelayChouka();
        }

        /// <summary>
        /// The animation is unloaded only when the background was created, which covers every case
        /// where mAnim was built on this panel.
        /// </summary>
        void OnDestroy()
        {
            if (mPanel3Dbg != null)
            {
                NGUITools.Destroy(mPanel3Dbg);
                if (mAnim != null)
                {
                    mAnim.Unload();
                }

                mAnim = null;
            }
        }

        void TweenPositionFinish()
        {
            GuidDataMgr.SendMsgToGuideMgr("ChoukaPanel");
        }

        void DelayShowTopBar()
        {
            m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
        }

        /// <summary>
        /// Back is ignored while a draw is in progress.
        /// </summary>
        public override void OnReturnPrePanel(bool hasEffect)
        {
            if (mBChouKaStatus)
            {
                return;
            }
            OnBack();
        }

        /// <summary>
        /// In the guide scene, m_CommonTopBar is the bar shown by DelayShowTopBar 0.1 s after
        /// enable, and the panel goes straight to the main UI instead of the previous panel.
        /// </summary>
        public void OnBack()
        {
            if (CoreEntry.gGameMgr.GuidScence)
            {
                m_CommonTopBar.Hide();
                MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
            }
            else
            {
                MainPanelMgr.Instance.ReturnPrePanel();
            }
        }

        public override string getPanelName()
        {
            return "招募武将";
        }

        /// <summary>
        /// Formats now with a pattern of literal characters only, which yields the epoch text, then
        /// parses it to get midnight and adds the seconds. Only the time of day is read, e.g. 3725
        /// gives 01:02:05, and values past a day wrap.
        /// </summary>
        public static DateTime GetDateTimeBySeconds(double seconds)
        {
            DateTime dtStart = DateTime.Now;
            return DateTime.Parse(dtStart.ToString("1970-01-01 00:00:00")).AddSeconds(seconds);
        }

        /// <summary>
        /// Counts both countdowns down by one per tick and holds them at zero. The free label and
        /// hint show at zero, and the time label shows while time remains.
        /// </summary>
        public void OnTimer()
        {
            if (normal_freereset <= 0)
            {
                normal_freereset = 0;
            }
            else
            {
                normal_freereset--;
            }
            if (middle_freereset <= 0)
            {
                middle_freereset = 0;
            }
            else
            {
                middle_freereset--;
            }

            mLowFree.gameObject.SetActive(normal_freereset == 0);
            mLowTime.gameObject.SetActive(normal_freereset > 0);

            mSpriteHintMiddle.gameObject.SetActive(middle_freereset == 0);
            mSpriteHintLow.gameObject.SetActive(normal_freereset == 0);
            mMiddleFree.gameObject.SetActive(middle_freereset == 0);
            mMiddleTime.gameObject.SetActive(middle_freereset > 0);

            DateTime time = GetDateTimeBySeconds(normal_freereset);
            string st = time.ToString("HH:mm:ss");
            DateTime time1 = GetDateTimeBySeconds(middle_freereset);
            string st1 = time1.ToString("HH:mm:ss");

            mLowTime.text = st;
            mMiddleTime.text = st1;

            // At 5 middle_fixtimes the guaranteed text shows, otherwise the count. For high the
            // count shown is high_fixtimes plus one, e.g. 3 shows 4, and 0 shows the guaranteed
            // text.
            if (data.middle_fixtimes == 5)
            {
                mMiddleHeroTime.text = strMidBide;
            }
            else
            {
                mMiddleHeroTime.text = string.Format("{0}" + strMidBideTimes, data.middle_fixtimes);
            }
            if (data.high_fixtimes == 0)
            {
                mHightHeroTime.text = strHightBide;
            }
            else
            {
                mHightHeroTime.text = string.Format("{0}" + strHightBideTimes, (data.high_fixtimes + 1));
            }

            // With 2 normal free draws used, this shows 3/ 5. From 5 used, the text below replaces
            // it and the hint is hidden even though the countdown is at zero.
            if (normal_freereset == 0)
            {
                mLowFree.text = "当前免费 " + (5 - data.normal_freetimes).ToString() + "/ 5";
            }
            if (data.normal_freetimes >= 5)
            {
                mSpriteHintLow.gameObject.SetActive(false);
                mLowFree.text = "今日免费次数已用完";
            }
        }

        /// <summary>
        /// Shows the current number of the item sZhaoMulingID and the point total, both read from
        /// the bag.
        /// </summary>
        public void onEventZhaouMulingRefsh(GameEvent ge, EventParameter paramter)
        {
            mZhaomuNumber.text = "x" + BagMgr.Instance.GetItemCountByItemID(sZhaoMulingID).ToString();
            mGenCardChip.text = data.points.ToString();
        }

        /// <summary>
        /// The draw kind is the first character of the button's name, e.g. a name starting with 2
        /// gives the top tier. The request is deferred by Invoke so the idle crossfade starts
        /// first.
        /// </summary>
        public void OnChoukaBtnClick(GameObject obj)
        {
            nVal = Byte.Parse(obj.name.Substring(0, 1));
            if (CheckChouKa(nVal))
            {
                mBChouKaStatus = true;
                mPanel3Dbg.transform.FindChild("long@enter001").GetComponent<Animation>().Stop();
                mPanel3Dbg.transform.FindChild("long@enter001").GetComponent<Animation>().CrossFade("idle");
                Invoke("DelayChouka", 0.001f);

                CoreEntry.gAudioMgr.PlayUISound(100066);
            }
        }

        /// <summary>
        /// The buttons are greyed and locked, then unlocked again after 4 s whether or not a result
        /// has arrived. The result handler may unlock them sooner.
        /// </summary>
        public void DelayChouka()
        {
            ChouKa(nVal);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);

            mLowFreeBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
            mMiddleBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
            mHightBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
            mDuiHuanBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
            mLowFreeBtn.GetComponent<BoxCollider>().enabled = false;
            mMiddleBtn.GetComponent<BoxCollider>().enabled = false;
            mHightBtn.GetComponent<BoxCollider>().enabled = false;
            mDuiHuanBtn.GetComponent<BoxCollider>().enabled = false;

            Invoke("RestDelayChoukaControlEnable", 4.0f);
        }

        /// <summary>
        /// Unlike RestDelayChouka, this also clears the draw flag. It is the only place where the
        /// flag is cleared.
        /// </summary>
        public void RestDelayChoukaControlEnable()
        {
            mBChouKaStatus = false;
            mLowFreeBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mMiddleBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mHightBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mDuiHuanBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mLowFreeBtn.GetComponent<BoxCollider>().enabled = true;
            mMiddleBtn.GetComponent<BoxCollider>().enabled = true;
            mHightBtn.GetComponent<BoxCollider>().enabled = true;
            mDuiHuanBtn.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// Returns the background to stand and unlocks the buttons, but leaves mBChouKaStatus as it
        /// is.
        /// </summary>
        public void RestDelayChouka()
        {
            Animation bgAnimation = null;
            if (mPanel3Dbg != null)
            {
                bgAnimation = mPanel3Dbg.transform.FindChild("long@enter001").GetComponent<Animation>();
            }
            if (bgAnimation != null)
            {
                bgAnimation.CrossFade("stand");
            }

            mLowFreeBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mMiddleBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mHightBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mDuiHuanBtn.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
            mLowFreeBtn.GetComponent<BoxCollider>().enabled = true;
            mMiddleBtn.GetComponent<BoxCollider>().enabled = true;
            mHightBtn.GetComponent<BoxCollider>().enabled = true;
            mDuiHuanBtn.GetComponent<BoxCollider>().enabled = true;
        }
        #region 点将
        /// <param name="nVal">0:普通点将 1:中级点将 2:高级点将</param>
        public static bool CheckChouKa(byte nVal)
        {
            bool can = true;
            switch (nVal)
            {
                case 0:
                    {
                        if (normal_freereset > 0 || data.normal_freetimes >= sputongCount)
                        {
                            if (BagMgr.Instance.GetItemCountByItemID(sZhaoMulingID) < 1)
                            {
                                can = false;
                                Tips.SetTipsText("招募令不足", "ChouKazhaomuling");
                            }
                        }
                    }
                    break;
                case 1:
                    {
                        if (middle_freereset <= 0)
                        {
                            break;
                        }
                        if (MainRole.Instance.yuanbao < schouka1)
                        {
                            can = false;
                            TipsBuyMgr.Inistance.preGoChongzhiDialog();
                        }
                    }
                    break;
                case 2:
                    {
                        if (MainRole.Instance.yuanbao < schouka10)
                        {
                            can = false;
                            TipsBuyMgr.Inistance.preGoChongzhiDialog();
                        }
                    }
                    break;
                default:
                    break;
            }

            return can;
        }
        /// <summary>
        /// Repeats the CheckChouKa rules with tip texts instead of the recharge dialog, because the
        /// countdowns may have changed since the click. It sends the request with nVal unchanged
        /// only when the check passes.
        /// </summary>
        public static void ChouKa(byte nVal)
        {
            bool can = true;
            switch (nVal)
            {
                case 0:
                    {
                        if (normal_freereset > 0 || data.normal_freetimes >= sputongCount)
                        {
                            if (BagMgr.Instance.GetItemCountByItemID(sZhaoMulingID) < 1)
                            {
                                can = false;
                                Tips.SetTipsText("招募令不足", "ChouKazhaomuling");
                            }
                        }
                    }
                    break;
                case 1:
                    {
                        if (middle_freereset <= 0)
                        {
                            break;
                        }
                        if (MainRole.Instance.yuanbao < schouka1)
                        {
                            can = false;
                            Tips.SetTipsText("元宝不足,请储值", "ChouKaDanchou");
                        }
                    }
                    break;
                case 2:
                    {
                        if (MainRole.Instance.yuanbao < schouka10)
                        {
                            can = false;
                            Tips.SetTipsText("元宝不足,请储值", "ChouKaShilian");
                        }
                    }
                    break;
                default:
                    break;
            }

            if (can)
            {
                NetLogicGame.Instance.sendReqLottery(nVal);
            }
        }
        #endregion

        /// <summary>
        /// Blocked during a draw, like ChooseCardBtn below.
        /// </summary>
        public void PreveiwCardBtn()
        {
            if (mBChouKaStatus)
            {
                return;
            }
            MainPanelMgr.Instance.ShowPanel("PreviewCardPanel", true);
        }

        public void ChooseCardBtn()
        {
            if (mBChouKaStatus)
            {
                return;
            }
            MainPanelMgr.Instance.ShowPanel("ChooseCardPanel", true);
        }

        public void OnReturn()
        {
            MainPanelMgr.Instance.ShowPanel("PanelMainUI", true);
        }

        public void OnDuihuan()
        {
            MainPanelMgr.Instance.ShowDialog("ChoukaExchangePanel");
        }
    }
}
