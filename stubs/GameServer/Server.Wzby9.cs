// Stand-in for the game server: the kings' contest's fight (issue 13): a taken challenge enters the contest's map; the
// fight's won end pays the challenger's prizes and marks it beaten for the day.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The challenger of the role's taken challenge, whose fight has not ended yet (0: none).</summary>
    public partial class Actor
    {
        public int wangzheFight;
    }

    public partial class Server
    {
        /// <summary>The contest's map (the client's GlobalConfigure wzbyMapId names the same).</summary>
        private const int WangzheMap = 3201;

        /// <summary>A challenger's prizes: item, count, item, count (the client's WangzhebayeChallenge itemID/itemCnt, itemID1/itemCnt1).</summary>
        private static readonly Dictionary<int, int[]> WangzhePrizes = new Dictionary<int, int[]>
        {
            { 101, new[] { 302, 5, 801, 1 } },
            { 102, new[] { 302, 5, 801, 2 } },
            { 201, new[] { 302, 5, 801, 2 } },
        };

        /// <summary>A taken challenge (Server.Modes3.cs) enters the contest's map against its challenger.</summary>
        private void EnterWangzheFight(Session s, int id)
        {
            s.actor.wangzheFight = id;
            EnterFightMap(s, WangzheMap);
        }

        /// <summary>
        /// The end of the contest's fight (cFinishFuben on its map, Server.Fight.cs): sSynFuBenResult; a win (grade not 0)
        /// gives the challenger's prizes, listed in it, and marks it beaten today. A fight ends once.
        /// </summary>
        private void FinishWangzheFight(Session s, int grade)
        {
            int id = s.actor.wangzheFight;
            if (id == 0) return;
            s.actor.wangzheFight = 0;
            if (grade == 0 || !WangzhePrizes.TryGetValue(id, out int[] prizes))
            {
                Send(s, 20, 9, FubenResult(WangzheMap, 0));
                return;
            }
            s.actor.wangzheChallenged.Add(id);
            Send(s, 20, 9, FubenResult(WangzheMap, grade, prizes));
            GiveItem(s, prizes[0], prizes[1]);
            GiveItem(s, prizes[2], prizes[3]);
        }
    }
}
