using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        private static bool sStartsRegistered;
        private static OnlineGameMgrHub sOnlineHubRegistered;
        private static StandaloneGameMgrHub sStandaloneHubRegistered;

        /// <summary>
        /// The message listeners that nothing else starts: the mode managers of both hubs (the main
        /// city's other players, the duels, the team boss, the league), once for each hub; the
        /// jewel guess, the win streaks and PvP data, the guild war, the war books, the quick purchase's
        /// store list and the looping notices, once, as their managers live as long as the program.
        /// </summary>
        static partial void InitStarts(GameObject go)
        {
            if (!ReferenceEquals(sOnlineHubRegistered, gOnlineGameMgrHub))
            {
                sOnlineHubRegistered = gOnlineGameMgrHub;
                gOnlineGameMgrHub.AllDo(mgr => mgr.RegisterNetMsg());
            }
            if (!ReferenceEquals(sStandaloneHubRegistered, gStandaloneGameMgrHub))
            {
                sStandaloneHubRegistered = gStandaloneGameMgrHub;
                gStandaloneGameMgrHub.AllDo(mgr => mgr.RegisterNetMsg());
            }
            if (sStartsRegistered)
            {
                return;
            }
            sStartsRegistered = true;
            JewelGuessMgr.Instance.RegisterNetMsg();
            WinningStreakMgr.Instance.RegisterNetMsg();
            JinNangMgr.Instance.RegisterNetMsg();
            StoreMgr.Instance.RegisterNetMsg();
            TipsHouseRaceLampMgr.Instance.RegisterNetMsg();
        }
    }
}
