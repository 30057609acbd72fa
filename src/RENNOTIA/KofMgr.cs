/*
 * Runs one real-time arena match on the client as a lazily created singleton driven by game and
 * network events bound in RegisterNetMsg. Server messages fill the view-actor and actor-appear
 * lists and the target actor id, which OnLoadOtherPlayer and LoadPlayerOther use to spawn up to
 * three remote heroes; OnPlayerDeath swaps in the next local or remote hero. Most fight handlers
 * do nothing until StartGame has set both EnterScene and FightStart. Damage is summed from skill
 * results or damage events and shown when the countdown ends, and finish messages become results,
 * including one that arrives while the scene still loads. Exit stops the coroutines and calls
 * Reset to clear per-match flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace RENNOTIA
{
    public class KofMgr : OnlineGameMgr
    {
        public MsgData_sSkyLadderResult BattleResult;


        /// <summary>
        /// Backing field for Instance; it is filled on the first read of Instance.
        /// </summary>
        private static KofMgr mInstance = null;
        /// <summary>
        /// While false, GE_MSG_OTHERACTOR_APPEAR drops every other-actor appear message before it
        /// reaches ProcessWhenOtherActorAppears.
        /// </summary>
        public bool KofMatchingShow = false;                                  //Kof 匹配显示
        /// <summary>
        /// Actor id of the opponent, taken from the first item of the 1v1 target message.
        /// LoadPlayerOther finds the remote view data by this id. Sign-up info and Exit set it back
        /// to 0.
        /// </summary>
        public int targetactorid = 0;
        /// <summary>
        /// IsKofStart needs this and FightStart to both be true. StartGame sets it, and Exit leaves
        /// it as it is.
        /// </summary>
        public bool EnterScene;                                           //进入场景
        /// <summary>
        /// Cleared by Exit, so IsKofStart turns false after a scene exit through this flag alone.
        /// </summary>
        public bool FightStart;                                           //决斗begin
        /// <summary>
        /// Set from sign-up info when its map id is above 0. Exit sets it to 1, and while it is 1
        /// GE_MSG_OTHERACTOR_APPEAR ignores appear messages.
        /// </summary>
        public int m_mapid = 0;
        /// <summary>
        /// Next remote team slot to spawn, 0 to 2. OnLoadOtherPlayer starts it at 0, OnPlayerDeath
        /// steps it while it is below 3, and the remote reconnect path sets it from the living card
        /// index.
        /// </summary>
        public int NextPlayerOtherIndex = 0;
        /// <summary>
        /// Set only while a fight runs and the connection closes; GE_MSG_MAINACTOR_CREATE then
        /// prepares to reload the local hero. Only Reset clears it.
        /// </summary>
        private bool IsDisconnected = false;
        /// <summary>
        /// Set when the opponent's view data is removed during a fight; the next accepted
        /// GE_MSG_VIEWACTOR then respawns the remote hero from the fresh data.
        /// </summary>
        private bool IsRemoteDisconnected = false;
        /// <summary>
        /// Armed by GE_MSG_MAINACTOR_CREATE after a disconnect and consumed by the next
        /// GE_MSG_CARD_INITLIST, which clears it whether or not a swap happens.
        /// </summary>
        private bool IsWaitingForMainPlayerCards = false;
        /// <summary>
        /// Model id of the re-created main actor; GE_MSG_CARD_INITLIST passes it to
        /// GetCurrentLivingCardIndex to find the card the server now has in play.
        /// </summary>
        private int CurrentModelId = 0;
        /// <summary>
        /// True between BeginWaitingStartGame and StartGame, Exit or Reset. While true, a finish
        /// message is stored for FinishWhenLoading instead of being lost.
        /// </summary>
        private bool IsWaitingStartGame = false;
        /// <summary>
        /// Set by GE_MSG_1V1_FINISH while waiting to start; NeedWaitingRemotePlayer then stops
        /// waiting and shows the stored result.
        /// </summary>
        private bool IsFinishedBeforeLoading = false;
        private bool IsWinBeforeLoading = false;
        /// <summary>
        /// Only its items are filled, from the early finish message; the score fields are left as
        /// constructed.
        /// </summary>
        private JiesuanExtraData extraDataBeforeLoading = new JiesuanExtraData();
        /// <summary>
        /// Starts true and becomes false on the remote ready message, in AI mode, after an early
        /// finish, or 30 real seconds after StartWaitingRemotePlayer.
        /// </summary>
        private bool needWaitngRemotePlayer = true;
        /// <summary>
        /// Built from the opponent's view data outside a reconnect. LoadPlayerOther reads a slot's
        /// attributes from it and passes the whole list to SetQingYuanHeroes.
        /// </summary>
        protected List<PlayerAttr> RemotePlayerAttr = null;
        public int LocalTotalDamage = 0;
        public int RemoteTotalDamage = 0;
        /// <summary>
        /// The camp from the target message. ShowDamageResult puts the local total first only when
        /// this is 1.
        /// </summary>
        public int LocalTeamIndex = 0;
        /// <summary>
        /// True when the target item's isrot is non-zero. It switches deaths from server to local,
        /// enables the opponent's agent, starts the local time limit and makes this client report
        /// the outcome.
        /// </summary>
        public bool IsUseAI = false;
        /// <summary>
        /// Set when a finish message arrives during the fight, so TimeLimit does not send its own
        /// result afterwards.
        /// </summary>
        private bool IsFinished = false;
        /// <summary>
        /// Realtime stamp, in seconds since startup, that NeedWaitingRemotePlayer measures the 30
        /// second wait from.
        /// </summary>
        private float startWaitingSecond = 0f;
        /// <summary>
        /// Enumerator made by StartCountDown and run later by TimeLimit or DelayWin; kept so Exit
        /// can stop it.
        /// </summary>
        private IEnumerator ShowDamageResultHandle = null;
        private IEnumerator DelayWinHandle = null;
        private IEnumerator TimeLimitHandle = null;

        public KofMgr()
        {

        }

        public override PVP_TYPE GameType
        {
            get
            {
                return PVP_TYPE.PVP_TYPE_REAL_TIME;
            }
        }

        /// <summary>
        /// ProcessFinish compares this against RTARENA and RT3, so for this class it takes the
        /// RTARENA score and analytics branches.
        /// </summary>
        public override Configs.MapDesc.FunctionSystemEnum FunctionSystem
        {
            get
            {
                return Configs.MapDesc.FunctionSystemEnum.RTARENA;
            }
        }

        public override string PanelNameBeforeEnterGame
        {
            get
            {
                return "SoloMatchUI";
            }
        }


        /// <summary>
        /// Returns the first byte of the team position array for a pet's team list as an int, so
        /// the result is in 0..255.
        /// </summary>
        public int GetTeamIndex(int teamlist)
        {
            byte[] pos = NetLogicGame.Instance.getTeamPos(teamlist);
            return pos[0];
        }
        //find view actor pos
        public int FindViewActorPos()
        {
            // 10 works as a "not found" marker above any real position; if no pet of another actor
            // has a non-zero position it becomes 0. Example: other pets at positions 0, 3 and 2
            // give 2, because 0 is skipped and 2 is the smallest left.
            int rst = 10;
            int teampos = 0;
            for (int i = 0; i < ViewActorDataList.Count; i++)
            {
                // The local player's own view data is skipped so only the opponent's pets are
                // counted.
                if (ViewActorDataList[i].actorid == MainRole.Instance.actorid)
                {
                    continue;
                }
                for (int j = 0; j < ViewActorDataList[i].pets.Count; j++)
                {
                    teampos = GetTeamIndex(ViewActorDataList[i].pets[j].teamlist);
                    if (rst > teampos && teampos != 0)
                    {
                        rst = teampos;
                    }
                }
            }
            if (rst == 10)
            {
                rst = 0;
            }
            return rst;
        }

        /// <summary>
        /// Created on first read; OnPlayerDeath also reaches LoadPlayerOther through this same
        /// instance.
        /// </summary>
        public static KofMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new KofMgr();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Both flags must be set, which happens only in StartGame; most fight handlers return
        /// early while this is false.
        /// </summary>
        public bool IsKofStart()
        {
            if (EnterScene && FightStart)
            {
                return true;
            }

            return false;
        }

        public override bool IsStart()
        {
            return IsKofStart();
        }

        /// <summary>
        /// Binds each handler to its event. Handlers for sign-up info, scene enter, view actor,
        /// target info, ready, scene exit and moves do not check IsKofStart, so they also fill
        /// state before the fight starts.
        /// </summary>
        public override void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITYMOVE, GE_MSG_ENTITYMOVE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKILLRESULT, GE_MSG_SKILLRESULT);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWITCHCARD, GE_MSG_SWITCHCARD);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_DISAPPEAR, GE_MSG_ENTITY_DISAPPEAR);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OTHERACTOR_APPEAR, GE_MSG_OTHERACTOR_APPEAR);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, GE_MSG_SYNSIGNINFO);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_BEGIN, GE_PLAYER_MOVE_BEGIN);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_STOP, GE_PLAYER_MOVE_STOP);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, GE_FuBen_exit);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_DAMAGE_CHANGE, GE_DAMAGE_CHANGE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CONNECT_CLOSE, GE_CONNECT_CLOSE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, GE_EVENT_NET_RECONNECT_OK);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_FINISH, GE_MSG_1V1_FINISH);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_INITLIST, GE_MSG_CARD_INITLIST);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINACTOR_CREATE, GE_MSG_MAINACTOR_CREATE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Ready, GE_MSG_1V1_Ready);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, GE_FuBen_loading_end);
        }

        /// <summary>
        /// Runs the countdown only when loading ends after StartGame. StartCountDown creates the
        /// enumerator that TimeLimit and DelayWin later run.
        /// </summary>
        private void GE_FuBen_loading_end(GameEvent ge, EventParameter parameter)
        {
            if (IsStart())
            {
                GameMgr.ShowJoyStick();
                StartCountDown();
            }
        }

        private void GE_FuBen_exit(GameEvent ge, EventParameter paramter)
        {
            Exit();
        }

        /// <summary>
        /// Clears lists, stops all three coroutines and then resets flags. Setting m_mapid to 1
        /// makes appear messages ignored until new sign-up info arrives.
        /// </summary>
        private void Exit()
        {
            FightStart = false;
            IsWaitingStartGame = false;
            m_mapid = 1;
            targetactorid = 0;
            NextPlayerOtherIndex = 0;
            ViewActorDataList.Clear();
            ActorAppearList.Clear();
            PlayerList.Clear();

            // Each handle is stopped and nulled, so a later StartCountDown or finish does not meet
            // a coroutine left from the last match.
            if (TimeLimitHandle != null)
            {
                CoreEntry.Helper.StopCoroutine(TimeLimitHandle);
                TimeLimitHandle = null;
            }

            if (DelayWinHandle != null)
            {
                CoreEntry.Helper.StopCoroutine(DelayWinHandle);
                DelayWinHandle = null;
            }

            if (ShowDamageResultHandle != null)
            {
                CoreEntry.Helper.StopCoroutine(ShowDamageResultHandle);
                ShowDamageResultHandle = null;
            }

            Reset();
        }

        /// <summary>
        /// A close outside a running fight is ignored, so only drops during a fight arm the card
        /// reload path.
        /// </summary>
        private void GE_CONNECT_CLOSE(GameEvent ge, EventParameter paramter)
        {
            if (!IsKofStart())
            {
                return;
            }

            IsDisconnected = true;
        }

        private void GE_EVENT_NET_RECONNECT_OK(GameEvent ge, EventParameter paramter)
        {
            if (!IsKofStart())
            {
                return;
            }
        }

        /// <summary>
        /// After a reconnect the server sends the main actor again. Its model id and handle are
        /// stored so the next card list can tell which hero the server has in play.
        /// </summary>
        private void GE_MSG_MAINACTOR_CREATE(GameEvent ge, EventParameter paramter)
        {
            if (!IsKofStart())
            {
                return;
            }

            MsgData_sCreateMainActor mainActorAttr = paramter.msgParameter as MsgData_sCreateMainActor;


            // Outside a disconnect this message is not used here.
            if (IsDisconnected)
            {
                MsgData_stEntityData entity_data = mainActorAttr.entity_data;
                IsWaitingForMainPlayerCards = true;
                CurrentModelId = entity_data.modelid;
                // 为了后续处理方便，提前给本地角色设置serverhandle
                IActorObject playerObj = CoreEntry.gTeamMgr.MainPlayer.GetComponent<IActorObject>();
                if (playerObj != null)
                {
                    playerObj.CardAttr.ServerHandle = mainActorAttr.handle;
                }
            }
        }

        /// <summary>
        /// Consumes one card list after a reconnect. If the card the server reports differs from
        /// the shown hero (ServerID against petuid), it spawns that hero at the old hero's place,
        /// copies its hp if it still lives, and recycles the old object.
        /// </summary>
        private void GE_MSG_CARD_INITLIST(GameEvent ge, EventParameter paramter)
        {
            if (!IsKofStart())
            {
                return;
            }
            if (IsWaitingForMainPlayerCards)
            {
                MsgData_sPetSendList petList = paramter.msgParameter as MsgData_sPetSendList;
                if (petList != null)
                {
                    MsgData_stPetData data = null;
                    bool isNoLongerLiving = false;
                    // A negative index means no matching card, and the swap below is skipped.
                    int index = GetCurrentLivingCardIndex(petList, CurrentModelId, out data, ref isNoLongerLiving);

                    ActorBase mainPlayerActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                    if (mainPlayerActorBase != null && index >= 0 && mainPlayerActorBase.CardAttr.ServerID != data.petuid)
                    {
                        GameObject newMainActor = null;
                        // LoadLocalPlayer reads playerList[0] as the new hero, so the list must be
                        // emptied before spawning.
                        CoreEntry.gTeamMgr.ClearPlayerList();
                        LoadLocalPlayer(mainPlayerActorBase, data.petid, out newMainActor);
                        ActorBase newMainActorBase = newMainActor.GetComponent<ActorBase>();
                        // When the card is no longer living the new hero keeps the full hp given
                        // at spawn.
                        if (!isNoLongerLiving && newMainActorBase != null)
                        {
                            newMainActorBase.curHp = data.hp;
                            PlayerHeath heath = newMainActorBase.GetComponent<PlayerHeath>();
                            if (heath != null)
                            {
                                heath.RefreshHp();
                            }
                        }
                        mainPlayerActorBase.SetToRecycle();
                    }
                }
                // Cleared even when the list is null or no swap happened, so only the first card
                // list after a reconnect is handled.
                IsWaitingForMainPlayerCards = false;
            }
        }

        /// <summary>
        /// A positive map id starts a new match: view and appear data and the target id from the
        /// last one are dropped. A map id of 0 leaves everything unchanged.
        /// </summary>
        private void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
        {
            MsgData_sSynToSignUpInfo data = paramter.msgParameter as MsgData_sSynToSignUpInfo;
            //清理数据
            if (data.mapid > 0)
            {
                ViewActorDataList.Clear();
                ActorAppearList.Clear();
                targetactorid = 0;
                m_mapid = data.mapid;
            }
        }
        private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEnterScene enterScenedata = parameter.msgParameter as MsgData_sEnterScene;
            if (enterScenedata == null)
            {
                return;
            }
            // Map ids 0 and 1 are ignored; only higher ids update the stored enter data and start
            // position.
            if (enterScenedata.mapid > 1)
            {
                msgEnterScene = enterScenedata;
                StartPosition.x = enterScenedata.x;
                StartPosition.y = enterScenedata.y;
            }
        }

        /// <summary>
        /// Called by Exit. IsUseAI, LocalTeamIndex, targetactorid handling aside,
        /// extraDataBeforeLoading and startWaitingSecond are not touched here and are overwritten
        /// by the next match's messages.
        /// </summary>
        private void Reset()
        {
            IsDisconnected = false;
            IsRemoteDisconnected = false;
            IsWaitingForMainPlayerCards = false;
            needWaitngRemotePlayer = true;
            IsWaitingStartGame = false;
            IsFinishedBeforeLoading = false;
            IsWinBeforeLoading = false;
            LocalTotalDamage = 0;
            RemoteTotalDamage = 0;
            IsFinished = false;
            // Dropped so the next match builds its own list from fresh view data.
            if (RemotePlayerAttr != null)
            {
                RemotePlayerAttr.Clear();
                RemotePlayerAttr = null;
            }
        }

        /// <summary>
        /// Sets both start flags, so handlers gated by IsKofStart become active from here, and
        /// turns off auto-fight for the match.
        /// </summary>
        protected override void StartGame()
        {
            //begin fight
            EnterScene = true;
            FightStart = true;
            IsWaitingStartGame = false;
            CoreEntry.gGameMgr.AutoFight = false;

        }

        private void GE_MSG_SWITCHCARD(GameEvent ge, EventParameter parameter)
        {
            MsgData_sSwitchCard msg_switchCard = parameter.msgParameter as MsgData_sSwitchCard;

        }

        /// <summary>
        /// Removes the appear entry with this handle and the view data of its actor. This runs
        /// before the start check so the lists stay in step outside a fight as well.
        /// </summary>
        private void GE_MSG_ENTITY_DISAPPEAR(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEntityDisappear msg = parameter.msgParameter as MsgData_sEntityDisappear;
            for (int i = 0; i < ActorAppearList.Count; i++)
            {
                if (ActorAppearList[i].handle == msg.handle)
                {
                    for (int j = 0; j < ViewActorDataList.Count; j++)
                    {
                        if (ViewActorDataList[j].actorid == ActorAppearList[i].entityid)
                        {
                            ViewActorDataList.Remove(ViewActorDataList[j]);
                            // Flags a remote reload only when the view data goes away during a
                            // running fight.
                            IsRemoteDisconnected = IsKofStart();
                            break;
                        }
                    }
                    ActorAppearList.Remove(ActorAppearList[i]);
                    break;
                }
            }
            if (!IsKofStart())
            {
                return;
            }
            // During a fight a living actor with this handle is recycled; a dead one is left for
            // its own death handling.
            IActorObject dummy = CoreEntry.gGameMgr.GetActorObjectByHandle(msg.handle);
            if (dummy != null && !dummy.actorBase.IsDeath())
            {
                ActorBase dummyActor = dummy.actorBase;
                if (dummyActor != null)
                {
                    dummyActor.SetToRecycle();
                }
            }
        }

        /// <summary>
        /// View data is kept only for actors already in the appear list; a newer message for the
        /// same actor replaces the old entry.
        /// </summary>
        private void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
        {
            MsgData_sActorViewActorData msg = paramter.msgParameter as MsgData_sActorViewActorData;
            MsgData_sOtherActorAppear appearData = FindActorAppear(msg.actorid);
            if (appearData != null)
            {
                MsgData_sActorViewActorData viewActorData = FindViewActorDataFromList(msg.actorid);
                if (viewActorData != null)
                {
                    ViewActorDataList.Remove(viewActorData);
                }
                ViewActorDataList.Add(msg);
                // IsRemoteDisconnected is set when the remote entity disappears during a fight.
                // The remote hero is then reloaded from the fresh view data.
                if (IsRemoteDisconnected)
                {
                    MsgData_stPetData data = null;
                    bool isNoLongerLiving = false;
                    NextPlayerOtherIndex = GetCurrentLivingCardIndex(msg, out data, ref isNoLongerLiving);
                    if (NextPlayerOtherIndex >= 0 && data != null)
                    {
                        ActorBase actorBase = LoadPlayerOther(NextPlayerOtherIndex);
                        // Stepped past the slot just loaded so OnPlayerDeath continues from the
                        // following one.
                        NextPlayerOtherIndex++;
                        if (actorBase != null)
                        {
                            if (!isNoLongerLiving)
                            {
                                actorBase.curHp = data.hp;
                                PlayerHeath heath = actorBase.GetComponent<PlayerHeath>();
                                if (heath != null)
                                {
                                    heath.RefreshHp();
                                }
                            }
                            actorBase.CardAttr.ServerHandle = appearData.handle;
                            // Keeps the spawned height and takes x and z from the appear data's x
                            // and y.
                            BaseTool.SetPosition(actorBase.transform, new Vector3(appearData.x, actorBase.transform.position.y, appearData.y));
                        }
                        // Left true when no living card is found, so the next view message tries
                        // the reload again.
                        IsRemoteDisconnected = false;
                    }
                }
                else
                {
                    // Outside a reload, the remote attribute list is rebuilt from this view data
                    // for LoadPlayerOther.
                    RemotePlayerAttr = ChallengeTeamManager.InitRemoteRealPlayerAttrList(msg);
                }
            }
        }

        /// <summary>
        /// Against a real player the server decides deaths; against the AI they are decided
        /// locally.
        /// </summary>
        public override bool IsUsingServerDeath(ActorBase actorBase)
        {
            return !IsUseAI;
        }

        /// <summary>
        /// Each remote slot gets the appear handle of the opponent here; subclasses can give each
        /// slot its own handle.
        /// </summary>
        protected virtual ulong GetServerHandleOfOtherPlayer(MsgData_sOtherActorAppear actorAppear, int index)
        {
            return actorAppear.handle;
        }

        /// <summary>
        /// Spawns remote slot index, 0 to 2, and returns its ActorBase, or null when the slot is
        /// out of range, any lookup fails, spawning fails or bPreload is set. With bPreload only
        /// the creature is pushed to the object pool.
        /// </summary>
        public ActorBase LoadPlayerOther(int index, bool bPreload = false)
        {
            ActorBase actorBase = null;
            GameObject masterObj = null;
            if (3 <= index || ViewActorDataList.Count == 0)
            {
                return actorBase;
            }
            //find The view actor info
            MsgData_sActorViewActorData info = FindViewActorData(targetactorid);
            if (info != null)
            {
                //find The actor info
                MsgData_sOtherActorAppear appearInfo = FindActorAppear(info.actorid);
                if (appearInfo == null)
                {
                    return actorBase;
                }
                // Slot attributes come from RemotePlayerAttr and the target's view data; without
                // them nothing is spawned.
                PlayerAttr attr = GetPlayerAttr(RemotePlayerAttr, info, index);
                if (attr == null)
                {
                    return actorBase;
                }
                ulong serverHandle = GetServerHandleOfOtherPlayer(appearInfo, index);
                attr.ServerHandle = serverHandle;
                //Load Attr
                Configs.Card card = Configs.CsvLoader.GetRecordCard(attr.ResID);
                if (card == null)
                {
                    return actorBase;
                }
                if (CoreEntry.gObjPoolMgr != null)
                {
                    CoreEntry.gObjPoolMgr.PushToPool(card.creatureID);
                }
                else
                {
                    LogMgr.LogWarning("KofMgr.LoadPlayerOther: CoreEntry.gObjPoolMgr is null...");
                }
                if (bPreload)
                {
                    return actorBase;
                }
                if (RemotePlayerAttr != null)
                {
                    attr.SetQingYuanHeroes(RemotePlayerAttr);
                }
                else
                {
                    LogMgr.UnityWarning("QingYuanAttrs is not init for this remote player. ");
                }
                Vector3 pos = Vector3.zero;
                if (CoreEntry.gGameDBMgr.PlayerSpawnPoint != null)
                {
                    pos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                }
                CoreEntry.gGameMgr.SpawnMonster(card.creatureID, pos, out masterObj, true);
                if (masterObj != null)
                {
                    actorBase = masterObj.GetComponent<ActorBase>();
                    if (actorBase != null)
                    {
                        // Asks for the ground point under the server position 10000 units up; a
                        // zero vector result falls back to the player spawn point.
                        Vector3 serverPos = new Vector3(appearInfo.x, 10000, appearInfo.y);
                        Vector3 groundPos = CoreEntry.gBaseTool.GetGroundPoint(serverPos);

                        if (groundPos.Equals(Vector3.zero))
                        {
                            groundPos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                        }
                        BaseTool.SetPosition(masterObj.transform, new Vector3(groundPos.x, groundPos.y, groundPos.z));

                        //Face To Enemy
                        if (CoreEntry.gGameDBMgr.EnemyPlayerSpawnPoint != null)
                        {
                            // The hero faces the midpoint between the two spawn points when the
                            // enemy spawn point exists.
                            serverPos = (CoreEntry.gGameDBMgr.EnemyPlayerSpawnPoint.pos + CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos) * 0.5f;
                        }
                        masterObj.transform.LookAt(serverPos);

                        actorBase.actorType = ActorType.AT_PVP_PLAYER;
                        // Team 3 keeps the remote hero on another team from the local heroes,
                        // which AccumlateDamage relies on.
                        actorBase.TeamType = 3;
                        // Against a real player the agent is turned off so the hero moves only
                        // from replicated server messages.
                        if (!IsUseAI)
                        {
                            ActorAgent actorAgent = actorBase.GetComponent<ActorAgent>();
                            actorAgent.enabled = false;
                        }
                        actorBase.CardAttr = attr;
                        actorBase.mainActorObject.CardAttr = attr;
                        // Every spawned remote hero starts at full hp; reload paths overwrite it
                        // with the server hp afterwards.
                        actorBase.curHp = actorBase.CardAttr.MaxHP;
                        PlayerHeath heath = actorBase.GetComponent<PlayerHeath>();
                        heath.ResetHp(actorBase.CardAttr.MaxHP);
                        if (actorBase.actorCreatureInfo.battleSpeed > 0)
                        {
                            actorBase.CardAttr.Speed = actorBase.actorCreatureInfo.battleSpeed;
                            actorBase.mainActorObject.SetSpeed(actorBase.CardAttr.Speed);
                        }
                        // The same buff id LoadLocalPlayer adds to each new local hero.
                        actorBase.Addbuff(50010, actorBase, 0);
                    }
                }
            }
            return actorBase;
        }
        /// <summary>
        /// Appear messages are passed to the base handler only while matching is shown and the map
        /// is not 1.
        /// </summary>
        private void GE_MSG_OTHERACTOR_APPEAR(GameEvent ge, EventParameter paramter)
        {
            if (!KofMatchingShow)
            {
                return;
            }

            MsgData_sOtherActorAppear OtherActorAppear = paramter.msgParameter as MsgData_sOtherActorAppear;
            if (m_mapid == 1)
            {
                return;
            }
            ProcessWhenOtherActorAppears(OtherActorAppear);
        }

        /// <summary>
        /// Only the first target item is read: it gives the opponent's actor id and whether the
        /// opponent is run by AI. The full message then goes to the subclass hook.
        /// </summary>
        private void GE_MSG_1V1_TARGETACTORID(GameEvent ge, EventParameter paramter)
        {
            MsgData_sRealTimePK1v1TargetInfo data = paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo;
            LocalTeamIndex = data.selfcamp;
            MsgData_1v1TargetItemInfo info = data.items[0];
            if (info != null)
            {
                targetactorid = info.targetactorid;
                IsUseAI = info.isrot == 0 ? false : true;
            }
            ProcessTargetActorInfo(data);
        }

        protected virtual void ProcessTargetActorInfo(MsgData_sRealTimePK1v1TargetInfo data)
        {
        }

        /// <summary>
        /// From here until StartGame, a finish message is kept for the loading screen.
        /// </summary>
        public void BeginWaitingStartGame()
        {
            IsWaitingStartGame = true;
        }

        /// <summary>
        /// Has two independent parts. While waiting to start, the result is stored and counts as a
        /// win unless iswin is 0 (a missing payload also counts as a win). During a running fight,
        /// nType 1 plays the damage panel before the result and any other type shows it at once.
        /// </summary>
        private void GE_MSG_1V1_FINISH(GameEvent ge, EventParameter paramter)
        {
            if (IsWaitingStartGame)
            {
                IsFinishedBeforeLoading = true;
                IsWinBeforeLoading = true;
                MsgData_sRealTimePK1v1Finish extraData = paramter.msgParameter as MsgData_sRealTimePK1v1Finish;
                if (extraData != null)
                {
                    extraDataBeforeLoading.items = extraData.items;
                    if (extraData.iswin == 0)
                    {
                        IsWinBeforeLoading = false;
                    }
                }
            }
            if (!IsKofStart())
            {
                return;
            }
            //extra data
            if (paramter != null)
            {
                MsgData_sRealTimePK1v1Finish extraData = paramter.msgParameter as MsgData_sRealTimePK1v1Finish;
                if (extraData != null)
                {
                    IsFinished = true;
                    if (extraData.nType == 1)
                    {
                        DelayWinHandle = DelayWin(extraData);
                        CoreEntry.Helper.StartCoroutine(DelayWinHandle);
                    }
                    else
                    {
                        ProcessFinish(extraData);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the settlement data and shows it. Here only iswin 1 is a win. Example: a current
        /// rank score of 1200 and a configured win gain of 15 give addScor 15 and currScor 1215.
        /// </summary>
        private void ProcessFinish(MsgData_sRealTimePK1v1Finish data)
        {
            if (data != null)
            {
                JiesuanExtraData extraData = new JiesuanExtraData();
                extraData.items = data.items;
                if (FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RTARENA || FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RT3)
                {
                    if (data.iswin == 1)
                    {
                        extraData.addScor = CsvMgr.GetGlobalConfig().SoloMatchWinRank;
                    }
                    else
                    {
                        extraData.addScor = CsvMgr.GetGlobalConfig().SoloMatchLoseRank;
                    }
                    extraData.currScor = (int)WinningStreakMgr.Instance.OnGetPvpScoreRankInfo() + extraData.addScor;
                }

                if (data.iswin == 1)
                {
                    JiesuanMgr.KOFResult(true, extraData);
                    if (FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RTARENA)
                    {
                        DataAnalyser.instance.OnEvent(DataEvent.DE_KOF_1V1_FINISH, "胜利");
                    }
                    else if (FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RT3)
                    {
                        DataAnalyser.instance.OnEvent(DataEvent.DE_KOF_3V3_FINISH, "胜利");
                    }
                }
                else
                {
                    JiesuanMgr.KOFResult(false, extraData);
                    if (FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RTARENA)
                    {
                        DataAnalyser.instance.OnEvent(DataEvent.DE_KOF_1V1_FINISH, "失败");
                    }
                    else if (FunctionSystem == Configs.MapDesc.FunctionSystemEnum.RT3)
                    {
                        DataAnalyser.instance.OnEvent(DataEvent.DE_KOF_3V3_FINISH, "失败");
                    }
                }
            }
        }

        /// <summary>
        /// Movement replication applies only during a running fight.
        /// </summary>
        private void GE_MSG_ENTITYMOVE(GameEvent ge, EventParameter parameter)
        {
            if (!IsKofStart())
            {
                return;
            }
            MsgData_sEntityMove msg = parameter.msgParameter as MsgData_sEntityMove;
            Replicated_EntityMove(msg);
        }

        /// <summary>
        /// A result with the ReplicatedDamageWithSkill id is a hp sync for its first item; any
        /// other id is replayed as a cast.
        /// </summary>
        private void GE_MSG_SKILLRESULT(GameEvent ge, EventParameter parameter)
        {
            if (!IsKofStart())
            {
                return;
            }

            MsgData_sSkillResult data = parameter.msgParameter as MsgData_sSkillResult;
            if (data == null)
            {
                return;
            }
            if (data.skillid == ReplicatedDamageWithSkill)
            {
                if (data.count == 0)
                {
                    return;
                }
                IActorObject actorObj = CoreEntry.gGameMgr.GetActorObjectByHandle(data.items[0].handle);
                if (actorObj != null)
                {
                    ActorBase actorBase = actorObj.actorBase;
                    // Applied only if the actor under that handle is still the hero with this
                    // config id, since a handle moves to the next hero after a swap.
                    if (actorBase.CardAttr.ResID == data.items[0].petconfigid)
                    {
                        actorBase.curHp = data.items[0].hp;
                        PlayerHeath heath = actorBase.GetComponent<PlayerHeath>();
                        if (heath != null)
                        {
                            heath.RefreshHp();
                        }
                        // Against the AI, damage is summed from GE_DAMAGE_CHANGE instead, so it is
                        // not counted twice.
                        if (!IsUseAI)
                        {
                            DoAccumlateDamage(data, actorBase);
                        }
                        Replicated_BeHit(actorBase, data);
                    }
                }
            }
            else
            {
                Replicated_CastSkill(data);
            }
        }

        /// <summary>
        /// The side is chosen by comparing the attacker handle with the main player's server
        /// handle; only the first item's damage is added.
        /// </summary>
        protected virtual void DoAccumlateDamage(MsgData_sSkillResult data, ActorBase behitActor)
        {
            ActorBase mainPlayerActor = CoreEntry.gTeamMgr.MainPlayerObject.actorBase;
            if (mainPlayerActor.CardAttr.ServerHandle == data.attackhandle)
            {
                AccumlateDamage(true, data.items[0].damage);
            }
            else
            {
                AccumlateDamage(false, data.items[0].damage);
            }
        }

        /// <summary>
        /// Against a real player, local movement start and stop are passed on for sending; against
        /// the AI nothing is sent.
        /// </summary>
        public void GE_PLAYER_MOVE_BEGIN(GameEvent ge, EventParameter paramter)
        {
            if (!IsUseAI)
            {
                PlayerBeginToMove(paramter.goParameter, paramter.msgParameter as MsgData_sEntityMove);
            }
        }

        public void GE_PLAYER_MOVE_STOP(GameEvent ge, EventParameter paramter)
        {
            if (!IsUseAI)
            {
                PlayerEndMoving(paramter.goParameter);
            }
        }

        /// <summary>
        /// Shows damage state for hits on anything but the main player, and on the main player only
        /// for self-caused changes with a negative value. In AI mode it also adds the damage to the
        /// totals.
        /// </summary>
        public void GE_DAMAGE_CHANGE(GameEvent ge, EventParameter paramter)
        {
            if (!IsKofStart())
            {
                return;
            }
            if (paramter != null && paramter.goParameter != null)
            {
                GameObject attackedGameObj = paramter.goParameter;
                GameObject attackerGameObj = paramter.goParameter1;
                if (!TeamMgr.IsMainPlayer(paramter.goParameter))
                {
                    this.AttackStateDamage(attackerGameObj, attackedGameObj, paramter.intParameter1, paramter.intParameter2, 0);
                }
                else
                {
                    if (attackedGameObj == attackerGameObj)
                    {
                        if (paramter.intParameter2 < 0)
                        {
                            this.AttackStateDamage(attackerGameObj, attackedGameObj, paramter.intParameter1, paramter.intParameter2, 0);
                        }
                    }
                }
            }
            if (IsUseAI)
            {
                if (paramter.objParameter1 != null && paramter.objParameter != null)
                {
                    ActorBase attacker = paramter.objParameter1 as ActorBase;
                    ActorBase behiter = paramter.objParameter as ActorBase;
                    AccumlateDamage(attacker, behiter, paramter.intParameter2);
                }
            }
        }

        /// <summary>
        /// Damage between actors of the same team is not counted; the attacker being the local
        /// player decides the side.
        /// </summary>
        protected void AccumlateDamage(ActorBase attacker, ActorBase behitter, int damage)
        {
            if (attacker != null && behitter != null && behitter.m_TeamType != attacker.m_TeamType)
            {
                AccumlateDamage(attacker.IsLocalPlayer(), damage);
            }
        }

        /// <summary>
        /// Adds to one total and broadcasts both, the local total in intParameter and the remote
        /// total in intParameter1.
        /// </summary>
        protected void AccumlateDamage(bool isLocal, int damage)
        {

            if (isLocal)
            {
                LocalTotalDamage += damage;
            }
            else
            {
                RemoteTotalDamage += damage;
            }
            EventParameter para = new EventParameter();
            para.intParameter = LocalTotalDamage;
            para.intParameter1 = RemoteTotalDamage;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_REALTIMEPVP_DAMAGEINFO, para);
        }

        /// <summary>
        /// Runs only in a real-time fight and not for summons. The dead hero's server handle is
        /// cleared because the next hero takes it over.
        /// </summary>
        public override void OnPlayerDeath(ActorBase actorBase)
        {
            if (!IsKofStart())
            {
                return;
            }

            if (CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_REAL_TIME)
                return;

            if (actorBase.m_bSummonMonster)
                return;

            actorBase.CardAttr.ServerHandle = 0;


            //自己本地account切换
            if (actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                if (CoreEntry.gTeamMgr.MainPlayer != actorBase.gameObject)
                {
                    return;
                }

                // Emptied so the hero spawned by LoadLocalPlayer ends up at playerList[0].
                CoreEntry.gTeamMgr.playerList.Clear();
                int index = 0;

                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr otherAttr = CardMgr.Instance.CurTeam[i];
                    if (otherAttr == null)
                    {
                        continue;
                    }

                    // The slot after the dead hero is where the search for the next one starts; if
                    // the dead hero is not in the team, index stays 0 and the search starts at the
                    // first slot.
                    if (actorBase.resid == otherAttr.CreatureDesc.ID)
                    {
                        index = i + 1;
                        break;
                    }
                }
                // Example: a team of length 3 with the dead hero in slot 2 gives index 3, which is
                // past the last slot, so no hero is left and in AI mode a loss is reported.
                if (index > CardMgr.Instance.CurTeam.Length - 1)
                {
                    if (IsUseAI)
                    {
                        NetLogicGame.Instance.sendReqRealTimePKRotFinish(false);
                    }
                    return;
                }

                //加载下一个角色
                SpawnPlayer[] playerPoints = CoreEntry.gGameDBMgr.GetSpawnPlayerPos();

                bool isOver = true;
                // Spawns the first non-null slot from index on; empty slots are skipped.
                for (int i = index; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr attr = CardMgr.Instance.CurTeam[i];
                    if (attr == null)
                    {
                        continue;
                    }
                    GameObject playerObj = null;

                    LoadLocalPlayer(actorBase, attr.ResID, out playerObj);
                    isOver = false;
                    break;
                }
                if (isOver && IsUseAI)
                {
                    NetLogicGame.Instance.sendReqRealTimePKRotFinish(false);
                }
            }
            else if (actorBase.actorType == ActorType.AT_PVP_PLAYER)
            {
                bool hasNextPlayer = false;
                // Tries slots until one spawns; the new remote hero takes the dead one's position
                // and rotation. If none spawns, in AI mode a win is reported.
                while (NextPlayerOtherIndex < 3)
                {
                    ActorBase otherActorBase = Instance.LoadPlayerOther(NextPlayerOtherIndex++);
                    if (otherActorBase != null)
                    {
                        BaseTool.SetPosition(otherActorBase.transform, actorBase.transform.position);

                        otherActorBase.transform.eulerAngles = actorBase.transform.eulerAngles;
                        CoreEntry.gTeamMgr.changeMainPlayer(0);
                        hasNextPlayer = true;
                        break;
                    }
                }
                if (!hasNextPlayer && IsUseAI)
                {
                    NetLogicGame.Instance.sendReqRealTimePKRotFinish(true);
                }
            }
        }

        /// <summary>
        /// Spawns a local hero at the old hero's place, hands it the main role's server handle and
        /// tells the server which card is now in play. Callers empty the team's player list first,
        /// so playerList[0] is taken to be the new hero.
        /// </summary>
        private void LoadLocalPlayer(ActorBase oldActorBase, int resId, out GameObject obj)
        {
            //load
            bool bload = CoreEntry.gTeamMgr.SpawnPlayer(resId, oldActorBase.transform.position, oldActorBase.transform.eulerAngles, out obj);

            BaseTool.SetPosition(obj.transform, oldActorBase.transform.position);


            obj.transform.eulerAngles = oldActorBase.transform.eulerAngles;

            //switch It
            ActorBase actorBase = obj.GetComponent<ActorBase>();
            if (actorBase != null)
            {
                actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;
                // The server id is sent as a byte, so only its low eight bits go out.
                NetLogicGame.Instance.sendSwitchCard((byte)actorBase.CardAttr.ServerID);

                actorBase.Addbuff(50010, actorBase, 0);
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_LOADING_OVER, null);
            PlayerObject po = CoreEntry.gTeamMgr.playerList[0].GetComponent<PlayerObject>();
            po.enabled = true;
            CoreEntry.gTeamMgr.playerList[0].GetComponent<PlayerAgent>().enabled = true;
            po.LoadIndex = 0;
            CameraFollow cameraFollow = Camera.main.GetComponent<CameraFollow>();
            if (cameraFollow != null && CoreEntry.gTeamMgr.playerList.Count > 0)
            {
                cameraFollow.jumpToTarget(CoreEntry.gTeamMgr.playerList[0].transform);
            }
            // The camera is moved to the new hero before it becomes the main player.
            CoreEntry.gTeamMgr.changeMainPlayer(0);
        }

        public override void OnChangeMainCharacter(GameObject curObj)
        {
        }

        /// <summary>
        /// After the base load the hero turns to the midpoint between both spawn points, then the
        /// hook gets the first spawn point's angle.
        /// </summary>
        public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            BaseAttr attr = base.OnLoadPlayer(teamMgr, playerPoints, out obj, out outActorBase);

            // 朝向
            Vector3 serverPos = (CoreEntry.gGameDBMgr.EnemyPlayerSpawnPoint.pos + CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos) * 0.5f;
            obj.transform.LookAt(serverPos);

            OnAfterLoadLocalPlayer(obj, outActorBase, attr.ResID, obj.transform.position, playerPoints[0].angle);

            return attr;
        }

        public virtual void OnAfterLoadLocalPlayer(GameObject obj, ActorBase outActorBase, int resID, Vector3 pos, Vector3 eulerAngle)
        {
        }

        /// <summary>
        /// Attack state from local casting is used only against a real player.
        /// </summary>
        public override void AttackStateEnter(IActorObject attackObj, int skillID)
        {
            if (!IsUseAI)
            {
                base.AttackStateEnter(attackObj, skillID);
            }
        }

        /// <summary>
        /// Example: the smallest remote position 1 gives pos 0, so slots 1 and 2 are preloaded,
        /// slot 0 is spawned and NextPlayerOtherIndex becomes 1. If FindViewActorPos gives 0, pos
        /// is -1 and nothing is loaded. The ready message is sent in every case.
        /// </summary>
        public override void OnLoadOtherPlayer()
        {
            NextPlayerOtherIndex = 0;
            int pos = FindViewActorPos();
            pos = pos - 1;
            if (pos == 0)
            {
                LoadPlayerOther(1, true);
                LoadPlayerOther(2, true);
                LoadPlayerOther(NextPlayerOtherIndex++);
            }
            else if (pos == 1)
            {
                LoadPlayerOther(1);
                LoadPlayerOther(2, true);
                LoadPlayerOther(NextPlayerOtherIndex++, true);
            }
            else if (pos == 2)
            {
                LoadPlayerOther(1, true);
                LoadPlayerOther(2);
                LoadPlayerOther(NextPlayerOtherIndex++, true);
            }
            NetLogicGame.Instance.sendRealTimePK1v1Ready();
        }

        /// <summary>
        /// The opponent is ready, so NeedWaitingRemotePlayer stops waiting.
        /// </summary>
        private void GE_MSG_1V1_Ready(GameEvent ge, EventParameter paramter)
        {
            needWaitngRemotePlayer = false;
        }

        /// <summary>
        /// Only an AI opponent gets a PVP agent; a real opponent follows server messages.
        /// </summary>
        public override bool NeedCreatePVPPlayerAgent()
        {
            return IsUseAI;
        }

        public override void StartWaitingRemotePlayer()
        {
            startWaitingSecond = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Example: waiting started at 100.0 seconds; at 130.5 the gap is 30.5, above 30, so
        /// waiting ends; at exactly 130.0 it continues.
        /// </summary>
        public override bool NeedWaitingRemotePlayer()
        {
            if (IsFinishedBeforeLoading)
            {
                needWaitngRemotePlayer = false;
                FinishWhenLoading();
            }
            if (IsUseAI)
            {
                needWaitngRemotePlayer = false;
            }

            if ((Time.realtimeSinceStartup - startWaitingSecond) > 30)
            {
                needWaitngRemotePlayer = false;
            }
            return needWaitngRemotePlayer;
        }

        /// <summary>
        /// Shows the stored early result; extraDataBeforeLoading carries only the items, not the
        /// score fields that ProcessFinish fills.
        /// </summary>
        private void FinishWhenLoading()
        {
            if (IsWinBeforeLoading)
            {
                JiesuanMgr.KOFResult(true, extraDataBeforeLoading);
            }
            else
            {
                JiesuanMgr.KOFResult(false, extraDataBeforeLoading);
            }
        }

        public override bool NeedFollowMainPlayer()
        {
            return false;
        }
        /// <summary>
        /// Hides three fight-panel widgets, each only if found.
        /// </summary>
        public override void HandleUIWhenStart()
        {
            GameObject dropItemContainer = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "Container dropItem");
            if (dropItemContainer != null)
            {
                dropItemContainer.SetActive(false);
            }

            GameObject taskTimeGo = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "TaskTimebg");
            if (taskTimeGo != null)
            {
                taskTimeGo.SetActive(false);
            }

            GameObject taskBtnGo = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "taskBtn");
            if (taskBtnGo != null)
            {
                taskBtnGo.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the damage panel with the configured time in seconds and creates the result
        /// enumerator without starting it; TimeLimit or DelayWin runs it. Only against the AI does
        /// a local timer decide the end.
        /// </summary>
        private void StartCountDown()
        {
            //start count down
            GameObject damageContainer = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "DamageContainer");
            int timeLimit = CsvMgr.GetGlobalConfig().PVP_time;
            if (damageContainer != null)
            {
                damageContainer.SetActive(true);
                EventParameter para = new EventParameter();
                para.intParameter = timeLimit;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_REALTIMEPVP_RESTTIMELIMIT, para);
            }
            ShowDamageResultHandle = ShowDamageResult();
            if (IsUseAI)
            {
                TimeLimitHandle = TimeLimit(timeLimit);
                CoreEntry.Helper.StartCoroutine(TimeLimitHandle);
            }
        }

        /// <summary>
        /// After the time runs out the damage panel plays first; then, unless a finish came in, the
        /// side with more damage wins. Example: 5000 against 5000 counts as a local win.
        /// </summary>
        private IEnumerator TimeLimit(int timeLimit)
        {           
            yield return new WaitForSeconds(timeLimit);

            yield return CoreEntry.Helper.StartCoroutine(ShowDamageResultHandle);

            //send timeout
            if (!IsFinished)
            {
                if (LocalTotalDamage >= RemoteTotalDamage)
                {
                    NetLogicGame.Instance.sendReqRealTimePKRotFinish(true);
                }
                else
                {
                    NetLogicGame.Instance.sendReqRealTimePKRotFinish(false);
                }
            }
        }

        /// <summary>
        /// Stops the game, then after one second hides all UI and sends both totals in camp order,
        /// so camp 1 sees its own total as Arg1. The panel is hidden five seconds later.
        /// </summary>
        private IEnumerator ShowDamageResult()
        {
            CoreEntry.GameStart = false;
            yield return new WaitForSeconds(1f);
            FrameManager.FM.HideAllUI();
            if (LocalTeamIndex == 1)
            {
                EventToUI.SetArg(UIEventArg.Arg1, LocalTotalDamage);
                EventToUI.SetArg(UIEventArg.Arg2, RemoteTotalDamage);
            }
            else
            {
                EventToUI.SetArg(UIEventArg.Arg1, RemoteTotalDamage);
                EventToUI.SetArg(UIEventArg.Arg2, LocalTotalDamage);
            }
            EventToUI.SendEvent("REALTIMEPVP_TIMEOUT");
            yield return new WaitForSeconds(5f);
            FrameManager.FM.HideUIByName("Battlefield/GongChengKillFinish");
        }

        /// <summary>
        /// Plays the same damage panel first, so a timed-out win shows totals about six seconds
        /// before the settlement.
        /// </summary>
        private IEnumerator DelayWin(MsgData_sRealTimePK1v1Finish data)
        {
            yield return CoreEntry.Helper.StartCoroutine(ShowDamageResultHandle);
            ProcessFinish(data);
        }

        /// <summary>
        /// Pausing on exit applies only against the AI, since a real opponent keeps playing.
        /// </summary>
        public override bool ShouldPauseWhenPressExit()
        {
            return IsUseAI;
        }
    }
}
