/*
 * Lays out the stage buttons from the Wangzhebaye config table, enables each by comparing the
 * player's level with the stage's required level, and relays stage clicks to the server. While the
 * panel is enabled it listens for six network messages. The data message updates the challenge,
 * purchase and refresh counters. The challenge-list reply fills m_challengelist and opens the
 * stage-detail dialog for the stage clicked last. Refresh messages append formatted text lines to
 * m_ZhaoXianLaShiList, which PanelZhaoMuInfo reads whenever its dialog is enabled. onStageClick
 * must store m_lastClickMap before the list reply arrives, because the reply handler shows that
 * stage.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public class PanelWangZhe : PanelBase
    {
        /// <summary>
        /// Stage-detail dialog; ShowStageDetail opens it and OnEnable hides it.
        /// </summary>
        public GameObject m_dialogStageDetail;
        public UILabel m_chapterName;
        public UILabel m_chapterNamePre;
        public UICenterOnChild m_UICenterOnChild;
        public GameObject m_newStagePoint;
        /// <summary>
        /// Lets resetNewStageAnim act only once per RefreshData; RefreshData clears it again.
        /// </summary>
        private bool isResetNewStageAnim = false;
        StageCtrl lastLightStage;

        private Configs.Wangzhebaye mCurSelMapDesc = null;
        /// <summary>
        /// One text line per entry of each refresh message, appended in arrival order;
        /// PanelZhaoMuInfo builds one label per entry when its dialog is enabled.
        /// </summary>
        public List<string> m_ZhaoXianLaShiList = new List<string>();
        //已挑战次数
        public int m_times = 0;
        //已购买次数
        public int m_buyTimes = 0;
        //刷新次数
        public int m_refreshTimes = 0;

        //挑战武将列表
        public List<int> m_challengelist = new List<int>();

        /// <summary>
        /// Hidden in OnEnable and opened by OnBtnZhaoMuInfo; enabling it makes PanelZhaoMuInfo
        /// rebuild its list.
        /// </summary>
        public GameObject m_PanelZhaoMuInfoDialog;

        PanelWangZhe m_PanelWangZhe;

        public UITexture m_BG;
        /// <summary>
        /// Indexed directly by StageIndex. delayInit assigns indices 1 to 20, so the array holds
        /// 21 slots and every config id in that range fits.
        /// </summary>
        private WangZheStageCtrl[] mStageArray = new WangZheStageCtrl[21];
        public GameObject m_StageParent;
        public int mDepth = 30;
        private MapDesc mCurEnterMap;

        private string stagePrefabPath = "UI/Prefabs/WangZheBaYe/stage";
        private string bgPath = "UI/Atlas/StagePanel/stageBG/";

        private Configs.MapDesc m_mapDesc;
        private Configs.Wangzhebaye m_lastClickMap;
        
        /// <summary>
        /// Only the first call after RefreshData has an effect. It turns off the light point of the
        /// previously marked stage, turns on the one on go, and moves m_newStagePoint under go at
        /// its local origin. go must carry a StageCtrl component.
        /// </summary>
        public void resetNewStageAnim(GameObject go)
        {
            if (!isResetNewStageAnim)
            {
                StageCtrl script = go.GetComponent<StageCtrl>();
                if (lastLightStage != null)
                    lastLightStage.lightPoint.SetActive(false);
                script.lightPoint.SetActive(true);
                lastLightStage = script;
                NGUITools.SetChild(go, m_newStagePoint);
                m_newStagePoint.transform.localPosition = new Vector3(0, 0, 0);
                isResetNewStageAnim = true;
            }
        }

        /// <summary>
        /// Holds the config of the stage whose detail dialog was opened last; ShowStageDetail sets
        /// it, and it can be null.
        /// </summary>
        public Configs.Wangzhebaye CurSelMapDesc
        {
            get { return mCurSelMapDesc; }
            set
            {
                mCurSelMapDesc = value;
            }
        }

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
            RefreshData();
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
            // Show rebuilds the stage buttons on every call, and Start does the same once. Each
            // build reuses the stage objects already created by an earlier build.
            RefreshData();

        }

        /// <summary>
        /// Listeners are registered before the data request is sent, so the handler is in place
        /// when the reply is raised. Both dialogs are hidden, so each enable starts with only the
        /// stage map showing.
        /// </summary>
        void OnEnable()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGELIST, OnNetWangZhe_ChallengeList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGE_RESULT, OnNetWangZhe_ChallengeResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH, OnNetWangZhe_ChallengeRefresh);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_BUYTIMES, OnNetWangZhe_ChallengeBuyTimes);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH_MSG, OnNetWangZhe_RefeshZhaoXianNaShi);

            NetLogicGame.Instance.sendReqWangzhebayeData();
            m_PanelZhaoMuInfoDialog.SetActive(false);
            m_dialogStageDetail.SetActive(false);
        }

        /// <summary>
        /// Removes exactly the six listeners added in OnEnable, so handlers run only while the
        /// panel is active.
        /// </summary>
        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_DATA, OnNetWangZheData);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGELIST, OnNetWangZhe_ChallengeList);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGE_RESULT, OnNetWangZhe_ChallengeResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH, OnNetWangZhe_ChallengeRefresh);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_BUYTIMES, OnNetWangZhe_ChallengeBuyTimes);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH_MSG, OnNetWangZhe_RefeshZhaoXianNaShi);
        }


        public void RemoveEvents()
        {

        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
            RemoveEvents();
        }


        public int Times
        {
            get { return m_times; }
            set { m_times = value; }
        }

        /// <summary>
        /// Any null parameter, null payload or payload of another type drops the message without a
        /// change. Otherwise the three server counters are copied; nothing on screen is redrawn
        /// here.
        /// </summary>
        public void OnNetWangZheData(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }

            if (paramter.msgParameter == null)
            {
                return;
            }

            MsgData_sWangzhebayeData objMsg = paramter.msgParameter as MsgData_sWangzhebayeData;
            if (null == objMsg)
            {
                return;
            }

            LogMgr.UnityLog("==========onWangzhebayeData times:" + objMsg.times+" buytimes:"+objMsg.buytimes+" refreshtimes:"+objMsg.refreshtimes);
            Times = objMsg.times;
            m_buyTimes = objMsg.buytimes;
            m_refreshTimes = objMsg.refreshtimes;
        }

        /// <summary>
        /// Replaces m_challengelist with the ids from the reply, then opens the detail dialog for
        /// m_lastClickMap. If no stage has been clicked yet, the dialog opens with a null
        /// selection.
        /// </summary>
        public void OnNetWangZhe_ChallengeList(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            MsgData_sWangzhebayeChallengeList objMsg = paramter.msgParameter as MsgData_sWangzhebayeChallengeList;
            if (null == objMsg)
            {
                return;
            }
            LogMgr.UnityLog("==========onWangzhebayeChallengeList count:" + objMsg.count);
            
            // Cleared first so that ids from an earlier stage do not stay mixed in with the new
            // ones.
            m_challengelist.Clear();
            foreach(int id in objMsg.challengelist)
            {
                m_challengelist.Add(id);
            }
            ShowStageDetail(m_lastClickMap);
        }

        /// <summary>
        /// Only logs the result; it changes no counters or lists.
        /// </summary>
        public void OnNetWangZhe_ChallengeResult(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            MsgData_sWangzhebayeChallengeResult objMsg = paramter.msgParameter as MsgData_sWangzhebayeChallengeResult;
            LogMgr.UnityLog("==========onWangzhebayeChallengeResult result:" + objMsg.result + " challengeid:"+objMsg.challengeid);
        }

        /// <summary>
        /// Only logs the refresh result.
        /// </summary>
        public void OnNetWangZhe_ChallengeRefresh(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            MsgData_sWangzhebayeRefresh objMsg = paramter.msgParameter as MsgData_sWangzhebayeRefresh;
            LogMgr.UnityLog("==========onWangzhebayeRefresh count:" + objMsg.result);
        }

        /// <summary>
        /// Only logs the purchase result; m_buyTimes is updated only by the data message.
        /// </summary>
        public void OnNetWangZhe_ChallengeBuyTimes(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            MsgData_sWangzhebayeBuyTimes objMsg = paramter.msgParameter as MsgData_sWangzhebayeBuyTimes;
            LogMgr.UnityLog("==========onWangzhebayeBuyTimes result:" + objMsg.result);
        }

        /// <summary>
        /// Turns each entry of the message into one localized sentence and appends it to
        /// m_ZhaoXianLaShiList. The sentence is built from the actor name, the stage name and the
        /// creature name, joined by the WZ_at, WZ_useZhaoXianNaShi and WZ_QiangWangTouBen strings.
        /// </summary>
        public void OnNetWangZhe_RefeshZhaoXianNaShi(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            MsgData_sWangzhebayeRefreshMsg objMsg = paramter.msgParameter as MsgData_sWangzhebayeRefreshMsg;
            if (null == objMsg)
            {
                return;
            }
            LogMgr.UnityLog("==========onWangzhebayeRefreshMsg count:" + objMsg.count);
            foreach (MsgData_stWangzhebayeRefreshMsg msg in objMsg.msglist)
            {
                // Three chained config lookups: stateid gives the stage record, challengeid gives
                // the challenge record, and that record's creatureID gives the display record that
                // supplies the name.
                Configs.Wangzhebaye stagerecord = Configs.CsvLoader.GetRecordWangzhebaye(msg.stateid);
                Configs.WangzhebayeChallenge zhaoxianrecord = Configs.CsvLoader.GetRecordWangzhebayeChallenge(msg.challengeid);
                Configs.CreatureDisplayDesc creaturerec = Configs.CsvLoader.GetRecordCreatureDisplayDesc(zhaoxianrecord.creatureID);
                m_ZhaoXianLaShiList.Add(msg.actorname + Localization.Get("WZ_at") + stagerecord.name + Localization.Get("WZ_useZhaoXianNaShi") + creaturerec.name + Localization.Get("WZ_QiangWangTouBen"));
            }
        }

        /// <summary>
        /// Called from Start and from every Show, so the layout can run more than once. Clearing
        /// the flag first lets the next resetNewStageAnim call move the marker again.
        /// </summary>
        public void RefreshData()
        {
            isResetNewStageAnim = false;
            StartCoroutine(delayInit());
        }

        public void OnReturnButton()
        {
            if (PanelMgr.ReturnPrePanel() == false)
            {
                PanelMgr.ShowPanel("PanelMainUI");
            }
        }

        public void OnBtnZhaoMuInfo()
        {
            m_PanelZhaoMuInfoDialog.SetActive(true);
        }

        /// <summary>
        /// Records the selection before opening the dialog, so the dialog can read CurSelMapDesc
        /// when it becomes active.
        /// </summary>
        public void ShowStageDetail(Configs.Wangzhebaye map)
        {
            CurSelMapDesc = map;
            m_dialogStageDetail.SetActive(true);
        }

        /// <summary>
        /// The short wait defers the layout to a later frame. Config ids 1 to 20 are tried, and ids
        /// with no record are skipped. Each button is placed at (coordinateX, -coordinateY), so
        /// larger config Y values sit lower; for example, X 120 and Y 80 gives local position (120,
        /// -80, 0).
        /// </summary>
        IEnumerator delayInit()
        {
            yield return new WaitForSeconds(0.001f);
            for (int i = 1; i <= 20; i++)
            {
                Configs.Wangzhebaye map = CsvLoader.GetRecordWangzhebaye(i);
                if (map == null)
                {
                    continue;
                }
                // Reuses the button built for this index by an earlier run. Only a new index loads
                // the prefab and adds a child under m_StageParent, so repeated Show calls do not
                // duplicate stages.
                GameObject chapterPrefab = mStageArray[i] != null ? mStageArray[i].gameObject : NGUITools.AddChild(m_StageParent, CoreEntry.gResLoader.Load(stagePrefabPath) as GameObject);
                WangZheStageCtrl WangZheStageCtrl = chapterPrefab.GetComponent<WangZheStageCtrl>();
                WangZheStageCtrl.StageIndex = i;
                WangZheStageCtrl.setMapDesc(map);
                // Stored under its own index, the slot that later runs check before reusing it.
                mStageArray[WangZheStageCtrl.StageIndex] = WangZheStageCtrl;
                WangZheStageCtrl.transform.localPosition = new Vector3(map.coordinateX, -map.coordinateY, 0);
                // For example, at player level 15 a stage with level 20 is disabled and its
                // open-level label shown; at level 20 or more it is enabled and the label hidden.
                if (map!=null&&MainRole.Instance.level < map.level)
                {
                    WangZheStageCtrl.setEnabled(false);
                    WangZheStageCtrl.m_openLvl.gameObject.SetActive(true);
                }
                else
                {
                    WangZheStageCtrl.setEnabled(true);
                    WangZheStageCtrl.m_openLvl.gameObject.SetActive(false);
                }
                
            }
        }

        /// <summary>
        /// Applies mDepth to every stage built so far; empty slots, such as index 0 and ids with no
        /// config, are skipped.
        /// </summary>
        public void adjustDepth(int depth)
        {
            foreach (WangZheStageCtrl stage in mStageArray)
            {
                if (stage != null)
                {
                    stage.adjustDepth(mDepth);
                }
            }
        }

        /// <summary>
        /// Sends the challenge-list request for the stage's stateid and remembers the stage, so
        /// OnNetWangZhe_ChallengeList can open its details when the reply arrives.
        /// </summary>
        public void onStageClick(int stageIndex)
        {
            Configs.Wangzhebaye map = Configs.CsvLoader.GetRecordWangzhebaye(stageIndex);
            NetLogicGame.Instance.sendReqWangzhebayeChallengeList(map.stateid);
            m_lastClickMap = map;
        }
        
    }
}
