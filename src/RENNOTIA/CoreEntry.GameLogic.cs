using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>The rules and objects of the map being played.</summary>
        public static GameLogicMgr gGameMgr;

        static partial void InitGameLogic(GameObject go)
        {
            if (gGameMgr == null)
            {
                gGameMgr = AddOnce<GameLogicMgr>(go);
            }
        }

        /// <summary>The table row of the map being played.</summary>
        public static MapDesc gCurrentMapDesc
        {
            get { return gGameMgr != null ? gGameMgr.CurMapDesc : null; }
        }

        /// <summary>The online mode manager of the current map's function system; null when none.</summary>
        public static OnlineGameMgr GetCurrentOnlineGameMgr()
        {
            MapDesc desc = gCurrentMapDesc;
            if (desc == null || gOnlineGameMgrHub == null)
            {
                return null;
            }
            return gOnlineGameMgrHub.GetByFunctionSystem(desc.functionSystem);
        }

        /// <summary>The standalone mode manager of the current map's function system; null when none.</summary>
        public static StandaloneGameMgr GetCurrentStandaloneMgr()
        {
            MapDesc desc = gCurrentMapDesc;
            if (desc == null || gStandaloneGameMgrHub == null)
            {
                return null;
            }
            return gStandaloneGameMgrHub.GetByFunctionSystem(desc.functionSystem);
        }

        /// <summary>The current map's mode manager, online first; null on a map that has none.</summary>
        public static GameMgr GetCurrentGameMgr()
        {
            GameMgr mgr = GetCurrentOnlineGameMgr();
            if (mgr == null)
            {
                mgr = GetCurrentStandaloneMgr();
            }
            return mgr;
        }

        /// <summary>True while a MOBA mode (1v1, 3v3) or a siege battle (its duel's kills decide it, FightUIKillInfo) is played.</summary>
        public static bool IsMobaGamePlay()
        {
            return GetCurrentOnlineGameMgr() is MobaBaseMgr || (gCurrentMapDesc != null && gCurrentMapDesc.functionSystem == (int)MapDesc.FunctionSystemEnum.BATTLEFIELD);
        }
    }
}
