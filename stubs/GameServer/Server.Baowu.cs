// Stand-in for the game server: the treasure activity (four days from the opening day, BaowuOperatingActivityPanel).
using System;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The treasure activity's four days: points, whether the day's treasure is taken, points bought.</summary>
        public int[] baowuPoint = new int[4];
        public bool[] baowuGot = new bool[4];
        public int[] baowuBuys = new int[4];
        /// <summary>Each day's three tasks: whether their points are taken.</summary>
        public bool[,] baowuTaskGot = new bool[4, 3];
    }

    public partial class Server
    {
        /// <summary>Each day's row of Resources/Config/baohutaozhuanghd.txt: its treasure (item, count), the points it needs, a buy's points and prices.</summary>
        private const int BaowuItem = 301, BaowuNeed = 100, BaowuBuyPoint = 30;
        private static readonly int[] BaowuPrices = { 30, 60, 90 };
        /// <summary>The day's three tasks (taskdesc, tiaojian, itempoint): log in, chat once (the daily tasks' flags), pass a stage.</summary>
        private const int BaowuTaskNeed = 1, BaowuTaskPoint = 20;

        /// <summary>The activity's day today, from 1 on the opening day; 5 once its four days are over.</summary>
        private int BaowuToday()
        {
            return Math.Min(5, (DateTime.UtcNow - mOpened).Days + 1);
        }

        /// <summary>A task's progress on the role's state: its daily tasks' done flags, then its passed stages.</summary>
        private static int BaowuTaskProgress(Actor a, int task)
        {
            return task < 2 ? a.taskDone[task] : a.passedStages.Count;
        }

        /// <summary>The activity's days open so far: the first on the server's opening day (GlobalConfigure's BaoWuHDOpenDay 1).</summary>
        private bool BaowuDayOpen(int day)
        {
            return day >= 1 && day <= 4 && day - 1 <= (DateTime.UtcNow - mOpened).Days;
        }

        /// <summary>cReqGetBaoWuHDInfo (26,14); sGetBaoWuHDInfo (26,26): four days: points, taken, buys, three tasks' progress and flags.</summary>
        [Msg(26, 14)]
        private void OnBaowuInfo(Session s, Reader r)
        {
            Writer w = new Writer().U8(4);
            for (int i = 0; i < 4; i++)
            {
                w.U16(s.actor.baowuPoint[i]).U8(s.actor.baowuGot[i] ? 1 : 0).U8(s.actor.baowuBuys[i]);
                w.U8(3);
                for (int t = 0; t < 3; t++) w.U32((uint)(i + 1 == BaowuToday() ? BaowuTaskProgress(s.actor, t) : 0));
                w.U8(3);
                for (int t = 0; t < 3; t++) w.U8(s.actor.baowuTaskGot[i, t] ? 1 : 0);
            }
            Send(s, 26, 26, w);
        }

        /// <summary>cReqGetBaoWuHD (26,15): a day from 1; sGetBaoWuHD (26,27): the day, the treasure given; only once its points are full.</summary>
        [Msg(26, 15)]
        private void OnBaowuTake(Session s, Reader r)
        {
            int day = r.U8();
            if (!BaowuDayOpen(day) || s.actor.baowuGot[day - 1] || s.actor.baowuPoint[day - 1] < BaowuNeed) return;
            s.actor.baowuGot[day - 1] = true;
            GiveItem(s, BaowuItem, 1);
            Send(s, 26, 27, new Writer().U8(day).U32(BaowuItem).U32(1));
        }

        /// <summary>cReqBaowuHDBuyPoint (26,17): a day from 1; sBaowuHDBuyPoint (26,29): the day, its points; the price in yuanbao is paid.</summary>
        [Msg(26, 17)]
        private void OnBaowuBuy(Session s, Reader r)
        {
            int day = r.U8();
            if (!BaowuDayOpen(day)) return;
            int i = day - 1, buys = s.actor.baowuBuys[i];
            if (buys >= BaowuPrices.Length || s.actor.yuanbao < BaowuPrices[buys] || s.actor.baowuPoint[i] >= BaowuNeed) return;
            s.actor.yuanbao -= BaowuPrices[buys];
            s.actor.baowuBuys[i]++;
            s.actor.baowuPoint[i] = Math.Min(BaowuNeed, s.actor.baowuPoint[i] + BaowuBuyPoint);
            SendProps(s, PropYuanbao, s.actor.yuanbao);
            Send(s, 26, 29, new Writer().U8(day).U16(s.actor.baowuPoint[i]));
        }

        /// <summary>cReqBaowuHDFinshTask (26,16): a task of today's day, from 1; sBaowuHDFinshTask (26,28): the task, the day; its points are added once it is done.</summary>
        [Msg(26, 16)]
        private void OnBaowuTask(Session s, Reader r)
        {
            int task = r.U8(), day = BaowuToday();
            if (!BaowuDayOpen(day) || task < 1 || task > 3 || s.actor.baowuTaskGot[day - 1, task - 1] || BaowuTaskProgress(s.actor, task - 1) < BaowuTaskNeed) return;
            s.actor.baowuTaskGot[day - 1, task - 1] = true;
            s.actor.baowuPoint[day - 1] += BaowuTaskPoint;
            Send(s, 26, 28, new Writer().U8(task).U8(day));
        }
    }
}
