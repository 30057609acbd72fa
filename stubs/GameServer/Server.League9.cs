// Stand-in for the game server: the ask for a map's drops (20,22), which the client sends after loading any map but the
// city's: the role is out of the city from then, also on a map the client loaded itself (the league's replay 861).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// cGetFubenAwardInfo (20,22): param1 (the hegemony's fight id on its map, else 0), sent after every load of a map but
        /// the city's (DropMgr). The role is out of the city, so its exit (20,10) leads back there; no drops are answered.
        /// </summary>
        [Msg(20, 22)]
        private void OnGetMapDrops(Session s, Reader r)
        {
            if (s.actor != null) s.actor.outOfCity = true;
        }
    }
}
