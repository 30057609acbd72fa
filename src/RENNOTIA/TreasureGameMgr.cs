/*
 * Runs a treasure-digging dungeon in standalone mode. StartGame clears the tallies and loads the
 * treasure config for MapId. OnSceneLoaded starts a one-second countdown from the config's
 * timeLimit. Each mechanics actor gets a config buff on init, plus a CountDownComponent that kills
 * it after its beTime. When such an actor dies, its creature ID is tallied, the UI is told and
 * money drops. Finish runs when the counter reaches zero or all monsters die: it reports
 * completion, sends the tallies as an award request and waits up to 15 seconds for the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    //挖宝
    public class TreasureGameMgr : StandaloneGameMgr
    {

        #region 默认倒计时
        /// <summary>
        /// Starting seconds used when no treasure config row exists.
        /// </summary>
        const int DefaultCounter = 100;
        #endregion
        #region 挖宝状态
        /// <summary>
        /// Makes the completion report and award request happen once per game; Clear resets it in
        /// StartGame.
        /// </summary>
        bool isFinished = false;
        #endregion

        #region 时间记录
        /// <summary>
        /// The running countdown, kept so Finish and EndGame can stop that same coroutine.
        /// </summary>
        System.Collections.IEnumerator coroutine;
        Configs.treasure conf = null;
        #endregion

        #region 挖到多少个对应怪物
        /// <summary>
        /// Maps a creature ID to how many of that ID died. Example: two deaths of ID 5 give {5: 2},
        /// which Finish sends as one award entry with count 2.
        /// </summary>
        Dictionary<int, int> Values = new Dictionary<int, int>();
        #endregion

        #region 剩余时间
        int Counter = DefaultCounter;
        #endregion

        public override Configs.MapDesc.FunctionSystemEnum FunctionSystem
        {
            get { return Configs.MapDesc.FunctionSystemEnum.TREASURE; }
        }

        //--------------------------------------------------UI------------------------------------------
        public override void HandleUIWhenStart()
        {
            base.HandleUIWhenStart();
            // Its counterpart, UnRegistStaticEvent, is called when the award reply arrives.
            TreasureUIMgr.Instance.RegistStaticEvent();
        }
        //-----------------------------------玩家-----------------------------------------

        public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            return base.OnLoadPlayer(teamMgr, playerPoints, out obj, out outActorBase);
        }

        public override string PanelNameBeforeEnterGame
        {
            get
            {
                return base.PanelNameBeforeEnterGame;
            }
        }

        public override void OnPlayerDeath(ActorBase actorBase)
        {
            
            // Only mechanics actors, the treasure boxes, are tallied and drop money.
            if(actorBase != null && actorBase.m_actorType == ActorType.AT_MECHANICS)
            {
                //统计挖到的怪物
                if (actorBase.actorCreatureInfo != null)
                {
                    int ID = actorBase.actorCreatureInfo.ID;
                    if (Values.ContainsKey(ID))
                    {
                        Values[ID]++;
                    }
                    else
                    {
                        Values.Add(ID, 1);
                    }
                    EventToUI.SetArg(UIEventArg.Arg1, ID);
                    // Arg2 is always 1, so the UI receives a single-step increment, not the
                    // running total in Values.
                    EventToUI.SetArg(UIEventArg.Arg2, 1);
                    EventToUI.SendEvent("EU_TREASURE_INFO");
                }

                int value = actorBase.actorCreatureInfo.nvalue;
                // The drop amount is taken from the creature's nvalue.
                ModuleServer.MS.GDropMgr.DropMoney(actorBase.transform.position, value);
                //清除计时
                CountDownComponent countDownComponent = actorBase.GetComponent<CountDownComponent>();
                if (countDownComponent != null)
                {
                    countDownComponent.ClearTimer();
                    GameObject.Destroy(countDownComponent);
                }
            }
        }
        public override void OnAllMonsterDeath()
        {
            Finish();
        }

        //宝藏挖完
        void Finish()
        {
            // The countdown is stopped before the isFinished check, so a repeated call still
            // leaves no timer running.
            if(coroutine != null)
            {
                CoreEntry.Helper.StopCoroutine(coroutine);
                coroutine = null;
            }

            if (isFinished)
                return;
            isFinished = true;
            NetLogicGame.Instance.sendCompleteFubenTarget(MapId, 0, (int)CfgTargetType.TreasureHunting);
            CoreEntry.gGameMgr.SendFunbenFinsh();
            List<MsgData_BaoXiangAwardInfo> list = new List<MsgData_BaoXiangAwardInfo>();
            // Builds one award entry per distinct creature ID; the entry count is sent as a byte
            // next to the list.
            foreach(var item in Values)
            {
                MsgData_BaoXiangAwardInfo msg = new MsgData_BaoXiangAwardInfo();
                if(msg != null)
                {
                    msg.id = (uint)item.Key;
                    msg.ncnt = (uint)item.Value;
                }
                list.Add(msg);
            }
            NetLogicGame.Instance.sendReqGetBaoXiangAward(list, (byte)list.Count);
            // The reply listener is added only after the request is sent, and the 15-second
            // timeout covers a reply that never comes.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_TREASURE_FINISH,GE_MSG_GET_TREASURE_FINISH);

            //增加超时等待
            StartFinishTimeOut(15f);
        }

        public override bool IsUsingDefaultJiesuanBehavior()
        {
            return false;
        }

        void GE_MSG_GET_TREASURE_FINISH(GameEvent ge, EventParameter parameter)
        {
            MsgData_sGetBaoXiangAward netMsg = parameter.msgParameter as MsgData_sGetBaoXiangAward;
            if (netMsg != null)
            {
                TreasureUIMgr.Instance.OnTreasureResult(netMsg);
            }

            // The listener is removed on the first reply, even when the message is not the
            // expected type.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_TREASURE_FINISH,GE_MSG_GET_TREASURE_FINISH);
            TreasureUIMgr.Instance.UnRegistStaticEvent();

            //收到结束通知之后停止超时等待
            StopFinishTimeOut();
        }
        //--------------------场景--------------------------

        public override void OnSceneLoaded()
        {
            // Resets to the default each scene load; conf is null here unless StartGame found a
            // row.
            Counter = DefaultCounter;
            if(conf != null)
            {
                Counter = conf.timeLimit;
            }

            coroutine = CountDown();
            CoreEntry.Helper.StartCoroutine(coroutine);

            // Sends the full count to the UI right away, since the first tick comes one second
            // later.
            EventToUI.SetArg(UIEventArg.Arg1, Counter);
            EventToUI.SendEvent("UI_TREASURE_TIME");

        }
        //--------------------计时-------------------------
        System.Collections.IEnumerator CountDown()
        {
            while(true)
            {
                yield return new WaitForSeconds(1f);
                --Counter;
                EventToUI.SetArg(UIEventArg.Arg1, Counter);
                EventToUI.SendEvent("UI_TREASURE_TIME");

                // Any call after the first returns early through isFinished, so staying at or
                // below zero sends nothing more.
                if (Counter <= 0)
                {
                    //广播战斗胜利
                    Finish();
                }
            }
        }
        public override void OnPostActorBaseInit(ActorBase actorBase)
        {
            //--------根据怪物的类型为其添加相应的buff--------------
            if (actorBase != null && actorBase.m_actorType == ActorType.AT_MECHANICS)
            {
                int tresure_index = 0;
                //根据宝箱id获得对应的怪物出生时候的buff
                if (actorBase.actorCreatureInfo != null)
                {
                    // Position of this box ID in conf.boxid; the same index selects both enterBuff
                    // and beTime.
                    tresure_index = GetTresureDataIndex(actorBase.actorCreatureInfo.ID);
                }
                else
                {
                    LogMgr.UnityError("没有找到宝箱ID");
                }

                //关闭Agent节点
                ActorAgent agent = actorBase.GetComponent<ActorAgent>();
                if (agent != null)
                    agent.enabled = false;

                if (actorBase.HealthFrame != null)
                    actorBase.HealthFrame.HideTopBlood();

                if(conf != null)
                actorBase.Addbuff(conf.enterBuff[tresure_index], actorBase, 0, true);


                //--------------添加倒计时脚本----------------
                CountDownComponent countDownComponent = actorBase.gameObject.GetComponent<CountDownComponent>();
                // Reuses an existing component and clears it first, so only the new timer runs.
                if (countDownComponent == null)
                {
                    countDownComponent = actorBase.gameObject.AddComponent<CountDownComponent>();
                }
                if (countDownComponent != null)
                {
                    countDownComponent.ClearTimer();

                    // Ten seconds is used when no config row exists.
                    float time = 10;
                    if(conf != null)
                        time = conf.beTime[tresure_index];

                    // When the timer fires on a box that is still alive, its HP is set to 0, its
                    // buffs are cleared and it is scheduled for recycling.
                    countDownComponent.InitTimer(time, actorBase, delegate(object obj, GameObject gameObj)
                    {
                        ActorBase actor = obj as ActorBase;
                        if (actor != null && !actor.IsDeath())
                        {
                            actor.curHp = 0;
                            actor.ClearBuff();
                            actor.SetToRecycleDelay();
                        }
                    });
                }
                
            }
        }
        //------------------------------------状态----------------------------------
        protected override void StartGame()
        {
            Clear();
            // conf has to be loaded here, before OnSceneLoaded and the actor init read timeLimit,
            // enterBuff and beTime.
            conf = Configs.CsvLoader.GetRecordtreasure(MapId);
        }

        public override void EndGame()
        {

            // Only the countdown is stopped here; the award listener and isFinished stay as they
            // are.
            if (coroutine != null)
            {
                CoreEntry.Helper.StopCoroutine(coroutine);
                coroutine = null;
            }
        }

        void Clear()
        {
            Values.Clear();
            isFinished = false;
        }
        protected override void Initialize()
        {

        }
        //--------------------其他-------------------------------
        int GetTresureDataIndex(int boxid)
        {
            // Returns the position of boxid in conf.boxid. An unknown ID falls back to 0 when the
            // list is non-empty, and -1 comes back only with no config or an empty list. Example:
            // for boxid [11, 12], 12 gives 1 and 99 gives 0.
            if(conf != null)
            {
                for(int i = 0; i < conf.boxid.Length; ++i)
                {
                    if(boxid == conf.boxid[i])
                        return i;
                }
                if (conf.boxid.Length > 0)
                    return 0;
            }
            return -1;
        }
        float GetHideTime(int boxid)
        {
            // The same lookup, returning the matching beTime; an unknown ID takes beTime[0], and
            // 10 seconds is used without config.
            if(conf != null)
            {
                for (int i = 0; i < conf.boxid.Length; ++i)
                {
                    if (boxid == conf.boxid[i])
                        return conf.beTime[i];
                }
                if (conf.beTime.Length > 0)
                    return conf.beTime[0];
            }
            return 10f;
        }
    }
}
