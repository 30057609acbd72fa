// Stand-in for the game server: what the audit of the stages and modes needed (a role that enters the game stands in the main city).
namespace GameServer
{
    public partial class Server
    {
        /// <summary>The entry into the game puts the role in the main city (sEnterScene map 1), whatever fight its last stay left it in.</summary>
        [AfterLogin]
        private void EnterTheCity(Session s)
        {
            if (s.actor != null) s.actor.outOfCity = false;
        }
    }
}
