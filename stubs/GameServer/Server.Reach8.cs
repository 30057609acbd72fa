// Stand-in for the game server: the level a new role starts at (--level N, default 1), so that the modes opened at higher
// levels (the beasts' rooms at 20, the siege duel at 50) can be reached from the Launcher; the exp the server gives raises it as before;
// and a role's fight power in the lists that show it (the snatch's targets, the guild war's sides).
namespace GameServer
{
    public partial class Actor
    {
        public Actor()
        {
            level = Server.StartLevel;
        }
    }

    public partial class Server
    {
        /// <summary>The level of a role created from now on.</summary>
        public static int StartLevel = 1;

        /// <summary>A role's fight power, as the lists show it: a hundred a level (the server keeps no card attributes).</summary>
        internal static int Power(Actor a)
        {
            return a.level * 100;
        }
    }
}
