// Stand-in for the game server: the stages' and game modes' requests: each mode's data, whether an activity is open,
// and the matches, challenges and entries that the modes' screens send (the daily challenges' and the campaigns' maps,
// the campaigns' challenges, the duel's score and the eight trigrams' trials too).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's counts in the game modes.</summary>
    public partial class Actor
    {
        public int arenaTimes;
        public int arenaBuyTimes;
        public int arenaJifen;
        public int arenaVictory;
        public int richangTimes;
        public int wangzheTimes;
        public int wangzheBuyTimes;
        public int wangzheRefreshes;
        public int zhanchangTimes;
        public int zhanchangVictory;
        public int pk1v1Times;
        public int pk1v1Victory;
        public int[] zhengzhanTimes = new int[4];
        public int[] zhengzhanTotal = new int[4];
        public int richangRefreshes;
        public int teamBossRuns = 3;
        public int teamBossBought;
        public int[] teamBossFubenRuns = { 3, 3, 3 };
        public int worldBossAttacks;
        public int worldBossBought;
        public int worldBossHurt;
        public int nanmanTimes;
        public int nanmanBought;
        public int conquerState;
        public int conquerResets;
        public int conquerScore;
        public int pvpScore;
        /// <summary>The eight trigrams' trials of the day.</summary>
        public int[] baguaTimes = new int[4];
    }

    public partial class Server
    {
        /// <summary>
        /// The activities that the server holds closed now (by activity id as the client sends it);
        /// every other one is open.
        /// </summary>
        public readonly HashSet<int> ClosedActivities = new HashSet<int>();

        /// <summary>The activity-is-open question (45,12): sActivityIsOpen (45,14), result 0 open, 1 not open.</summary>
        [Msg(45, 12)]
        private void OnActivityIsOpen(Session s, Reader r)
        {
            int id = r.U8();
            Send(s, 45, 14, new Writer().U8(id).U8(ClosedActivities.Contains(id) ? 1 : 0));
        }

        /// <summary>The arena's state (45,11): sSkyLadderBattleState (45,5).</summary>
        [Msg(45, 11)]
        private void OnSkyLadderState(Session s, Reader r)
        {
            SendSkyLadderState(s);
        }

        /// <summary>The arena's state goes with the entry into the game too.</summary>
        [AfterLogin]
        private void SendSkyLadderState(Session s)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            Send(s, 45, 5, new Writer().U8(1).U8(a.arenaTimes).U8(a.arenaBuyTimes).I32(0).I32(a.arenaJifenClaimed).I32(a.arenaJifen).I32(a.arenaVictory));
        }

        /// <summary>The campaigns' counts (142,26): sZhengzhantianxiaData (142,31), this week's then the totals.</summary>
        [Msg(142, 26)]
        private void OnZhengzhanData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer();
            foreach (int t in s.actor.zhengzhanTimes) w.I32(t);
            foreach (int t in s.actor.zhengzhanTotal) w.I32(t);
            Send(s, 142, 31, w);
        }

        /// <summary>The daily instance's counts (142,34): sRichangfubenData (142,39).</summary>
        [Msg(142, 34)]
        private void OnRichangData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 39, new Writer().I32(s.actor.richangTimes).I32(s.actor.richangRefreshes));
        }

        /// <summary>The hegemony's counts (142,28): sWangzhebayeData (142,33).</summary>
        [Msg(142, 28)]
        private void OnWangzheData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 33, new Writer().I32(s.actor.wangzheTimes).I32(s.actor.wangzheBuyTimes).I32(s.actor.wangzheRefreshes).I32(0).I32(0));
        }

        /// <summary>The battlefield's counts (142,49): sZhanchangData (142,54).</summary>
        [Msg(142, 49)]
        private void OnZhanchangData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 54, new Writer().U8(s.actor.zhanchangTimes).U32((uint)s.actor.zhanchangVictory));
        }

        /// <summary>The real-time duel's counts (142,52): sRealTimePK1v1Data (142,57); open unless closed.</summary>
        [Msg(142, 52)]
        private void OnPk1v1Data(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 57, new Writer().I32(s.actor.pk1v1Times).U8(ClosedActivities.Contains(4) ? 0 : 1).U32((uint)s.actor.pk1v1Victory));
        }

        /// <summary>
        /// The opponent of a match: another role that has entered the game on this server, else the
        /// first robot (actor ids from 1 up to the robot table's rows are the game's robots).
        /// </summary>
        private int FindOpponent(Session s)
        {
            foreach (Account account in mAccounts.Values)
            {
                foreach (Actor a in account.actors)
                {
                    if (a != s.actor && a.pets.Count > 0) return a.id;
                }
            }
            return 1;
        }

        /// <summary>The siege's match of a kind (142,50): sZhanchangChallenge (142,55), matched (0) past the day's five full-reward fights too (the later ones settle with gold), the kind's map entered.</summary>
        [Msg(142, 50)]
        private void OnZhanchangChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int kind = r.U8();
            Send(s, 142, 55, new Writer().U8(0).I32(FindOpponent(s)));
            EnterBattlefield(s, kind);
        }

        /// <summary>The roles signed up for a real-time duel (142,53), waiting for an opponent: a queue a map.</summary>
        private readonly Dictionary<int, List<Session>> mDuelQueues = new Dictionary<int, List<Session>>();

        /// <summary>
        /// A sign-up: the role waits in the queue (a role whose connection closed leaves it); once two wait, each gets its side in
        /// sRealTimePK1v1TargetInfo (group 142, the mode's type), the first camp 1 and the second camp 2, the other its target.
        /// </summary>
        private void SignUp(Session s, List<Session> queue, int targetInfoType)
        {
            if (s.actor == null || queue.Contains(s)) return;
            queue.RemoveAll(q => !q.socket.Connected);
            queue.Add(s);
            if (queue.Count < 2) return;
            Session first = queue[0], second = queue[1];
            queue.RemoveRange(0, 2);
            Send(first, 142, targetInfoType, RealtimeTargetInfo(first, second, 1, queue));
            Send(second, 142, targetInfoType, RealtimeTargetInfo(second, first, 2, queue));
            RealtimePaired(first, second, queue);
        }

        /// <summary>The real-time duel's sign-up (142,53) for a map, its answer sRealTimePK1v1TargetInfo (142,48), the pair then entering its fight (Server.Realtime.cs); a cancel (142,54) leaves every queue.</summary>
        [Msg(142, 53)]
        private void OnDuelSignUp(Session s, Reader r)
        {
            int map = r.I32();
            if (!mDuelQueues.ContainsKey(map)) mDuelQueues[map] = new List<Session>();
            SignUp(s, mDuelQueues[map], 48);
        }

        [Msg(142, 54)]
        private void OnDuelCancel(Session s, Reader r)
        {
            foreach (List<Session> queue in mDuelQueues.Values) queue.Remove(s);
        }

        /// <summary>
        /// The match's sign-up (20,13) for a map, a queue a map, answered as the duel's (142,48): the KOF's pair then enters its
        /// fight (Server.Realtime.cs), the team challenge's (TeamBossMatching's map, a role with cards sent to the beasts or a main team) its
        /// beast's (Server.TeamBoss.cs); a cancel (20,14) leaves every queue.
        /// </summary>
        private readonly Dictionary<int, List<Session>> mKofQueues = new Dictionary<int, List<Session>>();

        [Msg(20, 13)]
        private void OnKofSignUp(Session s, Reader r)
        {
            int map = r.I32();
            if (map != KofMap && (s.actor == null || s.actor.TeamBossCards().Count == 0)) return;
            if (!mKofQueues.ContainsKey(map)) mKofQueues[map] = new List<Session>();
            SignUp(s, mKofQueues[map], 48);
        }

        [Msg(20, 14)]
        private void OnKofCancel(Session s, Reader r)
        {
            foreach (List<Session> queue in mKofQueues.Values) queue.Remove(s);
        }

        /// <summary>The real-time 1v1's counts (142,69): sRealTimePK1v1Data (142,71); open unless activity 204 is closed.</summary>
        [Msg(142, 69)]
        private void OnMoba1v1Data(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 71, new Writer().I32(s.actor.pk1v1Times).U8(ClosedActivities.Contains(204) ? 0 : 1).U32((uint)s.actor.pk1v1Victory));
        }

        /// <summary>
        /// The real-time 1v1's and 3v3's sign-up (142,70) for a map: a queue a map, its answer
        /// (142,70); a cancel (142,71) leaves every queue.
        /// </summary>
        private readonly Dictionary<int, List<Session>> mMobaQueues = new Dictionary<int, List<Session>>();

        [Msg(142, 70)]
        private void OnMoba1v1SignUp(Session s, Reader r)
        {
            int map = r.I32();
            if (!mMobaQueues.ContainsKey(map)) mMobaQueues[map] = new List<Session>();
            SignUp(s, mMobaQueues[map], 70);
        }

        [Msg(142, 71)]
        private void OnMoba1v1Cancel(Session s, Reader r)
        {
            foreach (List<Session> queue in mMobaQueues.Values) queue.Remove(s);
        }

        /// <summary>The conquest's state (20,29): sBushidoState (20,23): state, rank, resets, total score.</summary>
        [Msg(20, 29)]
        private void OnConquerState(Session s, Reader r)
        {
            SendConquerState(s);
        }

        /// <summary>The conquest's state goes with the entry into the game too.</summary>
        [AfterLogin]
        private void SendConquerState(Session s)
        {
            if (s.actor == null) return;
            Send(s, 20, 23, new Writer().U8(ConquerRewardState(s.actor)).U16(ConquerRanking().IndexOf(s.actor) + 1).U8(s.actor.conquerResets).U32((uint)s.actor.conquerScore));
        }

        /// <summary>The server's daily challenges (RichangfubenChallenge ids); a refresh turns the list by one.</summary>
        private static readonly int[] RichangChallenges = { 1, 2, 3 };
        private const int RichangTimesADay = 3;

        /// <summary>The daily challenges (142,36): sRichangfubenChallengeList (142,40).</summary>
        [Msg(142, 36)]
        private void OnRichangList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().I32(RichangChallenges.Length);
            for (int i = 0; i < RichangChallenges.Length; i++) w.I32(RichangChallenges[(i + s.actor.richangRefreshes) % RichangChallenges.Length]);
            Send(s, 142, 40, w);
        }

        /// <summary>A daily challenge (142,35): sRichangfubenChallengeResult (142,41), refused (1) for a challenge not listed or none left today; allowed, the role enters its map's fight (RichangMaps).</summary>
        [Msg(142, 35)]
        private void OnRichangChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int id = r.I32();
            bool ok = Array.IndexOf(RichangChallenges, id) >= 0 && s.actor.richangTimes < RichangTimesADay;
            if (ok) s.actor.richangTimes++;
            Send(s, 142, 41, new Writer().U8(ok ? 0 : 1).I32(id));
            OnRichangData(s, r);
            if (ok) EnterFightMap(s, RichangMaps[id]);
        }

        /// <summary>A refresh of the daily challenges (142,37): sRichangfubenRefresh (142,42), then the new list and counts.</summary>
        [Msg(142, 37)]
        private void OnRichangRefresh(Session s, Reader r)
        {
            if (s.actor == null) return;
            s.actor.richangRefreshes++;
            Send(s, 142, 42, new Writer().U8(0));
            OnRichangList(s, r);
            OnRichangData(s, r);
        }

        /// <summary>The beasts' runs (20,39): sGetTeamBossInfo (20,33): the day's runs, the cards sent (Server.TeamBoss.cs), each beast's runs, the runs bought.</summary>
        [Msg(20, 39)]
        private void OnTeamBossInfo(Session s, Reader r)
        {
            if (s.actor != null) SendTeamBossInfo(s, s.actor.teamBossJoins);
        }

        /// <summary>sGetTeamBossInfo (20,33) with the cards given as the ones sent (a team challenge's match sends the cards of its fight).</summary>
        private void SendTeamBossInfo(Session s, List<int> cards)
        {
            Writer w = new Writer().U32((uint)s.actor.teamBossRuns).U8(cards.Count);
            foreach (int card in cards) w.I32(card);
            w.U8(s.actor.teamBossFubenRuns.Length);
            foreach (int runs in s.actor.teamBossFubenRuns) w.I32(runs);
            Send(s, 20, 33, w.I32(s.actor.teamBossBought));
        }

        /// <summary>
        /// The arena's ladder, rank 1 first: the game's robots (actor ids 1..10, named as the robot
        /// table names them) until roles take their places; a role joins at the bottom.
        /// </summary>
        private static readonly string[] RobotNames = { "黄巾力士", "西凉骑兵", "南蛮武士", "山越弓手", "乌桓铁骑", "羌胡勇士", "鲜卑射手", "匈奴骑士", "白波军", "黑山贼" };
        private readonly List<int> mLadder = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        private const int ArenaTimesADay = 5;

        private Actor FindActor(int id)
        {
            foreach (Account account in mAccounts.Values)
            {
                Actor a = account.actors.Find(x => x.id == id);
                if (a != null) return a;
            }
            return null;
        }

        private int LadderRank(Actor a)
        {
            if (!mLadder.Contains(a.id)) mLadder.Add(a.id);
            return mLadder.IndexOf(a.id) + 1;
        }

        /// <summary>The arena's challenge list (45,1): sSkyLadderChallengeList (45,3), the role's rank and the four above it.</summary>
        [Msg(45, 1)]
        private void OnSkyLadderList(Session s, Reader r)
        {
            if (s.actor == null) return;
            int rank = LadderRank(s.actor);
            int first = Math.Max(1, rank - 4);
            Writer w = new Writer().I32(rank).U8(rank - first);
            for (int k = first; k < rank; k++)
            {
                int id = mLadder[k - 1];
                Actor a = FindActor(id);
                w.I32(k).I32(id).U8(a != null ? a.level : 1).U8(a != null ? a.job : 0).U8(a != null ? a.sex : 0).I32(0).I32(0)
                    .Str(a != null ? a.name : RobotNames[(id - 1) % RobotNames.Length]);
            }
            Send(s, 45, 3, w);
        }

        /// <summary>
        /// An arena challenge (45,2) of the actor at a rank: sReqSkyLadderDekaron (45,1), result 0
        /// and the target when it still holds that rank and a challenge is left today, else 1; allowed, the role enters the arena's fight (Server.Arena.cs).
        /// </summary>
        [Msg(45, 2)]
        private void OnSkyLadderChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int target = r.I32(), rank = r.I32();
            bool ok = s.actor.arenaTimes < ArenaTimesADay + s.actor.arenaBuyTimes && rank >= 1 && rank <= mLadder.Count && mLadder[rank - 1] == target;
            if (ok) s.actor.arenaTimes++;
            Send(s, 45, 1, new Writer().U8(ok ? 0 : 1).I32(ok ? target : 0));
            SendSkyLadderState(s);
            if (ok) EnterArena(s, target);
        }

        /// <summary>The world boss (activity 17): boss 1 at level 30; its blood is the server's, shared by the roles that attack it.</summary>
        private const int WorldBossActivity = 17;
        private const int WorldBossFreeAttacks = 3;
        private uint mWorldBossHp = 3900000;

        /// <summary>
        /// The world boss's state (20,24): sGetWorldBoss (20,19): 0 waiting while the server holds
        /// activity 17 closed, 1 open, 2 dead once its blood is gone; the role's attacks and hurt, who struck the last blow.
        /// </summary>
        [Msg(20, 24)]
        private void OnWorldBossInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            int state = mWorldBossHp == 0 ? 2 : ClosedActivities.Contains(WorldBossActivity) ? 0 : 1;
            Send(s, 20, 19, new Writer().U8(state).U32(mWorldBossHp).U32((uint)s.actor.worldBossAttacks).U32((uint)s.actor.worldBossBought)
                .U32(30).U8(1).U32((uint)s.actor.worldBossHurt).U32(0).U32(0).Str(mWorldBossLastHit));
        }

        /// <summary>
        /// An attack on the world boss (20,25; 0 normal, 1 with full force): taken while the boss
        /// is open and the role has attacks left today; the state follows, and a taken one enters the boss's map (Server.WorldBoss.cs).
        /// </summary>
        [Msg(20, 25)]
        private void OnWorldBossFight(Session s, Reader r)
        {
            if (s.actor == null) return;
            r.U8();
            bool taken = mWorldBossHp > 0 && !ClosedActivities.Contains(WorldBossActivity) && s.actor.worldBossAttacks < WorldBossFreeAttacks + s.actor.worldBossBought;
            if (taken) s.actor.worldBossAttacks++;
            OnWorldBossInfo(s, r);
            if (taken) EnterFightMap(s, WorldBossMap);
        }

        /// <summary>The barbarian invasion's runs (142,46): sNanmanruqinData (142,51), runs used and bought.</summary>
        [Msg(142, 46)]
        private void OnNanmanData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 51, new Writer().I32(s.actor.nanmanTimes).I32(s.actor.nanmanBought));
        }

        /// <summary>The daily challenges' maps (the client's RichangfubenChallenge mapid), whose fights end as a stage's (Server.Fight.cs).</summary>
        private static readonly Dictionary<int, int> RichangMaps = new Dictionary<int, int> { { 1, 3001 }, { 2, 3002 }, { 3, 3003 } };

        /// <summary>The campaigns' maps (the client's zhengzhantianxia mapid), whose fights end as a stage's.</summary>
        private static readonly Dictionary<int, int[]> ZhengzhanMaps = new Dictionary<int, int[]> { { 6, new[] { 4001, 4002 } }, { 7, new[] { 4003 } } };

        /// <summary>The campaigns by activity id (Activity rows 6, 7, 9, 16), in the order of their counts.</summary>
        private static readonly int[] ZhengzhanActivities = { 6, 7, 9, 16 };

        /// <summary>
        /// A campaign's challenge (142,27) actid, mapid: sZhengzhantianxiaChallengeResult (142,32), allowed (0) while the
        /// week's three takes of that campaign are not used (the take is counted), else refused (1); allowed, the role enters a map of the campaign's, whose fight ends as a stage's.
        /// </summary>
        [Msg(142, 27)]
        private void OnZhengzhanChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int actid = r.I32(), mapid = r.I32();
            int i = Array.IndexOf(ZhengzhanActivities, actid);
            bool ok = i >= 0 && s.actor.zhengzhanTimes[i] < 3;
            if (ok)
            {
                s.actor.zhengzhanTimes[i]++;
                s.actor.zhengzhanTotal[i]++;
            }
            Send(s, 142, 32, new Writer().U8(ok ? 0 : 1).I32(actid).I32(mapid));
            if (ok && ZhengzhanMaps.TryGetValue(actid, out int[] maps) && Array.IndexOf(maps, mapid) >= 0) EnterFightMap(s, mapid);
        }

        /// <summary>
        /// The duel's score and place (142,74): sRetPvpScoreRankInfo (142,74) rank, score: the roles ranked by
        /// their duel score, a role with no score unranked (0).
        /// </summary>
        [Msg(142, 74)]
        private void OnPvpScoreRank(Session s, Reader r)
        {
            if (s.actor == null) return;
            int rank = 0;
            if (s.actor.pvpScore > 0)
            {
                rank = 1;
                foreach (Actor a in AllActors()) if (a.pvpScore > s.actor.pvpScore) rank++;
            }
            Send(s, 142, 74, new Writer().U32((uint)rank).U32((uint)s.actor.pvpScore));
        }

        /// <summary>
        /// The eight trigrams' trials open today (baguazhen: Activity id, its maps); trial 14's week holds it shut. Each of
        /// the four (Activity ids 12 to 15) takes three challenges a day (GlobalConfigure's baguazhen_*).
        /// </summary>
        private static readonly Dictionary<int, int[]> BaguaTrials = new Dictionary<int, int[]> { { 13, new[] { 4101, 4102 } } };
        private const int BaguaTimesADay = 3;

        /// <summary>The trials' day (142,44): sBaguazhenData (142,49), the challenges used of each of the four.</summary>
        [Msg(142, 44)]
        private void OnBaguaData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer();
            foreach (int t in s.actor.baguaTimes) w.I32(t);
            Send(s, 142, 49, w);
        }

        /// <summary>
        /// A trial's challenge of a map (142,45): sBaguazhenChallenge (142,50), result 0 for a map of a trial open today
        /// with a challenge left, else 1; the day's counts follow, then an allowed role enters the map (sEnterScene 0,13),
        /// whose fight ends as a stage's (Server.Fight.cs).
        /// </summary>
        [Msg(142, 45)]
        private void OnBaguaChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int act = r.I32(), map = r.I32();
            bool ok = BaguaTrials.ContainsKey(act) && System.Array.IndexOf(BaguaTrials[act], map) >= 0 && s.actor.baguaTimes[act - 12] < BaguaTimesADay;
            if (ok) s.actor.baguaTimes[act - 12]++;
            Send(s, 142, 50, new Writer().U8(ok ? 0 : 1).I32(act).I32(map));
            OnBaguaData(s, r);
            if (!ok) return;
            EnterFightMap(s, map);
        }
    }
}
