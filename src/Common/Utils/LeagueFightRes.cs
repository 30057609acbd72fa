namespace Common.Utils
{
    /// <summary>
    /// Result of one league round, as LeagueEnterGameMgr.SetWin stores it: 1 our win, 2 the
    /// opponent's win.
    /// </summary>
    public class LeagueFightRes
    {
        public static class T_COMPER
        {
            public const int T_CO_WIN = 1;
            public const int T_CO_LOST = 2;
        }
    }
}
