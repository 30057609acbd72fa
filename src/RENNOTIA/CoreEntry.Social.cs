using UnityEngine;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        private static bool sSocialRegistered;

        /// <summary>
        /// Once: the game's message listeners that the screens of the main city read, chat (in
        /// NetMsgClientWarpper), friends, daily tasks, achievements, guild, the treasure
        /// activity, and the guide.
        /// </summary>
        static partial void InitSocial(GameObject go)
        {
            if (sSocialRegistered)
            {
                return;
            }
            sSocialRegistered = true;
            NetMsgClientWarpper.Instance.ResisterMsg();
            FriendMgr.Instance.RegisterNetMsg();
            DailyTaskMgr.Instance.RegisterNetMsg();
            AchieveMgr.Instance.RegisterNetMsg();
            GuildDataMgr.Instance.RegisterNetMsg();
            BaowuOperatingActivityMgr.Instance.RegisterNetMsg();
            GuideMgr.RegisterNetMsg();
        }
    }
}
