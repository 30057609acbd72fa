// Stand-in for the game server: the guild's inner pages (members and their posts, applications, settings, leaving,
// disbanding, the daily offering, the guild's record and the guild skills), answered from the guilds' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>Vice leaders (post 1); the leader (post 2) is the one named leader, the others members (0).</summary>
        public List<int> vices = new List<int>();
        /// <summary>Roles waiting for an answer to their application.</summary>
        public List<int> applies = new List<int>();
        public uint boom;
        public uint joinlevel = 1;
        public uint joinpower;
        /// <summary>1: applications wait for an officer's answer; 2: a role that applies joins at once.</summary>
        public int needcheck = 1;
        public int kicksToday;
        /// <summary>The offerings made: who, and the contribution it gave.</summary>
        public List<KeyValuePair<string, uint>> offerings = new List<KeyValuePair<string, uint>>();
    }

    public partial class Actor
    {
        /// <summary>This role's contribution to its guild, today's part, and the day of its last offering.</summary>
        public uint guildGx;
        public uint guildTodayGx;
        public DateTime offeredOn;
        public int juntuanbi;
        /// <summary>The guild skills this role learned: skill, level.</summary>
        public Dictionary<int, int> guildSkills = new Dictionary<int, int>();
    }

    public partial class Server
    {
        private const int PropJuntuanbi = 12, PropGuildId = 16;
        private const int MaxVices = 3, KicksADay = 3, MaxMembers = 20;
        /// <summary>The offerings (Resources/Config/Guild.txt, row 1): cost (1 in money, else yuanbao), contribution, guild coins.</summary>
        private static readonly int[,] Offerings = { { 500, 10, 10 }, { 20, 50, 30 }, { 100, 200, 100 } };

        /// <summary>The guild skills (Resources/Config/juntuanskill.txt): skill, level, its cost in contribution, the guild level it needs.</summary>
        private static readonly int[][] GuildSkills = { new[] { 1, 1, 10, 1 }, new[] { 1, 2, 20, 1 }, new[] { 2, 1, 10, 2 }, new[] { 2, 2, 20, 2 } };

        private Guild GuildOf(Actor a)
        {
            return a != null ? mGuilds.Find(g => g.id == a.guildid) : null;
        }

        private static int PosOf(Guild g, Actor a)
        {
            return g.leader == a.name ? 2 : g.vices.Contains(a.id) ? 1 : 0;
        }

        private void SendToMembers(Guild g, int group, int type, Writer body)
        {
            foreach (int id in g.members) SendToOnline(FindActor(id, null), group, type, body);
        }

        private static Writer ApplyItem(Writer w, Actor a)
        {
            return w.I32(a.id).U8(a.level).U8(a.job).U8(a.sex).U32(0).Str(a.name);
        }

        /// <summary>
        /// A role in a guild enters: its guild id; an officer the applications waiting, sOtherApply (10,13) with kind 0:
        /// the whole list.
        /// </summary>
        [AfterLogin]
        private void SendApplies(Session s)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            SendProps(s, PropGuildId, g.id);
            if (PosOf(g, s.actor) == 0) return;
            Writer w = new Writer().U8(0).U16(g.applies.Count);
            foreach (int id in g.applies) ApplyItem(w, FindActor(id, null));
            Send(s, 10, 13, w);
        }

        /// <summary>cGetGuildMember (10,3); sGuildMember (10,8): id, sex, level, job, post, contribution, logout time, today's, name, online.</summary>
        [Msg(10, 3)]
        private void OnGuildMembers(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            Writer w = new Writer().U16(g.members.Count);
            foreach (int id in g.members)
            {
                Actor a = FindActor(id, null);
                w.I32(a.id).U8(a.sex).U8(a.level).U8(a.job).U8(PosOf(g, a)).U32(a.guildGx).U32(0).U32(a.guildTodayGx).Str(a.name).U8(Online(a) != null ? 1 : 0);
            }
            Send(s, 10, 8, w);
        }

        /// <summary>A role joins: sGuildAddMember (10,9) to it and the members online, its guild id to it.</summary>
        private void Join(Guild g, Actor a)
        {
            g.applies.Remove(a.id);
            foreach (Guild other in mGuilds) other.applies.Remove(a.id);
            g.members.Add(a.id);
            a.guildid = g.id;
            SendToMembers(g, 10, 9, new Writer().I32(a.id).U8(a.sex).U8(a.level).U8(a.job).Str(a.name));
            Session s = Online(a);
            if (s != null) SendProps(s, PropGuildId, g.id);
        }

        /// <summary>
        /// cJoinApply (10,4): guild id, kind (1 apply, 2 take back). sJoinApply (10,12): result (0 waiting, 2 below the
        /// guild's level, 4 joined, 5 full, 7 no such guild or already in one), guild id, kind. A new application goes
        /// to the guild's officers online (sOtherApply kind 1), a taken back one too (kind 2).
        /// </summary>
        [Msg(10, 4)]
        private void OnJoinApply(Session s, Reader r)
        {
            int id = r.I32();
            int kind = r.U8();
            Guild g = mGuilds.Find(x => x.id == id);
            int result = 0;
            if (g == null || s.actor.guildid != 0) result = 7;
            else if (kind != 1) g.applies.Remove(s.actor.id);
            else if (s.actor.level < g.joinlevel) result = 2;
            else if (g.members.Count >= MaxMembers) result = 5;
            else if (g.needcheck == 2) result = 4;
            else if (!g.applies.Contains(s.actor.id)) g.applies.Add(s.actor.id);
            Send(s, 10, 12, new Writer().U8(result).I32(id).U8(kind));
            if (result == 4) Join(g, s.actor);
            if (result != 0) return;
            foreach (int m in g.members)
            {
                Actor officer = FindActor(m, null);
                if (PosOf(g, officer) > 0) SendToOnline(officer, 10, 13, ApplyItem(new Writer().U8(kind == 1 ? 1 : 2).U16(1), s.actor));
            }
        }

        /// <summary>
        /// cJoinApplyResult (10,5): 1 take, 0 refuse; the applicant. Only an officer answers: sApplyResult (10,14) with 1
        /// when the role joins; a refused one leaves the list, sDeleteApply (10,15).
        /// </summary>
        [Msg(10, 5)]
        private void OnApplyResult(Session s, Reader r)
        {
            int take = r.U8();
            int id = r.I32();
            Guild g = GuildOf(s.actor);
            Actor a = FindActor(id, null);
            if (g == null || a == null || PosOf(g, s.actor) == 0 || !g.applies.Contains(id)) return;
            if (take == 1 && a.guildid == 0 && g.members.Count < MaxMembers)
            {
                Join(g, a);
                Send(s, 10, 14, new Writer().U8(1).I32(id));
                return;
            }
            g.applies.Remove(id);
            Send(s, 10, 15, new Writer().I32(id));
        }

        /// <summary>A role leaves its guild: sGuildDeleteMember (10,10) to the members online and to it, guild id 0.</summary>
        private void Leave(Guild g, Actor a, int expel)
        {
            SendToMembers(g, 10, 10, new Writer().I32(a.id).U8(expel).Str(a.name));
            g.members.Remove(a.id);
            g.vices.Remove(a.id);
            a.guildid = 0;
            Session s = Online(a);
            if (s != null) SendProps(s, PropGuildId, 0);
        }

        /// <summary>
        /// cDeleteMember (10,7): a member. The leader puts out anyone, a vice leader plain members, three a day;
        /// sGuildKick (10,50): 0 done, 1 not allowed.
        /// </summary>
        [Msg(10, 7)]
        private void OnKick(Session s, Reader r)
        {
            int id = r.I32();
            Guild g = GuildOf(s.actor);
            Actor a = FindActor(id, null);
            bool ok = g != null && a != null && a.guildid == g.id && a != s.actor && PosOf(g, s.actor) > PosOf(g, a)
                && (PosOf(g, s.actor) == 2 || PosOf(g, a) == 0) && g.kicksToday < KicksADay;
            Send(s, 10, 50, new Writer().U8(ok ? 0 : 1));
            if (!ok) return;
            g.kicksToday++;
            Leave(g, a, 1);
        }

        /// <summary>
        /// cChangeGuildPos (10,8): a member, its new post (0 member, 1 vice leader). The leader names up to three vice
        /// leaders and takes the post back; a vice leader gives up its own. sGuildChangePos (10,11) to the members online.
        /// </summary>
        [Msg(10, 8)]
        private void OnChangePos(Session s, Reader r)
        {
            int id = r.I32();
            int pos = r.U8();
            Guild g = GuildOf(s.actor);
            Actor a = FindActor(id, null);
            if (g == null || a == null || a.guildid != g.id || PosOf(g, a) == 2 || pos > 1) return;
            int old = PosOf(g, a);
            bool ok = PosOf(g, s.actor) == 2 ? pos == 0 || g.vices.Count < MaxVices : a == s.actor && pos == 0;
            if (!ok || old == pos) return;
            if (pos == 1) g.vices.Add(a.id);
            else g.vices.Remove(a.id);
            SendToMembers(g, 10, 11, new Writer().I32(a.id).U8(old).U8(pos).Str(a.name));
        }

        /// <summary>
        /// cAbdicate (10,35): the member who becomes leader. sAbdicate (10,17): 0 and that member, 1 when the role is not
        /// the leader or the other not a member; sLeaderChange (10,19) to the members online.
        /// </summary>
        [Msg(10, 35)]
        private void OnAbdicate(Session s, Reader r)
        {
            int id = r.I32();
            Guild g = GuildOf(s.actor);
            Actor a = FindActor(id, null);
            bool ok = g != null && a != null && a.guildid == g.id && a != s.actor && PosOf(g, s.actor) == 2;
            Send(s, 10, 17, new Writer().U8(ok ? 0 : 1).I32(id));
            if (!ok) return;
            g.leader = a.name;
            g.vices.Remove(a.id);
            SendToMembers(g, 10, 19, new Writer().I32(a.id).I32(s.actor.id).Str(a.name).Str(s.actor.name));
        }

        /// <summary>cReqGuildSetting (10,57): level, power, check (1 yes, 2 no); sGuildSetting (10,49): 0 set, 1 when the role is no officer.</summary>
        [Msg(10, 57)]
        private void OnGuildSetting(Session s, Reader r)
        {
            uint level = (uint)r.I32();
            uint power = (uint)r.I32();
            int check = r.U8();
            Guild g = GuildOf(s.actor);
            bool ok = g != null && PosOf(g, s.actor) > 0 && (check == 1 || check == 2);
            if (ok)
            {
                g.joinlevel = level;
                g.joinpower = power;
                g.needcheck = check;
            }
            Send(s, 10, 49, new Writer().U8(ok ? 0 : 1));
        }

        /// <summary>cLeftGuild (10,6): a member leaves; the leader must hand the guild on first: sGuildDisband (10,16) 1.</summary>
        [Msg(10, 6)]
        private void OnLeaveGuild(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            if (PosOf(g, s.actor) == 2)
            {
                Send(s, 10, 16, new Writer().U8(1).I32(g.id));
                return;
            }
            Leave(g, s.actor, 0);
        }

        /// <summary>cGuildDisband (10,9): the leader, alone in it, ends the guild; sGuildDisband (10,16): 0 and the guild, else 1.</summary>
        [Msg(10, 9)]
        private void OnDisband(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            bool ok = g != null && PosOf(g, s.actor) == 2 && g.members.Count == 1;
            Send(s, 10, 16, new Writer().U8(ok ? 0 : 1).I32(g != null ? g.id : 0));
            if (!ok) return;
            mGuilds.Remove(g);
            s.actor.guildid = 0;
            SendProps(s, PropGuildId, 0);
        }

        /// <summary>
        /// cReqDonate (10,19): the offering, 1..3, once a day, paid in money (1) or yuanbao. sDonate (10,28): the
        /// contribution given to the guild and to the role, and the guild coins it gets; nothing when refused. The members
        /// online get the role's contribution (sMemberGXUpdate 10,23) and the guild's (sBoomUpdate 10,24).
        /// </summary>
        [Msg(10, 19)]
        private void OnDonate(Session s, Reader r)
        {
            int type = r.U8();
            Guild g = GuildOf(s.actor);
            if (g == null || type < 1 || type > 3 || s.actor.offeredOn == DateTime.Today) return;
            int cost = Offerings[type - 1, 0];
            if ((type == 1 ? s.actor.money : s.actor.yuanbao) < cost) return;
            if (type == 1) s.actor.money -= cost;
            else s.actor.yuanbao -= cost;
            uint gx = (uint)Offerings[type - 1, 1];
            int coins = Offerings[type - 1, 2];
            s.actor.offeredOn = DateTime.Today;
            s.actor.guildGx += gx;
            s.actor.guildTodayGx += gx;
            s.actor.juntuanbi += coins;
            g.boom += gx;
            g.offerings.Add(new KeyValuePair<string, uint>(s.actor.name, gx));
            SendProps(s, type == 1 ? PropMoney : PropYuanbao, type == 1 ? s.actor.money : s.actor.yuanbao, PropJuntuanbi, s.actor.juntuanbi);
            Send(s, 10, 28, new Writer().U32(gx).U32(gx).U32((uint)coins));
            SendToMembers(g, 10, 23, new Writer().U32((uint)s.actor.id).U32(s.actor.guildGx));
            SendToMembers(g, 10, 24, new Writer().U32((uint)(mGuilds.IndexOf(g) + 1)).U32(g.boom));
        }

        /// <summary>cGuildEventList (10,54); sGetGuildEventList (10,44): the offerings (event 1: who, its contribution).</summary>
        [Msg(10, 54)]
        private void OnGuildEvents(Session s, Reader r)
        {
            Guild g = GuildOf(s.actor);
            if (g == null) return;
            Writer w = new Writer().U8(g.offerings.Count);
            foreach (KeyValuePair<string, uint> o in g.offerings) w.U8(1).U32(0).U32(0).U32(0).U32(o.Value).Str(o.Key).Str(string.Empty);
            Send(s, 10, 44, w);
        }

        /// <summary>cReqGuildSkillInfo (10,74); sRetGuildSkillInfo (10,70): the skills this role learned and their levels.</summary>
        [Msg(10, 74)]
        private void OnGuildSkillInfo(Session s, Reader r)
        {
            Writer w = new Writer().U8(s.actor.guildSkills.Count);
            foreach (KeyValuePair<int, int> k in s.actor.guildSkills) w.U32((uint)k.Key).U32((uint)k.Value);
            Send(s, 10, 70, w);
        }

        /// <summary>
        /// cGuildSkillUpgrade (10,75): a skill. sRetGuildSkillUpgrade (10,71): result (0 learned, 1 in no guild, 2 too
        /// little contribution, 4 the skill's last level reached, 5 the guild's level too low), the skill, its level and the role's contribution
        /// now; the next level costs contribution.
        /// </summary>
        [Msg(10, 75)]
        private void OnGuildSkillUpgrade(Session s, Reader r)
        {
            int id = r.I32();
            Guild g = GuildOf(s.actor);
            int level;
            s.actor.guildSkills.TryGetValue(id, out level);
            int[] next = Array.Find(GuildSkills, x => x[0] == id && x[1] == level + 1);
            int result = g == null ? 1 : next == null ? 4 : g.level < next[3] ? 5 : s.actor.guildGx < next[2] ? 2 : 0;
            if (result == 0)
            {
                s.actor.guildGx -= (uint)next[2];
                s.actor.guildSkills[id] = ++level;
            }
            Send(s, 10, 71, new Writer().U8(result).U32((uint)id).U32((uint)level).U32(s.actor.guildGx));
        }
    }
}
