/*
 * Drives the stage detail dialog that sits under a PanelChooseStage. Each time it is enabled it
 * subscribes to server events and reads the selected map's config and the player's pass record.
 * From these it fills the labels, objective stars, sweep buttons, monster heads, drop items and
 * team card heads. The sweep buttons check bag space, level, VIP (ten-times sweep only), stars and
 * stamina, then send a request, show a wait dialog and arm a 10-second timeout that OnSweepResult
 * or OnDisable cancels. The fight button either asks the server to enter the map, finishing in
 * onEventEnterFuben, or loads the scene directly when networking is off. m_PanelChooseStage is set
 * in initData, so the handlers that use it depend on OnEnable having run first.
 */
using System;
using UnityEngine;
using Configs;
using RENNOTIA;
using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// 选关对话框。显示关卡详细信息。
    /// </summary>
    public class DialogStageDetail : MonoBehaviour
    {
        /// <summary>
        /// Parent for the team card heads; each head's depth is stacked on top of this widget's
        /// depth.
        /// </summary>
        public UIWidget m_heroHeadParent;
        /// <summary>
        /// Parent for the drop item icons; loadDropItemList stacks their depth on top of this
        /// widget's depth.
        /// </summary>
        public UIWidget m_dropItemParent;

        public StageMonsterHead m_StageMonsterHead1;
        public StageMonsterHead m_StageMonsterHead2;

        /// <summary>
        /// Monster head slots. initData reads mapDesc.npcId at the same index as each slot, so the
        /// map's npcId array must be at least this long.
        /// </summary>
        public StageMonsterHead[] m_StageMonsterHeadArray;

        public UILabel m_lblStageDesc;
        public UILabel m_hpCast;

        public UILabel m_stageName;
        public UILabel m_stageDifficulty;
        public UISliderEx m_starCount;

        public UILabel m_fightPower;

        public SweepPanel m_SweepPanel;
        public UIButton m_ButtonSweep;
        public UIButton m_ButtonSweep10;

        public UILabel m_LabelLeftTimes;
        public UILabel ShaoDangTimesLabel;
        public UIToggle[] m_ToggleList = new UIToggle[3];
        public UISprite m_elementIcon;
        /// <summary>
        /// Element of the last monster shown with a display record. It stays -1 until initData
        /// finds one and is not reset when the map changes.
        /// </summary>
        public int m_monsterElement = -1;

        public UIButton m_ButtonAddSweepTimes;

        int m_SweepTimes;


        public UILabel m_LabelSingleHero;
        private string btnEnterScene_SpriteName = "PVE_djcg_btn";
        public UISprite m_btnEnterScene;
        Color NOT_COMPLETE = NGUIMath.UIntToColor(0xFDEECAFF);

        public GameObject m_ZhuGuang;
        public UILabel m_fbIntouduce;
        public UILabel m_myfightPower;
        public UILabel m_LabelSweepTili;

        private float enabledTime;//打开界面的时间


        public UILabel m_shouTongName;
        public UILabel m_shouTongPower;
        public UILabel m_shoTongNoRecord;
        public UILabel m_ZuiDiName;
        public UILabel m_zuiDiPower;
        public UILabel m_zuiDiNoRecord;



        /// <summary>
        /// Gives the sweep panel a reference back to this dialog. Start runs once, after the first
        /// OnEnable.
        /// </summary>
        void Start()
        {
            m_SweepPanel.m_DialogStageDetail = this;
        }

        /// <summary>
        /// Owning stage chooser, found among the parents by initData on every enable. It supplies
        /// the selected MapDesc and MapDescNum that most handlers read.
        /// </summary>
        PanelChooseStage m_PanelChooseStage;

        /// <summary>
        /// Handles the first-clear and lowest-power records. A power of 0 means there is no record,
        /// so the name label is hidden and the matching no-record label is shown instead. The texts
        /// are assigned even to hidden labels.
        /// </summary>
        private void OnFubenPowerinfo(GameEvent ge, EventParameter paramter)
        {
            MsgData_sRetFubenPowerInfo msg = paramter.msgParameter as MsgData_sRetFubenPowerInfo;
            this.m_shouTongName.gameObject.SetActive(msg.firstpower != 0);
            this.m_ZuiDiName.gameObject.SetActive(msg.minipower != 0);
            this.m_shoTongNoRecord.gameObject.SetActive(!this.m_shouTongName.gameObject.activeSelf);
            this.m_zuiDiNoRecord.gameObject.SetActive(!this.m_ZuiDiName.gameObject.activeSelf);
            this.m_shouTongName.text = msg.firstname;
            this.m_shouTongPower.text = msg.firstpower.ToString();
            this.m_ZuiDiName.text = msg.mininame;
            this.m_zuiDiPower.text = msg.minipower.ToString();
        }

        #region //扫荡
        /// <summary>
        /// VIP level required for the ten-times sweep, checked by both initData and onBtnSaoDang10.
        /// </summary>
        private int m_SweepVIPLevel = 3;

        /// <summary>
        /// Player level required to sweep, used in the tips and the button states.
        /// </summary>
        private int m_SweepLevel = 9;

        /// <summary>
        /// Handles the reply to a sweep request. It closes the wait dialog and cancels the pending
        /// timeout, so the timeout tip does not also appear. An empty item list counts as failure.
        /// Otherwise it logs stamina as one entry per sweep at half the energy cost; for example, 3
        /// entries at energyCost 12 log 3 * 6 = 18. It then passes the message to the sweep panel.
        /// </summary>
        void OnSweepResult(GameEvent ge, EventParameter paramter)
        {
            MainPanelMgr.Instance.HideDialog("WaitDialogEx");
            CancelInvoke("SweepTimeOut");
            MsgData_sSweepFuben msg = paramter.msgParameter as MsgData_sSweepFuben;

            if (msg.items.Count < 1)
            {
                Tips.SetTipsText("扫荡失败(未知原因)", "OnSweepResult");
                return;
            }
            
            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;
            DataAnalyser.instance.Coin_Use("扫荡", DataEvent.DE_TILI, msg.items.Count * (mapDesc.energyCost / 2), MainRole.Instance.tili);

            m_SweepPanel.gameObject.SetActive(true);
            m_SweepPanel.StartSweep(msg);
        }
        /// <summary>
        /// Runs by name 10 seconds after a sweep request unless OnSweepResult or OnDisable
        /// cancelled it first. It only closes the wait dialog and shows a timeout tip.
        /// </summary>
        void SweepTimeOut()
        {
            MainPanelMgr.Instance.HideDialog("WaitDialogEx");
            Tips.SetTipsText("连接超时", "SweepTimeOut");

        }

        /// <summary>
        /// Stops any coroutine started under the name Sweeping on this component, then re-reads the
        /// stage so the remaining counts and button states refresh.
        /// </summary>
        public void BreakSweep()
        {
            StopCoroutine("Sweeping");
            initData();
        }




        /// <summary>
        /// Single sweep. The checks run in order: bag space, remaining daily times, player level,
        /// three stars, then stamina; the first that fails shows its tip and stops. Remaining times
        /// are mapNumber minus times, so mapNumber 5 with times 5 is refused. With no pass record
        /// the times check is skipped, and the star check refuses instead because starCount is 0.
        /// </summary>
        public void onBtnSaoDang()
        {
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }

            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;

            PassData pass = FbPassMgr.Instance.GetPassData(mapDesc.iD);

            if (pass != null && (mapDesc.mapNumber - pass.times) < 1)
            {
                Tips.SetTipsText("今日扫荡次数已用完", "onBtnSaoDang");
                return;
            }
            if (MainRole.Instance.level < 9)
            {
                Tips.SetTipsText(this.m_SweepLevel + "级才可使用扫荡功能", "onBtnSaoDang");
                return;
            }

            if (starCount < 3)
            {
                Tips.SetTipsText("三星通关可扫荡", "onBtnSaoDang");
                return;
            }


            // The cost is half the energy cost using integer division, so energyCost 9 needs 4
            // stamina. A shortfall opens the stamina purchase flow instead of showing a tip.
            if (MainRole.Instance.tili < m_PanelChooseStage.CurSelMapDesc.energyCost / 2)
            {
                TipsBuyMgr.Inistance.goTobuyTili();
                return;
            }
            // The wait dialog stays open until OnSweepResult or SweepTimeOut closes it. The single
            // sweep passes 0 as the second argument, and the ten-times sweep passes 1.
            NetLogicGame.Instance.sendSweepFuben((ushort)m_PanelChooseStage.CurSelMapDesc.iD, 0, 0);
            MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0);

            Invoke("SweepTimeOut", 10f);
        }

        /// <summary>
        /// Ten-times sweep. It runs the same gates as the single sweep plus a VIP check against
        /// m_SweepVIPLevel. The stamina check only requires enough for one sweep, at half the
        /// energy cost.
        /// </summary>
        public void onBtnSaoDang10()
        {
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;
            PassData pass = FbPassMgr.Instance.GetPassData(mapDesc.iD);
            if (pass != null && (mapDesc.mapNumber - pass.times) < 1)
            {
                Tips.SetTipsText("今日扫荡次数已用完", "onBtnSaoDang10");
                return;
            }
            if (MainRole.Instance.level < m_SweepLevel)
            {
                Tips.SetTipsText(m_SweepLevel + "级才可使用扫荡功能", "onBtnSaoDang10");
                return;
            }

            if (MainRole.Instance.viplevel < m_SweepVIPLevel)
            {
                Tips.SetTipsText("VIP" + m_SweepVIPLevel + "才可使用扫荡10次功能", "onBtnSaoDang10");

                return;
            }
            if (starCount < 3)
            {
                Tips.SetTipsText("三星通关可扫荡", "onBtnSaoDang");
                return;
            }

            if (MainRole.Instance.tili < m_PanelChooseStage.CurSelMapDesc.energyCost / 2)
            {
                TipsBuyMgr.Inistance.goTobuyTili();
                return;
            }

            if (starCount < 1)
            {
                Tips.SetTipsText("您还未通关该关卡", "onBtnSaoDang10");
                return;
            }

            NetLogicGame.Instance.sendSweepFuben((ushort)m_PanelChooseStage.CurSelMapDesc.iD, 1, 0);
            MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true, 0);

            Invoke("SweepTimeOut", 10f);

        }

        #endregion



        public GameObject[] m_missionLightStarList;
        public UILabel[] m_missionLabelList;
        /// <summary>
        /// Stars earned on the selected stage, copied from its pass record by initData and 0 when
        /// there is no record. Both sweep handlers require 3.
        /// </summary>
        int starCount = 0;


        private void OnChangeAttr(GameEvent ge, EventParameter parameter)
        {
            if (m_myfightPower != null)
            {
                //更新战斗力
                m_myfightPower.text = CardMgr.Instance.getFightPower().ToString();
            }
        }
        /// <summary>
        /// Undoes OnEnable: it closes any wait dialog, cancels a pending sweep timeout and removes
        /// the four listeners, so replies that arrive while hidden are not handled here. The
        /// enter-scene listener is not removed here; it is added by the fight paths and removed in
        /// onEventEnterFuben.
        /// </summary>
        void OnDisable()
        {
            MainPanelMgr.Instance.HideDialog("WaitDialogEx");
            CancelInvoke("SweepTimeOut");
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_POWERINFO, OnFubenPowerinfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_RESETTIMES, OnFubenResetTimes);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_SWEEP_RESULT, OnSweepResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeAttr);//监听出战队伍的改变
            // m_ZhuGuang is shown while this dialog is hidden and hidden while it is shown.
            m_ZhuGuang.SetActive(true);
        }
        /// <summary>
        /// Subscribes to four events and records the open time that onBtnFight's 0.61-second guard
        /// uses. It then fills the view and asks the server for the stage's power records. All four
        /// record labels start hidden until OnFubenPowerinfo decides which of each pair to show.
        /// </summary>
        void OnEnable()
        {
            CardMgr.Instance.checkTeamDictError();

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_POWERINFO, OnFubenPowerinfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_RESETTIMES, OnFubenResetTimes);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWEEP_RESULT, OnSweepResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, OnChangeAttr);//监听出战队伍的改变
            enabledTime = Time.time;
            initData();
            m_ZhuGuang.SetActive(false);

            // initData has just set m_PanelChooseStage from the parents, so it is already
            // available here.
            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;

            if (mapDesc != null)
            {
                NetLogicGame.Instance.SendcReqFubenPowerInfo(mapDesc.iD);
            }
            this.m_shouTongName.gameObject.SetActive(false);
            this.m_ZuiDiName.gameObject.SetActive(false);
            this.m_shoTongNoRecord.gameObject.SetActive(false);
            this.m_zuiDiNoRecord.gameObject.SetActive(false);

        }

        private int m_curTeamIndex = 1;

        /// <summary>
        /// Rebuilds the whole view from the selected stage. It finds the parent chooser and resets
        /// starCount. It returns early when there is no MapDesc, or after filling the stamina,
        /// description and power labels when there is no MapDescNum. Otherwise it fills the
        /// objectives, pass-dependent counts and buttons, the stage name and cost, the monster
        /// heads, the drop items and finally team 1's card heads.
        /// </summary>
        void initData()
        {
            m_PanelChooseStage = NGUITools.FindInParents<PanelChooseStage>(gameObject);

            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;
            starCount = 0;

            if (mapDesc == null)
            {
                return;
            }

            m_LabelSweepTili.text = (mapDesc.energyCost / 2).ToString();

            string enterSpriteName = "PVE_djcg_btn";

            string succeedSpriteName = "PVE_cg_btn";

            m_fbIntouduce.text = mapDesc.missionDescription;


            m_myfightPower.text = CardMgr.Instance.getFightPower().ToString();

            MapDescNum mapDescNum = m_PanelChooseStage.CurSelMapDescNum;
            if (mapDescNum == null)
            {
                return;
            }

            string[] taskDescs = TaskMgr.GetTaskDescsByMapid(mapDesc.iD);

            //通关目标文本
            for (int i = 0; i < 3; i++)
            {
                // Shows up to three objective texts; slots past the map's task count get the
                // placeholder text.
                if (i < taskDescs.Length)
                {
                    m_missionLabelList[i].text = taskDescs[i];
                }
                else
                {
                    m_missionLabelList[i].text = "无";
                }

            }

            PassData pass = FbPassMgr.Instance.GetPassData(mapDesc.iD);
            if (pass != null)
            {
                starCount = pass.starCount;

                // Remaining sweeps are mapNumber minus times, clamped at 0; for example, mapNumber
                // 3 with times 5 gives 0. When none remain, the add-times button appears.
                int TimesToSweep = mapDesc.mapNumber - pass.times;
                if (TimesToSweep < 0)
                    TimesToSweep = 0;

                if (TimesToSweep > 0)
                {
                    m_ButtonAddSweepTimes.gameObject.SetActive(false);
                }
                else
                {
                    m_ButtonAddSweepTimes.gameObject.SetActive(true);
                }

                m_LabelLeftTimes.text = TimesToSweep.ToString();
                // The ten-times label shows the remaining count capped at 10, so 14 remaining
                // shows 10 and 4 remaining shows 4.
                CommonTools.SetText(ShaoDangTimesLabel, string.Format("扫荡{0}次", (TimesToSweep <= 10 ? TimesToSweep : 10)));

                #region 设置完成度
                for (int i = 0; i < 3; i++)
                {
                    // Star i is lit when MainRole reports objective i complete for this pass's
                    // Grade value.
                    if (MainRole.Instance.isCompleteTarget(pass.Grade, i))
                    {
                        m_missionLightStarList[i].SetActive(true);
                    }
                    else
                    {
                        m_missionLightStarList[i].SetActive(false);
                    }
                }
                #endregion

                // Mirrors the sweep handlers' gates. Three stars plus level >= m_SweepLevel
                // (written as > m_SweepLevel - 1) enables the single sweep, and the VIP level also
                // enables the ten-times sweep; anything less disables both.
                if (starCount > 2)
                {
                    if (MainRole.Instance.level > this.m_SweepLevel - 1)
                    {
                        m_ButtonSweep.SetState(UIButtonColor.State.Normal, true);
                        if (MainRole.Instance.viplevel > this.m_SweepVIPLevel - 1)
                        {
                            m_ButtonSweep10.SetState(UIButtonColor.State.Normal, true);
                        }
                        else
                        {
                            m_ButtonSweep10.SetState(UIButtonColor.State.Disabled, true);
                        }
                    }
                    else
                    {
                        m_ButtonSweep.SetState(UIButtonColor.State.Disabled, true);
                        m_ButtonSweep10.SetState(UIButtonColor.State.Disabled, true);
                    }
                }
                else
                {
                    m_ButtonSweep.SetState(UIButtonColor.State.Disabled, true);
                    m_ButtonSweep10.SetState(UIButtonColor.State.Disabled, true);
                }
            }
            else
            {
                // With no pass record the stage counts as uncleared: no stars, both sweeps
                // disabled, no add-times button, and the full mapNumber shown as remaining.
                for (int i = 0; i < 3; i++)
                {
                    m_missionLightStarList[i].SetActive(false);
                }

                m_ButtonAddSweepTimes.gameObject.SetActive(false);
                m_ButtonSweep.SetState(UIButtonColor.State.Disabled, true);
                m_ButtonSweep10.SetState(UIButtonColor.State.Disabled, true);
                starCount = 0;
                m_LabelLeftTimes.text = mapDesc.mapNumber.ToString();
                CommonTools.SetText(ShaoDangTimesLabel, string.Format("扫荡{0}次", (mapDesc.mapNumber <= 10 ? mapDesc.mapNumber : 10)));
            }




            m_stageName.text = mapDesc.name;

            m_fightPower.text = mapDescNum.recommendationScore.ToString();
            m_hpCast.text = mapDesc.energyCost.ToString();



            #region 显示怪物头像

            // Slot i shows npcId[i] when the id is positive and has a display record; otherwise
            // the slot is hidden. The element icon name is built from the map's elementSystem plus
            // one, so 0 gives element1. m_monsterElement takes the last shown monster's own
            // element.
            for (int i = 0; i < m_StageMonsterHeadArray.Length; i++)
            {

                if (mapDesc.npcId[i] <= 0)
                {
                    m_StageMonsterHeadArray[i].gameObject.SetActive(false);
                }
                else
                {
                    CreatureDisplayDesc display = CsvLoader.GetRecordCreatureDisplayDesc(mapDesc.npcId[i]);
                    if (display != null)
                    {
                        ItemCommonFunc.SetIconBySplitName(ref m_StageMonsterHeadArray[i].m_headIcon, display.headIcon);
                        m_StageMonsterHeadArray[i].m_name.text = display.name;
                        CreatureDesc creatreDesc = CsvLoader.GetRecordCreatureDesc(mapDesc.npcId[i]);
                        m_elementIcon.spriteName = "element" + (mapDesc.elementSystem + 1);
                        m_monsterElement = creatreDesc.element;
                        m_StageMonsterHeadArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_StageMonsterHeadArray[i].gameObject.SetActive(false);
                    }
                }
            }



            #endregion

            #region 显示关卡掉落的物品

            // Drop ids come from the MapDescNum, and ids of 0 or less are skipped. An id with no
            // ItemDesc is still added as null and skipped later in loadDropItemList.
            List<ItemDesc> itemList = new List<ItemDesc>();
            foreach (int itemId in m_PanelChooseStage.CurSelMapDescNum.item)
            {
                if (itemId <= 0)
                    continue;
                ItemDesc item = CsvLoader.GetRecordItemDesc(itemId);
                itemList.Add(item);
            }
            loadDropItemList(itemList);


            #endregion


            // After a full refresh the card heads show team 1, and loadTeamHeadList also makes
            // team 1 the current team.
            loadTeamHeadList(1);
        }

        /// <summary>
        /// Card heads built by loadTeamHeadList, destroyed and rebuilt on each call.
        /// </summary>
        private List<CardCommonItem> mCardList = new List<CardCommonItem>();
        private string cardPrefabPath = "UI/Prefabs/StagePanel/headIconChooseStage";
        private string itemPrefabPath = "UI/Prefabs/StagePanel/resultItemChooseStage";

        /// <summary>
        /// Drop icons built by loadDropItemList, destroyed and rebuilt on each call.
        /// </summary>
        private List<DropItemIcon> mDropItemList = new List<DropItemIcon>();
        private int lastSendMapID = -1;
        /// <summary>
        /// Fight button. After the bag check it ignores presses within 0.61 seconds of opening. It
        /// then checks the full energy cost in stamina, a non-empty team and the map level. Outside
        /// chapter 1, a fight power below the recommendation opens a confirm dialog that continues
        /// in OnTipsConfirmClick. With usenet 1 it waits for the server's enter-scene reply;
        /// otherwise it goes straight to the game page and loads the scene.
        /// </summary>
        public void onBtnFight()
        {
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            LogMgr.UnityLog("onBtnFight  ");

            if (Time.time - enabledTime < 0.61f)
                return;

            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;

            if (MainRole.Instance.tili < mapDesc.energyCost)
            {
                TipsBuyMgr.Inistance.goTobuyTili();
                LogMgr.UnityError("体力值不足  ！！");
                return;
            }

            if (CardMgr.Instance.getCurTeamLen() == 0)
            {
                LogMgr.UnityError("  当前队伍人数 为0   ！！");
                Tips.SetTipsText("  当前队伍人数 为0 ！！", "onBtnFight");
                return;
            }

            if (MainRole.Instance.level < mapDesc.mapLevel)
            {
                // The tip states the requirement as greater than mapLevel - 1, the same bound as
                // the check; for example, mapLevel 10 shows 9.
                Tips.SetTipsText(string.Format("主公等级不足,必须大于{0}级", mapDesc.mapLevel - 1), "onBtnFight");

                return;
            }

            MapDescNum mapDescNum = CsvLoader.GetRecordMapDescNum(mapDesc.iD);


            if (CardMgr.Instance.getFightPower() < mapDescNum.recommendationScore && mapDesc.chapter != 1)
            {
                TipsFightDialog.SetFightDialog(CardMgr.Instance.getFightPower(), mapDescNum.recommendationScore, mapDesc.iD, OnTipsConfirmClick, null);
                return;
            }

            if (NetLogicLogin.Instance.usenet == 1)
            {
                // The listener is added before the request is sent, so the reply is heard;
                // onEventEnterFuben removes it once a matching map id comes back.
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
                lastSendMapID = mapDesc.iD;
                NetLogicGame.Instance.sendEnterFuben((ushort)mapDesc.iD);
            }
            else
            {
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
                CoreEntry.CoreInit();
                CoreEntry.enterFight();
                CoreEntry.PanelNameBeforeEnterGame = "PanelChooseStage";
                LoadingWindowImpl.LoadScene(mapDesc.sceneName);
            }
        }

        /// <summary>
        /// Confirm callback from the low fight-power dialog, where val is the map id passed to
        /// SetFightDialog. It takes the same network or offline path as onBtnFight without
        /// rechecking the earlier gates.
        /// </summary>
        private void OnTipsConfirmClick(int val)
        {
            int mapID = val;
            MapDesc mapDesc = CsvLoader.GetRecordMapDesc(mapID);

            //注册消息
            if (NetLogicLogin.Instance.usenet == 1)
            {
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
                lastSendMapID = mapID;
                NetLogicGame.Instance.sendEnterFuben((ushort)mapID);
            }
            else
            {
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);

                CoreEntry.CoreInit();
                CoreEntry.enterFight();

                CoreEntry.PanelNameBeforeEnterGame = "PanelChooseStage";

                LoadingWindowImpl.LoadScene(mapDesc.sceneName);
            }
        }

        /// <summary>
        /// Same entry path, but the map id is parsed from the clicked object's name, which must be
        /// an integer or int.Parse throws.
        /// </summary>
        private void OnConfirmClick(GameObject obj)
        {
            int mapID = int.Parse(obj.name);
            MapDesc mapDesc = CsvLoader.GetRecordMapDesc(mapID);

            //注册消息
            if (NetLogicLogin.Instance.usenet == 1)
            {
                CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);
                lastSendMapID = mapID;
                NetLogicGame.Instance.sendEnterFuben((ushort)mapID);
            }
            else
            {
                CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);

                CoreEntry.CoreInit();
                CoreEntry.enterFight();

                CoreEntry.PanelNameBeforeEnterGame = "PanelChooseStage";

                LoadingWindowImpl.LoadScene(mapDesc.sceneName);

            }
        }

        /// <summary>
        /// Handles the enter-scene reply. A reply whose map id differs from the selected map is
        /// logged and ignored, and the listener stays registered. On a match it unregisters and
        /// starts the fight. It returns to PanelMainUI when the achievement manager returns 1 for
        /// that map and to PanelChooseStage otherwise, then loads the selected map's scene.
        /// </summary>
        public void onEventEnterFuben(GameEvent ge, EventParameter paramter)
        {
            MapDesc mapDesc = m_PanelChooseStage.CurSelMapDesc;

            MsgData_sEnterScene poBuff = paramter.msgParameter as MsgData_sEnterScene;

            if (mapDesc.iD != poBuff.mapid)
            {
                LogMgr.UnityError("服务器返回的mapID 与要进入到mapID 不一致:  map.iD:" + mapDesc.iD + "map.sceneName:" + m_PanelChooseStage.CurSelMapDesc.sceneName + "   server mapid:" + poBuff.mapid);
                return;
            }

            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEventEnterFuben);

            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);

            CoreEntry.CoreInit();
            CoreEntry.enterFight();

            if (AchieveMgr.Instance.GetMainTaskGotoMainUI(poBuff.mapid) == 1)
            {
                CoreEntry.PanelNameBeforeEnterGame = "PanelMainUI";
            }
            else
            {
                CoreEntry.PanelNameBeforeEnterGame = "PanelChooseStage";
            }       

            LoadingWindowImpl.LoadScene(m_PanelChooseStage.CurSelMapDesc.sceneName);

        }



        #region  重置挑战次数

        /// <summary>
        /// Reset prompt. Nothing happens without a pass record or when no challenges have been
        /// used. The price comes from the BuyTili row for the next reset, so after 2 resets it
        /// reads row 3. Confirming calls onBtnAddTimesOK.
        /// </summary>
        public void onBtnAddTimes()
        {

            LogMgr.UnityLog("购买扫荡次数");
            PassData pass = FbPassMgr.Instance.GetPassData(m_PanelChooseStage.CurSelMapDesc.iD);

            if (pass == null)
            {
                return;
            }

            if (pass.times == 0)
            {
                return;
            }
            Configs.BuyTili buyTili = Configs.CsvLoader.GetRecordBuyTili(pass.resettimes + 1);
            string message = string.Format("是否花费{0}元宝重置挑战次数?", buyTili.resetElleFuben_yuanbao);
            TipsDialog.SetTipsText(message, "确定", "取消", onBtnAddTimesOK, null);
        }


        /// <summary>
        /// Confirmed reset. The VIP row's param1_4 serves as the reset allowance, so an allowance
        /// of 3 with 3 resets done gives 0 and a tip. If the balance covers the price, it logs the
        /// spend with the expected remaining balance and sends the request. Local counts change
        /// only when OnFubenResetTimes receives the reply.
        /// </summary>
        public void onBtnAddTimesOK()
        {

            LogMgr.UnityLog("onBtnBuy  购买");
            PassData pass = FbPassMgr.Instance.GetPassData(m_PanelChooseStage.CurSelMapDesc.iD);
            int times = pass.resettimes;
            Configs.VIPEffect vipEffect = Configs.CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);

            int canbuyTimes = vipEffect.param1_4 - times;

            if (canbuyTimes <= 0)
            {
                Tips.SetTipsText("次数不足，提升VIP等级可以增加购买次数!", "OnBtnAddHuoLi");
                return;
            }
            Configs.BuyTili buyTili = Configs.CsvLoader.GetRecordBuyTili(pass.resettimes + 1);
            if (MainRole.Instance.yuanbao < buyTili.resetElleFuben_yuanbao)
            {
                TipsDialog.SetTipsText("元宝数量不够，去储值吗?", GoRecharge, null);
                return;
            }
            DataAnalyser.instance.Coin_Use("关卡重置购买次数", DataEvent.DE_YUANBAO, buyTili.resetElleFuben_yuanbao, MainRole.Instance.yuanbao - buyTili.resetElleFuben_yuanbao);
            NetLogicGame.Instance.sendResetFubenTimes(m_PanelChooseStage.CurSelMapDesc.iD);

        }

        public void GoRecharge()
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
        }

        /// <summary>
        /// Only a result of 0 is applied. The pass manager updates its record before initData
        /// redraws, so the new counts show up.
        /// </summary>
        void OnFubenResetTimes(GameEvent ge, EventParameter parameter)
        {
            MsgData_sResetFubenTimes msg = parameter.msgParameter as MsgData_sResetFubenTimes;
            if (msg.result != 0)
            {
                return;
            }

            FbPassMgr.Instance.OnFubenResetTimes(ge, parameter);
            initData();



        }



        #endregion





        #region 布阵

        /// <summary>
        /// The three team buttons show the heads of teams 1, 2 and 3, and each makes its team
        /// current.
        /// </summary>
        public void onBtnTeam1()
        {
            LogMgr.UnityLog("onBtnTeam1  ");
            loadTeamHeadList(1);

        }

        public void onBtnTeam2()
        {
            LogMgr.UnityLog("onBtnTeam2  ");
            loadTeamHeadList(2);

        }
        public void onBtnTeam3()
        {
            LogMgr.UnityLog("onBtnTeam3  ");
            loadTeamHeadList(3);

        }

        //调整队伍页面
        public void onBtnChangeTeam()
        {

            // Both the OK and return buttons on the adjust panel reload team 1. Assigning onClick
            // replaces any handler those buttons already had.
            CommonTeamAjustUI mPanel = MainPanelMgr.Instance.ShowDialog("CommonTeamAjustUI", true, 0) as CommonTeamAjustUI;
            mPanel.PrePanelName = "BattlefieldReady";
            UIEventListener.Get(mPanel.m_ButtonOK.gameObject).onClick = OnAjustPanelClose;
            UIEventListener.Get(mPanel.m_ButtonReturn.gameObject).onClick = OnAjustPanelClose;
        }

        public void OnAjustPanelClose(GameObject go)
        {
           
            loadTeamHeadList(1);
        }

        public void onBtnClose()
        {
            LogMgr.UnityLog("onBtnClose  ");
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Makes teamID current and rebuilds its heads. The old heads are destroyed, then each
        /// non-null card is placed left to right, 90 units apart from x 47.5; for example, the
        /// third shown card sits at 2 * 90 + 47.5 = 227.5. Null slots leave no gap. Depth rises by
        /// 4 per head, starting 10 above the parent's depth.
        /// </summary>
        void loadTeamHeadList(int teamID)
        {
            BaseAttr[] allCard = CardMgr.Instance.TeamDict[teamID];
            CardMgr.Instance.ChangeCurTeam(teamID);
            GameObject goChild = CoreEntry.gResLoader.Load(cardPrefabPath, typeof(GameObject)) as GameObject;
            // Only the y of this scaled size is kept, because x is replaced by a fixed 90-unit
            // step.
            Vector2 boxColliderSize = (Vector2)goChild.GetComponent<BoxCollider>().size * m_heroHeadParent.transform.localScale.x;
            float offx = 47.5f;  
            float offy = 0;
            boxColliderSize.x = 90;
            for (int i = 0; i < mCardList.Count; i++)
            {
                UnityEngine.Object.Destroy(mCardList[i].gameObject);
            }
            mCardList.Clear();
            int index = 0;
            for (int i = 0; i < allCard.Length; i++)
            {
                BaseAttr card = allCard[i];
                if (card == null)
                    continue;
                GameObject res = CoreEntry.gResLoader.Load(cardPrefabPath, 0, string.Empty, true) as GameObject;
                GameObject go = NGUITools.AddChild(m_heroHeadParent.gameObject, res);
                NGUITools.AdjustDepth(go, index * 4 + m_heroHeadParent.depth + 10);
                go.transform.localScale = Vector3.one * 0.95f;
                CardCommonItem ci = go.GetComponent<CardCommonItem>();
                go.SetActive(true);
                mCardList.Add(ci);
                ci.lblExp.gameObject.SetActive(false);
                ci.CardAttr = card;
                go.transform.localPosition = new Vector3(index * boxColliderSize.x + offx, offy, 0);
                index++;

            }
        }



        void ClearAllChild(GameObject parent)
        {
            foreach (Transform child in parent.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }


        #endregion

        /// <summary>
        /// Replaces the drop icons. Icons start at half the prefab's collider width and step by
        /// that width minus 4, so width 80 gives 40, 116, 192. Position, depth and the count from
        /// itemcount all use the list index, so a null item leaves its slot empty. Pressing an icon
        /// shows its tooltip.
        /// </summary>
        void loadDropItemList(List<ItemDesc> itemList)
        {
            for (int i = 0; i < mDropItemList.Count; i++)
            {
                UnityEngine.Object.Destroy(mDropItemList[i].gameObject);
            }
            mDropItemList.Clear();

            GameObject goChild = CoreEntry.gResLoader.Load(itemPrefabPath, typeof(GameObject)) as GameObject;
            Vector2 boxColliderSize = (Vector2)goChild.GetComponent<BoxCollider>().size;
            float offx = boxColliderSize.x / 2;
            float offy = 0;
            boxColliderSize.x = boxColliderSize.x - 4;

            for (int i = 0; i < itemList.Count; i++)
            {
                int count = m_PanelChooseStage.CurSelMapDescNum.itemcount[i];
                ItemDesc item = itemList[i];
                if (item == null)
                    continue;
                GameObject go = NGUITools.AddChild(m_dropItemParent.gameObject, CoreEntry.gResLoader.Load(itemPrefabPath, 0, string.Empty, true) as GameObject);
                NGUITools.AdjustDepth(go, i * 4 + m_dropItemParent.depth + 10);

                UIEventListener.Get(go).onPress = OnItemPress;

                DropItemIcon cdi = go.GetComponent<DropItemIcon>();
                go.SetActive(true);
                mDropItemList.Add(cdi);

                cdi.ItemCount = count;
                cdi.ItemResID = item.itemID;
                go.transform.localPosition = new Vector3(i * boxColliderSize.x + offx, offy, 0);
            }

        }

        /// <summary>
        /// A press shows the item tooltip at the icon's world position and a release hides it, so
        /// the tooltip lasts only while the press is held.
        /// </summary>
        public void OnItemPress(GameObject obj, bool state)
        {
            if (state)
            {
                ItemTips mItemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true);
                Vector3 itemPos = new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z);
                DropItemIcon ci = obj.GetComponent<DropItemIcon>();
                mItemTips.SetDetail(itemPos, ci.ItemResID);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips");
            }
        }

    }
}
