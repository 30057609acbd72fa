// Stand-in for the game server: the world boss's fight: an attack taken enters the boss's map, whose hits take
// the boss's blood (shared by the roles that attack it) and count as the role's hurt; its end is a stage's (Server.Fight.cs).
using System;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The world boss's map (the client's MapDesc row of function system 13, the worldboss row's mapid).</summary>
        private const int WorldBossMap = 7101;
        /// <summary>The role whose blow took the boss's last blood.</summary>
        private string mWorldBossLastHit = "";

        /// <summary>A hit the role's side struck (cDamageValidate): in the boss's map while it stands, off its blood and to the role's hurt.</summary>
        private void WorldBossHit(Session s, int damage)
        {
            if (s.actor.fubenMap != WorldBossMap || mWorldBossHp == 0 || damage <= 0) return;
            uint taken = Math.Min((uint)damage, mWorldBossHp);
            mWorldBossHp -= taken;
            s.actor.worldBossHurt += (int)taken;
            if (mWorldBossHp == 0) mWorldBossLastHit = s.actor.name;
        }
    }
}
