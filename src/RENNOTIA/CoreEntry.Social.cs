using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        private static bool sSocialRegistered;
        private static GuidMgr sGuideRegistered;

        /// <summary>
        /// The game's message listeners that the screens of the main city read: the guide's, once
        /// for each guide manager; friends, daily tasks,
        /// achievements, guild, the treasure activity and the seven days' gifts, once, as their managers live as long as
        /// the program.
        /// </summary>
        static partial void InitSocial(GameObject go)
        {
            if (sGuideRegistered != GuideMgr)
            {
                sGuideRegistered = GuideMgr;
                GuideMgr.RegisterNetMsg();
            }
            if (sSocialRegistered)
            {
                return;
            }
            sSocialRegistered = true;
            FriendMgr.Instance.RegisterNetMsg();
            DailyTaskMgr.Instance.RegisterNetMsg();
            AchieveMgr.Instance.RegisterNetMsg();
            GuildDataMgr.Instance.RegisterNetMsg();
            BaowuOperatingActivityMgr.Instance.RegisterNetMsg();
            SevendayLoginMgr.Instance.RegisterNetMsg();
        }
    }
}
