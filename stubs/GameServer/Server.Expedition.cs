// Stand-in for the game server: the expedition: its progress, opponents, abilities and the challenge of its next stage,
// its prizes, resets, ability rerolls and the end of its fights, answered from the role's expedition state kept here.
using System;

namespace GameServer
{
    /// <summary>A role's expedition.</summary>
    public partial class Actor
    {
        public int yuanzhengResets;
        public int yuanzhengProgress;
        public int yuanzhengAwards;
        public int yuanzhengChallenge;
        public int yuanzhengBuffRefreshes;
    }

    public partial class Server
    {
        /// <summary>Each stage's prize: gold and expedition coin (the client's Yuanzheng table names the same).</summary>
        private static readonly int[][] YuanZhengPrizes = { new[] { 1000, 10 }, new[] { 2000, 20 }, new[] { 3000, 30 } };

        /// <summary>The two abilities offered: two of the pool in turn, moved on by each reroll.</summary>
        private static int[] YuanZhengBuffsOf(Actor a)
        {
            int n = a.yuanzhengBuffRefreshes;
            return new[] { YuanZhengBuffs[n % YuanZhengBuffs.Length], YuanZhengBuffs[(n + 1) % YuanZhengBuffs.Length] };
        }

        /// <summary>
        /// A stage's prize (142,40) awardid: sYuanZhengGetAward (142,45) result, gold, coin, item, count; given (0) for
        /// the stage after the last prize taken once that stage is passed, else refused (1) with nothing.
        /// </summary>
        [Msg(142, 40)]
        private void OnYuanZhengGetAward(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int id = r.U8();
            bool ok = id == a.yuanzhengAwards + 1 && id <= a.yuanzhengProgress && id <= YuanZhengPrizes.Length;
            int gold = ok ? YuanZhengPrizes[id - 1][0] : 0, coin = ok ? YuanZhengPrizes[id - 1][1] : 0;
            if (ok)
            {
                a.yuanzhengAwards = id;
                a.money += gold;
                a.xiyubi += coin;
                SendProps(s, PropMoney, a.money, PropXiyubi, a.xiyubi);
            }
            Send(s, 142, 45, new Writer().U8(ok ? 0 : 1).I32(gold).I32(coin).I32(0).I32(0));
        }

        /// <summary>
        /// The end of an allowed challenge's fight (142,41) iswin, then the two teams' health (not kept): sYuanZhengFinish
        /// (142,46); a win passes the stage.
        /// </summary>
        [Msg(142, 41)]
        private void OnYuanZhengFinish(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int win = r.U8();
            if (a.yuanzhengChallenge == 0) return;
            if (win == 1) a.yuanzhengProgress = a.yuanzhengChallenge;
            a.yuanzhengChallenge = 0;
            Send(s, 142, 46, new Writer().U8(win));
        }

        /// <summary>
        /// A reset (142,42): the state (142,43) from the first stage again, one reset a day and one more a VIP level
        /// (VIPEffect's param1_7), the second and later for 100 yuanbao a reset before it (BuyTili); refused, the state
        /// unchanged.
        /// </summary>
        [Msg(142, 42)]
        private void OnYuanZhengReset(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int cost = 100 * a.yuanzhengResets;
            if (a.yuanzhengResets < 1 + a.viplevel && a.yuanbao >= cost)
            {
                a.yuanzhengResets++;
                a.yuanzhengProgress = a.yuanzhengAwards = a.yuanzhengChallenge = 0;
                if (cost > 0)
                {
                    a.yuanbao -= cost;
                    SendProps(s, PropYuanbao, a.yuanbao);
                }
            }
            OnYuanZhengData(s, r);
        }

        /// <summary>
        /// A reroll of the abilities (142,43) for 10 yuanbao a reroll made, up to 150 (YuanzhengBuffRefresh):
        /// sYuanZhengBuffRefresh (142,47) the abilities and rerolls; without the yuanbao the same abilities.
        /// </summary>
        [Msg(142, 43)]
        private void OnYuanZhengBuffRefresh(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int cost = 10 * Math.Min(a.yuanzhengBuffRefreshes + 1, 15);
            if (a.yuanbao >= cost)
            {
                a.yuanbao -= cost;
                a.yuanzhengBuffRefreshes++;
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            int[] buffs = YuanZhengBuffsOf(a);
            Writer w = new Writer().U8(buffs.Length);
            foreach (int b in buffs) w.I32(b);
            Send(s, 142, 47, w.I32(a.yuanzhengBuffRefreshes));
        }

        /// <summary>The expedition's opponents, one a stage: the game's robots (actor ids 1..3, rows of its robot table).</summary>
        private static readonly int[] YuanZhengTargets = { 1, 2, 3 };

        /// <summary>The expedition's fight map (the client's MapDesc row of function system 2).</summary>
        private const int YuanZhengMap = 5001;

        /// <summary>The abilities that a challenge chooses one from (skillBuff ids); two are offered (Server.Expedition.cs).</summary>
        private static readonly int[] YuanZhengBuffs = { 801, 802, 803 };

        /// <summary>The expedition's state (142,38): sYuanZhengData (142,43); no health kept yet on either side.</summary>
        [Msg(142, 38)]
        private void OnYuanZhengData(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            Writer w = new Writer().U8(a.yuanzhengResets).U8(YuanZhengTargets.Length);
            foreach (int t in YuanZhengTargets) w.I32(t);
            int[] buffs = YuanZhengBuffsOf(a);
            w.U8(0).U8(0).U8(a.yuanzhengProgress).U8(a.yuanzhengAwards).U8(buffs.Length);
            foreach (int b in buffs) w.I32(b);
            Send(s, 142, 43, w.I32(a.yuanzhengBuffRefreshes));
        }

        /// <summary>
        /// A challenge (142,39): sYuanZhengChallenge (142,44), allowed (0) for the stage after the last one passed
        /// once its prize is taken, else refused (1); allowed, the role enters the expedition's map (sEnterScene 0,13).
        /// </summary>
        [Msg(142, 39)]
        private void OnYuanZhengChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            Actor a = s.actor;
            int id = r.U8();
            bool ok = id == a.yuanzhengProgress + 1 && a.yuanzhengAwards == a.yuanzhengProgress && id <= YuanZhengTargets.Length;
            a.yuanzhengChallenge = ok ? id : 0;
            Send(s, 142, 44, new Writer().U8(ok ? 0 : 1).U8(id));
            if (!ok) return;
            EnterFightMap(s, YuanZhengMap);
        }
    }
}
