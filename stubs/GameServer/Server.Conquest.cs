// Stand-in for the game server: the conquest (ConquerMapPanel): its daily resets, the team it keeps (card id, blood),
// which of its stages the role may challenge (the first not passed since the last reset), the sweep of the chapters
// passed before, the stages' scores and the chapters' boxes; its ranking (ConquerRankPanel, ConquerRankListPanel), the
// roles by the conquest score (rank kind 21 of the rankings, Server.Social.cs), and its reward (20,31): the
// ConquerAward row of the role's place, taken once. The stand-in keeps no weeks: the place now stands for last week's.
// The conquest's state (20,29) is answered in Server.Modes.cs.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The role's conquest team: card ids in order, each with its blood.</summary>
    public partial class Actor
    {
        public List<int[]> conquerTeam = new List<int[]>();
        /// <summary>1 when the role swept since the last reset (the pass list's bushidosweep).</summary>
        public int conquerSwept;
        /// <summary>The best score of each conquest stage (map id: score), the chapters' boxes taken (last map ids).</summary>
        public Dictionary<int, int> conquerScores = new Dictionary<int, int>();
        public HashSet<int> conquerBoxes = new HashSet<int>();
    }

    public partial class Server
    {
        /// <summary>The resets a day by VIP level, and the price in yuanbao of the first, second ... reset (the client's VIPEffect and BuyTili name the same).</summary>
        private static readonly int[] ConquerResetsByVip = { 1, 2 };
        private static readonly int[] ConquerResetYuanbao = { 20, 50, 100 };

        /// <summary>What a chapter's box (its last stage's) holds: item id, count (the client's ConquerTheWorld libao row 1, Libao, names the same).</summary>
        private static readonly int[][] ConquerBoxItems = { new[] { 301, 2 } };

        /// <summary>The conquest's stages: twelve chapters (the client's ConquerTheWorld rows) of eight, map ids from 15001 on.</summary>
        private const int ConquerFirstMap = 15001, ConquerStages = 8, ConquerChapters = 12;

        private static bool IsConquerMap(int mapid)
        {
            return mapid >= ConquerFirstMap && mapid < ConquerFirstMap + ConquerStages * ConquerChapters;
        }

        /// <summary>Whether the role may enter the stage: any but a conquest stage that is locked or passed since the last reset.</summary>
        private static bool MayEnter(Actor a, int mapid)
        {
            if (!IsConquerMap(mapid)) return true;
            for (int m = ConquerFirstMap; m < mapid; m++)
            {
                if (!a.passedStages.TryGetValue(m, out int[] p) || p[1] == 0) return false;
            }
            return !a.passedStages.TryGetValue(mapid, out int[] own) || own[1] == 0;
        }

        /// <summary>cBushidoReset (20,30): sBushidoReset (20,24), refused (1) with no reset left today or too few yuanbao.</summary>
        [Msg(20, 30)]
        private void OnConquerReset(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int allowed = ConquerResetsByVip[System.Math.Min(a.viplevel, ConquerResetsByVip.Length - 1)];
            bool ok = a.conquerResets < allowed && a.conquerResets < ConquerResetYuanbao.Length && a.yuanbao >= ConquerResetYuanbao[a.conquerResets];
            if (ok)
            {
                a.yuanbao -= ConquerResetYuanbao[a.conquerResets];
                a.conquerResets++;
                a.conquerSwept = 0;
                foreach (KeyValuePair<int, int[]> p in a.passedStages)
                {
                    if (IsConquerMap(p.Key)) p.Value[1] = 0;
                }
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            Send(s, 20, 24, new Writer().U8(ok ? 0 : 1));
        }

        /// <summary>cGetBushidoTeamInfo (20,32): sBushidoTeamList (20,26), the team as the role last set it.</summary>
        [Msg(20, 32)]
        private void OnConquerTeamInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U8(s.actor.conquerTeam.Count);
            foreach (int[] card in s.actor.conquerTeam) w.U8(card[0]).U32((uint)card[1]);
            Send(s, 20, 26, w);
        }

        /// <summary>cBushidoTeamSet (20,33): opt, stage, the cards and their blood; the server keeps them, sBushidoTeamSetResult (20,27) 0.</summary>
        [Msg(20, 33)]
        private void OnConquerTeamSet(Session s, Reader r)
        {
            if (s.actor == null) return;
            r.U8();
            r.U16();
            int count = r.U8();
            List<int[]> team = new List<int[]>();
            for (int i = 0; i < count; i++) team.Add(new[] { r.U8(), r.I32() });
            s.actor.conquerTeam = team;
            Send(s, 20, 27, new Writer().U8(0));
        }
    
        /// <summary>
        /// cBushidoSweep (20,28): sBushidoSweepResult (20,22), the stages swept with their awards: once a reset, each chapter
        /// in order whose last stage the role passed before, its stages not passed since the reset; none (0) when nothing is.
        /// </summary>
        [Msg(20, 28)]
        private void OnConquerSweep(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            List<int> swept = new List<int>();
            for (int c = 0; c < ConquerChapters && a.conquerSwept == 0; c++)
            {
                int first = ConquerFirstMap + c * ConquerStages;
                if (!a.passedStages.ContainsKey(first + ConquerStages - 1)) break;
                for (int m = first; m < first + ConquerStages; m++)
                {
                    if (a.passedStages.TryGetValue(m, out int[] p) && p[1] == 0) swept.Add(m);
                }
            }
            Writer w = new Writer().U16(swept.Count);
            int cardExp = 0;
            if (swept.Count > 0) a.conquerSwept = 1;
            foreach (int m in swept)
            {
                int[] p = a.passedStages[m];
                p[1]++;
                StageRow row = StageRows.TryGetValue(m, out StageRow found) ? found : new StageRow();
                List<int[]> drops = new List<int[]>();
                foreach (int[] it in row.items)
                {
                    if (mRandom.Next(100) < it[2]) drops.Add(it);
                }
                w.U16(m).U8(p[0]).U32(0).U16(0).U16(0).I32(row.roleExp).U16(0).I32(0).I32(row.cardExp).I32(row.gold).I32(0).I32(0).I32(0).U8(drops.Count);
                foreach (int[] it in drops) w.I32(it[0]).I32(it[1]);
                w.U8(0);
                a.exp += row.roleExp;
                cardExp += row.cardExp;
                a.money += row.gold;
                foreach (int[] it in drops) GiveItem(s, it[0], it[1]);
            }
            Send(s, 20, 22, w);
            if (swept.Count == 0) return;
            SendProps(s, PropMoney, a.money);
            LevelRole(s);
            GiveTeamCardExp(s, cardExp);
        }

        /// <summary>
        /// cBushidoScore (20,27): mapid, score: the score of the conquest stage the role is in and won (once a stay) adds to the total
        /// score (as the client counts it, each clear) and is the stage's best when better; the state, sBushidoState (20,23),
        /// goes back. Another map's score counts nothing.
        /// </summary>
        [Msg(20, 27)]
        private void OnConquerScore(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int mapid = r.I32(), score = r.U16();
            // A conquest stage is entered only when not passed since the last reset: passed now, it was won in this stay.
            if (IsConquerMap(mapid) && mapid == a.fubenMap && a.passedStages.TryGetValue(mapid, out int[] passed) && passed[1] > 0)
            {
                a.fubenMap = 0;
                a.conquerScore += score;
                if (!a.conquerScores.TryGetValue(mapid, out int best) || score > best) a.conquerScores[mapid] = score;
            }
            SendConquerState(s);
        }

        /// <summary>
        /// cGetBushidoPassPrize (20,34) fbid: sBushidoPassPrizeResult (20,28) fbid, result, the items: a chapter's box (its last
        /// stage) is given once (0) when that stage is passed since the last reset; else refused (1) with nothing.
        /// </summary>
        [Msg(20, 34)]
        private void OnConquerBox(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int fbid = r.U16();
            bool ok = IsConquerMap(fbid) && (fbid - ConquerFirstMap) % ConquerStages == ConquerStages - 1 && !a.conquerBoxes.Contains(fbid)
                && a.passedStages.TryGetValue(fbid, out int[] p) && p[1] > 0;
            Writer w = new Writer().U16(fbid).U8(ok ? 0 : 1).U16(ok ? ConquerBoxItems.Length : 0);
            if (ok)
            {
                a.conquerBoxes.Add(fbid);
                foreach (int[] it in ConquerBoxItems) w.I32(it[0]).U16(it[1]);
            }
            Send(s, 20, 28, w);
            if (ok) foreach (int[] it in ConquerBoxItems) GiveItem(s, it[0], it[1]);
        }

        private const int ConquerRank = 21;

        /// <summary>The ConquerAward rows (Resources/Config/ConquerAward.txt): from place, to place, item, count, item, count.</summary>
        private static readonly int[][] ConquerAwards = { new[] { 1, 1, 801, 10, 301, 5 }, new[] { 2, 2, 801, 5, 301, 3 }, new[] { 3, 3, 801, 3, 301, 2 } };

        /// <summary>The roles with a conquest score, the best first, then who came first.</summary>
        private List<Actor> ConquerRanking()
        {
            List<Actor> roles = new List<Actor>();
            foreach (Actor a in AllActors()) if (a.conquerScore > 0) roles.Add(a);
            roles.Sort((x, y) => x.conquerScore != y.conquerScore ? y.conquerScore.CompareTo(x.conquerScore) : x.id.CompareTo(y.id));
            return roles;
        }

        /// <summary>The reward's state as sBushidoState (20,23) carries it: 1 taken (the role's conquerState), 2 not ranked, else 0 (to take).</summary>
        private int ConquerRewardState(Actor a)
        {
            return a.conquerState == 1 ? 1 : ConquerRanking().Contains(a) ? 0 : 2;
        }

        /// <summary>
        /// cGetBushidoRankPrize (20,31): sBushidoRankPrizeResult (20,25) state, place, the items: the row that holds the role's place
        /// (past the rows, the last, as the client shows it), given once (0); refused with its state (1 taken, 2 not ranked) and
        /// nothing. The state (20,23) follows.
        /// </summary>
        [Msg(20, 31)]
        private void OnConquerRankPrize(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int place = ConquerRanking().IndexOf(a) + 1, state = ConquerRewardState(a);
            int[] row = null;
            if (state == 0)
            {
                row = ConquerAwards[ConquerAwards.Length - 1];
                foreach (int[] c in ConquerAwards) if (place >= c[0] && place <= c[1]) { row = c; break; }
            }
            Writer w = new Writer().U8(state).U16(place).U16(row == null ? 0 : 2);
            if (row != null)
            {
                a.conquerState = 1;
                w.I32(row[2]).U16(row[3]).I32(row[4]).U16(row[5]);
            }
            Send(s, 20, 25, w);
            if (row != null)
            {
                GiveItem(s, row[2], row[3]);
                GiveItem(s, row[4], row[5]);
            }
            SendConquerState(s);
        }
    }
}
