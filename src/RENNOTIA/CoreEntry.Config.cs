using System;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>
        /// True when the PK mode's table row opens today (week flag at the server's day of week) and
        /// the server time lies in one of its start..close windows.
        /// </summary>
        public static bool IsPKOpen(int id)
        {
            Configs.PK pk = Configs.CsvLoader.GetRecordPK(id);
            return pk != null && IsOpenNow(pk.week, pk.startHour, pk.startMin, pk.closeHour, pk.closeMin);
        }

        /// <summary>As IsPKOpen, for a row of the Activity table.</summary>
        public static bool IsActivityOpen(int id)
        {
            Configs.Activity activity = Configs.CsvLoader.GetRecordActivity(id);
            return activity != null && IsOpenNow(activity.week, activity.startHour, activity.startMin, activity.closeHour, activity.closeMin);
        }

        private static bool IsOpenNow(int[] week, int[] startHour, int[] startMin, int[] closeHour, int[] closeMin)
        {
            DateTime now = MainRole.Instance.GetServerCurTime();
            if (week == null || week.Length <= (int)now.DayOfWeek || week[(int)now.DayOfWeek] != 1)
            {
                return false;
            }
            int timeSec = (int)now.TimeOfDay.TotalSeconds;
            for (int i = 0; i < startHour.Length; i++)
            {
                int timeSec1 = startHour[i] * 3600 + startMin[i] * 60;
                int timeSec2 = closeHour[i] * 3600 + closeMin[i] * 60;
                if (timeSec >= timeSec1 && timeSec <= timeSec2)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
