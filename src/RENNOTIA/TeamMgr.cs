/*
 * Manages the player's team of hero GameObjects in a battle scene. Heroes are spawned from card
 * records at the scene's spawn points, and their GameObjects and ActorBase components are kept in
 * two lists that SpawnPlayer appends to together. LoadPlayer first pushes each fielded hero's
 * creature into the object pool, then spawns the team through a mode-specific branch or a
 * delegated game manager, enables the spawned objects and calls changeMainPlayer(0).
 * changeMainPlayer moves the chosen hero to index 0 of both lists and assigns MainPlayer, whose
 * setter rebinds skill buttons and moves the camera. Event handlers registered in Start react to
 * loading, hero deaths, reconnection and league rounds, and m_WaitForResult pairs a 10-second
 * ConnectFailed timer with the arrival of a server result.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System;

namespace RENNOTIA
{
    public class TeamMgr : MonoBehaviour
    {
        #region 生成布置资料
        /// <summary>
        /// Cached CoreEntry service references, filled in Start; they are null until Start has run,
        /// and most code below reads CoreEntry directly instead.
        /// </summary>
        GameDBMgr m_gameDBMgr;
        EventMgr m_eventMgr;
        ResourceLoader m_ResourceLoader;
        SceneMgr m_sceneMgr;
        ObjectPoolManager m_ObjPoolMgr;
        SkillComboMgr m_skillComboMgr;

        /// <summary>
        /// Rage counter exposed through Rage; this class only sets it back to 0, on the loading-end
        /// event and on leaving an instance.
        /// </summary>
        int m_rage = 0;
        public int Rage
        {
            get { return m_rage; }
            set{ m_rage = value;}
        }

        /// <summary>
        /// Backing field for AutoFight; changeMainPlayer decides auto-fight behaviour from
        /// CoreEntry.gGameMgr.AutoFight, not from this field.
        /// </summary>
        bool m_AutoFight;
        public bool AutoFight
        {
            get { return m_AutoFight; }
            set { m_AutoFight = value; }
        }

        private int m_playerResID = 0;
        /// <summary>
        /// playerList holds the spawned hero GameObjects and ActorBaseList their ActorBase
        /// components in the same order; index 0 is the main player once changeMainPlayer has run,
        /// and changeMainPlayer swaps both lists together to keep the indexes aligned.
        /// </summary>
        public List<GameObject> playerList = new List<GameObject>();
        public List<ActorBase> ActorBaseList = new List<ActorBase>();
        public static string SOUND_PATH = "Sound/role/";
        /// <summary>
        /// Backing field for MainPlayer; m_mainPlayerObject below caches the PlayerObject component
        /// of the same object.
        /// </summary>
        GameObject m_mainPlayerObj = null;


        /// <summary>
        /// Registers two listeners for GE_FuBen_loading_end, OnLoadingEnd and OnFuBenLoaded, so
        /// both run when instance loading ends.
        /// </summary>
        void Start()
        {
            m_gameDBMgr = CoreEntry.gGameDBMgr;
            m_eventMgr = CoreEntry.gEventMgr;
            m_ResourceLoader = CoreEntry.gResLoader;
            m_sceneMgr = CoreEntry.gSceneMgr;
            m_ObjPoolMgr = CoreEntry.gObjPoolMgr;
            m_skillComboMgr = CoreEntry.gSkillComboMgr;

            CoreEntry.gEventMgr.AddListener( GameEvent.GE_FuBen_loading_end, new EventMgr.EventFunction(OnLoadingEnd) );
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_START, new EventMgr.EventFunction(OnDisconnect));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, new EventMgr.EventFunction(OnReconnect));

			CoreEntry.gEventMgr.AddListener(GameEvent.GE_RESPOND_CAST_SKILL_SUCCESS, new EventMgr.EventFunction(OnCastSkillSuccess));

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, new EventMgr.EventFunction(OnFuBenLoaded));
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RESULT, onSkyladderOver);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_RESULT, onDuoBaoOver);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_NEXT_ROUND, onLeagueNextRound);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_exit, On_GE_FuBen_exit);
        }
		
		/// <summary>
		/// Leaving an instance clears the rage counter so the next battle starts at 0.
		/// </summary>
		void On_GE_FuBen_exit(GameEvent ge, EventParameter para)
		{
			Rage = 0;
		}

        /// <summary>
        /// Drops the team references only; the hero GameObjects are not destroyed or pooled here.
        /// </summary>
        public void resetData()
        {
            m_playerResID = 0;
            m_mainPlayerObj = null;
            playerList.Clear();
            ActorBaseList.Clear();
        }

        /// <summary>
        /// Resets rage, then plays one random voice line for the main player; it logs an error and
        /// stops early if there is no main player or it lacks a PlayerObject.
        /// </summary>
        void OnLoadingEnd(GameEvent ge, EventParameter parameter)
        {
            Rage = 0;            

			if ( MainPlayer == null )
			{
				Debug.LogError("OnLoadingEnd");
				return ;
			}

			PlayerObject player_object = MainPlayer.GetComponent<PlayerObject> ();

			if ( player_object == null )
			{
				Debug.LogError("OnLoadingEnd");
				return ;
			}

            // Three candidate voice ids are taken from the main player's display description;
            // Random.Range with int bounds excludes the upper bound, so the index is 0, 1 or 2
            // with equal chance.
            int[] voiceList =  new int[]{player_object.actorBase.actorCreatureDisplayDesc.idleVoice,player_object.actorBase.actorCreatureDisplayDesc.skill1Voice,player_object.actorBase.actorCreatureDisplayDesc.skill2Voice};
            CoreEntry.gAudioMgr.PlayUISound(voiceList[UnityEngine.Random.Range(0, voiceList.Length)], null);
        }

        /// <summary>
        /// Cached PlayerObject of the main player, written by the MainPlayer setter.
        /// </summary>
        PlayerObject m_mainPlayerObject = null;

        public PlayerObject MainPlayerObject
        {
            get { return m_mainPlayerObject; }
            set { m_mainPlayerObject = value; }
        }
        /// <summary>
        /// The setter requires a non-null value carrying a PlayerObject, because it dereferences
        /// both without a check; it demotes the old main player, promotes the new one, rebinds the
        /// skill buttons, moves the camera and may play a voice line.
        /// </summary>
        public GameObject MainPlayer
        {
            set
            {
                //main player attr
                if( m_mainPlayerObj )
                {
                    // Only runs when a previous main player exists; Unity's bool conversion also
                    // treats a destroyed object as false, so a destroyed previous player is not
                    // demoted.
                    PlayerObject pObjOld = m_mainPlayerObj.GetComponent<PlayerObject>();
                    pObjOld.setMainPlayer(false);
                }

                PlayerObject pObj = value.GetComponent<PlayerObject>();
                pObj.setMainPlayer(true);

                m_mainPlayerObj = value;
                m_mainPlayerObj.GetComponent<PlayerObject>().RebindSkillButton();

                //camera follow
                Transform player = value.GetComponent<Transform>();
                // Camera.main must exist; the CameraFollow component is optional, and the camera
                // glides to the new player at speed 10 rather than jumping.
                CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
                if (follow != null)
                {
                    follow.moveToTargetBySpeed(player, 10f);
                }

                m_mainPlayerObject = m_mainPlayerObj.GetComponent<PlayerObject>();
                // A voice line is played here only after the loading window has finished; during
                // the initial load OnLoadingEnd plays one when the loading-end event arrives.
                if (LoadingWindowImpl.getIsLoaded())
                {
                    PlayerObject p = m_mainPlayerObj.GetComponent<PlayerObject>();
                    int[] voiceList = new int[] { p.actorBase.actorCreatureDisplayDesc.idleVoice, p.actorBase.actorCreatureDisplayDesc.skill1Voice, p.actorBase.actorCreatureDisplayDesc.skill2Voice };
                    string filePath = AudioMgr.GetAudioPath(voiceList[UnityEngine.Random.Range(0, voiceList.Length)]);
                    p.actorBase.PlaySound2(filePath);
                }
            }

            get
            {

                return m_mainPlayerObj;
            }
        }

        #region 角色出生
        /// <summary>
        /// Counts the non-null entries of the array; for {"a", null, "b"} it returns 2.
        /// </summary>
        int getCount(string[] arr)
        {
            int n = 0;
            for (int i = 0; i< arr.Length; i++ )
            {
                if(arr[i]!=null)
                {
                    n++;
                }
            }

            return n;
        }

        /// <summary>
        /// Returns true with obj set when a hero was spawned and registered; returns false with obj
        /// null when an expedition hero's stored HP is 0 or less, or when the spawned object has no
        /// ActorBase.
        /// </summary>
        public bool SpawnPlayer(int resID, Vector3 pos, Vector3 eulerAngle, out GameObject obj)
        {
			// In expedition mode, heroes whose recorded HP is 0 or less are not spawned; heroes
			// missing from SelfHPDict spawn normally.
			if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
			{
				if (YuanZhengMgr.Instance.SelfHPDict.ContainsKey((byte)resID))
				{
					int hp = YuanZhengMgr.Instance.SelfHPDict[(byte)resID];
					if (hp <= 0)
					{
						obj = null;
						return false;
					}
				}			
			}

            // An unknown card id falls back to card record 1, so the spawn still gets a creature
            // and a model.
            Configs.Card card = Configs.CsvLoader.GetRecordCard(resID);
            if (card == null)
            {
                card = Configs.CsvLoader.GetRecordCard(1);
            }

            Configs.CreatureDisplayDesc cdd = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
            // Reuses a pooled object for the creature when one exists, which is why LoadPlayer
            // pushes each creature into the pool before spawning; otherwise the model prefab is
            // loaded and instantiated.
            obj = CoreEntry.gObjPoolMgr.ObtainObject(card.creatureID);

            if (obj == null)
            {
                obj = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(cdd.modelPath));
            }
			
			obj.transform.localScale = Vector3.one * cdd.sacle;
			
			// A zero position means the object's current transform is kept; otherwise the height
			// is snapped to the nearest NavMesh point within 100 units, and if none is found y
			// becomes 0 instead of keeping pos.y.
			if ( pos.Equals(Vector3.zero) == false )
			{
				// 高度修正
				float y = 0;
				NavMeshHit hitInfo;   
				if ( NavMesh.SamplePosition(pos, out hitInfo, 100.0f, NavMesh.AllAreas) )
				{
					y = hitInfo.position.y;
				}
				
				pos.y = y;
				obj.transform.position = pos;
				obj.transform.eulerAngles = eulerAngle;			
			}
            
			
			IActorObject actor_object = obj.GetComponent<IActorObject>();
            // On maps with TimeSystem 1 each hero gets a child light that starts inactive;
            // changeMainPlayer switches on the main player's light.
            if (CoreEntry.gGameMgr.CurMapDesc.TimeSystem == 1)
            {
                actor_object.PointLight = createLight(obj);
            }

            if (actor_object != null)
            {
                // Initialises the actor with the card's creature id and the next value from the
                // base tool's int queue.
                actor_object.Init(card.creatureID, CoreEntry.gBaseTool.GetIntQueueValue());
            }

            ActorBase baseObj = actor_object.actorBase;


            if (baseObj != null)
            {
                // HP carried over between fights: expedition uses SelfHPDict only when the value
                // is positive, conquer mode copies TeamHPDict as it is, and RefreshHp redraws the
                // health bar.
                if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
                {
                    if (YuanZhengMgr.Instance.SelfHPDict.ContainsKey((byte)baseObj.CardAttr.ResID))
                    {
                        int hp = YuanZhengMgr.Instance.SelfHPDict[(byte)baseObj.CardAttr.ResID];
                        if (hp > 0)
                        {
                            baseObj.curHp = hp;
                            baseObj.GetComponent<PlayerHeath>().RefreshHp();
                        }
                    }
                }
                else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD )
                {
                    if (ConquerMgr.Instance.TeamHPDict.ContainsKey(baseObj.CardAttr.ResID))
                    {
                        baseObj.curHp = ConquerMgr.Instance.TeamHPDict[baseObj.CardAttr.ResID];
                        baseObj.GetComponent<PlayerHeath>().RefreshHp();
                    }
                }

                // The ActorBase is appended here and the GameObject just below, only on success,
                // so spawns made through this method keep both lists at matching indexes.
                ActorBaseList.Add(baseObj);   
            }
            else
            {
                // The object from the pool or from Instantiate is not added to any list on this
                // path.
                obj = null;
                return false;
            }
            playerList.Add(obj);
            // Registers the hero with the game manager alongside its ActorBase.
            CoreEntry.gGameMgr.AddObj(obj, baseObj);
            return true;
        }
        void OnFuBenLoaded(GameEvent ge, EventParameter parameter)
        {
            // Invoke finds DelayAddBuff by name, so renaming that method breaks this call
            // silently; the buffs are applied two seconds after loading ends.
            Invoke("DelayAddBuff", 2f);
        }
        /// <summary>
        /// Adds mode-specific buffs to every hero in playerList: none in arena, the challenge buff
        /// in expedition, buff 40072 in the double-attack world boss mode, and each inspire buff in
        /// guild boss; other modes add nothing.
        /// </summary>
        void DelayAddBuff()
        {
            for (int i = 0; i < this.playerList.Count; i++)
            {
                // Unity's == treats destroyed objects as null, so heroes destroyed during the
                // two-second delay are skipped.
                if (playerList[i] == null)
                {
                    continue;
                }
                ActorBase baseobj = playerList[i].GetComponent<ActorBase>();
                if (baseobj == null)
                {
                    continue;
                }

                if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
                {
                    continue;
                }

                if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
                {
                    baseobj.Addbuff(YuanZhengMgr.Instance.ChallengeBuffId, baseobj, 0, true);
                }
                else if( CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_WORLDBOSS_DOUBLEATK )
                {
                    baseobj.Addbuff(40072, baseobj, 0, true);
                }
                else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDBOSS)
                {
                    List<int> IBuffList = GuildDataMgr.Instance.GetInspireBuffID();
                    for (int n = 0; n < IBuffList.Count; n++)
                    {
                        baseobj.Addbuff(IBuffList[n], baseobj, 0, true);
                    }
                }
            }
        }
        /// <summary>
        /// Instantiates the PlayerLight prefab under the hero, keeping the prefab's local height
        /// but zeroing x and z so the light sits straight above the hero's origin, and returns it
        /// inactive.
        /// </summary>
        public GameObject createLight(GameObject parent)
        {
            GameObject LightObj = GameObject.Instantiate(CoreEntry.gResLoader.Load( "Prefab/PlayerLight",0,string.Empty,true)) as GameObject;
            Vector3 pos = new Vector3(0, LightObj.transform.localPosition.y, 0);
            LightObj.transform.parent = parent.transform;
            LightObj.transform.localPosition = pos;
            LightObj.SetActive(false);
            return LightObj;
        }

        /// <summary>
        /// Returns the index of the first occupied CurTeam slot, or -1 if all are empty; for [null,
        /// A, B] it returns 1.
        /// </summary>
        public int getTeamLeaderPos()
        {
            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++ )
            {
                BaseAttr card = CardMgr.Instance.CurTeam[i];
                if (card == null)
                {
                    continue;
                }
                return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the first team card whose ResID matches, or null; the explicit cast throws
        /// InvalidCastException if that card is a BaseAttr that is not a PlayerAttr.
        /// </summary>
        public PlayerAttr findCardID(int cardID)
        {
            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
            {
                BaseAttr card = CardMgr.Instance.CurTeam[i];
                if (card == null)
                {
                    continue;
                }
                if (card.ResID == cardID)
                {
                    return (PlayerAttr)card;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Clears only playerList; callers such as LoadPlayer clear ActorBaseList themselves.
        /// </summary>
        public void ClearPlayerList()
        {
            playerList.Clear();
        }
        /// <summary>
        /// Works in two phases: it pushes the creatures the current mode will field into the object
        /// pool, then spawns them. The spawn points in a are indexed per hero, so they must
        /// outnumber the highest index used or the array access throws.
        /// </summary>
        public void LoadPlayer()
        {
            ClearPlayerList();
            ActorBaseList.Clear();
            SpawnPlayer[] a = CoreEntry.gGameDBMgr.GetSpawnPlayerPos();
            GameObject obj = null;

			// The pooling branches select a roster by mode: expedition list, MW fire team, living
			// conquer heroes, the last king team, the five league finals teams, nothing for LR,
			// the girl challenge list, or else the current team.
			if ( CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
			{
				for (int i = 0; i < YuanZhengMgr.Instance.CardIdList.Count; i++)
				{
					int id = YuanZhengMgr.Instance.CardIdList[i];
					PlayerAttr pa = CardMgr.Instance.getCard(id);
					if (pa == null)
					{
						continue;
					}

					// Hero ids with no card are skipped; each pushed key is the creature id that
					// SpawnPlayer later asks the pool for.
					CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
				}
			}
            else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.MW)
            {
                for (int i = 0; i < MiningcrackData.Instance.mFireTeam.Count; i++)
                {
                    int id = MiningcrackData.Instance.mFireTeam[i];
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }
                    
                    CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD )
            {
                for (int i = 0; i < ConquerMgr.Instance.CardIdList.Count; i++)
                {
                    int id = ConquerMgr.Instance.CardIdList[i];
                    // Dead conquer heroes are not pooled, matching the spawn phase below, which
                    // also skips them.
                    if (ConquerMgr.Instance.IsDead(id))
                    {
                        continue;
                    }
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WANGZHEBAYE)
            {
                TeamData teamdata = MainRole.Instance.GetTeamByType(CoreEntry.WangZheMgr.LastTeamType);
                for (int i = 0; i < teamdata.m_TeamList.Count; i++)
                {
                    int id = teamdata.m_TeamList[i].ID;
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.LG)
            {
                // Pools the leader of each of the five league finals teams; TEAM_LEAGUE_FINALS_1 +
                // 2 is the third team, an id of 0 marks an empty team and is skipped, and each
                // m_TeamList must have at least one entry.
                for (int i = 0; i < 5; i++)
                {
                    TeamData teamdata = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_FINALS_1 + i);
                    int id = teamdata.m_TeamList[0].ID;
                    if (id == 0)
                    {
                        continue;
                    }
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.LR)
            {
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
            {
                for (int i = 0; i < GirlMgr.Instance.CardIdList.Count; i++)
                {
                    int id = GirlMgr.Instance.CardIdList[i];
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    CoreEntry.gObjPoolMgr.PushToPool(pa.CreatureDesc.ID);
                }
            }
            else
            {
                // For other modes, the current game manager may supply a prefab name suffix;
                // reloadObj is true only in PLAYGROUND with a non-empty suffix, and with no game
                // manager the suffix stays empty.
                GameMgr curGameMgr = CoreEntry.GetCurrentGameMgr();

                string extName = string.Empty;
                bool reloadObj = false;
                if (curGameMgr != null)
                {
                    extName = curGameMgr.GetPrefabExtName();
                    if (extName.Length > 0)
                    {
                        if (curGameMgr.FunctionSystem == MapDesc.FunctionSystemEnum.PLAYGROUND)
                        {
                            reloadObj = true;
                        }
                    }
                }

                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr card = CardMgr.Instance.CurTeam[i];
                    if (card == null)
                    {
                        continue;
                    }
                    CoreEntry.gObjPoolMgr.PushToPool(card.CreatureDesc.ID, extName, reloadObj);
                }
            }

            // A standalone game manager for the current function system may claim spawning through
            // IsUsingCustomLoadPlayer; it is consulted only after every mode-specific branch below
            // has been ruled out.
            bool usingCustomLoadPlayer = false;

            StandaloneGameMgr gm = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(CoreEntry.gCurrentMapDesc.functionSystem);
            if (gm != null)
            {
                usingCustomLoadPlayer = gm.IsUsingCustomLoadPlayer();
            }

            // An online game manager for the current function system, if present, takes over
            // spawning before any other branch is checked.
            OnlineGameMgr onlineGameMgr = CoreEntry.gOnlineGameMgrHub.GetByFunctionSystem(CoreEntry.gCurrentMapDesc.functionSystem);

            bool notsucceed = true;


            if (onlineGameMgr != null)
            {
                ActorBase p_Ab = null;
                // The manager receives this TeamMgr and the spawn points; the returned object and
                // ActorBase are not used here.
                onlineGameMgr.OnLoadPlayer(this, a, out obj, out p_Ab);
            } 
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.BATTLEFIELD &&
                PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO
                )
            {
                // Solo battlefield spawns only the first occupied team slot at a[0]; the loop
                // breaks straight after that hero.
                int spawnPos = 0;
                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr card = CardMgr.Instance.CurTeam[i];
                    if (card == null)
                    {
                        continue;
                    }
                    notsucceed = SpawnPlayer(card.ResID, a[spawnPos].pos, a[spawnPos].angle, out obj);
                    spawnPos++;
                    break;
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                for (int i = 0; i < YuanZhengMgr.Instance.CardIdList.Count; i++)
                {
                    int id = YuanZhengMgr.Instance.CardIdList[i];
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    // Uses the roster index i as the spawn point, so a skipped id leaves its point
                    // unused; roster [5, 9, 12] with no card for 9 spawns 5 at a[0] and 12 at
                    // a[2].
                    notsucceed = SpawnPlayer(id, a[i].pos, a[i].angle, out obj);
                }          
            }
			else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
			{
			    for (int i = 0; i < GirlMgr.Instance.CardIdList.Count; i++)
			    {
			        int id = GirlMgr.Instance.CardIdList[i];
			        PlayerAttr pa = CardMgr.Instance.getCard(id);
			        if (pa == null)
			        {
			            continue;
			        }
			
			        notsucceed = SpawnPlayer(id, a[i].pos, a[i].angle, out obj);
			    }
			}
            else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.MW)
            {
                for (int i = 0; i < MiningcrackData.Instance.mFireTeam.Count; i++)
                {
                    int id = MiningcrackData.Instance.mFireTeam[i];
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    notsucceed = SpawnPlayer(id, a[i].pos, a[i].angle, out obj);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD )
            {
                // j counts the conquer heroes spawned and indexes their spawn points; the j <= 2
                // test lets at most three living heroes onto the field, and later deaths bring in
                // others through onPlayerDeath.
                int j = 0;
                for (int i = 0; i < ConquerMgr.Instance.CardIdList.Count && j <= 2; i++)
                {
                    int id = ConquerMgr.Instance.CardIdList[i];
                    if (ConquerMgr.Instance.IsDead(id))
                    {
                        continue;
                    }
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }

                    notsucceed = SpawnPlayer(id, a[j].pos, a[j].angle, out obj);
                    j++;
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WANGZHEBAYE)
            {
                TeamData teamdata = MainRole.Instance.GetTeamByType( CoreEntry.WangZheMgr.LastTeamType);
                for (int i = 0; i < teamdata.m_TeamList.Count; i++)
                {
                    int id = teamdata.m_TeamList[i].ID;
                    PlayerAttr pa = CardMgr.Instance.getCard(id);
                    if (pa == null)
                    {
                        continue;
                    }
                    notsucceed = SpawnPlayer(id, a[i].pos, a[i].angle, out obj);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.LG)
            {
                // The league starts at round 0 with fresh round info; only the leader of finals
                // team 1 is spawned at a[0] and recorded with SetRoundInfo(1, id), and
                // onLeagueNextRound spawns the later rounds.
                TeamData teamdata = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_FINALS_1);
				LeagueEnterGameMgr.Instance.Round = 0;
				LeagueEnterGameMgr.Instance.ResetRoundInfo();						
				int pos = teamdata.m_TeamList[0].ID;
				PlayerAttr pa = CardMgr.Instance.getCard(pos);
				if (pa != null)
				{
					notsucceed = SpawnPlayer(pos, a[0].pos, a[0].angle, out obj);
					LeagueEnterGameMgr.Instance.SetRoundInfo(1, pos);
				}
            }
            else if (usingCustomLoadPlayer)
            {
                // Delegates spawning to the standalone game manager that asked for a custom
                // loader.
                if (gm != null)
                {
                    ActorBase p_Ab = null;
                    gm.OnLoadPlayer(this, a, out obj, out p_Ab);
                }
            }
            else
            {
                //正常副本
                bool new_notsucceed = false;

                // j indexes the spawn points and is capped by the map's heroCountLimite; with a
                // limit of 2 and team [A, null, B, C], A spawns at a[0], B at a[1], and the loop
                // stops before C.
                int j = 0;
                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr card = CardMgr.Instance.CurTeam[i];
                    if (card == null)
                    {
                        continue;
                    }

                    if (j >= CoreEntry.gGameMgr.CurMapDesc.heroCountLimite)
                    {
                        break;
                    }

                    new_notsucceed = this.SpawnPlayer(card.ResID, a[j].pos, a[j].angle, out obj);
                    notsucceed = new_notsucceed;
                    // In the main city only the first occupied slot spawns, and the loop breaks
                    // before j++, so j is still 0 when the check below runs.
                    if (MapMgr.Instance.InMainCity)
                    {
                        break;
                    }
                    j++;
                }

                // Runs when j is 0, which is the case for an empty team, a limit of 0, or the
                // main-city path above.
                if (j == 0)
                {
                    // Only on the guide map does this force a reconnect and log an error.
                    Configs.GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
                    if (globalConfig != null && globalConfig.GuideMapid == MainRole.Instance.mapid)
                    {
                        CoreEntry.netMgr.Reconnect.ForceToReconnectWhenUsingWeaklyNet();
                        Debug.LogError("加载主角失败!!!!!!!!!!!!");
                    }
                }
            }

            // Fired before the loop below enables the spawned heroes' PlayerObject and PlayerAgent
            // components.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_LOADING_OVER, null);

            // Enables each hero's control components and records its spawn order in LoadIndex;
            // skills are preloaded for every hero, and common objects only once, through index 0.
            for (int i = 0; i < playerList.Count; i++)
            {
                PlayerObject player = playerList[i].GetComponent<PlayerObject>();
                player.enabled = true;
                playerList[i].GetComponent<PlayerAgent>().enabled = true;
                player.LoadIndex = i;
                
                ActorBase p_Ab = playerList[i].GetComponent<ActorBase>();
                if (p_Ab != null)
                {
                    ActorBase.PreloadSkill(p_Ab.m_resID);

                    if( i == 0 )
                    {
                        p_Ab.PreloadCommonObj();
                    }
                }
            }

            // Snaps the camera to the first hero at once; the MainPlayer setter called from
            // changeMainPlayer then uses the speed-based move.
            CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
            if (follow != null && playerList.Count > 0)
            {
                follow.jumpToTarget(playerList[0].transform);
            }

            // Makes the first spawned hero the main player; with an empty playerList,
            // changeMainPlayer returns at once.
            changeMainPlayer(0);

            // 设置自动移动
            if (playerList.Count >= 2)
            {
                // The second and third heroes are set to auto move; heroes at index 3 and above
                // are not.
                playerList[1].GetComponent<PlayerObject>().m_bAutoMove = true;
                playerList[1].GetComponent<PlayerObject>().InitAutoMove();
            }
            if (playerList.Count >= 3)
            {
                playerList[2].GetComponent<PlayerObject>().m_bAutoMove = true;
                playerList[2].GetComponent<PlayerObject>().InitAutoMove();
            }
        }
        #endregion

        public static bool IsMainPlayer(GameObject go)
        {
			// Compares against the global team manager's MainPlayer, not against this instance's,
			// using Unity's object equality.
			return go == CoreEntry.gTeamMgr.MainPlayer;
        }

        /// <summary>
        /// Linear search of playerList; a destroyed entry compares equal to null under Unity's ==
        /// operator.
        /// </summary>
        public bool InTeam(GameObject go)
        {
            for (int i = 0; i < playerList.Count; ++i)
            {
                if (go == playerList[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns without change when index is at or past the list end, or when the hero at a
        /// nonzero index is dead. Otherwise it swaps that hero into index 0 of both lists and
        /// reassigns MainPlayer. It then notifies the game managers, updates the UI and applies the
        /// global auto-fight setting to the new main player.
        /// </summary>
        public void changeMainPlayer(int index)
        {
            int i = index;
            if (i >= playerList.Count)
            {
                return;
            }
            if(i!=0)
            {
                ActorBase aBase = playerList[i].GetComponent<ActorBase>();
                if( aBase.IsDeath() )
                {
                    return;
                }

                // Swapping playerList and ActorBaseList together keeps their indexes aligned; [A,
                // B, C] with index 2 becomes [C, B, A].
                GameObject temp = playerList[0];
                playerList[0] = playerList[i];
                playerList[i] = temp;

                ActorBase aTemp = ActorBaseList[0];
                ActorBaseList[0] = ActorBaseList[i];
                ActorBaseList[i] = aTemp;

                // The previous main player, now at index i, gets its PlayerAgent enabled so it
                // keeps acting on its own.
                playerList[i].GetComponent<PlayerAgent>().enabled = true;
                
            }
            // A standalone game manager receives the new leader's ActorBase; without one, each
            // online game manager whose GameType equals the current PvpType receives its
            // GameObject.
            StandaloneGameMgr gameMgr = CoreEntry.gStandaloneGameMgrHub.GetByFunctionSystem(CoreEntry.gCurrentMapDesc.functionSystem);

            if (gameMgr != null)
            {
                gameMgr.OnChangeMainCharacter(ActorBaseList[0]);
            }
            else
            {
                CoreEntry.gOnlineGameMgrHub.AllDo((OnlineGameMgr ogm) =>
                {
                    if (CoreEntry.gGameMgr.PvpType == ogm.GameType)
                    {
                        ogm.OnChangeMainCharacter(playerList[0]);
                    }
                });
            }
            // MainPlayer still refers to the previous main player here, because the new one is
            // assigned only below, so it is the old leader whose auto move is stopped and who is
            // set to stand.
            if (MainPlayer)
            {
                PlayerAutoMove pam = MainPlayer.GetComponent<PlayerAutoMove>();
                if (pam != null)
                {
                    pam.Stop(false);

                    StateParameter para_ = new StateParameter();
                    para_.state = ACTOR_STATE.AS_STAND;
                    ActorBase ab = MainPlayer.GetComponent<ActorBase>();
                    if (ab)
                    {
                        ab.RequestChangeState(para_);
                    }
                }
            }

            MainPlayer = playerList[0];
            if (CoreEntry.gGameMgr.CurMapDesc.TimeSystem == 1)
            {
                // The light exists only on TimeSystem 1 maps, where SpawnPlayer created it
                // inactive.
                MainPlayer.GetComponent<PlayerObject>().PointLight.SetActive(true);
            }
            // The UI receives the whole list after the swap, so slot 0 shown there is the new main
            // player.
            EventToUI.SetArg(UIEventArg.Arg1, playerList);
            EventToUI.SendEvent("EU_Update_PlayerList");

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_CHANGE_MAIN_PLAYER, null);

			// With auto fight on, the new main player gets its nav agent, auto move, AI and
			// PlayerAgent enabled; otherwise it is stopped, made to stand, and has all of these
			// turned off.
			if (CoreEntry.gGameMgr.AutoFight
			    ) 
            {
                PlayerAutoMove autoMoveComponent = MainPlayer.GetComponent<PlayerAutoMove>();
                if (autoMoveComponent != null)
                {
                    autoMoveComponent.SetAgentEnable(true);
                }
                MainPlayer.GetComponent<PlayerObject>().m_bAutoMove = true;
                MainPlayer.GetComponent<PlayerObject>().m_bUseAI = true;
                MainPlayer.GetComponent<PlayerAgent>().enabled = true;
            }
            else
            {
                MainPlayer.GetComponent<PlayerAgent>().enabled = false;
                PlayerAutoMove pam = MainPlayer.GetComponent<PlayerAutoMove>();
                if (pam != null && MainPlayer != null)
                {
                    pam.Stop(false);
                    StateParameter para_ = new StateParameter();
                    para_.state = ACTOR_STATE.AS_STAND;
                    ActorBase ab = MainPlayer.GetComponent<ActorBase>();
                    if (ab)
                    {
                        ab.RequestChangeState(para_);
                    }
                }
                MainPlayer.GetComponent<PlayerObject>().m_bAutoMove = false;
                MainPlayer.GetComponent<PlayerObject>().m_bUseAI = false;
            }
            CoreEntry.gGameMgr.AutoFight = CoreEntry.gGameMgr.AutoFight;
        }

        public GameObject getPlayerByUI(int uiIndex)
        {
            // Looks only at the first three heroes and returns the one whose UIIndex matches, or
            // null.
            for (int i = 0; i < 3 && i < playerList.Count; i++)
            {
                PlayerObject obj = playerList[i].GetComponent<PlayerObject>();
                if (obj.UIIndex == uiIndex)
                {
                    return obj.gameObject;
                }
            }
            return null;
        }

        #region 自动战斗

        /// <summary>
        /// Alias for MainPlayer.
        /// </summary>
        public GameObject playerObj
        {
            get
            {
                return MainPlayer;
            }
        }

        /// <summary>
        /// Forces every living hero into the stand state; dead heroes are left as they are.
        /// </summary>
        public void pauseAllPlayerAction()
        {
            for (int i = 0; i < playerList.Count; ++i)
            {
                ActorBase actorBase = playerList[i].GetComponent<ActorBase>();
                if (!actorBase.IsDeath())
                {
                    actorBase.ChangeState(ACTOR_STATE.AS_STAND);
                }
            }
        }
        #endregion

        /// <summary>
        /// True when no hero in playerList is alive, which includes an empty list.
        /// </summary>
        public bool IsAllDeath()
        {
			for (int i = 0; i < playerList.Count; ++i)
			{
				ActorBase actorBase = playerList[i].GetComponent<ActorBase>();
				if (!actorBase.IsDeath())
					return false;
			}
			return true;
        }

        internal void onPlayerDeath()
        {
        }

        #region 召唤事件
        /// <summary>
        /// Only on battlefield maps: with a living main player and at least 50 battlefield points
        /// it casts skill 3000007; the points are not spent here.
        /// </summary>
        public void OnSummonClick(GameObject obj)
        {
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.BATTLEFIELD)
            {
                return;
            }
            
            // MainPlayer must be set before this runs, since GetComponent is called on it
            // directly.
            ActorBase actorbase = MainPlayer.GetComponent<ActorBase>();

            if (actorbase == null)
            {
                return;
            }
            if (actorbase.IsDeath())
            {
                return;
            }
            if (BattlefieldMgr.Instance.BattlefieldPoints < 50)
            {
                return;
            }

            actorbase.CastAnySkill(3000007);
        }


        void OnCastSkillSuccess(GameEvent ge, EventParameter parameter)
        {
			// The 50 points are deducted only once the cast is reported as successful for the main
			// player with the same skill id, so a rejected cast costs nothing.
			if ( parameter.goParameter == MainPlayer && parameter.intParameter1 == 3000007)
            {
                BattlefieldMgr.Instance.AjustBattlefieldPoints(-50);
            }
        }

		/// <summary>
		/// Acts only when the dead actor is the current main player, and switches to the first
		/// living hero among indexes 0 to 3 before refreshing skill cooldowns; [dead A, dead B, C]
		/// switches to index 2, and heroes at index 4 or later are never picked.
		/// </summary>
		public void AutoChangeMainPlayer(ActorBase deadActorBase)
		{
			if (MainPlayer == deadActorBase.gameObject)
			{
				for (int i = 0; i <= 3; i++)
				{
					if (i >= playerList.Count)
					{
						return;
					}
					
					GameObject obj = playerList[i];
					ActorBase actorBase = obj.GetComponent<ActorBase>();
					if (!actorBase.IsDeath())
					{
						changeMainPlayer(i);
                        ModuleServer.MS.GSkillCastMgr.UpdateSkillCD();
						break;
					}
				}
			}
		}
        #endregion

        #region 事件响应
        #region 通讯协议相关
        /// <summary>
        /// Enables the PvP agent on the first hero of the challenge team.
        /// </summary>
        void ChallengeEnemyAIStart()
        {
            CoreEntry.gChallengeTeamMgr.playerList[0].GetComponent<PlayerPvpAgent>().enabled = true;
        }


        public void OnDisconnect(GameEvent ge, EventParameter paramter)
        {
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
            {
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
            }
        }
        
        /// <summary>
        /// Dispatches on PvpType first and on the map's function system after that, so a death in a
        /// PvP mode listed above never reaches the map-based branches; real-time and team boss
        /// deaths do nothing here.
        /// </summary>
        internal void onPlayerDeath(ActorBase m_actorBase)
        {
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_REAL_TIME ||
                CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TEAM_BOSS)
            {
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
				// Expedition ends as a loss once the whole team is dead; otherwise control passes
				// to a living hero.
				if ( CoreEntry.gTeamMgr.IsAllDeath() )
				{
					YuanZhengMgr.Instance.CalculateResult(false);
					return ;
				}

				AutoChangeMainPlayer(m_actorBase);
            }
			else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
			{
                // When the arena team is wiped before a win, the finish request is sent and
                // ConnectFailed is scheduled 10 seconds out; CancelInvoke first makes a repeated
                // death restart that timer instead of stacking a second one.
                if (CoreEntry.gTeamMgr.IsAllDeath() && !ArenaMgr.Instance.m_AlreadyWin)
                {
                    m_WaitForResult = true;
                    CancelInvoke("ConnectFailed");
                    Invoke("ConnectFailed", 10f);
                    NetLogicGame.Instance.sendSkyLadderFinish(0);
                    return;
                }

                AutoChangeMainPlayer(m_actorBase);
			}
			else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
			{
				if ( CoreEntry.gTeamMgr.IsAllDeath() )
				{
					// Guild war reports result 1 to the corps battle manager once the team is
					// wiped.
					CorpsBattleMgr.Instance.CalculateResult(1);
				}
			}
            else if( CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.KUANGDONG )
            {
                //矿洞
                if (CoreEntry.gTeamMgr.IsAllDeath())
                { 
                    // The mine branch sends a failed finish when the whole team is dead.
                    NetLogicGame.Instance.SendKuangDongFinish(false);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
            {
                if (IsAllDeath())
                {
                    // The challenge target is the real player's actor id when one is shown,
                    // otherwise the robot id; the finish is sent with result 1.
                    int actorid = 0;
                    if (PvpPlayerDataSource.Instance.IsRealPlayer)
                    {
                        actorid = GirlMgr.Instance.ViewActorData.actorid;
                    }
                    else
                    {
                        actorid = GirlMgr.Instance.RobotPlayerDesc.robotId;
                    }
                    NetLogicGame.Instance.sendChallengeGirlFinish(1, actorid, GirlMgr.Instance.FuckType,
                        GirlMgr.Instance.LastFuckGirlId);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE)
            {
                if (IsAllDeath())
                {
                    // Compete mode raises its result event locally with result 1 instead of
                    // sending a request to the server.
                    MsgData_sCompeteResult msg = new MsgData_sCompeteResult();
                    msg.result = 1;
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_COMPETE_RESULT, new EventParameter(msg));
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
            {
                if (CoreEntry.gTeamMgr.IsAllDeath())
                {
                    // Same wait-for-result pattern as arena, using the treasure finish request.
                    m_WaitForResult = true;
                    CancelInvoke("ConnectFailed");
                    Invoke("ConnectFailed", 10f);

                    NetLogicGame.Instance.sendReqDuoBaoFinish(0);
                }
            }
            else if(CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.NANMAN) //战队副本
            {
                // The team-instance mode brings in one hero at a time, so only the main player's
                // death triggers a respawn.
                if (MainPlayer != m_actorBase.gameObject)
                {
                    return;
                }

                // Clearing playerList makes the next spawned hero index 0, which the following
                // lines and changeMainPlayer(0) depend on. ActorBaseList is cleared with it.
                ClearPlayerList();
                ActorBaseList.Clear();

                // num becomes the team slot after the dead hero, matched by creature id; a hero in
                // slot 1 gives num 2, and with no match num stays 0 and the search below starts
                // from the first slot.
                int num = 0;
                for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr card = CardMgr.Instance.CurTeam[i];
                    if (card == null)
                    { continue; }

                    if (m_actorBase.resid == card.CreatureDesc.ID)
                    {
                        num = i + 1;
                        break;
                    }
                }

                //已经是最后一个队员
                if( num > CardMgr.Instance.CurTeam.Length - 1)
                {
                    // Reached when the dead hero held the last slot; with a team length of 3, slot
                    // 2 gives num 3, which is greater than 2.
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_HERONUM, new EventParameter());
                    return;
                }

                // Every replacement hero spawns at the first spawn point.
                SpawnPlayer[] a = CoreEntry.gGameDBMgr.GetSpawnPlayerPos();

                bool notSucceed = true;

                for (int i = num; i < CardMgr.Instance.CurTeam.Length; i++)
                {
                    BaseAttr card = CardMgr.Instance.CurTeam[i];
                    if (card == null)
                    {
                        continue;
                    }

                    GameObject obj;
                    // Spawns the first occupied slot from num onward, then breaks; notSucceed
                    // turns false as soon as an occupied slot is reached, so the event below fires
                    // only when all remaining slots are empty.
                    bool done = this.SpawnPlayer(card.ResID, a[0].pos, a[0].angle, out obj);

                    notSucceed = false;
     

                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_LOADING_OVER, null);

                    PlayerObject player = playerList[0].GetComponent<PlayerObject>();
                    player.enabled = true;
                    playerList[0].GetComponent<PlayerAgent>().enabled = true;
                    player.LoadIndex = 0;

                    CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
                    if (follow != null && playerList.Count > 0)
                    {
                        follow.jumpToTarget(playerList[0].transform);
                    }

                    changeMainPlayer(0);

                    break;
                }

                if (notSucceed)
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_HERONUM, new EventParameter());
                }
                
            }
            else if( CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.BATTLEFIELD)
            {
                //通知战役地图集结令按钮检查
                EventParameter parm = new EventParameter();
                parm.objParameter = m_actorBase;

                // Battlefield deaths are forwarded as GE_BATTLE_KILLED, with the dead actor as
                // objParameter.
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_BATTLE_KILLED, parm);
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD )
            {
                // Searches CardIdList from index 3 for a reserve hero whose recorded HP is above
                // 0; if there is none and the field team is wiped, the task ends with
                // GE_TASK_HERONUM.
                int j = 3;
                for (; j < ConquerMgr.Instance.CardIdList.Count; j++)
                {
                    int id = ConquerMgr.Instance.CardIdList[j];
                    if (ConquerMgr.Instance.TeamHPDict.ContainsKey(id) && ConquerMgr.Instance.TeamHPDict[id] > 0)
                    {                     
                        break;
                    }
                }

                if (j >= ConquerMgr.Instance.CardIdList.Count && CoreEntry.gTeamMgr.IsAllDeath())
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_HERONUM, new EventParameter());
                    return;
                }

				
				// Removes the dead hero from both lists; a replacement spawns at the dead hero's
				// position and rotation, goes to the end of the lists and has its control
				// components enabled.
				playerList.Remove ( m_actorBase.gameObject );
				ActorBaseList.Remove ( m_actorBase );

				if (j < ConquerMgr.Instance.CardIdList.Count)
				{
					int id = ConquerMgr.Instance.CardIdList[j];
					GameObject obj =null;
					bool notsucceed =  this.SpawnPlayer(id, m_actorBase.transform.position, m_actorBase.transform.eulerAngles, out obj);
					//将万死不辞的狠角色设为自动
					PlayerObject player = obj.GetComponent<PlayerObject>();
					player.enabled = true;
					obj.GetComponent<PlayerAgent>().enabled = true;
                }

                // MainPlayer still refers to the dead hero here, so if it was the leader, the scan
                // picks a living hero from the list that no longer contains it.
                AutoChangeMainPlayer(m_actorBase);

                EventToUI.SetArg(UIEventArg.Arg1, playerList);
                EventToUI.SendEvent("EU_Update_PlayerList");

                // Moves the dead hero's id to the end of CardIdList; [1, 2, 3, 4] with hero 2
                // dying becomes [1, 3, 4, 2].
                ConquerMgr.Instance.CardIdList.Remove ( m_actorBase.CardAttr.ResID);
                ConquerMgr.Instance.CardIdList.Add ( m_actorBase.CardAttr.ResID);

                EventToUI.SendEvent("EU_CONQUERTEAMCHANGE");
                
            }
			else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.LG)//联赛
			{
				// The league records the dead hero's ResID as round info while it is still in the
				// team, and stops without switching heroes once everyone is dead.
				if (ActorBaseList.Contains(m_actorBase))
				{
					LeagueEnterGameMgr.Instance.SetRoundInfo(1, m_actorBase.CardAttr.ResID);
				}

				if (IsAllDeath())
				{
					return;
				}

				AutoChangeMainPlayer(m_actorBase);
			}
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.LR)
			{
				// LR deaths need no handling from the team manager.
				return;
			}
			else
			{
				// In other modes a wiped team ends the task with GE_TASK_HERONUM; otherwise
				// control passes to a living hero.
				if ( CoreEntry.gTeamMgr.IsAllDeath() )
				{
					CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_HERONUM, new EventParameter());
					return;
				}

				AutoChangeMainPlayer(m_actorBase);
			}
        }


        /// <summary>
        /// After a reconnect, each mode resends its outcome. Arena sends a finish whenever it has
        /// not already won, whether or not the team is dead. Expedition settles as a loss or a win
        /// depending on whether the team is wiped. The king mode reports a loss when the team is
        /// dead, a win when all monsters are dead, and nothing otherwise.
        /// </summary>
        public void OnReconnect(GameEvent ge, EventParameter paramter)
        {
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
            {
                if (!ArenaMgr.Instance.m_AlreadyWin)
                {
                    m_WaitForResult = true;
                    CancelInvoke("ConnectFailed");
                    Invoke("ConnectFailed", 10f);
                    NetLogicGame.Instance.sendSkyLadderFinish(0);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
            {
            }
            else if ( CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.KUANGDONG )
            {
                if (CoreEntry.gTeamMgr.IsAllDeath())
                {
                    NetLogicGame.Instance.SendKuangDongFinish(false);
                }
            }
			else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
			{
				if ( IsAllDeath() )
				{
					YuanZhengMgr.Instance.CalculateResult(false);
				}
                else
                {
                    YuanZhengMgr.Instance.CalculateResult(true);
                }
			}
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
            {
                if (CoreEntry.gTeamMgr.IsAllDeath())
                {
                    m_WaitForResult = true;
                    CancelInvoke("ConnectFailed");
                    Invoke("ConnectFailed", 10f);

                    NetLogicGame.Instance.sendReqDuoBaoFinish(0);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.WANGZHEBAYE)
            {
                if (IsAllDeath())
                {
                    NetLogicGame.Instance.sendCompleteFubenTarget((ushort)MainRole.Instance.mapid, 0, 0);
                }
                else if (CoreEntry.gGameMgr.IsMonsterAllDeath())
                {
                    NetLogicGame.Instance.sendCompleteFubenTarget((ushort)MainRole.Instance.mapid, 0, 1);
                }
            }			
        }

        /// <summary>
        /// Runs 10 seconds after a finish request. If a result handler has already cleared
        /// m_WaitForResult it does nothing. Otherwise it quits the fight when still connected in a
        /// fight scene, or opens the reconnect window when disconnected. It clears the flag in
        /// every case where it was set.
        /// </summary>
        void ConnectFailed()
        {
            if (m_WaitForResult)
            {
				if ( CoreEntry.netMgr.Reconnect != null )
				{
					if (CoreEntry.netMgr.Reconnect.netClientThread != null && CoreEntry.netMgr.Reconnect.netClientThread.IsConnectted())
	                {
	                    if( CoreEntry.InFightScene )
	                    {
	                        GameMgr.QuitGame();
	                    }
	                }
	                else
	                {
	                    CoreEntry.netMgr.Reconnect.CallReconnectWindow();
	                }
				}

                m_WaitForResult = false;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Set before a finish request is sent, and cleared by the result handlers below or by
        /// ConnectFailed.
        /// </summary>
        bool m_WaitForResult = false;
		
		void onSkyladderOver(GameEvent ge, EventParameter parameter)
		{
			// The pending ConnectFailed invoke is not cancelled; clearing the flag is enough to
			// make it do nothing when it fires.
			m_WaitForResult = false;
		}
		
		void onDuoBaoOver(GameEvent ge, EventParameter parameter)
		{
			m_WaitForResult = false;
		}
		
		/// <summary>
		/// Between league rounds it recycles the current heroes, clears both lists, and spawns the
		/// leader of the finals team for the current Round. It then repeats LoadPlayer's enable,
		/// preload, camera and main-player steps and shows the team's power.
		/// </summary>
		void onLeagueNextRound(GameEvent ge, EventParameter parameter)
		{
			GameObject[] actorGameObjectList = CoreEntry.gGameMgr.actorGameObjectList;
			for ( int i = 0; i < ActorBaseList.Count; ++i )
			{
				ActorBaseList[i].SetToRecycle();
			}
			
			playerList.Clear();
			ActorBaseList.Clear();
			
			GameObject obj = null;
			SpawnPlayer[] a = CoreEntry.gGameDBMgr.GetSpawnPlayerPos();
			// The team type is offset by Round; Round 2 selects the third finals team, and an id
			// of 0 leaves the team empty, so changeMainPlayer(0) below returns at once.
			TeamData teamdata = MainRole.Instance.GetTeamByType(TeamType.TEAM_LEAGUE_FINALS_1 + LeagueEnterGameMgr.Instance.Round);
			int pos = teamdata.m_TeamList[0].ID;
			if (pos != 0)
			{
				PlayerAttr pa = CardMgr.Instance.getCard(pos);
				if (pa != null)
				{
					bool notsucceed = SpawnPlayer(pos, a[0].pos, a[0].angle, out obj);
					// Cancels any pending death invokes on the spawned hero's DeathState, so those
					// timers cannot act on the hero now starting the new round.
					DeathState ds = obj.GetComponent<DeathState>();
					if(ds != null)
					{
						ds.CancelInvoke("PlayerDeathEventDelay");
						ds.CancelInvoke("DelayHideModle");
					}
					PlayerHeath ph = obj.GetComponent<PlayerHeath>();
					// Creates the overhead health bar only when the spawned hero has none.
					if (ph != null && ph.mTopBloodFrame == null)
					{
						ph.InitPlayerTopBlood();
					}
					// Records the newly spawned leader as this round's hero.
					LeagueEnterGameMgr.Instance.SetRoundInfo(1, pos);
				}	
			}
			
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_PLAYER_LOADING_OVER, null);
			
			for (int i = 0; i < playerList.Count; i++)
			{
				PlayerObject player = playerList[i].GetComponent<PlayerObject>();
				player.enabled = true;
				playerList[i].GetComponent<PlayerAgent>().enabled = true;
				player.LoadIndex = i;
				
				ActorBase p_Ab = playerList[i].GetComponent<ActorBase>();
				if (p_Ab != null)
				{
					ActorBase.PreloadSkill(p_Ab.m_resID);
					
					if( i == 0 )
					{
						p_Ab.PreloadCommonObj();
					}
				}
			}
			
			CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
			if (follow != null && playerList.Count > 0)
			{
				follow.jumpToTarget(playerList[0].transform);
			}
			
			changeMainPlayer(0);
			
			LeagueEnterGameMgr.Instance.ShowPower();
		}
    }
}
