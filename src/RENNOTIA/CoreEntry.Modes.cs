using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        private static bool sModesRegistered;

        /// <summary>
        /// Once: the message listeners of the game modes' managers, which keep what the server
        /// sends about the stages passed, the conquest, the arena, the campaigns, the expedition, the treasure hunt, the league and the guild battle
        /// for the screens that read it.
        /// </summary>
        static partial void InitModes(GameObject go)
        {
            if (sModesRegistered)
            {
                return;
            }
            sModesRegistered = true;
            // The map manager hears a scene entry first: it sets no fight type (PvpType) there, and the modes
            // that enter their fight from the same entry (the arena, the expedition) set theirs after it.
            MapMgr.Instance.init();
            FbPassMgr.Instance.init();
            ArenaMgr.Instance.RegisterNetMsg();
            ZhengZhanMgr.Instance.RegisterNetMsg();
            YuanZhengMgr.Instance.RegisterNetMsg();
            DuoBaoMgr.Instance.RegisterNetMsg();
            LeagueEnterGameMgr.Instance.RegisterNetMsg();
            CorpsBattleMgr.Instance.ResisterMsg();
        }
    }
}
