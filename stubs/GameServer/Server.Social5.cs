// Stand-in for the game server: the guild boss's fight (the hits its members report, the boss's fall, the flip cards of
// its awards), the god card boxes (AcitiveBox), the fortune cat (AcitiveZcjb) and the lucky wheel (type_Wheel) of the
// schedule, the month's sign-in, answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The member who struck the boss's last blow; the flip cards turned: index, item, count, who turned it.</summary>
        public int bossLastHit;
        public List<Tuple<int, int, int, string>> bossFlips = new List<Tuple<int, int, int, string>>();
    }

    public partial class Actor
    {
        /// <summary>The fortune cat's buys of this role (its activity id, how many).</summary>
        public int catActivity, catBuys;
        /// <summary>The god card boxes: the activity the points are of, the points (a box opened, one), the point boxes taken (bit id-1).</summary>
        public int boxActivity, boxScore, boxTaken;
        /// <summary>The month's sign-in: the month, the days signed (from day 1 on, in order), the last day signed, the make-ups bought.</summary>
        public int signMonth, signedDays, signMakeUps;
        public DateTime signedOn;
    }

    public partial class Server
    {
        private const int CatActivityType = 3, WheelActivityType = 15, WheelOneCost = 10, WheelFiveCost = 45;

        /// <summary>
        /// The fortune cat's buys (Resources/Config/zhaocaijinbao.txt): the n-th buy's cost, then its yuanbao ranges and
        /// their weights (min, max, weight) x3; how many a role may buy: VIPEffect param1_16 (VIP 0: 2, VIP 1: 3).
        /// </summary>
        private static readonly int[][] CatBuys = { new[] { 10, 10, 15, 60, 16, 20, 30, 21, 30, 10 }, new[] { 20, 20, 30, 60, 31, 40, 30, 41, 60, 10 }, new[] { 30, 30, 45, 60, 46, 60, 30, 61, 90, 10 } };
        private static readonly int[] CatMaxBuys = { 2, 3 };
        /// <summary>The fortune cat's last winners: name, yuanbao.</summary>
        private readonly List<Tuple<string, int>> mCatRecords = new List<Tuple<string, int>>();

        /// <summary>The lucky wheel's sixteen places: item, count.</summary>
        private static readonly int[][] WheelItems =
        {
            new[] { 301, 1 }, new[] { 302, 2 }, new[] { 1401, 1 }, new[] { 191, 1 }, new[] { 301, 2 }, new[] { 302, 3 }, new[] { 501, 1 }, new[] { 2002, 1 },
            new[] { 301, 3 }, new[] { 302, 5 }, new[] { 1401, 2 }, new[] { 191, 2 }, new[] { 502, 1 }, new[] { 503, 1 }, new[] { 504, 1 }, new[] { 2002, 2 },
        };

        /// <summary>The schedule's running activity of a type, or null.</summary>
        private ScheduledActivity RunningActivity(int type)
        {
            return Schedule().Find(a => a.type == type && a.start <= DateTime.UtcNow && DateTime.UtcNow < a.end);
        }

        /// <summary>cReqZCJBInfo (48,30); sZCJBInfo (48,30): this role's buys in the running fortune cat, the last winners (name, yuanbao).</summary>
        [Msg(48, 30)]
        private void OnFortuneCatInfo(Session s, Reader r)
        {
            ScheduledActivity a = RunningActivity(CatActivityType);
            int buys = a != null && s.actor.catActivity == a.id ? s.actor.catBuys : 0;
            Writer w = new Writer().U32((uint)buys).U32((uint)mCatRecords.Count);
            foreach (Tuple<string, int> rec in mCatRecords) w.Str(rec.Item1).U32((uint)rec.Item2);
            Send(s, 48, 30, w);
        }

        /// <summary>
        /// cReqZCJBAward (48,31): a buy. While the fortune cat runs and the role has buys left and the yuanbao of the next
        /// one, it pays them and wins yuanbao drawn from that buy's ranges: sZCJBAward (48,31) the yuanbao won. Else the
        /// info again (48,30).
        /// </summary>
        [Msg(48, 31)]
        private void OnFortuneCatBuy(Session s, Reader r)
        {
            ScheduledActivity a = RunningActivity(CatActivityType);
            if (a != null && s.actor.catActivity != a.id)
            {
                s.actor.catActivity = a.id;
                s.actor.catBuys = 0;
            }
            int max = CatMaxBuys[Math.Min(s.actor.viplevel, CatMaxBuys.Length - 1)];
            if (a == null || s.actor.catBuys >= Math.Min(max, CatBuys.Length) || s.actor.yuanbao < CatBuys[s.actor.catBuys][0])
            {
                OnFortuneCatInfo(s, r);
                return;
            }
            int[] buy = CatBuys[s.actor.catBuys++];
            int pick = mRandom.Next(buy[3] + buy[6] + buy[9]), range = pick < buy[3] ? 1 : pick < buy[3] + buy[6] ? 4 : 7;
            int won = mRandom.Next(buy[range], buy[range + 1] + 1);
            s.actor.yuanbao += won - buy[0];
            mCatRecords.Insert(0, Tuple.Create(s.actor.name, won));
            if (mCatRecords.Count > 5) mCatRecords.RemoveAt(5);
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            Send(s, 48, 31, new Writer().U32((uint)won));
        }

        /// <summary>cGetTurnTableInfo (48,46); sGetTurnTableInfo (48,46): one turn's and five turns' yuanbao, the sixteen places (item, count).</summary>
        [Msg(48, 46)]
        private void OnWheelInfo(Session s, Reader r)
        {
            Writer w = new Writer().U32(WheelOneCost).U32(WheelFiveCost).U8(WheelItems.Length);
            foreach (int[] it in WheelItems) w.U32((uint)it[0]).U32((uint)it[1]);
            Send(s, 48, 46, w);
        }

        /// <summary>
        /// cReqGetTurnTable (48,47): 1 one turn, else five. While the wheel runs and the role has the yuanbao, it pays them
        /// and each turn's place (drawn evenly) gives its item to the bag: sGetTurnTable (48,47) the places. Else nothing
        /// turns: no places.
        /// </summary>
        [Msg(48, 47)]
        private void OnWheelTurn(Session s, Reader r)
        {
            int turns = r.U8() == 1 ? 1 : 5, cost = turns == 1 ? WheelOneCost : WheelFiveCost;
            if (RunningActivity(WheelActivityType) == null || s.actor.yuanbao < cost)
            {
                Send(s, 48, 47, new Writer().U8(0));
                return;
            }
            s.actor.yuanbao -= cost;
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            Writer w = new Writer().U8(turns);
            for (int i = 0; i < turns; i++)
            {
                int place = mRandom.Next(WheelItems.Length);
                GiveItem(s, WheelItems[place][0], WheelItems[place][1]);
                w.U8(place);
            }
            Send(s, 48, 47, w);
        }

        /// <summary>The flip cards' awards of guild level 1 (the client's GuildLevel prize): item, count, one card each.</summary>
        private static readonly int[][] GuildBossPrizes = { new[] { 1401, 2 }, new[] { 301, 5 }, new[] { 301, 3 } };

        /// <summary>
        /// cDamageValidate (0,18): the hits the role's side struck (damage, skill, attacker, the one hit ...). In its guild
        /// boss's map while the boss stands, the damage comes off the boss's blood and counts as the role's hurt; the
        /// blow that takes the last blood fells it and is the role's last hit; in the world boss's map they take its blood
        /// (Server.WorldBoss.cs). Elsewhere the hits are only checked.
        /// </summary>
        [Msg(0, 18)]
        private void OnDamageValidate(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            int count = r.U8();
            for (int i = 0; i < count; i++)
            {
                int damage = r.I32();
                r.I32(); r.U8(); r.I32(); r.U8(); r.I32(); r.I32(); r.I32(); r.I32(); r.I32();
                WorldBossHit(s, damage);
                if (g == null || s.actor.fubenMap != GuildBossMap || GuildBossState(g) != 1 || damage <= 0) continue;
                uint taken = Math.Min((uint)damage, g.bossHp);
                g.bossHp -= taken;
                s.actor.bossHurt += taken;
                if (g.bossHp == 0) g.bossLastHit = s.actor.id;
            }
        }

        /// <summary>
        /// cReqGBBossAward (10,59): a card's index. sGBBossAward (10,52): the item and count it gives, which go to the bag,
        /// and 0; 2 when the role may not turn one (no boss fell, it did not hurt it, or it turned one), 1 when the
        /// cards' awards are all taken.
        /// </summary>
        [Msg(10, 59)]
        private void OnGuildBossFlip(Session s, Reader r)
        {
            int index = r.U8();
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            int err = GuildBossAwardState(g, s.actor) != 0 || g.bossFlips.Exists(f => f.Item1 == index) ? 2
                : g.bossFlips.Count >= GuildBossPrizes.Length ? 1 : 0;
            if (err != 0)
            {
                Send(s, 10, 52, new Writer().U32(0).U32(0).U8(err));
                return;
            }
            int[] prize = GuildBossPrizes[g.bossFlips.Count];
            g.bossFlips.Add(Tuple.Create(index, prize[0], prize[1], s.actor.name));
            GiveItem(s, prize[0], prize[1]);
            Send(s, 10, 52, new Writer().U32((uint)prize[0]).U32((uint)prize[1]).U8(0));
        }

        /// <summary>Whether a role may turn a card: 0 it may (it hurt the fallen boss), 1 it turned one, 2 it may not.</summary>
        private static uint GuildBossAwardState(Guild g, Actor a)
        {
            if (g.bossFlips.Exists(f => f.Item4 == a.name)) return 1;
            return g.bossHp == 0 && a.bossHurt > 0 ? 0u : 2u;
        }

        /// <summary>The guild's members by their hurt to its boss (those who struck it), for the hurt ranking (kind 100).</summary>
        private List<Actor> GuildBossHurtRanking(Actor a)
        {
            Guild g = GuildOf(a);
            List<Actor> roles = new List<Actor>();
            if (g == null) return roles;
            foreach (Actor m in AllActors()) if (g.members.Contains(m.id) && m.bossHurt > 0) roles.Add(m);
            roles.Sort((x, y) => y.bossHurt.CompareTo(x.bossHurt));
            return roles;
        }

        /// <summary>
        /// The month's sign-in of a role today (its month's days signed, then the day it may sign now and the day it may
        /// make up for yuanbao: after today's sign, while it signed fewer days than today's date).
        /// </summary>
        private static int[] SignState(Actor a)
        {
            DateTime now = DateTime.UtcNow;
            if (a.signMonth != now.Month)
            {
                a.signMonth = now.Month;
                a.signedDays = a.signMakeUps = 0;
            }
            bool today = a.signedOn == now.Date;
            int next = a.signedDays < now.Day ? a.signedDays + 1 : 0;
            return new[] { a.signMonth, a.signedDays, today ? 0 : next, today ? next : 0, now.Day - a.signedDays };
        }

        /// <summary>cReqSignInfo (129,10); sSignInfo (129,4): month, days signed, the day it may sign, the day it may make up, the days missed, make-ups bought, no week sign.</summary>
        [Msg(129, 10)]
        private void OnSignInfo(Session s, Reader r)
        {
            int[] st = SignState(s.actor);
            Send(s, 129, 4, new Writer().U8(st[0]).U8(st[1]).U8(st[2]).U8(st[3]).U8(st[4]).U8(s.actor.signMakeUps).U8(0).U8(0));
        }

        /// <summary>
        /// cSign (129,11): sign type (0 the month's), make-up flag. The month's next day is signed once a day; a make-up
        /// signs one more after it for (make-ups + 1) x 10 yuanbao, at most 50 (GlobalConfigure monthbuqianyuanbao1,
        /// monthbuqianlimit). The day's item (Resources/Config/SignMonth.txt), twice for a role of the day's VIP level,
        /// goes to the bag. sSignResult (129,5): result (0 signed, 1 refused), type, flag, the items; then the sign-in again.
        /// </summary>
        [Msg(129, 11)]
        private void OnSign(Session s, Reader r)
        {
            int type = r.U8(), makeUp = r.U8();
            int[] st = SignState(s.actor);
            int day = makeUp == 0 ? st[2] : st[3], cost = Math.Min((s.actor.signMakeUps + 1) * 10, 50);
            if (type != 0 || day == 0 || (makeUp != 0 && s.actor.yuanbao < cost))
            {
                Send(s, 129, 5, new Writer().U8(1).U8(type).U8(makeUp).U8(0));
                return;
            }
            if (makeUp != 0)
            {
                s.actor.signMakeUps++;
                s.actor.yuanbao -= cost;
                SendProps(s, PropYuanbao, s.actor.yuanbao);
            }
            s.actor.signedDays = day;
            s.actor.signedOn = DateTime.UtcNow.Date;
            int item = day % 7 == 0 ? 1401 : day % 3 == 0 ? 302 : 301, count = (day % 7 == 0 || day % 3 != 0 ? 1 : 2) * (day % 5 == 0 && s.actor.viplevel >= 1 ? 2 : 1);
            GiveItem(s, item, count);
            Send(s, 129, 5, new Writer().U8(0).U8(type).U8(makeUp).U8(1).I32(item).I32(count));
            OnSignInfo(s, r);
        }

        private const int BoxActivityType = 1, GodCardBoxRank = 24;

        /// <summary>The god card boxes' yuanbao for 1, 10 and 50; what a box opened gives (item, count, weight).</summary>
        private static readonly int[] BoxCosts = { 5, 45, 200 };
        private static readonly int[][] BoxDraws = { new[] { 301, 1, 60 }, new[] { 302, 2, 30 }, new[] { 1401, 1, 10 } };

        /// <summary>The point boxes: id, the points they need, item, count (the fifth holds the card's soul).</summary>
        private static readonly int[][] BoxPrizes =
        {
            new[] { 1, 1, 301, 2 }, new[] { 2, 5, 302, 3 }, new[] { 3, 10, 1401, 1 }, new[] { 4, 20, 191, 1 }, new[] { 5, 50, 801, 5 },
        };

        /// <summary>The ranking's awards: from place, to place, item, count.</summary>
        private static readonly int[][] BoxRankPrizes = { new[] { 1, 1, 801, 10 }, new[] { 2, 10, 801, 3 } };

        /// <summary>
        /// sGodCardBoxCfg (48,49), the god card boxes' data of a scheduled activity: the yuanbao of 1, 10, 50 boxes, the box
        /// item (none: a box opens as it is bought), the point boxes (index, id, activity, points, items), the ranking's awards
        /// (index, id, activity, from, to, items).
        /// </summary>
        private void SendGodCardBoxData(Session s, ScheduledActivity a)
        {
            Writer w = new Writer().U32((uint)BoxCosts[0]).U32((uint)BoxCosts[1]).U32((uint)BoxCosts[2]).U32(0).U16(BoxPrizes.Length).U16(BoxRankPrizes.Length);
            foreach (int[] b in BoxPrizes) w.U32((uint)b[0]).U32((uint)b[0]).U32((uint)a.id).U32((uint)b[1]).U8(1).I32(b[2]).I32(b[3]);
            for (int i = 0; i < BoxRankPrizes.Length; i++)
            {
                int[] p = BoxRankPrizes[i];
                w.U32((uint)i + 1).U32((uint)i + 1).U32((uint)a.id).U32((uint)p[0]).U32((uint)p[1]).U8(1).I32(p[2]).I32(p[3]);
            }
            Send(s, 48, 49, w);
        }

        /// <summary>The roles by their points in the running god card boxes (those who opened one), for its ranking (kind 24).</summary>
        private List<Actor> GodCardBoxRanking()
        {
            ScheduledActivity a = RunningActivity(BoxActivityType);
            List<Actor> roles = new List<Actor>();
            foreach (Actor m in AllActors()) if (a != null && m.boxActivity == a.id && m.boxScore > 0) roles.Add(m);
            roles.Sort((x, y) => y.boxScore.CompareTo(x.boxScore));
            return roles;
        }

        /// <summary>The role's god card boxes' points, of the running activity (a new one starts from none).</summary>
        private static void BoxOf(Actor actor, ScheduledActivity a)
        {
            if (a == null || actor.boxActivity == a.id) return;
            actor.boxActivity = a.id;
            actor.boxScore = actor.boxTaken = 0;
        }

        /// <summary>cGetGodCardBoxInfo (48,22); sGodCardBoxInfo (48,22): the role's points, the point boxes taken, its place in the ranking (0 none).</summary>
        [Msg(48, 22)]
        private void OnGodCardBoxInfo(Session s, Reader r)
        {
            BoxOf(s.actor, RunningActivity(BoxActivityType));
            int place = GodCardBoxRanking().IndexOf(s.actor) + 1;
            Send(s, 48, 22, new Writer().U32((uint)s.actor.boxScore).U32((uint)s.actor.boxTaken).U32((uint)place));
        }

        /// <summary>
        /// cGodCardBoxOpen (48,23): 1, 10 or 50 boxes. While the boxes run and the role has their yuanbao, it pays them, each
        /// box gives a point and an item drawn from the boxes' items to the bag; sRetGodCardBoxOpen (48,23): 0, else 1.
        /// </summary>
        [Msg(48, 23)]
        private void OnGodCardBoxOpen(Session s, Reader r)
        {
            int num = r.U8(), cost = num == 1 ? BoxCosts[0] : num == 10 ? BoxCosts[1] : num == 50 ? BoxCosts[2] : -1;
            ScheduledActivity a = RunningActivity(BoxActivityType);
            if (a == null || cost < 0 || s.actor.yuanbao < cost)
            {
                Send(s, 48, 23, new Writer().U8(1));
                return;
            }
            BoxOf(s.actor, a);
            s.actor.yuanbao -= cost;
            s.actor.boxScore += num;
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            for (int i = 0; i < num; i++)
            {
                int pick = mRandom.Next(100);
                int[] d = pick < BoxDraws[0][2] ? BoxDraws[0] : pick < BoxDraws[0][2] + BoxDraws[1][2] ? BoxDraws[1] : BoxDraws[2];
                GiveItem(s, d[0], d[1]);
            }
            Send(s, 48, 23, new Writer().U8(0));
        }

        /// <summary>
        /// cGetGodCardPrize (48,24): a point box's id. When the role has its points and has not taken it, its item goes to
        /// the bag: sRetGodCardPrize (48,24) 0, the id, the items; else 1, the id, none.
        /// </summary>
        [Msg(48, 24)]
        private void OnGodCardPrize(Session s, Reader r)
        {
            int id = r.U8(), bit = 1 << (id - 1);
            BoxOf(s.actor, RunningActivity(BoxActivityType));
            int[] b = Array.Find(BoxPrizes, x => x[0] == id);
            if (b == null || s.actor.boxScore < b[1] || (s.actor.boxTaken & bit) != 0)
            {
                Send(s, 48, 24, new Writer().U8(1).U8(id).U8(0));
                return;
            }
            s.actor.boxTaken |= bit;
            GiveItem(s, b[2], b[3]);
            Send(s, 48, 24, new Writer().U8(0).U8(id).U8(1).I32(b[2]).I32(b[3]));
        }
    }
}
