using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>The new-player guide (GuidMgr.Instance).</summary>
        public static GuidMgr GuideMgr;

        static partial void InitGuide(GameObject go)
        {
            if (GuideMgr == null)
            {
                GuideMgr = AddOnce<GuidMgr>(go);
            }
        }
    }
}
