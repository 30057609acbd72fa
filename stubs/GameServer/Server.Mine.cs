// Stand-in for the game server: the mine battle's requests: a tier's page of mines with their holders,
// the role's own mines and counts, the claim of a mine, the role's team, a challenge and its fight's end, all from the server's state.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's counts in the mine battle.</summary>
    public partial class Actor
    {
        public int mineWars = 5;
        public int mineHolds = 3;
        /// <summary>The cards (pet uids) of the role's mine team; the mine challenged and the mine won, 0 for none.</summary>
        public byte[] mineTeam = new byte[0];
        public int mineChallenge;
        public int mineWon;
    }

    public partial class Server
    {
        /// <summary>Mine id: its tier and page (the client's kuangdong table names the same).</summary>
        private static readonly Dictionary<int, int[]> Mines = new Dictionary<int, int[]>
        {
            { 101, new[] { 1, 1 } }, { 102, new[] { 1, 1 } },
            { 201, new[] { 2, 1 } }, { 202, new[] { 2, 1 } },
        };

        /// <summary>Mine id: the role that holds it.</summary>
        private readonly Dictionary<int, Actor> mMineHolders = new Dictionary<int, Actor>();

        /// <summary>Mine id: the team that holds it, the holder's team when it was taken.</summary>
        private readonly Dictionary<int, byte[]> mMineTeams = new Dictionary<int, byte[]>();

        /// <summary>
        /// A page of a tier (50,1): page, tier (tier 0 asks for the first tier's first page); sRetMineralWarcraft (50,1):
        /// page, tier, the held mines of that page.
        /// </summary>
        [Msg(50, 1)]
        private void OnMineralWarcraft(Session s, Reader r)
        {
            if (s.actor == null) return;
            int page = r.U8(), type = r.U8();
            if (type == 0) { type = 1; page = 1; }
            List<int> held = new List<int>();
            foreach (KeyValuePair<int, Actor> m in mMineHolders)
                if (Mines[m.Key][0] == type && Mines[m.Key][1] == page) held.Add(m.Key);
            Send(s, 50, 1, WriteMines(new Writer().U8(page).U8(type), held));
        }

        /// <summary>The role's own mines (50,7): sRetMineralWarcraftSeft: attempts and claims left, no enemy, the mines it holds.</summary>
        [Msg(50, 7)]
        private void OnMineralWarcraftSelf(Session s, Reader r)
        {
            if (s.actor == null) return;
            List<int> held = new List<int>();
            foreach (KeyValuePair<int, Actor> m in mMineHolders)
                if (m.Value == s.actor) held.Add(m.Key);
            Send(s, 50, 7, WriteMines(new Writer().U8(s.actor.mineWars).U8(s.actor.mineHolds).U32(0).U32(0), held));
        }

        /// <summary>
        /// Claiming a mine (50,4): target, mine, claim flag; sRetMineralHoldResult (50,4): 0 taken, 1 no such mine, 2 held
        /// by another (unless the role has just won it from the holder), 3 no claims left, 4 the role holds another, and the mine.
        /// </summary>
        [Msg(50, 4)]
        private void OnMineralHold(Session s, Reader r)
        {
            if (s.actor == null) return;
            r.I32();
            int index = r.I32();
            if (r.U8() != 1) return;
            int result = !Mines.ContainsKey(index) ? 1 : mMineHolders.ContainsKey(index) && s.actor.mineWon != index ? 2 : s.actor.mineHolds <= 0 ? 3
                : mMineHolders.ContainsValue(s.actor) ? 4 : 0;
            if (result == 0)
            {
                mMineHolders[index] = s.actor;
                mMineTeams[index] = s.actor.mineTeam;
                s.actor.mineHolds--;
                s.actor.mineWon = 0;
            }
            Send(s, 50, 4, new Writer().U8(result).U32((uint)index));
        }

        /// <summary>
        /// The role's team (50,6): count, pet uids; sMineralTeamSetResult (50,6): 0 kept, 1 none or more than three,
        /// 2 a card holds a mine of the role's already, 3 a card the role does not have.
        /// </summary>
        [Msg(50, 6)]
        private void OnMineralTeamSet(Session s, Reader r)
        {
            if (s.actor == null) return;
            byte[] team = new byte[r.U8()];
            for (int i = 0; i < team.Length; i++) team[i] = (byte)r.U8();
            int result = team.Length == 0 || team.Length > 3 ? 1 : 0;
            foreach (byte uid in team)
            {
                if (!s.actor.pets.Exists(p => p.uid == uid)) result = 3;
                foreach (KeyValuePair<int, Actor> m in mMineHolders)
                    if (m.Value == s.actor && Array.IndexOf(mMineTeams[m.Key], uid) >= 0) result = 2;
            }
            if (result == 0) s.actor.mineTeam = team;
            Send(s, 50, 6, new Writer().U8(result));
        }

        /// <summary>The mine's fight map (the client's MapDesc row of function system 17).</summary>
        private const int MineMap = 808;

        /// <summary>
        /// A challenge of a mine (50,2): its holder (0 for the mine's robot), mine; sMineralIsCanChallenge (50,2): 0 allowed
        /// (an attempt of the day is used), 1 no such mine, not that holder's or the role's own, 2 no attempts left; holder, mine.
        /// </summary>
        [Msg(50, 2)]
        private void OnMineralChallenge(Session s, Reader r)
        {
            if (s.actor == null) return;
            int target = r.I32(), index = r.I32();
            Actor holder;
            mMineHolders.TryGetValue(index, out holder);
            int result = !Mines.ContainsKey(index) || holder == s.actor || target != (holder != null ? holder.id : 0) ? 1 : s.actor.mineWars <= 0 ? 2 : 0;
            if (result == 0)
            {
                s.actor.mineWars--;
                s.actor.mineChallenge = index;
                // The client enters the mine's fight map itself; its exit (20,10) then leads back to the city.
                s.actor.fubenMap = MineMap;
            }
            Send(s, 50, 2, new Writer().U8(result).I32(target).U32((uint)index));
        }

        /// <summary>
        /// The end of a challenge's fight (50,3): result (0 won), holder, mine; sRetMineralChallengeResult (50,3): result,
        /// mine, money (none); a won mine may then be claimed from its holder.
        /// </summary>
        [Msg(50, 3)]
        private void OnMineralChallengeResult(Session s, Reader r)
        {
            if (s.actor == null) return;
            int result = r.U8();
            r.I32();
            int index = r.I32();
            if (s.actor.mineChallenge != index) return;
            s.actor.mineChallenge = 0;
            if (result == 0) s.actor.mineWon = index;
            Send(s, 50, 3, new Writer().U8(result).U32((uint)index).U32(0));
        }

        /// <summary>The count and the sMineralInfo of each mine: holder, mine, state, cd, guild, added time, power, team.</summary>
        private Writer WriteMines(Writer w, List<int> mines)
        {
            w.U8(mines.Count);
            foreach (int i in mines)
            {
                Actor a = mMineHolders[i];
                Guild g = mGuilds.Find(x => x.id == a.guildid);
                byte[] team = mMineTeams[i];
                w.U32((uint)a.id).Str(a.name).U32((uint)i).U8(0).U32(0).U32((uint)a.guildid).Str(g != null ? g.name : "").U8(0).U32(0);
                for (int k = 0; k < 3; k++) w.U8(k < team.Length ? team[k] : 0);
            }
            return w;
        }
    }
}
