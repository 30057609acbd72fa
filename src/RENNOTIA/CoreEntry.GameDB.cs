using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>The spawn points and display data of the loaded scene.</summary>
        public static GameDBMgr gGameDBMgr;

        static partial void InitGameDB(GameObject go)
        {
            if (gGameDBMgr == null)
            {
                gGameDBMgr = new GameDBMgr();
            }
        }
    }
}
