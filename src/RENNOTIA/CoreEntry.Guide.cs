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
            // The story triggers listen from the start: the login's story comes before the role screens.
            StoryDlg.StoryTiggerMgr storyTriggers = StoryDlg.StoryTiggerMgr.Instance;
        }
    }
}
