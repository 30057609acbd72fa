// Stand-in for the game server: the social part (chat, mail, the daily tasks (a beauty's taken up), their prizes and their activity points'
// chests), answered from the roles' state kept here.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Mail
    {
        public int id;
        public uint ctime;
        public int flag;
        public int senderid;
        /// <summary>Sender, title and body as the client reads them: a Context row id, then the values of its %s, split by ';'.</summary>
        public string sender;
        public string title;
        public string body;
    }

    public partial class Guild
    {
        public int id;
        public string name;
        public string leader;
        public int level = 1;
        public uint createtime;
        public string notice = string.Empty;
        public List<int> members = new List<int>();
    }

    public partial class Actor
    {
        /// <summary>The guild this role is in; 0 none.</summary>
        public int guildid;
        public List<Mail> mails = new List<Mail>();
        /// <summary>Daily tasks by id-1: done (flag), award taken and taken up (a beauty's task).</summary>
        public byte[] taskDone = new byte[DailyTaskCount];
        public byte[] taskAward = new byte[DailyTaskCount];
        public byte[] taskTaken = new byte[DailyTaskCount];
        public const int DailyTaskCount = 6;
        /// <summary>The activity points that the daily tasks' awards gave, and the chests taken (bit n: DailyTaskActive row n).</summary>
        public int huoyue;
        public uint huoyueChests;
        /// <summary>Days on which this role logged in (the first seven count), the last one, and the login gifts taken (bit day-1).</summary>
        public int loginDays;
        public DateTime lastLoginDay;
        public int loginGifts;
        /// <summary>The guide steps this role has finished.</summary>
        public List<int> guides = new List<int>();
    }

    public partial class Server
    {
        /// <summary>Context rows of the welcome mail (Resources/Config/Context.txt).</summary>
        private const string WelcomeSender = "9001", WelcomeTitle = "9002", WelcomeBody = "9003", PlainText = "9004";
        private const int MailPageSize = 10;
        /// <summary>Daily tasks (Resources/Config/DailyTask.txt): 1 log in, 2 chat once, 3 to 5 the month cards (Server.MonthCard.cs), 6 the beauties' (a gift, Server.Girl.cs).</summary>
        private const int ChatTask = 2, GirlTask = 6;
        private readonly List<Session> mInGame = new List<Session>();
        private int mNextMailId = 1;
        private readonly List<Guild> mGuilds = new List<Guild>();
        private int mNextGuildId = 100;
        private const int GuildPageSize = 10;
        private const int RankPageSize = 20, GuildBossHurtRank = 100;

        private IEnumerable<Actor> AllActors()
        {
            foreach (Account a in mAccounts.Values)
            {
                foreach (Actor r in a.actors) yield return r;
            }
        }

        private Actor FindActor(int id, string name)
        {
            foreach (Actor r in AllActors())
            {
                if ((id != 0 && r.id == id) || (id == 0 && r.name == name)) return r;
            }
            return null;
        }

        private Session Online(Actor actor)
        {
            return mInGame.Find(x => x.actor == actor);
        }

        private void SendToOnline(Actor actor, int group, int type, Writer body)
        {
            Session s = Online(actor);
            if (s != null) Send(s, group, type, body);
        }

        /// <summary>
        /// A role enters: it is online for chat and friends; a new role finds the welcome mail in
        /// its box, and its first daily task (log in) is done.
        /// </summary>
        [AfterLogin]
        private void JoinSocial(Session s)
        {
            mInGame.RemoveAll(x => x.actor == s.actor || !x.socket.Connected);
            mInGame.Add(s);
            if (s.actor.mails.Count == 0 && s.actor.taskDone[0] == 0)
            {
                AddMail(s.actor, 0, WelcomeSender, WelcomeTitle, WelcomeBody + ";" + s.actor.name);
            }
            s.actor.taskDone[0] = 1;
            if (s.actor.lastLoginDay != DateTime.Today)
            {
                s.actor.lastLoginDay = DateTime.Today;
                s.actor.loginDays++;
            }
        }

        private void AddMail(Actor to, int senderid, string sender, string title, string body)
        {
            to.mails.Insert(0, new Mail { id = mNextMailId++, ctime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), senderid = senderid, sender = sender, title = title, body = body });
        }

        /// <summary>
        /// cSendChat (9,1): cid, voice key, voice count, text. sSendChat (9,1) goes to every role
        /// online, the sender too; an empty line is not passed on. The first line does the chat task:
        /// sEveryDayActivityUpdate (129,38): done flags, the task, its count.
        /// </summary>
        [Msg(9, 1)]
        private void OnChat(Session s, Reader r)
        {
            int cid = r.I8();
            int voicekey = r.I32();
            int msgnum = r.I8();
            string text = r.Str();
            if (s.actor == null || text.Length == 0) return;
            DailyTaskDone(s, ChatTask);
            foreach (Session o in mInGame.ToArray())
            {
                try
                {
                    Send(o, 9, 1, new Writer().U8(cid).Str(s.actor.name).Str(text).U8(s.actor.sex).U8(0).U8(1).I32(voicekey).U8(msgnum));
                }
                catch (Exception)
                {
                    mInGame.Remove(o);
                }
            }
        }

        /// <summary>
        /// cReqMailPage (41,1): page (from 1), type (0 system mails, 1 the players' mails);
        /// sMailPage (41,1): page, total, unread, the page's mails.
        /// </summary>
        [Msg(41, 1)]
        private void OnMailPage(Session s, Reader r)
        {
            int page = r.U8();
            int type = r.U8();
            if (s.actor == null) return;
            List<Mail> box = s.actor.mails.FindAll(m => (m.senderid == 0) == (type == 0));
            List<Mail> shown = new List<Mail>();
            int from = Math.Max(0, page - 1) * MailPageSize;
            if (from < box.Count) shown = box.GetRange(from, Math.Min(MailPageSize, box.Count - from));
            Writer w = new Writer().U8(page).U16(s.actor.mails.Count).U8(s.actor.mails.FindAll(m => m.flag == 0).Count).U8(shown.Count);
            foreach (Mail m in shown)
            {
                w.I32(m.id).U32(m.ctime).U8(m.flag).I32(m.senderid).Str(m.sender).Str(m.title).U8(0);
            }
            Send(s, 41, 1, w);
        }

        /// <summary>cReqMailBody (41,2): the mail's id; the mail is read. sMailBody (41,2): id, body.</summary>
        [Msg(41, 2)]
        private void OnMailBody(Session s, Reader r)
        {
            int id = r.I32();
            Mail m = s.actor != null ? s.actor.mails.Find(x => x.id == id) : null;
            if (m == null) return;
            m.flag = 1;
            Send(s, 41, 2, new Writer().I32(m.id).Str(m.body));
        }

        /// <summary>cReqDeleteMail (41,3): count, ids; sDeleteMail (41,3): result, the ids deleted.</summary>
        [Msg(41, 3)]
        private void OnMailDelete(Session s, Reader r)
        {
            int count = r.U8();
            List<int> gone = new List<int>();
            for (int i = 0; i < count; i++)
            {
                int id = r.I32();
                if (s.actor != null && s.actor.mails.RemoveAll(m => m.id == id) > 0) gone.Add(id);
            }
            Writer w = new Writer().U8(gone.Count > 0 ? 0 : 1).U8(gone.Count);
            foreach (int id in gone) w.I32(id);
            Send(s, 41, 3, w);
        }

        /// <summary>
        /// cSendPrivateMail (41,5): receiver id (0: by name), receiver name, sender, title, body;
        /// the mail goes into the receiver's box, its texts through the Context row that shows a text as it is.
        /// The client reads no answer.
        /// </summary>
        [Msg(41, 5)]
        private void OnPrivateMail(Session s, Reader r)
        {
            int to = r.I32();
            string toName = r.Str();
            r.Str();
            string title = r.Str();
            string body = r.Str();
            Actor target = s.actor != null ? FindActor(to, toName) : null;
            if (target != null) AddMail(target, s.actor.id, PlainText + ";" + s.actor.name, PlainText + ";" + title, PlainText + ";" + body);
        }

        /// <summary>
        /// cReqActorViewData (26,5): role id, kind; sActorViewActorData (26,7): the role's look and cards (a beauty's
        /// robbery or strike back fights them), saved lineups (Server.League.cs) and its beasts' team (a beasts' room and fight show them), with no equipment; kind 1 (the rankings' ask) gets the short data (26,8) instead.
        /// </summary>
        [Msg(26, 5)]
        private void OnViewActor(Session s, Reader r)
        {
            Actor a = FindActor(r.I32(), null);
            if (a == null) return;
            if (r.U8() == 1) { Send(s, 26, 8, ShortView(a)); return; }
            Writer w = new Writer().I32(a.id).U8(a.level).U8(0).U8(a.job).U8(a.sex).U8(1).U32(0).U32(0);
            for (int i = 0; i < 7; i++) w.U32(0);
            ViewTeams(ViewPets(w.Str(a.name).Str(string.Empty).U8(0).U8(0), a).U8(0).U8(0).U32(0).U16(0).U32(0).U16(0), a).U8(a.TeamBossCards().Count);
            foreach (int id in a.TeamBossCards()) w.U32((uint)id);
            Send(s, 26, 7, w);
        }

        private Writer Bytes(Writer w, byte[] b)
        {
            w.U8(b.Length);
            foreach (byte x in b) w.U8(x);
            return w;
        }

        /// <summary>
        /// cDailyTaskInfo (129,35); sGetEveryDayActivityInfo (129,36): done flags, awards taken,
        /// finish counts, activity points and chests taken, tasks taken.
        /// </summary>
        [Msg(129, 35)]
        private void OnDailyTaskInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = Bytes(new Writer(), s.actor.taskDone);
            Bytes(w, s.actor.taskAward);
            Bytes(w, s.actor.taskTaken);
            Send(s, 129, 36, w.U32((uint)s.actor.huoyue).U32(s.actor.huoyueChests).U8(0));
        }

        /// <summary>
        /// cReqEveryDayActivityGetAward (129,36): task id. sGetEveryDayActivityAward (129,37):
        /// 0 and the awards taken when the task is done and its award not yet taken (its prize: DailyTaskPrize), else 1.
        /// </summary>
        [Msg(129, 36)]
        private void OnDailyTaskAward(Session s, Reader r)
        {
            int id = r.U8();
            if (s.actor == null) return;
            bool ok = id >= 1 && id <= Actor.DailyTaskCount && s.actor.taskDone[id - 1] != 0 && s.actor.taskAward[id - 1] == 0;
            if (ok) s.actor.taskAward[id - 1] = 1;
            if (ok) DailyTaskPrize(s, id);
            Send(s, 129, 37, Bytes(new Writer().U8(ok ? 0 : 1).U8(id), s.actor.taskAward));
        }

        /// <summary>The daily tasks' prizes (Resources/Config/DailyTask.txt, by id from 1): gold, yuanbao, activity points.</summary>
        private static readonly int[][] DailyTaskPrizes = { new[] { 1000, 0, 10 }, new[] { 500, 0, 10 }, new[] { 0, 100, 0 }, new[] { 0, 100, 0 }, new[] { 0, 100, 0 }, new[] { 2000, 0, 0 } };

        /// <summary>A daily task done: sEveryDayActivityUpdate (129,38) done flags, the task, its count; once a day.</summary>
        private void DailyTaskDone(Session s, int id)
        {
            if (s.actor.taskDone[id - 1] != 0) return;
            s.actor.taskDone[id - 1] = 1;
            Send(s, 129, 38, Bytes(new Writer(), s.actor.taskDone).U8(id).U8(1));
        }

        /// <summary>
        /// cReqReceiveTask (129,64) task: a beauty's task taken up. sReceiveTaskResult (129,61) result, the tasks taken:
        /// 0 taken, 2 no beauty's task, 3 taken before.
        /// </summary>
        [Msg(129, 64)]
        private void OnReceiveTask(Session s, Reader r)
        {
            int id = r.U8();
            if (s.actor == null) return;
            int result = id != GirlTask ? 2 : s.actor.taskTaken[id - 1] != 0 ? 3 : 0;
            if (result == 0) s.actor.taskTaken[id - 1] = 1;
            Send(s, 129, 61, Bytes(new Writer().U8(result), s.actor.taskTaken));
        }

        /// <summary>The activity chests (Resources/Config/DailyTaskActive.txt, by id from 1): the points each needs, its item and count.</summary>
        private static readonly int[][] HuoyueChests = { new[] { 20, 301, 1 }, new[] { 40, 302, 5 }, new[] { 60, 1401, 1 }, new[] { 80, 301, 2 } };

        /// <summary>A daily task's award taken: its gold and yuanbao to the role, its activity points to the day's.</summary>
        private void DailyTaskPrize(Session s, int id)
        {
            int[] prize = DailyTaskPrizes[id - 1];
            s.actor.money += prize[0];
            s.actor.yuanbao += prize[1];
            s.actor.huoyue += prize[2];
            SendProps(s, PropMoney, s.actor.money, PropYuanbao, s.actor.yuanbao);
        }

        /// <summary>
        /// cReqEveryDayhuoyueGetAward (129,63): the chest. One the activity points reach and not yet taken gives its item;
        /// sGetEveryDayhuoyueAward (129,60): 0 (else 1), the chest, the chests taken.
        /// </summary>
        [Msg(129, 63)]
        private void OnHuoyueChest(Session s, Reader r)
        {
            int id = r.U8();
            if (s.actor == null) return;
            bool ok = id >= 1 && id <= HuoyueChests.Length && s.actor.huoyue >= HuoyueChests[id - 1][0] && (s.actor.huoyueChests >> id & 1) == 0;
            if (ok)
            {
                s.actor.huoyueChests |= 1u << id;
                GiveItem(s, HuoyueChests[id - 1][1], HuoyueChests[id - 1][2]);
            }
            Send(s, 129, 60, new Writer().U8(ok ? 0 : 1).U8(id).U32(s.actor.huoyueChests));
        }

        /// <summary>cGetGuideRecordList (46,1); sGuideDataAck (46,1): the guide steps finished.</summary>
        [Msg(46, 1)]
        private void OnGuideList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U8(s.actor.guides.Count);
            foreach (int id in s.actor.guides) w.U16(id);
            Send(s, 46, 1, w);
        }

        /// <summary>cFinishGuide (46,2): a guide step finished; nothing is answered.</summary>
        [Msg(46, 2)]
        private void OnFinishGuide(Session s, Reader r)
        {
            int id = r.U16();
            if (s.actor != null && !s.actor.guides.Contains(id)) s.actor.guides.Add(id);
        }

        /// <summary>
        /// cGetGuildList (10,2): page (from 1); sGuildList (10,3): page, total, this role's guild's
        /// rank (0 none), the page's guilds by creation: id, rank, level, boom, members, name, leader,
        /// creation time, power and level to join, power.
        /// </summary>
        [Msg(10, 2)]
        private void OnGuildList(Session s, Reader r)
        {
            int page = Math.Max(1, r.U16());
            int from = (page - 1) * GuildPageSize;
            int count = Math.Max(0, Math.Min(GuildPageSize, mGuilds.Count - from));
            int mine = s.actor != null ? mGuilds.FindIndex(g => g.id == s.actor.guildid) + 1 : 0;
            Writer w = new Writer().U16(page).U16(mGuilds.Count).U32((uint)mine).U8(count);
            for (int i = from; i < from + count; i++)
            {
                Guild g = mGuilds[i];
                w.I32(g.id).U32((uint)(i + 1)).U8(g.level).U32(0).U16(g.members.Count).Str(g.name).Str(g.leader).U32(g.createtime).U32(0).U32(1).U32(0);
            }
            Send(s, 10, 3, w);
        }

        /// <summary>cGetGuildAppList (10,55); sReqGetGuildAppList (10,47): the guilds this role asked to join.</summary>
        [Msg(10, 55)]
        private void OnGuildAppList(Session s, Reader r)
        {
            List<Guild> asked = mGuilds.FindAll(g => s.actor != null && g.applies.Contains(s.actor.id));
            Writer w = new Writer().U8(asked.Count);
            foreach (Guild g in asked) w.I32(g.id);
            Send(s, 10, 47, w);
        }

        /// <summary>
        /// cCreateGuild (10,1): join kind, name, check. sCreateGuild (10,1): 0 and the new guild's id,
        /// the role its leader; 1 when the name is empty or taken or the role is in a guild.
        /// </summary>
        [Msg(10, 1)]
        private void OnCreateGuild(Session s, Reader r)
        {
            r.U8();
            string name = r.Str().Trim();
            int check = r.U8();
            bool ok = s.actor != null && s.actor.guildid == 0 && name.Length > 0 && !mGuilds.Exists(g => g.name == name);
            Guild guild = null;
            if (ok)
            {
                guild = new Guild { id = mNextGuildId++, name = name, leader = s.actor.name, createtime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), needcheck = check == 2 ? 2 : 1 };
                guild.members.Add(s.actor.id);
                mGuilds.Add(guild);
                s.actor.guildid = guild.id;
            }
            Send(s, 10, 1, new Writer().U8(ok ? 0 : 1).I32(ok ? guild.id : 0));
        }

        /// <summary>cReqSevendayLoginList (48,9); sSevendayLoginList (48,8): the days logged in, the gifts taken.</summary>
        [Msg(48, 9)]
        private void OnSevendayLoginList(Session s, Reader r)
        {
            if (s.actor == null) return;
            Send(s, 48, 8, new Writer().U32((uint)s.actor.loginDays).I32(s.actor.loginGifts));
        }

        /// <summary>
        /// cReqSevendayLoginPrize (48,10): the day. sSevendayLoginPrize (48,9): 0 and the day when the
        /// role has logged in on that many days and not taken its gift, else 1.
        /// </summary>
        [Msg(48, 10)]
        private void OnSevendayLoginPrize(Session s, Reader r)
        {
            int day = r.U8();
            if (s.actor == null) return;
            bool ok = day >= 1 && day <= 7 && day <= s.actor.loginDays && (s.actor.loginGifts & (1 << (day - 1))) == 0;
            if (ok) s.actor.loginGifts |= 1 << (day - 1);
            Send(s, 48, 9, new Writer().U8(ok ? 0 : 1).U8(day));
        }

        /// <summary>
        /// cGetGuildInfo (10,10); sGuildInfo (10,4): this role's guild (id, rank, level, camp, boom, gold,
        /// members, creation, joining terms, food, the role's post: 2 leader, 1 vice leader, 0 member, its contribution,
        /// donations, name, leader, notice, no guild skills, no allies); nothing when the role has none.
        /// </summary>
        [Msg(10, 10)]
        private void OnGuildInfo(Session s, Reader r)
        {
            Guild g = s.actor != null ? mGuilds.Find(x => x.id == s.actor.guildid) : null;
            if (g == null) return;
            Writer w = new Writer().I32(g.id).U32((uint)(mGuilds.IndexOf(g) + 1)).U8(g.level).U8(1).U32(g.boom).U32(0).U16(g.members.Count).U32(g.createtime);
            w.U32(g.joinpower).U32(g.joinlevel).U8(g.needcheck).U32(g.food).U8(PosOf(g, s.actor)).U32(s.actor.guildGx).U8(s.actor.offeredOn == DateTime.Today ? 1 : 0).Str(g.name).Str(g.leader).Str(g.notice).U8(0).U8(0);
            Send(s, 10, 4, w);
        }

        /// <summary>cModifyNotice (10,12): the notice, the officers' only; sModifyNotice (10,6): the guild's notice now.</summary>
        [Msg(10, 12)]
        private void OnGuildNotice(Session s, Reader r)
        {
            string notice = r.Str();
            Guild g = s.actor != null ? mGuilds.Find(x => x.id == s.actor.guildid) : null;
            if (g == null || PosOf(g, s.actor) == 0) return;
            g.notice = notice;
            Send(s, 10, 6, new Writer().Str(g.notice));
        }

        /// <summary>
        /// cReqRankingPage (26,4): kind, page (from 1). sRankingPage (26,6): kind, page, count, this role's
        /// place, then the page's roles (points, place, id, level, job, power, name): the roles by level,
        /// then by who came first; the guild boss's hurt (kind 100): the guild's members by their hurt, the hurt their points;
        /// the god card boxes' (kind 24): the roles by their boxes' points; the conquest's (kind 21): the roles by their conquest score.
        /// The guilds' ranking is their list (10,2).
        /// </summary>
        [Msg(26, 4)]
        private void OnRankingPage(Session s, Reader r)
        {
            int kind = r.U8();
            int page = Math.Max(1, r.U8());
            List<Actor> roles = kind == GuildBossHurtRank ? GuildBossHurtRanking(s.actor) : kind == GodCardBoxRank ? GodCardBoxRanking() : kind == ConquerRank ? ConquerRanking() : new List<Actor>(AllActors());
            if (kind != GuildBossHurtRank && kind != GodCardBoxRank && kind != ConquerRank) roles.Sort((a, b) => a.level != b.level ? b.level.CompareTo(a.level) : a.id.CompareTo(b.id));
            int from = (page - 1) * RankPageSize;
            int count = Math.Max(0, Math.Min(RankPageSize, roles.Count - from));
            Writer w = new Writer().U8(kind).U8(page).U16(roles.Count).U16(s.actor != null ? roles.IndexOf(s.actor) + 1 : 0).U8(count);
            for (int i = from; i < from + count; i++)
            {
                w.U32(kind == GuildBossHurtRank ? roles[i].bossHurt : kind == GodCardBoxRank ? (uint)roles[i].boxScore : kind == ConquerRank ? (uint)roles[i].conquerScore : 0).U16(i + 1).U32((uint)roles[i].id).U8(roles[i].level).U8(roles[i].job).U32(0).Str(roles[i].name).Str(string.Empty);
            }
            Send(s, 26, 6, w);
        }
    }
}
