// Stand-in for the game server: the seven days' welfare's other pages (the day's achievements and the day's bargain)
// and the achievements they show, answered from the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The achievements whose award this role took, and the days whose bargain it bought (bit day-1).</summary>
        public List<int> achievesTaken = new List<int>();
        public int welfareBuys;
        /// <summary>The main task the role is on (Resources/Config/MainTask.txt); 0 when all are done.</summary>
        public int mainTask = 1;
    }

    public partial class Server
    {
        /// <summary>Statistics the achievements count (their eventid): 1 the role's level; 3 (a stage passed) is the stage's id.</summary>
        private const int EventLevel = 1, EventStagePassed = 3;

        /// <summary>
        /// Achievements (Resources/Config/Achieve.txt): id, event, target, then the award: gold, yuanbao, item, count.
        /// </summary>
        private static readonly int[][] Achievements =
        {
            new[] { 101, EventStagePassed, 101, 100, 0, 0, 0 },
            new[] { 201, EventLevel, 1, 0, 10, 301, 1 },
            new[] { 202, EventLevel, 10, 0, 20, 0, 0 },
            new[] { 301, EventLevel, 5, 500, 0, 0, 0 },
        };

        /// <summary>Main tasks (Resources/Config/MainTask.txt): id, event, target, then the award: gold, yuanbao, item, count, next.</summary>
        private static readonly int[][] MainTasks =
        {
            new[] { 1, EventStagePassed, 101, 100, 0, 301, 1, 2 },
            new[] { 2, EventStagePassed, 102, 200, 0, 0, 0, 3 },
            new[] { 3, EventLevel, 10, 0, 20, 0, 0, 0 },
        };

        /// <summary>The day's bargain (Resources/Config/SevenDay.txt): day, price in yuanbao, VIP level needed, item, count.</summary>
        private static readonly int[][] Bargains = { new[] { 1, 50, 0, 1401, 2 }, new[] { 2, 100, 0, 1401, 4 } };

        private static bool AchieveDone(Actor a, int[] row)
        {
            return row[1] == EventStagePassed ? a.passedStages.ContainsKey(row[2]) : row[1] == EventLevel && a.level >= row[2];
        }

        /// <summary>cGetAchieveData (28,1); sGetAchieveData (28,1): the main task, the awards taken, the statistics (the level).</summary>
        [Msg(28, 1)]
        private void OnAchieveData(Session s, Reader r)
        {
            Writer w = new Writer().U16(s.actor.mainTask).U8(s.actor.achievesTaken.Count);
            foreach (int id in s.actor.achievesTaken) w.U16(id).U8(1);
            Send(s, 28, 1, w.U8(1).U8(EventLevel).U32((uint)s.actor.level));
        }

        /// <summary>
        /// cGetAchieveAward (28,2): kind (1 an achievement, 2 the main task), id. sGetAchieveAward (28,2): kind, result (0
        /// taken, 1 refused: no such task, not done, taken, or not the role's main task), id; the award goes to the role.
        /// </summary>
        [Msg(28, 2)]
        private void OnAchieveAward(Session s, Reader r)
        {
            int kind = r.U8();
            int id = r.U16();
            int[] row = Array.Find(kind == 2 ? MainTasks : Achievements, x => x[0] == id);
            bool ok = row != null && AchieveDone(s.actor, row) && (kind == 1 ? !s.actor.achievesTaken.Contains(id) : kind == 2 && s.actor.mainTask == id);
            if (ok)
            {
                if (kind == 1) s.actor.achievesTaken.Add(id); else s.actor.mainTask = row[7];
                s.actor.money += row[3];
                s.actor.yuanbao += row[4];
                SendMoney(s);
                if (row[5] != 0) GiveItem(s, row[5], row[6]);
            }
            Send(s, 28, 2, new Writer().U8(kind).U8(ok ? 0 : 1).U16(id));
        }

        /// <summary>
        /// cReqTakeSevenDayBuy (142,61): a day from 1. sTakeSevenDayBuyResult (142,64): the day, 0 bought, 1 refused (a day
        /// not reached or bought, too low a VIP level, too little yuanbao); the price is paid and the items go to the bag.
        /// </summary>
        [Msg(142, 61)]
        private void OnWelfareBuy(Session s, Reader r)
        {
            int day = r.U8();
            int[] row = Array.Find(Bargains, x => x[0] == day);
            bool ok = row != null && day - 1 <= WelfareToday(s.actor) && (s.actor.welfareBuys & 1 << (day - 1)) == 0
                && s.actor.viplevel >= row[2] && s.actor.yuanbao >= row[1];
            if (ok)
            {
                s.actor.welfareBuys |= 1 << (day - 1);
                s.actor.yuanbao -= row[1];
                SendProps(s, PropYuanbao, s.actor.yuanbao);
                GiveItem(s, row[3], row[4]);
            }
            Send(s, 142, 64, new Writer().U8(day).U8(ok ? 0 : 1));
        }
    }
}
