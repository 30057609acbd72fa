/*
 * Declares the team-boss player type with nothing beyond OnlineGamePlayer.
 */
namespace RENNOTIA
{
    public class TeamBossPlayer : OnlineGamePlayer
    {
        public TeamBossPlayer()
            : base()
        {
        }
    }
}
