/*
 * Runs a league fight whose opposing side comes from LeagueEnterGameMgr.Instance.AcotorData,
 * reading enemy team entries from teams index 7 onward. OnLoadOtherPlayer builds hero records for
 * up to five enemy slots but spawns only the round-0 entry, and OnLeagueNextRound later recycles
 * the current enemies and spawns the entry for the current Round. OnPlayerDeath records each
 * round's outcome, moves Round forward until CheckRound accepts one, and sends the league result
 * when no later round is accepted or round 4 is settled. ActorBaseList and playerList hold only
 * the enemies spawned for the current round and are shared by these handlers and IsAllDead.
 */
using Configs;
using System.Collections.Generic;
using RENNOTIA;
using UnityEngine;

public class LeagueGameMgr:StandaloneGameMgr
{
    /// <summary>
    /// Hero records for every non-empty enemy slot, filled by LoadOtherPlayerData; unlike the two
    /// lists below it is not cleared when a new round starts.
    /// </summary>
    public List<ChallengeHero> m_OtherHeroList = new List<ChallengeHero>();
    /// <summary>
    /// Actors spawned for the current round; OnPlayerDeath checks membership here to tell an enemy
    /// death from any other death.
    /// </summary>
    public List<ActorBase> ActorBaseList = new List<ActorBase>();
    /// <summary>
    /// GameObjects spawned for the current round, read by IsAllDead and sent to the UI as the
    /// payload of GE_UPDATE_CHALLENGE_PLAYER_LIST.
    /// </summary>
    public List<GameObject> playerList = new List<GameObject>();

    public LeagueGameMgr()
    {
    }

    public override void OnLoadOtherPlayer()
    {
        // All three lists are emptied before reloading so a repeated load does not add a second
        // copy of every hero and actor.
        m_OtherHeroList.Clear();
        ActorBaseList.Clear();
        playerList.Clear();
        LoadOtherPlayerData();
        GameObject player=null;
        // Hands each enemy hero's creature ID to the object pool before anything is spawned;
        // SpawnPlayer later asks the pool for the same ID and instantiates the model itself only
        // when the pool returns null.
        for (int i = 0; i < m_OtherHeroList.Count; i++)
        {
            Card card = CsvLoader.GetRecordCard(m_OtherHeroList[i].m_Attr.ResID);
            CoreEntry.gObjPoolMgr.PushToPool(card.creatureID);
        }
        var playerEnterPoints = CoreEntry.gGameDBMgr.GetSpawnChallengePlayerPos();
        // Resetting Round to 0 makes the first fight use teams[7], matching the index read just
        // below.
        LeagueEnterGameMgr.Instance.Round = 0;
        // Enemy entries sit at teams[7 + round]; OnLeagueNextRound uses the same formula, so round
        // 2 reads teams[9].
        MsgData_TeamItem team2 = LeagueEnterGameMgr.Instance.AcotorData.teams[7+0];


        // A pos1 of 0 marks an empty slot, in which case nothing is spawned and no round info is
        // reported.
        if (team2.pos1 != 0)
        {
            var spawned = SpawnPlayer(team2.pos1, playerEnterPoints[0].pos,
                playerEnterPoints[0].angle, out player);
            // Reports the spawned card ID with first argument 2; the same call follows each later
            // spawn and each enemy death.
            LeagueEnterGameMgr.Instance.SetRoundInfo(2, team2.pos1);
        }
    }

    /// <summary>
    /// 进入关卡，加载玩家
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="pos"></param>
    /// <param name="eulerAngle"></param>
    /// <param name="obj"></param>
    /// <returns></returns>
    private bool SpawnPlayer(int cardId, Vector3 pos, Vector3 eulerAngle, out GameObject obj)
    {

        // An unknown cardId falls back to card record 1 so that card.creatureID can still be read.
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
        obj.transform.localScale = Vector3.one*creatureDisplayDesc.sacle;

        // A zero position leaves the object where the pool or Instantiate placed it, and its
        // rotation is left unchanged as well.
        if (!pos.Equals(Vector3.zero))
        {
            NavMeshHit hit;
            float verticalValue = 0;
            // Only the height is taken from the NavMesh: the nearest point within 100 units
            // supplies y, and if none is found y becomes 0. For example, pos (10, 5, 3) over a
            // mesh at height 1.2 becomes (10, 1.2, 3).
            if (NavMesh.SamplePosition(pos, out hit, 100, NavMesh.AllAreas))
            {
                verticalValue = hit.position.y;
            }
            pos.y = verticalValue;
            obj.transform.position = pos;
            obj.transform.eulerAngles = eulerAngle;
        }

        obj.transform.localScale = new Vector3(creatureDisplayDesc.sacle, creatureDisplayDesc.sacle, creatureDisplayDesc.sacle);
        //初始化IActorObject,并添加到ActorBaseList中
        IActorObject actorObject = obj.GetComponent<IActorObject>();
        if (actorObject != null)
        {
            // The last Init argument is true here, the same value the replay manager passes for
            // its team-2 side.
            actorObject.Init(card.creatureID, CoreEntry.gBaseTool.GetIntQueueValue(), string.Empty, true);
        }
        
        ActorBase actorBase = obj.GetComponent<ActorBase>();
        if (actorBase != null)
        {
            ActorBaseList.Add(actorBase);
        }

        // The object is registered with the global game manager and added to playerList even when
        // it has no ActorBase; only ActorBaseList is conditional.
        CoreEntry.gGameMgr.AddObj(obj, actorBase);
        playerList.Add(obj);
        return true;
    }

    private void LoadOtherPlayerData()
    {
        int resId;
        Card card;
        CreatureDesc creatureDesc;
        CreatureDisplayDesc creatureDispDesc;
        // Attributes for the enemy side are built from the same AcotorData whose team entries are
        // read in the loop.
        List<PlayerAttr> playerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(LeagueEnterGameMgr.Instance.AcotorData);


        // Covers the five enemy slots teams[7] through teams[11], skipping empty ones and ones
        // with no card record.
        for (int i = 0; i < 5; i++)
        {
            MsgData_TeamItem team2 = LeagueEnterGameMgr.Instance.AcotorData.teams[7 + i];
            resId = team2.pos1;
            if (resId == 0)
            {
                continue;
            }
            card = CsvLoader.GetRecordCard(resId);


            if (card != null)
            {
                creatureDesc = CsvLoader.GetRecordCreatureDesc(card.creatureID);
                creatureDispDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
                var hero = new ChallengeHero
                {                        
                    m_iCreatureID = card.creatureID,
                };
                // If several attribute entries share this ResID the last one wins; if none
                // matches, m_Attr is not assigned here.
                for (int j = 0; j < playerAttrList.Count; j++)
                {
                    if (playerAttrList[j].ResID == resId)
                    {
                        hero.m_Attr = playerAttrList[j];
                    }
                }
                m_OtherHeroList.Add(hero);

            }
        }
        // Runs as a second pass so SetQingYuanHeroes sees the complete attribute list for every
        // hero.
        for (int i = 0; i < m_OtherHeroList.Count; i++)
        {
            m_OtherHeroList[i].m_Attr.SetQingYuanHeroes(playerAttrList);
        }
    }

    public override void RegisterNetMsg()
    {
        // Next rounds are driven by the GE_MSG_LEAGUE_NEXT_ROUND event rather than by
        // OnPlayerDeath directly.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_NEXT_ROUND, OnLeagueNextRound);
    }
    private void OnLeagueNextRound(GameEvent ge, EventParameter parameter)
    {

        GameObject[] aoes = CoreEntry.gGameMgr.actorGameObjectList;
        for (int i = 0; i < ActorBaseList.Count; i++)
        {


            // Each current enemy is marked for recycling before the lists are cleared, so the
            // previous round's actors are released rather than just forgotten.
            ActorBaseList[i].SetToRecycle();

        }
        ActorBaseList.Clear();
        playerList.Clear();
        GameObject player = null;
        var playerEnterPoints = CoreEntry.gGameDBMgr.GetSpawnChallengePlayerPos();
        // Round selects the entry: Round 3 reads teams[10]. An empty slot spawns nothing, but
        // power and the player list are still broadcast.
        MsgData_TeamItem team2 = LeagueEnterGameMgr.Instance.AcotorData.teams[7 + LeagueEnterGameMgr.Instance.Round];
        int resId = team2.pos1;
        
        if (resId != 0)
        {
            var spawned = SpawnPlayer(resId, playerEnterPoints[0].pos,
                playerEnterPoints[0].angle, out player);
            // Cancels the two named delayed DeathState calls on the spawned object so any that are
            // pending do not fire on the new round's enemy.
            var deadState = player.GetComponent<DeathState>();
            if (deadState != null)
            {
                deadState.CancelInvoke("PlayerDeathEventDelay");
                deadState.CancelInvoke("DelayHideModle");
            }

            var hp = player.GetComponent<PlayerHeath>();
            if (hp != null)
            {
                // The top health bar is created only when missing, then set red for the enemy
                // side.
                if (hp.mTopBloodFrame == null)
                {
                    hp.InitPlayerTopBlood();
                }
                hp.setRed();
            }
            LeagueEnterGameMgr.Instance.SetRoundInfo(2, resId);
        }
        LeagueEnterGameMgr.Instance.ShowEnemyPower();
        EventParameter ui_event = new EventParameter();
        ui_event.objParameter = playerList;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UPDATE_CHALLENGE_PLAYER_LIST, ui_event);

        // Each actor here must carry a PlayerHeath component, since the GetComponent result is
        // used without a null check.
        for (int i = 0; i < ActorBaseList.Count; i++)
        {
            ActorBaseList[i].GetComponent<PlayerHeath>().RefreshHp();
        }
    }

    public override void OnPlayerDeath(ActorBase actorBase)
    {
        // Only enemies spawned by this manager report round info on death.
        if (ActorBaseList.Contains(actorBase))
        {
            LeagueEnterGameMgr.Instance.SetRoundInfo(2, actorBase.CardAttr.ResID);
        }
        // Own-side defeat is tested first, so if both sides are wiped out together the round
        // counts as lost.
        bool IsMyDeath = CoreEntry.gTeamMgr.IsAllDeath();
        bool isEmDeath = IsAllDead();

        if (IsMyDeath)
        {
            // Round 4 is the last round; if SetWin returns false there, no result is sent.
            if(LeagueEnterGameMgr.Instance.Round == 4)
            {
                if(LeagueEnterGameMgr.Instance.SetWin(LeagueEnterGameMgr.Instance.Round, Common.Utils.LeagueFightRes.T_COMPER.T_CO_LOST) == false)
                {
                  
                    return;
                }
                LeagueEnterGameMgr.Instance.SendLeagueResult();    //最后一轮发消息
                return;
            }
            // Before round 4 the return of SetWin is ignored and the search for the next round
            // starts.
            LeagueEnterGameMgr.Instance.SetWin(LeagueEnterGameMgr.Instance.Round, Common.Utils.LeagueFightRes.T_COMPER.T_CO_LOST);
            bool round = false;
            // Advances Round until CheckRound accepts one. Example: from Round 1, if round 2 is
            // rejected and round 3 accepted, Round ends at 3 and no result is sent; if none up to
            // 4 is accepted, Round stays 4 and the result is sent.
            while(LeagueEnterGameMgr.Instance.Round < 4)
            {
                LeagueEnterGameMgr.Instance.Round = LeagueEnterGameMgr.Instance.Round + 1;
                round = LeagueEnterGameMgr.Instance.CheckRound();
                if(round == true)
                {
                    break;
                }
            }
            if(round == false)
                LeagueEnterGameMgr.Instance.SendLeagueResult();    //最后一轮发消息
        }
        else if (isEmDeath)
        {
            // Mirrors the defeat branch with T_CO_WIN.
            if (LeagueEnterGameMgr.Instance.Round == 4)
            {
                if (LeagueEnterGameMgr.Instance.SetWin(LeagueEnterGameMgr.Instance.Round, Common.Utils.LeagueFightRes.T_COMPER.T_CO_WIN) == false)
                {
                    return;
                }
                LeagueEnterGameMgr.Instance.SendLeagueResult();    //最后一轮发消息
                return;
            }
            LeagueEnterGameMgr.Instance.SetWin(LeagueEnterGameMgr.Instance.Round, Common.Utils.LeagueFightRes.T_COMPER.T_CO_WIN);
            bool round = false;
            while (LeagueEnterGameMgr.Instance.Round < 4)
            {
                LeagueEnterGameMgr.Instance.Round = LeagueEnterGameMgr.Instance.Round + 1;
                round = LeagueEnterGameMgr.Instance.CheckRound();
                if (round == true)
                {
                    break;
                }
            }
            if (round == false)
                LeagueEnterGameMgr.Instance.SendLeagueResult();    //最后一轮发消息
        }
    }
    /// <summary>
    /// True when every spawned enemy is dead; an empty playerList also yields true.
    /// </summary>
    public bool IsAllDead()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            ActorBase actorBase = playerList[i].GetComponent<ActorBase>();
            if (!actorBase.IsDeath())
            {
                return false;
            }
        }
        return true;
    }

    public override MapDesc.FunctionSystemEnum FunctionSystem
    {
        // LG is the value StandaloneGameMgrHub matches when looking this manager up.
        get { return MapDesc.FunctionSystemEnum.LG; }
    }

    public override bool IsNeedLoadMonster
    {
        get { return false; }
    }

    public override void HandleUIWhenStart()
    {
        // IsReplay false separates a live league fight from the replay manager, which sets it
        // true.
        LeagueStart.IsReplay = false;
        FrameManager.FM.LoadUIWithName("League/LeagueStart", FRAMESTRATA_T.FS_FULLSCREEN, true, false);
        FrameManager.FM.LoadUIWithName("League/LeagueRound", FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, false);
        FrameManager.FM.ShowUIByName("League/LeagueStart");
        FrameManager.FM.HideUIByName("PanelFightUI/JoystickBtn");
        FrameManager.FM.HideUIByName("PanelFightUI/PanelFightUI");
        FrameManager.FM.HideUIByName("PanelFightUI/PanelZhuZhan");
    }
}
