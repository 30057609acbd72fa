// Stand-in for the game server: the activities part (the server's time and opening day, the schedule of its
// limited-time activities, the level gifts, the seven days' welfare; the god card boxes (AcitiveBox), the fortune cat
// (AcitiveZcjb) and the lucky wheel (type_Wheel) of the schedule, the month's sign-in), answered from the server's own
// schedule and the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One limited-time activity of the server's schedule: its id, type (the client's EnActivityType) and window.</summary>
    public class ScheduledActivity
    {
        public int id;
        public int type;
        public DateTime start;
        public DateTime end;
    }

    public partial class Actor
    {
        /// <summary>The levels whose level gift this role has taken.</summary>
        public List<int> levelGifts = new List<int>();
        /// <summary>The seven days' welfare: the day it began for this role (its first entry) and the daily gifts taken (bit day-1).</summary>
        public DateTime welfareStart;
        public int welfareGifts;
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
        /// <summary>When this server opened: its first day is the day it started.</summary>
        private readonly DateTime mOpened = DateTime.UtcNow;
        private List<ScheduledActivity> mSchedule;

        /// <summary>Level gifts (Resources/Config/Levelprize.txt): the level, then the item and its count.</summary>
        private static readonly int[,] LevelGifts = { { 1, 301, 2 }, { 10, 1401, 1 } };

        private static uint Unix(DateTime t)
        {
            return (uint)new DateTimeOffset(t).ToUnixTimeSeconds();
        }

        /// <summary>
        /// The schedule: the login activity (13), the god card boxes (1), the recruiting stage (2), the fortune cat (3), the lucky wheel (15) and the
        /// recharge back (10) run the server's first week;
        /// the single recharge activity (11) ran the week before it opened and is over.
        /// </summary>
        private List<ScheduledActivity> Schedule()
        {
            if (mSchedule == null)
            {
                mSchedule = new List<ScheduledActivity>
                {
                    new ScheduledActivity { id = 1, type = 13, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 2, type = 11, start = mOpened.AddDays(-8), end = mOpened.AddDays(-1) },
                    new ScheduledActivity { id = 3, type = 3, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 4, type = 15, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 5, type = 1, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 6, type = 2, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 7, type = 10, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                };
            }
            return mSchedule;
        }

        /// <summary>sSendServerTime (26,9): the time now and the server's opening time.</summary>
        [AfterLogin]
        private void SendServerTime(Session s)
        {
            Send(s, 26, 9, new Writer().U32(Unix(DateTime.UtcNow)).U32(Unix(mOpened)));
            if (s.actor.welfareStart == default(DateTime)) s.actor.welfareStart = DateTime.Today;
        }

        /// <summary>The day of the seven days' welfare that this role is on, from 0.</summary>
        private static int WelfareToday(Actor a)
        {
            return (DateTime.Today - a.welfareStart).Days;
        }

        /// <summary>cReqSevenDayInfo (142,58); sSevenDayResult (142,61): the gifts taken (daily, recharge) and the bargains bought, today, no day's recharge.</summary>
        [Msg(142, 58)]
        private void OnWelfareInfo(Session s, Reader r)
        {
            Send(s, 142, 61, new Writer().U8(s.actor.welfareGifts).U8(0).U8(s.actor.welfareBuys).I32(WelfareToday(s.actor)).U8(0));
        }

        /// <summary>
        /// cReqTakeSevenDayAward (142,59): a day from 1. sTakeSevenDayAwardResult (142,62): the day, the result
        /// (0 taken, 1 refused: a day not reached or taken); the day's gift (Resources/Config/SevenDay.txt:
        /// as many 体力丹 as the day, and a 红宝石) goes to the bag.
        /// </summary>
        [Msg(142, 59)]
        private void OnTakeWelfare(Session s, Reader r)
        {
            int day = r.U8();
            int bit = 1 << (day - 1);
            if (day < 1 || day > 7 || day - 1 > WelfareToday(s.actor) || (s.actor.welfareGifts & bit) != 0)
            {
                Send(s, 142, 62, new Writer().U8(day).U8(1));
                return;
            }
            s.actor.welfareGifts |= bit;
            GiveItem(s, 301, day);
            GiveItem(s, 1401, 1);
            Send(s, 142, 62, new Writer().U8(day).U8(0));
        }

        /// <summary>cReqActivityOnOffCfg (48,48); sRetActivityOnOffCfg: count, then id, start, end, show time, type.</summary>
        [Msg(48, 48)]
        private void OnActivitySchedule(Session s, Reader r)
        {
            Writer w = new Writer().U16(Schedule().Count);
            foreach (ScheduledActivity a in Schedule())
            {
                w.U32((uint)a.id).U32(Unix(a.start)).U32(Unix(a.end)).U32(Unix(a.end)).U16(a.type);
            }
            Send(s, 48, 48, w);
        }

        /// <summary>cReqLevelPrizeMsg (48,1); sLevelPrizeList: the levels whose gift the role took.</summary>
        [Msg(48, 1)]
        private void OnLevelGiftList(Session s, Reader r)
        {
            Writer w = new Writer().U8(s.actor.levelGifts.Count);
            foreach (int level in s.actor.levelGifts) w.U16(level);
            Send(s, 48, 1, w);
        }

        /// <summary>
        /// cReqGetLevelPrizeMsg (48,2): a level. sRetLevelPrizeMsg: result (0 taken, 1 refused: no such
        /// gift, the role is below its level, or took it), the level, its items; the items go to the bag.
        /// </summary>
        [Msg(48, 2)]
        private void OnTakeLevelGift(Session s, Reader r)
        {
            int level = r.U16();
            int row = -1;
            for (int i = 0; i < LevelGifts.GetLength(0); i++)
            {
                if (LevelGifts[i, 0] == level) row = i;
            }
            if (row < 0 || s.actor.level < level || s.actor.levelGifts.Contains(level))
            {
                Send(s, 48, 2, new Writer().U8(1).U16(level).U16(0));
                return;
            }
            s.actor.levelGifts.Add(level);
            GiveItem(s, LevelGifts[row, 1], LevelGifts[row, 2]);
            Send(s, 48, 2, new Writer().U8(0).U16(level).U16(1).I32(LevelGifts[row, 1]).U16(LevelGifts[row, 2]));
        }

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
        /// box gives a point and an item drawn from the boxes' items to the bag, as the box item (none) used: sUseItemResult
        /// (8,10) the items; sRetGodCardBoxOpen (48,23): 0, else 1.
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
            Writer got = new Writer().I32(0).U8(0).U8(num);
            for (int i = 0; i < num; i++)
            {
                int pick = mRandom.Next(100);
                int[] d = pick < BoxDraws[0][2] ? BoxDraws[0] : pick < BoxDraws[0][2] + BoxDraws[1][2] ? BoxDraws[1] : BoxDraws[2];
                GiveItem(s, d[0], d[1]);
                got.I32(d[0]).I32(d[1]);
            }
            Send(s, 8, 10, got);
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
