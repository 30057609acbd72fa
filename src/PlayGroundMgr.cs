/*
 * Runs the playground map on top of OnlineGameMgr. RegisterNetMsg stores the instance and
 * subscribes handlers for server movement, skill results, actor appear and disappear, exit,
 * ranking data and the end of main-city loading. When loading ends, a coroutine waits one second
 * and starts one spawn coroutine per entry in ActorAppearList. It then sets isLoadingOver, so
 * later appear messages spawn at once, and requests the daily team-force ranking. The ranking
 * reply picks up to three actors and requests their data one by one; each reply builds a statue
 * from a robot record or from the actor's first team pet. Exit clears the actor lists and resets
 * isStart and isLoadingOver, while loading a map of another function system clears isStart and
 * hides the name panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;


// 进行表现层控制:负责副本业务:如通知UI变化什么的之类
/// <summary>
/// 游乐场业务逻辑脚本
/// </summary>
public class PlayGroundMgr : OnlineGameMgr
{
    /// <summary>
    /// 游乐场ID
    /// </summary>
    private const ushort MapID = 1;

    /// <summary>
    /// Stays false until LoadAllOtherPlayers has started the initial batch. While false,
    /// GE_MSG_OTHERACTOR_APPEAR passes the message on but spawns nothing. Reset sets it back to
    /// false.
    /// </summary>
    private bool isLoadingOver = false;

    /// <summary>
    /// Set only by RegisterNetMsg, so Instance returns null until that has run. It holds whichever
    /// PlayGroundMgr registered last.
    /// </summary>
    private static PlayGroundMgr mInstance = null;

    public override PVP_TYPE GameType
    {
        get { return PVP_TYPE.PVP_TYPE_PLAYGROUND; }
    }

    public override Configs.MapDesc.FunctionSystemEnum FunctionSystem
    {
        get { return Configs.MapDesc.FunctionSystemEnum.PLAYGROUND; }
    }

    public override string PanelNameBeforeEnterGame
    {
        get
        {
            return "PanelMainUI";
        }
    }

    /// <summary>
    /// How many top-ranked actors get a statue. It caps both the selection taken from the ranking
    /// and showPlayerCounter.
    /// </summary>
    private const int showPlayerNum = 3;

    /// <summary>
    /// The ranking requested in LoadAllOtherPlayers; GE_RANK_NEW_RANK_DATA ignores rank events
    /// carrying any other type.
    /// </summary>
    RankType rangType = RankType.DaliyTeamForceRank;

    /// <summary>
    /// Counts GE_RANK_ACTORDATA replies matched to showActorIdList since the last ranking arrived.
    /// Reaching showPlayerNum clears that list.
    /// </summary>
    private int showPlayerCounter = 0;

    /// <summary>
    /// Actors picked from the ranking, kept in rank order, so an entry's index is the rank slot
    /// passed to its statue.
    /// </summary>
    private List<ShowActorInfo> showActorIdList = new List<ShowActorInfo>();


    /// <summary>
    /// One ranked actor whose statue is pending: the ID is matched against actor-data replies, and
    /// the name goes to the statue.
    /// </summary>
    public class ShowActorInfo
    {
        public UInt32 ActorID;
        public string Name;
    }

    /// <summary>
    /// GE_RANK_ACTORDATA isn't subscribed here; it is subscribed only while a ranking's statues are
    /// pending.
    /// </summary>
    public override void RegisterNetMsg()
    {
        mInstance = this;

        //同步镜像移动
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITYMOVE, GE_MSG_ENTITYMOVE);
        //技能放出结果
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKILLRESULT, GE_MSG_SKILLRESULT);
        //进入新场景
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
        //同步其他玩家出现
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_OTHERACTOR_APPEAR, GE_MSG_OTHERACTOR_APPEAR);
        //其他玩家消失
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ENTITY_DISAPPEAR, GE_MSG_ENTITY_DISAPPEAR);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_BEGIN, GE_PLAYER_MOVE_BEGIN);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_PLAYER_MOVE_STOP, GE_PLAYER_MOVE_STOP);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, GE_FuBen_exit);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, GE_RANK_NEW_RANK_DATA);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MainCity_loading_end, OnLoadingEnd);
    }

    /// <summary>
    /// Runs when the main-city loading finishes: the name panel is loaded (or shown again, as a fight's
    /// end hides every frame) first so it can be hidden below, and other players are spawned one second
    /// later by DelayLoadPlayers.
    /// </summary>
    private void OnLoadingEnd(GameEvent ge, EventParameter parameter)
    {
        GameObject nameObj = FrameManager.FM.LoadUIWithName("MainCity/PanelPlayerNames", FRAMESTRATA_T.FS_MIN, true, true);
        nameObj.SetActive(true);
        // Started on CoreEntry.Helper, so the players are still spawned one second later even when
        // the branch below hides the panel.
        CoreEntry.Helper.StartCoroutine(DelayLoadPlayers());

        // When PanelMainUI isn't loaded, the main camera is recorded in
        // CoreEntry.LastMainCameraObject and hidden, and the name panel and joystick are hidden
        // too.
        if (!MainPanelMgr.Instance.isLoadedPanel(PanelNameBeforeEnterGame))
        {
            CoreEntry.RecordMainCameraObject();
            if (CoreEntry.LastMainCameraObject != null)
            {
                CoreEntry.LastMainCameraObject.SetActive(false);
            }
            if (nameObj != null)
            {
                nameObj.SetActive(false);
            }


            GameObject joystickBtn = null;
            FrameManager.FM.QueryFrameWithName("PanelFightUI/JoystickBtn", out joystickBtn);
            if (joystickBtn != null)
            {
                joystickBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 在加载之前，应该清理内部数据之类的
    /// </summary>
    /// <param name="nextMapDesc">下一个地图的描述文件</param>
    public override void OnWillLoadNextLevel(MapDesc nextMapDesc)
    {
        // Only a map of another function system triggers the cleanup. A null description, or
        // entering another playground map, keeps the current state.
        if (nextMapDesc != null && nextMapDesc.functionSystem != (sbyte)FunctionSystem)
        {
            isStart = false;
            OnWillGotoLoginFromReconnect();
        }

    }

    /// <summary>
    /// 强制退回到登录界面时GameMgr对象清理前的操作
    /// </summary>
    public override void OnWillGotoLoginFromReconnect()
    {
        isStart = false;
        // The name panel is fetched with FS_NO_DEFINED rather than FS_MIN and then hidden.
        GameObject nameObj = FrameManager.FM.LoadUIWithName("MainCity/PanelPlayerNames", FRAMESTRATA_T.FS_NO_DEFINED, true, true);
        nameObj.SetActive(false);
    }


    /// <summary>
    /// Waits one second, then loads the joystick frame, visible only when the current panel is
    /// PanelMainUI. It runs InitByCall on its JoystickImpl and applies the same visibility to that
    /// object.
    /// </summary>
    private IEnumerator delayInitJoystick()
    {
        yield return new WaitForSeconds(1.0f);
        bool bShow = false;
        if (MainPanelMgr.Instance.CurPanelName == "PanelMainUI")
            bShow = true;
        GameObject parent = FrameManager.FM.LoadUIWithName("PanelFightUI/JoystickBtn", FRAMESTRATA_T.FS_MIN, true, bShow);

        JoystickImpl script = parent.GetComponent<JoystickImpl>();
        if (script != null)
        {
            script.InitByCall();
            script.gameObject.SetActive(bShow);
        }
    }

    public override bool IsStart()
    {
        return isStart;
    }

    public override void OnChangeMainCharacter(GameObject curObj)
    {
        base.OnChangeMainCharacter(curObj);
    }

    protected override void StartGame()
    {
        base.StartGame();
    }

    /// <summary>
    /// Builds no main player here: both outputs and the result are null.
    /// </summary>
    public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
    {
        obj = null;
        outActorBase = null;
        return null;
    }

    /// <summary>
    /// After two seconds, creates a name plate on go from MainRole and the guild name. The byte
    /// casts keep only the low 8 bits, so level 300 would become 44.
    /// </summary>
    IEnumerator showPlayerName(GameObject go)
    {
        yield return new WaitForSeconds(2.0f);
        string guildName = GuildDataMgr.Instance.GuildName();
        int level = 0;
        string headText = string.Empty;
        // Guild name "A", role name "B" and level 5 give "[00ff00]A \n B  lv.5", with the guild on
        // the first line.
        headText = string.Format("[00ff00]{0} \n {1}  lv.{2}", guildName, MainRole.Instance.name, MainRole.Instance.level);
        MsgData_sActorViewActorData ActorViewData = new MsgData_sActorViewActorData();
        ActorViewData.viplevel  = (byte)MainRole.Instance.viplevel;
        ActorViewData.actorname = MainRole.Instance.name;
        ActorViewData.guildname = guildName;
        ActorViewData.actorid   = MainRole.Instance.actorid;
        ActorViewData.level     = (byte)MainRole.Instance.level;

        PlayerNameImpl.Create(go,headText, 0f,ActorViewData);
    }

    public override void OnLoadOtherPlayer()
    {
    }

    /// <summary>
    /// 加载所有其他玩家
    /// </summary>
    public void LoadAllOtherPlayers()
    {
        // Each entry gets its own coroutine, which waits independently for that actor's view data.
        for (int i = 0; i < ActorAppearList.Count; i++)
        {
            CoreEntry.Helper.StartCoroutine(LoadOneOtherPlayer(ActorAppearList[i]));
        }
        //取得最强战力10名的rankData
        RankData.Instance.GetNewRankeData(rangType);
        // Set right after the coroutines start, not after they finish, so an appear message
        // arriving meanwhile is spawned directly by its handler.
        isLoadingOver = true;
    }

    /// <summary>
    /// 定时执行人工裁剪
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckMannullyCulling()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            MannullyCulling();
        }
    }

    /// <summary>
    /// 人工控制CULLING来提高优化
    /// </summary>
    private void MannullyCulling()
    {
        GameObject player = CoreEntry.gTeamMgr.MainPlayer;
        if (player != null)
        {
            List<ActorBase> actorList = CoreEntry.gTeamMgr.ActorBaseList;

            for (int i = 0; i < actorList.Count; i++)
            {
                if (actorList[i] != null)
                {
                    if ((actorList[i].transform.position - player.transform.position).magnitude <= 400.0f)
                    {
                    }
                }
            }
        }
    }

    public override void OnEnterScene()
    {
        // isStart is set before the base call; movement and skill messages are dropped until it is
        // true.
        isStart = true;
        base.OnEnterScene();
        CoreEntry.InFightScene = false;
        MapMgr.Instance.InMainCity = true;
    }

    private void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEnterScene msg = parameter.msgParameter as MsgData_sEnterScene;
        if (msg == null)
        {
            return;
        }
    }

    IEnumerator DelayLoadPlayers()
    {
        yield return new WaitForSeconds(1.0f);
        LoadAllOtherPlayers();
    }

    public static PlayGroundMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// The message always reaches ProcessWhenOtherActorAppears. A player object is spawned here
    /// only once the initial batch has begun; before that, spawning waits for LoadAllOtherPlayers,
    /// which walks ActorAppearList.
    /// </summary>
    private void GE_MSG_OTHERACTOR_APPEAR(GameEvent ge, EventParameter paramter)
    {
        MsgData_sOtherActorAppear data = paramter.msgParameter as MsgData_sOtherActorAppear;
        ProcessWhenOtherActorAppears(data);
        if (isLoadingOver)
        {
            CoreEntry.Helper.StartCoroutine(LoadOneOtherPlayer(data));
        }
    }

    /// <summary>
    /// 加载每一个玩家，参考基类: LoadOnePlayer
    /// </summary>
    IEnumerator LoadOneOtherPlayer(MsgData_sOtherActorAppear data)
    {
        while (!GameMgr.ActorViewDict.ContainsKey((int)data.entityid))
        {
            if (CoreEntry.gCurrentMapDesc.functionSystem != (sbyte)FunctionSystem)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        if (CoreEntry.gCurrentMapDesc.functionSystem != (sbyte)FunctionSystem)
        {
            yield break;
        }
        MsgData_sActorViewActorData actorView = GameMgr.ActorViewDict[(int)data.entityid];
        ActorBase otherPlayer = LoadPlayerOther(actorView.actorid, 0, false);

        if (otherPlayer != null)
        {
            MainCityRandWalk walk = otherPlayer.gameObject.AddComponent<MainCityRandWalk>();
            walk.playerName = actorView.actorname;
            walk.ActorViewData = actorView;
        }
    }

    /// <summary>
    /// Needs both view data and an appear entry for the actor, the latter for its server handle.
    /// The creature comes from the card chosen by sex and is spawned at the player spawn point. It
    /// is then moved onto the ground at a spawn point and set up as a remote player. index and
    /// bPreload don't affect the result.
    /// </summary>
    public override ActorBase LoadPlayerOther(int actorid, int index, bool bPreload = false)
    {
        ActorBase classActor = null;
        GameObject obj = null;
        MsgData_sActorViewActorData actorview = GameMgr.ActorViewDict[actorid];
        if (actorview == null)
            return classActor;

        MsgData_sOtherActorAppear actorData = FindActorAppear(actorview.actorid);
        if (actorData == null)
        {
            return classActor;
        }

        int cardId = 0;
        // Sex 0 selects card 12; any other value, such as 1, selects card 29.
        if (actorview.sex == 0)
        {
            cardId = 12;
        }
        else
        {
            cardId = 29;
        }
        Card card = CsvLoader.GetRecordCard(cardId);

        if (card == null)
        {
            return classActor;
        }

        // Pooled under the same "_ZC" suffix that GetPrefabExtName returns.
        CoreEntry.gObjPoolMgr.PushToPool(card.creatureID, "_ZC", true);

        Vector3 tmpPos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;

        CoreEntry.gGameMgr.SpawnMonster(card.creatureID, tmpPos, out obj, false);

        if (obj == null)
        {
            return classActor;
        }

        IActorObject actorObj = obj.GetComponent<IActorObject>();
        if (actorObj != null)
        {
            // Stores the server handle from the appear message; the disappear and skill handlers
            // look actors up by handle.
            actorObj.CardAttr.ServerHandle = actorData.handle;
        }

        ActorBase actorBase = obj.GetComponent<ActorBase>();
        if (actorBase != null)
        {
            classActor = actorBase;

            SpawnPlayer tmpSpawn = CoreEntry.gGameDBMgr.PlayerSpawnPoint;
            // With other-player points, one is picked at random: integer Range excludes its upper
            // bound, so 3 points give index 0, 1 or 2. Without them, the main player spawn point
            // is used.
            if (CoreEntry.gGameDBMgr.OtherPlayerSpawnPointList.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, CoreEntry.gGameDBMgr.OtherPlayerSpawnPointList.Count);
                tmpSpawn = CoreEntry.gGameDBMgr.OtherPlayerSpawnPointList[randomIndex];
            }

            Vector3 tmpPosition = new Vector3(tmpSpawn.pos.x, tmpSpawn.pos.y, tmpSpawn.pos.z);
            Vector3 grndPoint = CoreEntry.gBaseTool.GetGroundPoint(tmpPosition);
            // A zero vector from GetGroundPoint counts as no ground found, so the player spawn
            // position is used instead. The rotation still comes from tmpSpawn.
            if (grndPoint.Equals(Vector3.zero))
            {
                grndPoint = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
            }
            BaseTool.SetPosition(obj.transform, new Vector3(grndPoint.x, grndPoint.y, grndPoint.z));
            obj.transform.eulerAngles = tmpSpawn.angle;
            actorBase.actorType = ActorType.AT_REMOTE_PLAYER;
            actorBase.TeamType = 1;
            PlayerObject playerObj = actorBase.GetComponent<PlayerObject>();
            if (playerObj != null)
            {
                playerObj.InitPlayerPVPAgent();
            }
            //给角色速度
            if (actorBase.actorCreatureInfo.battleSpeed > 0.0f)
            {
                actorBase.CardAttr.Speed = actorBase.actorCreatureInfo.battleSpeed;
                actorBase.mainActorObject.SetSpeed(actorBase.CardAttr.Speed);
            }

        }
        return classActor;
    }

    /// <summary>
    /// 得到资源名以后扩展名的字符串
    /// </summary>
    /// <returns></returns>
    public override string GetPrefabExtName()
    {
        return "_ZC";
    }

    /// <summary>
    /// Appends "_ZC" to path and instantiates the loaded resource; it returns true whenever
    /// Instantiate doesn't throw.
    /// </summary>
    public override bool OnLoadModel(string path, out GameObject obj)
    {
        obj = (GameObject)UnityEngine.GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(path + "_ZC"));
        return true;
    }

    private void GE_MSG_ENTITY_DISAPPEAR(GameEvent ge, EventParameter parameter)
    {
        MsgData_sEntityDisappear msg = parameter.msgParameter as MsgData_sEntityDisappear;
        // If no appear entry matches, Remove receives null and the list is left unchanged unless
        // it holds a null element.
        ActorAppearList.Remove(FindActorAppear(msg.handle));
        IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(msg.handle);
        if (actorObject != null)
        {
            actorObject.actorBase.SetToRecycle();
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

    private void GE_FuBen_exit(GameEvent ge, EventParameter paramter)
    {
        Exit();
    }

    private void Exit()
    {
        // Both lists are cleared before Reset, so the next LoadAllOtherPlayers starts with no
        // leftover actors.
        ViewActorDataList.Clear();
        ActorAppearList.Clear();
        Reset();
    }

    /// <summary>
    /// The day's strongest have come: the first showPlayerNum of the ranking are the statues to show,
    /// each built when its actor data (GE_RANK_ACTORDATA) arrives.
    /// </summary>
    private void GE_RANK_NEW_RANK_DATA(GameEvent ge, EventParameter parameter)
    {
        mRankData rankData;
        // Other rank types, or a type with no stored data yet, are ignored.
        if (parameter.intParameter != (int)rangType || !RankData.Instance.mRankDataDic.TryGetValue(rangType, out rankData))
        {
            return;
        }
        // The listener is removed, the selection rebuilt and the counter zeroed before re-adding
        // it. Pending replies from an earlier ranking are then matched against the new list.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, GE_RANK_ACTORDATA);
        showActorIdList.Clear();
        showPlayerCounter = 0;
        // A ranking of 10 yields the first 3; a ranking of 2 yields both.
        for (int i = 0; i < rankData.RankDataGroup.Count && i < showPlayerNum; i++)
        {
            showActorIdList.Add(new ShowActorInfo { ActorID = rankData.RankDataGroup[i].ID, Name = rankData.RankDataGroup[i].name });
        }
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, GE_RANK_ACTORDATA);
        for (int i = 0; i < showActorIdList.Count; i++)
        {
            // One request per selected actor; each reply arrives as a GE_RANK_ACTORDATA event.
            RankData.Instance.GetActorData(showActorIdList[i].ActorID);
        }
    }

    /// <summary>
    /// Places each pet at the first team position from getTeamPos, padding the list with nulls, and
    /// returns the pet in the lowest occupied slot. Slot 0 stays null, and pets at position 0 or
    /// with no position are skipped. A later pet at the same position replaces the earlier one.
    /// Example: A at 3 then B at 1 gives [null, B, null, A], so B is returned.
    /// </summary>
    private MsgData_stPetData GetMainCard(MsgData_sActorViewActorDataSimple data)
    {
        List<MsgData_stPetData> petlist = new List<MsgData_stPetData>();
        petlist.Add(null);
        for (int i = 0; i < data.petcnt; i++)
        {
            byte[] basicids = NetLogicGame.Instance.getTeamPos(data.pets[i].teamlist);
            if (basicids.Length > 0 && basicids[0] >= 1)
            {
                if (petlist.Count <= basicids[0])
                {
                    for (int j = petlist.Count; j < basicids[0]; j++)
                    {
                        petlist.Add(null);
                    }
                    petlist.Add(data.pets[i]);
                }
                else//向已有的队列中添加新的队员
                {
                    petlist[basicids[0]] = data.pets[i];
                }
            }
        }

        for (int i = 0; i < petlist.Count; i++)
        {
            if (petlist[i] != null)
            {
                return petlist[i];
            }
        }

        return null;
    }

    private void Reset()
    {
        isStart = false;
        isLoadingOver = false;
    }

    /// <summary>
    /// Linear search returning the rank slot of the actor, or -1 when it isn't selected.
    /// </summary>
    private int GetIndexOfShowActor(UInt32 actorId)
    {
        for (int index = 0; index < showActorIdList.Count; index++)
        {
            if (showActorIdList[index].ActorID == actorId)
            {
                return index;
            }
        }
        return -1;
    }
    private void GE_RANK_ACTORDATA(GameEvent ge, EventParameter parameter)
    {
        // The counter rises before the try, so a matched reply counts even if its statue isn't
        // built.
        UInt32 actorId = (UInt32)parameter.intParameter;
        int showIndex = GetIndexOfShowActor(actorId);
        if (showIndex >= 0)
        {
            showPlayerCounter++;
            int rankIndex = showIndex;
            ShowActorInfo showInfo = showActorIdList[showIndex];
            // Any exception is swallowed. Each return inside the try, however, leaves the method
            // at once, so for that reply neither the count check nor the unsubscribe below runs.
            try
            {
                CsvTable robotTable = CsvMgr.Instance.loadFile("robot");
                int cardId = 0;
                // IDs below the robot table's row count plus one are treated as robots: with 50
                // rows, ID 50 uses the robot record and ID 51 uses the actor's first team pet.
                if (actorId < robotTable.mList.Count + 1)
                {
                    Configs.robot robotData = CsvLoader.GetRecordrobot((int)actorId);
                    if (robotData == null)
                    {
                        return;
                    }
                    cardId = robotData.cardId[0];
                }
                else
                {
                    MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[(int)actorId];
                    if (actorData == null)
                    {
                        return;
                    }
                    MsgData_stPetData mainPet = GetMainCard(actorData);
                    if (mainPet == null)
                    {
                        return;
                    }
                    cardId = mainPet.petid;
                }

                Configs.Card cardTable = CsvLoader.GetRecordCard(cardId);
                if (cardTable == null)
                {
                    UnityEngine.Debug.LogError("Card表里没有id为" + cardId + "的项");
                    return;
                }

                Configs.CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardTable.creatureID);
                if (creatureDisplayDesc == null)
                {
                    return;
                }

                GameObject prefab = CoreEntry.gResLoader.Load(creatureDisplayDesc.modelPath + "_ZC", 0f, string.Empty, true) as GameObject;
                if (prefab == null)
                {
                    return;
                }

                GameObject statueObj = (GameObject)UnityEngine.GameObject.Instantiate(prefab);
                if (statueObj != null)
                {
                    RankingStatue statue = statueObj.AddComponent<RankingStatue>();
                    if (statue != null)
                    {
                        // rankIndex is the position within the selection, so the top-ranked actor
                        // gets 0.
                        statue.Init(rankIndex, showInfo.Name);
                    }
                }
            }
            catch (Exception)
            {
            }

            if (showPlayerCounter >= showPlayerNum)
            {
                showActorIdList.Clear();
            }
        }

        // Unmatched replies also reach here; the handler unsubscribes once the selection is empty.
        if (showActorIdList.Count <= 0)
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, GE_RANK_ACTORDATA);
        }
    }

    /// <summary>
    /// Creates attributes for the pet's card. Level, star, quality, exp and server ID are copied
    /// only when the card record exists.
    /// </summary>
    private PlayerAttr CreatePlayerAttrWithSimpleData(MsgData_stPetData pet)
    {
        int cardid = pet.petid;
        PlayerAttr playerAttr = new PlayerAttr(cardid);
        Configs.Card cardTable = CsvLoader.GetRecordCard(cardid);
        if (cardTable != null)
        {
            Configs.CreatureDesc desc = CsvLoader.GetRecordCreatureDesc(cardTable.creatureID);
            Configs.CreatureDisplayDesc creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardTable.creatureID);

            playerAttr.SetLevel(pet.level);
            playerAttr.SetStarLevel(pet.star);
            playerAttr.TuPoLevel = pet.quality;
            playerAttr.setExp(pet.exp);
            playerAttr.setServerID(pet.petuid);
        }
        return playerAttr;
    }

    private void GE_MSG_ENTITYMOVE(GameEvent ge, EventParameter parameter)
    {
        // Movement is ignored until OnEnterScene has set isStart.
        if (!IsStart())
        {
            return;
        }

        MsgData_sEntityMove msg = parameter.msgParameter as MsgData_sEntityMove;
        Replicated_EntityMove(msg);
        return;
    }

    private void GE_MSG_SKILLRESULT(GameEvent ge, EventParameter parameter)
    {
        if (!IsStart())
        {
            return;
        }

        MsgData_sSkillResult msg = parameter.msgParameter as MsgData_sSkillResult;

        // A skill ID equal to ReplicatedDamageWithSkill marks damage broadcast by the server, of
        // which only the first item's handle and hp are applied. Any other ID is replayed as a
        // cast.
        if (msg.skillid == ReplicatedDamageWithSkill)
        {
            // 服务器广播来的伤害
            IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(msg.items[0].handle);
            if (actorObject != null)
            {
                ActorBase actorBaseOfTarget = actorObject.actorBase;
                if (actorBaseOfTarget != null)
                {
                    // The hp is written before RefreshHp and Replicated_BeHit, so both read the
                    // new value.
                    actorBaseOfTarget.curHp = msg.items[0].hp;
                    PlayerHeath ph = actorBaseOfTarget.GetComponent<PlayerHeath>();
                    if (ph != null)
                    {
                        ph.RefreshHp();
                    }
                    Replicated_BeHit(actorBaseOfTarget, msg);
                }
            }
        }
        else
        {
            Replicated_CastSkill(msg);
        }
        return;
    }

    /// <summary>
    /// 人物准备移动
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="data"></param>
    public override void PlayerBeginToMove(GameObject obj, MsgData_sEntityMove data)
    {
        LogMgr.LogError("PlayerBeginToMove data == null");
    }

    /// <summary>
    /// 人物结束移动
    /// </summary>
    /// <param name="obj"></param>
    public override void PlayerEndMoving(GameObject obj)
    {
        LogMgr.LogError("PlayerEndMoving data == null");
    }
}
