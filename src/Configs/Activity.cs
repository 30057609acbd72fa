using System;

namespace Configs
{
    /// <summary>
    /// One activity row, keyed by id: its entry on the activity screen (order, icons, panel),
    /// the level it opens at, and its open times: the slots of startHour/startMin and
    /// closeHour/closeMin, on the days whose week entry (Sunday first) is not 0.
    /// </summary>
    [Serializable]
    public class Activity : BaseCSVObject
    {
        public int id;
        public string name;
        public string desc;
        public string award;
        public string iconClose;
        public string icon;
        public string panelName;
        public int level;
        public int order;
        public int[] closeMin = new int[2];
        public int[] startMin = new int[2];
        public int[] startHour = new int[2];
        public int[] closeHour = new int[2];
        public int[] week = new int[7];
        public int parentID;
        public string effectPath;
    }
}
