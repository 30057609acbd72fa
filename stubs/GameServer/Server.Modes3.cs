// Stand-in for the game server: the treasure hunt's, the kings' contest's and the guild battle's
// requests (issue 13, second part): each mode's data from the role's state, and the entries and challenges their screens send
// (the kings' contest's buys of attempts and refreshes of its challengers too).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's counts in these modes.</summary>
    public partial class Actor
    {
        public int duobaoJifen;
        public HashSet<int> wangzheChallenged = new HashSet<int>();
    }

    public partial class Server
    {
        /// <summary>Treasure item id: the pieces that make it (the client's Duobao table names the same).</summary>
        private static readonly Dictionary<int, int[]> DuobaoPieces = new Dictionary<int, int[]>
        {
            { 1103, new[] { 1001, 1002, 1003 } },
        };

        /// <summary>The treasure hunt's data (130,6): sDuoBaoData (130,9) (Server.Indiana5.cs).</summary>
        [Msg(130, 6)]
        private void OnDuoBaoData(Session s, Reader r)
        {
            if (s.actor == null) return;
            SendDuoBaoData(s);
        }

        /// <summary>
        /// Combining a treasure (130,8): sDuoBaoComposeItem (130,11), result 1 when the role holds each of its pieces
        /// (one of each is taken and the treasure given), else 0.
        /// </summary>
        [Msg(130, 8)]
        private void OnDuoBaoComposeItem(Session s, Reader r)
        {
            if (s.actor == null) return;
            int baowu = r.I32();
            int[] pieces;
            List<Item> held = new List<Item>();
            if (DuobaoPieces.TryGetValue(baowu, out pieces))
                foreach (int p in pieces)
                {
                    Item it = ItemsOf(s.actor).Find(x => x.itemid == p && x.count > 0);
                    if (it != null) held.Add(it);
                }
            bool ok = pieces != null && held.Count == pieces.Length;
            if (ok)
            {
                foreach (Item it in held) TakeItem(s, it, 1);
                GiveItem(s, baowu, 1);
            }
            Send(s, 130, 11, new Writer().U8(ok ? 1 : 0).I32(baowu));
        }
    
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
        /// (a challenger no state lists, or no attempts left); then the counts, and a taken one's fight (Server.Wzby9.cs).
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

        /// <summary>The guild battle's cities: the guild level each needs (the client's GuildFight table names the same).</summary>
        private static readonly Dictionary<int, int> GuildFightCityLevels = new Dictionary<int, int> { { 1, 1 }, { 2, 3 } };

        /// <summary>The guild battle's sign-ups: the guild's id and the city it signed up for.</summary>
        private readonly Dictionary<int, int> mGuildWarSignUps = new Dictionary<int, int>();

        /// <summary>A city's sign-ups (10,63): sRetGuildWarSignUpList (10,56): the city, then each guild signed up (id, name, food bid), the highest bid first.</summary>
        [Msg(10, 63)]
        private void OnGuildWarSignUpList(Session s, Reader r)
        {
            int city = r.I32();
            Writer w = new Writer().U32((uint)city);
            List<Guild> guilds = mGuilds.FindAll(g => mGuildWarSignUps.TryGetValue(g.id, out int c) && c == city);
            guilds.Sort((x, y) => y.warBid.CompareTo(x.warBid));
            w.U8(guilds.Count);
            foreach (Guild g in guilds) w.U32((uint)g.id).Str(g.name).U32(g.warBid);
            Send(s, 10, 56, w);
        }

        /// <summary>
        /// A sign-up for a city (10,64): sGuildWarSignUpResult (10,57): 0 and the city when the role leads a guild of the
        /// level the city needs that has not signed up yet, else 1.
        /// </summary>
        [Msg(10, 64)]
        private void OnGuildWarSignUp(Session s, Reader r)
        {
            int city = r.I32();
            Guild g = s.actor != null ? mGuilds.Find(x => x.id == s.actor.guildid) : null;
            int level;
            bool ok = g != null && g.leader == s.actor.name && GuildFightCityLevels.TryGetValue(city, out level) && g.level >= level && !mGuildWarSignUps.ContainsKey(g.id);
            if (ok) mGuildWarSignUps[g.id] = city;
            Send(s, 10, 57, new Writer().U8(ok ? 0 : 1).U32((uint)city));
        }
    }
}
