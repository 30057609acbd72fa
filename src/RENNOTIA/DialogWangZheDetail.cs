/*
 * Drives the challenge-selection panel. OnEnable subscribes to six network events, asks the server
 * for the player's counts, and after a short delay selects the remembered stage tab and shows the
 * top bar. Selecting a stage requests that stage's challenge list. The reply fills two parallel
 * lists, and initData lays them onto the m_bossList entries and recomputes the attempt and
 * refresh-cost labels from the counts and the global config. Buying attempts, refreshing and
 * fighting go through confirmation dialogs before requests are sent, and an enter-scene reply
 * after a fight choice loads the battle map.
 */
using System.Collections.Generic;
using Configs;
using UnityEngine;
using RENNOTIA;

namespace RENNOTIA
{
    public class DialogWangZheDetail : PanelBase
    {
        public UILabel m_hpCast;
        public GameObject m_btnAddTimes;
        public UILabel m_ZhaoXianNaShiCast;
        public UILabel m_stageDifficulty;
        public UILabel[] m_heroList;
        public HeroItem[] m_bossList;
        /// <summary>
        /// Attempts used, as last reported by the data reply. onBtnFight blocks once this reaches
        /// m_buyTimes plus wzbyTimes.
        /// </summary>
        public int m_times = 0;
        public int m_buyTimes = 0;
        public int m_refreshTimes = 0;
        /// <summary>
        /// Parallel to m_isChallengedlist and indexed by boss slot. Entry i is a challenge id,
        /// where 0 means an empty slot; a nonzero entry i in m_isChallengedlist grays that slot.
        /// </summary>
        public List<int> m_challengelist;
        public List<int> m_isChallengedlist;
        public UIToggle[] m_toggles;
        /// <summary>
        /// Zero-based tab index, kept static so reopening the panel reselects the last stage. Stage
        /// ids passed to StageClickImpl are this value plus one.
        /// </summary>
        public static int sIntCurToggle = 0;
        private List<CardCommonItem> mCardList = new List<CardCommonItem>();
        private string cardPrefabPath = "UI/Prefabs/StageResult/headIcon";
        private string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";
        private Wangzhebaye m_lastClickMap;
        private CommonTopBar m_CommonTopBar;
        private int m_lastFightID;
        /// <summary>
        /// Last attempt count seen, kept for analytics. It is -1 until the first data reply, so
        /// that first reply only records the value.
        /// </summary>
        private static int doTime = -1;
        private Wangzhebaye mCurSelMapDesc;
        public Wangzhebaye CurSelMapDesc
        {
            get { return mCurSelMapDesc; }
            set { mCurSelMapDesc = value; }
        }

        public int Times
        {
            get { return m_times; }
            set { m_times = value; }
        }

        // Use this for initialization
        void Start()
        {

        }

        public override string getPanelName()
        {
            return "王者霸业";
        }
        public override void OnReturnPrePanel(bool hasEffect)
        {
            LogMgr.UnityLog("返回按钮:");

            // A false result from ReturnPrePanel falls back to showing PanelMainUI.
            if (PanelMgr.ReturnPrePanel())
            { }
            else
            {
                PanelMgr.ShowPanel("PanelMainUI", true);
            }
        }

        /// <summary>
        /// Goes straight to goBuy, skipping onBtnBuy's first confirmation.
        /// </summary>
        public void OnBtnAddTimes()
        {
            LogMgr.UnityLog("  add按钮:");
            goBuy();
        }
        private void ShowToggle()
        {
            // Index 0 maps to stage record 1. initData here runs on whatever lists are already
            // filled; the fresh list for this stage arrives later through
            // OnNetWangZhe_ChallengeList.
            m_toggles[sIntCurToggle].value = true;
            StageClickImpl(sIntCurToggle + 1);
            initData();
        }

        void OnEnable()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_BUYTIMES, OnNetWangZhe_ChallengeBuyTimes);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGELIST, OnNetWangZhe_ChallengeList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH, OnNetWangZhe_ChallengeRefresh);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH_MSG, OnNetWangZhe_RefeshZhaoXianNaShi);

            // Reset so that an enter-scene event arriving before a fight is chosen is ignored by
            // OnNetEnterScene.
            m_lastFightID = -1;
            NetLogicGame.Instance.sendReqWangzhebayeData();

            // Starts the connecting indicator. The data, refresh-message, buy-times and
            // enter-scene handlers trigger GE_UI_PANEL_CONNECT_SUCCESS to end it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);

            // Invoke runs these after a short delay rather than during OnEnable.
            Invoke("ShowToggle",0.001f);
            Invoke("ShowTopBar", 0.001f);   
        }

        void OnDisable()
        {
            // Mirrors the six subscriptions in OnEnable, so a hidden panel stops handling these
            // events.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_BUYTIMES, OnNetWangZhe_ChallengeBuyTimes);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGELIST, OnNetWangZhe_ChallengeList);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH, OnNetWangZhe_ChallengeRefresh);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH_MSG, OnNetWangZhe_RefeshZhaoXianNaShi);
        }
        void ShowTopBar()
        {
            m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
        }
        public void OnNetWangZheData(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
                return;

            if (paramter.msgParameter == null)
                return;

            var msg = paramter.msgParameter as MsgData_sWangzhebayeData;
            if (msg == null)
                return;

            LogMgr.UnityLog(string.Format("==========onWangzhebayeData times:{0} buytimes:{1} refreshtimes:{2}",msg.times, msg.buytimes, msg.refreshtimes));

            // Only this reply updates the three counts. initData, goBuy, onGoBuy and onBtnFight
            // all read them.
            Times = msg.times;
            m_buyTimes = msg.buytimes;
            m_refreshTimes = msg.refreshtimes;

            var vipCfg = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);


            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

            //数据打点
            if (doTime >= 0 && msg.times != doTime)
            {
                Dictionary<string, string> pdict = new Dictionary<string, string>();
                pdict["actorId"] = MainRole.Instance.actorid.ToString();
                pdict["参加次数"] = msg.times.ToString();
                pdict["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent("王者霸业参与次数", pdict);
            }
            doTime = msg.times;
        }
        public void OnNetWangZhe_RefeshZhaoXianNaShi(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
                return;

            if (paramter.msgParameter == null)
                return;

            var msg = paramter.msgParameter as MsgData_sWangzhebayeRefreshMsg;
            if (msg == null)
                return;

            LogMgr.UnityLog(string.Format("==========onWangzhebayeRefreshMsg count:{0}", msg.count));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

            foreach (MsgData_stWangzhebayeRefreshMsg refreshMsg in msg.msglist)
            {
                var pWangzhebayeDesc = CsvLoader.GetRecordWangzhebaye(refreshMsg.stateid);
                var pWangzhebayeChanllengeDesc = CsvLoader.GetRecordWangzhebayeChallenge(refreshMsg.challengeid);
                var pCreatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(pWangzhebayeChanllengeDesc.creatureID);
            }
        }
        public void OnNetWangZhe_ChallengeList(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
                return;

            if (paramter.msgParameter == null)
                return;

            var msg = paramter.msgParameter as MsgData_sWangzhebayeChallengeList;

            LogMgr.UnityLog(string.Format("==========onWangzhebayeChallengeList count:{0}", msg.count));

            // Both lists are cleared and rebuilt in step so index i refers to the same slot in
            // each. count2 entries are read from both message arrays.
            m_challengelist.Clear();
            m_isChallengedlist.Clear();

            for (int i = 0; i < msg.count2; i++)
            {
                int isChanlenged = msg.haveChallenged[i];
                int challengeID = msg.challengelist[i];
                m_challengelist.Add(challengeID);
                m_isChallengedlist.Add(isChanlenged);
            }

            // Layout is deferred. initData reads these lists together with CurSelMapDesc, which
            // StageClickImpl sets.
            Invoke("initData", 0.011f);
        }
        //=====================================================================
        public void onStageClick()
        {
            // The pressed button's m_tagID is the one-based stage id, so tag 2 stores toggle 1 and
            // requests stage record 2.
            int stageIndex = UIButton.current.m_tagID;
            sIntCurToggle = stageIndex -1;
            StageClickImpl(stageIndex);
        }
        public void StageClickImpl(int stageIndex)
        {

            var pData = CsvLoader.GetRecordWangzhebaye(stageIndex);

            // The record is looked up by the one-based index, but the request sends the record's
            // stateid.
            NetLogicGame.Instance.sendReqWangzhebayeChallengeList(pData.stateid);

            m_lastClickMap = pData;
            CurSelMapDesc = pData;
        }

        //=====================================================================
        private void initData()
        {
            // Does nothing until StageClickImpl has set a stage.
            var pCurSelMapDesc = CurSelMapDesc;
            if (pCurSelMapDesc == null) return;

            var ItemAry = new List<ItemDesc>();

            int bossListId = 0;
            // Slot i shows challenge i, and an id of 0 hides that slot. Only as many slots as the
            // list has entries are touched, and the list must not be longer than m_bossList.
            foreach(var id in m_challengelist)
            {
                if (id == 0)
                {
                    m_bossList[bossListId].gameObject.SetActive(false);
                }
                else
                {
                    m_bossList[bossListId].gameObject.SetActive(true);
                    m_bossList[bossListId].setID(id);

                    var isChallenged = m_isChallengedlist[bossListId];
                    if (isChallenged != 0)
                    {
                        m_bossList[bossListId].setGray(true);
                    }
                    else
                    {
                        m_bossList[bossListId].setGray(false);
                    }
                }
                bossListId++;
            }

            var pGlobalConfigure = CsvMgr.GetGlobalConfig();
            // Shows remaining over base. With wzbyTimes 5, m_buyTimes 1 and Times 2, the label
            // reads 4/5.
            m_hpCast.text = string.Format("{0}/{1}", (int)m_buyTimes+pGlobalConfigure.wzbyTimes - Times,pGlobalConfigure.wzbyTimes);




            // While fewer than wzbyFreeNumber refreshes have been used, the label shows the free
            // text; after that it shows the wzbyFreshCast price.
            if (m_refreshTimes < pGlobalConfigure.wzbyFreeNumber)
            {
                m_ZhaoXianNaShiCast.text = Localization.Get("WZ_freeFreshTimes");
            }
            else
            {
                m_ZhaoXianNaShiCast.text = pGlobalConfigure.wzbyFreshCast.ToString();
            }


            var pVIPEffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);

            //设置阵容信息 
            loadTeamHeadList(1);
        }

        /// <summary>
        /// 网络 进入场景
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="parameter"></param>
        public void OnNetEnterScene(GameEvent ge, EventParameter parameter)
        {
            if (parameter == null)
                return;
            if (parameter.msgParameter == null)
                return;
            // Acts only after onBtnFight has stored a challenge id.
            if (m_lastFightID < 0)
                return;

            var msg = parameter.msgParameter as MsgData_sEnterScene;
            if (msg == null)
                return;

            //固定ID  配置中读取
            var pGlobalConfigure = CsvMgr.GetGlobalConfig();
            // The battle map comes from the global config's wzbyMapId, not from the message.
            int mapID = pGlobalConfigure.wzbyMapId;
            var mapDesc = CsvLoader.GetRecordMapDesc(mapID);
            MainRole.Instance.mapid = mapID;

            // Hands the chosen challenge to WangZheMgr before the fight setup calls below.
            CoreEntry.WangZheMgr.setChallengeID(m_lastFightID);

            //设置界面
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();

            CoreEntry.PanelNameBeforeEnterGame = "PanelWangZheBaYe";

            LoadingWindowImpl.LoadScene(mapDesc.sceneName);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
        }

        //挑战次数购买
        public void OnNetWangZhe_ChallengeBuyTimes(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
                return;

            if (paramter.msgParameter == null)
                return;

            var msg = paramter.msgParameter as MsgData_sWangzhebayeBuyTimes;

            LogMgr.UnityLog(string.Format("==========onWangzhebayeBuyTimes result:{0}", msg.result));
            // On result 0 the label shows Times alone. initData below rewrites it in
            // remaining/total form whenever a stage is selected.
            if (msg.result == 0)
            {
                m_hpCast.text = Times.ToString();
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);

            //下面刷新数据
            initData();

            //数据打点
            Dictionary<string, string> pdict = new Dictionary<string, string>();
            pdict["actorId"] = MainRole.Instance.actorid.ToString();
            pdict["actorName"] = MainRole.Instance.name;
            DataAnalyser.instance.OnEvent("王者霸业购买次数", pdict);
        }

        public void OnNetWangZhe_ChallengeRefresh(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
                return;

            if (paramter.msgParameter == null)
                return;

            var msg = paramter.msgParameter as MsgData_sWangzhebayeRefresh;

            LogMgr.UnityLog(string.Format("==========onWangzhebayeRefresh count:{0}", msg.result));

            Dictionary<string, string> pdict = new Dictionary<string, string>();
            pdict["actorId"] = MainRole.Instance.actorid.ToString();
            pdict["actorName"] = MainRole.Instance.name;
            DataAnalyser.instance.OnEvent("王者霸业刷新", pdict);
        }

        public void onBtnBuy()
        {
            var pGlobalConfigure = CsvMgr.GetGlobalConfig();
            var name = string.Format("花费{0}元宝购买{1}次挑战",
                pGlobalConfigure.wzbyBuyTimesMoney, 1);

            // Confirming leads to goBuy, which shows a second confirmation with the per-purchase
            // price before anything is sent.
            TipsDialog.SetTipsText(name, "确定", "取消",
                goBuy);
        }

        public void onBtnZhaoXianNaShi()
        {

            var pGlobalConfigure = CsvMgr.GetGlobalConfig();
            if (pGlobalConfigure != null)
            {
                // Sends the player to the top-up dialog only when no free refresh remains and the
                // price exceeds current yuanbao; for example wzbyFreeNumber 1, m_refreshTimes 1,
                // price 50 and yuanbao 30.
                if (pGlobalConfigure.wzbyFreeNumber - m_refreshTimes <= 0 && pGlobalConfigure.wzbyFreshCast > MainRole.Instance.yuanbao)
                {
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
                    return;
                }
            }

             // Paid refreshes need confirmation; free ones call goZhaoXianNaShi directly.
             if (pGlobalConfigure.wzbyFreeNumber - m_refreshTimes <= 0)
            {   var name = string.Format("花费{0}元宝 刷新英雄",
                pGlobalConfigure.wzbyFreshCast);

                TipsDialog.SetTipsText(name, "确定", "取消",
                    goZhaoXianNaShi);

            }
            else
            {
                goZhaoXianNaShi();
            }


        }

        public void goBuy()
        {
            LogMgr.UnityLog("onBtnBuy  购买");

            var pVIPEffect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            // Purchases left are VIP param1_6 minus purchases already made, so 3 and 1 leave 2. A
            // result of 0 or less shows the VIP tip instead.
            var maxBuynum = (int)(pVIPEffect.param1_6 - m_buyTimes);

            if (maxBuynum <= 0)
            {
                Tips.SetTipsText("次数不足，提升VIP等级可以增加挑战次数!","OnBtnAddHuoLi");
                return;
            }
            // The price comes from the BuyTili record for the next purchase number, m_buyTimes +
            // 1, so the cost can differ per purchase.
            var pData = CsvLoader.GetRecordBuyTili(m_buyTimes + 1);
            if (pData.resetDianJiangTai_yuanbao > MainRole.Instance.yuanbao)
            {
                TipsBuyMgr.Inistance.preGoChongzhiDialog();          
                return;

            }

            var name = string.Format("花费{0}元宝购买1次挑战机会\n\n可购买{1}次", pData.resetDianJiangTai_yuanbao, maxBuynum);

            TipsDialog.SetTipsText(name, "确定", "取消",
                onGoBuy);
        }

        /// <summary>
        /// Uses the same m_buyTimes + 1 record as goBuy. That record still matches because
        /// m_buyTimes changes only on a later data reply.
        /// </summary>
        public void onGoBuy()
        {
            NetLogicGame.Instance.sendReqWangzhebayeBuyTimes();
            //数据打点        
            Configs.BuyTili pBuyTili = Configs.CsvLoader.GetRecordBuyTili(m_buyTimes + 1);
            if (pBuyTili != null)
            {
                DataAnalyser.instance.Coin_Use(string.Format("王者霸业购买次数"),RENNOTIA.DataEvent.DE_YUANBAO, pBuyTili.resetDianJiangTai_yuanbao, MainRole.Instance.yuanbao - pBuyTili.resetDianJiangTai_yuanbao);
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
        public void goZhaoXianNaShi()
        {
            var pGlobalConfigure = CsvMgr.GetGlobalConfig();

            LogMgr.UnityLog("onBtnZhaoXianNaShi 招贤纳士 ");
            DataAnalyser.instance.Coin_Use(string.Format("王者霸业刷新"),RENNOTIA.DataEvent.DE_YUANBAO, pGlobalConfigure.wzbyFreshCast, MainRole.Instance.yuanbao - pGlobalConfigure.wzbyFreshCast);

            // The refresh targets the selected stage's stateid, so CurSelMapDesc must already be
            // set.
            NetLogicGame.Instance.sendReqWangzhebayeRefresh(CurSelMapDesc.stateid);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);

        }
        public void onBtnXiangXiMingChe()
        {
            LogMgr.UnityLog("onBtnXiangXiMingChe 详细名册 ");
        }

        /// <summary>
        /// Called by HeroItem's fight button with its challenge id. A full bag is checked before
        /// the attempt limit.
        /// </summary>
        public void onBtnFight(int id)
        {


            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }

            var pData = CsvMgr.GetGlobalConfig();

            // The allowance is wzbyTimes plus purchases, so with 5 and 1 a Times of 6 blocks the
            // fight.
            if (Times >= (m_buyTimes + pData.wzbyTimes))
            {
                var name = string.Format("今日挑战次数已用完,请明日再挑战");
                Tips.SetTipsText(name, "onBtnFight");
                return;
            }
            LogMgr.UnityLog("onBtnFight  " + id);

            m_lastFightID = id;

            // Tab index 0 becomes StateType 1, matching the one-based stage ids. Both static
            // fields are set before the team dialog opens.
            WangZheTeamUI.m_StateType = (WangZheTeamUI.StateType)(+sIntCurToggle + 1);
            WangZheTeamUI.m_lastFightID = m_lastFightID;
            MainPanelMgr.Instance.ShowDialog("WangZheTeamUI");
        }

        //各种进入战斗
        public void onEventEnterFuben(GameEvent ge, EventParameter paramter)
        {

        }

        //== button 关掉当前界面
        public void onBtnClose()
        {
            LogMgr.UnityLog("onBtnClose  ");
            // Deactivating runs OnDisable, which drops the event subscriptions.
            gameObject.SetActive(false);


        }

        private void loadTeamHeadList(int teamID)
        {
        }

        void ClearAllChild(GameObject parent)
        {
            // Destroy takes effect after the current frame's update, so the children stay in place
            // while this loop runs.
            foreach (Transform child in parent.transform)
            {
                Destroy(child.gameObject);
            }
        }

    }
}
