namespace Configs
{
    /// <summary>Constants read against the config tables.</summary>
    public static class GameConst
    {
        /// <summary>
        /// MapDesc.functionSystem codes of the maps that code checks by name: the nanman defence,
        /// the fortress siege (MO) and the guild war, which LeagueReplayGameMgr (LR) runs.
        /// </summary>
        public enum MapType
        {
            MT_NANMAN = MapDesc.FunctionSystemEnum.NANMAN,
            MT_FORTRESSSIEGE = MapDesc.FunctionSystemEnum.MO,
            MT_GUILDWAR = MapDesc.FunctionSystemEnum.LR,
        }
    }
}
