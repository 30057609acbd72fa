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
    }

    public partial class Server
    {
        /// <summary>Each day's row of Resources/Config/baohutaozhuanghd.txt: its treasure (item, count), the points it needs, a buy's points and prices.</summary>
        private const int BaowuItem = 301, BaowuNeed = 100, BaowuBuyPoint = 30;
        private static readonly int[] BaowuPrices = { 30, 60, 90 };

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
                w.U8(3).U32(0).U32(0).U32(0).U8(3).U8(0).U8(0).U8(0);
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
    }
}
