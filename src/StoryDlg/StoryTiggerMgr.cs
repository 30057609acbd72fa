/*
 * Turns configured story-trigger rows into dialogue playback. At startup it loads every
 * StoryTigger record, registers a file-read handler, and subscribes handlers to chapter, fight,
 * NPC, arrival, camera, guide and login events. Each handler looks up a matching row, either by
 * touch style and map id or by story id, and stores it in the shared mTigger. It then calls
 * TriggerStory, which opens the dialogue panel for that story. StoryStart and StoryEnd are
 * registered with StoryDlgManager and pause or resume play and fire follow-up events according to
 * mTigger's touch style. Completed guide ids live in mStoryIDList, which is filled once from the
 * server's record list.
 */
using System;
using System.Collections.Generic;
using Configs;
using UnityEngine;
using RENNOTIA;

namespace StoryDlg
{
    public class StoryTiggerMgr
    {
        /// <summary>
        /// Single shared instance, created and initialised the first time Instance is read.
        /// </summary>
        static StoryTiggerMgr s_Instance;
        /// <summary>
        /// Every StoryTigger config row, filled once in InitData in the table's key order; all
        /// lookups return the first match in this order, so an earlier row wins over a later
        /// duplicate.
        /// </summary>
        private List<Configs.StoryTigger> mData = new List<Configs.StoryTigger>();
        /// <summary>
        /// Row of the story most recently chosen by a handler. It is static, so StoryStart,
        /// StoryEnd and the camera-focus handler read whatever row the last handler set. Handlers
        /// overwrite it with their lookup result, which may be null; null makes StoryStart and
        /// StoryEnd skip their style-specific work.
        /// </summary>
        static Configs.StoryTigger mTigger = null;
        /// <summary>
        /// Ids of guides already completed; null until the server's record list arrives, and
        /// IsContainStoryID treats null as "nothing completed".
        /// </summary>
        private List<ushort> mStoryIDList = null;
        /// <summary>
        /// Set when the camera is sent to an NPC target and cleared by the camera-end event;
        /// StoryEnd checks it for NPC stories to bring the camera back to the player.
        /// </summary>
        public bool mBCamera = false;
        /// <summary>
        /// True between StoryStart and StoryEnd; NPC health and field events arriving while it is
        /// true are parked in mAiTrigger instead of handled.
        /// </summary>
        static bool sStoryStatus = false;
        /// <summary>
        /// Last NPC health or field event deferred while a story played; a newer one overwrites an
        /// older one, so at most one is kept, and only the FIGHTFRONT branch of StoryEnd re-fires
        /// it.
        /// </summary>
        static NpcBlood_NpcField mAiTrigger = null;
        /// <summary>
        /// File-read delegate, built once and reused on every later initDBCHandler call.
        /// </summary>
        static RENNOTIA.delegate_ReadFile ais;
        

        public static StoryTiggerMgr Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new StoryTiggerMgr();
                    // InitData runs before the instance is returned, so the first caller already
                    // gets a manager with all event subscriptions and the loaded rows.
                    s_Instance.InitData();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Reflects StoryStart and StoryEnd, the callbacks StoryDlgManager invokes.
        /// </summary>
        public static bool IsStory()
        {
            return sStoryStatus;
        }

        public List<ushort> GuideList
        {
            get
            {
                // Returns the live list, not a copy, and null before the server record list has
                // arrived.
                return mStoryIDList;
            }
        }

        /// <summary>
        /// Records a finished guide at most once: a duplicate id returns before logging, the
        /// network send and the analytics event.
        /// </summary>
        public void addGuide(ushort id)
        {
            if(IsContainStoryID(id))
            {
                return;
            }

            LogMgr.DebugLog("已引导  id: " + id);

            // Appended at the end, so the list stays sorted only if new ids are larger than those
            // already present.
            mStoryIDList.Add(id);

            NetLogicGame.Instance.sendFinishGuide(id);
            
            // Analytics payload with the actor id, the guide id and the server time formatted as
            // year-month-day hours:minutes:seconds.
            Dictionary<string,string> dic = new Dictionary<string,string>();
            dic["actorId"] = MainRole.Instance.actorid.ToString();
            dic["引导id"] = id.ToString();
            dic["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
            DataAnalyser.instance.OnEvent("玩家引导情况",dic);
        }

        /// <summary>
        /// Linear scan. The int argument is cast to ushort before comparing, so out-of-range values
        /// wrap: 65537 becomes 1 and matches a stored id 1.
        /// </summary>
        public bool IsContainStoryID(int storyid)
        {
            if(mStoryIDList == null)
            {
                return false;
            }

            return mStoryIDList.Exists(
                delegate(ushort id){
                    if (id == (ushort)storyid)
                        return true;
                    else
                        return false;
                });
        }

        /// <summary>
        /// Setting the list to null lets the next GE_MSG_GUIDE_RECORDLIST event load a fresh list,
        /// because that handler ignores the event while a list is present.
        /// </summary>
        public void ClearData()
        {
            mStoryIDList = null;
        }

        public void InitData()
        {
            // StoryDlgManager calls these two when a dialogue starts and ends; they drive
            // sStoryStatus and the per-style pause, resume and follow-up events.
            StoryDlgManager.StoryStartDelegate stratDelegate = StoryStart;
            StoryDlgManager.StoryEndDelegate endDelegate = StoryEnd;
            StoryDlgManager.Instance.AddStoryEndListener(endDelegate);
            StoryDlgManager.Instance.AddStoryStartListener(stratDelegate);


            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUIDE_RECORDLIST, OnEventGuidRecordList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_Chapter, OnEventChapter);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_FightFront, OnEventFightFront);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_FightAfter, OnEventFightAfte);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_NpcBlood, OnEventNpcBlood);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_NpcField, OnEventNpcField);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_NpcArrivePos, OnEventNpcArrivePos);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Camera_Focus, OnEventCameraFocus);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_TASK_Camera_end, OnEventCameraEnd);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_TIGGER_Guide, OnEventGuide);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_LoginSelectRole, OnEventGuideLoginSelectRole);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_System, OnEventGuidSystem);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_System_fighting, OnEventGuidSystemFighting);

            // The read handler is registered before the StoryTigger table is read below.
            initDBCHandler();

            CsvTable tab = CsvMgr.Instance.getTable("StoryTigger");
            // Each key of the table's integer map is passed to GetRecordStoryTigger to build one
            // row; enumeration order becomes mData order.
            foreach (var tigger in tab.mIntMap.Keys)
            {
             mData.Add(Configs.CsvLoader.GetRecordStoryTigger(tigger));
            }
        }

        /// <summary>
        /// Accepts only the first record list; later ones are dropped until ClearData resets the
        /// list.
        /// </summary>
        public void OnEventGuidRecordList(GameEvent ge, EventParameter paramter)
        {
            if(mStoryIDList != null)
            {
                return;
            }
            MsgData_sGuideDataAck msg = paramter.msgParameter as MsgData_sGuideDataAck;
            // The message's own list is kept and sorted in place, so addGuide later appends to
            // that same list object.
            mStoryIDList = msg.gids;
            mStoryIDList.Sort();
            Instance.InitStoryDlg();

            // The list is stored before GuidMgr.EnterGame runs, so IsContainStoryID answers from
            // server data from that point on.
            GuidMgr.Instance.EnterGame();
        }

        public void OnEventChapter(GameEvent ge, EventParameter paramter)
        {
            int wavenum = 2;    //默认石2
            if(paramter != null)
            {
                wavenum = paramter.intParameter;
            }

            // For CHAPTER rows the wave number is matched against mMapID.
            Configs.StoryTigger tigger = GetStoryTigger(Configs.StoryTigger.MTouchStyleEnum.CHAPTER, wavenum);
            if (tigger != null)
            {
                TriggerStory(tigger.mStoryID, tigger);
            }
        }

        /// <summary>
        /// Either plays the map's pre-fight story or fires GE_TASK_Story_end at once. StoryEnd
        /// fires the same event when a FIGHTFRONT story finishes, so listeners get it on every
        /// path. A ONCE row is skipped when the current map is already passed.
        /// </summary>
        public void OnEventFightFront(GameEvent ge, EventParameter paramter)
        {
            int mapid = MainRole.Instance.mapid;
            Configs.StoryTigger tigger = GetStoryTigger(Configs.StoryTigger.MTouchStyleEnum.FIGHTFRONT, mapid);
            if (tigger != null)
            {
                if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(mapid))
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Story_end, null); //只需要处理这个事件
                    return;
                }
                TriggerStory(tigger.mStoryID, tigger);
            }
            else
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Story_end, null); //只需要处理这个事件
            }
        }

        /// <summary>
        /// Plays the after-fight story only when TaskMgr reports victory and a row exists.
        /// Otherwise, or for a ONCE row on a passed map, GE_STORY_TIGGER_FightAfter_CallBack fires
        /// immediately, the same event StoryEnd sends for FIGHTAFTER.
        /// </summary>
        public void OnEventFightAfte(GameEvent ge, EventParameter paramter)
        {
            int mapid = MainRole.Instance.mapid;
            Configs.StoryTigger tigger = GetStoryTigger(Configs.StoryTigger.MTouchStyleEnum.FIGHTAFTER, mapid);
            if (TaskMgr.Instance.GetTaskVectory() && tigger != null)
            {
                if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(mapid))
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_FightAfter_CallBack, null); //只需要处理这个事件
                    return;
                }
                TriggerStory(tigger.mStoryID, tigger);
            }
            else
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_FightAfter_CallBack, null); //只需要处理这个事件
            }
        }

        /// <summary>
        /// intParameter1 is the story id and intParameter2 a camera target id. A nonzero target on
        /// an unpassed map moves the camera first; the story then starts from OnEventCameraFocus
        /// using mTigger.
        /// </summary>
        public void OnEventNpcBlood(GameEvent ge, EventParameter paramter)
        {
            if(sStoryStatus)
            {
                // A new event overwrites an earlier deferred one; StoryEnd re-fires it with its
                // original parameters.
                mAiTrigger = new NpcBlood_NpcField();
                mAiTrigger.ge = ge;
                mAiTrigger.paramter = paramter;
                return;
            }

            // Clears any deferred event, since this one is now being handled directly.
            mAiTrigger = null;

            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = tigger;
            if (tigger != null)
            {
                if (paramter.intParameter2 != 0 && !RENNOTIA.FbPassMgr.Instance.IsPass(MainRole.Instance.mapid)) {
                    mTigger = tigger;
                    moveToTarget(paramter.intParameter2);
                }
                else {

                    // A ONCE row on a passed map returns silently, with no camera move and no
                    // follow-up event.
                    if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(MainRole.Instance.mapid))
                        return;
                    TriggerStory(tigger.mStoryID, tigger);
                }
            }
        }

        /// <summary>
        /// Same flow as OnEventNpcBlood, except that the no-camera path first calls OnBossEnter
        /// with intParameter2.
        /// </summary>
        public void OnEventNpcField(GameEvent ge, EventParameter paramter)
        {
            if (sStoryStatus)
            {
                mAiTrigger = new NpcBlood_NpcField();
                mAiTrigger.ge = ge;
                mAiTrigger.paramter = paramter;
                return;
            }

            mAiTrigger = null;

            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = tigger;
            if (tigger != null)
            {

                if (paramter.intParameter2 != 0 && !RENNOTIA.FbPassMgr.Instance.IsPass(MainRole.Instance.mapid))
                {
                    mTigger = tigger;
                    moveToTarget(paramter.intParameter2);
                }
                else
                {
                    // OnBossEnter runs before the repeat check, so it also runs when the story
                    // itself is skipped; here intParameter2 is zero or the map is passed.
                    CoreEntry.gCameraMgr.OnBossEnter(paramter.intParameter2);
                    if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(MainRole.Instance.mapid))
                        return;
                    TriggerStory(tigger.mStoryID, tigger);
                }
            }
        }

        /// <summary>
        /// Called after the camera reaches its target. For a ONCE row on a passed map it sends the
        /// camera back to the player instead of playing.
        /// </summary>
        public void CameraTriggerStory(Configs.StoryTigger tigger)
        {
            if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(MainRole.Instance.mapid)) {
                moveToPlayer();
                return;
            }

            TriggerStory(tigger.mStoryID, tigger);
        }

        /// <summary>
        /// Looks up the story by id and plays it unless it is a ONCE row on a passed map; no camera
        /// move is involved.
        /// </summary>
        public void OnEventNpcArrivePos(GameEvent ge, EventParameter paramter)
        {
            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = tigger;
            if (tigger != null)
            {
                if (tigger.mRepeat == (int)Configs.StoryTigger.MRepeatEnum.ONCE && FbPassMgr.Instance.IsPass(MainRole.Instance.mapid))
                    return;
                TriggerStory(tigger.mStoryID, tigger);
            }
        }

        /// <summary>
        /// Runs when the camera has focused its target. mTigger is only replaced by handlers, so it
        /// may hold a row set by an earlier handler; a null row just returns the camera to the
        /// player.
        /// </summary>
        public  void OnEventCameraFocus(GameEvent ge, EventParameter paramter)
        {
            if (mTigger != null )
            {
                CameraTriggerStory(mTigger);
            }
            else
            {
                moveToPlayer();
            }

        }

        public void OnEventCameraEnd(GameEvent ge, EventParameter paramter)
        {
            // After this, StoryEnd no longer moves the camera back for NPC stories.
            mBCamera = false;
        }

        /// <summary>
        /// No repeat or map-pass check: the story plays whenever a row with that id exists.
        /// </summary>
        public void OnEventGuide(GameEvent ge, EventParameter paramter)
        {
            Configs.StoryTigger storyTigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = storyTigger;
            if(storyTigger != null)
            {
                TriggerStory(storyTigger.mStoryID, storyTigger);
            }
        }

        public void OnEventGuideLoginSelectRole(GameEvent ge, EventParameter paramter)
        {
            // Story dialogues are initialised before the login story is looked up and triggered.
            InitStoryDlg();
            GlobalConfigure global = CsvMgr.GetGlobalConfig();
            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(global.LoginStoryID);
            mTigger = tigger;
            if (tigger != null)
            {
                // StoryEnd's LOGINGUIDE branch later fires GE_STORY_Guide_LoginSelectRole_finish;
                // the else branch fires it at once, so the login flow gets it either way.
                TriggerStory(global.LoginStoryID, tigger);
            }
            else
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_LoginSelectRole_finish, null);
            }
        }

        public void OnEventGuidSystem(GameEvent ge, EventParameter paramter)
        {
            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = tigger;
            if (tigger != null)
            {
                // The guide panel is hidden before the system-guide story is shown.
                MainPanelMgr.Instance.HideDialog("GuidPanel", true);
                TriggerStory(tigger.mStoryID, tigger);
            }
        }

        public void OnEventGuidSystemFighting(GameEvent ge, EventParameter paramter)
        {
            Configs.StoryTigger tigger = GetStoryTiggerByStoryID(paramter.intParameter1);
            mTigger = tigger;
            if (tigger != null)
            {
                TriggerStory(tigger.mStoryID, tigger);
            }
        }

        public  void moveToTarget(int resID) 
        {
            mBCamera = true;
            // The flag is set before the move, so StoryEnd knows the camera left the player.
            CoreEntry.gCameraMgr.moveToTarget(resID);
        }

        public  void moveToPlayer()
        {
            CoreEntry.gCameraMgr.moveToPlayer();
        }

        /// <summary>
        /// mMapID is compared with the NPC id. For NPCBLOOD rows the row matches only when its
        /// mNpcBlood is at least blood: a threshold of 50 matches blood 30 but not 60. Any other
        /// style matches on id and style alone.
        /// </summary>
        public Configs.StoryTigger GetStoryNpcTigger(Configs.StoryTigger.MTouchStyleEnum type, int npcid, float blood)
        {
            foreach(Configs.StoryTigger tigger in mData)
            {
                if(tigger.mMapID == npcid && tigger.mTouchStyle == (sbyte)type)
                {
                    if (tigger.mTouchStyle == (sbyte)Configs.StoryTigger.MTouchStyleEnum.NPCBLOOD)
                    {
                        if(tigger.mNpcBlood >= blood)
                            return tigger;
                    }
                    else
                    {
                        return tigger;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// First row whose map id and touch style both match, or null.
        /// </summary>
        public Configs.StoryTigger GetStoryTigger(Configs.StoryTigger.MTouchStyleEnum type, int mapid)
        {
            for(int k = 0; k < mData.Count; k++)
            {
                Configs.StoryTigger tigger = mData[k];
                if(tigger.mMapID == mapid && tigger.mTouchStyle == (sbyte)type)
                {
                    return tigger;
                }
            }

            return null; 
        }

        /// <summary>
        /// First row with the story id, or null; with duplicate ids the earlier row wins.
        /// </summary>
        public Configs.StoryTigger GetStoryTiggerByStoryID(int stroyid)
        {
            for (int k = 0; k < mData.Count; k++)
            {
                Configs.StoryTigger tigger = mData[k];
                if (stroyid == tigger.mStoryID)
                {
                    return tigger;
                }
            }

            return null;
        }

        private void initDBCHandler()
        {
            // Base folder is the Resources directory under Unity's data path.
            RENNOTIA.HomePath.CurHomePath = Application.dataPath + "/Resources";

            if (StoryTiggerMgr.ais == null)
            {
                // Loads the path as a TextAsset and returns its bytes. It returns null when the
                // asset is missing or loading throws, logging the exception message.
                StoryTiggerMgr.ais = delegate (string path)
                {
                    byte[] bytes = null;
                    try
                    {
                        TextAsset asset = CoreEntry.gResLoader.Load(path, typeof(TextAsset), 0f, string.Empty) as TextAsset;
                        if (asset == null)
                        {
                            return null;
                        }
                        bytes = asset.bytes;
                    }
                    catch (Exception ex)
                    {
                        RENNOTIA.LogMgr.UnityLog(ex.Message );
                        return null;
                    }
                    return bytes;
                };
            }
            // Registration runs on every call, even when the delegate already existed.
            RENNOTIA.FileReaderProxy.RegisterReadFileHandler(StoryTiggerMgr.ais);
        }

        public void InitStoryDlg()
        {
            StoryDlgManager.Instance.Init();
        }

        public void StoryStart()
        {
            // Set before the null check, so NPC events are deferred even when no row is recorded.
            sStoryStatus = true;
            if (mTigger == null)
            {
                return;
            }

            // The row's speech sound plays before the style-specific handling.
            CoreEntry.gAudioMgr.PlayUISound(mTigger.speechId, null);
            switch (mTigger.mTouchStyle)
            {
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.FIGHTFRONT:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.FIGHTAFTER:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.NPCBLOOD:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.NPCFIELD:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.GUID:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.REACH:
                    // Gameplay styles pause the game, end the current guide touch and stop the
                    // task timer; StoryEnd undoes this per style.
                    CoreEntry.gGameMgr.pauseGame();
                    GuidMgr.DoEndTouch();
                    RENNOTIA.TaskMgr.Instance.StopCalculateTime();
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.LOGINGUIDE:
                    GameObject login = null;
                    login = MainPanelMgr.Instance.GetPanel("StoryDlgLoginPanel").gameObject;
                    if (login == null)
                    {
                        LogMgr.UnityError("Query StoryDlgLoginPanel failed");
                    }
                    else
                    {
                        UISprite sprBackGround = login.GetComponent<UISprite>();
                        // Dims the login panel background to alpha 10/255, about 0.04; StoryEnd
                        // raises it to 178/255.
                        sprBackGround.color = new Color(1, 1, 1, 10f/255.0f);
                    }
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.SYSTEMGUIDEAFTER:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.SYSTEMGUIDEFRONT:
                    
                    break;
            }

            LogMgr.UnityLog("StoryStart");
        }

        public void StoryEnd(int storyId)
        {
            // Cleared first, so an NPC event re-fired below is handled at once instead of being
            // deferred again.
            sStoryStatus = false;
            if (mTigger == null)
            {
                return;
            }

            switch (mTigger.mTouchStyle)
            {
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.FIGHTFRONT:
                    CoreEntry.gGameMgr.resumeGame();
                    // FIGHTFRONT restarts the timer with explicit arguments (-1, null); the other
                    // styles use the parameterless overload.
                    RENNOTIA.TaskMgr.Instance.StartCalculateTime(-1, null);
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Story_end, null); //只需要处理这个事件
                    // Replays the NPC health or field event held back while the story played; it
                    // is replayed only here, after a FIGHTFRONT story.
                    if (mAiTrigger != null)
                    {
                        CoreEntry.gEventMgr.TriggerEvent(mAiTrigger.ge, mAiTrigger.paramter);
                        mAiTrigger = null;
                    }
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.FIGHTAFTER:
                    CoreEntry.gGameMgr.resumeGame();
                    RENNOTIA.TaskMgr.Instance.StartCalculateTime();
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_FightAfter_CallBack, null); //只需要处理这个事件
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.NPCBLOOD:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.NPCFIELD:
                    CoreEntry.gGameMgr.resumeGame();
                    RENNOTIA.TaskMgr.Instance.StartCalculateTime();
                    // Returns the camera only if it was moved to an NPC and no camera-end event
                    // cleared the flag.
                    if (mBCamera)
                    {
                        moveToPlayer();
                    }
                    
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.GUID:
                    RENNOTIA.TaskMgr.Instance.StartCalculateTime();
                    CoreEntry.gGameMgr.resumeGame();
                    EventParameter extraPara = new EventParameter();
                    // Carries the row's NPC id to GE_STORY_TIGGER_Guide_End listeners.
                    extraPara.intParameter1 = mTigger.mNPCID;
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_Guide_End, extraPara); //只需要处理这个事件
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.REACH:
                    RENNOTIA.TaskMgr.Instance.StartCalculateTime();
                    CoreEntry.gGameMgr.resumeGame();
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.LOGINGUIDE:
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_LoginSelectRole_finish, null); //只需要处理这个事件

                    GameObject login = null;
                    login = MainPanelMgr.Instance.GetPanel("StoryDlgLoginPanel").gameObject;
                    if (login == null)
                    {
                        LogMgr.UnityError("Query StoryDlgLoginPanel failed");
                    }
                    else
                    {
                        UISprite sprBackGround = login.GetComponent<UISprite>();
                        // Restores the login background alpha to 178/255, about 0.70.
                        sprBackGround.color = new Color(1, 1, 1, 178 / 255.0f);
                    }
                    break;
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.SYSTEMGUIDEAFTER:
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.SYSTEMGUIDEFRONT:
                    {
                        EventParameter paramter = new EventParameter();
                        // The touch style is sent along so listeners can tell the before-guide and
                        // after-guide cases apart.
                        paramter.intParameter = mTigger.mTouchStyle;
                        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_System_finish, paramter);
                        break;
                    }
                // StoryStart has no branch for this style, so the game was not paused and only the
                // finish event is needed.
                case (sbyte)Configs.StoryTigger.MTouchStyleEnum.SYSTEMFIGHTINGGUIDE:
                    {
                        EventParameter paramter = new EventParameter();
                        paramter.intParameter = mTigger.mTouchStyle;
                        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_System_fighting_finish, paramter);
                        break;
                    }
            }

            LogMgr.UnityLog("StoryEnd" + storyId);
        }

        public void TriggerStory(int storyId, Configs.StoryTigger tigger)
        {
            // Stored first so StoryStart and StoryEnd, triggered by the panel, act on this row.
            mTigger = tigger;
            StoryDlgInfo info = StoryDlgManager.Instance.GetStoryInfoByID(storyId);
            if (info != null)
            {
                // Normal stories use the small dialogue panel and Login stories use the login
                // panel; any other DlgType shows nothing.
                if (info.DlgType == StoryDlgPanel.StoryDlgType.Normal)
                {
                    GameObject dlg = null;
                    if (!RENNOTIA.CoreEntry.InFightScene)
                    {
                        dlg = MainPanelMgr.Instance.GetPanel("StoryDlgSmall").gameObject;
                    }
                    else
                    {
                        // In a fight scene the panel is loaded into the tooltip strata and then
                        // queried by name instead of taken from MainPanelMgr.
                        RENNOTIA.FrameManager.FM.LoadOldUIZoom("StoryDlgSmall/StoryDlgSmall", RENNOTIA.FRAMESTRATA_T.FS_TOOLTIP, true, false);
                        RENNOTIA.FrameManager.FM.QueryFrameWithName("StoryDlgSmall/StoryDlgSmall", out dlg);
                    }
                    if (dlg == null)
                    {
                        LogMgr.UnityError("Query StoryDlgSmall failed");
                    }
                    else
                    {
                        StoryDlgPanel panel = dlg.GetComponent<StoryDlgPanel>();
                        panel.OnTriggerStory(info);
                    }
                }
                else if (info.DlgType == StoryDlgPanel.StoryDlgType.Login)
                {
                    GameObject dlg = null;
                    if (!RENNOTIA.CoreEntry.InFightScene)
                    {
                        dlg = MainPanelMgr.Instance.GetPanel("StoryDlgLoginPanel").gameObject;
                    }
                    else
                    {
                        RENNOTIA.FrameManager.FM.LoadOldUIZoom("StoryDlgSmall/StoryDlgLoginPanel", RENNOTIA.FRAMESTRATA_T.FS_TOOLTIP, true, false);
                        RENNOTIA.FrameManager.FM.QueryFrameWithName("StoryDlgSmall/StoryDlgLoginPanel", out dlg);
                    }
                    if (dlg == null)
                    {
                        LogMgr.UnityError("Query StoryDlgLoginPanel failed");
                    }
                    else
                    {
                        StoryDlgPanel panel = dlg.GetComponent<StoryDlgPanel>();
                        panel.OnTriggerStory(info);
                    }
                }
            }
            else
            {
                LogMgr.UnityError("Wrong Story id = " + storyId);
            }
        }

        /// <summary>
        /// Finds the small dialogue panel the same way as TriggerStory, but in a fight scene only
        /// queries it without loading, so it acts on a panel loaded earlier.
        /// </summary>
        public void OnStopBtnClicked()
        {
            GameObject dlg = null;
            if (!RENNOTIA.CoreEntry.InFightScene)
            {
                dlg = MainPanelMgr.Instance.GetPanel("StoryDlgSmall").gameObject;
            }
            else
            {
                RENNOTIA.FrameManager.FM.QueryFrameWithName("StoryDlgSmall/StoryDlgSmall", out dlg);
            }
            if (dlg == null)
            {
                LogMgr.UnityError("Query StoryDlgSmall failed");
            }
            else
            {
                StoryDlgPanel panel = dlg.GetComponent<StoryDlgPanel>();
                panel.OnStopBtnClicked();
            }
        }
    }
}
