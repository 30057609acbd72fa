/*
 * Creates the shared game managers once and keeps them in static fields of CoreEntry. The two
 * hubs, BaseTool and SoundEffectManager are plain objects. The object pool, scene and WangZheBaYe
 * managers are components added to the given object. Each is made only while its field is null, so
 * a repeated call leaves existing ones in place.
 */
using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        public static OnlineGameMgrHub gOnlineGameMgrHub;
        public static StandaloneGameMgrHub gStandaloneGameMgrHub;
        public static ObjectPoolManager gObjPoolMgr;
        public static BaseTool gBaseTool;
        public static SceneMgr gSceneMgr;
        public static WangZheBaYeMgr WangZheMgr;
        public static SoundEffectManager SoundEffectMgr;

        /// <summary>Pools the skill and effect objects; the same pool manager as the screens'.</summary>
        public static UIPoolMgr gGameObjPoolMgr
        {
            get { return gUIPoolMgr; }
        }

        static partial void InitManagers(GameObject go)
        {
            if (gOnlineGameMgrHub == null)
            {
                gOnlineGameMgrHub = new OnlineGameMgrHub();
            }
            if (gStandaloneGameMgrHub == null)
            {
                gStandaloneGameMgrHub = new StandaloneGameMgrHub();
            }
            if (gObjPoolMgr == null)
            {
                gObjPoolMgr = AddOnce<ObjectPoolManager>(go);
            }
            if (gBaseTool == null)
            {
                gBaseTool = new BaseTool();
            }
            if (gSceneMgr == null)
            {
                gSceneMgr = AddOnce<SceneMgr>(go);
            }
            if (WangZheMgr == null)
            {
                WangZheMgr = AddOnce<WangZheBaYeMgr>(go);
            }
            if (SoundEffectMgr == null)
            {
                SoundEffectMgr = new SoundEffectManager();
            }
        }
    }
}
