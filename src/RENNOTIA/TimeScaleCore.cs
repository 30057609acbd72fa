namespace RENNOTIA
{
    /// <summary>
    /// Guards the game speed for short effects such as the slow motion at a win: only one change
    /// is accepted until ResetValue puts the normal speed back.
    /// </summary>
    public static class TimeScaleCore
    {
        private static bool s_changed = false;

        /// <summary>
        /// Sets the game speed and returns true; returns false and changes nothing while an earlier
        /// change has not been reset.
        /// </summary>
        public static bool SetValue(float scale)
        {
            if (s_changed)
            {
                return false;
            }
            s_changed = true;
            CoreEntry.gTimeMgr.TimeScale = scale;
            return true;
        }

        public static void ResetValue()
        {
            s_changed = false;
            CoreEntry.gTimeMgr.TimeScale = 1f;
        }
    }
}
