// Stand-in for the game server: the guild boss's fight (the hits its members report, the boss's fall, the flip cards of
// its awards), answered from the guilds' and roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The member who struck the boss's last blow; the flip cards turned: index, item, count, who turned it.</summary>
        public int bossLastHit;
        public List<Tuple<int, int, int, string>> bossFlips = new List<Tuple<int, int, int, string>>();
    }

    public partial class Server
    {
        /// <summary>The flip cards' awards of guild level 1 (the client's GuildLevel prize): item, count, one card each.</summary>
        private static readonly int[][] GuildBossPrizes = { new[] { 1401, 2 }, new[] { 301, 5 }, new[] { 301, 3 } };

        /// <summary>
        /// cDamageValidate (0,18): the hits the role's side struck (damage, skill, attacker, the one hit ...). In its guild
        /// boss's map while the boss stands, the damage comes off the boss's blood and counts as the role's hurt; the
        /// blow that takes the last blood fells it and is the role's last hit. Elsewhere the hits are only checked.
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
