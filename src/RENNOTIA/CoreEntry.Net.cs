using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>The connection to the game server.</summary>
        public static NetMgr netMgr;

        static partial void InitNet(GameObject go)
        {
            if (netMgr == null)
            {
                netMgr = AddOnce<NetMgr>(go);
            }
        }
    }
}
