/*
 * Runs the client side of a real-time MOBA-style PvP match on top of OnlineGameMgr. It consumes
 * server messages through the listeners wired in RegisterNetMsg, and those messages fill
 * RemotePlayerInfoList, TowerEntityList and the inherited view and appearance lists. Once
 * StartGame sets EnterScene and FightStart, IsStart opens the gate for movement, skill, damage and
 * death replication. Remote players are built in OnLoadOtherPlayer through PrepareOtherPlayerInfo
 * and LoadPlayerOther, and towers get their server handles from ProcessTowerList after monsters
 * load. IsUseAI decides whether combat follows the server or runs locally, and it changes death,
 * damage, movement and revive handling. Exit stops any pending result coroutine, clears every list
 * and then calls Reset, so the manager can serve the next match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    public class MobaBaseMgr : OnlineGameMgr
    {
        /// <summary>
        /// Sentinel for savedMonsterLevel that means no dynamic monster level has been computed
        /// yet; ShouldGetDynamicMonsterLevel recomputes only while the field still holds this
        /// value.
        /// </summary>
        private static readonly int DefaultMonsterLevel = -100000;
        /// <summary>
        /// Camp of the local player, taken from the target-info message; health bar colours, tower
        /// ownership, revive positions and the AI finish result are all judged against it.
        /// </summary>
        protected int localPlayerCampIndex;
        public MsgData_sSkyLadderResult BattleResult;

        /// <summary>
        /// Linear search of RemotePlayerInfoList by targetactorid; returns the first match, or null
        /// when no entry carries that actor id.
        /// </summary>
        public MsgData_1v1TargetItemInfo FindRemotePlayerInfoByActorId(int actorId)
        {
            for (int i = 0, n = this.RemotePlayerInfoList.Count; i < n; i++) {
                if (this.RemotePlayerInfoList[i].targetactorid == actorId) {
                    return this.RemotePlayerInfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Set only by GE_CONNECT_CLOSE during a fight and cleared only by Reset; while set, a
        /// main-actor create message is treated as a reconnection.
        /// </summary>
        private bool IsDisconnected;
        private bool IsRemoteDisconnected;
        /// <summary>
        /// Raised when a main actor is recreated after a disconnect and lowered when the card list
        /// arrives.
        /// </summary>
        private bool IsWaitingForMainPlayerCards;
        private int CurrentModelId;
        /// <summary>
        /// True between BeginWaitingStartGame and StartGame (or Exit/Reset); a finish message
        /// received in this window is stored instead of being shown at once.
        /// </summary>
        private bool IsWaitingStartGame;
        /// <summary>
        /// Together with IsWinBeforeLoading and extraDataBeforeLoading, this holds a match result
        /// that arrived before loading ended; NeedWaitingRemotePlayer consumes it once.
        /// </summary>
        private bool IsFinishedBeforeLoading;
        private bool IsWinBeforeLoading;

        /// <summary>
        /// Reward items from an early finish message, passed to the result screen by
        /// FinishWhenLoading.
        /// </summary>
        private JiesuanExtraData extraDataBeforeLoading = new JiesuanExtraData();

        /// <summary>
        /// Gate for appearance messages: entity and other-actor appearances are recorded only while
        /// this is true.
        /// </summary>
        public bool MatchingShow;
        public bool EnterScene;
        /// <summary>
        /// EnterScene and FightStart must both be true for IsStart to report that the match is
        /// running.
        /// </summary>
        public bool FightStart;
        /// <summary>
        /// Opponent entries from the target-info message; camps for new remote players are looked
        /// up here.
        /// </summary>
        public List<MsgData_1v1TargetItemInfo> RemotePlayerInfoList = new List<MsgData_1v1TargetItemInfo>();
        /// <summary>
        /// Set to 1 by Exit and to 859 by a sign-up sync with a positive map id; other-actor
        /// appearances are ignored while it is 1.
        /// </summary>
        public int m_mapid;
        public int NextPlayerOtherIndex;

        /// <summary>
        /// When true the opponent is played by a local AI: server death, movement replication,
        /// replicated damage and attack state entry are skipped, and revives are allowed for
        /// everyone.
        /// </summary>
        public bool IsUseAI = false;
        /// <summary>
        /// Cleared by the ready message, by an AI opponent, by the 20-second timeout or by an early
        /// finish; NeedWaitingRemotePlayer returns it.
        /// </summary>
        private bool needWaitngRemotePlayer = true;
        /// <summary>
        /// Handle of the running DelayResult coroutine, kept so Exit can stop it before the result
        /// screen opens.
        /// </summary>
        private IEnumerator DelayResultHandle;

        /// <summary>
        /// Hidden clones of common monsters for teams 1 and 3, each spawned at most once per match;
        /// Find_RelicatedActor falls back to them for server handles 1 and 3.
        /// </summary>
        private bool monsterTeam1Loaded;
        private ActorBase monsterTeam1;
        private bool monsterTeam3Loaded;
        private ActorBase monsterTeam3;
        /// <summary>
        /// Real time at which waiting for the remote player started, used for the 20-second limit.
        /// </summary>
        private float startWaitingSecond;

        /// <summary>
        /// Tower monsters found in the scene by ProcessTowerList; used to resolve server handles
        /// and the locally simulated tower kill.
        /// </summary>
        public List<MonsterObject> TowerList = new List<MonsterObject>();
        /// <summary>
        /// Every remote actor spawned by LoadPlayerOther is appended here; Exit clears it.
        /// </summary>
        public List<ActorBase> EnmeyList = new List<ActorBase>();
        private List<MsgData_sOtherActorAppear> dataList = new List<MsgData_sOtherActorAppear>();

        /// <summary>
        /// Starts with no cached monster level so the first ShouldGetDynamicMonsterLevel call
        /// computes one.
        /// </summary>
        public MobaBaseMgr() : base()
        {
            savedMonsterLevel = DefaultMonsterLevel;
        }

        public override PVP_TYPE GameType
        {
            get
            {
                return PVP_TYPE.PVP_TYPE_MOBA;
            }
        }

        public override MapDesc.FunctionSystemEnum FunctionSystem
        {
            get
            {
                return MapDesc.FunctionSystemEnum.MO;
            }
        }

        public override bool IsNeedLoadMonster
        {
            get
            {
                return true;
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
        /// Returns the first byte of the position array that NetLogicGame reports for a team list
        /// value.
        /// </summary>
        public int GetTeamIndex(int teamlist)
        {
            byte[] pos = NetLogicGame.Instance.getTeamPos(teamlist);
            return pos[0];
        }

        /// <summary>
        /// 找出阵位所在位置最高的视野人物
        /// </summary>
        /// <returns></returns>
        public int FindViewActorPos()
        {
            // 10 acts as "nothing found": the loop keeps the smallest non-zero team position over
            // all pets of every viewed actor except the local one. Example: positions 3, 0 and 2
            // give 2; if no position under 10 is found, 0 is returned.
            int pos = 10;
            int index = 0;
            for (int i = 0; i < ViewActorDataList.Count; i++) {
                if (ViewActorDataList[i].actorid == MainRole.Instance.actorid) {
                    continue;
                }
                for (int j = 0; j < ViewActorDataList[i].pets.Count; j++) {
                    index = GetTeamIndex(ViewActorDataList[i].pets[j].teamlist);
                    // A position of 0 is skipped, so it never becomes the minimum.
                    if (pos > index && index != 0) {
                        pos = index;
                    }
                }
            }
            if (pos == 10) {
                pos = 0;
            }
            return pos;
        }

        /// <summary>
        /// 找到远程玩家的actor的id
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int FindRemotePlayerActorId(int index)
        {
            // When the list holds more than index entries, the id of entry 0 is returned;
            // otherwise 0.
            if (RemotePlayerInfoList.Count > index) {
                return RemotePlayerInfoList[0].targetactorid;
            }
            return 0;
        }

        /// <summary>
        /// 炮塔等实体的出现消息列表，怪物加载后用于设置炮塔的服务器句柄
        /// </summary>
        private List<MsgData_sEntityAppear> TowerEntityList = new List<MsgData_sEntityAppear>();

        /// <summary>
        /// True when any viewed actor carries the given actor id.
        /// </summary>
        public bool FindOtherId(int id)
        {
            for (int i = 0; i < ViewActorDataList.Count; i++) {
                if (ViewActorDataList[i].actorid == id) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Game is start.
        /// </summary>
        /// <returns></returns>
        public override bool IsStart()
        {
            // Both flags are set together in StartGame and FightStart is cleared by Exit.
            if (EnterScene && FightStart) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each handler is registered on the global event manager; the shown code contains no
        /// matching removal.
        /// </summary>
        public override void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITYMOVE, new EventMgr.EventFunction(this.GE_MSG_ENTITYMOVE));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKILLRESULT, new EventMgr.EventFunction(this.GE_MSG_SKILLRESULT));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWITCHCARD, new EventMgr.EventFunction(this.GE_MSG_SWITCHCARD));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_APPEAR, new EventMgr.EventFunction(this.GE_MSG_ENTITY_APPEAR));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_DISAPPEAR, new EventMgr.EventFunction(this.GE_MSG_ENTITY_DISAPPEAR));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OTHERACTOR_APPEAR, new EventMgr.EventFunction(this.GE_MSG_OTHERACTOR_APPEAR));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(this.GE_MSG_SYNSIGNINFO));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_BEGIN, new EventMgr.EventFunction(this.GE_PLAYER_MOVE_BEGIN));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_STOP, new EventMgr.EventFunction(this.GE_PLAYER_MOVE_STOP));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(this.GE_MSG_FUBEN_ON_ENTER_SCENE));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, new EventMgr.EventFunction(this.GE_FuBen_exit));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_DAMAGE_CHANGE, new EventMgr.EventFunction(this.GE_DAMAGE_CHANGE));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_TARGETACTORID));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CONNECT_CLOSE, new EventMgr.EventFunction(this.GE_CONNECT_CLOSE));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, new EventMgr.EventFunction(this.GE_EVENT_NET_RECONNECT_OK));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_FINISH, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_FINISH));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_INITLIST, new EventMgr.EventFunction(this.GE_MSG_CARD_INITLIST));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINACTOR_CREATE, new EventMgr.EventFunction(this.GE_MSG_MAINACTOR_CREATE));

            //pvp准备好
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_Moba_Ready, new EventMgr.EventFunction(this.GE_MSG_1V1_Moba_Ready));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, new EventMgr.EventFunction(this.GE_FuBen_loading_end));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_AFTER_MONSTER_LOADED, new EventMgr.EventFunction(this.GE_EVENT_AFTER_MONSTER_LOADED));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_KILLTOWER_SIMULATED_LOCALLY, new EventMgr.EventFunction(this.GE_MSG_KILLTOWER_SIMULATED_LOCALLY));
        }

        /// <summary>
        /// Runs when the instance finishes loading: every team member of the local player except
        /// the active body is hidden and removed from the world, so only one body per player is
        /// visible.
        /// </summary>
        private void GE_FuBen_loading_end(GameEvent ge, EventParameter parameter)
        {
            var mainPlayer = this.FindSelfPlayer(this.PlayerList);
            if (mainPlayer != null) {
                ActorBase actorBase = null;
                for (int index = 0; index < mainPlayer.Members.Count; index++) {
                    if (mainPlayer.Members[index].Obj != mainPlayer.Obj) {
                        mainPlayer.Members[index].Obj.SetActive(false);
                        actorBase = mainPlayer.Members[index].Obj.GetComponent<ActorBase>();
                        if (actorBase != null) {
                            actorBase.DisableInWorld();
                        }
                    }
                }
            }
            // The joystick is shown only if the fight has already started.
            if (IsStart()) {
                GameMgr.ShowJoyStick();
            }
        }

        private void GE_FuBen_exit(GameEvent ge, EventParameter paramter)
        {
            Exit();
        }

        /// <summary>
        /// Teardown for leaving the instance; the shared lists are cleared before Reset so the next
        /// match starts from empty state.
        /// </summary>
        private void Exit()
        {
            // Stopping the pending result coroutine first keeps a delayed result screen from
            // opening after the player has left.
            if (this.DelayResultHandle != null) {
                CoreEntry.Helper.StopCoroutine(this.DelayResultHandle);
                this.DelayResultHandle = null;
            }
            FightStart = false;
            IsWaitingStartGame = false;
            m_mapid = 1;
            RemotePlayerInfoList.Clear();
            NextPlayerOtherIndex = 0;
            ViewActorDataList.Clear();
            ActorAppearList.Clear();
            TowerEntityList.Clear();
            EnmeyList.Clear();
            PlayerList.Clear();
            // Reset also destroys the hidden team-1 and team-3 monster clones and restores the
            // monster level sentinel.
            Reset();
        }

        private void GE_CONNECT_CLOSE(GameEvent ge, EventParameter paramter)
        {
            // Disconnects before the fight starts are not recorded.
            if (IsStart() == false) {
                return;
            }
            IsDisconnected = true;
        }

        private void GE_EVENT_NET_RECONNECT_OK(GameEvent ge, EventParameter paramter)
        {
            if (IsStart() == false) {
                return;
            }
        }

        /// <summary>
        /// 服务器通知创建主角色,客户端处理
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="paramter"></param>
        private void GE_MSG_MAINACTOR_CREATE(GameEvent ge, EventParameter paramter)
        {
            if (IsStart() == false) {
                return;
            }
            MsgData_sCreateMainActor msg = paramter.msgParameter as MsgData_sCreateMainActor;
            // Only after a recorded disconnect: the new model id is kept, the code waits for the
            // card list, and the current main player's card gets the new server handle.
            if (IsDisconnected) {
                MsgData_stEntityData data = msg.entity_data;
                IsWaitingForMainPlayerCards = true;
                CurrentModelId = data.modelid;
                IActorObject mainActorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<IActorObject>();
                if (mainActorBase != null) {
                    mainActorBase.CardAttr.ServerHandle = msg.handle;
                }
            }
        }

        /// <summary>
        /// 服务器发送的卡片列表,客户端处理
        /// </summary> 
        /// <param name="ge"></param>
        /// <param name="paramter"></param>
        private void GE_MSG_CARD_INITLIST(GameEvent ge, EventParameter paramter)
        {
            if (IsStart() == false) {
                return;
            }
            // Ends the wait started in GE_MSG_MAINACTOR_CREATE.
            if (IsWaitingForMainPlayerCards) {
                IsWaitingForMainPlayerCards = false;
            }
        }

        private void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
        {
            MsgData_sSynToSignUpInfo msgInfo = paramter.msgParameter as MsgData_sSynToSignUpInfo;
            // A positive map id means a new match is being signed up: old view, appearance and
            // opponent data is dropped and m_mapid leaves the value 1 that blocks appearance
            // handling.
            if (msgInfo.mapid > 0) {
                ViewActorDataList.Clear();
                ActorAppearList.Clear();
                RemotePlayerInfoList.Clear();
                m_mapid = 859;
            }
        }

        private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEnterScene Msg = parameter.msgParameter as MsgData_sEnterScene;
            if (Msg == null) {
                return;
            }
            // Only map ids above 1 are kept; their x and y become the start position.
            if (Msg.mapid > 1) {
                this.msgEnterScene = Msg;
                StartPosition.x = Msg.x;
                StartPosition.y = Msg.y;
            }
        }

        /// <summary>
        /// Restores per-match flags and cached values; called from Exit after the lists are
        /// cleared.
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
            localPlayerCampIndex = 0;
            savedMonsterLevel = DefaultMonsterLevel;
            // The clones are destroyed before the references are dropped, so they are not left in
            // the scene.
            if (monsterTeam1 != null) {
                GameObject.Destroy(monsterTeam1.gameObject);
            }
            if (monsterTeam3 != null) {
                GameObject.Destroy(monsterTeam3.gameObject);
            }
            monsterTeam1 = null;
            monsterTeam3 = null;
            monsterTeam1Loaded = false;
            monsterTeam3Loaded = false;
        }

        public override void OnEnterScene()
        {
            base.OnEnterScene();
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        protected override void StartGame()
        {
            // Marks the match as running for IsStart and ends the waiting-for-start window that
            // stores early results.
            EnterScene = true;
            FightStart = true;
            IsWaitingStartGame = false;

            CoreEntry.gGameMgr.AutoFight = false;
            CoreEntry.gChallengeTeamMgr.ActorBaseList.Clear();
            CoreEntry.gChallengeTeamMgr.playerList.Clear();
            PvpPlayerDataSource.Instance.FightStart = false;   // 不可能再从队友出发两个了，自动搜索会受到影响

            CoreEntry.GameStart = false;    // 这里创建完模型但是碰撞盒还没有设置位置，等动画开始再设置为真
        }

        private void GE_MSG_SWITCHCARD(GameEvent ge, EventParameter parameter)
        {
            MsgData_sSwitchCard switchmsg = parameter.msgParameter as MsgData_sSwitchCard;
        }

        private void GE_MSG_ENTITY_DISAPPEAR(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEntityDisappear disappear = parameter.msgParameter as MsgData_sEntityDisappear;
            // The bookkeeping runs even before the fight starts: the appearance record with this
            // handle is removed, along with the matching view data. Only the first match is
            // removed.
            for (int i = 0; i < ActorAppearList.Count; i++) {
                if (ActorAppearList[i].handle == disappear.handle) {
                    for (int j = 0; j < ViewActorDataList.Count; j++) {
                        if (ViewActorDataList[j].actorid == ActorAppearList[i].entityid) {
                            ViewActorDataList.Remove(ViewActorDataList[j]);
                            IsRemoteDisconnected = false;
                            break;
                        }
                    }
                    ActorAppearList.Remove(ActorAppearList[i]);
                    break;
                }
            }
            // Actors in the world are touched only once the fight is running.
            if (IsStart() == false) {
                return;
            }
            IActorObject lDestroyObj = CoreEntry.gGameMgr.GetActorObjectByHandle(disappear.handle);
            // Actors already dead are left to their own death handling; living ones are queued for
            // recycling instead of being destroyed.
            if (lDestroyObj != null && !lDestroyObj.actorBase.IsDeath()) {
                ActorBase tmpbase = lDestroyObj.actorBase;
                if (tmpbase != null) {
                    //根据新协议，等死亡协议到达才死亡，不能马上销毁！！！
                    //新协议为，放到队末 SetToRecycle
                    tmpbase.SetToRecycle();
                }
            }
        }

        public void GE_MSG_ENTITY_APPEAR(GameEvent ge, EventParameter paramter)
        {
            // Entity appearances count only while MatchingShow is set; the recorded messages are
            // used later to assign tower handles.
            if (MatchingShow == false) {
                return;
            }
            MsgData_sEntityAppear msg = paramter.msgParameter as MsgData_sEntityAppear;
            if (msg != null) {
                TowerEntityList.Add(msg);
            }
        }

        /// <summary>
        /// Tower handles can only be matched once monsters exist, so this waits for the
        /// monsters-loaded event and a running fight.
        /// </summary>
        public void GE_EVENT_AFTER_MONSTER_LOADED(GameEvent ge, EventParameter paramter)
        {
            if (IsStart() == false) {
                return;
            }
            ProcessTowerList();
        }

        /// <summary>
        /// 设置支援塔的associatedhandle值。此值对于模拟死亡技能，比较重要。
        /// </summary>
        private void ProcessTowerList()
        {
            // TowerList is rebuilt from scratch on each call from the actors marked as towers.
            TowerList.Clear();
            List<ActorBase> actorBaseList = CoreEntry.gGameMgr.ActorBaseList;
            for (int index = 0; index < actorBaseList.Count; index++) {
                ActorBase info = actorBaseList[index];
                if (info != null) {
                    MonsterObject monster = info.mainActorObject as MonsterObject;
                    if (monster != null && monster.m_bIsTower) {
                        TowerList.Add(monster);
                    }
                }
            }
            // A tower gets the server handle of the appearance message whose nIndex equals its
            // tower index and whose campid equals its team. Example: a tower with index 1 in camp
            // 2 takes the handle of the message with nIndex 1 and campid 2.
            for (int index = 0; index < TowerEntityList.Count; index++) {
                MsgData_sEntityAppear tempTower = TowerEntityList[index];
                if (tempTower != null) {
                    for (int i = 0; i < TowerList.Count; i++) {
                        MonsterObject tempMonster = TowerList[i];
                        if (tempMonster != null
                            && tempMonster.IndexAsTower == tempTower.nIndex
                            && tempMonster.actorBase.TeamType == tempTower.campid
                            && tempMonster.actorBase.CardAttr != null) {
                            tempMonster.actorBase.CardAttr.ServerHandle = tempTower.handle;
                        }
                    }
                }
            }
        }

        private void GE_MSG_KILLTOWER_SIMULATED_LOCALLY(GameEvent ge, EventParameter paramter)
        {
            // Only the server-driven mode simulates the tower kill; in AI mode tower deaths are
            // handled in OnPlayerDeath.
            if (IsUseAI == false) {
                ActorBase targetTower = null;
                if (paramter != null) {
                    for (int i = 0; i < TowerList.Count; i++) {
                        MonsterObject tempMonster = TowerList[i];
                        // Among towers with index 1, intParameter 0 picks the one in the local
                        // camp and any other value picks a tower in another camp; if several
                        // match, the last one wins.
                        if (tempMonster != null && tempMonster.IndexAsTower == 1) {
                            // 一共2座炮塔，一个是己方的，一个是敌方的
                            if (tempMonster.actorBase.TeamType == localPlayerCampIndex) {
                                if (paramter.intParameter == 0) {
                                    targetTower = tempMonster.actorBase;
                                }
                            } else {
                                if (paramter.intParameter != 0) {
                                    targetTower = tempMonster.actorBase;
                                }
                            }
                        }

                    }
                }
                // The camera is moved first, then the tower is pushed into the death state.
                if (targetTower != null) {
                    PullCamera(targetTower);
                    StateParameter param = new StateParameter();
                    param.state = ACTOR_STATE.AS_DEATH;
                    targetTower.RequestChangeState(param);
                }
            }
        }

        private void PullCamera(ActorBase cameraActor)
        {
            MonsterObject monster = cameraActor.mainActorObject as MonsterObject;
            // Only the index-1 tower moves the camera; the tower's resid travels in intParameter
            // of the camera event.
            if (monster != null && monster.m_bIsTower && monster.IndexAsTower == 1) {
                // 粗暴的访问控制，使用GE_TASK_Camera_FIGHT作为各种事件的传播接口
                EventParameter param = new EventParameter();
                param.intParameter = cameraActor.resid;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Camera_FIGHT, param);
            }
        }

        public override bool IsUsingServerDeath(ActorBase actorBase)
        {
            // Common monsters and mechanics never wait for server death; every other actor does
            // unless the AI opponent is in use.
            if (isUnimportantActor(actorBase)) {
                return false;
            }
            return IsUseAI == false;
        }

        private bool isUnimportantActor(ActorBase actorBase)
        {
            if (SkillTargetSelector.IsCommonMonster(actorBase) || SkillTargetSelector.IsMechanics(actorBase)) {
                return true;
            }
            return false;
        }

        public override void OnPostActorBaseInit(ActorBase actorBase)
        {
            // The local player is skipped; other actors get a blue health bar in the local camp
            // and red otherwise.
            if (actorBase != null && actorBase.IsLocalPlayer() == false) {
                HealthBase health = actorBase.HealthFrame;
                if (health != null) {
                    if (actorBase.TeamType == localPlayerCampIndex) {
                        health.setBlue();
                    } else {
                        health.setRed();
                    }
                }

                // In server mode, common monsters carry the fixed handles 1 or 3 by team, and one
                // hidden clone per team is spawned once at (100000,100000,100000) with the same
                // handle; Find_RelicatedActor returns these clones for handles 1 and 3.
                if (IsUseAI == false && SkillTargetSelector.IsCommonMonster(actorBase)) {
                    if (actorBase.TeamType == 1) {
                        // team1
                        actorBase.CardAttr.ServerHandle = 1ul;
                        // The Loaded flag keeps the spawn from being tried again even when the
                        // spawn returns no object.
                        if (monsterTeam1 == null && monsterTeam1Loaded == false) {
                            monsterTeam1Loaded = true;
                            GameObject clone;
                            CoreEntry.gGameMgr.SpawnMonsterWithoutUsingObjectPool(actorBase.actorCreatureInfo.ID, new Vector3(100000, 100000, 100000), out clone, false);
                            if (clone != null) {
                                monsterTeam1 = clone.GetComponent<ActorBase>();
                                monsterTeam1.CardAttr.ServerHandle = 1ul;
                                clone.SetActive(false);
                            }
                        }
                    } else if (actorBase.TeamType == 3) {
                        // team3
                        actorBase.CardAttr.ServerHandle = 3ul;
                        if (monsterTeam3 == null && monsterTeam3Loaded == false) {
                            monsterTeam3Loaded = true;
                            GameObject clone;
                            CoreEntry.gGameMgr.SpawnMonsterWithoutUsingObjectPool(actorBase.actorCreatureInfo.ID, new Vector3(100000, 100000, 100000), out clone, false);
                            if (clone != null) {
                                monsterTeam3 = clone.GetComponent<ActorBase>();
                                monsterTeam3.CardAttr.ServerHandle = 3ul;
                                clone.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses may override this; here it returns the handle from the appearance message for
        /// every index.
        /// </summary>
        protected virtual ulong GetServerHandleOfOtherPlayer(MsgData_sOtherActorAppear actorAppear, int index)
        {
            return actorAppear.handle;
        }

        /// <summary>
        /// 加载远程玩家
        /// </summary>
        /// <param name="actorid"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override ActorBase LoadPlayerOther(int actorid, int index, bool bPreload = false)
        {
            ActorBase newActor = null;
            GameObject newGo = null;
            // Returns null for slot indexes 3 and up, or when no view data has arrived yet.
            if (index >= 3 || GameMgr.ActorViewDict.Count == 0) {
                return newActor;
            }
            //寻找视野信息
            MsgData_sActorViewActorData actorView = FindViewActorData(actorid);
            if (actorView != null) {
                MsgData_sOtherActorAppear actorAppear = FindActorAppear(actorView.actorid);
                if (actorAppear == null) {
                    return newActor;
                }

                //通过状态来判断是否更新列表中的实体
                PlayerAttr attr = null;
                // The same handle is used to find the online player, is stored on the attributes
                // and later on the spawned actor.
                ulong serverHandle = GetServerHandleOfOtherPlayer(actorAppear, index);
                OnlineGamePlayer onlinePlayer = FindOnlineGamePlayerByServerHandle(serverHandle);
                if (onlinePlayer != null) {
                    attr = GetPlayerAttr(onlinePlayer.QingYuanAttrs, actorView, index);
                }
                if (attr == null) {
                    return newActor;
                }

                attr.ServerHandle = serverHandle;

                TeamMember member = null;
                if (onlinePlayer != null) {
                    if (onlinePlayer.QingYuanAttrs != null) {
                        attr.SetQingYuanHeroes(onlinePlayer.QingYuanAttrs);
                    } else {
                        LogMgr.UnityWarning("QingYuanAttrs is not init for this remote player, actorid: " + actorid);
                    }

                    member = onlinePlayer.FindTeamMember(attr.ResID);
                    // The first time a member is seen, its HP starts at the card's maximum and the
                    // member is marked initialized, so later loads keep the stored HP.
                    if (member != null && !member.IsInit) {
                        member.Hp = attr.MaxHP;
                        member.IsInit = true;
                    }
                }

                // The creature is pushed to the object pool before the preload check, so a preload
                // call prepares the pool without spawning.
                Card cardInfo = CsvLoader.GetRecordCard(attr.ResID);
                CoreEntry.gObjPoolMgr.PushToPool(cardInfo.creatureID);
                if (bPreload) {
                    return newActor;
                }
                // 这里的位置，等到协议来的时候，再设置位置
                Vector3 spawnPoint = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                CoreEntry.gGameMgr.SpawnMonster(cardInfo.creatureID, spawnPoint, out newGo, false);
                if (newGo != null) {
                    OnlineGamePlayer Player = FindOnlineGamePlayerByServerHandle(serverHandle);
                    if (Player != null) {
                        Player.Obj = newGo;
                    }
                    ActorBase actorBase = newGo.GetComponent<ActorBase>();
                    if (actorBase != null) {
                        EnmeyList.Add(actorBase);
                        newActor = actorBase;
                        Vector3 startPos = GetRemotePlayerPosition(actorAppear);
                        BaseTool.SetPosition(newGo.transform, new Vector3(startPos.x, startPos.y, startPos.z));

                        actorBase.actorType = ActorType.AT_REMOTE_PLAYER;
                        // Team 3 is the default and is replaced by the online player's camp when
                        // one was found.
                        actorBase.TeamType = 3;
                        if (onlinePlayer != null) {
                            actorBase.TeamType = onlinePlayer.CampIndex;

                            HealthBase health = actorBase.HealthFrame;
                            if (health != null) {
                                // 这个地方是给头顶血条设置颜色，非常不和谐
                                // 血条组件经过几次版本修改，逻辑太绕，暂时无法理清
                                health.Reset();
                                if (actorBase.TeamType == localPlayerCampIndex) {
                                    health.setBlue();
                                } else {
                                    health.setRed();
                                }
                            }
                        }

                        // With an AI opponent the player is marked as AI; human opponents have
                        // their agent disabled because movement comes from replication, while AI
                        // players get a PvP agent.
                        if (IsUseAI) {
                            Player.IsAI = true;
                        }
                        ActorAgent agent = actorBase.GetComponent<ActorAgent>();
                        if (Player.IsAI == false) {
                            agent.enabled = false;
                        } else {
                            PlayerObject pObj = actorBase.GetComponent<PlayerObject>();
                            if (pObj != null) {
                                pObj.InitPlayerPVPAgent();
                            }
                        }

                        actorBase.CardAttr = attr;
                        actorBase.mainActorObject.CardAttr = attr;
                        // HP starts at the card maximum and is replaced by the team member's
                        // stored HP when a member exists.
                        actorBase.curHp = actorBase.CardAttr.MaxHP;
                        if (member != null) {
                            actorBase.curHp = member.Hp;
                        } else {
                            LogMgr.LogError("FindTeamMember == null");
                        }
                        if (actorBase.actorCreatureInfo.battleSpeed > 0) {
                            actorBase.CardAttr.Speed = actorBase.actorCreatureInfo.battleSpeed;
                            actorBase.mainActorObject.SetSpeed(actorBase.CardAttr.Speed);
                        }
                        // 突进型指引按钮，需要第一个主角色位置判断
                        actorBase.Addbuff(50010, actorBase, 0, true);
                    }
                }
            }
            return newActor;
        }

        private void GE_MSG_OTHERACTOR_APPEAR(GameEvent ge, EventParameter paramter)
        {
            if (MatchingShow == false) {
                return;
            }
            MsgData_sOtherActorAppear actorappear = paramter.msgParameter as MsgData_sOtherActorAppear;
            // Appearances are ignored after Exit until a sign-up sync changes m_mapid, and
            // duplicates of an already recorded entity are dropped.
            if (m_mapid == 1) {
                return;
            }
            if (FindActorAppear((int)actorappear.entityid) != null) {
                return;
            }
            ProcessWhenOtherActorAppears(actorappear);
        }

        /// <summary>
        /// Coroutine that loads one remote player once its view data has arrived.
        /// </summary>
        private IEnumerator LoadOneOtherPlayer(MsgData_sOtherActorAppear data)
        {
            Debug.LogError("CoreEntry.gCurrentMapDesc.functionSystem :" + CoreEntry.gCurrentMapDesc.functionSystem);
            // 这个databuffer有可能会很晚才服务器返回，导致掉线时，找不到topleveldata返回值
            while (GameMgr.ActorViewDict.ContainsKey((int)data.entityid) == false) {
                if (CoreEntry.gCurrentMapDesc.functionSystem != (sbyte)FunctionSystem) {
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            // The map is checked again after the loop because the view data may arrive just after
            // a map change.
            if (CoreEntry.gCurrentMapDesc.functionSystem != (sbyte)FunctionSystem) {
                yield break;
            }
            MsgData_sActorViewActorData actorView = GameMgr.ActorViewDict[(int)data.entityid];
            if (actorView != null) {
                ProcessOneOtherPlayer(actorView);
            }
        }

        /// <summary>
        /// Creates or updates the OnlineGamePlayer for a viewed actor, which needs a recorded
        /// appearance; the first time it builds the player and members, later calls switch to the
        /// currently living card.
        /// </summary>
        protected virtual void PrepareOtherPlayerInfo(MsgData_sActorViewActorData actorView)
        {
            OnlineGamePlayer onlineGamePlayer = this.FindOnlinePlayer(this.PlayerList, actorView.actorid);
            if (actorView != null) {
                MsgData_sOtherActorAppear actorAppear = FindActorAppear(actorView.actorid);
                if (actorAppear != null) {

                    // A new player takes its camp from RemotePlayerInfoList and gets one member
                    // for each pet that is in team 1, each with placeholder HP 1; LoadPlayerOther
                    // sets the real HP later.
                    if (onlineGamePlayer == null) {
                        // 初始化玩家数据
                        onlineGamePlayer = new OnlineGamePlayer();
                        onlineGamePlayer.ActorID = actorView.actorid;
                        onlineGamePlayer.CardIndex = 0;

                        MsgData_1v1TargetItemInfo targetItemInfo = FindRemotePlayerInfoByActorId(onlineGamePlayer.ActorID);
                        if (targetItemInfo != null) {
                            onlineGamePlayer.CampIndex = targetItemInfo.camp;
                        }
                        onlineGamePlayer.QingYuanAttrs = ChallengeTeamManager.InitRemoteRealPlayerAttrList(actorView);
                        this.PlayerList.Add(onlineGamePlayer);
                        // Card indexes of the members are recomputed after each member is added.
                        for (int i = 0; i < actorView.petcnt; i++) {
                            MsgData_stPetData petInfo = actorView.pets[i];
                            if (petInfo != null && NetLogicGame.Instance.isInTeam(petInfo.teamlist, 1)) {
                                TeamMember teamMember = new TeamMember();
                                teamMember.Hp = 1;
                                teamMember.ID = petInfo.petid;
                                teamMember.PetUid = petInfo.petuid;
                                teamMember.TeamList = petInfo.teamlist;
                                onlineGamePlayer.Members.Add(teamMember);
                                onlineGamePlayer.InitCardIndexOfMembers();
                            }
                        }
                    } else {
                        // 没有断线重连，玩家可以移动
                        MsgData_stPetData mainPlayer;
                        bool isInDyingState = false;
                        // For a known player, GetCurrentLivingCardIndex picks the active pet and
                        // reports whether it is dying; -1 means none, and then nothing is
                        // switched.
                        int curIndex = GetCurrentLivingCardIndex(actorView, out mainPlayer, ref isInDyingState);
                        if (curIndex > -1) {
                            TeamMember member = onlineGamePlayer.FindTeamMemberByPetID(mainPlayer.petuid);
                            if (member != null && member.Obj != null) {
                                // 进入当前玩家必须切换，注意切换角色，在Monster.cs脚本Do Entering-play中，需要更新
                                if (member.Obj != onlineGamePlayer.Obj) {
                                    // 隐藏正在使用的玩家，换成频次最高的玩家
                                    GameObject transerForm = onlineGamePlayer.Obj;
                                    // The old body is removed from the world and deactivated
                                    // before the new one is enabled.
                                    if (transerForm != null) {
                                        ActorBase transerActorBase = transerForm.GetComponent<ActorBase>();
                                        if (transerActorBase != null) {
                                            transerActorBase.DisableInWorld();
                                        }
                                        transerForm.SetActive(false);
                                    }
                                    GameObject transTo = member.Obj;
                                    ActorBase transActorBase = member.Obj.GetComponent<ActorBase>();
                                    if (transActorBase != null) {
                                        transActorBase.EnableInWorld();
                                        // HP from the server is applied only when the pet is not
                                        // dying, and the health bar is refreshed after it.
                                        if (!isInDyingState) {
                                            transActorBase.curHp = mainPlayer.hp;
                                        }

                                        // 死亡后复活
                                        PlayerHeath ph = transActorBase.GetComponent<PlayerHeath>();
                                        if (ph != null) {
                                             ph.RefreshHp();
                                        }
                                    }
                                    transTo.SetActive(true);
                                    // The new body takes over the old body's position and rotation
                                    // so the switch does not jump, when there was an old body.
                                    if (transerForm != null) {
                                        // Position and rotation are copied only when there was an
                                        // old body.
                                        BaseTool.SetPosition(transTo.transform, transerForm.transform.position);
                                        transTo.transform.rotation = transerForm.transform.rotation;
                                    }
                                    // The new body becomes the player's object, so later switches
                                    // and handle updates target it.
                                    onlineGamePlayer.Obj = transTo;
                                } else {
                                    // 目前需要门客的刷新，需要添加血量刷新
                                    GameObject transTo = onlineGamePlayer.Obj;
                                    if (transTo != null) {
                                        transTo.SetActive(true);
                                        ActorBase transActorBase = transTo.GetComponent<ActorBase>();
                                        if (transActorBase != null) {
                                            transActorBase.EnableInWorld();
                                            if (!isInDyingState) {
                                                transActorBase.curHp = mainPlayer.hp;
                                            }

                                            // 死亡后复活
                                            PlayerHeath ph = transActorBase.GetComponent<PlayerHeath>();
                                            if (ph != null) {
                                                ph.RefreshHp();
                                            }
                                        }
                                    }
                                }
                            } else {
                                // 上阵角色不存在，则隐藏
                                if (onlineGamePlayer.Obj != null) {
                                    // With no loaded body for the active pet, the current body is
                                    // hidden and removed from the world.
                                    ActorBase objActorbase = onlineGamePlayer.Obj.GetComponent<ActorBase>();
                                    if (objActorbase != null) {
                                        objActorbase.DisableInWorld();
                                    }
                                    onlineGamePlayer.Obj.SetActive(false);
                                }
                            }
                        }
                    }

                    // Every call refreshes the player's handle, the body's server handle and
                    // clears the player's disconnected flag.
                    onlineGamePlayer.Handle = actorAppear.handle;
                    if (onlineGamePlayer.Obj != null) {
                        ActorBase actor = onlineGamePlayer.Obj.GetComponent<ActorBase>();
                        if (actor != null) {
                            actor.CardAttr.ServerHandle = actorAppear.handle;
                        }
                    }
                    onlineGamePlayer.IsDisconnected = false;
                }
            }
        }

        protected virtual ActorBase ProcessOneOtherPlayer(MsgData_sActorViewActorData actorView)
        {
            // The player record must exist before LoadPlayerOther, which looks it up by server
            // handle; this loads slot 0 only.
            PrepareOtherPlayerInfo(actorView);
            return LoadPlayerOther(actorView.actorid, 0);
        }

        private void GE_MSG_1V1_Moba_TARGETACTORID(GameEvent ge, EventParameter paramter)
        {
            MsgData_sRealTimePK1v1TargetInfo Msg = paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo;
            if (Msg != null) {
                // Only the first opponent entry is recorded; its isrot field decides whether the
                // opponent is AI (non-zero) or human.
                localPlayerCampIndex = Msg.selfcamp;
                MsgData_1v1TargetItemInfo item = Msg.items[0];
                if (item != null) {
                    RemotePlayerInfoList.Add(item);
                    this.IsUseAI = item.isrot == 0 ? false : true;
                }
                ProcessTargetActorInfo(Msg);
            }
        }

        protected virtual void ProcessTargetActorInfo(MsgData_sRealTimePK1v1TargetInfo data)
        { }

        /// <summary>
        /// 通过剧情，进入游戏后的等待阶段
        /// </summary>
        public void BeginWaitingStartGame()
        {
            IsWaitingStartGame = true;
        }

        private void GE_MSG_1V1_Moba_FINISH(GameEvent ge, EventParameter paramter)
        {
            // A finish received while waiting to start is stored; the result is a win unless the
            // message says iswin 0, and it is shown later by NeedWaitingRemotePlayer.
            if (IsWaitingStartGame) {
                IsFinishedBeforeLoading = true;
                IsWinBeforeLoading = true;
                MsgData_sRealTimePK1v1Finish data = paramter.msgParameter as MsgData_sRealTimePK1v1Finish;
                if (data != null) {
                    this.extraDataBeforeLoading.items = data.items;
                    if (data.iswin == 0) {
                        IsWinBeforeLoading = false;
                    }
                }
            }

            // During a running fight the result is shown after a delay; before the fight has
            // started nothing more happens here.
            if (IsStart() == false) {
                return;
            }
            if (paramter != null) {
                MsgData_sRealTimePK1v1Finish Msg = paramter.msgParameter as MsgData_sRealTimePK1v1Finish;
                if (Msg != null) {
                    JiesuanExtraData extraData = new JiesuanExtraData();
                    // Score change comes from the global config, win or lose value. Example: a
                    // current rank score of 1000 and a win value of 20 give currScor 1020.
                    if (FunctionSystem == MapDesc.FunctionSystemEnum.MO || FunctionSystem == MapDesc.FunctionSystemEnum.MO3) {
                        if (Msg.iswin == 1) {
                            extraData.addScor = CsvMgr.GetGlobalConfig().GongChengWinRank;
                        } else {
                            extraData.addScor = CsvMgr.GetGlobalConfig().GongChengLoseRank;
                        }
                        extraData.currScor = (int)WinningStreakMgr.Instance.OnGetPvpScoreRankInfo() + extraData.addScor;
                    }
                    extraData.items = Msg.items;
                    // The coroutine handle is stored so Exit can cancel the result.
                    DelayResultHandle = DelayResult(Msg.iswin, extraData);
                    CoreEntry.Helper.StartCoroutine(DelayResultHandle);
                }
            }
        }

        private IEnumerator DelayResult(int iswin, JiesuanExtraData extraData)
        {
            // The result screen opens 5.5 seconds after the finish message, with an analytics
            // event logged first for the MO and MO3 modes.
            yield return new WaitForSeconds(5.5f);
            if (iswin == 1) {
                // 方便埋点的再指几处重要点
                if (FunctionSystem == MapDesc.FunctionSystemEnum.MO) {
                    DataAnalyser.instance.OnEvent("实时1V1攻城战结束", "胜利");
                } else if (FunctionSystem == MapDesc.FunctionSystemEnum.MO3) {
                    DataAnalyser.instance.OnEvent("实时3V3攻城战结束", "胜利");
                }

                JiesuanMgr.KOFResult(true, extraData);
            } else {
                // 方便埋点的再指几处重要点
                if (FunctionSystem == MapDesc.FunctionSystemEnum.MO) {
                    DataAnalyser.instance.OnEvent("实时1V1攻城战结束", "失败");
                } else if (FunctionSystem == MapDesc.FunctionSystemEnum.MO3) {
                    DataAnalyser.instance.OnEvent("实时3V3攻城战结束", "失败");
                }

                JiesuanMgr.KOFResult(false, extraData);
            }
        }

        private void GE_MSG_ENTITYMOVE(GameEvent ge, EventParameter parameter)
        {
            if (IsStart() == false) {
                return;
            }
            MsgData_sEntityMove msg = parameter.msgParameter as MsgData_sEntityMove;

            Replicated_EntityMove(msg);
        }

        private void GE_MSG_SKILLRESULT(GameEvent ge, EventParameter parameter)
        {
            if (IsStart() == false) {
                return;
            }
            MsgData_sSkillResult msg = parameter.msgParameter as MsgData_sSkillResult;
            if (msg == null) {
                return;
            }

            // Replicated damage only updates the first result item, and only when that actor's
            // card ResID equals the item's petconfigid; HP is set from the server before the
            // health bar refresh.
            if (IsReplicatedDamage(msg.skillid))
            {
                // A replicated damage result with no items is ignored.
                if (msg.count == 0) {
                    return;
                }
                IActorObject actorInfo = CoreEntry.gGameMgr.GetActorObjectByHandle(msg.items[0].handle);
                if (actorInfo != null)
                {
                    ActorBase actorBase = actorInfo.actorBase;
                    if (actorBase.CardAttr.ResID == msg.items[0].petconfigid)
                    {
                        actorBase.curHp = msg.items[0].hp;

                        PlayerHeath health = actorBase.GetComponent<PlayerHeath>();
                        if (health != null) {
                            health.RefreshHp();
                            // The revive skill also plays the revive on remote actors; the local
                            // player is skipped.
                            if (msg.skillid == ReplicatedActorRevive && !actorBase.IsLocalPlayer()) {
                                health.DoRevive();
                            }
                        }

                        Replicated_BeHit(actorBase, msg);
                    }
                }
            } else {
                // Any other skill id is replayed as a skill cast.
                Replicated_CastSkill(msg);
            }
        }

        /// <summary>
        /// find attacker actor
        /// </summary>
        /// <param name="attackHandle"></param>
        /// <returns></returns>
        protected override ActorBase Find_RelicatedActor(ulong attackHandle)
        {
            // Lookup order: base managers first, then towers by their assigned server handle, then
            // the hidden team clones for handles 1 and 3. Among towers with the same handle, the
            // last one in TowerList wins.
            ActorBase targetActor = base.Find_RelicatedActor(attackHandle);
            
            // 炮塔
            if (targetActor == null) {
                for (int i = 0; i < TowerList.Count; i++) {
                    ActorBase actorBase = TowerList[i].actorBase;
                    if (actorBase != null && actorBase.CardAttr != null && actorBase.CardAttr.ServerHandle == attackHandle)
                    {
                        // 已经计算好的，营地建筑，需要添加判断阵营的逻辑
                        targetActor = actorBase;
                    }
                }
            }

            if (targetActor == null) {
                if (attackHandle == 1ul) {
                    targetActor = monsterTeam1;
                } else if (attackHandle == 3ul) {
                    targetActor = monsterTeam3;
                }
            }

            // 再去找其他的类型
            return targetActor;
        }

        public void GE_PLAYER_MOVE_BEGIN(GameEvent ge, EventParameter paramter)
        {
            // Movement of players is replicated only against a human opponent.
            if (IsUseAI == false) {
                MsgData_sEntityMove msg = paramter.msgParameter as MsgData_sEntityMove;
                PlayerBeginToMove(paramter.goParameter, msg);
            }
        }

        public void GE_PLAYER_MOVE_STOP(GameEvent ge, EventParameter paramter)
        {
            if (IsUseAI == false) {
                PlayerEndMoving(paramter.goParameter);
            }
        }

        /// <summary>
        /// 别人的值变化，在这里添加
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="paramter"></param>
        public void GE_DAMAGE_CHANGE(GameEvent ge, EventParameter paramter)
        {
            // Damage is forwarded only in a running fight and in server mode.
            if (IsStart() == false) {
                return;
            }
            if (IsUseAI == true) {
                return;
            }
            if (paramter != null && paramter.goParameter != null) {
                GameObject attackerObj = paramter.goParameter;
                GameObject targetObj = paramter.goParameter1;
                ActorBase attacker = paramter.objParameter as ActorBase;
                ActorBase target = paramter.objParameter1 as ActorBase;
                if (attacker != null && target != null && attackerObj != null && targetObj != null) {
                    // A remote attacker counts only when hitting the local player, and only if it
                    // is a player or an NPC tower. A local attacker counts only against non-player
                    // targets, so player-on-player hits from the local side are not forwarded
                    // here.
                    if (attacker.IsLocalPlayer() == false) {
                        if (target.IsLocalPlayer() == true) {
                            if (SkillTargetSelector.IsPlayer(attacker)) {
                                AttackStateDamage(targetObj, attackerObj, paramter.intParameter1, paramter.intParameter2, 0);
                            } else if (attacker.m_actorType == ActorType.AT_NPC && attacker.m_bIsTower) {
                                AttackStateDamage(targetObj, attackerObj, paramter.intParameter1, paramter.intParameter2, 0);
                            }
                        }
                    } else {
                        if (!SkillTargetSelector.IsPlayer(target)) {
                            AttackStateDamage(targetObj, attackerObj, paramter.intParameter1, paramter.intParameter2, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles deaths only in a running MOBA fight, and skips common monsters, mechanics and
        /// summons.
        /// </summary>
        public override void OnPlayerDeath(ActorBase actorBase)
        {
            if (IsStart() == false) {
                return;
            }
            if (CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_MOBA) {
                return;
            }
            if (isUnimportantActor(actorBase) == true) {
                return;
            }
            if (actorBase.m_bSummonMonster) {
                return;
            }

            // Non-tower deaths raise a kill event for the battle UI; tower deaths move the camera.
            if (actorBase.m_bIsTower == false) {
                EventParameter param = new EventParameter();
                param.objParameter = actorBase;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_BATTLE_KILLED, param);
            } else {
                PullCamera(actorBase);
            }

            // 实时3V3，添加模拟AI判断
            if (IsUseAI && actorBase != null) {
                // In AI mode the client reports the match end itself when the index-1 tower dies:
                // a loss if the tower was in the local camp, a win otherwise.
                MonsterObject monster = actorBase.mainActorObject as MonsterObject;
                if (monster != null && monster.m_bIsTower && monster.IndexAsTower == 1) {
                    // 已经监测到炮塔死亡,这个是NPC类型，monster.m_skillEvent单独模拟死亡时，需要选择他自己
                    if (actorBase.m_TeamType == localPlayerCampIndex) {
                        NetLogicGame.Instance.sendReqRealTimePKRotFinishMoba(false);
                    } else {
                        NetLogicGame.Instance.sendReqRealTimePKRotFinishMoba(true);
                    }
                }
            }
        }

        public override void OnChangeMainCharacter(GameObject curObj)
        {
        }

        public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            // The loaded player faces the midpoint between both spawn points. Example: spawns at
            // (0,0,0) and (10,0,20) give the point (5,0,10).
            BaseAttr attr = base.OnLoadPlayer(teamMgr, playerPoints, out obj, out outActorBase);
            // 朝向的设置，是可以不断设置的
            Vector3 destPos = (CoreEntry.gGameDBMgr.EnemyPlayerSpawnPoint.pos + CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos) * 0.5f;
            obj.transform.LookAt(destPos);
            OnAfterLoadLocalPlayer(obj, outActorBase, attr.ResID, obj.transform.position, playerPoints[0].angle);
            return attr;
        }

        /// <summary>
        /// 加载本地玩家的负责逻辑写在这里，是可以重写的
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="outActorBase"></param>
        public virtual void OnAfterLoadLocalPlayer(GameObject obj, ActorBase outActorBase, int resID, Vector3 pos, Vector3 eulerAngle)
        {
            // Registers the local player in PlayerList with the local camp and the main role's
            // handle, then builds its team members.
            OnlineGamePlayer onlineGamePlayer = new OnlineGamePlayer();
            if (onlineGamePlayer != null) {
                PlayerList.Add(onlineGamePlayer);
                onlineGamePlayer.Obj = obj;
                onlineGamePlayer.Actor = outActorBase;
                onlineGamePlayer.IsLocalPlayer = true;
                onlineGamePlayer.CampIndex = this.localPlayerCampIndex;
                if (onlineGamePlayer.Actor != null) {
                    onlineGamePlayer.Actor.TeamType = onlineGamePlayer.CampIndex;
                    onlineGamePlayer.Actor.m_AiInfo.m_AttackObj = null;
                }
                // Only the first non-null card of the current team is added, because of the break
                // below.
                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++) {
                    BaseAttr attr = CardMgr.Instance.CurTeam[i];
                    if (attr == null) {
                        continue;
                    }
                    TeamMember teamMember = new TeamMember();
                    if (teamMember != null) {
                        teamMember.ID = attr.ResID;
                        teamMember.Hp = attr.MaxHP;
                        teamMember.PetUid = attr.ServerID;
                        teamMember.IsInit = true;
                        onlineGamePlayer.Members.Add(teamMember);
                        // If that card is the one just loaded, the existing object is reused;
                        // otherwise a new body is spawned at the same position and angle with the
                        // main role's handle.
                        if (resID == teamMember.ID) {
                            teamMember.Obj = obj;
                            teamMember.Actor = outActorBase;
                        } else {
                            GameObject tempObj = null;
                            CoreEntry.gTeamMgr.SpawnPlayer(teamMember.ID, pos, eulerAngle, out tempObj);
                            teamMember.Obj = tempObj;
                            if (tempObj != null) {
                                ActorBase actorBase = tempObj.GetComponent<ActorBase>();
                                if (actorBase != null) {
                                    actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;
                                }
                                teamMember.Actor = actorBase;
                            }
                        }
                        // The member's body is put into auto-move mode.
                        PlayerObject tempPlayer = teamMember.Obj.GetComponent<PlayerObject>();
                        if (tempPlayer != null) {
                            tempPlayer.m_bAutoMove = true;
                            tempPlayer.InitAutoMove();
                        }
                        break;
                    }
                }
                // Card indexes are computed after all members are in place.
                onlineGamePlayer.Handle = MainRole.Instance.handle;
                onlineGamePlayer.InitCardIndexOfMembers();
            }

            Test();
        }

        public void Test()
        { }

        public override void AttackStateEnter(IActorObject attackObj, int skillID)
        {
            if (IsUseAI == false) {
                base.AttackStateEnter(attackObj, skillID);
            }
        }

        public override void OnLoadOtherPlayer()
        {
            // For each appearance with view data, slots 0, 1 and 2 are tried in order until one
            // loads; only slot 0 is recorded as the visible main body.
            NextPlayerOtherIndex = 0;
            int maxPos = FindViewActorPos();
            maxPos--;
            for (int i = 0; i < ActorAppearList.Count; i++) {
                MsgData_sActorViewActorData actorView = FindViewActorData((int)ActorAppearList[i].entityid);
                if (actorView != null) {
                    PrepareOtherPlayerInfo(actorView);
                    bool alreadyFound = false;
                    ActorBase newActor = null;
                    ActorBase pos0 = LoadPlayerOther(actorView.actorid, 0);
                    if (pos0 != null) {
                        // 这个地方对玩家逻辑有强关联，以后可以战斗的逻辑，需要逐一拆分
                        RecordOtherPlayer(actorView.actorid, pos0.gameObject, true, 0);
                        alreadyFound = true;
                        newActor = pos0;
                    }
                    // Later slots are tried only when the earlier ones produced no actor.
                    if (alreadyFound == false) {
                        ActorBase pos1 = LoadPlayerOther(actorView.actorid, 1);
                        if (pos1 != null) {
                            RecordOtherPlayer(actorView.actorid, pos1.gameObject, false, 1);
                            alreadyFound = true;
                            newActor = pos1;
                        }
                    }
                    if (alreadyFound == false) {
                        ActorBase pos2 = LoadPlayerOther(actorView.actorid, 2);
                        if (pos2 != null) {
                            RecordOtherPlayer(actorView.actorid, pos2.gameObject, false, 2);
                            alreadyFound = true;
                            newActor = pos2;
                        }
                    }

                    // The loaded actor becomes the player's current body.
                    OnlineGamePlayer onlinePlayer = FindOnlinePlayer(actorView.actorid);
                    if (onlinePlayer != null && newActor != null) {
                        onlinePlayer.Obj = newActor.gameObject;
                        onlinePlayer.Actor = newActor;
                    }
                } else {
                    Debug.LogError("OnLoadOtherPlayer: viewActorData is null.");
                }
            }
            // 告诉服务器，我开始了MOBA游戏
            NetLogicGame.Instance.sendRealTimePK1v1ReadyMoba();
        }

        /// <summary>
        /// Links a loaded body to the team member with the same card ResID, copies its HP, and
        /// shows it only when it is the main body.
        /// </summary>
        public virtual void RecordOtherPlayer(int actorid, GameObject otherPlayer, bool isMainPlayer, int index)
        {
            if (otherPlayer != null) {
                IActorObject actorObj = otherPlayer.GetComponent<IActorObject>();
                if (actorObj != null) {
                    ActorBase actionBase = actorObj.actorBase;
                    OnlineGamePlayer onlineGamePlayer = FindOnlinePlayer(actorid);
                    if (actorObj.CardAttr != null) {
                        // The player record must exist before this is called; OnLoadOtherPlayer
                        // creates it through PrepareOtherPlayerInfo.
                        TeamMember hero = onlineGamePlayer.FindTeamMember(actorObj.CardAttr.ResID);
                        if (hero != null) {
                            hero.Obj = otherPlayer;
                            if (actionBase != null) {
                                hero.Hp = actionBase.curHp;
                                actionBase.DisableInWorld();
                                if (isMainPlayer) {
                                    actionBase.EnableInWorld();
                                    otherPlayer.SetActive(true);
                                } else {
                                    actionBase.DisableInWorld();
                                    otherPlayer.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The server reports the opponent ready, which ends the waiting state.
        /// </summary>
        private void GE_MSG_1V1_Moba_Ready(GameEvent ge, EventParameter paramter)
        {
            this.needWaitngRemotePlayer = false;
        }

        /// <summary>
        /// A PvP agent is needed only against an AI opponent.
        /// </summary>
        public override bool NeedCreatePVPPlayerAgent()
        {
            return IsUseAI;
        }

        /// <summary>
        /// Must be called before polling NeedWaitingRemotePlayer, since the 20-second limit is
        /// measured from this time.
        /// </summary>
        public override void StartWaitingRemotePlayer()
        {
            this.startWaitingSecond = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Polled while loading; waiting ends on the ready message, an AI opponent, a result
        /// received before loading, or after 20 seconds. Example: start at 100.0, a poll at 120.5
        /// stops waiting.
        /// </summary>
        public override bool NeedWaitingRemotePlayer()
        {
            // The stored early result is shown once, and waiting ends with it.
            if (this.IsFinishedBeforeLoading) {
                // 这个逻辑需要等剧情结束播放后再判断
                this.IsFinishedBeforeLoading = false;
                this.needWaitngRemotePlayer = false;
                this.FinishWhenLoading();
            }
            if (IsUseAI) {
                this.needWaitngRemotePlayer = false;
            }
            if (Time.realtimeSinceStartup - startWaitingSecond > 20f) {
                // 20秒，不能同步，就去掉客户端的遮罩。解决服务器不能同步的问题
                this.needWaitngRemotePlayer = false;

            }
            // Each poll that is no longer waiting raises the reset-time event.
            if (!this.needWaitngRemotePlayer) {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_KILLINFO_RESET_TIME, null);    // 同步报菜名之类的与等待状态相关的东西
            }
            return needWaitngRemotePlayer;
        }

        /// <summary>
        /// Shows the result stored by GE_MSG_1V1_Moba_FINISH during the waiting window.
        /// </summary>
        private void FinishWhenLoading()
        {
            // 这个延迟，不能与设置this.waitngRemotePlayer = false，在同一个回调里，会出问题
            // 因为有剧情与战斗同时进入，现在有剧情先播放，播放完成之后，按钮才会出来，在按钮出来铁和之前，会导致出错，丢包问题
            if (this.IsWinBeforeLoading) {
                JiesuanMgr.KOFResult(true, extraDataBeforeLoading);
            } else {
                JiesuanMgr.KOFResult(false, extraDataBeforeLoading);
            }
        }

        /// <summary>
        /// Player models are kept on death; all other actors' models are destroyed.
        /// </summary>
        public override bool NeedDestroyModleWhenInDeathState(ActorBase actorBase)
        {
            if (SkillTargetSelector.IsPlayer(actorBase)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Revived actors are moved back to a start position: the local player and teammates to the
        /// local one, opponents to the remote one.
        /// </summary>
        public override void OnActorRevive(ActorBase actorBase)
        {
            if (actorBase != null) {
                // Only the local player sends the revive command to the server.
                if (actorBase.IsLocalPlayer()) {
                    Vector3 localStartPos = GetLocalPlayerPosition();
                    BaseTool.SetPosition(actorBase.transform, localStartPos);
                    //在线pvp-血量发送
                    SendReviveCommand(actorBase);
                } else if (actorBase.TeamType == localPlayerCampIndex) {
                    // 与自己一队的StartPos是不能变的，一定留在左边，如果变了，技能指向自己的队伍，也会出问题
                    Vector3 localStartPos = GetLocalPlayerPosition();
                    BaseTool.SetPosition(actorBase.transform, localStartPos);
                } else {
                    // Opponents are placed with a local position; the others use a world position.
                    Vector3 remoteStartPos = GetRemotePlayerPosition(actorBase);
                    BaseTool.SetLocalPosition(actorBase.transform, remoteStartPos);
                }
                actorBase.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Every actor's model is destroyed 5 seconds after death.
        /// </summary>
        public override float GetDelayDestroyModleTime(ActorBase actorBase)
        {
            return 5.0f;
        }

        /// <summary>
        /// Handles a remote death: it adds 10 battlefield points when the actor is of the main
        /// player's aim type, raises a summon or player death event and plays the die action. The
        /// actor is then removed from every actor's AI info and the PvP agent is disabled.
        /// </summary>
        public override bool OnProcessingRemotePlayerWhenDead(DeathState state, ActorBase mainPlayerActor, ActorBase actorBase)
        {
            if (state != null && mainPlayerActor != null && actorBase != null) {
                if (mainPlayerActor.IsAimActorType(actorBase)) {
                    BattlefieldMgr.Instance.AjustBattlefieldPoints(10);
                }
                // 战斗杀人记录
                EventParameter param = new EventParameter();
                param.intParameter = actorBase.entityid;
                param.intParameter1 = actorBase.resid;
                param.goParameter = actorBase.GetOwnObject();
                if (actorBase.m_bSummonMonster) {
                    actorBase.gEventMgr.TriggerEvent(GameEvent.GE_SUMMON_DEATH, param);
                } else {
                    actorBase.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_DEATH, param);
                }

                actorBase.PlayAction(state.DieAction, true, null);
                var e = CoreEntry.gGameMgr.ActorGameObjectList.GetEnumerator();
                while (e.MoveNext()) {
                    IActorObject blackObj = e.Current.gameObject.GetComponent<IActorObject>();
                    ActorBase blackActor = blackObj.GetComponent<ActorBase>();
                    blackActor.m_AiInfo.RemoveActor(actorBase.entityid);
                }

                PlayerPvpAgent agent = state.GetComponent<PlayerPvpAgent>();
                if (agent) {
                    agent.enabled = false;
                }
            }


            // True is returned whenever the method is called, including when an argument is null.
            return true;
        }

        public override bool NeedLoadMonsterWhenAllDead()
        {
            return false;
        }

        public override bool IsUsingDefaultJiesuanBehavior()
        {
            return false;
        }

        public override bool IsUsingTaskSystem()
        {
            return false;
        }

        /// <summary>
        /// In AI mode every actor may auto-revive; otherwise only the local player may.
        /// </summary>
        public override bool CanAutoRevive(ActorBase actorBase)
        {
            bool returnValue = true;
            if (IsUseAI) {
                return true;
            }
            return returnValue == actorBase.IsLocalPlayer();
        }

        /// <summary>
        /// A trap on the same team as the damaged actor is never set as its hate target.
        /// </summary>
        public override bool CanSetAsHateActor(ActorBase damager, IActorObject attackObj)
        {
            if (attackObj != null) {
                ActorBase attacker = attackObj.actorBase;
                if (attacker != null && damager.TeamType == attacker.TeamType && attacker.m_actorType == ActorType.AT_TRAP) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cached monster level for the match; it keeps the sentinel until first computed and is
        /// reset by Reset.
        /// </summary>
        private int savedMonsterLevel = DefaultMonsterLevel;
        public override bool ShouldGetDynamicMonsterLevel(MonsterAttr attr, ref int level)
        {
            int minLevel = 10000;
            // The first call takes the lowest level among hero players and adds the global
            // match_1V1 offset. Example: local level 30 and remote level 25 with an offset of 2
            // give 27. If no hero is found, the base stays 10000.
            if (savedMonsterLevel == DefaultMonsterLevel) {
                for (int i = 0; i < this.PlayerList.Count; i++) {
                    if (SkillTargetSelector.IsHero(this.PlayerList[i].Actor)) {
                        bool found = false;
                        int heroLevel = 0;
                        if (this.PlayerList[i].IsLocalPlayer) {
                            heroLevel = MainRole.Instance.level;
                            found = true;
                        } else {
                            var actorView = FindViewActorData(this.PlayerList[i].ActorID);
                            if (actorView != null) {
                                heroLevel = actorView.level;
                                found = true;
                            }
                        }
                        if (found && heroLevel < minLevel) {
                            minLevel = heroLevel;
                        }
                    }
                }

                var tmp = CsvMgr.GetGlobalConfig();
                level = minLevel + tmp.match_1V1;
                savedMonsterLevel = level;
            }
            else
            {
                // Later calls reuse the cached level, so every monster in the match gets the same
                // one.
                level = savedMonsterLevel;
            }
            return true;
        }

        /// <summary>
        /// The death effect plays for everyone except the local player.
        /// </summary>
        public override bool ShouldPlayDeathEffect(ActorBase actorBase)
        {
            return !actorBase.IsLocalPlayer();
        }
    }
}
