// Stand-in for the game server: the barbarian invasion's fight (a run's challenge enters its map; its end is a stage's, Server.Fight.cs) and the runs bought.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The invasion's maps (Nanmanruqin's mapid) and the level each opens at (their MapDesc mapLevel).</summary>
        private static readonly Dictionary<int, int> NanmanMaps = new Dictionary<int, int> { { 3101, 1 }, { 3102, 1 }, { 3103, 50 }, { 3104, 50 } };

        /// <summary>
        /// A run of an invasion map (142,47): sNanmanruqinChallenge (142,52): 2 below the map's level, 4 with no run left
        /// today (one, and one more a run bought), else 0, the run counted and the role entered into the map (0,13).
        /// </summary>
        [Msg(142, 47)]
        private void OnNanmanChallenge(Session s, Reader r)
        {
            int mapid = r.I32();
            if (s.actor == null || !NanmanMaps.TryGetValue(mapid, out int level)) return;
            byte result = (byte)(s.actor.level < level ? 2 : s.actor.nanmanTimes >= 1 + s.actor.nanmanBought ? 4 : 0);
            Send(s, 142, 52, new Writer().U8(result));
            if (result != 0) return;
            s.actor.nanmanTimes++;
            EnterFightMap(s, mapid);
        }

        /// <summary>The runs a role may buy a day by VIP level (the client's VIPEffect param1_13) and the price in yuanbao of the first, second ... (BuyTili resetNanManRuQin_yuanbao).</summary>
        private static readonly int[] NanmanBuysByVip = { 1, 1 }, NanmanBuyYuanbao = { 50, 100, 200 };

        /// <summary>A buy of a run (142,68): one more run for its price, none with no buy left at the role's VIP level or too few yuanbao; the runs (142,51).</summary>
        [Msg(142, 68)]
        private void OnNanmanBuy(Session s, Reader r)
        {
            Actor a = s.actor;
            if (a == null) return;
            int allowed = NanmanBuysByVip[System.Math.Min(a.viplevel, NanmanBuysByVip.Length - 1)];
            if (a.nanmanBought < allowed && a.nanmanBought < NanmanBuyYuanbao.Length && a.yuanbao >= NanmanBuyYuanbao[a.nanmanBought])
            {
                a.yuanbao -= NanmanBuyYuanbao[a.nanmanBought++];
                SendProps(s, PropYuanbao, a.yuanbao);
            }
            OnNanmanData(s, r);
        }
    }
}
