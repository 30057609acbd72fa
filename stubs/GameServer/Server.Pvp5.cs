// Stand-in for the game server: the PvP modes' awards and the beasts' team challenge (issue 13): the arena's points of
// the day (a fight's end adds them) and their claims, and the team challenge's day count, the eight trigrams' trials.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's arena points' claims (a bit an award id) and its team challenges and eight trigrams' trials of the day.</summary>
    public partial class Actor
    {
        public int arenaJifenClaimed;
        public int teamBossTimes;
        public int[] baguaTimes = new int[4];
    }

    public partial class Server
    {
        /// <summary>The arena's point awards (BiwuDayAward): id, the points it needs, its item and count.</summary>
        private static readonly int[][] ArenaPointAwards = { new[] { 1, 10, 301, 1 }, new[] { 2, 20, 302, 10 } };

        /// <summary>An arena fight's end (45,9): a win gives two points and a victory, a loss one point; the fight's result (Server.Audit9.cs) and the state follow.</summary>
        [Msg(45, 9)]
        private void OnSkyLadderFinish(Session s, Reader r)
        {
            if (s.actor == null) return;
            bool win = r.U8() == 1;
            s.actor.arenaJifen += win ? 2 : 1;
            if (win) s.actor.arenaVictory++;
            if (s.actor.arenaTarget != 0) SendArenaResult(s, win);
            SendSkyLadderState(s);
        }

        /// <summary>
        /// A claim of the arena's point awards (45,23), one id or 0 for all: sSkyLadderjifenAward (45,23), the ids
        /// given (none for one not reached or claimed before); their items go to the bag, the state follows.
        /// </summary>
        [Msg(45, 23)]
        private void OnSkyLadderJifenAward(Session s, Reader r)
        {
            if (s.actor == null) return;
            int id = r.I32();
            List<int> given = new List<int>();
            foreach (int[] award in ArenaPointAwards)
            {
                int bit = 1 << award[0];
                if ((id != 0 && id != award[0]) || s.actor.arenaJifen < award[1] || (s.actor.arenaJifenClaimed & bit) != 0) continue;
                s.actor.arenaJifenClaimed |= bit;
                GiveItem(s, award[2], award[3]);
                given.Add(award[0]);
            }
            Writer w = new Writer().I32(given.Count);
            foreach (int g in given) w.I32(g);
            Send(s, 45, 23, w);
            SendSkyLadderState(s);
        }

        /// <summary>The team challenge of the beasts (PK row 14); its sign-up is the KOF match's (Server.Modes.cs).</summary>
        private const int TeamBossActivity = 14;

        /// <summary>The team challenge's day (142,55): sTeamBossData (142,59), the challenges used and whether it is open (PK row 14).</summary>
        [Msg(142, 55)]
        private void OnTeamBossData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 142, 59, new Writer().I32(s.actor.teamBossTimes).U8(ClosedActivities.Contains(TeamBossActivity) ? 0 : 1));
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
