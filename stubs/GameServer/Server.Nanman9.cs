// Stand-in for the game server: the barbarian invasion's fight (a run's challenge enters its map; its end is a stage's, Server.Fight.cs).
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
    }
}
