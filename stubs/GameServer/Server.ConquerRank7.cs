// Stand-in for the game server: the conquest's ranking (ConquerRankPanel, ConquerRankListPanel), the roles by the conquest score that
// Server.Conquest.cs keeps (rank kind 21 of the rankings, Server.Social.cs), and its reward (20,31): the ConquerAward row of the role's
// place, taken once. The stand-in keeps no weeks: the place now stands for last week's.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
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
