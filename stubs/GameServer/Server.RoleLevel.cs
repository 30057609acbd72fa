// Stand-in for the game server: the role's level: the level a new role starts at (--level N, default 1), so that the
// modes opened at higher levels (the beasts' rooms at 20, the siege duel at 50) can be reached from the Launcher,
// raised by the exp the server gives (stage wins, the conquest's sweeps) by the client's ExpChar rows
// (Resources/Config/ExpChar.txt); the role's exp and stamina sent again on the next login; and a role's fight power in
// the lists that show it (the snatch's targets, the guild war's sides).
using System.Linq;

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
        private const int PropLevel = 1;

        /// <summary>The ExpChar rows, [level-1]: the exp the level takes to the next (level n 100*n; 0 at the top, level 50) and the tili reaching it gives.</summary>
        private static readonly int[][] RoleLevels = Enumerable.Range(1, 50).Select(n => new[] { n < 50 ? 100 * n : 0, n > 1 ? 10 : 0 }).ToArray();

        /// <summary>
        /// The role's exp fills its levels: while it holds its level's exp below the top it takes it and rises a level, whose
        /// tili it gains. The exp goes to the client (0,7), with the level and tili when a level is gained (MainRole tells it).
        /// </summary>
        private static void LevelRole(Session s)
        {
            Actor a = s.actor;
            int level = a.level;
            while (a.level < RoleLevels.Length && a.exp >= RoleLevels[a.level - 1][0])
            {
                a.exp -= RoleLevels[a.level - 1][0];
                a.tili += RoleLevels[a.level++][1];
            }
            if (a.level == level) SendProps(s, PropExp, a.exp);
            else SendProps(s, PropLevel, a.level, PropExp, a.exp, PropTili, a.tili);
        }

        /// <summary>The role's exp and tili, once it has entered the game (its level comes with the role).</summary>
        [AfterLogin]
        private void SendRoleExp(Session s)
        {
            SendProps(s, PropExp, s.actor.exp, PropTili, s.actor.tili);
        }

        /// <summary>The level of a role created from now on.</summary>
        public static int StartLevel = 1;

        /// <summary>A role's fight power, as the lists show it: a hundred a level (the server keeps no card attributes).</summary>
        internal static int Power(Actor a)
        {
            return a.level * 100;
        }
    }
}
