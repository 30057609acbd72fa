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
        /// achievements, guild, the treasure activity, the seven days' gifts and the main screen's hints (with the activities'), once, as their managers live as long as
        /// the program.
        /// </summary>
        static partial void InitSocial(GameObject go)
        {
            if (!ReferenceEquals(sGuideRegistered, GuideMgr))
            {
                if (!ReferenceEquals(sGuideRegistered, null))
                {
                    RemoveGuideListeners(sGuideRegistered);
                }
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
            MainPanelHintMgr.Instance.RegisterNetMsg();
        }

        /// <summary>A guide manager that is gone (the game started again) leaves none of its listeners behind.</summary>
        private static void RemoveGuideListeners(GuidMgr old)
        {
            gEventMgr.RemoveListener(GameEvent.GE_TASK_Story_end, old.Story_end);
            gEventMgr.RemoveListener(GameEvent.GE_STORY_TIGGER_Guide_End, old.OnEventGuidEnd);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_Skill, old.OnEventGuidSkill);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_Step_End, old.OnEventGuidStepEnd);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_Wnd_Show, old.OnEventGuidWndShow);
            gEventMgr.RemoveListener(GameEvent.GE_STORY_Guide_System_finish, old.OnEventGuidSystemFinish);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_dodge, old.OnEventGuideDodge);
            gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, old.onFubenSynResult);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_heji, old.onGuideHeji);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_SwitchCaption, old.EventSwitchCaption);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_Mask_Show, old.EventMaskShow);
            gEventMgr.RemoveListener(GameEvent.GE_Guide_Mask_Hide, old.EventMaskHide);
        }
    }
}
