using System;

namespace Configs
{
    /// <summary>One achievement or daily task row, keyed by id, grouped by groupID.</summary>
    [Serializable]
    public class Achieve
    {
        public int id;
        public int groupID;
        /// <summary>Player level needed before the task shows.</summary>
        public int level;
        /// <summary>1 marks a task that belongs to an activity.</summary>
        public int isActivity;
        /// <summary>The statistic counted; param1 is the target value (or the stage id for event 3).</summary>
        public int eventid;
        public int param1;
        public string desc;
        public string systemIcon;
        public string systemWord;
        /// <summary>The screen that the task's go button opens (AchieveMgr.OnGoToActiveTarget).</summary>
        public string gotopage;
        public int exp;
        public int gold;
        public int yuanbao;
        public int itemid;
        public int itemcnt;
    }
}
