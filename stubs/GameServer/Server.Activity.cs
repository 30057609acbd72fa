// Stand-in for the game server: the activities part (the server's time and opening day, the schedule of its
// limited-time activities, the level gifts, the seven days' welfare), answered from the server's own schedule and the roles' state kept here.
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
        /// The schedule: the login activity (13), the god card boxes (1), the recruiting stage (2), the fortune cat (3) and the lucky wheel (15) run the
        /// server's first week;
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
    }
}
