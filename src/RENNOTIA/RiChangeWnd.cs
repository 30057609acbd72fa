/*
 * Drives the daily bounty window. On enable it requests the task data and the challenge list from
 * the server, marks a connection as started and subscribes to the replies; OnDisable removes the
 * same three listeners. Each reply handler first signals connection success. The data reply then
 * fills the remaining-count and refresh-cost labels, and the list reply shows one RiChangItem per
 * non-zero challenge id. OnResfsh reads back the remaining count and the cost label to decide
 * whether a paid refresh request may be sent, and an enter-scene reply switches the game into
 * fight mode and loads that map's scene.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

namespace RENNOTIA
{
    public class RiChangeWnd : PanelBase
    {
        public UILabel taskCount;
        public UILabel resCount;
        public UIButton resBtn;
        public RiChangItem[] items;
        /// <summary>
        /// Static, so the last reported times value outlives this window instance.
        /// </summary>
        public static int refshTime;
        CommonTopBar m_CommonTopBar;

        void Start()
        {
        }

        void OnEnable()
        {
            NetLogicGame.Instance.sendReqRichangfubenData();
            NetLogicGame.Instance.sendReqRichangfubenChallengeList();
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RICHANGFUBEN_DATA, OnEvent_RICHANGFUBEN_DATA);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RICHANGFUBEN_CHALLENGELIST, OnEvent_RICHANGFUBEN_CHALLENGELIST);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);

            Invoke("DelayShowTopBar", 0.1f);
        }

        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RICHANGFUBEN_DATA, OnEvent_RICHANGFUBEN_DATA);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RICHANGFUBEN_CHALLENGELIST, OnEvent_RICHANGFUBEN_CHALLENGELIST);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, OnNetEnterScene);
        }

        public void OnNetEnterScene(GameEvent ge, EventParameter parameter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
            if (data == null)
                return;

            int mapid = data.mapid;
            // Map id 1 is ignored here; any other map starts the game page, core and fight setup,
            // then loads the scene named in that map's config.
            if (mapid == 1)
                return;
            Configs.MapDesc mapdesc = Configs.CsvLoader.GetRecordMapDesc(mapid);
            MainRole.Instance.mapid = mapid;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            CoreEntry.PanelNameBeforeEnterGame = "richangPanel";
            LoadingWindowImpl.LoadScene(mapdesc.sceneName);
            return;
        }

        // 刷新任务
        public void OnEvent_RICHANGFUBEN_DATA(GameEvent gevent, EventParameter param)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sRichangfubenData data = param.msgParameter as MsgData_sRichangfubenData;
            Configs.GlobalConfigure globalcon = Configs.CsvLoader.GetRecordGlobalConfigure(1);
            RiChangeWnd.refshTime = data.times;
            // Remaining tasks are the daily allowance minus used times, floored at 0. An allowance
            // of 5 and times of 3 give 2, shown as "2/5" with the button enabled; times of 6 give
            // 0 and disable the button.
            tmp = globalcon.richangfubentimes - data.times;
            if (tmp <= 0)
            {
                tmp = 0;
            }
            if (tmp == 0)
            {
                resBtn.SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                resBtn.SetState(UIButtonColor.State.Normal, true);
            }
            taskCount.text = string.Format("{0}/{1}", tmp, globalcon.richangfubentimes);

            // A negative value means free refreshes remain. With 3 free refreshes and 2 used,
            // maxmiss is -1 and the cost is 0; once refreshtimes reaches 3, the first-refresh
            // yuanbao price is shown.
            int maxmiss = data.refreshtimes - globalcon.richangfubenfreerefreshtimes;

            string strMoney = string.Format("{0}", 0);
            if (maxmiss >= 0)
            {
                strMoney = string.Format("{0}", globalcon.richangfubenfirstrefreshyuanbao);
            }
            else if (maxmiss < 0)
            {
                strMoney = string.Format("{0}", 0);
            }

            resCount.text = strMoney;

            // doTime starts at -1, so the first reply only records times; later replies report to
            // analytics only when times has changed.
            if (doTime >= 0)
            {
                if (data.times != doTime)
                {
                    Dictionary<string, string> kvp = new Dictionary<string, string>();
                    kvp["actorId"] = MainRole.Instance.actorid.ToString();
                    kvp["参加次数"] = data.times.ToString();
                    kvp["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                    DataAnalyser.instance.OnEvent("皇榜参加次数", kvp);
                }
            }
            doTime = data.times;
        }

        static int doTime = -1;

        //刷新界面
        public void OnEvent_RICHANGFUBEN_CHALLENGELIST(GameEvent gevent, EventParameter param)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            MsgData_sRichangfubenChallengeList data = param.msgParameter as MsgData_sRichangfubenChallengeList;
            // Every slot is hidden first, so slots beyond the new list stay hidden. A zero id also
            // leaves its slot hidden, and slot i always matches list index i, so data.count must
            // not exceed items.Length.
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < data.count; i++)
            {
                if (data.challengelist[i] == 0)
                    continue;
                items[i].gameObject.SetActive(true);
                items[i].SetChallengItme(data.challengelist[i]);
            }
        }



        /// <summary>
        /// Remaining task count from the last data reply; it stays 0 until one arrives, so OnResfsh
        /// refuses until then.
        /// </summary>
        int tmp;
        public void OnResfsh()
        {
            if (tmp == 0)
            {
                Tips.SetTipsText("今日任务完成，主公明日再来", "OnResfsh");
                return;
            }

            int zuanshu = 0;
            // The cost is read back from the label text; if it does not parse, zuanshu stays 0 and
            // the request goes ahead.
            if (int.TryParse(resCount.text, out zuanshu))
                if (zuanshu > MainRole.Instance.yuanbao)
                {
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
                    return;
                }

            // The analytics entry records the cost and the predicted balance before the server
            // confirms the refresh.
            DataAnalyser.instance.Coin_Use("皇榜刷新", DataEvent.DE_YUANBAO, zuanshu, MainRole.Instance.yuanbao - zuanshu);
            NetLogicGame.Instance.sendReqRichangfubenRefresh();
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }

        private void DelayShowTopBar()
        {
            m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
        }

        public override void OnReturnPrePanel(bool hasEffect)
        { OnBack(); }
        public void OnBack()
        {
            // Falls back to showing the "HuoDong" panel when there is no previous panel to return
            // to.
            if (!PanelMgr.ReturnPrePanel())
            {
                PanelMgr.ShowPanel("HuoDong");
            }
        }
        public override string getPanelName()
        {
            return "皇榜";
        }
    }
}
