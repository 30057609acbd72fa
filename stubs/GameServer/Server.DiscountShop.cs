// Stand-in for the game server: the discount shop (RandomMallUI): the goods drawn for the role and their buys, its free
// refreshes, which come back with time, and the refreshes bought for yuanbao.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Actor
    {
        /// <summary>The discount shop's goods drawn: item id, count, money (1 gold, 2 yuanbao), price, discount (percent), bought (1).</summary>
        public int[][] shopGoods;
        /// <summary>The free refreshes used and not yet back, and when the first of them began to come back.</summary>
        public int shopFreeUsed;
        public DateTime shopFreeFrom;
        public int shopRefreshBuys;
    }

    public partial class Server
    {
        private const int PropDiscountStores = 18;

        /// <summary>The free refreshes: at most three (the client's GlobalConfigure RSFTValueMax), one back each two hours.</summary>
        private const int ShopFreeMax = 3, ShopFreeSeconds = 7200;

        /// <summary>The refreshes a day bought for yuanbao by VIP level (the client's VIPEffect param1_12), the n-th's yuanbao at n-1 (its BuyTili ShopRefresh).</summary>
        private static readonly int[] ShopRefreshBuys = { 1, 2 }, ShopRefreshYuanbao = { 20, 50, 100 };

        /// <summary>The goods a draw deals in a new order, each at a discount of ShopDiscounts: item id, count, money, price.</summary>
        private static readonly int[][] ShopGoods = { new[] { 301, 5, 1, 100 }, new[] { 302, 10, 1, 200 }, new[] { 1301, 5, 1, 300 }, new[] { 1401, 1, 2, 200 } };
        private static readonly int[] ShopDiscounts = { 50, 80, 100 };

        private void DrawShopGoods(Actor a)
        {
            List<int[]> pool = new List<int[]>(ShopGoods);
            a.shopGoods = new int[pool.Count][];
            for (int i = 0; i < a.shopGoods.Length; i++)
            {
                int[] g = pool[mRandom.Next(pool.Count)];
                pool.Remove(g);
                a.shopGoods[i] = new[] { g[0], g[1], g[2], g[3], ShopDiscounts[mRandom.Next(ShopDiscounts.Length)], 0 };
            }
        }

        /// <summary>Gives back the free refreshes whose time has come.</summary>
        private static void RecoverShopFree(Actor a)
        {
            while (a.shopFreeUsed > 0 && DateTime.Now >= a.shopFreeFrom.AddSeconds(ShopFreeSeconds))
            {
                a.shopFreeUsed--;
                a.shopFreeFrom = a.shopFreeFrom.AddSeconds(ShopFreeSeconds);
            }
        }

        /// <summary>The role's free refreshes left (its discountstores property).</summary>
        [AfterLogin]
        private void SendShopFree(Session s)
        {
            RecoverShopFree(s.actor);
            SendProps(s, PropDiscountStores, ShopFreeMax - s.actor.shopFreeUsed);
        }

        /// <summary>
        /// creqGetRandShopInfo (12,12) type: 0 the goods, 1 a free refresh, 2 a refresh for yuanbao (up to the VIP level's
        /// buys); sGetRandShopInfo (12,13) the goods: index, item id, count, money, price, discount, bought. A refresh not
        /// allowed (no free one left, no buy left or short of yuanbao) answers the goods as they were.
        /// </summary>
        [Msg(12, 12)]
        private void OnRandShopInfo(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int type = r.U8();
            RecoverShopFree(a);
            int yuanbao = ShopRefreshYuanbao[Math.Min(a.shopRefreshBuys, ShopRefreshYuanbao.Length - 1)];
            if (type == 1 && a.shopFreeUsed < ShopFreeMax)
            {
                if (a.shopFreeUsed++ == 0) a.shopFreeFrom = DateTime.Now;
                a.shopGoods = null;
                SendProps(s, PropDiscountStores, ShopFreeMax - a.shopFreeUsed);
            }
            else if (type == 2 && a.shopRefreshBuys < ShopRefreshBuys[Math.Min(a.viplevel, ShopRefreshBuys.Length - 1)] && a.yuanbao >= yuanbao)
            {
                a.yuanbao -= yuanbao;
                a.shopRefreshBuys++;
                a.shopGoods = null;
                SendProps(s, PropYuanbao, a.yuanbao);
                Send(s, 129, 62, new Writer().U8(a.shopRefreshBuys));
            }
            if (a.shopGoods == null) DrawShopGoods(a);
            Writer w = new Writer().U8(a.shopGoods.Length);
            for (int i = 0; i < a.shopGoods.Length; i++)
            {
                int[] g = a.shopGoods[i];
                w.U32((uint)i).U32((uint)g[0]).U32((uint)g[1]).U32((uint)g[2]).U32((uint)g[3]).U32((uint)g[4]).U8(g[5]);
            }
            Send(s, 12, 13, w);
        }

        /// <summary>
        /// creqBuyRandShopItem (12,13) index: the good for its discounted price in its money, once a draw;
        /// sBuyRandShopItem (12,14) the index. No answer for a good bought already or money short.
        /// </summary>
        [Msg(12, 13)]
        private void OnBuyRandShopItem(Session s, Reader r)
        {
            int n = r.U8();
            Actor a = s.actor;
            int[] g = a != null && a.shopGoods != null && n < a.shopGoods.Length ? a.shopGoods[n] : null;
            int cost = g != null ? g[3] * g[4] / 100 : 0;
            if (g == null || g[5] == 1 || (g[2] == 1 ? a.money : a.yuanbao) < cost) return;
            if (g[2] == 1) a.money -= cost;
            else a.yuanbao -= cost;
            SendProps(s, g[2] == 1 ? PropMoney : PropYuanbao, g[2] == 1 ? a.money : a.yuanbao);
            g[5] = 1;
            GiveItem(s, g[0], g[1]);
            Send(s, 12, 14, new Writer().U8(n));
        }

        /// <summary>cReqBuyDiscountStoresTimes (129,65): sBuyTiliTimes (129,62), the refreshes bought.</summary>
        [Msg(129, 65)]
        private void OnShopRefreshBuys(Session s, Reader r)
        {
            if (s.actor != null) Send(s, 129, 62, new Writer().U8(s.actor.shopRefreshBuys));
        }

        /// <summary>cReqDiscountStoresRecoveryTime (0,20): (0,51) the seconds to the next free refresh back and to all back.</summary>
        [Msg(0, 20)]
        private void OnShopFreeTime(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            RecoverShopFree(a);
            int next = a.shopFreeUsed > 0 ? (int)(a.shopFreeFrom.AddSeconds(ShopFreeSeconds) - DateTime.Now).TotalSeconds : 0;
            Send(s, 0, 51, new Writer().I32(next).I32(a.shopFreeUsed > 0 ? next + (a.shopFreeUsed - 1) * ShopFreeSeconds : 0));
        }
    }
}
