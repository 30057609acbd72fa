// Stand-in for the game server: the login, actor and game servers on one TCP port of 127.0.0.1, answering the login sequence from what the client sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RENNOTIA;

namespace GameServer
{
    public class Account
    {
        public int id;
        public string name;
        public string password;
        public List<Actor> actors = new List<Actor>();
    }

    /// <summary>A role; each part's file (Server.<Part>.cs) adds the state that its requests keep.</summary>
    public partial class Actor
    {
        public int id;
        public string name;
        public int sex;
        public int icon;
        public int job;
        public int level = 1;
        public List<Pet> pets = new List<Pet>();
    }

    public class Pet
    {
        public int uid;
        public int petid;
        public int teamlist;
    }

    /// <summary>
    /// Accounts and roles live in memory for the life of the process. The main city is map 1.
    /// Of the requests that follow entering the game, the cards (34,1), the first card (34,25),
    /// team changes (34,26) and the passed stages (20,12) are answered; the client
    /// enters its scene once the last has come.
    /// </summary>
    public partial class Server
    {
        private const int MainCityMap = 1;
        private const int ResUpLimit = 100;
        private static readonly string[] NameHeads = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王" };
        private static readonly string[][] NameTails = { new[] { "子龙", "伯言", "仲谋", "文长" }, new[] { "小乔", "月英", "文姬", "香香" } };

        private readonly object mLock = new object();
        private readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();
        private readonly Random mRandom = new Random();
        private TcpListener mListener;
        private int mNextAccountId = 1000;
        private int mNextActorId = 5000;

        public int Port { get; private set; }

        public Server(int port)
        {
            Port = port;
        }

        /// <summary>
        /// A port of 127.0.0.1 that is free now, in 20000..32767.
        /// </summary>
        public static int FreePort()
        {
            Random random = new Random();
            for (int i = 0; i < 200; i++)
            {
                int port = random.Next(20000, 32768);
                TcpListener probe = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    probe.Start();
                    probe.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
            throw new IOException("no free port");
        }

        public void Start()
        {
            if (Port == 0)
            {
                Port = FreePort();
            }
            mListener = new TcpListener(IPAddress.Loopback, Port);
            mListener.Start();
            Thread t = new Thread(AcceptLoop);
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            mListener.Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try { socket = mListener.AcceptSocket(); }
                catch (Exception) { return; }
                Thread t = new Thread(() => Serve(socket));
                t.IsBackground = true;
                t.Start();
            }
        }

        private class Session
        {
            public Socket socket;
            public Account account;
            public Actor actor;
        }

        private void Serve(Socket socket)
        {
            Session s = new Session { socket = socket };
            byte[] head = new byte[4];
            try
            {
                while (ReadFull(socket, head, 4))
                {
                    int len = BitConverter.ToUInt16(head, 0);
                    if (len < 4) break;
                    byte[] body = new byte[len - 4];
                    if (!ReadFull(socket, body, body.Length)) break;
                    lock (mLock)
                    {
                        Handle(s, head[2], head[3], new Reader(body));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("connection dropped: " + ex.Message);
            }
            socket.Close();
            // Its role is no longer online, leaves the city and its real-time fight: the others hear it.
            lock (mLock) try { mInGame.Remove(s); LeaveCity(); RealtimeLeft(); } catch (Exception) { }
        }

        private static bool ReadFull(Socket socket, byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = socket.Receive(buf, got, count - got, SocketFlags.None);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        private static void Send(Session s, int group, int type, Writer body)
        {
            s.socket.Send(Writer.Packet(group, type, body));
        }

        private Account FindAccount(int id)
        {
            foreach (Account a in mAccounts.Values)
            {
                if (a.id == id) return a;
            }
            return null;
        }

        private bool NameTaken(string name)
        {
            foreach (Account a in mAccounts.Values)
            {
                foreach (Actor r in a.actors)
                {
                    if (r.name == name) return true;
                }
            }
            return false;
        }

        private Account CreateAccount(string name, string password)
        {
            Account a = new Account { id = mNextAccountId++, name = name, password = password };
            mAccounts[name] = a;
            return a;
        }

        private void Handle(Session s, int group, int type, Reader r)
        {
            const int login = (int)eNetNode.LoginServer;
            const int user = (int)MsgGroup.MsgGroup_User;
            if (group == login && type == (int)LoginMsgType.LM_LOGIN) OnLogin(s, r);
            else if (group == login && type == (int)LoginMsgType.LM_CREATEACCOUNT) OnCreateAccount(s, r);
            else if (group == login && type == (int)LoginMsgType.LM_SELECTSERVER) OnSelectServer(s, r);
            else if (group == user && type == (int)MsgUserId.cActorList) OnActorList(s, r.I32());
            else if (group == user && type == (int)MsgUserId.cRandomName) OnRandomName(s, r.I8());
            else if (group == user && type == (int)MsgUserId.cCreateActor) OnCreateActor(s, r);
            else if (group == user && type == (int)MsgUserId.cEnterGame) OnEnterGame(s, r.I32());
            else if (group == 0 && type == 1) OnLoginGame(s, r.I32(), r.I32());
            else if (group == 0 && type == 2) Send(s, 0, 10, null);
            else if (group == 34 && type == 1) OnPetList(s);
            else if (group == 20 && type == 12) OnFubenPassList(s);
            else if (group == 34 && type == 25) OnSelectFirstPet(s, r.U16());
            else if (group == 34 && type == 26) OnPetChangeTeam(s, r);
            else if (Parts.TryGetValue(group << 8 | type, out System.Reflection.MethodInfo part)) part.Invoke(this, new object[] { s, r });
        }

        /// <summary>A request that a part's file answers: [Msg(group, type)] void On...(Session s, Reader r).</summary>
        [AttributeUsage(AttributeTargets.Method)]
        public class MsgAttribute : Attribute
        {
            public readonly int Key;
            public MsgAttribute(int group, int type) { Key = group << 8 | type; }
        }

        /// <summary>What a part's file sends once a role has entered the game: [AfterLogin] void ...(Session s).</summary>
        [AttributeUsage(AttributeTargets.Method)]
        public class AfterLoginAttribute : Attribute
        {
        }

        private static readonly Dictionary<int, System.Reflection.MethodInfo> Parts = new Dictionary<int, System.Reflection.MethodInfo>();
        private static readonly List<System.Reflection.MethodInfo> AfterLogin = new List<System.Reflection.MethodInfo>();

        static Server()
        {
            foreach (System.Reflection.MethodInfo m in typeof(Server).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            {
                foreach (MsgAttribute a in m.GetCustomAttributes(typeof(MsgAttribute), false)) Parts[a.Key] = m;
                if (m.IsDefined(typeof(AfterLoginAttribute), false)) AfterLogin.Add(m);
            }
        }

        /// <summary>
        /// The first login of a name makes its account with that password; later logins must
        /// give the same password.
        /// </summary>
        private void OnLogin(Session s, Reader r)
        {
            r.U16();
            string name = r.Str();
            string password = r.Str();
            Account a;
            if (!mAccounts.TryGetValue(name, out a))
            {
                a = CreateAccount(name, password);
            }
            bool ok = a.password == password && name.Length > 0;
            s.account = ok ? a : null;
            Send(s, (int)eNetNode.LoginServer, (int)LoginMsgType.LM_USERLOGIN,
                new Writer().U8(ok ? 0 : 1).I32(ok ? a.id : 0).Str(ok ? "ok" : "wrong password"));
        }

        private void OnCreateAccount(Session s, Reader r)
        {
            string name = r.Str();
            string password = r.Str();
            bool exists = mAccounts.ContainsKey(name);
            Account a = exists ? mAccounts[name] : CreateAccount(name, password);
            Send(s, (int)eNetNode.LoginServer, (int)LoginMsgType.LM_CREATEACCOUNT, new Writer().U8(exists ? 1 : 0).I32(a.id));
        }

        private void OnSelectServer(Session s, Reader r)
        {
            IPEndPoint remote = (IPEndPoint)s.socket.RemoteEndPoint;
            Send(s, (int)eNetNode.LoginServer, (int)LoginMsgType.LM_SELECTSERVER,
                new Writer().U8(s.account != null ? 0 : 1).Str("127.0.0.1").U16(Port).Str(remote.Address.ToString()));
        }

        private void OnActorList(Session s, int accountId)
        {
            s.account = FindAccount(accountId);
            Writer w = new Writer().I32(accountId).U8(s.account != null ? 0 : 1);
            List<Actor> actors = s.account != null ? s.account.actors : new List<Actor>();
            w.U8(actors.Count);
            foreach (Actor a in actors)
            {
                w.I32(a.id).Str(a.name).U8(a.icon).U8(a.sex).U8(a.level).U8(a.job).I32(0).I32(0).U8(0);
            }
            w.U8(0);
            Send(s, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.sActorList, w);
        }

        private void OnRandomName(Session s, int sex)
        {
            string[] tails = NameTails[sex == 1 ? 1 : 0];
            string name;
            do
            {
                name = NameHeads[mRandom.Next(NameHeads.Length)] + tails[mRandom.Next(tails.Length)] + mRandom.Next(100, 1000);
            } while (NameTaken(name));
            Send(s, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.sRandomName, new Writer().U8(0).U8(sex).Str(name));
        }

        /// <summary>
        /// An empty or taken name is refused with actor id 0 and error code 1.
        /// </summary>
        private void OnCreateActor(Session s, Reader r)
        {
            string name = r.Str().Trim();
            int sex = r.I8();
            int job = r.I8();
            int icon = r.I8();
            if (s.account == null || name.Length == 0 || NameTaken(name))
            {
                Send(s, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.sCreateActor, new Writer().I32(0).U8(1));
                return;
            }
            Actor a = new Actor { id = mNextActorId++, name = name, sex = sex, job = job, icon = icon };
            s.account.actors.Add(a);
            Send(s, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.sCreateActor, new Writer().I32(a.id).U8(0));
        }

        private void OnEnterGame(Session s, int actorId)
        {
            bool ok = s.account != null && s.account.actors.Exists(a => a.id == actorId);
            Send(s, (int)MsgGroup.MsgGroup_User, (int)MsgUserId.sEnterGame, new Writer().U8(ok ? 0 : 1).Str("127.0.0.1").U16(Port).U8(0));
        }

        /// <summary>
        /// sCreateMainActor (0,3) with the role's own values (its saved lineups too) and a new role's starting ones, then
        /// sEnterScene (0,13) into the main city.
        /// </summary>
        private void OnLoginGame(Session s, int accountId, int actorId)
        {
            Account account = FindAccount(accountId);
            Actor actor = account != null ? account.actors.Find(a => a.id == actorId) : null;
            if (actor == null)
            {
                s.socket.Shutdown(SocketShutdown.Both);
                return;
            }
            s.account = account;
            s.actor = actor;
            Writer w = new Writer().U64((ulong)actor.id).U16(MainCityMap).U16(MainCityMap).U8(actor.pets.Count == 0 ? 1 : 0);
            // entity: id, posx, posy, modelid, weapon, icon, dir
            w.U32((uint)actor.id).I32(0).I32(0).I32(0).U32(0).I32(actor.icon).I32(0);
            // creature: level, hp, mp, maxhp, maxmp, then 13 values at 0 (movespeed ... lifestate)
            w.U32((uint)actor.level).U32(100).U32(100).U32(100).U32(100);
            for (int i = 0; i < 13; i++) w.I32(0);
            // advanced creature: 5 values
            for (int i = 0; i < 5; i++) w.U32(0);
            // db part: sex, job, then 34 values; physical (tili) and huoli start full, camp 1
            w.U32((uint)actor.sex).U32((uint)actor.job);
            for (int i = 2; i < 36; i++)
            {
                uint v = 0;
                if (i == 8 || i == 11) v = ResUpLimit;
                if (i == 26) v = 1;
                w.U32(v);
            }
            // tail: resUpLimit, camplevel, envoy, line
            w.I32(ResUpLimit).I32(0).I32(0).I32(1);
            // showname, leftGuildTime, the role's saved lineups (Server.League.cs's ViewTeams: the team types' cards)
            ViewTeams(w.Str(actor.name).U32(0), actor);
            Send(s, 0, 3, w);
            Send(s, 0, 13, new Writer().U16(MainCityMap).U16(MainCityMap).F32(0).F32(0));
            foreach (System.Reflection.MethodInfo m in AfterLogin) m.Invoke(this, new object[] { s });
        }

        /// <summary>
        /// sPetSendList (34,1): the role's cards, each with the state the parts keep (Server.Cards.cs); none sends the client to choose its first.
        /// </summary>
        private void OnPetList(Session s)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U8(s.actor.pets.Count);
            foreach (Pet p in s.actor.pets) PetData(s, p, w);
            Send(s, 34, 1, w);
        }

        /// <summary>A card as the card list writes it (stPetData): its id, its state, skills and stones, equipment, wake-up percents.</summary>
        private Writer PetData(Session s, Pet p, Writer w)
        {
            PetState(s, p, w.U8(p.uid)).U8(0).I32(100);
            for (int i = 0; i < 12; i++) w.U16(0);
            PetSkillsAndStones(s, p, w.U32(0).U32(0));
            foreach (ulong g in EquipOf(s, p.uid)) w.U64(g);
            return PetWakeupProps(s, p, w);
        }

        /// <summary>
        /// Adds the chosen card as the role's first, in team 1 position 1: sPetAdd (34,2), then
        /// sSelectFirstPet (34,28).
        /// </summary>
        private void OnSelectFirstPet(Session s, int petid)
        {
            if (s.actor == null) return;
            if (s.actor.pets.Count > 0)
            {
                Send(s, 34, 28, new Writer().U8(1).U8(s.actor.pets[0].uid));
                return;
            }
            Pet p = new Pet { uid = 1, petid = petid, teamlist = 1 };
            s.actor.pets.Add(p);
            s.actor.petLevel[p.uid] = System.Math.Min(s.actor.level, CardLevelExp.Length);
            Writer w = new Writer().U8(p.uid).U8(s.actor.petLevel[p.uid]).U16(p.petid).U8(1).U8(1).U8(0);
            for (int i = 0; i < 7; i++) w.U16(0);
            for (int i = 0; i < 4; i++) w.U64(EquipOf(s, p.uid)[i]);
            Send(s, 34, 2, w);
            Send(s, 34, 28, new Writer().U8(0).U8(p.uid));
        }

        /// <summary>
        /// Moves a card between teams: byte n-1 of its team list holds its position in team n.
        /// </summary>
        private void OnPetChangeTeam(Session s, Reader r)
        {
            int uid = r.U8(), oldteam = r.U8(), oldpos = r.U8(), newteam = r.U8(), newpos = r.U8();
            Pet p = s.actor != null ? s.actor.pets.Find(x => x.uid == uid) : null;
            bool ok = p != null && oldteam <= 4 && newteam <= 4;
            if (ok)
            {
                if (oldteam > 0) p.teamlist &= ~(0xFF << ((oldteam - 1) * 8));
                if (newteam > 0) p.teamlist = (p.teamlist & ~(0xFF << ((newteam - 1) * 8))) | (newpos << ((newteam - 1) * 8));
            }
            Send(s, 34, 29, new Writer().U8(ok ? 0 : 1).U8(uid).U8(oldteam).U8(oldpos).U8(newteam).U8(newpos));
        }
    }
}
