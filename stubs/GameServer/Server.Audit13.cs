// Stand-in for the game server: what the audit of the stages and modes needed (a role that enters the game stands in the main city; the daily challenges' and the campaigns' maps).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The daily challenges' maps (the client's RichangfubenChallenge mapid), whose fights end as a stage's (Server.Fight.cs).</summary>
        private static readonly Dictionary<int, int> RichangMaps = new Dictionary<int, int> { { 1, 3001 }, { 2, 3002 }, { 3, 3003 } };

        /// <summary>The campaigns' maps (the client's zhengzhantianxia mapid), whose fights end as a stage's.</summary>
        private static readonly Dictionary<int, int[]> ZhengzhanMaps = new Dictionary<int, int[]> { { 6, new[] { 4001, 4002 } }, { 7, new[] { 4003 } } };

        /// <summary>The entry into the game puts the role in the main city (sEnterScene map 1), whatever fight its last stay left it in.</summary>
        [AfterLogin]
        private void EnterTheCity(Session s)
        {
            if (s.actor != null) s.actor.outOfCity = false;
        }
    }
}
