// Stand-in for the game server: the guild boss (its state while activity 19 runs, the buffs its members buy, the
// challenges and the flip-card awards), answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The boss's blood left; the buffs bought for it: VIP level, how many.</summary>
        public uint bossHp = Server.GuildBossHp;
        public Dictionary<int, int> bossBuffs = new Dictionary<int, int>();
    }

    public partial class Actor
    {
        /// <summary>This role's hurt to its guild's boss, the day it bought its buff, the end of its wait after a challenge.</summary>
        public uint bossHurt;
        public DateTime bossBuffOn;
        public DateTime bossCdEnd;
    }

    public partial class Server
    {
        /// <summary>
        /// The guild boss of guild level 1 (the client's GuildLevel row: blood 50 * 10000, map 7001) and activity 19,
        /// its open times; a buff costs 20 yuanbao, clearing the wait 10 (Guild row 1), a challenge makes the role wait 60 s.
        /// </summary>
        internal const uint GuildBossHp = 500000;
        private const int GuildBossActivity = 19, GuildBossMap = 7001, GuildBossBuffPrice = 20, GuildBossClearCd = 10, GuildBossCd = 60;

        /// <summary>
        /// cGetGuildBossInfo (10,23); sGuildBossInfo (10,29): state (0 waiting while activity 19 is closed, 1 open,
        /// 2 fallen), blood, the seconds this role still waits, boss, its hurt, last hit, whether it bought its buff,
        /// the buffs bought (VIP level, count).
        /// </summary>
        [Msg(10, 23)]
        private void OnGuildBossInfo(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            int cd = Math.Max(0, (int)Math.Ceiling((s.actor.bossCdEnd - DateTime.UtcNow).TotalSeconds));
            Writer w = new Writer().U8(GuildBossState(g)).U32(g.bossHp).U32((uint)cd).U32(1).U32(s.actor.bossHurt).U32((uint)g.bossLastHit)
                .U32(s.actor.bossBuffOn == DateTime.Today ? 1u : 0u).U8(g.bossBuffs.Count);
            foreach (KeyValuePair<int, int> b in g.bossBuffs) w.U8(b.Key).U8(b.Value);
            Send(s, 10, 29, w);
        }

        private int GuildBossState(Guild g)
        {
            return g.bossHp == 0 ? 2 : ClosedActivities.Contains(GuildBossActivity) ? 0 : 1;
        }

        /// <summary>
        /// cGuildBossGuwu (10,58): a member buys the day's buff for its guild's boss while it is open; sGBGuwu (10,51):
        /// 0 bought, 1 refused (the yuanbao fall short, the boss is not open, or the role bought it today).
        /// </summary>
        [Msg(10, 58)]
        private void OnGuildBossBuff(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            bool ok = g != null && GuildBossState(g) == 1 && s.actor.bossBuffOn != DateTime.Today && s.actor.yuanbao >= GuildBossBuffPrice;
            if (ok)
            {
                s.actor.yuanbao -= GuildBossBuffPrice;
                s.actor.bossBuffOn = DateTime.Today;
                int n;
                g.bossBuffs.TryGetValue(s.actor.viplevel, out n);
                g.bossBuffs[s.actor.viplevel] = n + 1;
                SendProps(s, PropYuanbao, s.actor.yuanbao);
            }
            Send(s, 10, 51, new Writer().U8(ok ? 0 : 1));
        }

        /// <summary>
        /// cReqEnterBossFB (10,22): 1 a challenge: while the boss is open and the role waits no more, it enters the boss's
        /// map (sEnterScene 0,13) and waits again; 2 ends the wait for yuanbao. Else (and after 2) the boss's state.
        /// </summary>
        [Msg(10, 22)]
        private void OnGuildBossEnter(Session s, Reader r)
        {
            int type = r.U8();
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            bool waits = s.actor.bossCdEnd > DateTime.UtcNow;
            if (type == 1 && GuildBossState(g) == 1 && !waits)
            {
                s.actor.bossCdEnd = DateTime.UtcNow.AddSeconds(GuildBossCd);
                EnterFightMap(s, GuildBossMap);
                return;
            }
            if (type == 2 && waits && s.actor.yuanbao >= GuildBossClearCd)
            {
                s.actor.yuanbao -= GuildBossClearCd;
                s.actor.bossCdEnd = DateTime.UtcNow;
                SendProps(s, PropYuanbao, s.actor.yuanbao);
            }
            OnGuildBossInfo(s, r);
        }

        /// <summary>
        /// cGuildBossAwardInfo (10,60); sGBBossAwardInfo (10,53): whether this role may flip a card (0 it may: it hurt the
        /// fallen boss; 1 it flipped one; 2 it may not), the cards flipped (index, item, count, who).
        /// </summary>
        [Msg(10, 60)]
        private void OnGuildBossAwards(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            Writer w = new Writer().U32(GuildBossAwardState(g, s.actor)).U8(g.bossFlips.Count);
            foreach (Tuple<int, int, int, string> f in g.bossFlips) w.U8(f.Item1).U32((uint)f.Item2).U32((uint)f.Item3).Str(f.Item4);
            Send(s, 10, 53, w);
        }
    }
}
