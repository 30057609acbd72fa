// Stand-in for the game server: the guild boss (its state while activity 19 runs, the buffs its members buy, the
// challenges, the hits its members report, the boss's fall, the flip cards of its awards and the hurt ranking),
// answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The boss's blood left; the buffs bought for it: VIP level, how many.</summary>
        public uint bossHp = Server.GuildBossHp;
        public Dictionary<int, int> bossBuffs = new Dictionary<int, int>();
        /// <summary>The member who struck the boss's last blow; the flip cards turned: index, item, count, who turned it.</summary>
        public int bossLastHit;
        public List<Tuple<int, int, int, string>> bossFlips = new List<Tuple<int, int, int, string>>();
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
    }
}
