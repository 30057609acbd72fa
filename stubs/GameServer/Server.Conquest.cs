// Stand-in for the game server: the conquest (ConquerMapPanel): its daily resets and the team it keeps (card id, blood).
// The conquest's state (20,29) is answered in Server.Modes.cs.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The role's conquest team: card ids in order, each with its blood.</summary>
    public partial class Actor
    {
        public List<int[]> conquerTeam = new List<int[]>();
    }

    public partial class Server
    {
        /// <summary>The resets a day by VIP level, and the price in yuanbao of the first, second ... reset (the client's VIPEffect and BuyTili name the same).</summary>
        private static readonly int[] ConquerResetsByVip = { 1, 2 };
        private static readonly int[] ConquerResetYuanbao = { 20, 50, 100 };

        /// <summary>cBushidoReset (20,30): sBushidoReset (20,24), refused (1) with no reset left today or too few yuanbao.</summary>
        [Msg(20, 30)]
        private void OnConquerReset(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int allowed = ConquerResetsByVip[System.Math.Min(a.viplevel, ConquerResetsByVip.Length - 1)];
            bool ok = a.conquerResets < allowed && a.conquerResets < ConquerResetYuanbao.Length && a.yuanbao >= ConquerResetYuanbao[a.conquerResets];
            if (ok)
            {
                a.yuanbao -= ConquerResetYuanbao[a.conquerResets];
                a.conquerResets++;
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            Send(s, 20, 24, new Writer().U8(ok ? 0 : 1));
        }

        /// <summary>cGetBushidoTeamInfo (20,32): sBushidoTeamList (20,26), the team as the role last set it.</summary>
        [Msg(20, 32)]
        private void OnConquerTeamInfo(Session s, Reader r)
        {
            if (s.actor == null) return;
            Writer w = new Writer().U8(s.actor.conquerTeam.Count);
            foreach (int[] card in s.actor.conquerTeam) w.U8(card[0]).U32((uint)card[1]);
            Send(s, 20, 26, w);
        }

        /// <summary>cBushidoTeamSet (20,33): opt, stage, the cards and their blood; the server keeps them, sBushidoTeamSetResult (20,27) 0.</summary>
        [Msg(20, 33)]
        private void OnConquerTeamSet(Session s, Reader r)
        {
            if (s.actor == null) return;
            r.U8();
            r.U16();
            int count = r.U8();
            List<int[]> team = new List<int[]>();
            for (int i = 0; i < count; i++) team.Add(new[] { r.U8(), r.I32() });
            s.actor.conquerTeam = team;
            Send(s, 20, 27, new Writer().U8(0));
        }
    }
}
