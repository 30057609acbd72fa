// Stand-in for the game server: the kings' contest: a state's challengers, the challenges (a taken one enters the
// contest's map; the fight's won end pays the challenger's prizes and marks it beaten for the day), the buys of
// attempts and the refreshes of its challengers, answered from the role's state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        public HashSet<int> wangzheChallenged = new HashSet<int>();
        /// <summary>The challenger of the role's taken challenge, whose fight has not ended yet (0: none).</summary>
        public int wangzheFight;
    }

    public partial class Server
    {
        /// <summary>The kings' contest's challengers of each state (the client's WangzhebayeChallenge table names the same).</summary>
        private static readonly Dictionary<int, int[]> WangzheChallengers = new Dictionary<int, int[]>
        {
            { 1, new[] { 101, 102 } },
            { 2, new[] { 201 } },
        };

        /// <summary>The contest's attempts a day before any are bought (GlobalConfigure's wzbyTimes).</summary>
        private const int WangzheTimesADay = 5;

        /// <summary>A state's challengers (142,30): sWangzhebayeChallengeList (142,34), each with whether the role has beaten it today.</summary>
        [Msg(142, 30)]
        private void OnWangzheChallengeList(Session s, Reader r)
        {
            if (s.actor == null) return;
            int[] ids;
            if (!WangzheChallengers.TryGetValue(r.I32(), out ids)) ids = new int[0];
            Writer w = new Writer().I32(ids.Length);
            foreach (int id in ids) w.I32(id);
            w.I32(ids.Length);
            foreach (int id in ids) w.U8(s.actor.wangzheChallenged.Contains(id) ? 1 : 0);
            Send(s, 142, 34, w);
        }

        /// <summary>
        /// A challenge (142,29): sWangzhebayeChallengeResult (142,35), 0 taken (one of the day's attempts used), 1 refused
        /// (a challenger no state lists, or no attempts left); then the counts, and a taken one's fight.
        /// </summary>
        [Msg(142, 29)]
        private void OnWangzheChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int id = r.I32();
            bool listed = false;
            foreach (int[] ids in WangzheChallengers.Values) listed |= Array.IndexOf(ids, id) >= 0;
            bool ok = listed && s.actor.wangzheTimes < WangzheTimesADay + s.actor.wangzheBuyTimes;
            if (ok) s.actor.wangzheTimes++;
            Send(s, 142, 35, new Writer().U8(ok ? 0 : 1).I32(id));
            OnWangzheData(s, r);
            if (ok) EnterWangzheFight(s, id);
        }

        /// <summary>
        /// The contest's buys of attempts a day by VIP level (the client's VIPEffect param1_6) and the price in yuanbao of
        /// the first, second ... (BuyTili resetDianJiangTai_yuanbao); its free refreshes a day and a later one's price
        /// (GlobalConfigure wzbyFreeNumber, wzbyFreshCast).
        /// </summary>
        private static readonly int[] WangzheBuysByVip = { 1, 2 }, WangzheBuyYuanbao = { 20, 50, 100 };
        private const int WangzheFreeRefreshes = 1, WangzheRefreshYuanbao = 20;

        /// <summary>
        /// A buy of an attempt (142,31): the counts (142,33), then sWangzhebayeBuyTimes (142,36), 0 bought (for its price)
        /// or 1 refused, with no buy left at the role's VIP level or too few yuanbao.
        /// </summary>
        [Msg(142, 31)]
        private void OnWangzheBuyTimes(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int allowed = WangzheBuysByVip[Math.Min(a.viplevel, WangzheBuysByVip.Length - 1)];
            bool ok = a.wangzheBuyTimes < allowed && a.wangzheBuyTimes < WangzheBuyYuanbao.Length && a.yuanbao >= WangzheBuyYuanbao[a.wangzheBuyTimes];
            if (ok)
            {
                a.yuanbao -= WangzheBuyYuanbao[a.wangzheBuyTimes++];
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            OnWangzheData(s, r);
            Send(s, 142, 36, new Writer().I32(ok ? 0 : 1));
        }

        /// <summary>
        /// A refresh of a state's challengers (142,32): they are drawn anew, the state's challengers none beaten today;
        /// free at first, then for its price. sWangzhebayeRefresh (142,37): 0 done, 1 refused (a state with no challengers, too
        /// few yuanbao); then the counts (142,33) and the state's challengers (142,34).
        /// </summary>
        [Msg(142, 32)]
        private void OnWangzheRefresh(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int state = r.I32();
            int cost = a.wangzheRefreshes < WangzheFreeRefreshes ? 0 : WangzheRefreshYuanbao;
            bool ok = WangzheChallengers.TryGetValue(state, out int[] ids) && a.yuanbao >= cost;
            if (ok)
            {
                a.wangzheRefreshes++;
                a.wangzheChallenged.ExceptWith(ids);
                if (cost > 0)
                {
                    a.yuanbao -= cost;
                    SendProps(s, PropYuanbao, a.yuanbao);
                }
            }
            Send(s, 142, 37, new Writer().U8(ok ? 0 : 1));
            OnWangzheData(s, r);
            OnWangzheChallengeList(s, new Reader(BitConverter.GetBytes(state)));
        }

        /// <summary>The contest's map (the client's GlobalConfigure wzbyMapId names the same).</summary>
        private const int WangzheMap = 3201;

        /// <summary>A challenger's prizes: item, count, item, count (the client's WangzhebayeChallenge itemID/itemCnt, itemID1/itemCnt1).</summary>
        private static readonly Dictionary<int, int[]> WangzhePrizes = new Dictionary<int, int[]>
        {
            { 101, new[] { 302, 5, 801, 1 } },
            { 102, new[] { 302, 5, 801, 2 } },
            { 201, new[] { 302, 5, 801, 2 } },
        };

        /// <summary>A taken challenge enters the contest's map against its challenger.</summary>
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
