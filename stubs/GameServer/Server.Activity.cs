// Stand-in for the game server: the activities part (the server's time and opening day, the schedule of its
// limited-time activities, the level gifts), answered from the server's own schedule and the roles' state kept here.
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
        /// The schedule: the login activity (13) runs the server's first week; the single recharge
        /// activity (11) ran the week before it opened and is over.
        /// </summary>
        private List<ScheduledActivity> Schedule()
        {
            if (mSchedule == null)
            {
                mSchedule = new List<ScheduledActivity>
                {
                    new ScheduledActivity { id = 1, type = 13, start = mOpened.AddMinutes(-1), end = mOpened.AddDays(7) },
                    new ScheduledActivity { id = 2, type = 11, start = mOpened.AddDays(-8), end = mOpened.AddDays(-1) },
                };
            }
            return mSchedule;
        }

        /// <summary>sSendServerTime (26,9): the time now and the server's opening time.</summary>
        [AfterLogin]
        private void SendServerTime(Session s)
        {
            Send(s, 26, 9, new Writer().U32(Unix(DateTime.UtcNow)).U32(Unix(mOpened)));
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
