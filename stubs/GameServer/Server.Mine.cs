// Stand-in for the game server: the mine battle's requests (issue 13): a tier's page of mines with their holders,
// the role's own mines and counts, and the claim of a mine, all from the server's state.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A role's counts in the mine battle.</summary>
    public partial class Actor
    {
        public int mineWars = 5;
        public int mineHolds = 3;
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
        /// by another, 3 no claims left, 4 the role holds another, and the mine.
        /// </summary>
        [Msg(50, 4)]
        private void OnMineralHold(Session s, Reader r)
        {
            if (s.actor == null) return;
            r.I32();
            int index = r.I32();
            if (r.U8() != 1) return;
            int result = !Mines.ContainsKey(index) ? 1 : mMineHolders.ContainsKey(index) ? 2 : s.actor.mineHolds <= 0 ? 3
                : mMineHolders.ContainsValue(s.actor) ? 4 : 0;
            if (result == 0)
            {
                mMineHolders[index] = s.actor;
                s.actor.mineHolds--;
            }
            Send(s, 50, 4, new Writer().U8(result).U32((uint)index));
        }

        /// <summary>The count and the sMineralInfo of each mine: holder, mine, state, cd, guild, added time, power, team.</summary>
        private Writer WriteMines(Writer w, List<int> mines)
        {
            w.U8(mines.Count);
            foreach (int i in mines)
            {
                Actor a = mMineHolders[i];
                Guild g = mGuilds.Find(x => x.id == a.guildid);
                w.U32((uint)a.id).Str(a.name).U32((uint)i).U8(0).U32(0).U32((uint)a.guildid).Str(g != null ? g.name : "").U8(0).U32(0).U8(0).U8(0).U8(0);
            }
            return w;
        }
    }
}
