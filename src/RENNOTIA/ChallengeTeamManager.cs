/*
 * Builds the opposing team for PvP-style challenge battles, spawns it and decides when that side
 * has been defeated. LoadPlayer reads the opponent from PvpPlayerDataSource and fills m_HeroesList
 * through LoadRealPlayerData, which relies on InitRemoteRealPlayerAttrList, or through
 * LoadRobotPlayerData. It then places heroes with SpawnPlayer at spawn points chosen by map
 * function and PVP type. Spawned objects are kept in playerList, which IsAllDeath and
 * onPlayerDeath read to report per-mode results. Sending a finish request sets m_WaitForResult and
 * starts a 10-second ConnectFailed timer. Result events clear that flag, and reconnect events
 * resend finish requests for some modes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Timed steps go through MonoBehaviour.Invoke and CancelInvoke with method names passed as
    /// strings, so renaming TimeScaleEnd, Win, ConnectFailed or DelayAddBuff silently stops those
    /// timers.
    /// </summary>
    public class ChallengeTeamManager : MonoBehaviour
    {

        /// <summary>
        /// Spawned hero objects in spawn order. The whole list is sent as the payload of
        /// GE_UPDATE_CHALLENGE_PLAYER_LIST after every spawn, and IsAllDeath scans it.
        /// </summary>
        public List<GameObject> playerList;
        /// <summary>
        /// Opponent heroes picked by the load methods. LoadPlayer replaces it with a new list, so
        /// any reference taken earlier still holds the previous fight's heroes.
        /// </summary>
        public List<ChallengeHero> m_HeroesList;
        /// <summary>
        /// SpawnPlayer adds to this list and to playerList in the same step, so their entries stay
        /// aligned index by index.
        /// </summary>
        public List<ActorBase> ActorBaseList = new List<ActorBase>();
        #region Define objects

        GameDBMgr m_gameDBMgr;
        EventMgr m_eventMgr;
        ResourceLoader m_ResourceLoader;
        SceneMgr m_sceneMgr;
        ObjectPoolManager m_ObjPoolMgr;
        SkillComboMgr m_skillComboMgr;
        ArenaMgr m_ArenaMgr;
        #endregion

        /// <summary>
        /// Opponent descriptors copied by LoadPlayer. m_IsRealPlayer selects which of the two the
        /// loaders read, and m_ChallengeActorName is filled from the chosen one.
        /// </summary>
        Configs.robot m_RobotDesc;
        MsgData_sActorViewActorData m_RealPlayerDesc;
        public string m_ChallengeActorName = string.Empty;
        bool m_IsRealPlayer = false;

        /// <summary>
        /// Set when a finish request goes to the server. onSkyladderOver, onDuoBaoOver or
        /// ConnectFailed clear it, and ConnectFailed acts only while it is still set.
        /// </summary>
        bool m_WaitForResult = false;
        /// <summary>
        /// Caches the core managers and creates empty hero and player lists. The five listeners
        /// registered here handle reconnects, the delayed post-load pass and clearing of
        /// m_WaitForResult.
        /// </summary>
        void Start()
        {
            m_HeroesList = new List<ChallengeHero>();
            m_gameDBMgr = CoreEntry.gGameDBMgr;
            m_eventMgr = CoreEntry.gEventMgr;
            m_ResourceLoader = CoreEntry.gResLoader;
            m_sceneMgr = CoreEntry.gSceneMgr;
            m_ObjPoolMgr = CoreEntry.gObjPoolMgr;
            m_skillComboMgr = CoreEntry.gSkillComboMgr;
            m_ArenaMgr = ArenaMgr.Instance;
            playerList = new List<GameObject>();

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_START, OnDisconnect);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_EVENT_NET_RECONNECT_OK, OnReconnect);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_FuBen_loading_end, OnFuBenLoaded);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RESULT, onSkyladderOver);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_RESULT, onDuoBaoOver);
        }

        #region Public Function

        /// <summary>
        /// Load player
        /// </summary>
        public void LoadPlayer()
        {
            // Snapshots both opponent descriptors. Only the one matching IsRealPlayer is read by
            // the loader called below.
            m_RobotDesc = PvpPlayerDataSource.Instance.RobotPlayerDesc;
            m_RealPlayerDesc = PvpPlayerDataSource.Instance.ViewActorData;
            m_IsRealPlayer = PvpPlayerDataSource.Instance.IsRealPlayer;


            // Clears all per-battle lists so that calling LoadPlayer again does not stack heroes
            // from an earlier fight.
            m_HeroesList = new List<ChallengeHero>();
            playerList.Clear();
            ActorBaseList.Clear();

            if (m_IsRealPlayer == true)
            {
                this.LoadRealPlayerData();
            }
            else
            {
                this.LoadRobotPlayerData();
            }

            GameObject player = null;
            // Passes each chosen hero's creature ID to PushToPool before any spawn. SpawnPlayer
            // later calls ObtainObject with that same ID and loads the model itself only when that
            // call returns null.
            for (int i = 0; i < m_HeroesList.Count; i++)
            {
                Configs.Card recordCard = Configs.CsvLoader.GetRecordCard(m_HeroesList[i].m_Attr.ResID);
                CoreEntry.gObjPoolMgr.PushToPool(recordCard.creatureID);
            }

            // Spawn points for this side. The branches below use spPos[0] to spPos[2], and any
            // hero after the third reuses spPos[0].
            SpawnPlayer[] spPos = CoreEntry.gGameDBMgr.GetSpawnChallengePlayerPos();
            // Solo battlefield spawns a single hero. For a real player it is the pet with the
            // smallest positive first team slot. For example, pets with first slots 0, 3 and 2
            // pick the one in slot 2. A robot opponent, or a real player with no qualifying pet,
            // falls back to m_HeroesList[0].
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.BATTLEFIELD && PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.SOLO)
            {
                // minSeat starts at 99 and slot 0 is skipped, so only slots 1 to 98 can be chosen.
                // minSeatResId stays 0 when none is found.
                int minSeat = 99;
                int minSeatResId = 0;

                if (m_IsRealPlayer == true)
                {
                    for (int hIdx = 0; hIdx < m_RealPlayerDesc.pets.Count; hIdx++)
                    {
                        byte[] posArry = NetLogicGame.Instance.getTeamPos(m_RealPlayerDesc.pets[hIdx].teamlist);
                        if (posArry[0] < minSeat && posArry[0] > 0)
                        {
                            minSeat = posArry[0];
                            minSeatResId = m_RealPlayerDesc.pets[hIdx].petid;
                        }
                    }
                }

                if (minSeatResId > 0)
                {
                    bool bSpawn = SpawnPlayer(minSeatResId, spPos[0].pos, spPos[0].angle, out player);
                }
                else
                {
                    bool bSpawn = SpawnPlayer(m_HeroesList[0].m_Attr.ResID, spPos[0].pos, spPos[0].angle, out player);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.KUANGDONG && PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.MW)
            {
                // Mine mode spawns every loaded hero. Heroes 0 to 2 get their own spawn point and
                // later ones stack on spPos[0]. With five heroes, for example, indexes 3 and 4
                // both stand at spPos[0].
                int heroCount = m_HeroesList.Count;
                for (int i = 0; i < heroCount; ++i)
                {
                    int resId = m_HeroesList[i].m_Attr.ResID;
                    bool bSpawn;
                    if (i > 2)
                    {
                        bSpawn = SpawnPlayer(resId, spPos[0].pos, spPos[0].angle, out player);
                    }
                    else
                    {
                        bSpawn = SpawnPlayer(resId, spPos[i].pos, spPos[i].angle, out player);
                    }
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA || CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.BATTLEFIELD
                || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE
                || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
            {
                // Arena, other battlefield maps and the listed PvP types use the same placement
                // rule as the mine branch.
                int heroCount = m_HeroesList.Count;
                for (int i = 0; i < heroCount; ++i)
                {
                    int resId = m_HeroesList[i].m_Attr.ResID;
                    bool bSpawn;
                    if (i > 2)
                    {
                        bSpawn = SpawnPlayer(resId, spPos[0].pos, spPos[0].angle, out player);
                    }
                    else
                    {
                        bSpawn = SpawnPlayer(resId, spPos[i].pos, spPos[i].angle, out player);
                    }
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_REAL_TIME
                || CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TEAM_BOSS)
            {
                // Real-time and team-boss modes spawn only the first hero. Its card attr is tagged
                // with the main role's server handle, which needs the spawn to have returned an
                // object.
                int resId = m_HeroesList[0].m_Attr.ResID;
                bool bSpawn = SpawnPlayer(resId, spPos[0].pos, spPos[0].angle, out player);
                ActorBase actorBase = player.GetComponent<ActorBase>();
                actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                // YUANZHENG uses the same placement, but SpawnPlayer refuses heroes whose stored
                // HP is zero or below, so fewer objects may appear than heroes listed.
                int heroCount = m_HeroesList.Count;
                for (int i = 0; i < heroCount; ++i)
                {
                    int resId = m_HeroesList[i].m_Attr.ResID;
                    bool bSpawn;
                    if (i > 2)
                    {
                        bSpawn = SpawnPlayer(resId, spPos[0].pos, spPos[0].angle, out player);
                    }
                    else
                    {
                        bSpawn = SpawnPlayer(resId, spPos[i].pos, spPos[i].angle, out player);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one PlayerAttr per pet that has a card record, in pet order. Null input or null
        /// pets gives an empty list. Each attr gets the pet's own level, star, quality, exp, server
        /// id, skills, equipment and wakeup data. Support data, buffs from acqskill slots and harem
        /// info are also attached. The support and harem parts come from actor-level fields, so
        /// they are equal for every pet.
        /// </summary>
        public static List<PlayerAttr> InitRemoteRealPlayerAttrList(MsgData_sActorViewActorData realPlayerDesc)
        {
            int resId;
            Configs.Card card;
            Configs.CreatureDesc recordCreatureDesc;
            Configs.CreatureDisplayDesc creatureDisplayDesc;
            List<PlayerAttr> playerAttrList = new List<PlayerAttr>();

            if (realPlayerDesc != null && realPlayerDesc.pets != null)
            {
                for (int i = 0; i < realPlayerDesc.pets.Count; i++)
                {
                    resId = realPlayerDesc.pets[i].petid;
                    card = Configs.CsvLoader.GetRecordCard(resId);
                    if (card == null)
                    {
                        continue;
                    }

                    recordCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                    creatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                    PlayerAttr attr = new PlayerAttr(resId);
                    attr.SetLevel(realPlayerDesc.pets[i].level);
                    attr.SetStarLevel(realPlayerDesc.pets[i].star);
                    attr.TuPoLevel = realPlayerDesc.pets[i].quality;
                    attr.setExp(realPlayerDesc.pets[i].exp);
                    attr.setServerID(realPlayerDesc.pets[i].petuid);
                    // Inborn skill levels are passed in fixed order: slot 1, then 2, then 3.
                    int[] skillLevels = new int[] { realPlayerDesc.pets[i].inbornskill1, realPlayerDesc.pets[i].inbornskill2, realPlayerDesc.pets[i].inbornskill3 };
                    attr.SetSkillLevelData(skillLevels);
                    List<ItemDataInfo> itemList = new List<ItemDataInfo>();
                    // Reads the fields equip1 to equip14 by reflection, because j + 1 runs from 1
                    // to 14. Each pet type must expose those fields as ulong, or GetField or the
                    // cast throws.
                    for (int j = 0; j < 14; j++)
                    {
                        ulong serialid = (ulong)realPlayerDesc.pets[i].GetType().GetField("equip" + (j + 1)).GetValue(realPlayerDesc.pets[i]);
                        for (int k = 0; k < realPlayerDesc.equip.Count; k++)
                        {
                            // Every equip entry whose series matches is examined, not just the
                            // first. Entries with id 0 are skipped, and items whose ItemConfig
                            // lookup returns null are never added.
                            if (realPlayerDesc.equip[k].series == serialid)
                            {
                                int id = realPlayerDesc.equip[k].id;
                                int level = realPlayerDesc.equip[k].level;
                                int star = realPlayerDesc.equip[k].strong;
                                int dura = realPlayerDesc.equip[k].dura;
                                if (id == 0)
                                {
                                    continue;
                                }

                                ItemDataInfo item = new ItemDataInfo();
                                item.CardJob = card.cardJob;
                                item.ItemID = id;
                                item.ItemConfig = Configs.CsvLoader.GetRecordItemDesc(id);
                                if (item.ItemConfig != null)
                                {
                                    // Only the fields that matter for each category are filled:
                                    // equip gets level and star, ITEMTYPE_BINGSHU also gets dura
                                    // as refine level, and ITEMTYPE_JEWEL gets only level. Other
                                    // categories are added with their default equip attributes.
                                    if (item.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                                    { //Equip
                                        item.ItemEquipAttr.mLevel = level;
                                        item.ItemEquipAttr.mStarLevel = star;
                                    }
                                    else if (item.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
                                    { //dress
                                        item.ItemEquipAttr.mLevel = level;//dress promote
                                        item.ItemEquipAttr.mStarLevel = star;//dress evolution
                                        item.ItemEquipAttr.mRefineLevel = dura;
                                    }
                                    else if (item.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_JEWEL)
                                    { //card
                                        item.ItemEquipAttr.mLevel = level;
                                    }
                                    itemList.Add(item);  //ADD to item
                                }
                            }
                        }
                    }

                    //get auto battle zhuzhanInfo
                    ZhuZhanData m_zzData = new ZhuZhanData();
                    // Wraps skillja in a list message so ZhuZhanData can initialise from it.
                    // curstar is the sum of all entry stars, so stars 2, 3 and 1 give 6.
                    MsgData_sRetSkillJoinAtkList m_retZZ = new MsgData_sRetSkillJoinAtkList();
                    m_retZZ.items = realPlayerDesc.skillja;
                    int hasZzNum = 0;
                    for (int j = 0; j < m_retZZ.items.Count; j++)
                    {
                        hasZzNum += m_retZZ.items[j].star;
                    }
                    m_retZZ.curstar = hasZzNum;
                    m_zzData.initData(m_retZZ);
                    attr.SetZhuZhan(m_zzData);

                    //WakeupLevel and Percent
                    attr.WakeupLevel = realPlayerDesc.pets[i].juexinglevel;
                    // The wakeup percent list is assigned directly from the pet data rather than
                    // rebuilt.
                    attr.WakeupPropPercentList = realPlayerDesc.pets[i].juexingprop;

                    //buff list
                    List<int> buffIDList = new List<int>();
                    // Four buff IDs, one per acqskill slot, are kept in slot order 1 to 4 after
                    // mapping through HeroWakeupMgr.GetBuffByItem.
                    buffIDList.Add(HeroWakeupMgr.GetBuffByItem(realPlayerDesc.pets[i].acqskill1)); //BuffID
                    buffIDList.Add(HeroWakeupMgr.GetBuffByItem(realPlayerDesc.pets[i].acqskill2));
                    buffIDList.Add(HeroWakeupMgr.GetBuffByItem(realPlayerDesc.pets[i].acqskill3));
                    buffIDList.Add(HeroWakeupMgr.GetBuffByItem(realPlayerDesc.pets[i].acqskill4));
                    attr.SetWakeupBuffList(buffIDList);

                    MsgData_sRetBeautyInfo_HideMemory retBeautyInfo_HideMemory = new MsgData_sRetBeautyInfo_HideMemory();
                    retBeautyInfo_HideMemory.level = realPlayerDesc.haremlevel;
                    // The skill index is cast to short before it is stored in the message.
                    retBeautyInfo_HideMemory.skillindex = (short)realPlayerDesc.haremskill;
                    for (int j = 0; j < realPlayerDesc.harem.Count; j++)
                    {
                        retBeautyInfo_HideMemory.beautyid.Add(realPlayerDesc.harem[j].id);
                    }
                    attr.SetGirlInfo(retBeautyInfo_HideMemory);
                    attr.setAllEquipInfo(itemList);

                    playerAttrList.Add(attr);
                    byte[] posArry = NetLogicGame.Instance.getTeamPos(realPlayerDesc.pets[i].teamlist);
                }
            }
            return playerAttrList;
        }

        /// <summary>
        /// Load real player data
        /// </summary>
        public void LoadRealPlayerData()
        {
            // Turns each real-player pet with a card record into a ChallengeHero and then applies
            // the mode's lineup rule. Depends on LoadPlayer having set m_RealPlayerDesc and
            // cleared m_HeroesList first.
            m_ChallengeActorName = m_RealPlayerDesc.actorname;

            int resId;
            Configs.Card card;
            Configs.CreatureDesc recordCreatureDesc;
            Configs.CreatureDisplayDesc creatureDisplayDesc;
            List<int> arenaHeroList = new List<int>();
            // Arena lineup is taken from teams[14] pos1 to pos3, ignoring values that are not
            // positive. When all three are empty, the arena rule below falls back to each pet's
            // first team slot.
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
            {
                if (m_RealPlayerDesc.teams[14].pos1 > 0)
                {
                    arenaHeroList.Add(m_RealPlayerDesc.teams[14].pos1);
                }
                if (m_RealPlayerDesc.teams[14].pos2 > 0)
                {
                    arenaHeroList.Add(m_RealPlayerDesc.teams[14].pos2);
                }
                if (m_RealPlayerDesc.teams[14].pos3 > 0)
                {
                    arenaHeroList.Add(m_RealPlayerDesc.teams[14].pos3);
                }
            }

            // The attrs for all pets are built once here and then shared by lookup, instead of
            // being rebuilt per hero.
            List<PlayerAttr> playerAttrList = InitRemoteRealPlayerAttrList(m_RealPlayerDesc);
            for (int i = 0; i < m_RealPlayerDesc.pets.Count; i++)
            {
                resId = m_RealPlayerDesc.pets[i].petid;
                card = Configs.CsvLoader.GetRecordCard(resId);
                if (card == null)
                {
                    continue;
                }

                recordCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                ChallengeHero hero = new ChallengeHero();
                hero.m_iCreatureID = card.creatureID; //CardId
                // Matches the attr by ResID, and the last match wins. When nothing matches, m_Attr
                // keeps whatever ChallengeHero set up on its own.
                for (int j = 0; j < playerAttrList.Count; ++j)
                {
                    if (playerAttrList[j].ResID == resId)
                    {
                        hero.m_Attr = playerAttrList[j];
                    }
                }

                byte[] posArry = NetLogicGame.Instance.getTeamPos(m_RealPlayerDesc.pets[i].teamlist);
                // Arena: with an explicit lineup, pets whose resId is in it join. Without one,
                // pets with a positive first team slot join.
                if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
                {
                    if (arenaHeroList.Count < 1)
                    {
                        if (posArry[0] > 0)
                        {
                            m_HeroesList.Add(hero);
                        }
                    }
                    else
                    {
                        if (arenaHeroList.Contains(resId))
                        {
                            m_HeroesList.Add(hero);
                        }
                    }
                }
                else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
                {
                    // TAKE_LOVE reads RobData matched by actorid when the GirlMgr type flag is 0,
                    // and JourneyData matched by robactorid otherwise. The hero is added once for
                    // every pos field and record it matches.
                    if (GirlMgr.Instance.FuckType == 0)
                    {//抢夺环节
                        for (int l = 0; l < GirlMgr.Instance.RobData.Count; l++)
                        {
                            if (GirlMgr.Instance.RobData[l].actorid == m_RealPlayerDesc.actorid)
                            {
                                if (resId == GirlMgr.Instance.RobData[l].pos1)
                                {
                                    m_HeroesList.Add(hero);
                                }
                                if (resId == GirlMgr.Instance.RobData[l].pos2)
                                {
                                    m_HeroesList.Add(hero);
                                }
                                if (resId == GirlMgr.Instance.RobData[l].pos3)
                                {
                                    m_HeroesList.Add(hero);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int l = 0; l < GirlMgr.Instance.JourneyData.Count; l++)
                        {
                            if (GirlMgr.Instance.JourneyData[l].robactorid == m_RealPlayerDesc.actorid)
                            {
                                if (resId == GirlMgr.Instance.JourneyData[l].pos1)
                                {
                                    m_HeroesList.Add(hero);
                                }
                                if (resId == GirlMgr.Instance.JourneyData[l].pos2)
                                {
                                    m_HeroesList.Add(hero);
                                }
                                if (resId == GirlMgr.Instance.JourneyData[l].pos3)
                                {
                                    m_HeroesList.Add(hero);
                                }
                            }
                        }
                    }
                }
                else if (PvpPlayerDataSource.Instance.GongChengType == PvpPlayerDataSource.GONGCHENG_TYPE.MW)
                {
                    // MW siege type: a pet joins only when its petuid is in MiningcrackData's
                    // attack-team list. Pets with resId 0 are left out.
                    List<int> beAtkList = MiningcrackData.Instance.mBeAtkTeam;
                    if (resId != 0 && beAtkList.Contains(m_RealPlayerDesc.pets[i].petuid))
                    {
                        m_HeroesList.Add(hero);
                    }
                }
                else
                {
                    // All other modes take every pet whose first team slot is positive.
                    if (posArry[0] > 0)
                    {
                        m_HeroesList.Add(hero);
                    }
                }
            }

            // Every chosen hero receives the attrs of all pets, including pets left out of the
            // lineup.
            for (int i = 0; i < m_HeroesList.Count; ++i)
            {
                m_HeroesList[i].m_Attr.SetQingYuanHeroes(playerAttrList);
            }
        }

        /// <summary>
        /// Load robot data
        /// </summary>
        public void LoadRobotPlayerData()
        {
            // Robot heroes come from cardId. cardlev, starlevel and carddisplaylev are read at the
            // same index i, so those arrays must be at least as long as cardId. Cards without a
            // record are skipped, but the index stays aligned. Every remaining robot hero joins,
            // with no lineup filtering.
            m_ChallengeActorName = m_RobotDesc.name;

            int resId;
            Configs.Card card;
            Configs.CreatureDesc recordCreatureDesc;
            Configs.CreatureDisplayDesc creatureDisplayDesc;
            List<PlayerAttr> attrList = new List<PlayerAttr>();
            for (int i = 0; i < m_RobotDesc.cardId.Length; i++)
            {
                resId = m_RobotDesc.cardId[i];
                card = Configs.CsvLoader.GetRecordCard(resId);
                if (card == null)
                {
                    continue;
                }

                recordCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                ChallengeHero hero = new ChallengeHero();
                hero.m_iCreatureID = card.creatureID; //CardId
                hero.m_Attr.setResID(resId);
                hero.m_Attr.SetLevel(m_RobotDesc.cardlev[i]);
                hero.m_Attr.SetStarLevel(m_RobotDesc.starlevel[i]);
                // Robots get a fixed exp of 1 and use their resId as server ID, since there is no
                // server-side pet record.
                hero.m_Attr.setExp(1);
                hero.m_Attr.setServerID(resId);
                hero.m_Attr.DisplayLevel = m_RobotDesc.carddisplaylev[i];

                List<ItemDataInfo> itemList = new List<ItemDataInfo>();
                // Equipment comes from the card's initequip list at the robot's single equiplevel
                // with star 0. Unlike the real-player path, items with no ItemConfig are still
                // added.
                for (int j = 0; j < card.initequip.Length; j++)
                {
                    int itemID = card.initequip[j];
                    int lvl = m_RobotDesc.equiplevel;
                    int rLvl = 0;

                    ItemDataInfo item = new ItemDataInfo();
                    item.CardJob = card.cardJob;
                    item.ItemID = itemID;
                    item.ItemConfig = Configs.CsvLoader.GetRecordItemDesc(itemID);
                    if (item.ItemConfig != null)
                    {
                        if (item.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                        { //Equip
                            item.ItemEquipAttr.mLevel = lvl;
                            item.ItemEquipAttr.mStarLevel = rLvl;
                        }
                        else if (item.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
                        { //dress
                            item.ItemEquipAttr.mLevel = lvl;//dress promote
                            item.ItemEquipAttr.mStarLevel = rLvl;//dress evolution
                        }
                    }
                    itemList.Add(item);  //ADD to item
                }
                hero.m_Attr.setAllEquipInfo(itemList);
                m_HeroesList.Add(hero); //ADD to hero
                attrList.Add(hero.m_Attr);
            }
            // Each robot hero receives the attrs of all robot heroes built above.
            for (int i = 0; i < m_HeroesList.Count; ++i)
            {
                m_HeroesList[i].m_Attr.SetQingYuanHeroes(attrList);
            }
        }

        /// <summary>
        /// Spawn player
        /// </summary>
        public bool SpawnPlayer(int cardId, Vector3 pos, Vector3 eulerAngle, out GameObject obj)
        {
            // Returns false with obj null when the hero cannot appear: stored HP of zero or below
            // in YUANZHENG, no card or display record, no loadable model, or no ActorBase on the
            // object. On success the object is positioned, scaled, initialised and registered.
            int curHp;
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                // The HP table is keyed by cardId cast to byte, so IDs above 255 wrap; for
                // example, 300 looks up key 44. A hero with no entry is spawned normally.
                if (YuanZhengMgr.Instance.TargetHPDict.ContainsKey((byte)cardId))
                {
                    curHp = YuanZhengMgr.Instance.TargetHPDict[(byte)cardId];
                    if (curHp <= 0)
                    {
                        obj = null;
                        return false;
                    }
                }
            }
            Configs.Card card = Configs.CsvLoader.GetRecordCard(cardId);
            if (card == null)
            {
                obj = null;
                return false;
            }
            Configs.CreatureDesc recordCreatureDesc = Configs.CsvLoader.GetRecordCreatureDesc(card.creatureID);
            Configs.CreatureDisplayDesc creatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);

            obj = null;
            // A pooled object for the creature is used first. Only when the pool returns null is
            // the model loaded and instantiated.
            if (card != null && creatureDisplayDesc != null)
            {
                obj = CoreEntry.gObjPoolMgr.ObtainObject(card.creatureID);
                if (obj == null)
                {
                    UnityEngine.Object resObj = m_ResourceLoader.LoadResource(creatureDisplayDesc.modelPath);
                    if (resObj != null)
                    {
                        GameObject preObj = resObj as GameObject;
                        if (preObj == null)
                        {
                            Debug.LogError("ChallengeTeamManager::SpawnPlayer: Resource " + creatureDisplayDesc.modelPath + " can be load .");
                            return false;
                        }

                        obj = (GameObject)Instantiate(resObj);
                    }
                }
            }

            if (obj == null)
            {
                return false;
            }

            // Vector3.zero means keep the object's existing position and rotation. Otherwise y is
            // snapped to the nearest NavMesh point within 100 units, or set to 0 when sampling
            // finds none.
            if (pos.Equals(Vector3.zero) == false)
            {
                NavMeshHit hit;
                float height = 0f;
                if (NavMesh.SamplePosition(pos, out hit, 100.0f, NavMesh.AllAreas))
                {
                    height = hit.position.y;
                }
                pos.y = height;
                obj.transform.position = pos;
                obj.transform.eulerAngles = eulerAngle;
            }

            // Scale is uniform on all three axes and comes from the display record.
            obj.transform.localScale = new Vector3(creatureDisplayDesc.sacle, creatureDisplayDesc.sacle, creatureDisplayDesc.sacle);

            IActorObject iActorObj = obj.GetComponent<IActorObject>();
            if (iActorObj != null)
            {
                // Each spawn passes a fresh value from GetIntQueueValue to Init.
                iActorObj.Init(card.creatureID, CoreEntry.gBaseTool.GetIntQueueValue(), string.Empty, true);
            }

            ActorBase actorBase = obj.GetComponent<ActorBase>();
            if (actorBase == null)
            {
                obj = null;
                return false;
            }

            // Applies stored YUANZHENG HP to the spawned actor and refreshes its PlayerHeath
            // display. Values of zero or below leave the actor's HP untouched.
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                if (YuanZhengMgr.Instance.TargetHPDict.ContainsKey((byte)actorBase.CardAttr.ResID))
                {
                    curHp = YuanZhengMgr.Instance.TargetHPDict[(byte)actorBase.CardAttr.ResID];
                    if (curHp > 0)
                    {
                        actorBase.curHp = curHp;
                        actorBase.GetComponent<PlayerHeath>().RefreshHp();
                    }
                }
            }

            // Registers the actor with the game manager, then broadcasts the whole playerList.
            // Listeners therefore get the event once per spawn, each time with every hero spawned
            // so far.
            ActorBaseList.Add(actorBase);
            CoreEntry.gGameMgr.AddObj(obj, actorBase);
            playerList.Add(obj);

            EventParameter param = new EventParameter();
            param.objParameter = playerList;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_CHALLENGE_PLAYER_LIST, param);

            return true;
        }

        void OnFuBenLoaded(GameEvent ge, EventParameter parameter)
        {
            // Runs DelayAddBuff five seconds after the dungeon reports that loading has ended.
            Invoke("DelayAddBuff", 5f);
        }

        void DelayAddBuff()
        {
            for (int i = 0; i < playerList.Count; ++i)
            {
                if (playerList[i] == null)
                {
                    continue;
                }

                ActorBase actorBase = playerList[i].GetComponent<ActorBase>();
                if (actorBase == null)
                {
                    continue;
                }

                if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
                {
                    continue;
                }
                else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Receives the actor that just died. PvpType is checked before map function, so a listed
        /// PvP type takes its branch on any map. Most modes report a result only once IsAllDeath is
        /// true. BATTLEFIELD sends check data and raises GE_BATTLE_KILLED with that actor on every
        /// death.
        /// </summary>
        internal void onPlayerDeath(ActorBase m_actorBase)
        {
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
            {
                if (IsAllDeath())
                {
                    // Marks the arena win so OnReconnect can resend it. TimeScaleEnd is scheduled
                    // only when TimeScaleCore.SetValue succeeds. The main player's agent is
                    // disabled.
                    ArenaMgr.Instance.m_AlreadyWin = true;
                    if (TimeScaleCore.SetValue(0.1f))
                    {
                        this.Invoke("TimeScaleEnd", 0.4f);
                    }
                    CoreEntry.gGameMgr.SendJiaoyanData();
                    CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().PlayerAgent.enabled = false;
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
            {
                if (IsAllDeath())
                {
                    CorpsBattleMgr.Instance.CalculateResult(PVP_RET_TAG.PVP_RET_NONE);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE)
            {
                if (IsAllDeath())
                {
                    int actorId = 0;
                    if (PvpPlayerDataSource.Instance.IsRealPlayer)
                    {
                        actorId = GirlMgr.Instance.ViewActorData.actorid;
                    }
                    else
                    {
                        actorId = GirlMgr.Instance.RobotPlayerDesc.robotId;
                    }
                    NetLogicGame.Instance.sendChallengeGirlFinish(0, actorId, GirlMgr.Instance.FuckType, GirlMgr.Instance.LastFuckGirlId);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE)
            {
                if (IsAllDeath())
                {
                    CoreEntry.gGameMgr.SendJiaoyanData();
                    MsgData_sCompeteResult result = new MsgData_sCompeteResult();
                    result.result = 0;
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_COMPETE_RESULT, new EventParameter(result));
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
            {
                if (IsAllDeath())
                {
                    // CancelInvoke before Invoke keeps only one 10-second guard pending. If no
                    // result event clears m_WaitForResult in time, ConnectFailed acts.
                    m_WaitForResult = true;
                    this.CancelInvoke("ConnectFailed");
                    this.Invoke("ConnectFailed", 10.0f);
                    NetLogicGame.Instance.sendReqDuoBaoFinish(1);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                if (IsAllDeath())
                {
                    // A true argument reports that this side was wiped out, as OnReconnect does
                    // when IsAllDeath holds.
                    YuanZhengMgr.Instance.CalculateResult(true);
                }
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.BATTLEFIELD)
            {
                CoreEntry.gGameMgr.SendJiaoyanData();
                EventParameter parameter = new EventParameter();
                parameter.objParameter = m_actorBase;
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_BATTLE_KILLED, parameter);
            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.KUANGDONG)
            {
                if (IsAllDeath())
                {
                    // Mine defeat follows the arena sequence, and Win later sends the mine finish
                    // instead of the sky ladder one.
                    ArenaMgr.Instance.m_AlreadyWin = true;
                    if (TimeScaleCore.SetValue(0.1f))
                    {
                        this.Invoke("TimeScaleEnd", 0.4f);
                    }
                    CoreEntry.gGameMgr.SendJiaoyanData();
                    CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().PlayerAgent.enabled = false;
                }
            }
        }

        /// <summary>
        /// Restores the time scale and schedules Win three seconds later. Cancelling first drops
        /// any duplicate TimeScaleEnd still pending.
        /// </summary>
        public void TimeScaleEnd()
        {
            this.CancelInvoke("TimeScaleEnd");
            TimeScaleCore.ResetValue();
            Invoke("Win", 3.0f);
        }

        /// <summary>
        /// Mine maps send the mine finish without the result guard. All other callers send the sky
        /// ladder finish and start the 10-second ConnectFailed guard.
        /// </summary>
        public void Win()
        {
            this.CancelInvoke("Win");

            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.KUANGDONG)
            {
                NetLogicGame.Instance.SendKuangDongFinish(true);
            }
            else
            {
                m_WaitForResult = true;
                this.CancelInvoke("ConnectFailed");
                this.Invoke("ConnectFailed", 10.0f);
                NetLogicGame.Instance.sendSkyLadderFinish(1);
            }
        }

        /// <summary>
        /// Returns true for an empty playerList. For example, three heroes with the second still
        /// alive return false at the second. Each entry must carry an ActorBase, which SpawnPlayer
        /// checks before adding it.
        /// </summary>
        public bool IsAllDeath()
        {
            for (int i = 0; i < playerList.Count; ++i)
            {
                ActorBase actorBase = playerList[i].GetComponent<ActorBase>();
                if (actorBase.IsDeath() == false)
                {
                    return false;
                }
            }

            return true;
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
        /// Resends finish requests that may have been lost: arena only if a win was already marked,
        /// mine always, YUANZHENG with the current all-dead state, and DUOBAO only when everyone is
        /// down. PvpType is checked before map function.
        /// </summary>
        public void OnReconnect(GameEvent ge, EventParameter paramter)
        {
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA)
            {
                if (ArenaMgr.Instance.m_AlreadyWin)
                {
                    m_WaitForResult = true;
                    this.CancelInvoke("ConnectFailed");
                    this.Invoke("ConnectFailed", 10.0f);
                    NetLogicGame.Instance.sendSkyLadderFinish(1);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR)
            {

            }
            else if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.KUANGDONG)
            {
                NetLogicGame.Instance.SendKuangDongFinish(true);
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_YUANZHENG)
            {
                if (IsAllDeath())
                {
                    YuanZhengMgr.Instance.CalculateResult(true);
                }
                else
                {
                    YuanZhengMgr.Instance.CalculateResult(false);
                }
            }
            else if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_DUOBAO)
            {
                if (IsAllDeath())
                {
                    m_WaitForResult = true;
                    this.CancelInvoke("ConnectFailed");
                    this.Invoke("ConnectFailed", 10.0f);
                    NetLogicGame.Instance.sendReqDuoBaoFinish(1);
                }
            }
        }

        /// <summary>
        /// Fires when no result arrived within 10 seconds and does nothing if the flag was cleared.
        /// If the reconnect client still reports a connection, it quits while in a fight scene.
        /// Otherwise it opens the reconnect window. The flag is cleared in every case.
        /// </summary>
        void ConnectFailed()
        {
            if (m_WaitForResult == true)
            {
                if (CoreEntry.netMgr.Reconnect != null)
                {
                    if (CoreEntry.netMgr.Reconnect.netClientThread != null && CoreEntry.netMgr.Reconnect.netClientThread.IsConnectted() == true)
                    {
                        if (CoreEntry.InFightScene == true)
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

        /// <summary>
        /// Both result handlers clear the wait flag, so a pending ConnectFailed does nothing when
        /// its timer fires.
        /// </summary>
        void onSkyladderOver(GameEvent ge, EventParameter parameter)
        {
            m_WaitForResult = false;
        }

        void onDuoBaoOver(GameEvent ge, EventParameter parameter)
        {
            m_WaitForResult = false;
        }
        #endregion
    }
}
