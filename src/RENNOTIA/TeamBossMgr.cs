/*
 * Runs the client side of the team boss online mode as a singleton created on first use on top of
 * OnlineGameMgr, turning event-bus and network messages into changes on a list of TeamBossPlayer
 * records. OnLoadPlayer and OnAfterLoadLocalPlayer build the local record and spawn one object per
 * team card. GE_MSG_VIEWACTOR creates remote records, and LoadAllOtherPlayers then spawns their
 * cards and leaves slot 0 shown. Each record keeps per-card TeamMember hit points, which card
 * switches, deaths, the death countdown and CheckLost read and write. Replicated skill results
 * feed boss hit points and per-player DamageToBoss, which GetBossHateActor uses to pick the boss
 * target, and most combat handlers stay idle until StartGame has set both EnterScene and
 * FightStart.
 */
using Configs;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class TeamBossMgr : OnlineGameMgr
    {

        public MsgData_sSkyLadderResult BattleResult;

        private static TeamBossMgr mInstance;
        /// <summary>
        /// When false, GE_MSG_ENTITY_APPEAR and GE_MSG_OTHERACTOR_APPEAR ignore their messages;
        /// nothing in this class sets it.
        /// </summary>
        public bool TeamBossMatchingShow;

        /// <summary>
        /// EnterScene and FightStart must both be true for IsStart; StartGame sets both, while
        /// PreExit and Exit clear only FightStart.
        /// </summary>
        public bool EnterScene;
        public bool FightStart;

        /// <summary>
        /// Map id of the current instance, set through SetCurrentMapID; GE_MSG_FUBEN_ON_ENTER_SCENE
        /// compares incoming scene ids against it, and Exit resets it to 0.
        /// </summary>
        public int m_mapid = 0;

        /// <summary>
        /// One record per participant: OnAfterLoadLocalPlayer adds the local one and
        /// GE_MSG_VIEWACTOR adds remote ones. Only Reset clears the list, so the records survive
        /// Exit.
        /// </summary>
        public List<OnlineGamePlayer> PlayerList = new List<OnlineGamePlayer>();

        public int NextPlayerOtherIndex = 0;

        /// <summary>
        /// When true, GE_DAMAGE_CHANGE also applies damage that involves AI players. Test sets it
        /// only while IsTestAI is set, and ClearSettings clears it.
        /// </summary>
        public bool IsMainClientForAI;

        bool IsTestAI = false;
		
        /// <summary>
        /// Set by GE_MSG_SKILLRESULT once replicated damage leaves the boss at 0 hit points or
        /// below; only Reset clears it again.
        /// </summary>
        public bool IsBossDead = false;

        /// <summary>
        /// Boss actors collected after monster loading; only the first entry receives BossHandle.
        /// </summary>
        List<ActorBase> MonsterList = new List<ActorBase>();

        /// <summary>
        /// Server handle of the boss, taken from GE_MSG_ENTITY_APPEAR and reset to 0 by Exit.
        /// </summary>
        ulong BossHandle = 0;

        /// <summary>
        /// True from the end of instance loading until the next OnEnterScene or Reset;
        /// OnChangeMainCharacter does nothing while it is false.
        /// </summary>
        bool SceneHasBeenLoaded = false;

        public override PVP_TYPE GameType
        {
            get
            {
                return PVP_TYPE.PVP_TYPE_TEAM_BOSS;
            }
        }

        public override Configs.MapDesc.FunctionSystemEnum FunctionSystem
        {
            get
            {
                return Configs.MapDesc.FunctionSystemEnum.TEAMBOSS;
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
            get { return "TeamBossSelectUI"; }
        }

        /// <summary>
        /// Ending the game only sends the exit request; local cleanup happens in Exit, which runs
        /// on the GE_FuBen_exit event.
        /// </summary>
        public override void EndGame()
        {
            NetLogicGame.Instance.sendExitFuben();
        }

        /// <summary>
        /// Created on first access and reused for every later access.
        /// </summary>
        public static TeamBossMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new TeamBossMgr();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// The match counts as running only after StartGame; most combat handlers below return at
        /// once otherwise.
        /// </summary>
        public override bool IsStart()
        {
            if (EnterScene && FightStart)
                return true;

            return false;
        }

        public override bool IsUsingServerDeath(ActorBase actorBase)
        {
            return true;
        }

        /// <summary>
        /// Message handlers are wired to the global event manager by event id, and the countdown UI
        /// calls back DeathCountDownFinish under the name TEAMBOSS_COUNT_FINISH.
        /// </summary>
        public override void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITYMOVE, new EventMgr.EventFunction(GE_MSG_ENTITYMOVE));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKILLRESULT, new EventMgr.EventFunction(GE_MSG_SKILLRESULT));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWITCHCARD, new EventMgr.EventFunction(GE_MSG_SWITCHCARD));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_DISAPPEAR, new EventMgr.EventFunction(GE_MSG_ENTITY_DISAPPEAR));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(GE_MSG_VIEWACTOR));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OTHERACTOR_APPEAR, new EventMgr.EventFunction(GE_MSG_OTHERACTOR_APPEAR));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SYNSIGNINFO, new EventMgr.EventFunction(GE_MSG_SYNSIGNINFO));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_FINISH, new EventMgr.EventFunction(GE_MSG_TEAMBOSS_FINISH));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_BEGIN, new EventMgr.EventFunction(GE_PLAYER_MOVE_BEGIN));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_STOP, new EventMgr.EventFunction(GE_PLAYER_MOVE_STOP));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_AFTER_MONSTER_LOADED, new EventMgr.EventFunction(GE_EVENT_AFTER_MONSTER_LOADED));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(GE_MSG_FUBEN_ON_ENTER_SCENE));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, new EventMgr.EventFunction(GE_FuBen_exit));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_DAMAGE_CHANGE, new EventMgr.EventFunction(GE_DAMAGE_CHANGE));


            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_APPEAR, new EventMgr.EventFunction(GE_MSG_ENTITY_APPEAR));


            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINACTOR_CREATE, new EventMgr.EventFunction(GE_MSG_MAINACTOR_CREATE));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, new EventMgr.EventFunction(GE_FuBen_loading_end));

            EventToUI.RegisterEvent("TEAMBOSS_COUNT_FINISH", DeathCountDownFinish);
        }

        void GE_FuBen_exit(GameEvent ge, EventParameter paramter)
        {
            Exit();
        }

        /// <summary>
        /// Tears down per-instance state such as the map id, boss handle, monster list and cached
        /// view and appear records, but keeps PlayerList, EnterScene and IsBossDead; Reset is the
        /// call that drops the player records.
        /// </summary>
        void Exit()
        {
            FightStart = false;
            m_mapid = 0;

            NextPlayerOtherIndex = 0;
            ViewActorDataList.Clear();
            ActorAppearList.Clear();
            BossHandle = 0;
            MonsterList.Clear();
            ClearSettings();
        }

        /// <summary>
        /// Stops the match without clearing anything: IsStart turns false and the combat handlers
        /// go idle, while every record stays for a later Exit or Reset.
        /// </summary>
        void PreExit()
        {
            FightStart = false;
        }

        /// <summary>
        /// During a running match a main-actor creation message carries the local actor's new
        /// server handle, which is written both to the local record and to the card attributes of
        /// its active object.
        /// </summary>
        void GE_MSG_MAINACTOR_CREATE(GameEvent ge, EventParameter paramter)
        {
            if (!IsStart())
            {
                return;
            }

            MsgData_sCreateMainActor msgData = paramter.msgParameter as MsgData_sCreateMainActor;

            if (msgData != null)
            {
                TeamBossPlayer player = FindSelfTeamBossPlayer();
                if (player != null)
                {
                    player.Handle = msgData.handle;
                    IActorObject actorObject = player.Obj.GetComponent<IActorObject>();
                    // player.Obj is the card currently shown, so only that card gets the new
                    // handle here.
                    actorObject.CardAttr.ServerHandle = msgData.handle;
                }
            }
        }

        /// <summary>
        /// A sign-up sync that names a map drops the cached view and appear records, so entries
        /// from an earlier instance are not matched again.
        /// </summary>
        void GE_MSG_SYNSIGNINFO(GameEvent ge, EventParameter paramter)
        {
            MsgData_sSynToSignUpInfo msgData = paramter.msgParameter as MsgData_sSynToSignUpInfo;

            if (msgData.mapid != 0)
            {
                ViewActorDataList.Clear();
                ActorAppearList.Clear();
            }
        }

        public void SetCurrentMapID(int mapId)
        {
            m_mapid = mapId;
        }

        /// <summary>
        /// A scene entry for the expected map stores the message and its x and y as the start
        /// position; entering any other map while the match runs stops it through PreExit.
        /// </summary>
        void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEnterScene msgData = parameter.msgParameter as MsgData_sEnterScene;
            if (msgData == null)
            {
                return;
            }
            if (msgData.mapid == m_mapid)
            {
                msgEnterScene = msgData;
                StartPosition.x = msgData.x;
                StartPosition.y = msgData.y;
            }
            else if (IsStart())
            {
                PreExit();
            }
        }

        /// <summary>
        /// Every entity-appear message that arrives while TeamBossMatchingShow is true overwrites
        /// BossHandle. Whichever of this and GE_EVENT_AFTER_MONSTER_LOADED comes second completes
        /// the binding, because both call SetBossServerHandle and it does nothing while MonsterList
        /// is empty.
        /// </summary>
        public void GE_MSG_ENTITY_APPEAR(GameEvent ge, EventParameter paramter)
        {
            if (!TeamBossMatchingShow)
            {
                return;
            }

            MsgData_sEntityAppear msgData = paramter.msgParameter as MsgData_sEntityAppear;
            if (msgData != null)
            {
                BossHandle = msgData.handle;
                SetBossServerHandle();
            }
        }

        /// <summary>
        /// Rebuilds MonsterList from the loaded actor objects, keeping only those typed AT_BOSS,
        /// then applies whatever boss handle has been received so far.
        /// </summary>
        public void GE_EVENT_AFTER_MONSTER_LOADED(GameEvent ge, EventParameter paramter)
        {
            if (!IsStart())
            {
                return;
            }

            // Clearing first keeps a repeated load event from adding the same bosses twice.
            MonsterList.Clear();

            List<GameObject> goList = CoreEntry.gGameMgr.ActorGameObjectList;
            for (int i = 0; i < goList.Count; ++i)
            {
                ActorBase actorBase = goList[i].GetComponent<ActorBase>();
                if (actorBase != null && actorBase.actorType == ActorType.AT_BOSS)
                {
                    MonsterList.Add(actorBase);
                }
            }
            SetBossServerHandle();
        }

        /// <summary>
        /// Writes BossHandle into the first boss's card attributes; with no boss loaded it does
        /// nothing, and before any appear message it writes 0.
        /// </summary>
        void SetBossServerHandle()
        {
            if (MonsterList.Count > 0)
            {
                IActorObject actorObject = MonsterList[0].GetComponent<IActorObject>();
                if (actorObject != null)
                {
                    actorObject.CardAttr.ServerHandle = BossHandle;
                }
            }
        }

        /// <summary>
        /// Makes this client the AI controller only when IsTestAI is set; OnAfterLoadLocalPlayer
        /// calls it as its last step.
        /// </summary>
        public void Test()
        {
            if (IsTestAI)
            {
                IsMainClientForAI = true;
            }
        }

        /// <summary>
        /// From here on OnChangeMainCharacter may act. Every local member whose object is not the
        /// active one is hidden and removed from the world, so only one card of the local team is
        /// visible at a time.
        /// </summary>
        public void GE_FuBen_loading_end(GameEvent ge, EventParameter paramter)
        {
            SceneHasBeenLoaded = true;

            TeamBossPlayer player = FindSelfTeamBossPlayer();
            if (player != null)
            {
                ActorBase baseActor = null;
                for (int i = 0; i < player.Members.Count; ++i)
                {
                    if (player.Members[i].Obj != player.Obj)
                    {
                        player.Members[i].Obj.SetActive(false);
                        baseActor = player.Members[i].Obj.GetComponent<ActorBase>();
                        if (baseActor != null)
                        {
                            baseActor.DisableInWorld();
                        }
                    }
                }
            }

            // The joystick is shown only if the match has already started by the time loading
            // ends.
            if (IsStart())
            {
                GameMgr.ShowJoyStick();
            }
        }

        /// <summary>
        /// Full reset between matches: unlike Exit it also drops PlayerList and IsBossDead, but it
        /// leaves the map id, BossHandle and MonsterList untouched.
        /// </summary>
        public void Reset()
        {
            SceneHasBeenLoaded = false;
            PlayerList.Clear();
            ClearSettings();
            IsBossDead = false;
            ViewActorDataList.Clear();
            ActorAppearList.Clear();
        }

        /// <summary>
        /// IsMainClientForAI is the only setting cleared here; Exit and Reset both call this.
        /// </summary>
        public void ClearSettings()
        {
            IsMainClientForAI = false;
        }

        /// <summary>
        /// A newly entered scene counts as not loaded until GE_FuBen_loading_end arrives.
        /// </summary>
        public override void OnEnterScene()
        {
            base.OnEnterScene();
            SceneHasBeenLoaded = false;
        }

        /// <summary>
        /// Only this method sets EnterScene, so IsStart cannot become true before it runs.
        /// </summary>
        protected override void StartGame()
        {
            EnterScene = true;
            FightStart = true;
        }

        #region Events

        /// <summary>
        /// Keeps a remote player's visible card in step with the server: the message handle
        /// identifies the player and its petuid names the card now active. Local player records are
        /// skipped.
        /// </summary>
        void GE_MSG_SWITCHCARD(GameEvent ge, EventParameter parameter)
        {
            MsgData_sSwitchCard msgData = parameter.msgParameter as MsgData_sSwitchCard;
            if (msgData != null)
            {
                TeamBossPlayer player = FindTeamBossPlayerByServerHandle(msgData.handle);

                if (player != null && (!player.IsLocalPlayer))
                {
                    GameObject obj = player.Obj;
                    if (obj != null)
                    {
                        ActorBase baseActor = obj.GetComponent<ActorBase>();

                        if (baseActor != null)
                        {
                            IActorObject actorObject = baseActor.mainActorObject;
                            if (actorObject != null &&
                                actorObject.CardAttr != null)
                            {
                                // The record of the card now shown is found through the active
                                // object's ResID, and the message counts as a real switch only
                                // when its petuid differs from that record's.
                                TeamMember oldTeamMember = player.FindTeamMember(actorObject.CardAttr.ResID);
                                if (oldTeamMember == null || oldTeamMember.PetUid != msgData.petuid)
                                {
                                    if (oldTeamMember != null)
                                    {
                                        // The outgoing card's live hit points are saved in its
                                        // record so that switching back later restores them.
                                        oldTeamMember.Hp = baseActor.curHp;
                                    }

                                    TeamMember newTeamMember = player.FindTeamMemberByPetID(msgData.petuid);
                                    GameObject newObj = newTeamMember.Obj;

                                    if (newObj != null)
                                    {
                                        player.Obj = newObj;
                                        newObj.SetActive(true);
                                    }

                                    // The incoming card starts from the hit points in its record;
                                    // a card never loaded still holds the placeholder 1 from
                                    // GE_MSG_VIEWACTOR, while a loaded one holds the value
                                    // RecordOtherPlayer or later updates stored.
                                    ActorBase newBaseActor = newObj.GetComponent<ActorBase>();
                                    if (newBaseActor != null)
                                    {
                                        newBaseActor.curHp = newTeamMember.Hp;
                                        PlayerHeath newPlayerHeath = newBaseActor.GetComponent<PlayerHeath>();
                                        if (newPlayerHeath != null)
                                        {
                                            newPlayerHeath.RefreshHp();
                                        }
                                        newBaseActor.EnableInWorld();

                                    }

                                    // The old object is taken out of the world and deactivated
                                    // only after the new one is enabled and player.Obj points at
                                    // it.
                                    ActorBase oldBaseActor = obj.GetComponent<ActorBase>();

                                    if (oldBaseActor != null)
                                    {
                                        oldBaseActor.DisableInWorld();
                                    }


                                    obj.SetActive(false);
                                }
                                else
                                {
                                    LogMgr.Log("Some body swtich the same card...Skip the message.");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This part runs even before the match starts. The disappearing handle is matched to its
        /// appear record, then through the entity id to the view record. The owning player is
        /// flagged IsDisconnected, so CheckLost and GetBossHateActor skip it. Both records are
        /// removed, and each loop breaks right after its removal.
        /// </summary>
        void GE_MSG_ENTITY_DISAPPEAR(GameEvent ge, EventParameter parameter)
        {
            MsgData_sEntityDisappear msgData = parameter.msgParameter as MsgData_sEntityDisappear;


            for (int i = 0; i < ActorAppearList.Count; ++i)
            {
                if (ActorAppearList[i].handle == msgData.handle)
                {
                    for (int j = 0; j < ViewActorDataList.Count; ++j)
                    {
                        if (ViewActorDataList[j].actorid == ActorAppearList[i].entityid)
                        {
                            TeamBossPlayer player = FindTeamBossFriend(ViewActorDataList[j].actorid);
                            if (player != null)
                            {
                                player.IsDisconnected = true;
                            }
                            ViewActorDataList.Remove(ViewActorDataList[j]);
                            break;
                        }
                    }
                    ActorAppearList.Remove(ActorAppearList[i]);
                    break;
                }
            }

            // Hiding the actor's object only happens once the match is running.
            if (!IsStart())
            {
                return;
            }

            IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(msgData.handle);
            if (actorObject != null)
            {
                ActorBase actor = actorObject.actorBase;
                if (actor != null)
                {
                    actor.DisableInWorld();
                }
                actorObject.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Creates a remote player's record the first time its view data arrives, provided an
        /// appear record for that actor already exists. Later messages for the same actor only
        /// refresh its handle and clear IsDisconnected.
        /// </summary>
        void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
        {
            MsgData_sActorViewActorData msgData = paramter.msgParameter as MsgData_sActorViewActorData;
            if (msgData == null)
            {
                return;
            }

            MsgData_sOtherActorAppear appearData = FindActorAppear(msgData.actorid);
            if (appearData == null)
            {
                return;
            }

            TeamBossPlayer player = FindTeamBossFriend(msgData.actorid);
            if (player == null)
            {
                player = new TeamBossPlayer();

                player.ActorID = msgData.actorid;

                player.CardIndex = 0;

                if (IsTestAI)
                {
                    player.IsAI = true;
                }

                // Per-card attributes for the remote player are built once here; LoadPlayerOther
                // later searches them by card id.
                player.QingYuanAttrs = ChallengeTeamManager.InitRemoteRealPlayerAttrList(msgData);

                PlayerList.Add(player);

                // Only pets whose petid is listed in teambossids become members. Hp starts at 1
                // with IsInit false, and LoadPlayerOther replaces it with the card's MaxHP the
                // first time that card loads. Because 1 is above 0, CheckLost does not count a
                // player whose cards are not loaded yet as beaten.
                for (int i = 0; i < msgData.petcnt; ++i)
                {
                    MsgData_stPetData petData = msgData.pets[i];
                    if (petData != null && msgData.teambossids.Contains(petData.petid))
                    {

                        TeamMember teamMember = new TeamMember();

                        teamMember.Hp = 1;
                        teamMember.ID = petData.petid;
                        teamMember.PetUid = petData.petuid;
                        teamMember.TeamList = petData.teamlist;
                        player.Members.Add(teamMember);

                        player.InitCardIndexOfMembers();

                    }
                }
            }

            // The handle comes from the appear record, so server-handle lookups find this player
            // even when its record already existed.
            player.Handle = appearData.handle;

            player.IsDisconnected = false;
        }

        /// <summary>
        /// While matching is shown, appear messages for other actors are handed to
        /// ProcessWhenOtherActorAppears.
        /// </summary>
        void GE_MSG_OTHERACTOR_APPEAR(GameEvent ge, EventParameter paramter)
        {
            if (!TeamBossMatchingShow)
            {
                return;
            }

            MsgData_sOtherActorAppear appearData = paramter.msgParameter as MsgData_sOtherActorAppear;

            ProcessWhenOtherActorAppears(appearData);
        }

        /// <summary>
        /// The match stops through PreExit either way. A win returns without opening a panel here;
        /// a loss hides every UI except the frame and shows the fail result panel as a dialog.
        /// </summary>
        void GE_MSG_TEAMBOSS_FINISH(GameEvent ge, EventParameter paramter)
        {
            if (paramter != null)
            {
                MsgData_sTeamBossFinish msgData = paramter.msgParameter as MsgData_sTeamBossFinish;
                if (msgData != null)
                {
                    PreExit();

                    if (msgData.iswin != 0)
                    {
                        return;
                    }

                    string panelName = "StageResult/PanelResultFail";

                    FrameManager.FM.HideAllUIExceptFrame(panelName);
                    FrameManager.FM.LoadUIWithName(panelName, FRAMESTRATA_T.FS_DIALOG, true, false);
                    FrameManager.FM.ShowUIByName(panelName);
                }
            }
        }

        /// <summary>
        /// Movement of other entities is replicated only while the match runs.
        /// </summary>
        void GE_MSG_ENTITYMOVE(GameEvent ge, EventParameter parameter)
        {
            if (!IsStart())
            {
                return;
            }

            MsgData_sEntityMove msgData = parameter.msgParameter as MsgData_sEntityMove;

            Replicated_EntityMove(msgData);
        }

        /// <summary>
        /// A skill result whose skill id equals ReplicatedDamageWithSkill is applied as damage from
        /// its first item only; any other id is replayed as a skill cast.
        /// </summary>
        void GE_MSG_SKILLRESULT(GameEvent ge, EventParameter parameter)
        {
            if (!IsStart())
            {
                return;
            }


            MsgData_sSkillResult msgData = parameter.msgParameter as MsgData_sSkillResult;

            if (msgData.skillid == ReplicatedDamageWithSkill)
            {
                IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(msgData.items[0].handle);
                if (actorObject != null)
                {
                    ActorBase baseActor = actorObject.actorBase;
                    // Boss branch: the server hit points are applied directly, and the attacker
                    // found by the message handle is credited in DamageToBoss, the value
                    // GetBossHateActor ranks targets by. For example, hits of 120 and then 80 from
                    // one player leave DamageToBoss at 200, and TEAMBOSS_DAMAGE carries that
                    // running total with the attacker's name.
                    if (baseActor.m_actorType == ActorType.AT_BOSS)
                    {
                        baseActor.curHp = msgData.items[0].hp;
                        if (baseActor.curHp <= 0)
                        {
                            IsBossDead = true;
                        }

                        IActorObject damageMaker = CoreEntry.gGameMgr.GetActorObjectByHandle(msgData.handle);
                        if (damageMaker != null)
                        {
                            TeamBossPlayer finalAttackPlayer = FindTeamBossFriend(damageMaker.gameObject);
                            if (finalAttackPlayer != null)
                            {
                                finalAttackPlayer.DamageToBoss += msgData.items[0].damage;

                                string msg = string.Empty;
                                // The local player's name comes from MainRole, other players'
                                // names from their cached view data.
                                if (msgData.handle == MainRole.Instance.handle)
                                {
                                    msg = MainRole.Instance.name;
                                }
                                else
                                {
                                    MsgData_sActorViewActorData viewData = GameMgr.GetViewActorData(finalAttackPlayer.ActorID);
                                    msg = viewData.actorname;
                                }

                                Debug.LogError("send damage : " + msg + finalAttackPlayer.DamageToBoss);
                                EventToUI.SetArg(UIEventArg.Arg1, msg);
                                EventToUI.SetArg(UIEventArg.Arg2, finalAttackPlayer.DamageToBoss);
                                EventToUI.SendEvent("TEAMBOSS_DAMAGE");
                            }

                            // The boss's own hate value for the attacker's entity id is raised by
                            // the same damage.
                            IActorObject attackerActorObject = damageMaker.GetComponent<IActorObject>();
                            if (attackerActorObject != null)
                            {
                                baseActor.ChangeHateValue(attackerActorObject.EntityID, msgData.items[0].damage);
                            }
                        }
                    }
                    else
                    {
                        // Non-boss branch: the hit actor is a player's card. The record found by
                        // the item's petuid gets the new hit points even when its object is
                        // hidden, and the object's health display is refreshed when it exists.
                        TeamBossPlayer player = FindTeamBossFriend(actorObject.gameObject);
                        if (player != null)
                        {
                            TeamMember member = player.FindTeamMemberByPetID(msgData.items[0].petuid);
                            if (member != null)
                            {
                                member.Hp = msgData.items[0].hp;

                                if (member.Obj != null)
                                {
                                    // baseActor is replaced by this member's actor, so the hit
                                    // reaction below plays on that card's object.
                                    baseActor = member.Obj.GetComponent<ActorBase>();
                                    if (baseActor != null)
                                    {
                                        baseActor.curHp = msgData.items[0].hp;

                                        PlayerHeath baseHealth = baseActor.GetComponent<PlayerHeath>();

                                        if (baseHealth != null)
                                        {
                                            baseHealth.RefreshHp();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    Replicated_BeHit(baseActor, msgData);
                }
            }
            else
            {
                //cast skill
                Replicated_CastSkill(msgData);
            }
        }


        public void GE_PLAYER_MOVE_BEGIN(GameEvent ge, EventParameter paramter)
        {
            PlayerBeginToMove(paramter.goParameter, paramter.msgParameter as MsgData_sEntityMove);
        }

        public void GE_PLAYER_MOVE_STOP(GameEvent ge, EventParameter paramter)
        {
            PlayerEndMoving(paramter.goParameter);
        }

        /// <summary>
        /// Decides whether this client applies a damage event. monsterActorBase is read from
        /// goParameter and atkerActorBase from goParameter1. Damage is applied when the goParameter
        /// actor is the local player. It is also applied when that actor is a boss and the
        /// goParameter1 actor is the local player, or an AI player while this client controls AI. A
        /// last case is goParameter belonging to an AI player while this client controls AI. For a
        /// boss hit by a remote non-AI player none of these hold and nothing happens.
        /// </summary>
        public void GE_DAMAGE_CHANGE(GameEvent ge, EventParameter paramter)
        {
            if (!IsStart())
            {
                return;
            }

            GameObject RoleObj = paramter.goParameter;
            GameObject monsterObj = paramter.goParameter1;

            ActorBase monsterActorBase = paramter.goParameter.GetComponent<ActorBase>();
            ActorBase atkerActorBase = paramter.goParameter1.GetComponent<ActorBase>();

            TeamBossPlayer player1 = FindTeamBossFriend(RoleObj);
            TeamBossPlayer player2 = FindTeamBossFriend(monsterObj);
            

            if (monsterActorBase == null || atkerActorBase == null)
            {
                return;
            }

            if (monsterActorBase.actorType == ActorType.AT_LOCAL_PLAYER || (monsterActorBase.actorType == ActorType.AT_BOSS &&  
                (atkerActorBase.actorType == ActorType.AT_LOCAL_PLAYER || (player2 != null && player2.IsAI && IsMainClientForAI))) || 
                (player1 != null && player1.IsAI && IsMainClientForAI))
            {
                AttackStateDamage(monsterObj, RoleObj, paramter.intParameter1, paramter.intParameter2, 0);
            }
        }

        /// <summary>
        /// Only deaths of non-summoned actors during a running team boss match count. The dead
        /// card's server handle is cleared and its record's hit points set to 0.
        /// </summary>
        public override void OnPlayerDeath(ActorBase _actorBase)
        {
            if (!IsStart())
            {
                return;
            }

            if (CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_TEAM_BOSS)
            {
                return;
            }

            if (_actorBase == null)
            {
                return;
            }

            if (_actorBase.m_bSummonMonster)
            {
                return;
            }
            _actorBase.CardAttr.ServerHandle = 0;
            if (_actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                // Deaths of local cards other than the current main player are ignored.
                if (CoreEntry.gTeamMgr.MainPlayer != _actorBase.gameObject)
                {
                    return;
                }
                TeamBossPlayer player = FindSelfTeamBossPlayer();
                if (player != null)
                {
                    IActorObject actorObject = _actorBase.GetComponent<IActorObject>();

                    TeamMember current = player.FindTeamMember(actorObject.CardAttr.ResID);
                    if (current != null)
                    {
                        current.Hp = 0;
                    }

                    // Searches gTeamMgr.playerList in order for the first slot whose record is
                    // still alive; for example, with slots holding the dead main card, then two
                    // living cards, index becomes 1 and the countdown names the card in slot 1.
                    int index = -1;
                    current = null;
                    for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; ++i)
                    {
                        current = player.FindTeamMember(CoreEntry.gTeamMgr.playerList[i]);
                        if (current != null &&
                            current.Hp > 0)
                        {
                            index = i;
                            break;
                        }
                    }

                    // Slot 0 holds the dead main hero here (changeMainPlayer makes playerList[0]
                    // the main player), so only a living member in a later slot starts the countdown.
                    if (index > 0)
                    {
                        EventToUI.SetArg(UIEventArg.Arg1, index);
                        EventToUI.SetArg(UIEventArg.Arg2, current.ID);
                        EventToUI.SendEvent("TEAMBOSS_COUNTDOWN");
                    }
                }
            }
            else if (_actorBase.actorType == ActorType.AT_REMOTE_PLAYER)
            {
                // A remote card's death only zeroes its record; no switch happens here, as remote
                // switches are applied by GE_MSG_SWITCHCARD.
                TeamBossPlayer p = FindTeamBossFriend(_actorBase.gameObject);
                if (p != null)
                {
                    IActorObject actorObject = _actorBase.GetComponent<IActorObject>();

                    TeamMember current = p.FindTeamMember(actorObject.CardAttr.ResID);
                    if (current != null)
                    {
                        current.Hp = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the countdown UI finishes. It picks the first living slot in
        /// gTeamMgr.playerList, accepting slot 0 this time, and activates that card's object. The
        /// object gets the main role's server handle and enabled control components, the camera
        /// jumps to it, and it becomes the team manager's main player.
        /// </summary>
        void DeathCountDownFinish()
        {
            TeamBossPlayer player = FindSelfTeamBossPlayer();


            int index = -1;
            TeamMember current = null;
            for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; ++i)
            {
                current = player.FindTeamMember(CoreEntry.gTeamMgr.playerList[i]);
                if (current != null &&
                    current.Hp > 0)
                {
                    index = i;
                    break;
                }
            }
            if (index > -1)
            {
                GameObject newMain = null;
                if (current != null)
                {
                    newMain = current.Obj;
                }

                newMain.SetActive(true);

                ActorBase actorBase = newMain.GetComponent<ActorBase>();

                actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;

                PlayerObject playerObject = newMain.GetComponent<PlayerObject>();
                playerObject.enabled = true;

                PlayerAgent playerAgent = newMain.GetComponent<PlayerAgent>();
                playerAgent.enabled = true;

                playerObject.LoadIndex = 0;

                CameraFollow CF = Camera.main.GetComponent<CameraFollow>();
                if (CF != null && newMain != null)
                {
                    CF.jumpToTarget(newMain.transform);
                }

                // changeMainPlayer runs only after the object is prepared. The record is then
                // looked up again through the new object's ResID so its saved hit points are
                // restored and shown.
                CoreEntry.gTeamMgr.changeMainPlayer(index);

                IActorObject actorObject = newMain.GetComponent<IActorObject>();

                current = player.FindTeamMember(actorObject.CardAttr.ResID);

                actorBase.curHp = current.Hp;
                actorBase.GetComponent<PlayerHeath>().RefreshHp();

                // player.Obj must follow the new card, since GE_MSG_MAINACTOR_CREATE and
                // GE_FuBen_loading_end read the active object from it.
                player.Obj = newMain;
            }
        }

        /// <summary>
        /// After loading, a main character change shows only the chosen card's object and hides the
        /// others, removing them from the world. It copies that member's CardIndex to the player
        /// before the base class handles the change. Before loading ends the call is ignored
        /// entirely, including the base handling.
        /// </summary>
        public override void OnChangeMainCharacter(GameObject curObj)
        {
            if (SceneHasBeenLoaded)
            {
                TeamBossPlayer player = FindSelfTeamBossPlayer();
                if (player != null)
                {
                    GameObject oldObj = player.Obj;
                    GameObject newObj = curObj;

                    GameObject member = null;
                    ActorBase baseActor = null;
                    for (int i = 0; i < player.Members.Count; ++i)
                    {
                        member = player.Members[i].Obj;
                        if (member != null)
                        {
                            baseActor = member.GetComponent<ActorBase>();
                            if (baseActor != null)
                            {
                                if (member == newObj)
                                {
                                    member.SetActive(true);
                                    player.CardIndex = player.Members[i].CardIndex;
                                    baseActor.EnableInWorld();
                                }
                                else
                                {
                                    member.SetActive(false);
                                    baseActor.DisableInWorld();
                                }
                            }
                        }
                    }
                    player.Obj = newObj;
                    base.OnChangeMainCharacter(curObj);
                }
            }
        }

        /// <summary>
        /// Builds the local player's record from MainRole.Instance.teambossTeam: each card that
        /// CardMgr resolves becomes a member at full MaxHP with IsInit already set. The object
        /// already spawned for resID is reused for its own card. Every other card is spawned at the
        /// same position and rotation and given the main role's server handle. For example, a team
        /// of three cards where one matches resID spawns two more objects here.
        /// </summary>
        public void OnAfterLoadLocalPlayer(GameObject obj, int resID, Vector3 pos, Vector3 eulerAngle)
        {
            TeamBossPlayer player = new TeamBossPlayer();

            if (player != null)
            {
                PlayerList.Add(player);

                player.Obj = obj;

                player.IsLocalPlayer = true;

                for (int i = 0; i < MainRole.Instance.teambossTeam.Count; ++i)
                {
                    BaseAttr card = CardMgr.Instance.getCard(MainRole.Instance.teambossTeam[i]);
                    if (card != null)
                    {
                        TeamMember teamMber = new TeamMember();


                        if (teamMber != null)
                        {
                            teamMber.ID = card.ResID;
                            teamMber.Hp = card.MaxHP;
                            teamMber.PetUid = card.ServerID;
                            teamMber.IsInit = true;
                            player.Members.Add(teamMber);

                            if (resID == teamMber.ID)
                            {
                                teamMber.Obj = obj;
                            }
                            else
                            {
                                GameObject memberObj = null;
                                CoreEntry.gTeamMgr.SpawnPlayer(teamMber.ID, pos, eulerAngle, out memberObj);

                                teamMber.Obj = memberObj;
                                if (memberObj != null)
                                {
                                    ActorBase actorBase = memberObj.GetComponent<ActorBase>();
                                    if(actorBase != null)
                                    {
                                        actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;
                                    }
                                }
                            }

                            // Every member object is set to auto move; GE_FuBen_loading_end hides
                            // all but the active one.
                            PlayerObject playerObject = teamMber.Obj.GetComponent<PlayerObject>();
                            if (playerObject != null)
                            {
                                playerObject.m_bAutoMove = true;
                                playerObject.InitAutoMove();
                            }
                        }
                    }
                }

                // The record shares the main role's handle with all of its spawned cards.
                player.Handle = MainRole.Instance.handle;
                player.InitCardIndexOfMembers();
            }

            Test();
        }

        /// <summary>
        /// Prepares one card of a remote actor. It needs the actor's appear record, its view data
        /// and a QingYuanAttrs entry with the requested card id, and returns null if any is
        /// missing. With bPreload it only pushes the card's creature into the object pool and
        /// returns null. Otherwise it spawns the creature and sets it up as a remote player actor.
        /// </summary>
        public override ActorBase LoadPlayerOther(int actorid, int cardId, bool bPreload = false)
        {
            ActorBase otherPlayerBase = null;
            GameObject otherPlayer = null;

            MsgData_sOtherActorAppear appeardt = FindActorAppear(actorid);
            if (appeardt != null)
            {
                MsgData_sActorViewActorData v_data = GameMgr.GetViewActorData(actorid);
                if (v_data == null)
                {
                    return otherPlayerBase;
                }

                PlayerAttr attr = null;

                TeamBossPlayer player = FindTeamBossFriend(actorid);

                if (player != null)
                {
                    for (int i = 0; i < player.QingYuanAttrs.Count; ++i)
                    {
                        if (player.QingYuanAttrs[i].ResID == cardId)
                        {
                            attr = player.QingYuanAttrs[i];
                            break;
                        }
                    }
                }

                if (attr == null)
                {
                    return otherPlayerBase;
                }

                // The card takes its server handle from the appear record, so all cards of one
                // remote player share the same handle.
                attr.ServerHandle = appeardt.handle;

                TeamMember teamMember = null;

                if (player != null)
                {
                    if (player.QingYuanAttrs != null)
                    {
                        attr.SetQingYuanHeroes(player.QingYuanAttrs);
                    }
                    else
                    {
                        LogMgr.UnityWarning("QingYuanAttrs is not init for this remote player, actorid: " + actorid);
                    }


                    // A member created by GE_MSG_VIEWACTOR holds the placeholder 1. The first load
                    // replaces it with MaxHP, and IsInit keeps later loads from refilling a card
                    // that has taken damage.
                    teamMember = player.FindTeamMember(attr.ResID);

                    if (teamMember != null &&
                        (!teamMember.IsInit))
                    {
                        teamMember.Hp = attr.MaxHP;
                        teamMember.IsInit = true;
                    }

                }

                Configs.Card cardRecord = Configs.CsvLoader.GetRecordCard(attr.ResID);

                CoreEntry.gObjPoolMgr.PushToPool(cardRecord.creatureID);

                if (bPreload)
                {
                    return otherPlayerBase;
                }

                // The creature is spawned at the map's player spawn point and then moved to the
                // ground under the appear coordinates, with the message's y used as the world z.
                Vector3 playerSpawnPoint = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                CoreEntry.gGameMgr.SpawnMonster(cardRecord.creatureID, playerSpawnPoint, out otherPlayer, false);
                if (otherPlayer != null)
                {
                    TeamBossPlayer p = FindTeamBossFriend(actorid);              

                    ActorBase actorBase = otherPlayer.GetComponent<ActorBase>();
                    if (actorBase != null)
                    {
                        otherPlayerBase = actorBase;
                       // The ground point is found by casting down from far above x and z; a zero
                       // result is taken as no hit and falls back to the spawn point.
                       Vector3 ground = new Vector3(appeardt.x, 10000, appeardt.y);
                        Vector3 point = CoreEntry.gBaseTool.GetGroundPoint(ground);

                        if (point.Equals(Vector3.zero))
                        {
                            point = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                        }

                        BaseTool.SetPosition(otherPlayer.transform, new Vector3(point.x, point.y, point.z));


                        // Remote cards are typed AT_REMOTE_PLAYER and placed in the enemy camp;
                        // real players have their agent disabled, while AI players get a PVP
                        // agent.
                        actorBase.actorType = ActorType.AT_REMOTE_PLAYER;
                        actorBase.TeamType = (int)TeamType.CAMP_ENEMY;

                        ActorAgent playerAgent = actorBase.GetComponent<ActorAgent>();

                        if (!p.IsAI)
                        {
                            playerAgent.enabled = false;
                        }
                        else
                        {
                            PlayerObject playerObject = actorBase.GetComponent<PlayerObject>();
                            if (playerObject != null)
                            {
                                playerObject.InitPlayerPVPAgent();
                            }
                        }

                        actorBase.CardAttr = attr;
                        actorBase.mainActorObject.CardAttr = attr;
                        // Hit points start at MaxHP and are then overridden by the member record
                        // when one exists.
                        actorBase.curHp = actorBase.CardAttr.MaxHP;
                        if (teamMember != null)
                        {
                            actorBase.curHp = teamMember.Hp;
                        }
                        else
                        {
                            LogMgr.LogError("FindTeamMember == null");
                        }

                        // A positive battleSpeed in the creature info replaces the card's speed
                        // and is pushed to the actor object.
                        if (actorBase.actorCreatureInfo.battleSpeed > 0)
                        {
                            actorBase.CardAttr.Speed = actorBase.actorCreatureInfo.battleSpeed;
                            actorBase.mainActorObject.SetSpeed(actorBase.CardAttr.Speed);
                        }

                        // Add init buff for qingyuan
                        actorBase.Addbuff(40002, actorBase, 0);
                    }
                }
            }

            return otherPlayerBase;
        }

        /// <summary>
        /// Spawns every card of each remote actor that has an appear record, looking up view data
        /// by the appear entity id. Only the card in teambossids slot 0 becomes the player's Obj
        /// and stays active. Slots holding 0 or less are skipped, so when slot 0 is empty no card
        /// of that player becomes its Obj here.
        /// </summary>
        public void LoadAllOtherPlayers()
        {
            for (int i = 0; i < ActorAppearList.Count; ++i)
            {
                MsgData_sActorViewActorData appearData = GameMgr.GetViewActorData((int)ActorAppearList[i].entityid);
                TeamBossPlayer player = FindTeamBossFriend(appearData.actorid);

                for (int j = 0; j < appearData.teambossids.Count; ++j)
                {
                    int cardId = (int)appearData.teambossids[j];

                    // Skip slots without a valid card id
                    if (cardId <= 0)
                        continue;

                    ActorBase otherPlayerBase = LoadPlayerOther(appearData.actorid, cardId);

                    if (otherPlayerBase != null)
                    {
                        bool isMainPlayer = false;
                        if (j == 0)
                        {
                            isMainPlayer = true;
                            if (player != null)
                            {
                                player.Obj = otherPlayerBase.gameObject;
                            }
                        }

                        RecordOtherPlayer(appearData.actorid, otherPlayerBase.gameObject, isMainPlayer);
                    }
                }
            }
        }


        /// <summary>
        /// Binds a spawned card object to the matching member of the remote player and copies the
        /// object's current hit points into the record. The object stays shown only when it is the
        /// main card.
        /// </summary>
        public void RecordOtherPlayer(int actorid, GameObject otherPlayer, bool isMainPlayer)
        {
            if (otherPlayer != null)
            {
                IActorObject actorObject = otherPlayer.GetComponent<IActorObject>();

                if (actorObject != null)
                {
                    ActorBase actorBase = actorObject.actorBase;

                    TeamBossPlayer friend = FindTeamBossFriend(actorid);

                    if (actorObject.CardAttr != null)
                    {
                        TeamMember member = friend.FindTeamMember(actorObject.CardAttr.ResID);
                        if (member != null)
                        {
                            member.Obj = otherPlayer;
                            if (actorBase != null)
                            {
                                member.Hp = actorBase.curHp;
                                // The actor is first removed from the world and re-added only for
                                // the main card, so each card object ends in one known state.
                                actorBase.DisableInWorld();
                                if (isMainPlayer)
                                {
                                    actorBase.EnableInWorld();
                                    otherPlayer.SetActive(true);
                                }
                                else
                                {
                                    actorBase.DisableInWorld();
                                    otherPlayer.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lookups by actor id or by game object both delegate to the base helpers over PlayerList.
        /// </summary>
        public TeamBossPlayer FindTeamBossFriend(int actorid)
        {
            return FindOnlinePlayer(PlayerList, actorid) as TeamBossPlayer;
        }

        public TeamBossPlayer FindTeamBossFriend(GameObject obj)
        {
            return FindOnlinePlayer(PlayerList, obj) as TeamBossPlayer;
        }

        /// <summary>
        /// Returns false as soon as any connected player has a member above 0 hit points;
        /// disconnected players are ignored, so an empty list returns true. For example, one
        /// connected player whose members are all at 0 plus one disconnected player with living
        /// cards counts as lost.
        /// </summary>
        public bool CheckLost()
        {
            for (int i = 0; i < PlayerList.Count; ++i)
            {
                TeamBossPlayer teamBoss = PlayerList[i] as TeamBossPlayer;

                if (teamBoss != null &&
                    (!teamBoss.IsDisconnected))
                {
                    for (int j = 0; j < teamBoss.Members.Count; ++j)
                    {
                        if (teamBoss.Members[j].Hp > 0)
                        {
                            return false;
                        }
                    }


                }
            }

            return true;
        }

        public TeamBossPlayer FindSelfTeamBossPlayer()
        {
            return FindSelfPlayer(PlayerList) as TeamBossPlayer;
        }

        public TeamBossPlayer FindTeamBossPlayerByServerHandle(ulong serverHandle)
        {
            return FindOnlineGamePlayerByServerHandle(PlayerList, serverHandle) as TeamBossPlayer;
        }

        public int FindCardID(int actorid, int teamIndex)
        {
            return FindCardID(PlayerList, actorid, teamIndex);
        }

        /// <summary>
        /// Picks the boss target among players whose active object exists, is not stealthed from
        /// this boss, is not AT_NON_ATTACK and is not dead, and whose player is connected. The
        /// highest DamageToBoss wins, and a tie goes to the player closer to the boss by squared
        /// distance. For example, two players at 300 damage standing 5 and 3 units away give the
        /// one at 3.
        /// </summary>
        public IActorObject GetBossHateActor(ActorBase bossActor)
        {
            IActorObject targetActor = null;
            // Starting at int.MinValue lets the first eligible player be taken even with zero
            // damage.
            int maxHate = int.MinValue;
            int damageValue = 0;
            for (int i = 0; i < PlayerList.Count; ++i)
            {

                GameObject player = PlayerList[i].Obj;
                if (player == null)
                {
                    continue;
                }

                ActorBase playerActorBase = player.GetComponent<ActorBase>();

                if (playerActorBase.IsInStealthState(bossActor))
                {
                    continue;
                }

                if (playerActorBase.actorType == ActorType.AT_NON_ATTACK)
                {
                    continue;
                }

                damageValue = PlayerList[i].DamageToBoss;

                bool updateTreatValue = false;

                if (!PlayerList[i].IsDisconnected && (!playerActorBase.IsDeath()))
                {
                    if (damageValue > maxHate)
                    {
                        updateTreatValue = true;
                    }
                    else if (damageValue == maxHate)
                    {
                        Vector3 oldTargetActorDist = targetActor.transform.position - bossActor.transform.position;
                        float oldDistFromBossAttacked = oldTargetActorDist.sqrMagnitude;

                        Vector3 newTargetActorDist = playerActorBase.transform.position - bossActor.transform.position;
                        float newDistFromBossAttacked = newTargetActorDist.sqrMagnitude;

                        if (oldDistFromBossAttacked > newDistFromBossAttacked)
                        {
                            updateTreatValue = true;
                        }
                    }
                }

                if (updateTreatValue)
                {
                    maxHate = damageValue;
                    targetActor = playerActorBase.mainActorObject;
                }
            }

            // When the best damage is 0 or less, the chosen player is returned only within the
            // boss's view distance; at 12 units with a view distance of 10 the boss gets no
            // target.
            if (maxHate <= 0 && targetActor != null)
            {
                float viewDist = bossActor.actorCreatureInfo.viewDist;
                Vector3 targetPostion = targetActor.transform.position;
                Vector3 bossPostion = bossActor.transform.position;

                Vector3 distVector = targetPostion - bossPostion;

                if (distVector.magnitude > viewDist)
                {
                    return null;
                }
            }

            return targetActor;
        }

        /// <summary>
        /// While the match runs agents attack from 10 units; otherwise the distance is 0.1.
        /// </summary>
        public override float GetAgentAttackDist()
        {
            if (IsStart())
            {
                return 10f;
            }

            return 0.1f;
        }

        /// <summary>
        /// Spawns only the first card of teambossTeam that CardMgr resolves, at the local player
        /// position facing playerPoints[0], and gives it the main role's handle.
        /// OnAfterLoadLocalPlayer then gets that card's ResID, so it reuses this object and spawns
        /// the rest; for a team A, B, C where A is not found, B is spawned here and C there.
        /// </summary>
        public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            BaseAttr initAttr = null;
            obj = null;
            outActorBase = null;

            int index = 0;

            for (index = 0; index < MainRole.Instance.teambossTeam.Count; ++index)
            {
                initAttr = CardMgr.Instance.getCard(MainRole.Instance.teambossTeam[index]);

                if (initAttr != null)
                {
                    break;
                }
            }
            if (initAttr != null)
            {
                Vector3 pos = GetLocalPlayerPosition();

                bool spawnOK = teamMgr.SpawnPlayer(initAttr.ResID, pos, playerPoints[0].angle, out obj);
                ActorBase actor = obj.GetComponent<ActorBase>();
                if (actor != null)
                {
                    actor.CardAttr.ServerHandle = MainRole.Instance.handle;
                    outActorBase = actor;
                }
            }

            BaseAttr otherPlayer = initAttr;

            OnAfterLoadLocalPlayer(obj, otherPlayer.ResID, obj.transform.position, playerPoints[0].angle);

            return otherPlayer;
        }

        public override void OnLoadOtherPlayer()
        {
            LoadAllOtherPlayers();
        }

        #endregion
    }
}
