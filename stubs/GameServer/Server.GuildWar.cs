// Stand-in for the game server: the guild war: the guilds' sign-ups for a city, the food (the guild buys food with
// yuanbao, a guild signed up for a city bids food for it); and its battle: its days and hours are the client's Activity
// rows 20 (the guilds' sign-up days) and 21 (the war's days and hours); in the war's hours the city's top bidder fights
// its holder: the sides' members, a challenge that enters the war's fight map and its end, the challenge's wait and its
// clear; when the hours end the side with more points holds the city, both sides are told, and the holders' members
// take the city's prize once; answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The guild's points in the war under way.</summary>
        public uint warStars;
        /// <summary>The guild's food, and what it bid of it for the city it signed up for.</summary>
        public uint food;
        public uint warBid;
    }

    public partial class Actor
    {
        /// <summary>The role's war points, its wins in a row, its challenges in the war under way, the end of its wait.</summary>
        public uint warScore;
        public int warWins, warFights;
        public DateTime warCdEnd;
        /// <summary>The member it challenged, while that fight is under way (0 none); the war whose prize it took.</summary>
        public int warTarget, warPrizeOf;
        /// <summary>The food exchanges this role made, on the day of its last one.</summary>
        public int forageExchanges;
        public DateTime forageOn;
    }

    public partial class Server
    {
        /// <summary>Activity 21's week (Sunday first) and hours: the war is fought on Tuesday, Thursday and Saturday (the day after activity 20's sign-up), 20:00 to 21:00.</summary>
        private static readonly int[] WarWeek = { 0, 0, 1, 0, 1, 0, 1 };
        private static readonly TimeSpan WarStart = new TimeSpan(20, 0, 0), WarEnd = new TimeSpan(21, 0, 0);
        /// <summary>GlobalConfigure's GuildFightNum, GuildFightMoney, GuildFightCd: challenges a war, the wait's clear in yuanbao, the wait in seconds.</summary>
        private const int WarFightsAWar = 5, WarClearCdCost = 10, WarCdSeconds = 60;
        /// <summary>The war's fight map (MapDesc functionSystem 22) and the points a won fight gives, more by the wins in a row.</summary>
        private const int WarMap = 5101, WarWinScore = 10;
        /// <summary>The cities' prizes (the client's GuildFight PrizeID, PrizeNum): item, count.</summary>
        private static readonly Dictionary<int, int[]> WarCityPrizes = new Dictionary<int, int[]> { { 1, new[] { 302, 20 } }, { 2, new[] { 1401, 5 } } };

        /// <summary>The guild war's clock (null: this machine's, as the client is told the server's time).</summary>
        public DateTime? WarClock;
        private DateTime WarNow { get { return WarClock ?? DateTime.Now; } }

        /// <summary>Who holds each city: city, guild id; since when, and the guild it took the city from (empty: none held it).</summary>
        private readonly Dictionary<int, int> mCityHolders = new Dictionary<int, int>();
        private readonly Dictionary<int, DateTime> mCityTaken = new Dictionary<int, DateTime>();
        private readonly Dictionary<int, string> mCityTakenFrom = new Dictionary<int, string>();
        /// <summary>The wars ended so far, the day of the last.</summary>
        private int mWarsEnded;
        private DateTime mWarEndedOn;
        private Timer mWarTimer;

        private bool InWarHours(DateTime t)
        {
            return WarWeek[(int)t.DayOfWeek] == 1 && t.TimeOfDay >= WarStart && t.TimeOfDay < WarEnd;
        }

        /// <summary>The city's attacker: the guild signed up for it that bid the most food.</summary>
        private Guild Attacker(int city)
        {
            Guild best = null;
            foreach (Guild g in mGuilds)
                if (mGuildWarSignUps.TryGetValue(g.id, out int c) && c == city && (best == null || g.warBid > best.warBid)) best = g;
            return best;
        }

        private Guild Holder(int city)
        {
            return mCityHolders.TryGetValue(city, out int id) ? mGuilds.Find(g => g.id == id) : null;
        }

        /// <summary>The guild's enemy in the war: the holder of the city it attacks, or the attacker of the city it holds.</summary>
        private Guild EnemyOf(Guild g)
        {
            if (g == null) return null;
            if (mGuildWarSignUps.TryGetValue(g.id, out int city) && Attacker(city) == g)
            {
                Guild holder = Holder(city);
                return holder != g ? holder : null;
            }
            foreach (KeyValuePair<int, int> held in mCityHolders)
                if (held.Value == g.id && Attacker(held.Key) != null) return Attacker(held.Key);
            return null;
        }

        /// <summary>The war's clock runs from the first entry: the hours' end is looked for each second.</summary>
        [AfterLogin]
        private void StartWarClock(Session s)
        {
            if (mWarTimer == null) mWarTimer = new Timer(_ => { lock (mLock) EndWar(); }, null, 1000, 1000);
        }

        /// <summary>
        /// After a war day's hours, once: each attacked city goes to the side with more points (the attacker when none holds it),
        /// both sides' members online get sGuildWarClosingAccount (10,67): 0 won, 1 lost, their points, the other's, its name;
        /// the sign-ups, bids, points of the sides and the members' challenges start again.
        /// </summary>
        private void EndWar()
        {
            DateTime now = WarNow;
            if (WarWeek[(int)now.DayOfWeek] != 1 || now.TimeOfDay < WarEnd || mWarEndedOn == now.Date) return;
            mWarEndedOn = now.Date;
            mWarsEnded++;
            foreach (int city in new HashSet<int>(mGuildWarSignUps.Values))
            {
                Guild attacker = Attacker(city), holder = Holder(city);
                if (holder == attacker) holder = null;
                bool won = holder == null || attacker.warStars > holder.warStars;
                mCityHolders[city] = (won ? attacker : holder).id;
                if (won)
                {
                    mCityTaken[city] = now;
                    mCityTakenFrom[city] = holder != null ? holder.name : string.Empty;
                }
                SendToMembers(attacker, 10, 67, new Writer().U8(won ? 0 : 1).U32(attacker.warStars).U32(holder != null ? holder.warStars : 0).Str(holder != null ? holder.name : string.Empty));
                if (holder != null) SendToMembers(holder, 10, 67, new Writer().U8(won ? 1 : 0).U32(holder.warStars).U32(attacker.warStars).Str(attacker.name));
            }
            mGuildWarSignUps.Clear();
            foreach (Guild g in mGuilds)
            {
                g.warBid = g.warStars = 0;
                foreach (int id in g.members)
                {
                    Actor m = FindActor(id, null);
                    m.warWins = m.warFights = 0;
                }
            }
        }

        private List<int> HeldCities(Guild g)
        {
            List<int> cities = new List<int>();
            foreach (KeyValuePair<int, int> held in mCityHolders) if (g != null && held.Value == g.id) cities.Add(held.Key);
            return cities;
        }

        /// <summary>
        /// The war's state for the role's guild (10,61): sRetGuildWarBaseInfo (10,54): the city it signed up for (0 none), the prize
        /// (0 waiting to be taken, 1 none), the role's points, no point boxes taken, the role's food exchanges today, the cities held.
        /// </summary>
        [Msg(10, 61)]
        private void OnGuildWarBaseInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            mGuildWarSignUps.TryGetValue(s.actor.guildid, out int city);
            List<int> held = HeldCities(GuildOf(s.actor));
            Writer w = new Writer().U32((uint)city).U8(held.Count > 0 && s.actor.warPrizeOf != mWarsEnded ? 0 : 1).U32(s.actor.warScore).U32(0).U32((uint)ForageExchangesToday(s.actor)).U8(held.Count);
            foreach (int c in held) w.U32((uint)c);
            Send(s, 10, 54, w);
        }

        /// <summary>
        /// Who holds the cities (10,62): sRetGuildTroopsInfo (10,55): city, guild, name, power (not kept: 0), the days it held it,
        /// the guild it took it from (the city's last record), 0 (not fallen).
        /// </summary>
        [Msg(10, 62)]
        private void OnGuildWarTroopsInfo(Session s, Reader r)
        {
            Writer w = new Writer().U8(mCityHolders.Count);
            foreach (KeyValuePair<int, int> held in mCityHolders)
                w.U32((uint)held.Key).U32((uint)held.Value).Str(Holder(held.Key).name).U32(0).U32((uint)Math.Max(0, (WarNow - mCityTaken[held.Key]).Days)).Str(mCityTakenFrom[held.Key]).U8(0);
            Send(s, 10, 55, w);
        }

        private int WarCd(Actor a)
        {
            return Math.Max(0, (int)Math.Ceiling((a.warCdEnd - WarNow).TotalSeconds));
        }

        /// <summary>The role's side (10,67): sReMyGuildMemberList (10,60): the guild's points, the role's wait, each member (id, name, level, sex, power (Server.RoleLevel.cs's), points, wins in a row).</summary>
        [Msg(10, 67)]
        private void OnGuildWarSelfMembers(Session s, Reader r)
        {
            if (s.actor == null) return;
            Guild g = GuildOf(s.actor);
            Writer w = new Writer().U32(g != null ? g.warStars : 0).U32((uint)WarCd(s.actor)).U8(g != null ? g.members.Count : 0);
            if (g != null)
                foreach (int id in g.members)
                {
                    Actor m = FindActor(id, null);
                    w.U32((uint)m.id).Str(m.name).U32((uint)m.level).U8(m.sex).U32((uint)Power(m)).U32(m.warScore).U8(m.warWins);
                }
            Send(s, 10, 60, w);
        }

        /// <summary>The other side (10,68): sReTarGuildMemberList (10,61): its points, name, each member (id, name, level, sex, power); none when the guild is in no war.</summary>
        [Msg(10, 68)]
        private void OnGuildWarEnemyMembers(Session s, Reader r)
        {
            Guild e = EnemyOf(GuildOf(s.actor));
            Writer w = new Writer().U32(e != null ? e.warStars : 0).Str(e != null ? e.name : string.Empty).U8(e != null ? e.members.Count : 0);
            if (e != null)
                foreach (int id in e.members)
                {
                    Actor m = FindActor(id, null);
                    w.U32((uint)m.id).Str(m.name).U32((uint)m.level).U8(m.sex).U32((uint)Power(m));
                }
            Send(s, 10, 61, w);
        }

        /// <summary>
        /// A challenge (10,69) of a member of the other side: sRetGuildChallengeTar (10,62) 0 and the role enters the war's fight
        /// map (0,13); 1 out of the war's hours or not a member of the other side; 2 the member is in a fight; 3 the role waits
        /// or has no challenge left in this war.
        /// </summary>
        [Msg(10, 69)]
        private void OnGuildWarChallenge(Session s, Reader r)
        {
            int target = r.I32();
            Actor a = s.actor, t = FindActor(target, null);
            if (a == null) return;
            Guild e = EnemyOf(GuildOf(a));
            int result = !InWarHours(WarNow) || t == null || e == null || !e.members.Contains(target) ? 1
                : t.warTarget != 0 || t.fubenMap != 0 ? 2 : WarCd(a) > 0 || a.warFights >= WarFightsAWar ? 3 : 0;
            Send(s, 10, 62, new Writer().U8(result).U32((uint)target));
            if (result != 0) return;
            a.warTarget = target;
            EnterFightMap(s, WarMap);
        }

        /// <summary>
        /// A challenge's end (10,70): result (0 won), the member: the winner's points grow (more by its wins in a row) and its
        /// guild's, the loser's wins in a row end; sRetGuildChallengeResult (10,63) result and the role's points won, and the fight's
        /// news sRetGuildWarScore (10,69) to both sides; the role waits GuildFightCd. A fight not under way is answered lost.
        /// </summary>
        [Msg(10, 70)]
        private void OnGuildWarChallengeEnd(Session s, Reader r)
        {
            int won = r.U8(), target = r.I32();
            Actor a = s.actor, t = FindActor(target, null);
            if (a == null) return;
            bool ours = a.warTarget != 0 && a.warTarget == target && t != null;
            a.warTarget = 0;
            if (!ours)
            {
                Send(s, 10, 63, new Writer().U8(1).U32(0));
                return;
            }
            Guild g = GuildOf(a), e = GuildOf(t);
            Actor winner = won == 0 ? a : t, loser = won == 0 ? t : a;
            uint score = (uint)(WarWinScore * (1 + winner.warWins));
            int streak = a.warWins;
            winner.warScore += score;
            winner.warWins++;
            loser.warWins = 0;
            (won == 0 ? g : e).warStars += score;
            a.warFights++;
            a.warCdEnd = WarNow.AddSeconds(WarCdSeconds);
            Send(s, 10, 63, new Writer().U8(won == 0 ? 0 : 1).U32(won == 0 ? score : 0));
            Writer news = new Writer().U32(score).U8(won == 0 ? 0 : 1).U8(streak).U32((uint)a.id).Str(a.name).Str(g.name).U32((uint)t.id).Str(t.name).Str(e.name);
            SendToMembers(g, 10, 69, news);
            SendToMembers(e, 10, 69, news);
        }

        /// <summary>The wait's clear (10,72): sRetGuildWarClearCD (10,65) 0 for GuildFightMoney yuanbao; 1 no wait; 2 the yuanbao fall short.</summary>
        [Msg(10, 72)]
        private void OnGuildWarClearCd(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int result = WarCd(a) == 0 ? 1 : a.yuanbao < WarClearCdCost ? 2 : 0;
            if (result == 0)
            {
                a.yuanbao -= WarClearCdCost;
                SendProps(s, PropYuanbao, a.yuanbao);
                a.warCdEnd = WarNow;
            }
            Send(s, 10, 65, new Writer().U8(result));
        }

        /// <summary>The cities' prize (10,71): sRetGetGuildWarPrizeResult (10,64) 0 and each held city's prize, once a war ended; else 1 and none.</summary>
        [Msg(10, 71)]
        private void OnGuildWarPrize(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            List<int> held = HeldCities(GuildOf(a));
            if (held.Count == 0 || a.warPrizeOf == mWarsEnded)
            {
                Send(s, 10, 64, new Writer().U8(1).U8(0));
                return;
            }
            a.warPrizeOf = mWarsEnded;
            Writer w = new Writer().U8(0).U8(held.Count);
            foreach (int c in held)
            {
                int[] prize = WarCityPrizes[c];
                GiveItem(s, prize[0], prize[1]);
                w.I32(prize[0]).I32(prize[1]);
            }
            Send(s, 10, 64, w);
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

        /// <summary>A food exchange (GlobalConfigure's ForageMoney, ForageNum, Foragetoplimit, ForageAwarditem, ForageAwardcnt name the same).</summary>
        private const int ForageMoney = 10, ForageNum = 100, ForageTopLimit = 2, ForageAwardItem = 310, ForageAwardCount = 10;

        /// <summary>The food exchanges the role made today.</summary>
        private static int ForageExchangesToday(Actor a)
        {
            return a.forageOn == DateTime.Today ? a.forageExchanges : 0;
        }

        /// <summary>
        /// Buying food for the role's guild (10,66): num exchanges, each ForageMoney yuanbao for ForageNum food to the guild and
        /// ForageAwardCount of the merit item to the role; sGuildFoodExchangeReuslt (10,59) 0, and the guild's food (10,66);
        /// 1 when the role has no guild, the yuanbao fall short or the day's exchanges would pass the limit.
        /// </summary>
        [Msg(10, 66)]
        private void OnGuildFoodExchange(Session s, Reader r)
        {
            int num = r.I32();
            Guild g = GuildOf(s.actor);
            bool ok = g != null && num > 0 && s.actor.yuanbao >= num * ForageMoney && ForageExchangesToday(s.actor) + num <= ForageTopLimit;
            if (ok)
            {
                s.actor.forageExchanges = ForageExchangesToday(s.actor) + num;
                s.actor.forageOn = DateTime.Today;
                s.actor.yuanbao -= num * ForageMoney;
                SendProps(s, PropYuanbao, s.actor.yuanbao);
                GiveItem(s, ForageAwardItem, num * ForageAwardCount);
                g.food += (uint)(num * ForageNum);
            }
            Send(s, 10, 59, new Writer().U8(ok ? 0 : 1));
            if (ok) SendToMembers(g, 10, 66, new Writer().U32(g.food));
        }

        /// <summary>
        /// A bid of food for the city the role's guild signed up for (10,65): sGuildWarBidResult (10,58) 0 when the role is an
        /// officer of a signed-up guild that holds that food (taken from its food, added to its bid; the guild's food (10,66)),
        /// else 1.
        /// </summary>
        [Msg(10, 65)]
        private void OnGuildWarBid(Session s, Reader r)
        {
            uint num = (uint)r.I32();
            Guild g = GuildOf(s.actor);
            bool ok = g != null && PosOf(g, s.actor) > 0 && mGuildWarSignUps.ContainsKey(g.id) && num > 0 && num <= g.food;
            if (ok)
            {
                g.food -= num;
                g.warBid += num;
            }
            Send(s, 10, 58, new Writer().U8(ok ? 0 : 1));
            if (ok) SendToMembers(g, 10, 66, new Writer().U32(g.food));
        }
    }
}
