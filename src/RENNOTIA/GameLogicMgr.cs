using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// The rules and objects of the map being played (CoreEntry.gGameMgr): the actors on it
    /// (added as they spawn, taken off as they leave), the kind of fight (PvpType), auto fight,
    /// pausing, spawning monsters from their creature rows, and the waves: when the last monster
    /// of a wave dies the map's next wave comes (NEXT_ROUND), and after the last wave it raises
    /// GE_TASK_ALLMONSTER_DEATH, which the stage's task waits for. After a fight scene has loaded it brings in the team and the map's monsters, then
    /// starts the stage (GE_FuBen_enter), its goals (GE_TASK_Initiaze) and its opening story.
    /// </summary>
    public class GameLogicMgr : MonoBehaviour
    {
        public PVP_TYPE PvpType = PVP_TYPE.PVP_TYPE_NOPE;
        private bool m_bAutoFight;
        /// <summary>
        /// Auto fight. Turned on in a fight, the main hero's agent runs again (TeamMgr turns it off for a hero led by
        /// hand; m_bUseAI then lets its tree act), and the auto button shows the state (UI_AutoFight_status).
        /// </summary>
        public bool AutoFight
        {
            get { return m_bAutoFight; }
            set
            {
                m_bAutoFight = value;
                GameObject main = CoreEntry.gTeamMgr != null ? CoreEntry.gTeamMgr.MainPlayer : null;
                if (value && CoreEntry.InFightScene && main != null && main.GetComponent<PlayerAgent>() != null)
                {
                    main.GetComponent<PlayerAgent>().enabled = true;
                }
                EventToUI.SendEvent("UI_AutoFight_status");
            }
        }
        /// <summary>The auto-fight choice to go back to after a scripted start (ChallengeStart, CountDownStart).</summary>
        public bool RecordAutoFight;
        /// <summary>The map's background music (the result screen fades it out).</summary>
        public AudioSource m_audioSource;
        /// <summary>The wave of monsters now fighting, from 1; 0 before the first.</summary>
        public int CurMonsterWaveSeq;
        /// <summary>The waves of the map being played (its monsters' GameDB waves).</summary>
        private int m_waveCount = 1;

        private List<GameObject> m_actorGameObjectList = new List<GameObject>();
        private List<ActorBase> m_actorBaseList = new List<ActorBase>();
        private bool m_bPaused;

        void Awake()
        {
            m_audioSource = GetComponent<AudioSource>();
            if (m_audioSource == null)
            {
                m_audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        void Start()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_AFTER_LOADSCENE, OnAfterLoadScene);
        }

        void OnDestroy()
        {
            if (CoreEntry.gEventMgr != null)
            {
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_AFTER_LOADSCENE, OnAfterLoadScene);
            }
        }

        /// <summary>The table row of the map being played; null when it has none.</summary>
        public MapDesc CurMapDesc
        {
            get { return CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid); }
        }

        public int GetCurSceneID()
        {
            return MainRole.Instance.mapid;
        }

        /// <summary>On the guide's first map (GlobalConfigure.GuideMapid).</summary>
        public bool GuidScence
        {
            get
            {
                GlobalConfigure config = CsvMgr.GetGlobalConfig();
                return config != null && config.GuideMapid == MainRole.Instance.mapid;
            }
        }

        public bool IsPvpState()
        {
            return PvpType != PVP_TYPE.PVP_TYPE_NOPE && PvpType != PVP_TYPE.PVP_TYPE_NONE;
        }

        #region 对象
        /// <summary>The objects of the actors on the map, as an array (the agents look through it each tick).</summary>
        public GameObject[] actorGameObjectList
        {
            get { return m_actorGameObjectList.ToArray(); }
        }

        public List<GameObject> ActorGameObjectList
        {
            get { return m_actorGameObjectList; }
        }

        public List<ActorBase> ActorBaseList
        {
            get { return m_actorBaseList; }
        }

        public void AddObj(GameObject obj, ActorBase actorBase)
        {
            if (obj == null || m_actorGameObjectList.Contains(obj))
            {
                return;
            }
            m_actorGameObjectList.Add(obj);
            m_actorBaseList.Add(actorBase != null ? actorBase : obj.GetComponent<ActorBase>());
        }

        public void RemoveObj(GameObject obj)
        {
            int index = m_actorGameObjectList.IndexOf(obj);
            if (index >= 0)
            {
                m_actorGameObjectList.RemoveAt(index);
                m_actorBaseList.RemoveAt(index);
            }
        }

        /// <summary>Takes every actor off the map (leaving a fight).</summary>
        public void ClearObj()
        {
            m_actorGameObjectList.Clear();
            m_actorBaseList.Clear();
            CurMonsterWaveSeq = 0;
            m_waveCount = 1;
            CancelInvoke("SpawnWave");
        }

        /// <summary>An object that is still on the map and shown.</summary>
        public static bool checkValid(GameObject obj)
        {
            return obj != null && obj.activeInHierarchy && obj.GetComponent<ActorBase>() != null;
        }

        public ActorBase GetActorObject(int entityID)
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                if (m_actorBaseList[i] != null && m_actorBaseList[i].entityid == entityID)
                {
                    return m_actorBaseList[i];
                }
            }
            return null;
        }

        /// <summary>The actor the server knows by handle (its card's ServerHandle).</summary>
        public IActorObject GetActorObjectByHandle(ulong handle)
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                ActorBase actor = m_actorBaseList[i];
                if (actor != null && actor.CardAttr != null && actor.CardAttr.ServerHandle == handle)
                {
                    return actor.mainActorObject;
                }
            }
            return null;
        }

        /// <summary>The first actor of creature resID on the map.</summary>
        public GameObject GetActorObjectByResID(int resID)
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                if (m_actorBaseList[i] != null && m_actorBaseList[i].m_resID == resID)
                {
                    return m_actorGameObjectList[i];
                }
            }
            return null;
        }

        public ActorBase GetBossActorBase()
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                if (m_actorBaseList[i] != null && m_actorBaseList[i].actorType == ActorType.AT_BOSS)
                {
                    return m_actorBaseList[i];
                }
            }
            return null;
        }

        public IActorObject GetBossActorObject()
        {
            ActorBase boss = GetBossActorBase();
            return boss != null ? boss.mainActorObject : null;
        }
        #endregion

        #region 怪物
        /// <summary>
        /// Puts creature creatureID on the map at pos: its model (a pooled one first), its body
        /// set up as a new entity, and it on the map's list. A summon (bSummon) belongs to the
        /// team. False when the creature has no row.
        /// </summary>
        public bool SpawnMonster(int creatureID, Vector3 pos, out GameObject obj, bool bSummon)
        {
            obj = CoreEntry.gObjPoolMgr != null ? CoreEntry.gObjPoolMgr.ObtainObject(creatureID) : null;
            return SpawnMonsterObject(creatureID, pos, ref obj, bSummon);
        }

        public bool SpawnMonsterWithoutUsingObjectPool(int creatureID, Vector3 pos, out GameObject obj, bool bSummon)
        {
            obj = null;
            return SpawnMonsterObject(creatureID, pos, ref obj, bSummon);
        }

        private bool SpawnMonsterObject(int creatureID, Vector3 pos, ref GameObject obj, bool bSummon)
        {
            CreatureDesc desc = CsvLoader.GetRecordCreatureDesc(creatureID);
            if (desc == null)
            {
                obj = null;
                return false;
            }
            if (obj == null)
            {
                obj = LoadModel(creatureID);
            }
            obj.transform.position = pos;
            IActorObject actorObject = obj.GetComponent<IActorObject>();
            if (actorObject == null)
            {
                actorObject = obj.AddComponent<MonsterObject>();
            }
            // A spawned creature has its creature's attributes, whatever body its model carries (a pooled body keeps its last
            // actor's, and a hero's body would take the team's card of that creature: another role's avatar then shared the role's hero's).
            actorObject.CardAttr = new MonsterAttr(creatureID);
            actorObject.Init(creatureID, CoreEntry.gBaseTool.GetIntQueueValue());
            ActorBase actorBase = actorObject.actorBase;
            actorBase.m_bSummonMonster = bSummon;
            if (bSummon)
            {
                actorBase.TeamType = 1;
            }
            AddObj(obj, actorBase);
            return true;
        }

        /// <summary>The creature's model (CreatureDisplayDesc.modelPath); a blank object when it has none.</summary>
        private GameObject LoadModel(int creatureID)
        {
            CreatureDisplayDesc display = CsvLoader.GetRecordCreatureDisplayDesc(creatureID);
            GameObject obj = null;
            if (display != null && !string.IsNullOrEmpty(display.modelPath))
            {
                Object prefab = CoreEntry.gResLoader.LoadResource(display.modelPath);
                if (prefab != null)
                {
                    obj = (GameObject)Instantiate(prefab);
                }
            }
            if (obj == null)
            {
                obj = new GameObject("Monster" + creatureID);
            }
            if (display != null && display.sacle > 0)
            {
                obj.transform.localScale = Vector3.one * display.sacle;
            }
            return obj;
        }

        /// <summary>Puts the first wave of the map's monsters (GameDBMgr) on it; the later waves come as each falls.</summary>
        public void LoadMonster()
        {
            m_waveCount = 1;
            foreach (SpawnMonster monster in CoreEntry.gGameDBMgr.GetSpawnMonsterInfo(MainRole.Instance.mapid))
            {
                m_waveCount = Mathf.Max(m_waveCount, monster.wave);
            }
            CurMonsterWaveSeq = 1;
            SpawnWave();
        }

        /// <summary>Puts the monsters of wave CurMonsterWaveSeq on the map and tells it (GE_EVENT_AFTER_MONSTER_LOADED).</summary>
        private void SpawnWave()
        {
            if (!CoreEntry.InFightScene)
            {
                return;
            }
            SpawnMonster[] monsters = CoreEntry.gGameDBMgr.GetSpawnMonsterInfo(MainRole.Instance.mapid);
            for (int i = 0; i < monsters.Length; i++)
            {
                if (!monsters[i].enable || monsters[i].wave != CurMonsterWaveSeq)
                {
                    continue;
                }
                GameObject obj;
                if (SpawnMonster(monsters[i].resID, monsters[i].pos, out obj, false))
                {
                    obj.transform.eulerAngles = monsters[i].angle;
                }
            }
            // The modes that mark their monsters (the beasts' boss takes the server's handle) and the wave's count hear that the wave is up.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_EVENT_AFTER_MONSTER_LOADED, null);
        }

        /// <summary>The map's waves, and one (MissionShow and the waves' count take one off).</summary>
        public int GetWaveMonsterCount()
        {
            return m_waveCount + 1;
        }

        public bool IsMonsterAllDeath()
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                ActorBase actor = m_actorBaseList[i];
                if (actor != null && !actor.IsDeath() && !actor.m_bSummonMonster && !SkillTargetSelector.IsPlayer(actor)
                    && actor.TeamType != 1 && actor.actorType != ActorType.AT_NPC && actor.actorType != ActorType.AT_NON_ATTACK)
                {
                    return false;
                }
            }
            return true;
        }

        public void PlayAllMonsterDeathAction()
        {
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                ActorBase actor = m_actorBaseList[i];
                if (actor != null && actor.TeamType != 1 && !actor.IsDeath())
                {
                    actor.PlayAction("die", true);
                }
            }
        }

        /// <summary>A death on the map: when it was the last monster, the wave (and the map's fight) is over.</summary>
        public void OnActorDeath(ActorBase actorBase)
        {
            if (SkillTargetSelector.IsPlayer(actorBase) || actorBase.m_bSummonMonster || actorBase.TeamType == 1)
            {
                return;
            }
            // The goals that name a monster (a camp, a boss to kill) hear which one fell.
            EventParameter killed = new EventParameter();
            killed.intParameter1 = actorBase.resid;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_KILL_MONSTER, killed);
            if (!IsMonsterAllDeath())
            {
                return;
            }
            if (CurMonsterWaveSeq > 0 && CurMonsterWaveSeq < m_waveCount)
            {
                // The next wave comes three seconds on, as the invasion's banner (NanManRound, NEXT_ROUND) shows its number.
                CurMonsterWaveSeq++;
                EventToUI.SendEvent("NEXT_ROUND");
                Invoke("SpawnWave", 3f);
                return;
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_ALLMONSTER_DEATH, null);
        }
        #endregion

        #region 流程
        /// <summary>A fight scene has loaded: the team comes in, then the map's monsters where the game mode wants them, and the fight starts.</summary>
        private void OnAfterLoadScene(GameEvent ge, EventParameter parameter)
        {
            if (!CoreEntry.InFightScene || CurMapDesc == null)
            {
                return;
            }
            ClearObj();
            // A switched scene goes back to the player's auto choice (the arena's forced auto ends); the starts that set their own come after.
            AutoFight = RecordAutoFight;
            // The stage's goals (TaskMgr) and stories (StoryTiggerMgr) listen from their first use; the goals set the
            // map of a mode that loads its scene itself (the mine's 808), whose points and team then come in.
            TaskMgr task = TaskMgr.Instance;
            StoryDlg.StoryTiggerMgr story = StoryDlg.StoryTiggerMgr.Instance;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FuBen_enter, null);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_TASK_Initiaze, null);
            CoreEntry.gTeamMgr.LoadPlayer();
            // An arena's map (the expedition's too), the mine's, the snatch's, the guild war's and the siege's put up the challenged team (PvpPlayerDataSource's) against the team.
            if (CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.ARENA || CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.KUANGDONG
                || CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.DUOBAO || CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.GF
                || CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.BATTLEFIELD)
            {
                CoreEntry.gChallengeTeamMgr.LoadPlayer();
            }
            // The kings' contest's challenge (its id set by the team's entry) puts up its challenger.
            if (CoreEntry.WangZheMgr.isInWangZheBaYe())
            {
                CoreEntry.WangZheMgr.LoadTarget();
            }
            // The mode puts up the other side itself (the league's fight and replay, the real-time KOF's opponent) and its own start screens.
            GameMgr mgr = CoreEntry.GetCurrentGameMgr();
            if (mgr != null)
            {
                mgr.OnSceneLoaded();
                mgr.OnLoadOtherPlayer();
                mgr.HandleUIWhenStart();
            }
            // The invasion's maps put up their waves' banner (NanManRound), which NEXT_ROUND shows.
            if (CurMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.NANMAN)
            {
                FrameManager.FM.LoadUIWithName("NanManRound", FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, false);
            }
            if (mgr == null || mgr.IsNeedLoadMonster)
            {
                LoadMonster();
            }
            CoreEntry.GameStart = true;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_TIGGER_FightFront, null);
        }

        /// <summary>Stops the fight (time stands still) until resumeGame.</summary>
        public void pauseGame()
        {
            m_bPaused = true;
            Time.timeScale = 0f;
        }

        public void resumeGame()
        {
            m_bPaused = false;
            Time.timeScale = 1f;
        }

        public bool IsPaused
        {
            get { return m_bPaused; }
        }

        /// <summary>The stage is over: tells the server the map is finished (param1 1 while a hero still stands), with the heroes' check data.</summary>
        public void SendFunbenFinsh()
        {
            List<MsgData_cCheckProp> items = GetJiaoyanData();
            int param1 = CoreEntry.gTeamMgr.IsAllDeath() ? 0 : 1;
            NetLogicGame.Instance.sendFinishFuben((ushort)MainRole.Instance.mapid, param1, (byte)items.Count, items);
        }

        /// <summary>Sends the server the check data of the heroes' strongest hits (their attributes and buffs at that hit).</summary>
        public void SendJiaoyanData()
        {
            List<MsgData_cCheckProp> items = GetJiaoyanData();
            if (items.Count > 0)
            {
                NetLogicGame.Instance.sendJiayanData(items);
            }
        }

        private List<MsgData_cCheckProp> GetJiaoyanData()
        {
            List<MsgData_cCheckProp> items = new List<MsgData_cCheckProp>();
            for (int i = 0; i < m_actorBaseList.Count; i++)
            {
                ActorBase actor = m_actorBaseList[i];
                if (actor == null || !actor.IsLocalPlayer() || actor.ComparsionList.Count == 0 || actor.CardAttr == null)
                {
                    continue;
                }
                ServerComparsion top = actor.ComparsionList[0];
                MsgData_cCheckProp prop = new MsgData_cCheckProp();
                prop.petid = (ushort)actor.CardAttr.ServerID;
                prop.props = new List<MsgData_cCheckPropItem>();
                AddProp(prop.props, AttrEnum.maxHP, top.maxHP);
                AddProp(prop.props, AttrEnum.pAtk, top.pAtk);
                AddProp(prop.props, AttrEnum.pDef, top.pDef);
                AddProp(prop.props, AttrEnum.mAtk, top.mAtk);
                AddProp(prop.props, AttrEnum.mDef, top.mDef);
                prop.propscount = (byte)prop.props.Count;
                prop.buffs = top.BuffIdList;
                prop.count = (byte)prop.buffs.Count;
                items.Add(prop);
            }
            return items;
        }

        private static void AddProp(List<MsgData_cCheckPropItem> props, AttrEnum type, int value)
        {
            MsgData_cCheckPropItem item = new MsgData_cCheckPropItem();
            item.ntype = (byte)type;
            item.nvalue = (uint)System.Math.Max(0, value);
            props.Add(item);
        }
        #endregion
    }
}
