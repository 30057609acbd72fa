/*
 * Tracks the objectives of the dungeon map being played. On entry it loads up to three task
 * records from the map's configuration and keeps a progress list aligned with them by index.
 * Handlers bound to the global event manager update that progress from combat, escort, trap and
 * boss events, and each call of CalculateTime advances a tick counter shown as minutes and
 * seconds. Every result goes through sendTaskMsg, which refreshes the objective text; only for
 * index 0 does it report the three slot results to the server and end the map. Disconnect and
 * reconnect flags hold back exit cleanup and resend the result if the main task was reported while
 * offline.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Holds all task state for the current map; other code reaches it through the static Instance,
    /// whose first access also binds the event handlers.
    /// </summary>
    public class TaskMgr
    {
        /// <summary>
        /// 是否断性重连关卡
        /// </summary>
        private bool bOffLine = false;

        /// <summary>
        /// 主任务是否完成过
        /// </summary>
        private bool bMainTaskFinish = false;
        /// <summary>
        /// 是否所有的英雄死亡过 （塔防 拯救宝物使用）
        /// </summary>
        private bool bAllheroDeath = false;

        /// <summary>
        /// Index in mCurTasks of the KILLTIME task, or -1. EnterFuben assigns it only when such a
        /// task exists and ExitFuben resets it, so CalculateTime can check that task's timeout
        /// without searching.
        /// </summary>
        private int nCurTimeTaskID = -1;
        /// <summary>
        /// 完成时间
        /// </summary>
        private int mLimitSec;
        /// <summary>
        /// 无参数 无返回值
        /// </summary>
        public delegate void TimeLimitCallBack();
        /// <summary>
        /// Callback run when the tick counter equals mLimitSec; StopCalculateTime clears it to
        /// null.
        /// </summary>
        private TimeLimitCallBack mTimeCallbackFun;

        /// <summary>
        /// Index of the HEROHP task, or -1; OnEventBloodChange writes progress only through this
        /// index.
        /// </summary>
        private int nCurHeroHPID = -1;
        /// <summary>
        /// Tick counter advanced by CalculateTime. EnterFuben resets it to 0 but StartCalculateTime
        /// does not, and GameOver publishes it as the finish time.
        /// </summary>
        private int nCurCalTime=0;

        /// <summary>
        /// Runtime progress per task, aligned with mCurTasks: entry i holds the state of task i in
        /// its taskParamete1/taskParamete2 fields, and every handler indexes both lists with the
        /// same id.
        /// </summary>
        private List<task> mCurTasksProgress = new List<task>();
        /// <summary>
        /// Configured task records in slot order: main task, taskId1, taskId2. A record is appended
        /// only when found, so a missing one shifts later tasks down an index; index 0 is treated
        /// as the main task throughout.
        /// </summary>
        private List<task> mCurTasks = new List<task>();

        /// <summary>
        /// Set by EnterFuben and cleared by ExitFuben, so exit cleanup runs only once per entry.
        /// </summary>
        private bool bFubenExit = false;

        //是否重新连接且mainTask为true，弹出界面
         public void onNetReconnect(GameEvent ge, EventParameter paramter)
        {
            LogMgr.DebugLog("onNetReconnect bOffLine :" + bOffLine.ToString() + " bMainTaskFinish :" + bMainTaskFinish.ToString());
            // Resends the main result only when a disconnect happened, the player is still in a
            // fight scene and sendTaskMsg has reached the main-task report since the last map
            // entry.
            if (bOffLine && CoreEntry.InFightScene && bMainTaskFinish)
            {
                sendTaskMsg();
            }            
            // The flags are cleared after every reconnect whether or not anything was resent, so
            // the next disconnect starts from a clean state.
            bAllheroDeath = false;
            bMainTaskFinish = false;
            bOffLine = false;
        }

        public void onNetDisconnect(GameEvent ge, EventParameter paramter)
        {
            LogMgr.DebugLog("onNetDisconnect bOffLine :" + bOffLine.ToString() + " bMainTaskFinish :" + bMainTaskFinish.ToString());
            // While this flag is set ExitFuben skips its cleanup, so the task state survives until
            // the reconnect handler decides what to resend.
            bOffLine = true;            
        }   

        public void onEnterScene(GameEvent ge , EventParameter paramter )
        {
        }

        static TaskMgr s_instance;
        /// <summary>
        /// Creates the instance on first access and binds its event handlers. An instance built
        /// with the public constructor receives no events until RegisterMsg is called on it.
        /// </summary>
        public static TaskMgr Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TaskMgr();
                    s_instance.RegisterMsg();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Binds each task-related game event to one handler; the two network events at the end
        /// drive the offline flag.
        /// </summary>
        public void RegisterMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Initiaze, EnterFuben);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_unInitiaze, ExitFuben);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Story_end, Story_end);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_KILLBOSS, killBoss);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_KILLNUM, KillMonsterNum);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_KILLHERO, KillHero);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_MONSTERHP, MONSTERHP);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_HERONUM, heroNum);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_EXPLORATION, Exploration);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_ESCORT_END, Escort);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_CATCH_HERO, Catch);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_KILL_MONSTER, MonsterDeath);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_ALLMONSTER_DEATH, AllMonsterDeath);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_STOPTASKTIME, StopTaskTime);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_DAMAGED_BY_TRAP, DamageByTrap);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_BOSS_REACH_DEST, BossReachDest);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_MONSTER_NUM, MonsterNum);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_START, onNetDisconnect);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, onNetReconnect);            
        }

        public TaskMgr()
        {
           
        }

        #region Action

        public void OnEventBloodChange()
        {
            // Handles only the player blood-value UI event. Arg1 carries the blood ratio and Arg3
            // the actor, and summoned monsters are ignored.
            if (EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE") == 0)
            {
                if (nCurHeroHPID != -1)
                {
                    if (mCurTasks.Count > nCurHeroHPID)
                    {
                        ActorBase actor = (ActorBase)EventToUI.GetArg(UIEventArg.Arg3);
                        if (actor != null)
                        {
                            if (!actor.m_bSummonMonster)
                            {
                                float fBloodRate = (float)EventToUI.GetArg(UIEventArg.Arg1);
                                if (fBloodRate < 0)
                                {
                                    fBloodRate = 0;
                                }
                                if (fBloodRate > 1)
                                {
                                    fBloodRate = 1;
                                }
                                // The ratio is clamped to 0..1 and compared as a percentage with
                                // the task threshold. With a threshold of 30, a ratio of 0.25 (25)
                                // sets progress to 30, which GetFinishStatus reads as unfinished;
                                // a ratio of 0.5 sets it back to 0, which reads as finished.
                                if (fBloodRate * 100 < mCurTasks[nCurHeroHPID].taskParamete1)
                                {
                                    mCurTasksProgress[nCurHeroHPID].taskParamete1 = mCurTasks[nCurHeroHPID].taskParamete1;
                                }
                                else
                                {
                                    mCurTasksProgress[nCurHeroHPID].taskParamete1 = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the per-map flags and rebuilds both task lists. It has to run before any task
        /// handler, because the handlers index mCurTasksProgress by positions found in mCurTasks.
        /// </summary>
        public void EnterFuben(GameEvent ge, EventParameter paramter)
        {
            bAllheroDeath = false;
            bOffLine = false;
            bMainTaskFinish = false;
            nCurHeroHPID = -1;
            bFubenExit = true;
            LogMgr.UnityLog("init task");
            #region task
            mCurTasks.Clear();
            mCurTasksProgress.Clear();
            // Some PvP modes replace the player's map id with a fixed id before the map record is
            // read. The compete check comes last, so it overrides the siege-type ids.
            if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO)
                MainRole.Instance.mapid = 578;
            else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.LOL)
                MainRole.Instance.mapid = 579;
            else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.MW)
                MainRole.Instance.mapid = 808;

            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE)
                MainRole.Instance.mapid = 2;
            MapDesc inst = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
            if (inst != null)
            {
                task taskInst;
                // Tasks are appended in slot order, and only when a record exists.
                taskInst = CsvLoader.GetRecordtask(inst.mainTaskId);
                if (taskInst != null) mCurTasks.Add(taskInst);
                taskInst = CsvLoader.GetRecordtask(inst.taskId1);
                if (taskInst != null) mCurTasks.Add(taskInst);
                taskInst = CsvLoader.GetRecordtask(inst.taskId2);
                if (taskInst != null) mCurTasks.Add(taskInst);

                for (int i = 0; i < mCurTasks.Count; i++)
                {
                    // Progress starts at zero, except that MONSTERHP starts its second value at
                    // 100 and DEFEND and KILLALLMONSTERINTIME start their first value at 100. The
                    // finish checks and event handlers count from these starting values.
                    task newInst = new task();
                    newInst.taskParamete1 = newInst.taskParamete2 = 0;

                    if (mCurTasks[i].taskSectionId == (int)(task.TaskSectionIdEnum.MONSTERHP))
                    {
                        newInst.taskParamete2 = 100;
                    } //防守目标
                    else if (mCurTasks[i].taskSectionId == (int)(task.TaskSectionIdEnum.DEFEND))
                    {
                        newInst.taskParamete1 = 100;
                    }
                    else if (mCurTasks[i].taskSectionId == (int)(task.TaskSectionIdEnum.KILLALLMONSTERINTIME))
                    {
                        newInst.taskParamete1 = 100;
                    }

                    mCurTasksProgress.Add(newInst);
                }
            }

            int index = 0;
            // Unlike getTaskType, this scan keeps the last matching index if a type appears twice.
            for (index = 0; index < mCurTasks.Count; index++)
            {
                if (mCurTasks[index].taskSectionId == (int)(task.TaskSectionIdEnum.KILLTIME))
                {
                    nCurTimeTaskID = index;
                }else if (mCurTasks[index].taskSectionId == (int)(task.TaskSectionIdEnum.HEROHP))
                {
                    nCurHeroHPID = index;
                }
            }

            // Resets the tick counter, publishes the initial objective text and hides the timer
            // display with a 00:00 placeholder.
            nCurCalTime = 0;
            ShowTaskText();

            SettaskUIDefShow();
           
            #endregion
        }

        public void ExitFuben(GameEvent ge, EventParameter paramter)
        {
            // Skipped while offline and once it has already run. It resets the two type indexes
            // and hides the timer, but leaves the task lists in place so results can still be
            // read.
            if (!bOffLine && bFubenExit)
            {
                bAllheroDeath = false;
                nCurHeroHPID = nCurTimeTaskID = -1;
                bFubenExit = false;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_endCalculateTime, null);
            }
        }

        /// <summary>
        /// Hides the timer UI and clears the time limit and callback; the tick counter is left
        /// unchanged.
        /// </summary>
        public void StopCalculateTime()
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_endCalculateTime, null);
            setTimeLimit(0, null);
        }

        /// <summary>
        /// Stops any existing limit first so an old callback cannot fire, then installs the new
        /// one. With the defaults no callback is set.
        /// </summary>
        public void StartCalculateTime(int timeSec = -1, TimeLimitCallBack fun = null)
        {
            StopCalculateTime();
            setTimeLimit(timeSec, fun);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_startCalculateTime, null);
        }

        /// <summary>
        /// 开关计时器并且重置时间
        /// </summary>
        public void ResetTimeText()
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Reset_Time_Text, null);
        }

        public void Story_end(GameEvent ge, EventParameter paramter)
        {
            MapDesc inst = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
            // After a story sequence the task timer starts, except on MOBA maps and on maps of the
            // NANMAN function system.
            if (CoreEntry.IsMobaGamePlay() || inst.functionSystem == (int)MapDesc.FunctionSystemEnum.NANMAN)
            {
                return;
            }
            StartCalculateTime();
        }

        public void setTimeLimit(int sec, TimeLimitCallBack fun)
        {
            mLimitSec = sec;
            mTimeCallbackFun = fun;
        }

        /// <summary>
        /// Lets other code read or overwrite the tick counter; writing it shifts every equality
        /// check in CalculateTime.
        /// </summary>
        public int CurCalTime
        {
            get
            {
                return nCurCalTime;
            }
            set
            {
                nCurCalTime=value;
            }
        }
        /// <summary>
        /// 任务计时检测
        /// </summary>
        public void CalculateTime()
        {
            // No tick is counted while the story camera is active or when no tasks are loaded.
            if (StoryDlg.StoryTiggerMgr.Instance.mBCamera)
            {
                return;
            }
            if (mCurTasks.Count < 1)
            {
                return;
            }
            nCurCalTime++;
            int TimeValue = nCurCalTime;
            // For a PATROL or EFENDPERIOD main task the display counts down from taskParamete2,
            // and for KILLTIME from taskParamete1, clamped at 0; other types count up.
            if (mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.PATROL))
            {
                TimeValue = mCurTasks[0].taskParamete2 - nCurCalTime;
                TimeValue = Mathf.Max(0, TimeValue);
            }
            else if (mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.KILLTIME))
            {
                TimeValue = mCurTasks[0].taskParamete1 - nCurCalTime;
                TimeValue = Mathf.Max(0, TimeValue);
            }
            else if (mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.EFENDPERIOD))
            {
                TimeValue = mCurTasks[0].taskParamete2 - nCurCalTime;
                TimeValue = Mathf.Max(0, TimeValue);
            }
            // One is added before formatting. With a KILLTIME limit of 120 after 10 ticks, 120 -
            // 10 = 110 becomes 111, shown as 01:51 (quotient minutes, remainder seconds); at or
            // past the limit the clamp gives 0 and the display shows 00:01.
            TimeValue = 1 + TimeValue;
            int fm = TimeValue % 60;
            int fs = TimeValue / 60;
            string str = string.Format("{0:d2}", fs) + ":" + string.Format("{0:d2}", fm);
            EventParameter eventParameter = new EventParameter();
            eventParameter.objParameter = str;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_OnShowTime, eventParameter);
            if (mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.PATROL) || mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.EFENDPERIOD) || mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.KILLTIME) )
			{
			    // The warnings go out only when the adjusted value is exactly 30 or 10, so each
			    // fires once as a countdown passes that value.
			    if (TimeValue == 30 || TimeValue == 10)
			    {
			        EventParameter eventParameter1 = new EventParameter();
			        eventParameter1.intParameter = TimeValue;
			        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_OnTimeOverChange, eventParameter1);
			    }
			}
			// The callback fires only on exact equality with the limit.
			if (mTimeCallbackFun != null && nCurCalTime == mLimitSec)
            {
                mTimeCallbackFun();
            }
            // Dungeon maps also check timed failures. Reaching the KILLTIME limit reports failure
            // for that task, and the two timed kill tasks fail once the counter passes their
            // taskParamete2.
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUGEON)
            {
                if (nCurTimeTaskID != -1 && nCurCalTime == mCurTasks[nCurTimeTaskID].taskParamete1)
                {
                    sendTaskMsg(nCurTimeTaskID, 0);
                }
                TimerKILLSPECIFIEMONSTERINTIME();
                TimerKILLALLMONSTERINTIME();
            }
            MapDesc inst = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
            // On CONQUERTHEWORLD maps the main result is sent when the counter equals the win time
            // held by ConquerTaskMgr.
            if (inst.functionSystem == (int)(MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) && nCurCalTime == ConquerTaskMgr.Instance.WinTime)
            {
                sendTaskMsg();
            }
        }

        /// <summary>
        /// 计时击杀时间
        /// </summary>
        private void TimerKILLSPECIFIEMONSTERINTIME()
        {
            // Reports failure and stops timing once the counter is strictly greater than the
            // limit. With a limit of 60 the failure comes on tick 61, after the kill handler's
            // inclusive check has had its last chance at tick 60.
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.KILLSPECIFIEMONSTERINTIME;
            int taskId = getTaskType(type);
            if (taskId != -1 && nCurCalTime > mCurTasks[taskId].taskParamete2)
            {
                sendTaskMsg(taskId, 0);
                StopCalculateTime();
            }
        }
        /// <summary>
        /// 击杀全部怪物计时
        /// </summary>
        private void TimerKILLALLMONSTERINTIME()
        {
            // Same strict bound as the timed specific-kill check; AllMonsterDeath_KILLALLINTIME
            // covers the success side with an inclusive bound.
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.KILLALLMONSTERINTIME;
            int taskId = getTaskType(type);
            if (taskId != -1 && nCurCalTime > mCurTasks[taskId].taskParamete2)
            {
                sendTaskMsg(taskId, 0);
                StopCalculateTime();
            }
        }

        public void killBoss(GameEvent ge, EventParameter paramter)
        {
            // A boss kill first reports any DEFEND_KILLBOSS task, then sets KILLBOSS progress to
            // 100, which GetFinishStatus reads as finished. If KILLBOSS is the main task at index
            // 0, sendTaskMsg then ends the map.
            TaskKillBossDEFEND_KILLBOSS(ge, paramter);
            int taskId = getTaskType(task.TaskSectionIdEnum.KILLBOSS);
            if (taskId == -1) return;
            mCurTasksProgress[taskId].taskParamete1 = 100;
            sendTaskMsg(taskId);
        }

        private void TaskKillBossDEFEND_KILLBOSS(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.DEFEND_KILLBOSS);
            if (taskId != -1)
            {
                sendTaskMsg(taskId);
            }
        }

        public void KillMonsterNum(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.KILLNUM);
            if (taskId == -1) return;
            // Counts one kill per event. The report goes out only when the count equals the target
            // exactly, and any other count just refreshes the text; with a target of 5 the report
            // comes on the fifth kill.
            mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
            if (mCurTasksProgress[taskId].taskParamete1 == mCurTasks[taskId].taskParamete1)
            {
                sendTaskMsg(taskId);
            }
            else
            {
                ShowTaskText();
            }
        }

        public void KillHero(GameEvent ge, EventParameter paramter)
        {
            int heronum = 1;
            int taskId = getTaskType(task.TaskSectionIdEnum.KILLHERO);
            if (taskId == -1) return;
            // Progress is left unchanged here; the task is reported only when its configured
            // target is 1.
            if (mCurTasks[taskId].taskParamete1 == heronum)
            {
                sendTaskMsg(taskId);
            }
        }

        public void MONSTERHP(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null) return;
            // The event carries the monster id in intParameter1 and a health fraction in
            // floatParameter. Every MONSTERHP task for that monster stores it as a rounded
            // percentage, so 0.456 becomes 46.
            int pic = paramter.intParameter1;//怪物的pic id
            float per = paramter.floatParameter;//hp百分比

            for (int i = 0; i < mCurTasks.Count; i++)
            {
                task taskInst = mCurTasks[i];
                if (taskInst.taskSectionId == (int)(task.TaskSectionIdEnum.MONSTERHP))
                {
                    if (taskInst.taskParamete1 == pic)
                    {
                        mCurTasksProgress[i].taskParamete2 = Mathf.RoundToInt(per * 100);
                        ShowTaskText();
                    }
                }
            }
        }

        public void heroNum(GameEvent ge, EventParameter paramter)
        {
            // Does nothing when a FIGHT task is present.
            int taskId = getTaskType(task.TaskSectionIdEnum.FIGHT);
            if (taskId != -1) return;
            if (paramter != null)
            {
                // A non-null parameter means all heroes have died. The flag makes
                // GetTaskFinishStatus report success only on TREASURE and TASK_INHOUSE maps; on
                // other maps the result is sent unless the main task is a KILLBOSS that has
                // already finished.
                bAllheroDeath = true;//宝物战所有英雄死亡不触发胜利，当boss死亡触发胜利
                MapDesc inst = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
                if (inst != null && (inst.functionSystem == (int)MapDesc.FunctionSystemEnum.TREASURE || inst.functionSystem == (int)MapDesc.FunctionSystemEnum.TASK_INHOUSE))
                {
                }
                else
                {
                    taskId = getTaskType(task.TaskSectionIdEnum.KILLBOSS);
                    if (taskId == 0 && GetFinishStatus(0))
                    {
                        return;
                    }
                }
                sendTaskMsg();
            }
            else
            {
                // A null parameter counts one event toward HERONUM and reports failure when the
                // count reaches the target. This matches GetFinishStatus, which treats HERONUM as
                // finished only while the count stays below the target.
                taskId = getTaskType(task.TaskSectionIdEnum.HERONUM);
                if (taskId == -1) return;
                mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
                if (mCurTasks[taskId].taskParamete1 == mCurTasksProgress[taskId].taskParamete1)
                {
                    sendTaskMsg(taskId, 0);
                }
            }
        }

        /// <summary>
        /// Only refreshes the objective text.
        /// </summary>
        public void sendTaskMsgEnterFuben(int id = 0, int finish = 1)
        {
            ShowTaskText();
        }

        /// <summary>
        /// Always refreshes the objective text; only index 0 goes on to report results, so calls
        /// for secondary tasks just update the display.
        /// </summary>
        public void sendTaskMsg(int id = 0, int finish = 1)
        {
            ShowTaskText();
            if (id == 0)
            {
                // In a guide scene whose main task is unfinished, this switches to the guide map
                // instead of reporting or ending the map.
                if (CoreEntry.gGameMgr.GuidScence && !GetTaskFinishStatus(0))
                {
                    GuidMgr.EnterGuidMap();
                    return;
                }
                bMainTaskFinish = true;
                // Reports slots 2, 1 and 0 as 1 or 0. A slot with no task reads as finished,
                // because GetFinishStatus returns true for an index past the end; while
                // bAllheroDeath is set, all three slots get the same map-based answer.
                NetLogicGame.Instance.sendCompleteFubenTarget(MainRole.Instance.mapid, 2, Convert.ToInt32(GetTaskFinishStatus(2)));
                NetLogicGame.Instance.sendCompleteFubenTarget(MainRole.Instance.mapid, 1, Convert.ToInt32(GetTaskFinishStatus(1)));
                NetLogicGame.Instance.sendCompleteFubenTarget(MainRole.Instance.mapid, 0, Convert.ToInt32(GetTaskFinishStatus(0)));

                // 胜利努气
                if (mCurTasks!=null && mCurTasks.Count>0&& mCurTasks[0].taskSectionId == (int)(task.TaskSectionIdEnum.WINNING_RETURN))
                {
                    EventParameter eType = new EventParameter();
                    if (finish == 1)
                    {
                        eType.intParameter = mCurTasks[0].taskParamete1;
                    }
                    else
                    {
                        eType.intParameter = mCurTasks[0].taskParamete2;
                    }
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Camera_FIGHT, eType);
                }
                GameOver();
            }
        }

        private void GameOver()
        {
            

            // Logs the first description, then publishes the tick count as the finish time before
            // the map-over event, and finally clears the timer limit and callback.
            if (GetTaskDescs().Length > 0)
            {
                LogMgr.WarningLog(string.Format("task end mapid: {0} taskid : {1} taskdesc: {2} ", MainRole.Instance.mapid, 0, GetTaskDescs()[0]));
            }

            EventParameter eventParameter = new EventParameter();
            eventParameter.intParameter = nCurCalTime;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FBMAP_FINISH_TIME, eventParameter);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FBMAP_OVER, null);
            StopCalculateTime();
        }

        /// <summary>
        /// Hides the timer and passes 00:00 as the text shown while it is hidden.
        /// </summary>
        public void SettaskUIDefShow()
        {
            EventParameter eventParameter = new EventParameter();
            eventParameter.objParameter = "00:00";
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_OnHideTime, eventParameter);
        }

        /// <summary>
        /// Builds one description per task, replacing '*' with the configured target for KILLNUM
        /// and HERONUM; returns an empty array when no tasks are loaded.
        /// </summary>
        public string[] GetTaskDescs()
        {
            string[] desc = new string[mCurTasks.Count];
            for (int i = 0; i < mCurTasks.Count; i++)
            {
                string str = mCurTasks[i].describe;
                task.TaskSectionIdEnum type = (task.TaskSectionIdEnum)mCurTasks[i].taskSectionId;
                if (type == task.TaskSectionIdEnum.KILLNUM)
                {
                    str = str.Replace("*", mCurTasks[i].taskParamete1.ToString());
                }
                else if (type == task.TaskSectionIdEnum.HERONUM)
                {
                    str = str.Replace("*", mCurTasks[i].taskParamete1.ToString());
                }
                desc[i] = str;
            }
            return desc;
        }

        /// <summary>
        /// Returns taskParamete1 of the first DEFEND, DEFEND_KILLBOSS or ESCORT task, the same id
        /// the monster-death handlers compare with the dying monster, or -1 when there is none.
        /// </summary>
        public int GetNpcID()
        {
            for (int i = 0; i < mCurTasks.Count; i++)
            {
                task.TaskSectionIdEnum type = (task.TaskSectionIdEnum)mCurTasks[i].taskSectionId;
                if (type == task.TaskSectionIdEnum.DEFEND
                    || type == task.TaskSectionIdEnum.DEFEND_KILLBOSS
                    || type == task.TaskSectionIdEnum.ESCORT)
                {
                    return mCurTasks[i].taskParamete1;
                }

            }
            return -1;
        }
        /// <summary>
        /// Builds descriptions the same way as GetTaskDescs but for any map id, without touching
        /// instance state. It returns null rather than an empty array when the map or all of its
        /// task records are missing.
        /// </summary>
        public static string[] GetTaskDescsByMapid(int mapid)
        {
            List<task> mCurTasks = new List<task>();
            MapDesc inst = CsvLoader.GetRecordMapDesc(mapid);
            task taskInst;
            if (inst != null)
            {
                taskInst = CsvLoader.GetRecordtask(inst.mainTaskId);
                if (taskInst != null) mCurTasks.Add(taskInst);
                taskInst = CsvLoader.GetRecordtask(inst.taskId1);
                if (taskInst != null) mCurTasks.Add(taskInst);
                taskInst = CsvLoader.GetRecordtask(inst.taskId2);
                if (taskInst != null) mCurTasks.Add(taskInst);
            }

            if (mCurTasks.Count == 0) return null;
            string[] desc = new string[mCurTasks.Count];
            for (int i = 0; i < mCurTasks.Count; i++)
            {
                string str = mCurTasks[i].describe;
                task.TaskSectionIdEnum type = (task.TaskSectionIdEnum)mCurTasks[i].taskSectionId;
                if (type == task.TaskSectionIdEnum.KILLNUM)
                {
                    str = str.Replace("*", mCurTasks[i].taskParamete1.ToString());
                }
                else if (type == task.TaskSectionIdEnum.HERONUM)
                {
                    str = str.Replace("*", mCurTasks[i].taskParamete1.ToString());
                }
                desc[i] = str;
            }
            return desc;
        }


        /// <summary>
        /// 任意id找到对应任务是否完成状态（主任务特殊处理）
        /// </summary>
        /// TAB.maps[mapid]["taskId1"]
        /// <returns></returns>
        private bool GetTaskFinishStatus(int id)
        {

            // Once all heroes have died, the per-type checks are bypassed: every index reads
            // finished on TREASURE and TASK_INHOUSE maps and unfinished elsewhere, including when
            // the map record is missing.
            if (bAllheroDeath)
            {
                MapDesc inst = CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);
                if (inst != null && (inst.functionSystem == (int)MapDesc.FunctionSystemEnum.TREASURE || inst.functionSystem == (int)MapDesc.FunctionSystemEnum.TASK_INHOUSE))
                {
                    return true;
                }
                return false;
            }
            bool status = GetFinishStatus(id);
            return status;
        }

        /// <summary>
        /// 任意id找到对应任务是否完成状态
        /// </summary>
        /// TAB.maps[mapid]["taskId1"]
        /// <returns></returns>
        public bool GetFinishStatus(int id)
        {
            // An id past the end of the list reads as finished, so maps with fewer than three
            // tasks report their missing slots as done.
            if (mCurTasks.Count <= id)
            {
                LogMgr.DebugLog(string.Format("GetTaskFinishStatus 没有找到任务配置id： id {0}", id));
                return true;
            }
            bool bfinish = false;
            int itype = id;
            task.TaskSectionIdEnum type = (task.TaskSectionIdEnum)mCurTasks[itype].taskSectionId;
            //胜利条件为击杀BOSS
            if (type == task.TaskSectionIdEnum.KILLBOSS)
            {
                // KILLBOSS, ESCORT and KILLALL all use 100 in progress as their completion marker,
                // set by their event handlers.
                if (mCurTasksProgress[itype].taskParamete1 == 100)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLNUM)
            {
                if (mCurTasksProgress[itype].taskParamete1 >= mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.DEFEND)
            {
                // DEFEND progress starts at 100 and grows with each matching death, so the task
                // reads finished only while it stays below taskParamete2.
                if (mCurTasksProgress[itype].taskParamete1 < mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.DEFEND_KILLBOSS)
            {
                if (mCurTasksProgress[itype].taskParamete1 < mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.HERONUM)
            {
                if (mCurTasksProgress[itype].taskParamete1 < mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.HEROHP)
            {
                // HEROHP is checked again against every team member, counting shield as health.
                // With MaxHP 1000, curHp 300 and secondHP 100 the rate is 40, so a threshold of 50
                // sets progress to 50 and the task reads unfinished; this check never sets
                // progress back to 0.
                if (CoreEntry.gTeamMgr != null)
                {
                    for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
                    {
                        if (CoreEntry.gTeamMgr.playerList[i] == null)
                            continue;
                        ActorBase actor = CoreEntry.gTeamMgr.playerList[i].GetComponent<ActorBase>();

                        if (actor != null)//剩余英雄的血量要加上护盾值
                        {
                            float fBloodRate = (actor.curHp + actor.secondHP) / (float)actor.CardAttr.MaxHP;
                            if (Mathf.FloorToInt(fBloodRate * 100) < mCurTasks[itype].taskParamete1)
                            {
                                mCurTasksProgress[itype].taskParamete1 = mCurTasks[itype].taskParamete1;
                            }
                        }
                    }
                }
                if (mCurTasksProgress[itype].taskParamete1 == 0)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLTIME)
            {
                // KILLTIME reads finished while the counter is still below the limit.
                if (nCurCalTime < mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLSPECIFIEMONSTER)
            {
                if (mCurTasksProgress[id].taskParamete1 >= mCurTasks[id].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.ESCORT)
            {
                if (mCurTasksProgress[itype].taskParamete1 == 100)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLSPECIFIEMONSTERINTIME)
            {
                // Needs the kill marker and a counter no greater than the limit, the same
                // inclusive bound the kill handler uses.
                if (mCurTasksProgress[itype].taskParamete1 == mCurTasks[itype].taskParamete1 && nCurCalTime <= mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLALLMONSTERINTIME)
            {
                if (mCurTasksProgress[itype].taskParamete1 == 100 && nCurCalTime <= mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.KILLALL)
            {
                if (mCurTasksProgress[itype].taskParamete1 == 100)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.FIGHT)
            {
                if (mCurTasksProgress[itype].taskParamete1 == mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.MONSTERHP)
            {
                // MONSTERHP compares the stored percentage with taskParamete2 using >=.
                if (mCurTasksProgress[itype].taskParamete2 >= mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.A)
            {
                // Types A and D read finished while progress is at or below taskParamete1, B while
                // progress is anything other than 100, and C while progress is below
                // taskParamete2.
                if (mCurTasksProgress[itype].taskParamete1 <= mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.B)
            {
                if (mCurTasksProgress[itype].taskParamete1 != 100)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.C)
            {
                if (mCurTasksProgress[itype].taskParamete1 < mCurTasks[itype].taskParamete2)
                {
                    bfinish = true;
                }
            }
            else if (type == task.TaskSectionIdEnum.D)
            {
                if (mCurTasksProgress[itype].taskParamete1 <= mCurTasks[itype].taskParamete1)
                {
                    bfinish = true;
                }
            }
            // Types with no case in this chain, such as PATROL, CATCH or WINNING_RETURN, always
            // read unfinished.
            return bfinish;
        }

        /// <summary>
        ///  判定胜利，传统主任务，同GetFinishStatus(0)。
        /// </summary>
        /// <returns></returns>
        public bool GetTaskVectory()
        {
            // Goes through GetTaskFinishStatus, so the all-heroes-dead override applies before the
            // per-type check.
            bool bOk = GetTaskFinishStatus(0);

            return bOk;
        }

        public void ShowTaskText()
        {
            // Rebuilds the whole objective text on every call. Each line gets a color tag chosen
            // by GetFinishStatus, a 1-based number and its description; KILLNUM shows
            // progress/target, such as 3/5. Because GetFinishStatus runs for every task,
            // refreshing the text also runs the HEROHP team scan.
            string str = string.Empty;
            for (int i = 0; i < mCurTasks.Count; i++)
            {
                bool bFinish = false;
                task.TaskSectionIdEnum type = (task.TaskSectionIdEnum)mCurTasks[i].taskSectionId;
                string desc = mCurTasks[i].describe;

                bFinish = GetFinishStatus(i);

                if (type == task.TaskSectionIdEnum.KILLNUM)
                {
                    desc = desc.Replace("*", mCurTasksProgress[i].taskParamete1.ToString() + "/" + mCurTasks[i].taskParamete1.ToString());
                }
                else if (type == task.TaskSectionIdEnum.HERONUM)
                {
                    desc = desc.Replace("*", mCurTasks[i].taskParamete1.ToString());
                }

                if (!bFinish)
                {
                    str = str + "[FFFFFF]";
                }
                else
                {
                    str = str + "[00FF00]";
                }

                str = str + (i + 1).ToString() + ". ";
                str = str + desc;
                if (i != mCurTasks.Count - 1)
                {
                    str += "\n";
                }
            }
            // Escaped \n sequences from the table become real newlines before the text goes to the
            // UI.
            str = str.Replace("\\n", "\n");
            EventParameter eventParameter = new EventParameter();
            eventParameter.objParameter = str;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_Task_OnSetTaskText, eventParameter);
        }

        public void Exploration(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.EXPLORATION);
            if (taskId == -1) return;
        }

        public void Escort(GameEvent ge, EventParameter paramter)
        {
            LogMgr.UnityLog("护送结束");
            int taskId = getTaskType(task.TaskSectionIdEnum.ESCORT);
            if (taskId == -1) return;
            // The 100 guard limits the report to the first escort-end event; 100 is also what
            // ESCORT's finish check requires.
            if (mCurTasksProgress[taskId].taskParamete1 != 100)
            {
                mCurTasksProgress[taskId].taskParamete1 = 100;
                sendTaskMsg(taskId);
            }
        }

        public void Catch(GameEvent ge, EventParameter paramter)
        {
            LogMgr.UnityLog("追击英雄");
            int taskId = getTaskType(task.TaskSectionIdEnum.CATCH);
            if (taskId == -1) return;
            // Reports without changing progress. GetFinishStatus has no CATCH case, so a CATCH
            // main task reports its slot as unfinished.
            sendTaskMsg(taskId);
        }

        public void MonsterDeath(GameEvent ge, EventParameter paramter)
        {
            // Passes one monster-death event to each per-type handler in turn. Each handler looks
            // up its own task and ignores the event when there is none, but every one reads
            // intParameter1 from the parameter, so it must not be null.
            TaskFIGHT(ge, paramter);
            TaskKILLSPECIFIEMONSTER(ge, paramter);
            TaskESCORT(ge, paramter);
            TaskDEFEND(ge, paramter);
            TaskDEFEND_KILLBOSS(ge, paramter);
            TaskKILLSPECIFIEMONSTERINTIME(ge, paramter);
            TaskB(ge, paramter);
            TaskC(ge, paramter);
        }

        private void TaskFIGHT(GameEvent ge, EventParameter paramter)
        {
            // The dying monster's id is compared with both configured ids. Matching taskParamete1
            // records success and reports; matching taskParamete2 records it in the second
            // progress value and reports failure.
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.FIGHT;
            int taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                if (taskPic == pic)
                {
                    mCurTasksProgress[taskId].taskParamete1 = taskPic;
                    sendTaskMsg(taskId);
                }
                taskPic = mCurTasks[taskId].taskParamete2;
                if (taskPic == pic)
                {
                    mCurTasksProgress[taskId].taskParamete2 = taskPic;
                    sendTaskMsg(taskId, 0);
                }
            }
        }

        private void TaskKILLSPECIFIEMONSTERINTIME(GameEvent ge, EventParameter paramter)
        {
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.KILLSPECIFIEMONSTERINTIME;
            int taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                if (taskPic == pic)
                {
                    // Killing the target sets progress to the value the finish check expects. The
                    // report goes out only within the inclusive time limit; past it, the timer
                    // path reports failure instead.
                    mCurTasksProgress[taskId].taskParamete1 = mCurTasks[taskId].taskParamete1;
                    if (nCurCalTime <= mCurTasks[taskId].taskParamete2)
                    {
                        sendTaskMsg(taskId);
                    }
                }
            }
        }

        private void TaskKILLSPECIFIEMONSTER(GameEvent ge, EventParameter paramter)
        {
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.KILLSPECIFIEMONSTER;
            int taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                if (taskPic == pic)
                {
                    // Counts kills of the monster in taskParamete1 toward the count in
                    // taskParamete2, and reports each time the count is at or above it.
                    mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
                    if (mCurTasksProgress[taskId].taskParamete1 >= mCurTasks[taskId].taskParamete2)
                    {
                        sendTaskMsg(taskId);
                    }
                }
            }
        }

        private void TaskESCORT(GameEvent ge, EventParameter paramter)
        {
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.ESCORT;
            int taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                // Death of the escorted id in taskParamete1 reports failure. Progress is left
                // unchanged, so ESCORT still reads unfinished.
                if (taskPic == pic)
                {
                    if (type == task.TaskSectionIdEnum.ESCORT)
                    {
                        sendTaskMsg(taskId, 0);
                    }
                }
            }
        }

        private void TaskDEFEND(GameEvent ge, EventParameter paramter)
        {
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type = task.TaskSectionIdEnum.DEFEND;
            int taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                if (taskPic == pic)
                {
                    // Starting from 100, each matching death adds one. With taskParamete2 of 103,
                    // the third matching death reaches 103, which ends the finished state and
                    // reports failure.
                    mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
                    if (mCurTasksProgress[taskId].taskParamete1 == mCurTasks[taskId].taskParamete2)
                    {
                        sendTaskMsg(taskId, 0);
                    }
                }
            }
        }

        private void TaskDEFEND_KILLBOSS(GameEvent ge, EventParameter paramter)
        {
            // Same counting as TaskDEFEND for DEFEND_KILLBOSS; killBoss reports this task
            // separately when a boss dies.
            int pic = paramter.intParameter1;
            int taskPic = 0;
            task.TaskSectionIdEnum type;
            int taskId = -1;
            type = task.TaskSectionIdEnum.DEFEND_KILLBOSS;
            taskId = getTaskType(type);
            if (taskId != -1)
            {
                taskPic = mCurTasks[taskId].taskParamete1;
                if (taskPic == pic)
                {
                    mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
                    if (mCurTasksProgress[taskId].taskParamete1 == mCurTasks[taskId].taskParamete2)
                    {
                        sendTaskMsg(taskId, 0);
                    }
                }
            }
        }

        public void AllMonsterDeath(GameEvent ge, EventParameter paramter)
        {
            // Clearing all monsters sets DEFEND progress to 0 and KILLALL progress to 100, both
            // read as finished. It also marks KILLALLMONSTERINTIME as done, reporting it only
            // within its time limit.
            AllMonsterDeath_DEFEND(ge, paramter);
            AllMonsterDeath_KILLALL(ge, paramter);
            AllMonsterDeath_KILLALLINTIME(ge, paramter);
        }

        public void StopTaskTime(GameEvent ge, EventParameter paramter)
        {
            // Stops the timer only on COMMON and CREAM maps.
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.COMMON || CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CREAM)
            {
                StopCalculateTime();
            }
        }

        public void DamageByTrap(GameEvent ge, EventParameter paramter)
        {
            int id = paramter.intParameter;
            int taskId = getTaskType(task.TaskSectionIdEnum.D);
            if (taskId == -1) return;
            // Each trap hit adds one to the progress and reports. With taskParamete1 of 2 the task
            // reads finished through the second hit and unfinished from the third.
            mCurTasksProgress[taskId].taskParamete1 = mCurTasksProgress[taskId].taskParamete1 + 1;
            sendTaskMsg(taskId);
        }

        public void TaskB(GameEvent ge, EventParameter paramter)
        {
            int itemId = paramter.intParameter1;
            int taskId = getTaskType(task.TaskSectionIdEnum.B);
            // A monster-death id matching taskParamete1 sets progress to 0, which this type's
            // check reads as finished.
            if (taskId != -1 && itemId == mCurTasks[taskId].taskParamete1)
            {
                mCurTasksProgress[taskId].taskParamete1 = 0;
                sendTaskMsg(taskId);
            }
        }

        public void TaskC(GameEvent ge, EventParameter paramter)
        {
            int itemId = paramter.intParameter1;
            int taskId = getTaskType(task.TaskSectionIdEnum.C);
            // Resets progress to 0 only when it is currently exactly 100.
            if (taskId != -1 && itemId == mCurTasks[taskId].taskParamete1 && mCurTasksProgress[taskId].taskParamete1 == 100)
            {
                mCurTasksProgress[taskId].taskParamete1 = 0;
            }
        }

        public void BossReachDest(GameEvent ge, EventParameter paramter)
        {
            // The parameter must carry the arriving ActorBase. A resource id matching type B sets
            // its progress to 100, which reads unfinished, and stops there.
            ActorBase actor = (ActorBase)paramter.objParameter;
            int taskId = getTaskType(task.TaskSectionIdEnum.B);
            int monsterId = actor.resid;
            if (taskId != -1 && monsterId == mCurTasks[taskId].taskParamete1)
            {
                mCurTasksProgress[taskId].taskParamete1 = 100;
                sendTaskMsg(taskId);
                return;
            }
            taskId = getTaskType(task.TaskSectionIdEnum.C);
            if (taskId != -1 && monsterId == mCurTasks[taskId].taskParamete1)
            {
                // Otherwise, for a type C match, progress becomes the boss's health as a floored
                // percentage, with exactly 100 replaced by 1010. With taskParamete2 of 50, a boss
                // arriving at 45% reads finished and one at 60% does not.
                float per = 100 * actor.curHp / actor.maxHp * 1.0f;
                mCurTasksProgress[taskId].taskParamete1 = Mathf.FloorToInt(per);
                if (mCurTasksProgress[taskId].taskParamete1 == 100)
                {
                    mCurTasksProgress[taskId].taskParamete1 = 1010;
                }
                sendTaskMsg(taskId);
                return;
            }
        }

        public void MonsterNum(GameEvent ge, EventParameter paramter)
        {
            int num = paramter.intParameter;
            int taskId = getTaskType(task.TaskSectionIdEnum.A);
            if (taskId == -1) return;
            // Keeps the highest count seen. With taskParamete1 of 10, counts of 8, 12 and then 5
            // leave progress at 12, so the task reads unfinished from the second event on.
            mCurTasksProgress[taskId].taskParamete1 = Mathf.Max(num, mCurTasksProgress[taskId].taskParamete1);
            sendTaskMsg(taskId);
        }

        private void AllMonsterDeath_DEFEND(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.DEFEND);
            if (taskId != -1)
            {
                mCurTasksProgress[taskId].taskParamete1 = 0;
                sendTaskMsg(taskId);
            }
        }

        private void AllMonsterDeath_KILLALL(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.KILLALL);
            if (taskId != -1)
            {
                mCurTasksProgress[taskId].taskParamete1 = 100;
                sendTaskMsg(taskId);
            }
        }

        private void AllMonsterDeath_KILLALLINTIME(GameEvent ge, EventParameter paramter)
        {
            int taskId = getTaskType(task.TaskSectionIdEnum.KILLALLMONSTERINTIME);
            if (taskId != -1)
            {
                mCurTasksProgress[taskId].taskParamete1 = 100;
                // Progress is set before the time check, so a late clear still leaves the 100
                // marker, but GetFinishStatus rejects it because of the counter.
                if (nCurCalTime <= mCurTasks[taskId].taskParamete2)
                {   
                    sendTaskMsg(taskId);
                }
            }
        }
		
        //获取当前mainTask的类型        
        public int getTaskType(task.TaskSectionIdEnum tl)
        {
            // Returns the index of the first task with the given section type, or -1. Index 0
            // holds the main task, so when a handler passes 0 to sendTaskMsg the result is
            // reported and the map ends.
            int taskType = -1;            
            for (int i=0;i<mCurTasks.Count;i++)
            {
                task taskInst = mCurTasks[i];
                if (taskInst.taskSectionId == (int)tl)
                {
                    taskType = i;
                    break;
                }
            }            
            return taskType;
        }

        #endregion
    }
}
