// Stand-in for the game server: the real-time moba's fights (the contests' a5, RealMoba1v1UI, and its 3v3's a6, RealMoba3v3UI). A pair of the moba's sign-up
// (142,70, Server.Modes.cs) enters its map as a real-time fight (Server.Realtime.cs: moves, casts and hits relayed), where
// each camp has a tower; the first fall of a side's hero (the client's GlobalConfigure victory_1V1, one kill: its client then
// brings that side's tower down) or of its tower loses the fight for it (142,72).
namespace GameServer
{
    /// <summary>A moba fight: a real-time fight with the towers' handles (camp 1's, camp 2's) and the side that lost (-1 while none).</summary>
    public class MobaFight : RealtimeFight
    {
        public long[] towers = new long[2];
        public int loser = -1;
    }

    public partial class Server
    {
        /// <summary>The towers' creatures (camp 1's, camp 2's: the map's GameDB monsters), their blood (CreatureDescNum maxHP).</summary>
        private static readonly int[] MobaTowers = { 9301, 9302 };
        private const int MobaTowerBlood = 5000;

        /// <summary>The 3v3 moba's map (RealMoba3v3UI's sign-up id, a MapDesc row of function system 23), whose cards fight under their own handles.</summary>
        private const int Moba3v3Map = 863;

        /// <summary>
        /// A moba pair enters its map as a real-time fight; while its match shows each side hears both towers appear
        /// (sEntityAppear 0,2: handle above the roles', creature, blood, camp, tower index 1).
        /// </summary>
        private void EnterMobaFight(Session first, Session second, int map)
        {
            MobaFight fight = new MobaFight();
            EnterRealtimeFight(first, second, map, fight);
            for (int camp = 1; camp <= 2; camp++)
            {
                long h = fight.towers[camp - 1] = 0x60000000L + fight.sides[camp - 1].id;
                Writer w = new Writer().U32((uint)h).U32((uint)(h >> 32)).U32((uint)MobaTowers[camp - 1]).I32(0).Str(string.Empty).F32(0).F32(0)
                    .U16(MobaTowers[camp - 1]).U8(0).U8(1).U32(MobaTowerBlood).U32(0).U32(MobaTowerBlood).U32(0).U16(0).U16(0).U32(0).U32(0).U32(0).U8(0).U8(camp).U8(1);
                Send(first, 0, 2, w);
                Send(second, 0, 2, w);
            }
        }

        /// <summary>
        /// The side of a unit a hit left with no hp: its hero (the role's handle, or a card's) or its tower; -1 for none. A hero's
        /// hits are reported by the client that took them, a tower's by the client whose hero dealt them.
        /// </summary>
        private static int MobaFallen(MobaFight fight, long handle)
        {
            for (int i = 0; i < 2; i++)
            {
                if (handle == fight.sides[i].id || handle >> 8 == fight.sides[i].id || handle == fight.towers[i]) return i;
            }
            return -1;
        }

        /// <summary>cRealTimePK1v1ReadyMoba (142,72): the moba's ready, answered as the KOF's (sRealTimePK1v1ReadyMoba 142,73).</summary>
        [Msg(142, 72)]
        private void OnMobaReady(Session s, Reader r)
        {
            OnRealtimeReady(s, r);
        }
    }
}
