/*
 * Replays a recorded league fight taken from LeagueMgr.Intance for the current room and round.
 * OnLoadPlayer picks the recorded fight, spawns the first non-empty team-1 pet and gives its lists
 * to the team manager; OnLoadOtherPlayer spawns the first non-empty team-2 pet. SpawnPlayer sorts
 * each actor by its recorded deadtime: positive times are queued for a timed kill, and negative
 * ones are added to m_KillPlayerList unless the actor is the winner chosen by CheckAutoFight.
 * After GE_MSG_LEAGUE_REPLAY_START, TimeTask counts seconds and kills queued actors on time, and
 * OnPlayerDeath ends the replay once either team is all dead. OnLoadPlayer must run before
 * OnLoadOtherPlayer, since only it sets m_FightInfo and m_MaxIndex.
 */
using Configs;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class LeagueReplayGameMgr : StandaloneGameMgr
{
    /// <summary>
    /// Pairs an actor with the elapsed second at which TimeTask kills it.
    /// </summary>
    private class DeathInfo
    {
        public ActorBase actor;
        public int deadTime;
    }

    /// <summary>
    /// The recorded fight for the current round; its count bounds the indices used on pets.
    /// </summary>
    private MsgData_LiansaiJuesaifightInfo m_FightInfo;

    /// <summary>
    /// Index into m_FightInfo.pets of the winning pet chosen by CheckAutoFight, or -1 when none is
    /// chosen.
    /// </summary>
    private int m_MaxIndex;
    /// <summary>
    /// Keeps the TimeTask loop running; cleared on load and when the fight ends.
    /// </summary>
    private bool rpStart = false;
    /// <summary>
    /// Seconds since the replay started, compared against each DeathInfo.deadTime.
    /// </summary>
    private int m_CurTime = 0;
    public List<ChallengeHero> HeroList1 = new List<ChallengeHero>();
    public List<ActorBase> ActorBaseList1 = new List<ActorBase>();
    public List<GameObject> PlayerList1 = new List<GameObject>();
    public List<ChallengeHero> HeroList2 = new List<ChallengeHero>();
    public List<ActorBase> ActorBaseList2 = new List<ActorBase>();
    public List<GameObject> PlayerList2 = new List<GameObject>();
    private List<DeathInfo> m_DeathTime = new List<DeathInfo>();
    /// <summary>
    /// Actors for which IsUsingServerDeath returns false: those killed by KillPlayer and those with
    /// a negative recorded deadtime that are not the chosen winner.
    /// </summary>
    private List<ActorBase> m_KillPlayerList = new List<ActorBase>();

    public LeagueReplayGameMgr()
    {
    }

    /// <summary>
    /// Returns true where the base returns false, marking that this manager loads the player side
    /// through its own OnLoadPlayer.
    /// </summary>
    public override bool IsUsingCustomLoadPlayer()
    {
        return true;
    }

    public override BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
    {
        // Clears the timer flag and all team-1 and death tracking so a second replay starts from
        // an empty state.
        rpStart = false;
        HeroList1.Clear();
        ActorBaseList1.Clear();
        PlayerList1.Clear();
        m_DeathTime.Clear();
        m_KillPlayerList.Clear();
        MsgData_sLiansaiJuesaiRoomInfo roomInfo = LeagueMgr.Intance.GetFightInfo(LeagueMgr.Intance.CurRoomID);
        // RoundId is 1-based: RoundId 1 reads rooms[0].
        m_FightInfo = roomInfo.rooms[LeagueMgr.Intance.RoundId-1];
        // Must run before any spawn because SpawnPlayer reads m_MaxIndex to decide which actors
        // join m_KillPlayerList.
        CheckAutoFight();

        LoadPlayerData();
        GameObject player = null;
        for (int i = 0; i < HeroList1.Count; i++)
        {
            Card card = CsvLoader.GetRecordCard(HeroList1[i].m_Attr.ResID);
            CoreEntry.gObjPoolMgr.PushToPool(card.creatureID);
        }

        // Only the first non-empty team-1 pet is spawned; the break ends the search after it.
        for (int i = 0; i < m_FightInfo.count; i++)
        {
            if (m_FightInfo.pets[i].teamid != 1)
            {
                continue;
            }
            int resId = (int)m_FightInfo.pets[i].petid;
            if (resId == 0)
            {
                continue;
            }
            var spawned = SpawnPlayer(true, resId, playerPoints[0].pos,
                            playerPoints[0].angle, m_FightInfo.pets[i].deadtime, out player);
            break;
        }
        CameraFollow Camfollow = Camera.main.GetComponent<CameraFollow>();
        if (Camfollow != null && PlayerList1.Count > 0)
        {
            Camfollow.jumpToTarget(PlayerList1[0].transform);
        }

        // The team manager is given the replay's team-1 lists and told to use index 0, so it
        // treats the spawned team-1 pet as the main player.
        CoreEntry.gTeamMgr.ActorBaseList = ActorBaseList1;
        CoreEntry.gTeamMgr.playerList = PlayerList1;
        CoreEntry.gTeamMgr.changeMainPlayer(0);

        // All out values and the return are null; the spawned objects are reachable only through
        // PlayerList1.
        obj = null;
        outActorBase = null;
        return null;
    }

    public override void OnLoadOtherPlayer()
    {
        HeroList2.Clear();
        ActorBaseList2.Clear();
        PlayerList2.Clear();
        // Builds HeroList2 from ActorViewData2; unlike OnLoadPlayer, no creature IDs are handed to
        // the pool for this side.
        LoadPlayerData(false);
        GameObject player = null;
        // Team 2 uses the challenge spawn point instead of the playerPoints passed to
        // OnLoadPlayer.
        var playerEnterPoints = CoreEntry.gGameDBMgr.GetSpawnChallengePlayerPos();
        for (int i = 0; i < m_FightInfo.count; i++)
        {
            if (m_FightInfo.pets[i].teamid != 2)
            {
                continue;
            }
            int resId = (int)m_FightInfo.pets[i].petid;
            if (resId == 0)
            {
                continue;
            }
            var spawned = SpawnPlayer(false, resId, playerEnterPoints[0].pos,
                playerEnterPoints[0].angle, m_FightInfo.pets[i].deadtime, out player);
            break;

        }
    }

    private bool SpawnPlayer(bool isTeam1, int cardId, Vector3 pos, Vector3 eulerAngle, int deadTime, out GameObject obj)
    {
        // An unknown cardId falls back to card record 1, but the comparisons against petid further
        // down still use the requested cardId.
        Card card = CsvLoader.GetRecordCard(cardId);
        if (card == null)
        {
            card = CsvLoader.GetRecordCard(1);
        }

        var creatureDisplayDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);

        obj = CoreEntry.gObjPoolMgr.ObtainObject(card.creatureID);
        if (obj == null)
        {
            obj = (GameObject)UnityEngine.Object.Instantiate(
                CoreEntry.gResLoader.LoadResource(creatureDisplayDesc.modelPath));
        }
        obj.transform.localScale = Vector3.one * creatureDisplayDesc.sacle;
        // A zero position leaves position and rotation untouched; otherwise the height comes from
        // the nearest NavMesh point within 100 units, or 0 if none is found.
        if (!pos.Equals(Vector3.zero))
        {
            NavMeshHit hit;
            float verticalValue = 0;
            if (NavMesh.SamplePosition(pos, out hit, 100, NavMesh.AllAreas))
            {
                verticalValue = hit.position.y;
            }
            pos.y = verticalValue;
            obj.transform.position = pos;
            obj.transform.eulerAngles = eulerAngle;
        }

        obj.transform.localScale = new Vector3(creatureDisplayDesc.sacle, creatureDisplayDesc.sacle, creatureDisplayDesc.sacle);

        IActorObject actorObject = obj.GetComponent<IActorObject>();
        if (actorObject != null)
        {
            // The last Init argument is false for team 1 and true for team 2.
            actorObject.Init(card.creatureID, CoreEntry.gBaseTool.GetIntQueueValue(), string.Empty, !isTeam1);
        }
        ActorBase actorBase = obj.GetComponent<ActorBase>();
        if (actorBase != null)
        {
            if (isTeam1)
            {
                ActorBaseList1.Add(actorBase);
            }
            else
            {
                ActorBaseList2.Add(actorBase);
            }
        }
        CoreEntry.gGameMgr.AddObj(obj, actorBase);
        if (isTeam1)
        {
            PlayerList1.Add(obj);
        }
        else
        {
            PlayerList2.Add(obj);
        }

        // A negative deadTime means a death not driven by the timer: the actor joins
        // m_KillPlayerList unless it is the pet at m_MaxIndex on the side that won. Example:
        // whowin 1 and m_MaxIndex pointing at petid 105; a team-1 card 105 is left out, a team-1
        // card 107 is added. A zero deadTime adds the actor to neither list.
        if (deadTime < 0)
        {
            if (isTeam1)
            {
                if (m_MaxIndex < 0 || cardId != (int)m_FightInfo.pets[m_MaxIndex].petid || m_FightInfo.whowin != 1)
                {
                    m_KillPlayerList.Add(actorBase);
                }
            }
            else
            {
                if (m_MaxIndex < 0 || cardId != (int)m_FightInfo.pets[m_MaxIndex].petid || m_FightInfo.whowin != 2)
                {
                    m_KillPlayerList.Add(actorBase);
                }
            }
        }
        else if (deadTime > 0)
        {
            DeathInfo info = new DeathInfo();
            info.actor = actorBase;
            info.deadTime = deadTime;
            m_DeathTime.Add(info);
        }

        return true;
    }

    private void LoadPlayerData(bool isTeam1 = true)
    {
        int resId;
        Card card;
        CreatureDesc creatureDesc;
        CreatureDisplayDesc creatureDispDesc;
        List<PlayerAttr> playerAttrList = null;
        if (isTeam1)
        {
            playerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(LeagueMgr.Intance.ActorViewData1);
        }
        else
        {
            playerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(LeagueMgr.Intance.ActorViewData2);
        }
        for (int i = 0; i < m_FightInfo.count; i++)
        {
            // Keeps only pets whose teamid matches the requested side, 1 or 2.
            if ((m_FightInfo.pets[i].teamid == 1 && isTeam1 == true) || (m_FightInfo.pets[i].teamid == 2 && isTeam1 == false))
            {
                resId = (int)m_FightInfo.pets[i].petid;
            }
            else
            {
                continue;
            }

            card = CsvLoader.GetRecordCard(resId);


            // Pets with no card record are skipped and get no hero entry.
            if (card != null)
            {
                creatureDesc = CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDispDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                var hero = new ChallengeHero
                {
                    m_iCreatureID = card.creatureID,
                };
                // If several attribute entries share this ResID the last one wins.
                for (int j = 0; j < playerAttrList.Count; j++)
                {
                    if (playerAttrList[j].ResID == resId)
                    {
                        hero.m_Attr = playerAttrList[j];
                    }
                }
                if (isTeam1)
                {
                    HeroList1.Add(hero);
                }
                else
                {
                    HeroList2.Add(hero);
                }

            }
        }
        // A second pass so SetQingYuanHeroes sees the complete attribute list of the matching
        // side.
        if (isTeam1)
        {
            for (int i = 0; i < HeroList1.Count; i++)
            {
                HeroList1[i].m_Attr.SetQingYuanHeroes(playerAttrList);
            }
        }
        else
        {
            for (int i = 0; i < HeroList2.Count; i++)
            {
                HeroList2[i].m_Attr.SetQingYuanHeroes(playerAttrList);
            }
        }
    }

    /// <summary>
    /// Starts m_MaxIndex at -1 and takes the first eligible winner as the base for the star
    /// comparison, so only winning-team pets are ever chosen.
    /// </summary>
    private void CheckAutoFight()
    {
        m_MaxIndex = -1;
        for (int i = 0; i < m_FightInfo.count; i++)
        {
            if (m_FightInfo.pets[i].teamid != m_FightInfo.whowin)
            {
                continue;
            }
            if (m_FightInfo.pets[i].petid == 0)
            {
                continue;
            }
            // Any winning-team pet with a deadtime of zero or more clears the choice and stops, so
            // a pet is chosen only when every non-empty winning pet has a negative deadtime.
            if (m_FightInfo.pets[i].deadtime >= 0)
            {
                m_MaxIndex = -1;
                return;
            }
            // The strict greater-than keeps the earlier pet on ties: stars 3, 5, 5 choose the
            // first 5.
            if (m_MaxIndex < 0 || m_FightInfo.pets[i].star > m_FightInfo.pets[m_MaxIndex].star)
            {
                m_MaxIndex = i;
            }
        }
    }
    public override void HandleUIWhenStart()
    {
        // IsReplay true separates the replay from a live league fight.
        LeagueStart.IsReplay = true;
        FrameManager.FM.LoadUIWithName("League/LeagueStart", FRAMESTRATA_T.FS_FULLSCREEN, true, false);
        FrameManager.FM.LoadUIWithName("League/LeagueRound", FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, false);
        FrameManager.FM.ShowUIByName("League/LeagueStart");
        FrameManager.FM.HideUIByName("PanelFightUI/JoystickBtn");
        FrameManager.FM.HideUIByName("PanelFightUI/PanelFightUI");
        FrameManager.FM.HideUIByName("PanelFightUI/PanelZhuZhan");
        // Round is reset to 0 here, since this manager has no round handlers of its own that move
        // it.
        LeagueEnterGameMgr.Instance.Round = 0;
        GameObject exeObj = null;
        Transform bloodTran = null;
        // Hides the blood-back element under PBF_Background1, PBF_Background2 and PBF_Background3.
        for (int i = 0; i < 3; i++)
        {
            exeObj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI",
                string.Format("PBF_Background{0}", i + 1));
            bloodTran = GuidMgr.FindTransformInChild(exeObj.transform, "PBF_BloodBack");
            CommonTools.SetRenderActive(bloodTran, false);
        }
        
        exeObj = GuidMgr.GetExeObj("PanelFightUI/PanelFightUI", "PvpPlayerBloodMgr");
        PvpPlayerBloodMgr mgr = exeObj.GetComponent<PvpPlayerBloodMgr>();
        // Also hides the blood-back element of every entry in the PvP blood manager's array.
        for (int i = 0; i < mgr.m_PlayerBloodArray.Length; i++)
        {
            bloodTran = GuidMgr.FindTransformInChild(mgr.m_PlayerBloodArray[i].transform, "PBF_BloodBack");
            CommonTools.SetRenderActive(bloodTran, false);
        }
    }

    public void ShowPower()
    {
        // One EventParameter is reused: power1 goes out with GE_UPDATE_TEAM_POWER, then
        // intParameter is overwritten with power2 for GE_UPDATE_CHALLENGE_TEAM_POWER.
        int power = (int)m_FightInfo.power1;
        EventParameter data2 = new EventParameter();
        data2.intParameter = power;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_TEAM_POWER, data2);

        power = (int)m_FightInfo.power2;
        data2.intParameter = power;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_CHALLENGE_TEAM_POWER, data2);
    }

    public override MapDesc.FunctionSystemEnum FunctionSystem
    {
        get { return MapDesc.FunctionSystemEnum.LR; }
    }

    public override bool IsNeedLoadMonster
    {
        get { return false; }
    }

    public override void OnPlayerDeath(ActorBase actorBase)
    {
        bool IsFight1Over = IsAllTeam1Dead();
        bool IsFight2Over = IsAllTeam2Dead();

        // Either team being fully dead ends the replay. Setting rpStart false makes the running
        // TimeTask loop exit after its current wait. An empty team list counts as dead.
        if (IsFight1Over || IsFight2Over)
        {
            rpStart = false;
            CoreEntry.Helper.StopCoroutine(TimeTask());
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FIGHT_RESULT, null);
            return;
        }
    }

    public override bool IsUsingServerDeath(ActorBase actorBase)
    {
        // Actors in m_KillPlayerList return false, and all others return true.
        if (m_KillPlayerList.Contains(actorBase))
        {
            return false;
        }
        return true;
    }

    public override void RegisterNetMsg()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_REPLAY_START, GE_MSG_LEAGUE_REPLAY_START);
    }

    private void GE_MSG_LEAGUE_REPLAY_START(GameEvent ge, EventParameter parameter)
    {
        // The event is ignored unless the current map's functionSystem equals LR.
        if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != (sbyte)FunctionSystem)
        {
            return;
        }
        ShowPower();
        // Any earlier timer is stopped, the clock reset to 0 and a new TimeTask started, so a
        // repeated start event replays the deaths from the beginning.
        CoreEntry.Helper.StopCoroutine(TimeTask());
        m_CurTime = 0;
        rpStart = true;
        CoreEntry.Helper.StartCoroutine(TimeTask());
    }

    private IEnumerator TimeTask()
    {
        while (rpStart)
        {
            // Runs before the first wait, so a deadTime matching 0 would fire at once and a
            // deadTime of 3 fires after three one-second waits. Entries stay in m_DeathTime but
            // match only one value of m_CurTime, so each fires once per run.
            for (int i = 0; i < m_DeathTime.Count; i++)
            {
                if (m_DeathTime[i].deadTime == m_CurTime)
                {
                    KillPlayer(m_DeathTime[i].actor);
                }
            }
            yield return new WaitForSeconds(1);
            m_CurTime++;
        }
    }

    private void KillPlayer(ActorBase actorBase)
    {
        // The actor joins m_KillPlayerList before OnDamage runs, so IsUsingServerDeath already
        // returns false for it during that death.
        m_KillPlayerList.Add(actorBase);
        BehitParam param = new BehitParam();
        param.damgageInfo = new DamageParam();
        param.hp = 100000000;
        param.damgageInfo.attackActorBase = actorBase;
        param.damgageInfo.behitActorBase = actorBase;
        // Recovery is reset before the actor deals 1000000 damage to itself, acting as both
        // attacker and target.
        actorBase.ResetRecoverHealth();
        actorBase.OnDamage(1000000, 0, false, param);
    }

    public bool IsAllTeam1Dead()
    {
        // True when every team-1 actor is dead; an empty list also yields true.
        for (int i = 0; i < ActorBaseList1.Count; i++)
        {
            ActorBase playerBase = ActorBaseList1[i];
            if ((playerBase.IsDeath() == false))
            {
                return false;
            }
        }


        return true;
    }

    public bool IsAllTeam2Dead()
    {
        // Same test as IsAllTeam1Dead for team 2; an empty list yields true.
        for (int i = 0; i < ActorBaseList2.Count; i++)
        {
            ActorBase playerBase = ActorBaseList2[i];
            if ((playerBase.IsDeath() == false))
            {
                return false;
            }
        }


        return true;
    }
}
